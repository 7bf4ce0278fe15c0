/*
 * Lays out and paints a toolbar's command items, in a horizontal and a vertical form, as a
 * subclass of Qdsc1 that does its measuring through a QToolBarPaintingStrategy. The layout
 * overrides a and b measure each visible QMenuItem with the strategy, wrap items into lines when
 * the bar is stretched or limited, place them line by line, and write the resulting rectangles and
 * sizes into a QToolBarPainterParameters object. The item painter c draws separators, state
 * backgrounds, check marks, icons, text and child arrows from the bounds stored on each item, so
 * it relies on a layout having run first. The background painters d and b fill the bar, the end
 * strip with its two button images, a beveled edge and the sizing grip. Between layout calls the
 * painter keeps one piece of state, lastItemsSize.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;

internal class QToolBarPainter : Qdsc1
{
    /// <summary>
    /// Size of the items rectangle from the previous layout call, shared by the horizontal and
    /// vertical layouts; when a layout produces a different size, each command's Control gets e()
    /// before this field is overwritten.
    /// </summary>
    private Size lastItemsSize;

    /// <summary>
    /// Registers a new QToolBarPaintingStrategy with the base class through a(...); the accessor
    /// below reads it back by casting base.d().
    /// </summary>
    public QToolBarPainter() : base()
    {
        this.a(new QToolBarPaintingStrategy());
    }

    /// <summary>
    /// Returns base.d() cast to QToolBarPaintingStrategy, so it throws InvalidCastException if
    /// base.d() returns another type. Every measuring and visibility test in the layout and paint
    /// methods goes through this accessor.
    /// </summary>
    public QToolBarPaintingStrategy a()
    {
        return (QToolBarPaintingStrategy) base.d();
    }

    /// <summary>
    /// Measures the items placed after the command items in a horizontal bar, stores zero-origin
    /// provisional rectangles for them, and returns the width the layout reserves at the right. A
    /// non-null a() is offered g().Width times a().j() by g().Height, and the size it reports
    /// through d() is then used with the z() margins: for g() 16x16 and j() 3, it is offered 48x16.
    /// When y() holds, o() is added to the width only. If neither part is present, the result is
    /// Size(0, 0).
    /// </summary>
    private static Size MeasureHorizontalEndItems(QToolBarPainterParameters paintParams)
    {
        int width = 0;
        int height = 0;
        if (paintParams.a() != null)
        {
            Size size = new Size(paintParams.g().Width*paintParams.a().j(), paintParams.g().Height);
            paintParams.a().a(size);
            size = paintParams.a().d();
            paintParams.e(new Rectangle(0, 0, size.Width, size.Height));
            width = width + (paintParams.z().Horizontal + size.Width);
            // Height starts at 0, so this max just gives the margin-inclusive height of the a()
            // item.
            height = Math.Max(height, paintParams.z().Vertical + size.Height);
        }
        else
        {
            paintParams.e(Rectangle.Empty);
        }
        if (paintParams.y())
        {
            width = width + paintParams.o();
            // Only the width is known at this point; LayoutHorizontalEndItems later gives this
            // rectangle its position and the full bar height.
            paintParams.b(new Rectangle(0, 0, paintParams.o(), 0));
        }
        else
        {
            paintParams.b(Rectangle.Empty);
        }
        return new Size(width, height);
    }

    /// <summary>
    /// Places the end items measured by MeasureHorizontalEndItems, moving right from position:
    /// first the a() item, inset by its z() margins and sized by ae(), then the o()-wide rectangle
    /// spanning the height of bounds. The layout calls this last, once the container bounds are
    /// known.
    /// </summary>
    private static void LayoutHorizontalEndItems(Rectangle bounds, int position, QToolBarPainterParameters paintParams)
    {
        if (paintParams.a() != null)
        {
            paintParams.e(new Rectangle(position + paintParams.z().Left, bounds.Top + paintParams.z().Top, paintParams.ae().Width, paintParams.ae().Height));
            // Advancing by the item width plus both horizontal margins puts the next rectangle
            // just past the item's right margin: position 200, ae() width 48 and margins of 2 give
            // the item x 202 and the next rectangle x 252.
            position = position + (paintParams.ae().Width + paintParams.z().Horizontal);
        }
        else
        {
            paintParams.e(Rectangle.Empty);
        }
        if (paintParams.y())
        {
            paintParams.b(new Rectangle(position, bounds.Top, paintParams.o(), bounds.Height));
        }
        else
        {
            paintParams.b(Rectangle.Empty);
        }
    }

    /// <summary>
    /// Horizontal layout in two passes over commands. The first pass measures each visible item,
    /// grows lineSize to the tallest outer height, and, when the bar is stretched or limited,
    /// starts a new line or records an overflow index once an item would cross the items
    /// rectangle's right edge. The second pass gives each stored item its final Bounds row by row
    /// and stops after the overflow item. It then writes the natural, minimum and container sizes
    /// and places the end items. A Graphics from control.CreateGraphics() is used for measuring and
    /// is disposed at the end.
    /// </summary>
    public override void a(Rectangle bounds, QCommandConfiguration configuration, Qdse paintParameters, Control control, QCommandCollection commands)
    {
        base.a(bounds, configuration, paintParameters, control, commands);
        QToolBarPainterParameters paintParams = (QToolBarPainterParameters) Qdsb0.a(paintParameters, "paintParams", typeof(QToolBarPainterParameters));
        // Each bool tests a single bit of ab(), so more than one can be set; wherever both
        // stretched and limited matter, stretched is tested first.
        bool stretched = (paintParams.ab()&Qdso.b) == Qdso.b;
        bool centered = (paintParams.ab()&Qdso.c) == Qdso.c;
        bool limited = (paintParams.ab()&Qdso.d) == Qdso.d;
        // lineSize starts at the configured minimum and only grows, because the icon, the end
        // items and each item's outer height are combined with Math.Max.
        int lineSize = configuration.MinimumItemHeight;
        int contentsSize = 0;
        int itemsLength = 0;
        Size endItemsSize = Size.Empty;
        // firstItemLength keeps the outer width of the first visible item; it feeds the minimum
        // size computed near the end.
        int firstItemLength = 0;
        bool firstItemFound = false;
        // position walks right from bounds.Left across the leading parts, the c() block and the
        // p() icon, and ends where the items rectangle starts.
        int position = bounds.Left;
        Graphics graphics = control.CreateGraphics();
        // h gets -1 before anything is measured; the code below acts on ai() only when it is
        // non-negative, and calls h(index - 1) only while ai() is still negative.
        paintParams.h(-1);
        // When c() holds, a leading rectangle ag() wide is reserved, with t().Left before it and
        // t().Right after it. Its top and height stay 0 until the same setter is called again at
        // the end of this method with the container height.
        if (paintParams.c())
        {
            position = position + paintParams.t().Left;
            paintParams.c(new Rectangle(position, 0, paintParams.ag(), 0));
            position = position + (paintParams.ad().Width + paintParams.t().Right);
        }
        else
        {
            paintParams.c(Rectangle.Empty);
        }
        // The p() icon is placed at the configured IconSize inside f() margins, and its vertical
        // margins plus the icon height can raise lineSize: IconSize 16x16 with f() 2 on top and
        // bottom makes lineSize at least 20.
        if (paintParams.p() != null)
        {
            position = position + paintParams.f().Left;
            lineSize = Math.Max(paintParams.f().Vertical + configuration.IconSize.Height, lineSize);
            paintParams.d(new Rectangle(position, bounds.Top + paintParams.f().Top, configuration.IconSize.Width, configuration.IconSize.Height));
            position = position + (paintParams.l().Width + paintParams.f().Right);
        }
        else
        {
            paintParams.d(Rectangle.Empty);
        }
        // aa().Before is the gap between the leading parts and the first command item; aa().After
        // is the gap subtracted before the end items.
        position = position + paintParams.aa().Before;
        // The end items are measured before the items rectangle is set because their width is
        // reserved at its right edge and their height can raise lineSize.
        endItemsSize = MeasureHorizontalEndItems(paintParams);
        lineSize = Math.Max(endItemsSize.Height, lineSize);
        // A stretched or limited bar gets an items rectangle that ends before the end items, and
        // the wrap test below checks against that edge. Otherwise the width is int.MaxValue, and
        // the right edge is trimmed only after the container size is known.
        if (stretched || limited)
        {
            paintParams.a(Rectangle.FromLTRB(position, bounds.Top, bounds.Right - (endItemsSize.Width + paintParams.aa().After), bounds.Bottom));
        }
        else
        {
            paintParams.a(new Rectangle(position, bounds.Top, int.MaxValue, bounds.Height));
        }
        int x = paintParams.u().Left;
        int y = bounds.Top;
        int line = 0;
        int slot = 0;
        // There is one entry per command. A wrap happens only on an item, which then becomes the
        // first in the new line, so every line holds at least one item and neither line nor slot
        // can pass commands.Count - 1. Each entry is created on first use as a QMenuItem[] of the
        // same length.
        object[] lines = new object[commands.Count];
        for (int index = 0; index < commands.Count; index = index + 1)
        {
            QMenuItem item = (QMenuItem) commands.GetCommand(index);
            // v() is called on every command, visible or not, before IsVisible is read.
            item.v();
            if (item.IsVisible)
            {
                item.Orientation = QCommandOrientation.Horizontal;
                // Separators keep only the configured vertical padding and margins, and take
                // SeparatorSpacing.Before and After as their side margins. Their thickness comes
                // from the mask when one is set, or else from SeparatorSize, one pixel more when
                // k() holds, so a 2-pixel separator with k() is 3 wide.
                if (item.IsSeparator)
                {
                    item.Padding = new Ralrinia.DevSuite.Components.QPadding(0, configuration.ItemPadding.Top, configuration.ItemPadding.Bottom, 0);
                    item.Margin = new Ralrinia.DevSuite.Components.QMargin(configuration.SeparatorSpacing.Before, configuration.ItemMargin.Top, configuration.ItemMargin.Bottom, configuration.SeparatorSpacing.After);
                    int separatorSize = 0;
                    if (configuration.SeparatorMask != null)
                    {
                        separatorSize = configuration.CalculateSeparatorSize(QCommandOrientation.Vertical);
                    }
                    else
                    {
                        separatorSize = paintParams.k() ? configuration.SeparatorSize + 1 : configuration.SeparatorSize;
                    }
                    // Only the separator's thickness is fixed here; its length is set in the
                    // second pass, once contentsSize is known.
                    item.h(new Rectangle(0, 0, separatorSize, 0));
                }
                else
                {
                    item.Padding = configuration.ItemPadding;
                    item.Margin = new Ralrinia.DevSuite.Components.QMargin(configuration.ItemMargin.Left, configuration.ItemMargin.Top, configuration.ItemMargin.Bottom, configuration.ItemMargin.Right);
                }
                // The strategy measures the item with paintParams.a1() and the shared Graphics;
                // OuterBounds and ContentsBounds are read only after this call.
                this.a().a(item, configuration, 0, paintParams.a1(), control, graphics);
                lineSize = Math.Max(item.OuterBounds.Height, lineSize);
                // contentsSize ends as the tallest contents height of any visible item; the second
                // pass uses it to size separator bars.
                contentsSize = Math.Max(item.ContentsBounds.Height, contentsSize);
                if (!firstItemFound)
                {
                    firstItemLength = item.OuterBounds.Width;
                    firstItemFound = true;
                }
                // itemsLength sums every visible item's outer width as if all sat on one line; it
                // feeds the natural size, not the wrapping.
                itemsLength = itemsLength + item.OuterBounds.Width;
                if (index > 0)
                {
                    if (stretched || limited)
                    {
                        if (x + item.OuterBounds.Width > paintParams.u().Right)
                        {
                            if (paintParams.w() == QToolBarLayoutType.ExpandOnNoFit)
                            {
                                x = paintParams.u().Left;
                                slot = 0;
                                line = line + 1;
                            }
                            else if (paintParams.w() == QToolBarLayoutType.ShowAll && paintParams.ai() < 0)
                            {
                                // With ShowAll, only the first crossing item calls h, passing the
                                // index of the command before it; items are still stored on the
                                // current line.
                                paintParams.h(index - 1);
                            }
                        }
                    }
                }
                if (lines[line] == null)
                {
                    lines[line] = new QMenuItem[commands.Count];
                }
                // ForceInvisibility is true only when ai() is non-negative and the strategy's
                // c(...) test holds for the item; otherwise every visible item has it set to
                // false.
                if (paintParams.ai() >= 0)
                {
                    if (this.a().c(item, configuration, control))
                    {
                        item.ForceInvisibility = true;
                    }
                    else
                    {
                        item.ForceInvisibility = false;
                    }
                }
                else
                {
                    item.ForceInvisibility = false;
                }
                ((QMenuItem[]) lines[line])[slot] = item;
                x = x + item.OuterBounds.Width;
                slot = slot + 1;
            }
            else
            {
                // Hidden commands get an empty rectangle through e(...) and take no slot in lines.
                item.e(Rectangle.Empty);
            }
        }
        // The items rectangle gets one lineSize of height per line, so two lines at lineSize 24
        // give 48.
        paintParams.a(Ralrinia.DevSuite.Components.QMath.SetHeight(paintParams.u(), lineSize*(line + 1)));
        // Centering moves the items rectangle only vertically, to the start
        // QMath.GetStartForCenter returns for the span of bounds, and is skipped when the height
        // already equals bounds.Height.
        if (centered)
        {
            if (paintParams.u().Height != bounds.Height)
            {
                paintParams.a(Ralrinia.DevSuite.Components.QMath.SetY(paintParams.u(), Ralrinia.DevSuite.Components.QMath.GetStartForCenter(bounds.Top, bounds.Bottom, paintParams.u().Height)));
            }
        }
        // For the second pass, x and y restart at the top-left of the items rectangle; each
        // finished line resets x and moves y down by lineSize.
        x = paintParams.u().Left;
        y = paintParams.u().Top;
        line = 0;
        slot = 0;
        int itemIndex = 0;
        bool overflowReached = false;
        // Both loops stop at the first null entry, which marks the end of the stored lines or
        // slots, or once the item at the overflow index has been placed.
        while (line < lines.Length && lines[line] != null && !overflowReached)
        {
            QMenuItem[] lineItems = (QMenuItem[]) lines[line];
            while (slot < lineItems.Length && lineItems[slot] != null && !overflowReached)
            {
                QMenuItem lineItem = lineItems[slot];
                if (lineItem.IsSeparator)
                {
                    // Separator bars are sized from contentsSize, moved down by
                    // SeparatorRelativeStart and lengthened by SeparatorRelativeEnd: contentsSize
                    // 20 with start 3 and end -3 gives an offset of 3 and a height of 14.
                    lineItem.h(new Rectangle(lineItem.SeparatorBounds.Left, lineItem.SeparatorBounds.Top + configuration.SeparatorRelativeStart, lineItem.SeparatorBounds.Width, contentsSize - configuration.SeparatorRelativeStart + configuration.SeparatorRelativeEnd));
                }
                // Every item in a line gets lineSize as its height, so shorter items share the
                // tallest item's row height.
                lineItem.e(new Rectangle(x, y, lineItem.OuterBounds.Width, lineSize));
                // For an item that passes the strategy's a(...) test on a QToolBar, a rectangle
                // spacing.All plus HasChildItemsBounds.Width wide is taken from the right of
                // Bounds and passed to j(...); 4 plus 7 gives 11 pixels. HasChildItemsBounds is
                // then moved right by Padding.Right through g(...).
                if (this.a().a(lineItem, configuration, control) && control is Ralrinia.DevSuite.Components.QToolBar)
                {
                    Ralrinia.DevSuite.Components.QSpacing spacing = this.a().f(lineItem, configuration, control);
                    int hotWidth = spacing.All + lineItem.HasChildItemsBounds.Width;
                    lineItem.j(new Rectangle(lineItem.Bounds.Right - hotWidth, lineItem.Bounds.Top, hotWidth, lineItem.Bounds.Height));
                    lineItem.g(Ralrinia.DevSuite.Components.QMath.SetX(lineItem.HasChildItemsBounds, lineItem.HasChildItemsBounds.Left + lineItem.Padding.Right));
                }
                if (!lineItem.IsSeparator)
                {
                    this.a().a(lineItem, StringAlignment.Center);
                }
                x = x + lineItem.OuterBounds.Width;
                // itemIndex counts the items placed in this pass. Once it equals a non-negative
                // ai(), that item is still placed and both loops end, so later items get no new
                // Bounds here.
                if (paintParams.ai() >= 0 && itemIndex == paintParams.ai())
                {
                    overflowReached = true;
                }
                // Items that pass the strategy's c(...) test get w() and b(false) after their
                // bounds are set.
                if (this.a().c(lineItem, configuration, control))
                {
                    lineItem.w();
                    lineItem.b(false);
                }
                slot = slot + 1;
                itemIndex = itemIndex + 1;
            }
            slot = 0;
            x = paintParams.u().Left;
            y = y + lineSize;
            line = line + 1;
        }
        // A centered bar reports the full bounds height for its container; any other bar reports
        // the height of its lines.
        int containerHeight = centered ? bounds.Height : paintParams.u().Height;
        // Natural size: the full bounds width when i() holds; otherwise the leading parts, the sum
        // of all item widths on one line, the end items and aa().After. Leading 30, items 200, end
        // items 20 and After 4 give 254.
        if (paintParams.i())
        {
            paintParams.d(new Size(bounds.Width, lineSize));
        }
        else
        {
            paintParams.d(new Size(position - bounds.Left + itemsLength + endItemsSize.Width + paintParams.aa().After, lineSize));
        }
        // Container size: a stretched bar fills bounds.Width, a limited bar takes the smaller of
        // av().Width and bounds.Width, and any other bar uses av() unchanged, height included.
        if (stretched)
        {
            paintParams.c(new Size(bounds.Width, containerHeight));
        }
        else if (limited)
        {
            paintParams.c(new Size(Math.Min(paintParams.av().Width, bounds.Width), containerHeight));
        }
        else
        {
            paintParams.c(paintParams.av());
        }
        // containerBounds combines bounds.Location with the al() size, and everything after this
        // line is positioned against it.
        Rectangle containerBounds = new Rectangle(bounds.Location, paintParams.al());
        // The items rectangle is cut at the container's right edge, less the end items and
        // aa().After, which also replaces the int.MaxValue width of a non-stretched bar with a
        // real width.
        paintParams.a(Ralrinia.DevSuite.Components.QMath.SetRight(paintParams.u(), containerBounds.Right-(endItemsSize.Width + paintParams.aa().After)));
        // Each command's Control gets e() only when the items rectangle changed size since the
        // previous layout; null commands and commands without a Control are skipped.
        if (!paintParams.u().Size.Equals(this.lastItemsSize))
        {
            for (int commandIndex = 0; commandIndex < commands.Count; commandIndex = commandIndex + 1)
            {
                QMenuItem command = (QMenuItem) commands.GetCommand(commandIndex);
                if (command != null && command.Control != null)
                {
                    command.Control.e();
                }
            }
        }
        this.lastItemsSize = paintParams.u().Size;
        // Minimum size: from bounds.Left to the start of the items, plus the first item's width,
        // aa().After and the end items, at one line of height.
        paintParams.b(new Size(paintParams.u().Left - bounds.Left + firstItemLength + paintParams.aa().After + endItemsSize.Width, lineSize));
        // The end items start endItemsSize.Width from the container's right edge, and their widths
        // add up to exactly that, so they end flush with it.
        LayoutHorizontalEndItems(containerBounds, containerBounds.Right-endItemsSize.Width, paintParams);
        // The leading c() rectangle is set again with its earlier left and width, inset by t().Top
        // and t().Vertical to span the container height; Math.Max keeps the height from going
        // negative on a very short bar.
        paintParams.c(new Rectangle(paintParams.ad().Left, bounds.Top + paintParams.t().Top, paintParams.ad().Width, Math.Max(containerHeight - paintParams.t().Vertical, 0)));
        // The Graphics created for measuring is disposed here and not used after this point.
        graphics.Dispose();
    }

    /// <summary>
    /// Vertical counterpart of MeasureHorizontalEndItems: a() is offered g().Width by g().Height
    /// times a().j(), heights are summed while the width is the margin-inclusive item width, and
    /// o() adds to the height. If neither part is present, the result is Size(0, 0).
    /// </summary>
    private static Size MeasureVerticalEndItems(QToolBarPainterParameters paintParams)
    {
        int width = 0;
        int height = 0;
        if (paintParams.a() != null)
        {
            Size size = new Size(paintParams.g().Width, paintParams.g().Height*paintParams.a().j());
            paintParams.a().a(size);
            size = paintParams.a().d();
            paintParams.e(new Rectangle(0, 0, size.Width, size.Height));
            height = height + (paintParams.z().Horizontal + size.Height);
            width = Math.Max(width, paintParams.z().Vertical + size.Width);
        }
        else
        {
            paintParams.e(Rectangle.Empty);
        }
        if (paintParams.y())
        {
            height = height + paintParams.o();
            // Only the height is known at this point; LayoutVerticalEndItems later gives this
            // rectangle the full bar width and its final top.
            paintParams.b(new Rectangle(0, 0, 0, paintParams.o()));
        }
        else
        {
            paintParams.b(Rectangle.Empty);
        }
        return new Size(width, height);
    }

    /// <summary>
    /// Vertical counterpart of LayoutHorizontalEndItems: the a() item is placed at position moving
    /// downwards, and the o()-high rectangle follows it, spanning bounds.Width.
    /// </summary>
    private static void LayoutVerticalEndItems(Rectangle bounds, int position, QToolBarPainterParameters paintParams)
    {
        if (paintParams.a() != null)
        {
            paintParams.e(new Rectangle(bounds.Left + paintParams.z().Bottom, position + paintParams.z().Left, paintParams.ae().Width, paintParams.ae().Height));
            position = position + (paintParams.ae().Height + paintParams.z().Horizontal);
        }
        else
        {
            paintParams.e(Rectangle.Empty);
        }
        if (paintParams.y())
        {
            paintParams.b(new Rectangle(bounds.Left, position, bounds.Width, paintParams.o()));
        }
        else
        {
            paintParams.b(Rectangle.Empty);
        }
    }

    /// <summary>
    /// Vertical layout, the same two passes as the horizontal a(...) with the axes swapped. Lines
    /// are columns lineSize wide, items stack downwards from the items rectangle's top, and a
    /// column wraps when an item would cross its bottom. The sizes reported at the end use lineSize
    /// as their width.
    /// </summary>
    public override void b(Rectangle bounds, QCommandConfiguration configuration, Qdse paintParameters, Control control, QCommandCollection commands)
    {
        base.b(bounds, configuration, paintParameters, control, commands);
        QToolBarPainterParameters paintParams = (QToolBarPainterParameters) Qdsb0.a(paintParameters, "paintParams", typeof(QToolBarPainterParameters));
        bool stretched = (paintParams.ab()&Qdso.b) == Qdso.b;
        bool centered = (paintParams.ab()&Qdso.c) == Qdso.c;
        bool limited = (paintParams.ab()&Qdso.d) == Qdso.d;
        int lineSize = configuration.MinimumItemHeight;
        int contentsSize = 0;
        int itemsLength = 0;
        Size endItemsSize = Size.Empty;
        int firstItemLength = 0;
        bool firstItemFound = false;
        // Here position walks downwards from bounds.Top instead of right from bounds.Left.
        int position = bounds.Top;
        Graphics graphics = control.CreateGraphics();
        paintParams.h(-1);
        if (paintParams.c())
        {
            position = position + paintParams.t().Left;
            // The leading rectangle reserves ag() in height; the final step sets it again at the
            // container width.
            paintParams.c(new Rectangle(0, position, 0, paintParams.ag()));
            position = position + (paintParams.ad().Height + paintParams.t().Right);
        }
        else
        {
            paintParams.c(Rectangle.Empty);
        }
        if (paintParams.p() != null)
        {
            position = position + paintParams.f().Top;
            lineSize = Math.Max(paintParams.f().Vertical + configuration.IconSize.Width, lineSize);
            paintParams.d(new Rectangle(bounds.Left + paintParams.f().Top, position, configuration.IconSize.Width, configuration.IconSize.Height));
            position = position + (paintParams.l().Height + paintParams.f().Right);
        }
        else
        {
            paintParams.d(Rectangle.Empty);
        }
        position = position + paintParams.aa().Before;
        endItemsSize = MeasureVerticalEndItems(paintParams);
        lineSize = Math.Max(endItemsSize.Width, lineSize);
        if (stretched || limited)
        {
            // A stretched or limited bar gets an items rectangle that ends above the end items and
            // aa().After; otherwise the height is int.MaxValue until it is trimmed after the
            // container size is known.
            paintParams.a(Rectangle.FromLTRB(bounds.Left, position, bounds.Right, bounds.Bottom - (endItemsSize.Height + paintParams.aa().After)));
        }
        else
        {
            paintParams.a(new Rectangle(bounds.Left, position, bounds.Width, int.MaxValue));
        }
        int x = bounds.Left;
        int y = paintParams.u().Top;
        int line = 0;
        int slot = 0;
        object[] lines = new object[commands.Count];
        for (int index = 0; index < commands.Count; index = index + 1)
        {
            QMenuItem item = (QMenuItem) commands.GetCommand(index);
            item.v();
            if (item.IsVisible)
            {
                item.Orientation = QCommandOrientation.Vertical;
                if (item.IsSeparator)
                {
                    item.Padding = new Ralrinia.DevSuite.Components.QPadding(0, configuration.ItemPadding.Top, configuration.ItemPadding.Bottom, 0);
                    item.Margin = new Ralrinia.DevSuite.Components.QMargin(configuration.SeparatorSpacing.Before, configuration.ItemMargin.Top, configuration.ItemMargin.Bottom, configuration.SeparatorSpacing.After);
                    int separatorSize = 0;
                    if (configuration.SeparatorMask != null)
                    {
                        separatorSize = configuration.CalculateSeparatorSize(QCommandOrientation.Vertical);
                    }
                    else
                    {
                        separatorSize = paintParams.k() ? configuration.SeparatorSize + 1 : configuration.SeparatorSize;
                    }
                    // Only the separator's thickness is set here; its width across the column is
                    // set in the second pass from contentsSize.
                    item.h(new Rectangle(0, 0, 0, separatorSize));
                }
                else
                {
                    item.Padding = configuration.ItemPadding;
                    item.Margin = new Ralrinia.DevSuite.Components.QMargin(configuration.ItemMargin.Left, configuration.ItemMargin.Top, configuration.ItemMargin.Bottom, configuration.ItemMargin.Right);
                }
                this.a().a(item, configuration, 0, paintParams.a1(), control, graphics);
                // In this layout lineSize is the widest outer width and contentsSize the widest
                // contents width.
                lineSize = Math.Max(item.OuterBounds.Width, lineSize);
                contentsSize = Math.Max(item.ContentsBounds.Width, contentsSize);
                if (!firstItemFound)
                {
                    firstItemLength = item.OuterBounds.Height;
                    firstItemFound = true;
                }
                itemsLength = itemsLength + item.OuterBounds.Height;
                if (index > 0)
                {
                    if (stretched || limited)
                    {
                        // Same wrap rule as the horizontal layout, tested on y: with u() from 0 to
                        // 60 and heights 25, 25 and 20, y goes 0, 25, 50, and 50 + 20 = 70 > 60
                        // starts a new column for the third item when ExpandOnNoFit is set.
                        if (y + item.OuterBounds.Height > paintParams.u().Bottom)
                        {
                            if (paintParams.w() == QToolBarLayoutType.ExpandOnNoFit)
                            {
                                y = paintParams.u().Top;
                                slot = 0;
                                line = line + 1;
                            }
                            else if (paintParams.w() == QToolBarLayoutType.ShowAll && paintParams.ai() < 0)
                            {
                                paintParams.h(index - 1);
                            }
                        }
                    }
                }
                if (lines[line] == null)
                {
                    lines[line] = new QMenuItem[commands.Count];
                }
                ((QMenuItem[]) lines[line])[slot] = item;
                y = y + item.OuterBounds.Height;
                slot = slot + 1;
                // Same rule as the horizontal branch, written as one expression and evaluated
                // after the item is stored.
                item.ForceInvisibility = paintParams.ai() >= 0 && this.a().c(item, configuration, control);
            }
            else
            {
                item.e(Rectangle.Empty);
            }
        }
        // The items rectangle gets one lineSize of width per column, so three columns at 30 give
        // 90.
        paintParams.a(Ralrinia.DevSuite.Components.QMath.SetWidth(paintParams.u(), lineSize*(line + 1)));
        // Centering here moves the items rectangle only horizontally within bounds.
        if (centered)
        {
            if (paintParams.u().Width != bounds.Width)
            {
                paintParams.a(Ralrinia.DevSuite.Components.QMath.SetX(paintParams.u(), Ralrinia.DevSuite.Components.QMath.GetStartForCenter(bounds.Left, bounds.Right, paintParams.u().Width)));
            }
        }
        x = paintParams.u().Left;
        y = paintParams.u().Top;
        line = 0;
        slot = 0;
        int itemIndex = 0;
        bool overflowReached = false;
        while (line < lines.Length && lines[line] != null && !overflowReached)
        {
            QMenuItem[] lineItems = (QMenuItem[]) lines[line];
            while (slot < lineItems.Length && lineItems[slot] != null && !overflowReached)
            {
                QMenuItem lineItem = lineItems[slot];
                if (lineItem.IsSeparator)
                {
                    // Separator bars span the column from contentsSize: the left edge moves by
                    // minus SeparatorRelativeEnd, and the width is contentsSize +
                    // SeparatorRelativeEnd - SeparatorRelativeStart. contentsSize 20 with start 3
                    // and end -3 gives a left offset of 3 and a width of 14.
                    lineItem.h(new Rectangle(lineItem.SeparatorBounds.Left - configuration.SeparatorRelativeEnd, lineItem.SeparatorBounds.Top, contentsSize + configuration.SeparatorRelativeEnd-configuration.SeparatorRelativeStart, lineItem.SeparatorBounds.Height));
                }
                // Every item in a column gets lineSize as its width.
                lineItem.e(new Rectangle(x, y, lineSize, lineItem.OuterBounds.Height));
                if (this.a().a(lineItem, configuration, control) && control is Ralrinia.DevSuite.Components.QToolBar)
                {
                    Ralrinia.DevSuite.Components.QSpacing spacing = this.a().f(lineItem, configuration, control);
                    int hotWidth = spacing.All + lineItem.HasChildItemsBounds.Width;
                    lineItem.j(new Rectangle(lineItem.Bounds.Right - hotWidth, lineItem.Bounds.Top, hotWidth, lineItem.Bounds.Height));
                    // Here the arrow's x is measured from the right edge: Bounds.Right -
                    // spacing.After - HasChildItemsBounds.Width - ContentsBounds.Left, so Right
                    // 100, After 2, width 7 and ContentsBounds.Left 4 give 87.
                    lineItem.g(Ralrinia.DevSuite.Components.QMath.SetX(lineItem.HasChildItemsBounds, lineItem.Bounds.Right - spacing.After-lineItem.HasChildItemsBounds.Width-lineItem.ContentsBounds.Left));
                }
                if (!lineItem.IsSeparator)
                {
                    this.a().a(lineItem, StringAlignment.Center);
                }
                y = y + lineItem.OuterBounds.Height;
                if (paintParams.ai() >= 0 && itemIndex == paintParams.ai())
                {
                    overflowReached = true;
                }
                if (this.a().c(lineItem, configuration, control))
                {
                    lineItem.w();
                    lineItem.b(false);
                }
                slot = slot + 1;
                itemIndex = itemIndex + 1;
            }
            slot = 0;
            // After each column, y returns to the top of the items rectangle and x moves right by
            // lineSize.
            y = paintParams.u().Top;
            x = x + lineSize;
            line = line + 1;
        }
        // A centered bar reports the full bounds width for its container; any other bar reports
        // the width of its columns.
        int containerWidth = centered ? bounds.Width : paintParams.u().Width;
        if (paintParams.i())
        {
            paintParams.d(new Size(lineSize, bounds.Height));
        }
        else
        {
            // Natural height: the leading parts, the sum of all item heights in one column, the
            // end items and aa().After.
            paintParams.d(new Size(lineSize, position - bounds.Top + itemsLength + endItemsSize.Height + paintParams.aa().After));
        }
        if (stretched)
        {
            paintParams.c(new Size(containerWidth, bounds.Height));
        }
        else if (limited)
        {
            // A limited bar takes the smaller of av().Height and bounds.Height.
            paintParams.c(new Size(containerWidth, Math.Min(paintParams.av().Height, bounds.Height)));
        }
        else
        {
            paintParams.c(paintParams.av());
        }
        Rectangle containerBounds = new Rectangle(bounds.Location, paintParams.al());
        // The items rectangle is cut at the container's bottom edge, less the end items and
        // aa().After.
        paintParams.a(Ralrinia.DevSuite.Components.QMath.SetBottom(paintParams.u(), containerBounds.Bottom-(endItemsSize.Height + paintParams.aa().After)));
        if (!paintParams.u().Size.Equals(this.lastItemsSize))
        {
            for (int commandIndex = 0; commandIndex < commands.Count; commandIndex = commandIndex + 1)
            {
                QMenuItem command = (QMenuItem) commands.GetCommand(commandIndex);
                if (command != null && command.Control != null)
                {
                    command.Control.e();
                }
            }
        }
        this.lastItemsSize = paintParams.u().Size;
        // Minimum size: from bounds.Top to the start of the items, plus the first item's height,
        // aa().After and the end items.
        paintParams.b(new Size(lineSize, paintParams.u().Top - bounds.Top + firstItemLength + paintParams.aa().After + endItemsSize.Height));
        // The end items start endItemsSize.Height above the container's bottom and end flush with
        // it.
        LayoutVerticalEndItems(containerBounds, containerBounds.Bottom-endItemsSize.Height, paintParams);
        // The leading rectangle is set again with its earlier top and height, inset by t().Top and
        // t().Vertical to span the container width, with Math.Max keeping the width from going
        // negative.
        paintParams.c(new Rectangle(bounds.Left + paintParams.t().Top, paintParams.ad().Top, Math.Max(containerWidth - paintParams.t().Vertical, 0), paintParams.ad().Height));
        graphics.Dispose();
    }

    /// <summary>
    /// Paints one item from the bounds its layout stored; an item whose Bounds has no positive
    /// width or height is skipped entirely. A separator is drawn and returns early; any other item
    /// gets its state background, then the check mark and icon, then text, then the child arrow.
    /// </summary>
    public override void c(QCommand command, QCommandConfiguration configuration, Qdse paintParameters, QCommandContainer container, QCommandPaintOptions options, Graphics graphics)
    {
        if (command.Bounds.Width <= 0 || command.Bounds.Height <= 0)
        {
            return;
        }
        QMenuItem item = (QMenuItem) Qdsb0.a(command, "command", typeof(QMenuItem));
        QToolBarPainterParameters paintParams = (QToolBarPainterParameters) Qdsb0.a(paintParameters, "paintParams", typeof(QToolBarPainterParameters));
        bool hot = (options & QCommandPaintOptions.Hot) == QCommandPaintOptions.Hot;
        bool expanded = (options & QCommandPaintOptions.Expanded) == QCommandPaintOptions.Expanded;
        bool pressed = (options & QCommandPaintOptions.Pressed) == QCommandPaintOptions.Pressed;
        // The paint options are stored on the item as Flags before anything is drawn.
        item.Flags = options;
        // A separator is drawn either from SeparatorMask, rotated 90 degrees for a vertical item,
        // or through the flat a(item, ...) overload; nothing else is painted for it.
        if (item.IsSeparator)
        {
            Image separatorImage;
            if (configuration.SeparatorMask != null)
            {
                separatorImage = configuration.SeparatorMask;
                if (item.Orientation == QCommandOrientation.Vertical)
                {
                    separatorImage = Ralrinia.DevSuite.Components.QControlPaint.RotateFlipImage(separatorImage, RotateFlipType.Rotate90FlipNone);
                }
                Ralrinia.DevSuite.Components.QControlPaint.DrawImage(separatorImage, Color.FromArgb(255, 0, 0), paintParams.aw(), (Ralrinia.DevSuite.Components.QImageAlign) (item.Orientation==QCommandOrientation.Horizontal ? 0 : 1), item.ContentsRectangleToParent(item.SeparatorBounds), configuration.SeparatorMask.Size, graphics);
                // Only the rotated image is disposed; when no rotation happened, separatorImage is
                // the configuration's own SeparatorMask and is left alone.
                if (separatorImage != configuration.SeparatorMask)
                {
                    separatorImage.Dispose();
                }
            }
            else
            {
                this.a(item, paintParams.aw(), paintParams.a4(), paintParams.k(), graphics);
            }
            return;
        }
        // A Qdsy is built from ActivatedItemAppearance, and ac() and h() are called on it for
        // vertical items only.
        Qdsy appearance = new Qdsy(configuration.ActivatedItemAppearance);
        if (item.Orientation == QCommandOrientation.Vertical)
        {
            appearance.ac();
            appearance.h();
        }
        // Colours for an enabled item go by priority: expanded first, then pressed and hot
        // together, then either one alone; an item in none of these states gets no background.
        if (item.IsEnabled)
        {
            Ralrinia.DevSuite.Components.QColorSet colors = null;
            if (expanded)
            {
                colors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.ap(), paintParams.ax(), paintParams.a7());
            }
            else if (pressed && hot)
            {
                colors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.an(), paintParams.au(), paintParams.ba());
            }
            else if (pressed || hot)
            {
                colors = new Ralrinia.DevSuite.Components.QColorSet(paintParams.am(), paintParams.a8(), paintParams.ak());
            }
            if (colors != null)
            {
                Ralrinia.DevSuite.Components.QRectanglePainter.Default.Paint(item.Bounds, appearance, colors, Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
            }
        }
        else if (!item.MouseIsOverMenuItem)
        {
            // A disabled item gets only a foreground fill, when expanded or hot, and only when
            // MouseIsOverMenuItem is false.
            Ralrinia.DevSuite.Components.QColorSet foregroundColors = null;
            if (expanded)
            {
                foregroundColors = new Ralrinia.DevSuite.Components.QColorSet(Color.Empty, Color.Empty, paintParams.a7());
            }
            else if (hot)
            {
                foregroundColors = new Ralrinia.DevSuite.Components.QColorSet(Color.Empty, Color.Empty, paintParams.ak());
            }
            if (foregroundColors != null)
            {
                Ralrinia.DevSuite.Components.QRectanglePainter.Default.FillForeground(item.Bounds, appearance, foregroundColors, Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
            }
        }
        // The check mark and icon are drawn only when the strategy's j(...) test passes for the
        // item and container.
        if (this.a().j(item, configuration, container))
        {
            if (item.Checked)
            {
                // The check background is the icon rectangle grown by 2 on every side, so a 16x16
                // icon gives a 20x20 gradient box starting 2 pixels up and left.
                int inflate = 2;
                Rectangle checkBounds = item.ContentsRectangleToParent(item.IconBounds);
                checkBounds.Inflate(inflate, inflate);
                Qdsy checkAppearance = new Qdsy(null);
                checkAppearance.a(Ralrinia.DevSuite.Components.QColorStyle.Gradient);
                checkAppearance.c(paintParams.ao());
                Ralrinia.DevSuite.Components.QRectanglePainter.Default.Paint(checkBounds, checkAppearance, new Ralrinia.DevSuite.Components.QColorSet(paintParams.at(), paintParams.ah(), paintParams.a3()), Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
            }
            if (item.UsedIcon != null)
            {
                // Disabled items with DisabledIconGrayScaled set go through DrawIconDisabled;
                // other icons are drawn with a5() when hot or expanded, and ar() otherwise.
                if (item.IsEnabled || !item.DisabledIconGrayScaled)
                {
                    Color iconColor = (hot||expanded) ? paintParams.a5() : paintParams.ar();
                    Ralrinia.DevSuite.Components.QControlPaint.DrawIcon(graphics, item.UsedIcon, item.UsedIconReplaceColor, iconColor, item.ContentsRectangleToParent(item.IconBounds));
                }
                else
                {
                    Ralrinia.DevSuite.Components.QControlPaint.DrawIconDisabled(graphics, item.UsedIcon, item.ContentsRectangleToParent(item.IconBounds));
                }
            }
        }
        // Text colour: a5() for an enabled item that shows a title or shortcut and is hot,
        // expanded or pressed; ar() for other such items; aq() for everything else. Every branch
        // creates a brush, which is disposed after both strings.
        Brush textBrush = null;
        if (item.IsEnabled && (this.a().e(item, configuration, container) || this.a().d(item, configuration, container)))
        {
            if (hot||expanded||pressed)
            {
                textBrush = new SolidBrush(paintParams.a5());
            }
            else
            {
                textBrush = new SolidBrush(paintParams.ar());
            }
        }
        else
        {
            textBrush = new SolidBrush(paintParams.aq());
        }
        // Title and shortcut are drawn independently, each only when its strategy test, e or d,
        // passes, and both use a2() and a1().
        if (this.a().e(item, configuration, container))
        {
            graphics.DrawString(item.Title, paintParams.a2(), textBrush, item.ContentsRectangleToParent(item.TextBounds), paintParams.a1());
        }
        if (this.a().d(item, configuration, container))
        {
            graphics.DrawString(item.ShortcutString, paintParams.a2(), textBrush, item.ContentsRectangleToParent(item.ShortcutBounds), paintParams.a1());
        }
        if (textBrush != null)
        {
            textBrush.Dispose();
        }
        // The child arrow needs the strategy's a(...) test to pass; the container is cast to
        // Control for it, and the cast throws InvalidCastException if the container is not a
        // Control.
        if (!this.a().a(item, configuration, (Control) container))
        {
            return;
        }
        Image arrowImage = null;
        if (item.IsEnabled)
        {
            // The hot rectangle stored by the layout is filled only for a hot, not expanded item
            // on a QToolBar when q() is false, using the same colours as a plain hot item.
            if (hot && !expanded && container is Ralrinia.DevSuite.Components.QToolBar && !paintParams.q())
            {
                Ralrinia.DevSuite.Components.QRectanglePainter.Default.Paint(item.HasChildItemsHotBounds, appearance, new Ralrinia.DevSuite.Components.QColorSet(paintParams.am(), paintParams.a8(), paintParams.ak()), Ralrinia.DevSuite.Components.QRectanglePainterProperties.Default, Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
            }
            // The arrow colour follows the text: a5() when hot, expanded or pressed, ar() for
            // other enabled items, aq() for disabled ones.
            if (hot || expanded || pressed)
            {
                arrowImage = Ralrinia.DevSuite.Components.QControlPaint.CreateColorizedImage(configuration.UsedHasChildItemsMask, Color.Empty, Color.FromArgb(255, 0, 0), paintParams.a5());
            }
            else
            {
                arrowImage = Ralrinia.DevSuite.Components.QControlPaint.CreateColorizedImage(configuration.UsedHasChildItemsMask, Color.Empty, Color.FromArgb(255, 0, 0), paintParams.ar());
            }
        }
        else
        {
            arrowImage = Ralrinia.DevSuite.Components.QControlPaint.CreateColorizedImage(configuration.UsedHasChildItemsMask, Color.Empty, Color.FromArgb(255, 0, 0), paintParams.aq());
        }
        // The arrow image from CreateColorizedImage is disposed once drawn.
        graphics.DrawImage(arrowImage, item.ContentsRectangleToParent(item.HasChildItemsBounds));
        // CreateColorizedImage is called in every branch above, so arrowImage is set whenever this
        // line is reached.
        arrowImage.Dispose();
    }

    /// <summary>
    /// Flat separator: fills SeparatorBounds with color, and with drawShade adds a 1-pixel strip of
    /// shadeColor over the right edge of a horizontal item or the bottom edge of a vertical one. An
    /// item with any other orientation gets an empty shade rectangle.
    /// </summary>
    public virtual void a(QMenuItem item, Color color, Color shadeColor, bool drawShade, Graphics graphics)
    {
        Brush brush = new SolidBrush(color);
        int shadeSize = 1;
        graphics.FillRectangle(brush, item.ContentsRectangleToParent(item.SeparatorBounds));
        brush.Dispose();
        if (drawShade)
        {
            Brush shadeBrush = new SolidBrush(shadeColor);
            Rectangle shadeBounds = Rectangle.Empty;
            if (item.Orientation == QCommandOrientation.Horizontal)
            {
                shadeBounds = item.ContentsRectangleToParent(new Rectangle(item.SeparatorBounds.Right - shadeSize, item.SeparatorBounds.Top, shadeSize, item.SeparatorBounds.Height));
            }
            else if (item.Orientation == QCommandOrientation.Vertical)
            {
                shadeBounds = item.ContentsRectangleToParent(new Rectangle(item.SeparatorBounds.Left, item.SeparatorBounds.Bottom - shadeSize, item.SeparatorBounds.Width, shadeSize));
            }
            graphics.FillRectangle(shadeBrush, shadeBounds);
            shadeBrush.Dispose();
        }
    }

    /// <summary>
    /// Draws a sizing grip inside bounds. Normal style draws a grid of 2-pixel dots, each shade dot
    /// offset by 1 and drawn first, beneath it. Lines style draws 1-pixel lines: rows across the
    /// width for a horizontal orientation, otherwise columns down the height. Both brushes are
    /// created for every style and disposed at the end, and any other style draws nothing.
    /// </summary>
    public virtual void a(Rectangle bounds, Color color, Color shadeColor, QSizingGripStyle style, bool drawShade, QCommandContainerOrientation orientation, Graphics graphics)
    {
        Brush brush = new SolidBrush(color);
        Brush shadeBrush = new SolidBrush(shadeColor);
        if (style == QSizingGripStyle.Normal)
        {
            int dotSize = 2;
            int shadeOffset = (drawShade) ? 1 : 0;
            int spacing = (drawShade) ? 2 : 1;
            // A row or column is drawn only if the dot plus its shade offset fits. From top 0 to
            // bottom 10 with shade, the stride of 4 gives rows at 0 and 4, since 8 + 3 > 10;
            // without shade, the stride of 3 gives rows at 0, 3 and 6.
            for (int top = bounds.Top; top + dotSize + shadeOffset <= bounds.Bottom; top = top + (dotSize + spacing))
            {
                for (int left = bounds.Left; left + dotSize + shadeOffset <= bounds.Right; left = left + (dotSize + spacing))
                {
                    if (drawShade)
                    {
                        graphics.FillRectangle(shadeBrush, left + shadeOffset, top + shadeOffset, dotSize, dotSize);
                    }
                    graphics.FillRectangle(brush, left, top, dotSize, dotSize);
                }
            }
        }
        else if (style == QSizingGripStyle.Lines)
        {
            int lineSize = 1;
            int shadeOffset = (drawShade) ? 1 : 0;
            int spacing = (drawShade) ? 2 : 1;
            if (orientation == QCommandContainerOrientation.Horizontal)
            {
                // With shade, the stride is 3 and the shade line sits one pixel below each line:
                // from 0 to 6 this gives lines at 0 and 3, since 6 + 1 > 6.
                for (int top = bounds.Top; top + lineSize <= bounds.Bottom; top = top + (lineSize + spacing))
                {
                    if (drawShade)
                    {
                        graphics.FillRectangle(shadeBrush, bounds.Left, top + shadeOffset, bounds.Width, lineSize);
                    }
                    graphics.FillRectangle(brush, bounds.Left, top, bounds.Width, lineSize);
                }
            }
            else
            {
                // Columns are drawn only while left + 1 is strictly less than bounds.Right.
                for (int left = bounds.Left; left + lineSize < bounds.Right; left = left + (lineSize + spacing))
                {
                    if (drawShade)
                    {
                        graphics.FillRectangle(shadeBrush, left + shadeOffset, bounds.Top, lineSize, bounds.Height);
                    }
                    graphics.FillRectangle(brush, left, bounds.Top, lineSize, bounds.Height);
                }
            }
        }
        brush.Dispose();
        shadeBrush.Dispose();
    }

    /// <summary>
    /// Horizontal background. Bounds with no positive width or height draw nothing; otherwise
    /// base.a(...) draws first, then the end strip on the right, the optional bevel, and finally
    /// the grip at ad() on top.
    /// </summary>
    public override void d(Rectangle bounds, QAppearanceBase appearance, QColorSchemeBase colorScheme, Qdse paintParameters, QCommandConfiguration configuration, Control control, Graphics graphics)
    {
        if (bounds.Width <= 0 || bounds.Height <= 0)
        {
            return;
        }
        QToolBarPainterParameters paintParams = (QToolBarPainterParameters) Qdsb0.a(paintParameters, "paintParams", typeof(QToolBarPainterParameters));
        base.a(bounds, appearance, colorScheme, paintParameters, configuration, control, graphics);
        // The four visibility flags are single bits of j(), tested independently.
        bool firstButtonVisible = (paintParams.j()&Qdsaa.e) == Qdsaa.e;
        bool secondButtonVisible = (paintParams.j()&Qdsaa.c) == Qdsaa.c;
        bool endAreaVisible = (paintParams.j()&Qdsaa.d) == Qdsaa.d;
        bool gripVisible = (paintParams.j()&Qdsaa.b) == Qdsaa.b;
        Rectangle backgroundBounds = bounds;
        if (endAreaVisible)
        {
            // The end strip is o() + r() wide, capped at bounds.Width, while the background set
            // below stops o() short of the right edge, so the two overlap by r(): o() 14 and r() 4
            // give an 18-pixel strip against a background ending 14 from the right.
            int endWidth = Math.Min(bounds.Width, paintParams.o() + paintParams.r());
            Rectangle endBounds = new Rectangle(bounds.Right - endWidth, bounds.Top, endWidth, bounds.Height);
            Color startColor = paintParams.a6();
            Color endColor = paintParams.aj();
            // The strip switches to the hot or pressed colour pair by e() only when at least one
            // button flag is set; otherwise it keeps a6() and aj().
            if (secondButtonVisible || firstButtonVisible)
            {
                if (paintParams.e() == Ralrinia.DevSuite.Components.QButtonState.Hot)
                {
                    startColor = paintParams.am();
                    endColor = paintParams.a8();
                }
                else if (paintParams.e() == Ralrinia.DevSuite.Components.QButtonState.Pressed)
                {
                    startColor = paintParams.an();
                    endColor = paintParams.au();
                }
            }
            Ralrinia.DevSuite.Components.QAppearanceFillerProperties fillerProperties = new Ralrinia.DevSuite.Components.QAppearanceFillerProperties();
            // The filler gets the whole bar's bounds as AlternativeBoundsForBrushCreation while it
            // fills only endBounds.
            fillerProperties.AlternativeBoundsForBrushCreation = bounds;
            Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.FillBackground(endBounds, appearance, new Ralrinia.DevSuite.Components.QColorSet(startColor, endColor), new Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties(Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.TopRight|Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.BottomRight, paintParams.r()), fillerProperties, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
            if (firstButtonVisible && paintParams.x() != null)
            {
                // The first image is positioned by GetStartForCenter in the top half of the
                // o()-wide column at the right, and the second in the bottom half: a bar 24 high
                // at top 0 uses 0 to 12 and 12 to 24.
                int halfHeight = bounds.Height/2;
                int imageTop = Ralrinia.DevSuite.Components.QMath.GetStartForCenter(bounds.Top, bounds.Top + halfHeight, paintParams.x().Height);
                int imageLeft = Ralrinia.DevSuite.Components.QMath.GetStartForCenter(bounds.Right - paintParams.o(), bounds.Right, paintParams.x().Width);
                graphics.DrawImage(paintParams.x(), imageLeft, imageTop, paintParams.x().Width, paintParams.x().Height);
            }
            if (secondButtonVisible && paintParams.af() != null)
            {
                int halfHeight = bounds.Height/2;
                int middle = bounds.Top + bounds.Height/2;
                int imageTop = Ralrinia.DevSuite.Components.QMath.GetStartForCenter(middle, middle + halfHeight, paintParams.af().Height);
                int imageLeft = Ralrinia.DevSuite.Components.QMath.GetStartForCenter(bounds.Right - paintParams.o(), bounds.Right, paintParams.af().Width);
                graphics.DrawImage(paintParams.af(), imageLeft, imageTop, paintParams.af().Width, paintParams.af().Height);
            }
            backgroundBounds = new Rectangle(bounds.Left, bounds.Top, bounds.Width - paintParams.o(), bounds.Height);
        }
        // A beveled bar is filled with all corners rounded by r(), then gets a 1-pixel line in d()
        // along its bottom, inset at each end by r() - 3 and never less than 0: r() 5 gives 2, r()
        // 2 gives 0.
        if (paintParams.s() == Ralrinia.DevSuite.Components.QToolBarStyle.Beveled && backgroundBounds.Width > 0 && backgroundBounds.Height > 0)
        {
            Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.FillBackground(backgroundBounds, appearance, new Ralrinia.DevSuite.Components.QColorSet(paintParams.ay(), paintParams.az()), new Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties(Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.All, paintParams.r()), Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
            int lineWidth = 1;
            int lineInset = Math.Max(0, paintParams.r()-3);
            Pen pen = new Pen(paintParams.d(), lineWidth);
            graphics.DrawLine(pen, backgroundBounds.Left + lineInset, backgroundBounds.Bottom - lineWidth, backgroundBounds.Right - lineInset, backgroundBounds.Bottom - lineWidth);
            pen.Dispose();
        }
        if (gripVisible)
        {
            // The grip is drawn last, at ad(), with the horizontal orientation, so its Lines style
            // draws rows.
            this.a(paintParams.ad(), paintParams.@as(), paintParams.a4(), paintParams.m(), paintParams.v(), Ralrinia.DevSuite.Components.QCommandContainerOrientation.Horizontal, graphics);
        }
    }

    /// <summary>
    /// Vertical background, the same as d with the axes turned. The end strip sits at the bottom
    /// with its bottom corners rounded, the two button images share the bottom o()-high band side
    /// by side, the bevel line runs down the right edge, and the grip uses the vertical
    /// orientation. Every fill uses a Qdsy built from appearance with h() called on it.
    /// </summary>
    public override void b(Rectangle bounds, QAppearanceBase appearance, QColorSchemeBase colorScheme, Qdse paintParameters, QCommandConfiguration configuration, Control control, Graphics graphics)
    {
        if (bounds.Width <= 0 || bounds.Height <= 0)
        {
            return;
        }
        QToolBarPainterParameters paintParams = (QToolBarPainterParameters) Qdsb0.a(paintParameters, "paintParams", typeof(QToolBarPainterParameters));
        base.b(bounds, appearance, colorScheme, paintParameters, configuration, control, graphics);
        bool firstButtonVisible = (paintParams.j()&Qdsaa.e) == Qdsaa.e;
        bool secondButtonVisible = (paintParams.j()&Qdsaa.c) == Qdsaa.c;
        bool endAreaVisible = (paintParams.j()&Qdsaa.d) == Qdsaa.d;
        bool gripVisible = (paintParams.j()&Qdsaa.b) == Qdsaa.b;
        Qdsy rotatedAppearance = new Qdsy(appearance);
        rotatedAppearance.h();
        Rectangle backgroundBounds;
        // As the horizontal bar, the vertical bar draws its end strip when the end-area flag is
        // set.
        if (endAreaVisible)
        {
            // The end strip is o() + r() high, capped at bounds.Height, and the background below
            // stops o() short of the bottom, so they overlap by r().
            int endHeight = Math.Min(bounds.Height, paintParams.o() + paintParams.r());
            Rectangle endBounds = new Rectangle(bounds.Left, bounds.Bottom - endHeight, bounds.Width, endHeight);
            Color startColor = paintParams.a6();
            Color endColor = paintParams.aj();
            if (firstButtonVisible || secondButtonVisible)
            {
                if (paintParams.e() == Ralrinia.DevSuite.Components.QButtonState.Hot)
                {
                    startColor = paintParams.am();
                    endColor = paintParams.a8();
                }
                else if (paintParams.e() == Ralrinia.DevSuite.Components.QButtonState.Pressed)
                {
                    startColor = paintParams.an();
                    endColor = paintParams.au();
                }
            }
            Ralrinia.DevSuite.Components.QAppearanceFillerProperties fillerProperties = new Ralrinia.DevSuite.Components.QAppearanceFillerProperties();
            fillerProperties.AlternativeBoundsForBrushCreation = bounds;
            Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.FillBackground(endBounds, rotatedAppearance, new Ralrinia.DevSuite.Components.QColorSet(startColor, endColor), new Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties(Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.BottomLeft|Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.BottomRight, paintParams.r()), fillerProperties, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
            if (firstButtonVisible && paintParams.x() != null)
            {
                // The first image is positioned in the left half of the bottom band and the second
                // in the right half: a bar 24 wide at left 0 uses 0 to 12 and 12 to 24.
                int halfWidth = bounds.Width/2;
                int imageLeft = Ralrinia.DevSuite.Components.QMath.GetStartForCenter(bounds.Left, bounds.Left + halfWidth, paintParams.x().Width);
                int imageTop = Ralrinia.DevSuite.Components.QMath.GetStartForCenter(bounds.Bottom - paintParams.o(), bounds.Bottom, paintParams.x().Height);
                graphics.DrawImage(paintParams.x(), imageLeft, imageTop, paintParams.x().Width, paintParams.x().Height);
            }
            if (secondButtonVisible && paintParams.af() != null)
            {
                int halfWidth = bounds.Width/2;
                int middle = bounds.Left + bounds.Width/2;
                int imageLeft = Ralrinia.DevSuite.Components.QMath.GetStartForCenter(middle, middle + halfWidth, paintParams.af().Width);
                int imageTop = Ralrinia.DevSuite.Components.QMath.GetStartForCenter(bounds.Bottom - paintParams.o(), bounds.Bottom, paintParams.af().Height);
                graphics.DrawImage(paintParams.af(), imageLeft, imageTop, paintParams.af().Width, paintParams.af().Height);
            }
            // Here the background keeps the full width and stops o() above the bottom edge.
            backgroundBounds = new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height-paintParams.o());
        }
        else
        {
            backgroundBounds = bounds;
        }
        // As in the horizontal painter, an empty background is neither filled nor beveled.
        if (paintParams.s() == Ralrinia.DevSuite.Components.QToolBarStyle.Beveled && backgroundBounds.Width > 0 && backgroundBounds.Height > 0)
        {
            Ralrinia.DevSuite.Components.QRoundedRectanglePainter.Default.FillBackground(backgroundBounds, rotatedAppearance, new Ralrinia.DevSuite.Components.QColorSet(paintParams.ay(), paintParams.az()), new Ralrinia.DevSuite.Components.QRoundedRectanglePainterProperties(Ralrinia.DevSuite.Components.QDrawRoundedRectangleOptions.All, paintParams.r()), Ralrinia.DevSuite.Components.QAppearanceFillerProperties.Default, Ralrinia.DevSuite.Components.QPainterOptions.Default, graphics);
            int lineWidth = 1;
            // The bevel line runs down the right edge, inset at the top and bottom by r() - 3 and
            // never less than 0.
            int lineInset = Math.Max(0, paintParams.r()-3);
            Pen pen = new Pen(paintParams.d(), lineWidth);
            graphics.DrawLine(pen, backgroundBounds.Right - lineWidth, backgroundBounds.Top + lineInset, backgroundBounds.Right - lineWidth, backgroundBounds.Bottom - lineInset);
            pen.Dispose();
        }
        if (gripVisible)
        {
            // The vertical orientation makes a Lines-style grip draw columns instead of rows.
            this.a(paintParams.ad(), paintParams.@as(), paintParams.a4(), paintParams.m(), paintParams.v(), Ralrinia.DevSuite.Components.QCommandContainerOrientation.Vertical, graphics);
        }
    }
}
