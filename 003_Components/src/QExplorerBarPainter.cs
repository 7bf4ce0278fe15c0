/// <summary>
/// Paints the items of an explorer bar with GDI+ onto the supplied Graphics. Items drawn include
/// separators, item backgrounds, panels, animation bitmaps, icons, text, shortcuts, child-item
/// glyphs, the depersonalize button, embedded controls and the focus rectangle. The public command
/// override starts the internal overload, which recurses into visible child items of an expanded
/// item whose ItemType is Qdsdf.a. Hot, pressed and expanded states come from QCommandPaintOptions
/// flags; for child items they are rebuilt from the QExplorerBar's ExpandedItem, MouseDownItem and
/// HotItem. Which parts appear is decided by the QExplorerBarPaintingStrategy that the constructor
/// hands to the base and that a() reads back.
/// </summary>
internal class QExplorerBarPainter : Qdsc1 {
    private System.Drawing.Size size;
    private bool active;

    public QExplorerBarPainter() {
        // a() casts base.d() to QExplorerBarPaintingStrategy, so the object given to the base here
        // must be that type for every later visibility test to work.
        this.a(new QExplorerBarPaintingStrategy());
    }

    /// <summary>
    /// Every strategy test in the item paint routine (j, e, d, a and c) goes through this cast; a
    /// base.d() of another type makes it throw InvalidCastException, and a null one returns null.
    /// </summary>
    public QExplorerBarPaintingStrategy a() {
        return (QExplorerBarPaintingStrategy)base.d();
    }

    /// <summary>
    /// Returns without drawing when the rectangle has no area, so a 0x20 or 20x0 rectangle paints
    /// nothing. Otherwise parameters is passed through Qdsb0.a under the name "paintParams" with
    /// type Qdsck, and then the base implementation draws.
    /// </summary>
    public override void a(System.Drawing.Rectangle bounds, Ralrinia.DevSuite.Components.QAppearanceBase appearance, Ralrinia.DevSuite.Components.QColorSchemeBase colorScheme, Qdse parameters, Ralrinia.DevSuite.Components.QCommandConfiguration configuration, System.Windows.Forms.Control control, System.Drawing.Graphics graphics) {
        if (bounds.Width <= 0) {
            return;
        }
        if (bounds.Height <= 0) {
            return;
        }
        Qdsb0.a(parameters, "paintParams", typeof(Qdsck));
        base.a(bounds, appearance, colorScheme, parameters, configuration, control, graphics);
    }

    /// <summary>
    /// Same guard as the overload above: a rectangle with zero or negative width or height returns
    /// early, and parameters passes through Qdsb0.a with "paintParams" and Qdsck before the base b
    /// runs.
    /// </summary>
    public override void b(System.Drawing.Rectangle bounds, Ralrinia.DevSuite.Components.QAppearanceBase appearance, Ralrinia.DevSuite.Components.QColorSchemeBase colorScheme, Qdse parameters, Ralrinia.DevSuite.Components.QCommandConfiguration configuration, System.Windows.Forms.Control control, System.Drawing.Graphics graphics) {
        if (bounds.Width <= 0) {
            return;
        }
        if (bounds.Height <= 0) {
            return;
        }
        Qdsb0.a(parameters, "paintParams", typeof(Qdsck));
        base.b(bounds, appearance, colorScheme, parameters, configuration, control, graphics);
    }

    /// <summary>
    /// Forwards every argument unchanged to the base implementation; unlike the two overrides above
    /// it applies no bounds check.
    /// </summary>
    public override void a(System.Drawing.Rectangle bounds, Ralrinia.DevSuite.Components.QCommandConfiguration configuration, Qdse parameters, System.Windows.Forms.Control control, Ralrinia.DevSuite.Components.QCommandCollection commands) {
        base.a(bounds, configuration, parameters, control, commands);
    }

    public override void a(Ralrinia.DevSuite.Components.QCommand command, Ralrinia.DevSuite.Components.QCommandConfiguration configuration, Qdse parameters, Ralrinia.DevSuite.Components.QCommandContainer container, Ralrinia.DevSuite.Components.QCommandPaintOptions options, System.Drawing.Graphics graphics) {
        // Starts painting with paintInMotion and paintControls false and no excluded bitmap. As a
        // result, panels of animating items are skipped, any ExpandedBitmap is drawn, and embedded
        // controls are not painted through Control.a.
        this.a(command, configuration, parameters, container, options, graphics, false, false, null);
    }

    /// <summary>
    /// Paints one item, then its visible children by recursion, and finally its depersonalize
    /// button, control image and focus rectangle. A non-separator item's body is painted in layers:
    /// background, panel, animation bitmap, check mark and icon, title and shortcut, then the
    /// child-items glyph, so each later step draws over the earlier ones.
    /// </summary>
    internal void a(Ralrinia.DevSuite.Components.QCommand command, Ralrinia.DevSuite.Components.QCommandConfiguration configuration, Qdse parameters, Ralrinia.DevSuite.Components.QCommandContainer container, Ralrinia.DevSuite.Components.QCommandPaintOptions options, System.Drawing.Graphics graphics, bool paintInMotion, bool paintControls, System.Drawing.Bitmap excludedBitmap) {
        // Commands that are not QExplorerItem, including null, are ignored without error.
        if (!(command is Ralrinia.DevSuite.Components.QExplorerItem)) {
            return;
        }
        Ralrinia.DevSuite.Components.QExplorerItem item = (Ralrinia.DevSuite.Components.QExplorerItem)Qdsb0.a(command, "command", typeof(Ralrinia.DevSuite.Components.QExplorerItem));
        // A zero-area item returns here before its children are visited, so an empty parent also
        // hides its whole subtree.
        if (command.Bounds.Width <= 0 || command.Bounds.Height <= 0) {
            return;
        }
        Qdsck paintParams = (Qdsck)Qdsb0.a(parameters, "paintParams", typeof(Qdsck));
        // Items of type Qdsdf.a read their configuration from ac(), and all other items read
        // theirs from g(); this choice feeds the separator mask and every strategy test.
        Ralrinia.DevSuite.Components.QCommandConfiguration itemConfiguration = (item.ItemType != Qdsdf.a ? paintParams.g() : paintParams.ac());
        paintParams.a(item);
        Ralrinia.DevSuite.Components.QExplorerBar explorerBar = container as Ralrinia.DevSuite.Components.QExplorerBar;
        // Each state is true only when its own bit is set in options, so Hot|Pressed gives hot and
        // pressed but not expanded.
        bool hot = (options & Ralrinia.DevSuite.Components.QCommandPaintOptions.Hot) == Ralrinia.DevSuite.Components.QCommandPaintOptions.Hot;
        bool expanded = (options & Ralrinia.DevSuite.Components.QCommandPaintOptions.Expanded) == Ralrinia.DevSuite.Components.QCommandPaintOptions.Expanded;
        bool pressed = (options & Ralrinia.DevSuite.Components.QCommandPaintOptions.Pressed) == Ralrinia.DevSuite.Components.QCommandPaintOptions.Pressed;
        // An animating item is treated as expanded, so its font, text colour and background use
        // the expanded branch while the bitmap moves.
        if (item.InMotion) {
            expanded = true;
        }
        ((Ralrinia.DevSuite.Components.QMenuItem)item).Flags = options;

        if (item.IsSeparator) {
            // With a mask, the separator is tiled horizontally with DrawImage using pure red and
            // paintParams.aw(); without a mask, the separator bounds are filled with the aw()
            // colour instead.
            if (itemConfiguration.SeparatorMask != null) {
                System.Drawing.Image separatorImage = itemConfiguration.SeparatorMask;
                // Vertical separators use a copy rotated 90 degrees. The tile size passed to
                // DrawImage is still the size of the unrotated mask.
                if (item.Orientation == Ralrinia.DevSuite.Components.QCommandOrientation.Vertical) {
                    separatorImage = Ralrinia.DevSuite.Components.QControlPaint.RotateFlipImage(separatorImage, System.Drawing.RotateFlipType.Rotate90FlipNone);
                }
                Ralrinia.DevSuite.Components.QControlPaint.DrawImage(separatorImage, System.Drawing.Color.FromArgb(255, 0, 0), paintParams.aw(), Ralrinia.DevSuite.Components.QImageAlign.RepeatedHorizontal, item.ContentsRectangleToParent(item.SeparatorBounds), itemConfiguration.SeparatorMask.Size, graphics);
                // Only the rotated copy is disposed, because the mask itself stays in the
                // configuration and is needed by later paints.
                if (separatorImage != itemConfiguration.SeparatorMask) {
                    separatorImage.Dispose();
                }
            }
            else {
                System.Drawing.Brush separatorBrush = new System.Drawing.SolidBrush(paintParams.aw());
                graphics.FillRectangle(separatorBrush, item.ContentsRectangleToParent(item.SeparatorBounds));
                separatorBrush.Dispose();
            }
        }
        else {
            System.Drawing.Font font;
            // Fonts follow a fixed priority: disabled, then pressed, hot, expanded and normal. For
            // example, an enabled item that is both hot and expanded gets FontHot, because hot is
            // tested before expanded.
            if (item.ItemType == Qdsdf.a) {
                if (!item.IsEnabled) {
                    font = paintParams.ac().Font;
                }
                else if (pressed) {
                    font = paintParams.ac().FontPressed;
                }
                else if (hot) {
                    font = paintParams.ac().FontHot;
                }
                else if (expanded) {
                    font = paintParams.ac().FontExpanded;
                }
                else {
                    font = paintParams.ac().Font;
                }
            }
            else if (!item.IsEnabled) {
                font = paintParams.g().Font;
            }
            else if (pressed) {
                font = paintParams.g().FontPressed;
            }
            else if (hot) {
                font = paintParams.g().FontHot;
            }
            else if (expanded) {
                font = paintParams.g().FontExpanded;
            }
            else {
                font = paintParams.g().Font;
            }

            System.Drawing.Color textColor;
            // Text colour uses the same priority as the font, but every item type takes its
            // colours from paintParams. A disabled item gets aq(), the same colour used below for
            // text that is not drawn in the state colour.
            if (!item.IsEnabled) {
                textColor = paintParams.aq();
            }
            else if (pressed) {
                textColor = paintParams.ab();
            }
            else if (hot) {
                textColor = paintParams.h();
            }
            else if (expanded) {
                textColor = paintParams.z();
            }
            else {
                textColor = paintParams.ar();
            }

            // The activated appearance fills the expanded, pressed and hot backgrounds, and its
            // GradientAngle is reused for the check-mark gradient.
            Ralrinia.DevSuite.Components.QCommandAppearance activatedAppearance = (item.ItemType == Qdsdf.a ? paintParams.ac().ActivatedItemAppearance : paintParams.g().ActivatedItemAppearance);
            Ralrinia.DevSuite.Components.QCommandAppearance itemAppearance = (item.ItemType == Qdsdf.a ? paintParams.ac().ItemAppearance : paintParams.g().ActivatedItemAppearance);

            // Item corners always come from ac(), even for items of other types. They shape the
            // rounded background fill, the shade and the header area cut out during animation. For
            // example, only TopLeft and TopRight true gives square bottom corners.
            Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions itemCorners = Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.None;
            if (paintParams.ac().ItemRoundedCornerTopLeft) {
                itemCorners |= Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.TopLeft;
            }
            if (paintParams.ac().ItemRoundedCornerTopRight) {
                itemCorners |= Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.TopRight;
            }
            if (paintParams.ac().ItemRoundedCornerBottomLeft) {
                itemCorners |= Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.BottomLeft;
            }
            if (paintParams.ac().ItemRoundedCornerBottomRight) {
                itemCorners |= Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.BottomRight;
            }
            // Panel corners are also built from ac(). They are shared by the panel fill and the
            // clip path for the panel image, so both have the same outline.
            Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions panelCorners = Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.None;
            if (paintParams.ac().PanelRoundedCornerTopLeft) {
                panelCorners |= Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.TopLeft;
            }
            if (paintParams.ac().PanelRoundedCornerTopRight) {
                panelCorners |= Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.TopRight;
            }
            if (paintParams.ac().PanelRoundedCornerBottomLeft) {
                panelCorners |= Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.BottomLeft;
            }
            if (paintParams.ac().PanelRoundedCornerBottomRight) {
                panelCorners |= Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.BottomRight;
            }

            // Background branches are tested in the order expanded, pressed, hot, then normal, and
            // the first three require IsEnabled. A disabled Qdsdf.a item therefore gets the normal
            // fill, and a disabled item of another type gets no background.
            if (expanded && item.IsEnabled) {
                if (item.ItemType == Qdsdf.a) {
                    Ralrinia.DevSuite.Components.QColorSet groupColors = null;
                    // An expanded item that is both pressed and hot uses colours b, i and y. An
                    // item that is only pressed or only hot uses aa, t and w, and one that is
                    // neither uses r, a and v.
                    if (pressed && hot) {
                        groupColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.b(), paintParams.i(), paintParams.y());
                    }
                    else if (pressed || hot) {
                        groupColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.aa(), paintParams.t(), paintParams.w());
                    }
                    else {
                        groupColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.r(), paintParams.a(), paintParams.v());
                    }
                    // The shade is drawn before the rounded fill, so the fill covers it wherever
                    // they overlap; ShadePosition gives its X and Y offsets.
                    if (paintParams.ac().ShadeVisible) {
                        Ralrinia.DevSuite.Components.QControlPaint.DrawRoundedShade(item.GetGroupBoundsForPaint(paintInMotion), paintParams.ac().ItemRoundedCornerSize, paintParams.ac().ShadeGradientSize, paintParams.l(), itemCorners, paintParams.ac().ShadePosition.X, paintParams.ac().ShadePosition.Y, graphics);
                    }
                    Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties groupProperties = new Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties(itemCorners, paintParams.ac().ItemRoundedCornerSize);
                    Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.Paint(item.GetGroupBoundsForPaint(paintInMotion), activatedAppearance, groupColors, groupProperties, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                }
                else if (paintParams.g().BackgroundBoundsType != Ralrinia.DevSuite.Components.QBackgroundBoundsType.Icon || this.a().j(item, itemConfiguration, container)) {
                    Ralrinia.DevSuite.Components.QRectanglePainter.Default.Paint((paintParams.g().BackgroundBoundsType == Ralrinia.DevSuite.Components.QBackgroundBoundsType.Icon ? item.ContentsRectangleToParent(item.GetIconBackgroundBounds(itemConfiguration)) : item.Bounds), activatedAppearance, new Ralrinia.DevSuite.Components.QColorSet(paintParams.ap(), paintParams.ax(), paintParams.a7()), Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                }
            }
            else if (pressed && item.IsEnabled) {
                if (item.ItemType == Qdsdf.a) {
                    if (paintParams.ac().ShadeVisible) {
                        Ralrinia.DevSuite.Components.QControlPaint.DrawRoundedShade(item.GetGroupBoundsForPaint(paintInMotion), paintParams.ac().ItemRoundedCornerSize, paintParams.ac().ShadeGradientSize, paintParams.l(), itemCorners, paintParams.ac().ShadePosition.X, paintParams.ac().ShadePosition.Y, graphics);
                    }
                    Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties groupProperties = new Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties(itemCorners, paintParams.ac().ItemRoundedCornerSize);
                    Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.Paint(item.GetGroupBoundsForPaint(paintInMotion), activatedAppearance, new Ralrinia.DevSuite.Components.QColorSet(paintParams.b(), paintParams.i(), paintParams.y()), groupProperties, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                }
                else {
                    Ralrinia.DevSuite.Components.QColorSet pressedColors = null;
                    // When the mouse is over the child-items hot bounds and ExpandOnItemClick is
                    // off, the item body gets the hot colours. In that case the pressed colours go
                    // to the hot-bounds area further down.
                    if (item.MouseIsOverMenuItemHasChildItemsHotBounds && !paintParams.g().ExpandOnItemClick) {
                        if (paintParams.g().BackgroundBoundsType != Ralrinia.DevSuite.Components.QBackgroundBoundsType.Icon || this.a().j(item, itemConfiguration, container)) {
                            pressedColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.am(), paintParams.a8(), paintParams.ak());
                        }
                    }
                    else if (paintParams.g().BackgroundBoundsType != Ralrinia.DevSuite.Components.QBackgroundBoundsType.Icon || this.a().j(item, itemConfiguration, container)) {
                        pressedColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.an(), paintParams.au(), paintParams.ba());
                    }
                    // pressedColors stays null only when the Icon bounds type is in use and
                    // strategy j fails; nothing is painted then.
                    if (pressedColors != null) {
                        Ralrinia.DevSuite.Components.QRectanglePainter.Default.Paint((paintParams.g().BackgroundBoundsType == Ralrinia.DevSuite.Components.QBackgroundBoundsType.Icon ? item.ContentsRectangleToParent(item.GetIconBackgroundBounds(itemConfiguration)) : item.Bounds), activatedAppearance, pressedColors, Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                    }
                }
            }
            else if (hot && item.IsEnabled) {
                if (item.ItemType == Qdsdf.a) {
                    if (paintParams.ac().ShadeVisible) {
                        Ralrinia.DevSuite.Components.QControlPaint.DrawRoundedShade(item.GetGroupBoundsForPaint(paintInMotion), paintParams.ac().ItemRoundedCornerSize, paintParams.ac().ShadeGradientSize, paintParams.l(), itemCorners, paintParams.ac().ShadePosition.X, paintParams.ac().ShadePosition.Y, graphics);
                    }
                    Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties groupProperties = new Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties(itemCorners, paintParams.ac().ItemRoundedCornerSize);
                    Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.Paint(item.GetGroupBoundsForPaint(paintInMotion), activatedAppearance, new Ralrinia.DevSuite.Components.QColorSet(paintParams.aa(), paintParams.t(), paintParams.w()), groupProperties, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                }
                else if (paintParams.g().BackgroundBoundsType != Ralrinia.DevSuite.Components.QBackgroundBoundsType.Icon || this.a().j(item, itemConfiguration, container)) {
                    Ralrinia.DevSuite.Components.QRectanglePainter.Default.Paint((paintParams.g().BackgroundBoundsType == Ralrinia.DevSuite.Components.QBackgroundBoundsType.Icon ? item.ContentsRectangleToParent(item.GetIconBackgroundBounds(itemConfiguration)) : item.Bounds), activatedAppearance, new Ralrinia.DevSuite.Components.QColorSet(paintParams.am(), paintParams.a8(), paintParams.ak()), Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                }
            }
            else if (item.ItemType == Qdsdf.a) {
                if (paintParams.ac().ShadeVisible) {
                    Ralrinia.DevSuite.Components.QControlPaint.DrawRoundedShade(item.GetGroupBoundsForPaint(paintInMotion), paintParams.ac().ItemRoundedCornerSize, paintParams.ac().ShadeGradientSize, paintParams.l(), itemCorners, paintParams.ac().ShadePosition.X, paintParams.ac().ShadePosition.Y, graphics);
                }
                Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties groupProperties = new Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties(itemCorners, paintParams.ac().ItemRoundedCornerSize);
                Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.Paint(item.GetGroupBoundsForPaint(paintInMotion), itemAppearance, new Ralrinia.DevSuite.Components.QColorSet(paintParams.e(), paintParams.f(), paintParams.u()), groupProperties, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
            }

            // Panel painting depends only on the item type, motion and a non-empty PanelBounds; it
            // does not depend on Expanded.
            if (item.ItemType == Qdsdf.a) {
                // While the item animates, the panel is painted only by a caller that passes
                // paintInMotion true. The public entry passes false and draws ExpandedBitmap
                // further down instead.
                if (!item.InMotion || paintInMotion) {
                    if (item.PanelBounds.Width > 0 && item.PanelBounds.Height > 0) {
                        Ralrinia.DevSuite.Components.QColorSet panelColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.j(), paintParams.d(), paintParams.c());
                        Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties panelProperties = new Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties(panelCorners, paintParams.ac().PanelRoundedCornerSize);
                        // The optional background image is drawn between FillBackground and
                        // FillForeground, so the foreground layer stays on top of the image.
                        Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.FillBackground(item.PanelBounds, paintParams.ac().PanelAppearance, panelColors, panelProperties, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                        if (item.GroupPanelBackgroundImage != null) {
                            System.Drawing.Region previousClip = graphics.Clip;
                            // The clip path uses the same bounds, corner size and corners as the
                            // panel fill, so the image cannot spill past the rounded corners.
                            System.Drawing.Drawing2D.GraphicsPath panelPath = Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.a(item.PanelBounds, paintParams.ac().PanelRoundedCornerSize, Qdsa5.f, panelCorners);
                            System.Drawing.Region panelClip = new System.Drawing.Region(panelPath);
                            System.Drawing.Imaging.ImageAttributes panelImageAttributes = new System.Drawing.Imaging.ImageAttributes();
                            graphics.Clip = panelClip;
                            Ralrinia.DevSuite.Components.QControlPaint.DrawImage(item.GroupPanelBackgroundImage, item.GroupPanelBackgroundImageAlign, item.PanelBounds, item.GroupPanelBackgroundImage.Size, graphics, panelImageAttributes, false);
                            graphics.Clip = previousClip;
                            // The graphics keeps its own copy of each clip, so these are disposed.
                            previousClip.Dispose();
                            panelClip.Dispose();
                            panelPath.Dispose();
                            panelImageAttributes.Dispose();
                        }
                        Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.FillForeground(item.PanelBounds, paintParams.ac().PanelAppearance, panelColors, panelProperties, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                    }
                }
            }

            // Passing the item's own bitmap as excludedBitmap suppresses this step. The public
            // entry passes null, so any non-null ExpandedBitmap of an animating item is drawn.
            if (item.InMotion && item.ExpandedBitmap != null && item.ExpandedBitmap != excludedBitmap) {
                System.Drawing.Region clip = graphics.Clip;
                // The existing clip is cloned and intersected with the region item.a builds from
                // ac() and the bitmap width. The rounded header shape is then excluded, so the
                // bitmap never covers the item itself.
                System.Drawing.Region motionClip = clip.Clone();
                System.Drawing.Region motionArea = new System.Drawing.Region(item.a(paintParams.ac(), item.ExpandedBitmap.Width));
                motionClip.Intersect(motionArea);
                graphics.Clip = motionClip;
                System.Drawing.Drawing2D.GraphicsPath headerPath = Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.a(item.Bounds, paintParams.ac().ItemRoundedCornerSize, Qdsa5.f, itemCorners);
                System.Drawing.Region headerArea = new System.Drawing.Region(headerPath);
                graphics.ExcludeClip(headerArea);
                System.Drawing.Imaging.ImageAttributes imageAttribute = new System.Drawing.Imaging.ImageAttributes();
                // For Fade or Both, Matrix33 scales alpha by ExpandedBitmapOpacityForPaint while
                // the rest of the default identity matrix leaves the colours alone; for example,
                // 0.5 draws the bitmap at half opacity.
                if (paintParams.ac().UsedAnimationType == Ralrinia.DevSuite.Components.QExplorerItemAnimationType.Fade || paintParams.ac().UsedAnimationType == Ralrinia.DevSuite.Components.QExplorerItemAnimationType.Both) {
                    System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix();
                    colorMatrix.Matrix33 = item.ExpandedBitmapOpacityForPaint;
                    imageAttribute.SetColorMatrix(colorMatrix);
                }
                // Slide and Both shift the bitmap vertically by the motion values; Fade alone
                // keeps the bitmap in place.
                bool slide = (paintParams.ac().UsedAnimationType == Ralrinia.DevSuite.Components.QExplorerItemAnimationType.Both || paintParams.ac().UsedAnimationType == Ralrinia.DevSuite.Components.QExplorerItemAnimationType.Slide);
                if (item.ItemState == Qdsb4.c) {
                    // The bitmap is drawn at x 0 at full size. With GroupBounds.Y 100,
                    // ShadePosition.X -3, MotionHeight 80 and MotionOffset 30, sliding in state
                    // Qdsb4.c gives y = 100 - 3 - 50 - 1 = 46.
                    graphics.DrawImage(item.ExpandedBitmap, new System.Drawing.Rectangle(0, item.GroupBounds.Y - System.Math.Abs(paintParams.ac().ShadePosition.X) - (slide ? item.MotionHeight - item.MotionOffset : 0) - 1, item.ExpandedBitmap.Width, item.ExpandedBitmap.Height), 0, 0, item.ExpandedBitmap.Width, item.ExpandedBitmap.Height, System.Drawing.GraphicsUnit.Pixel, imageAttribute);
                }
                else {
                    // With the same numbers, any other state gives y = 100 - 3 - 30 - 1 = 66.
                    // Without sliding, both states draw at 96.
                    graphics.DrawImage(item.ExpandedBitmap, new System.Drawing.Rectangle(0, item.GroupBounds.Y - System.Math.Abs(paintParams.ac().ShadePosition.X) - (slide ? item.MotionOffset : 0) - 1, item.ExpandedBitmap.Width, item.ExpandedBitmap.Height), 0, 0, item.ExpandedBitmap.Width, item.ExpandedBitmap.Height, System.Drawing.GraphicsUnit.Pixel, imageAttribute);
                }
                // Restores the clip saved above so later drawing is not limited to the animation
                // area. The graphics keeps its own copy of each clip, so these are disposed.
                graphics.Clip = clip;
                clip.Dispose();
                motionClip.Dispose();
                motionArea.Dispose();
                headerPath.Dispose();
                headerArea.Dispose();
                imageAttribute.Dispose();
            }

            // The icon and check mark appear only when strategy j passes and the icon rectangle
            // lies wholly inside ContentsBounds; a partly clipped icon is skipped entirely.
            if (this.a().j(item, itemConfiguration, container) && IsIconVisible(item)) {
                if (item.Checked) {
                    // The check background is the icon rectangle grown by 2 pixels on every side;
                    // for example, 16x16 at (10,10) becomes 20x20 at (8,8).
                    int inflate = 2;
                    System.Drawing.Rectangle checkBounds = item.ContentsRectangleToParent(item.IconBoundsForPaint);
                    checkBounds.Inflate(inflate, inflate);
                    Qdsy checkAppearance = new Qdsy(null);
                    checkAppearance.a(Ralrinia.DevSuite.Components.QColorStyle.Gradient);
                    checkAppearance.c(activatedAppearance.GradientAngle);
                    Ralrinia.DevSuite.Components.QColorSet checkColors = null;
                    if (item.ItemType == Qdsdf.a) {
                        checkColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.q(), paintParams.p(), paintParams.s());
                    }
                    else {
                        checkColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.at(), paintParams.ah(), paintParams.a3());
                    }
                    Ralrinia.DevSuite.Components.QRectanglePainter.Default.Paint(checkBounds, checkAppearance, checkColors, Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                }
                if (item.UsedIcon != null) {
                    // A disabled item still gets the normal icon, with UsedIconReplaceColor and
                    // the state text colour, unless DisabledIconGrayScaled is set; only then is
                    // DrawIconDisabled used.
                    if (item.IsEnabled || !item.DisabledIconGrayScaled) {
                        Ralrinia.DevSuite.Components.QControlPaint.DrawIcon(graphics, item.UsedIcon, item.UsedIconReplaceColor, textColor, item.ContentsRectangleToParent(item.IconBoundsForPaint));
                    }
                    else {
                        Ralrinia.DevSuite.Components.QControlPaint.DrawIconDisabled(graphics, item.UsedIcon, item.ContentsRectangleToParent(item.IconBoundsForPaint));
                    }
                }
            }

            System.Drawing.Brush brush = null;
            // The state text colour is used only for an enabled item whose title or shortcut
            // passes its strategy test; otherwise the aq() colour is used.
            if (item.IsEnabled && (this.a().e(item, itemConfiguration, container) || this.a().d(item, itemConfiguration, container))) {
                brush = new System.Drawing.SolidBrush(textColor);
            }
            else {
                brush = new System.Drawing.SolidBrush(paintParams.aq());
            }
            // The title needs strategy e and non-empty text bounds. Qdsdf.a items use format n(),
            // others use ad(), and the shortcut below uses the same format.
            if (this.a().e(item, itemConfiguration, container) && item.TextBounds.Width > 0 && item.TextBounds.Height > 0) {
                graphics.DrawString(item.Title, font, brush, item.ContentsRectangleToParent(item.TextBounds), (item.ItemType == Qdsdf.a ? paintParams.n() : paintParams.ad()));
            }
            // The shortcut is drawn only when strategy d passes and its bounds lie fully inside
            // the item's contents.
            if (this.a().d(item, itemConfiguration, container) && IsShortcutVisible(item)) {
                graphics.DrawString(item.ShortcutString, font, brush, item.ContentsRectangleToParent(item.ShortcutBounds), (item.ItemType == Qdsdf.a ? paintParams.n() : paintParams.ad()));
            }
            if (brush != null) {
                brush.Dispose();
            }

            // The child-items glyph needs strategy a and glyph bounds fully inside ContentsBounds.
            if (this.a().a((Ralrinia.DevSuite.Components.QCommand)item, itemConfiguration, (System.Windows.Forms.Control)container) && IsHasChildItemsVisible(item)) {
                if (item.IsEnabled) {
                    // The hot-bounds highlight appears only for items of a type other than Qdsdf.a
                    // that are enabled and not expanded, inside a QExplorerBar with
                    // ExpandOnItemClick off. Pressed colours are used when the item is also hot
                    // and the mouse is over those bounds; otherwise hot colours are used.
                    if (item.ItemType != Qdsdf.a && explorerBar != null && !paintParams.g().ExpandOnItemClick) {
                        Ralrinia.DevSuite.Components.QColorSet hotBoundsColors = null;
                        if (pressed && hot && !expanded && item.MouseIsOverMenuItemHasChildItemsHotBounds) {
                            hotBoundsColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.an(), paintParams.au(), paintParams.ba());
                        }
                        else if (hot && !expanded) {
                            hotBoundsColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.am(), paintParams.a8(), paintParams.ak());
                        }
                        if (hotBoundsColors != null) {
                            Ralrinia.DevSuite.Components.QRectanglePainter.Default.Paint(item.HasChildItemsHotBounds, activatedAppearance, hotBoundsColors, Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                        }
                    }
                }
                System.Drawing.Image childItemsImage = null;
                // Expanded Qdsdf.a items use the reversed mask and colour m(), while other items
                // use the plain mask with Color.Empty. The colorized image is disposed right after
                // drawing.
                if (item.ItemType == Qdsdf.a) {
                    childItemsImage = Ralrinia.DevSuite.Components.QControlPaint.CreateColorizedImage((item.Expanded ? item.UsedConfiguration.UsedHasChildItemsMaskReverse : item.UsedConfiguration.UsedHasChildItemsMask), paintParams.m(), System.Drawing.Color.FromArgb(255, 0, 0), textColor);
                }
                else {
                    childItemsImage = Ralrinia.DevSuite.Components.QControlPaint.CreateColorizedImage(item.UsedConfiguration.UsedHasChildItemsMask, System.Drawing.Color.Empty, System.Drawing.Color.FromArgb(255, 0, 0), textColor);
                }
                graphics.DrawImage(childItemsImage, item.ContentsRectangleToParent(item.HasChildItemsBounds));
                childItemsImage.Dispose();
            }
        }

        // Children are painted only for expanded Qdsdf.a items that are not animating, or when
        // paintInMotion is true. Hidden children are skipped, and each child is given
        // paintInMotion false.
        if (item.Expanded && item.ItemType == Qdsdf.a) {
            if (!item.InMotion || paintInMotion) {
                for (int i = 0; i < item.MenuItems.Count; i++) {
                    if (!item.MenuItems[i].IsVisible) {
                        continue;
                    }
                    // Child flags are rebuilt from the bar's state. For example, a child that is
                    // both MouseDownItem and HotItem gets Pressed|Hot. Information-only children
                    // never get Pressed or Hot, and without a QExplorerBar container every child
                    // gets None.
                    Ralrinia.DevSuite.Components.QCommandPaintOptions childOptions = Ralrinia.DevSuite.Components.QCommandPaintOptions.None;
                    if (explorerBar != null && item.MenuItems[i] == explorerBar.ExpandedItem) {
                        childOptions |= Ralrinia.DevSuite.Components.QCommandPaintOptions.Expanded;
                    }
                    if (explorerBar != null && item.MenuItems[i] == explorerBar.MouseDownItem && !item.MenuItems[i].IsInformationOnly) {
                        childOptions |= Ralrinia.DevSuite.Components.QCommandPaintOptions.Pressed;
                    }
                    if (explorerBar != null && item.MenuItems[i] == explorerBar.HotItem && !item.MenuItems[i].IsInformationOnly) {
                        childOptions |= Ralrinia.DevSuite.Components.QCommandPaintOptions.Hot;
                    }
                    this.a(item.MenuItems[i], configuration, parameters, container, childOptions, graphics, false, paintControls, excludedBitmap);
                }
            }
        }

        if (item.ShowDepersonalizeItem) {
            if (!item.InMotion || paintInMotion) {
                Ralrinia.DevSuite.Components.QButtonState buttonState = Ralrinia.DevSuite.Components.QButtonState.Normal;
                // The bar's button state applies only when its DepersonalizeMenuItemBounds equals
                // this item's rectangle. Otherwise the state stays Normal, and no background is
                // drawn for Normal.
                if (explorerBar != null && explorerBar.DepersonalizeMenuItemBounds == item.DepersonalizeItemBounds) {
                    buttonState = explorerBar.DepersonalizeMenuItemState;
                }
                Ralrinia.DevSuite.Components.QColorSet depersonalizeColors = null;
                if (buttonState == Ralrinia.DevSuite.Components.QButtonState.Hot) {
                    depersonalizeColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.am(), paintParams.a8(), paintParams.ak());
                }
                else if (buttonState == Ralrinia.DevSuite.Components.QButtonState.Pressed) {
                    depersonalizeColors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.an(), paintParams.au(), paintParams.ba());
                }
                if (depersonalizeColors != null) {
                    Ralrinia.DevSuite.Components.QRectanglePainter.Default.Paint(item.DepersonalizeItemBounds, paintParams.g().ActivatedItemAppearance, depersonalizeColors, Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
                }
                // The glyph area is the button bounds shrunk by g().ItemPadding; for example,
                // (0,200,100,20) with padding 4 on all sides gives (4,204,92,12).
                System.Drawing.Rectangle glyphBounds = new System.Drawing.Rectangle(item.DepersonalizeItemBounds.Left + paintParams.g().ItemPadding.Left, item.DepersonalizeItemBounds.Top + paintParams.g().ItemPadding.Top, item.DepersonalizeItemBounds.Width - paintParams.g().ItemPadding.Horizontal, item.DepersonalizeItemBounds.Height - paintParams.g().ItemPadding.Vertical);
                // The mask is colorized with k(), pure red and ae(), drawn centred in the padded
                // area, and disposed after drawing.
                System.Drawing.Image depersonalizeImage = Ralrinia.DevSuite.Components.QControlPaint.CreateColorizedImage(paintParams.ac().UsedDepersonalizeMenuMask, paintParams.k(), System.Drawing.Color.FromArgb(255, 0, 0), paintParams.ae());
                Ralrinia.DevSuite.Components.QControlPaint.DrawImage(depersonalizeImage, Ralrinia.DevSuite.Components.QImageAlign.Centered, glyphBounds, graphics);
                depersonalizeImage.Dispose();
            }
        }

        // The embedded control is painted directly only for items nested in another QExplorerItem,
        // and only when paintControls is true; its location is converted to parent coordinates.
        if (item.ParentCommand != null && item.ParentCommand is Ralrinia.DevSuite.Components.QExplorerItem) {
            if (paintControls && item.Control != null) {
                ((Ralrinia.DevSuite.Components.QMenuItem)item).b(false);
                item.Control.a(item.ContentsRectangleToParent(item.ControlBounds).Location, graphics);
            }
        }
        // The cached control bitmap is drawn unscaled when strategy c passes and a bitmap exists
        // and is not being created. The item must also be moving or its control hidden.
        if (this.a().c(item, configuration, container) && item.Control.Bitmap != null && (item.InMovement || !item.Control.Visible) && !item.Control.CreatingBitmap) {
            graphics.DrawImageUnscaled(item.Control.Bitmap, item.ContentsRectangleToParent(item.ControlBounds));
        }
        // A focus rectangle is drawn around ContentsBounds only when it is enabled in x(), the bar
        // has focus, and this item is its FocusedMenuItem.
        if (explorerBar != null && paintParams.x().FocusRectangleVisible && explorerBar.Focused && explorerBar.FocusedMenuItem == item) {
            System.Windows.Forms.ControlPaint.DrawFocusRectangle(graphics, item.ContentsBounds);
        }
    }

    /// <summary>
    /// Returns false for null. Otherwise it is true only when the icon rectangle, converted to
    /// parent coordinates, lies wholly inside ContentsBounds; the two helpers below apply the same
    /// test to the shortcut and the glyph.
    /// </summary>
    private static bool IsIconVisible(Ralrinia.DevSuite.Components.QExplorerItem item) {
        if (item == null) {
            return false;
        }
        return item.ContentsBounds.Contains(item.ContentsRectangleToParent(item.IconBounds));
    }

    private static bool IsShortcutVisible(Ralrinia.DevSuite.Components.QExplorerItem item) {
        if (item == null) {
            return false;
        }
        return item.ContentsBounds.Contains(item.ContentsRectangleToParent(item.ShortcutBounds));
    }

    private static bool IsHasChildItemsVisible(Ralrinia.DevSuite.Components.QExplorerItem item) {
        if (item == null) {
            return false;
        }
        return item.ContentsBounds.Contains(item.ContentsRectangleToParent(item.HasChildItemsBounds));
    }

    /// <summary>
    /// True only for an expanded Qdsdf.a item that has at least one visible child, or whose
    /// MenuItems.HasPersonalizedItems(false) returns true.
    /// </summary>
    private static bool HasVisibleChildItems(Ralrinia.DevSuite.Components.QExplorerItem item) {
        if (item == null) {
            return false;
        }
        if (!item.Expanded) {
            return false;
        }
        if (item.ItemType != Qdsdf.a) {
            return false;
        }
        for (int i = 0; i < item.MenuItems.Count; i++) {
            if (item.MenuItems[i].IsVisible) {
                return true;
            }
        }
        if (item.MenuItems.HasPersonalizedItems(false)) {
            return true;
        }
        return false;
    }

    internal System.Drawing.Size c() {
        return size;
    }

    internal bool b() {
        return active;
    }

    /// <summary>
    /// Sets the flag that b() returns.
    /// </summary>
    internal void a(bool value) {
        active = value;
    }
}
