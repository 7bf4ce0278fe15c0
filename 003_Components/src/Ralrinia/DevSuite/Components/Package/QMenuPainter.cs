/*
 * Measures, lays out and paints a vertical floating menu whose items share aligned columns for
 * icon, title, shortcut and submenu indicator. CalculateColumns arranges every item through the
 * menu painting strategy, takes the widest title and shortcut, and stores the column ranges and
 * total item width in the menu painter parameters. CalculateMenuSize runs it and adds row heights,
 * border and padding to produce RequiredSize. LayoutCommands runs it again and stacks the visible
 * rows inside the border and padding, adding scroll strips when rows are scrolled out or overflow.
 * The paint methods then read those stored bounds and colours from the same parameters object,
 * together with two static gradient appearances.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components.Package
{
	#region Class: QMenuPainter
	/// <summary>
	/// Every public method casts its parameters to QMenuPainterParameters and its configuration to
	/// QFloatingMenuConfiguration through QPainterHelper.CastParameter, so callers must pass those
	/// concrete types.
	/// </summary>
	internal class QMenuPainter : QCommandPainterBase
	{
		/// <summary>
		/// Gradient appearance that fills the icon sidebar, both the full-height strip in
		/// PaintBackground and the per-row strip for items hidden when personalized.
		/// </summary>
		private static QPainterAppearance m_borderStyle;
		/// <summary>
		/// Gradient appearance used only for the box behind the icon of a checked item.
		/// </summary>
		private static QPainterAppearance m_hotStateStyle;

		// Methods: Instance
		public QMenuPainter()
		{
			// The typed PaintingStrategy property below casts this base value back to
			// QMenuPaintingStrategy, so the strategy must be installed here before any layout or
			// paint call.
			base.PaintingStrategy = new QMenuPaintingStrategy();
			// The two appearances are static, so the first constructed painter creates them and
			// every later instance reuses the same objects.
			if (m_borderStyle == null)
			{
				m_borderStyle = new QPainterAppearance();
				m_borderStyle.Style = QColorStyle.Gradient;
				m_borderStyle.LightPercentage = 180;
				m_borderStyle.AngleMirrored = 70;
				m_borderStyle.EndPercentage = 100;
			}
			if (m_hotStateStyle == null)
			{
				m_hotStateStyle = new QPainterAppearance();
				m_hotStateStyle.Style = QColorStyle.Gradient;
				m_hotStateStyle.LightPercentage = 0;
			}
		}
		
		/// <summary>
		/// Hides the base property to return the menu-specific strategy. The cast succeeds because
		/// the constructor installs a QMenuPaintingStrategy, and it holds only while
		/// base.PaintingStrategy is not set to another type.
		/// </summary>
		public new QMenuPaintingStrategy PaintingStrategy
		{
			get { return (QMenuPaintingStrategy)base.PaintingStrategy; }
		}

		// Methods: Instance
		public void CalculateMenuSize(QPainterParameters a_painterParameters, QCommandConfiguration a_configuration, Control a_ownerControl, QCommandCollection a_commands, Graphics a_graphics)
		{
			// Computes the full popup size from the top border and padding downwards, and stores
			// it in paintParams.RequiredSize instead of returning it.
			QMenuPainterParameters paintParams = (QMenuPainterParameters)QPainterHelper.CastParameter(a_painterParameters, "paintParams", typeof(QMenuPainterParameters));
			QFloatingMenuConfiguration configuration = (QFloatingMenuConfiguration)QPainterHelper.CastParameter(a_configuration, "configuration", typeof(QFloatingMenuConfiguration));
			
			int totalHeight = paintParams.BorderWidth + configuration.FloatingMenuPadding.Top;
			
			// Must run before the height loop: CalculateColumns calls ArrangeCommand for each
			// item, and that arrange step produces the OuterBounds heights summed below as well as
			// ItemsWidth used for the width.
			this.CalculateColumns(a_painterParameters, a_configuration, a_ownerControl, a_commands, a_graphics);
			
			for (int i = 0; i < a_commands.Count; ++i)
			{
				QMenuItem item = (QMenuItem)QPainterHelper.CastParameter(a_commands.GetCommand(i), "Command", typeof(QMenuItem));
				if (item.IsVisible)
				{
					// Visible items, separators included, contribute their arranged outer height,
					// so the total is the sum of all visible rows.
					totalHeight += item.OuterBounds.Height;
				}
				else
				{
					// Hidden items get an empty rectangle so they neither add height nor keep
					// stale bounds from a previous layout.
					item.Bounds = Rectangle.Empty;
				}
			}

			if (paintParams.DepersonalizeItemVisible)
			{
				// The depersonalize row is sized from its mask image plus the item margin and
				// padding. LayoutCommands uses the same formula, so the measured and laid-out
				// heights match.
				int depersonalizeHeight = configuration.UsedDepersonalizeMenuMask.Height + configuration.ItemMargin.Vertical + configuration.ItemPadding.Vertical;
				
				totalHeight += depersonalizeHeight;
			}
			
			totalHeight += paintParams.BorderWidth;
			totalHeight += configuration.FloatingMenuPadding.Bottom;
			// Width example: BorderWidth 1, FloatingMenuPadding.Horizontal 4 and ItemsWidth 150
			// give a required width of 1*2 + 4 + 150 = 156.
			paintParams.RequiredSize = new Size(paintParams.BorderWidth * 2 + configuration.FloatingMenuPadding.Horizontal + paintParams.ItemsWidth, totalHeight);
		}

		/// <summary>
		/// Arranges every command, then places the icon, title, shortcut and submenu columns left
		/// to right. The resulting QRange values and ItemsWidth are written into the painter
		/// parameters for layout and painting.
		/// </summary>
		public void CalculateColumns(QPainterParameters a_painterParameters, QCommandConfiguration a_configuration, Control a_ownerControl, QCommandCollection a_commands, Graphics a_graphics)
		{
			// Get all painter parameters for local use
			QMenuPainterParameters paintParams = (QMenuPainterParameters)QPainterHelper.CastParameter(a_painterParameters, "paintParams", typeof(QMenuPainterParameters));
			QFloatingMenuConfiguration configuration = (QFloatingMenuConfiguration)QPainterHelper.CastParameter(a_configuration, "configuration", typeof(QFloatingMenuConfiguration));
			
			// These accumulators start at zero and the spacings start empty. A column that no item
			// uses therefore collapses to zero width and adds no gaps.
			int maximumShortcutWidth = 0;
			int maximumSubMenuIndicatorImageMaskWidth = 0;
			int iconSize = 0;
			int textColumnWidth = 0;
			QSpacing iconSpacing = QSpacing.Empty;
			QSpacing titleSpacing = QSpacing.Empty;
			QSpacing shortcutSpacing = QSpacing.Empty;
			QSpacing subSpacing = QSpacing.Empty;
			
			// Retrieve all intelligence from commands
			if (configuration.IconsVisible)
			{
				iconSpacing = configuration.IconSpacing;
				iconSize = configuration.IconSize.Width;
			}
			// The icon background range starts at 0 so that, once offset by border and padding, it
			// covers the item margin and padding as well as the icon and its spacing.
			if (configuration.IconsVisible && configuration.IconBackgroundVisible)
			{
				paintParams.IconBackgroundColumn = new QRange(0, iconSize + configuration.ItemPadding.Left + configuration.ItemMargin.Left + iconSpacing.All);
			}

			for (int i = 0; i < a_commands.Count; ++i)
			{
				QMenuItem item = (QMenuItem)a_commands.GetCommand(i);
				// NotifyBeforeArrange is called for every item, separators included.
				// NotifyAfterArrange below is called only when the strategy asks for it, and never
				// for separators, because they leave the loop early.
				item.NotifyBeforeArrange();
				
				if (item.IsSeparator)
				{
					// Separators get their own margin from SeparatorSpacing and no padding. Their
					// height comes from the configuration's separator size, and they skip the
					// width measurement below, so they never widen any column.
					item.Orientation = QCommandOrientation.Horizontal;
					item.Padding = QPadding.Empty;
					item.Margin = new QMargin(0, configuration.SeparatorSpacing.Before, configuration.SeparatorSpacing.After, 0);
					item.SetSeparatorBounds(new Rectangle(0, 0, 0, configuration.CalculateSeparatorSize(QCommandOrientation.Vertical)));

					this.PaintingStrategy.ArrangeCommand(item, configuration, configuration.MinimumItemHeight, paintParams.StringFormat, a_ownerControl, a_graphics);
					continue;
				}
				
				// Calculate sizes for all items
				item.Orientation = QCommandOrientation.Horizontal;
				item.Padding = configuration.ItemPadding;
				item.Margin = configuration.ItemMargin;
				
				// Arranging fills in TextBounds, ShortcutBounds, ControlBounds and OuterBounds.
				// Every width read below, and every height summed in CalculateMenuSize, comes from
				// this call.
				this.PaintingStrategy.ArrangeCommand(item, configuration, configuration.MinimumItemHeight, paintParams.StringFormat, a_ownerControl, a_graphics);
				
				bool hasTitle = this.PaintingStrategy.HasTitle(item, a_configuration, a_ownerControl);
				bool hasShortcut = this.PaintingStrategy.HasShortcut(item, a_configuration, a_ownerControl);
				QSpacing controlSpacing = this.PaintingStrategy.GetControlSpacing(item, a_configuration, a_ownerControl);
				// In Normal layout the title and shortcut get separate columns, so their maximum
				// widths are tracked separately. A title's width includes any embedded control
				// plus its spacing.
				if (configuration.ShortcutLayout == QFloatingMenuShortcutLayout.Normal)
				{
					if (hasTitle)
					{
						textColumnWidth = Math.Max(textColumnWidth, item.TextBounds.Width + (item.ControlBounds.Width + controlSpacing.All));
						titleSpacing = configuration.TitleSpacing;
					}
					if (hasShortcut)
					{
						maximumShortcutWidth = Math.Max(item.ShortcutBounds.Width, maximumShortcutWidth);
						shortcutSpacing = configuration.ShortcutSpacing;
					}
				}
				else if (configuration.ShortcutLayout == QFloatingMenuShortcutLayout.InTitleColumn)
				{
					// In InTitleColumn layout the shortcut shares the title column. Each item's
					// title, shortcut and control width are added together before the maximum is
					// taken, and this runs even for items that have neither title nor shortcut.
					if (hasTitle)
					{
						titleSpacing = configuration.TitleSpacing;
					}
					if (hasShortcut)
					{
						shortcutSpacing = configuration.ShortcutSpacing;
					}
					textColumnWidth = Math.Max(textColumnWidth, item.TextBounds.Width + item.ShortcutBounds.Width + (item.ControlBounds.Width + controlSpacing.All));
				}
				if (this.PaintingStrategy.HasChildItemsImage(item, a_configuration, a_ownerControl))
				{
					// This takes the mask width, not a per-item maximum. It is the same for every
					// item and is set as soon as any one item shows the child-items image.
					maximumSubMenuIndicatorImageMaskWidth = configuration.UsedHasChildItemsMask.Width;
					subSpacing = configuration.HasChildItemsSpacing;
				}

				if (this.PaintingStrategy.RequiresAfterArrange(item, a_configuration, a_ownerControl))
				{
					item.NotifyAfterArrange();
				}
			}
			
			// Columns are placed by a running offset. Example: icon spacing 2/2, icon 16, title
			// spacing 4/4, text 80, shortcut spacing 8/2, shortcut 40, no submenus give icon
			// (2,16), title (24,80), shortcut (116,40), child column (158,0), and end at 158.
			int start = iconSpacing.Before;
			
			paintParams.IconColumn = new QRange(start, iconSize);
			start += paintParams.IconColumn.Size + iconSpacing.After + titleSpacing.Before;
			
			// Retrieve intelligence from the commands
			if (configuration.ShortcutLayout == QFloatingMenuShortcutLayout.Normal)
			{
				paintParams.TitleColumn = new QRange(start, textColumnWidth);
				start += paintParams.TitleColumn.Size + titleSpacing.After + shortcutSpacing.Before;
				paintParams.ShortcutColumn = new QRange(start, maximumShortcutWidth);
				start += paintParams.ShortcutColumn.Size + shortcutSpacing.After + subSpacing.Before;
			}
			else if (configuration.ShortcutLayout == QFloatingMenuShortcutLayout.InTitleColumn)
			{
				// The combined column absorbs titleSpacing.After and shortcutSpacing.Before into
				// its size. ShortcutColumn is set to the same range so that shortcuts right-align
				// to the end of the combined column.
				paintParams.TitleColumn = new QRange(start, textColumnWidth + titleSpacing.After + shortcutSpacing.Before);
				paintParams.ShortcutColumn = paintParams.TitleColumn;
				start += paintParams.ShortcutColumn.Size + shortcutSpacing.After + subSpacing.Before;
			}
			paintParams.HasChildItemsColumn = new QRange(start, maximumSubMenuIndicatorImageMaskWidth);
			start += paintParams.HasChildItemsColumn.Size + subSpacing.After;
			// ItemsWidth adds the item padding and margin on both sides to the column end. In the
			// example above, padding 4 and margin 4 in total give 166.
			paintParams.ItemsWidth = a_configuration.ItemPadding.Horizontal + a_configuration.ItemMargin.Horizontal + start;
		}
		
		/// <summary>
		/// Positions every command inside the owner control's client area. Items before
		/// FirstVisibleItemIndex are treated as scrolled out, and trailing items that do not fit
		/// make room for a down-scroll strip.
		/// </summary>
		public override void LayoutCommands(Rectangle a_bounds, QCommandConfiguration a_configuration, QPainterParameters a_painterParameters, Control a_ownerControl, QCommandCollection a_commands)
		{
			QMenuPainterParameters paintParams = (QMenuPainterParameters)QPainterHelper.CastParameter(a_painterParameters, "paintParams", typeof(QMenuPainterParameters));
			QFloatingMenuConfiguration configuration = (QFloatingMenuConfiguration)QPainterHelper.CastParameter(a_configuration, "configuration", typeof(QFloatingMenuConfiguration));
			
			base.LayoutCommands(a_bounds, a_configuration, a_painterParameters, a_ownerControl, a_commands);
			
			// A temporary Graphics from the owner control is needed to measure text while
			// arranging. It is disposed right after the column calculation because nothing below
			// measures.
			Graphics graphics = a_ownerControl.CreateGraphics();
			this.CalculateColumns(a_painterParameters, a_configuration, a_ownerControl, a_commands, graphics);
			graphics.Dispose();
			
			int depersonalizeHeight = 0;
			if (paintParams.DepersonalizeItemVisible)
			{
				depersonalizeHeight = configuration.UsedDepersonalizeMenuMask.Height + configuration.ItemMargin.Vertical + configuration.ItemPadding.Vertical;
			}

			int iconSize = configuration.IconsVisible ? configuration.IconSize.Width : 0;

			// clientBounds is the owner's client area inset by the border on both sides and by
			// FloatingMenuPadding. Every row is stacked inside it from its top.
			Rectangle clientBounds = new Rectangle(paintParams.BorderWidth + configuration.FloatingMenuPadding.Left, paintParams.BorderWidth + configuration.FloatingMenuPadding.Top, a_ownerControl.ClientSize.Width - (paintParams.BorderWidth * 2 + configuration.FloatingMenuPadding.Horizontal), a_ownerControl.ClientSize.Height - (paintParams.BorderWidth * 2 + configuration.FloatingMenuPadding.Vertical));
			int nextRowTop = clientBounds.Top;
			int hasMoreItemsUpHeight = configuration.UsedHasMoreItemsUpMask.Height;
			int hasMoreItemsDownHeight = configuration.UsedHasMoreItemsDownMask.Height;

			// When the menu is scrolled, the skipped items lose their bounds and the up-scroll
			// strip takes the first row slot, pushing every visible row down by the mask height.
			if (paintParams.FirstVisibleItemIndex > 0)
			{
				for (int i = 0; i < paintParams.FirstVisibleItemIndex; ++i)
				{
					QMenuItem scrolledOutItem = (QMenuItem)a_commands.GetCommand(i);
					scrolledOutItem.Bounds = Rectangle.Empty;
				}
				// Set the HasMoreItems up rectangle
				paintParams.HasMoreItemsUpBounds = new Rectangle(clientBounds.Left, nextRowTop, clientBounds.Width, hasMoreItemsUpHeight);
				
				nextRowTop += hasMoreItemsUpHeight;
			}
			else
			{
				paintParams.HasMoreItemsUpBounds = Rectangle.Empty;
			}

			for (int i = paintParams.FirstVisibleItemIndex; i < a_commands.Count; ++i)
			{
				QMenuItem menuItem = (QMenuItem)a_commands.GetCommand(i);
				// Hidden items in the visible range get empty outer bounds, so they take no
				// vertical space and are not advanced past.
				if (!menuItem.IsVisible)
				{
					menuItem.SetOuterBounds(Rectangle.Empty);
					continue;
				}
				
				// Each row spans the full client width and keeps the height that ArrangeCommand
				// gave it. Only its position changes here.
				menuItem.SetOuterBounds(new Rectangle(clientBounds.Left, nextRowTop, clientBounds.Width, menuItem.OuterBounds.Height));
				if (!menuItem.IsSeparator)
				{
					// The bounds set here have Y 0 and are relative to the item. The paint code
					// converts them with ContentsRectangleToParent, and AlignContents then centres
					// them within the row. The icon is centred horizontally within the icon column
					// using the configured icon size.
					menuItem.SetIconBounds(new Rectangle(QMath.GetStartForCenter(paintParams.IconColumn.Start, paintParams.IconColumn.End, iconSize), 0, menuItem.IconBounds.Width, menuItem.IconBounds.Height));
					menuItem.SetTextBounds(new Rectangle(paintParams.TitleColumn.Start, 0, menuItem.TextBounds.Width, menuItem.TextBounds.Height));
					// Shortcuts are right-aligned: starting at the column end minus the shortcut
					// width lines up their right edges across all rows.
					menuItem.SetShortcutBounds(new Rectangle(paintParams.ShortcutColumn.End - menuItem.ShortcutBounds.Width, 0, menuItem.ShortcutBounds.Width, menuItem.ShortcutBounds.Height));
					menuItem.SetHasChildItemsBounds(new Rectangle(paintParams.HasChildItemsColumn.Start, 0, menuItem.HasChildItemsBounds.Width, menuItem.HasChildItemsBounds.Height));
					QSpacing controlSpacing = this.PaintingStrategy.GetTitleSpacing(menuItem, a_configuration, a_ownerControl);
					// The embedded control sits just after the title text, separated by the
					// strategy's title spacing and the configured control spacing.
					menuItem.SetControlBounds(new Rectangle(menuItem.TextBounds.Right + controlSpacing.After + configuration.ControlSpacing.Before, 0, menuItem.ControlBounds.Width, menuItem.ControlBounds.Height));
					this.PaintingStrategy.AlignContents(menuItem, StringAlignment.Center);
					menuItem.SetRequiresLayout(false);
				}
				else
				{
					// When the icon sidebar is shown, the separator starts at the title column,
					// past the sidebar. Example: padding 2, margin 2, relative start 0 and title
					// start 24 give left 28. With client width 160 and relative end -2, the width
					// is 130.
					int separatorLeft = configuration.ItemPadding.Left + configuration.ItemMargin.Left + configuration.SeparatorRelativeStart;
					separatorLeft += configuration.IconBackgroundVisible && configuration.IconsVisible ? paintParams.TitleColumn.Start : 0;
					int separatorWidth = (clientBounds.Width - separatorLeft) + configuration.SeparatorRelativeEnd;
					menuItem.SetSeparatorBounds(new Rectangle(separatorLeft, menuItem.SeparatorBounds.Top, separatorWidth, menuItem.SeparatorBounds.Height));
				}
				
				nextRowTop += menuItem.OuterBounds.Height;
			}

			if (depersonalizeHeight > 0)
			{
				paintParams.DepersonalizeItemBounds = new Rectangle(clientBounds.Left, nextRowTop, clientBounds.Width, depersonalizeHeight);
				nextRowTop += depersonalizeHeight;
			}
			else
			{
				paintParams.DepersonalizeItemBounds = Rectangle.Empty;
			}

			// Overflow handling: the client area loses the down-strip height, the depersonalize
			// row is dropped, and commands are removed from the end until the remaining rows fit.
			if (nextRowTop > clientBounds.Bottom)
			{
				// Set the HasMoreItems down rectangle
				clientBounds.Height -= hasMoreItemsDownHeight;
				
				if (depersonalizeHeight > 0) // Exclude de-personalization rectangle
				{
					nextRowTop -= depersonalizeHeight;
					paintParams.DepersonalizeItemBounds = Rectangle.Empty;
				}
				
				int index = a_commands.Count - 1;
				// After each removal, LastVisibleItemIndex points at the last item still kept. If
				// the first removal is enough, it ends at Count-2. When there is no overflow, it
				// is not set here.
				while ((index >= 0) && (nextRowTop > clientBounds.Bottom))
				{
					QMenuItem removedItem = (QMenuItem)a_commands.GetCommand(index);
					nextRowTop -= removedItem.OuterBounds.Height;
					index--;
					paintParams.LastVisibleItemIndex = index;
				}
				
				// Because clientBounds.Height was reduced first, the strip occupies the bottom
				// hasMoreItemsDownHeight pixels of the original client area.
				paintParams.HasMoreItemsDownBounds = new Rectangle(clientBounds.Left, clientBounds.Bottom, clientBounds.Width, hasMoreItemsDownHeight);
				nextRowTop += hasMoreItemsDownHeight;
			}
			else
			{
				paintParams.HasMoreItemsDownBounds = Rectangle.Empty;
			}
		}
		
		/// <summary>
		/// Draws the up-scroll mask in the text colour, top-aligned in HasMoreItemsUpBounds and
		/// centred horizontally between the inset left edge (margin plus padding) and the right
		/// edge.
		/// </summary>
		public virtual void PaintHasMoreItemsUp(QCommandConfiguration a_configuration, QPainterParameters a_painterParameters, Graphics a_graphics)
		{
			// Get all painter parameters for local use
			QMenuPainterParameters paintParams = (QMenuPainterParameters)QPainterHelper.CastParameter(a_painterParameters, "paintParams", typeof(QMenuPainterParameters));
			QFloatingMenuConfiguration configuration = (QFloatingMenuConfiguration)QPainterHelper.CastParameter(a_configuration, "configuration", typeof(QFloatingMenuConfiguration));
			
			// Set the rectangle to draw the has more items up rectangle
			Rectangle buttonRectangle = new Rectangle(QMath.GetStartForCenter(paintParams.HasMoreItemsUpBounds.Left + configuration.ItemMargin.Left + configuration.ItemPadding.Left, paintParams.HasMoreItemsUpBounds.Right, configuration.UsedHasMoreItemsUpMask.Width), paintParams.HasMoreItemsUpBounds.Top, configuration.UsedHasMoreItemsUpMask.Width, configuration.UsedHasMoreItemsUpMask.Height);
			QControlPaint.DrawImage(a_graphics, configuration.UsedHasMoreItemsUpMask, Color.FromArgb(255, 0, 0), paintParams.TextColor, buttonRectangle);
		}
	
		/// <summary>
		/// Same placement rule as PaintHasMoreItemsUp, applied to HasMoreItemsDownBounds with the
		/// down mask.
		/// </summary>
		public virtual void PaintHasMoreItemsDown(QCommandConfiguration a_configuration, QPainterParameters a_painterParameters, Graphics a_graphics)
		{
			// Get all painter parameters for local use
			QMenuPainterParameters paintParams = (QMenuPainterParameters)QPainterHelper.CastParameter(a_painterParameters, "paintParams", typeof(QMenuPainterParameters));
			QFloatingMenuConfiguration configuration = (QFloatingMenuConfiguration)QPainterHelper.CastParameter(a_configuration, "configuration", typeof(QFloatingMenuConfiguration));
			
			// Set the rectangle to draw the has more items down rectangle
			Rectangle buttonRectangle = new Rectangle(QMath.GetStartForCenter(paintParams.HasMoreItemsDownBounds.Left + configuration.ItemMargin.Left + configuration.ItemPadding.Left, paintParams.HasMoreItemsDownBounds.Right, configuration.UsedHasMoreItemsDownMask.Width), paintParams.HasMoreItemsDownBounds.Top, configuration.UsedHasMoreItemsDownMask.Width, configuration.UsedHasMoreItemsDownMask.Height);
			QControlPaint.DrawImage(a_graphics, configuration.UsedHasMoreItemsDownMask, Color.FromArgb(255, 0, 0), paintParams.TextColor, buttonRectangle);
		}
	
		/// <summary>
		/// Paints the depersonalize row: a highlight background only in the Hot or Pressed state,
		/// then the colourized mask centred inside the margin- and padding-inset area.
		/// </summary>
		public virtual void PaintDepersonalizeItem(QCommandConfiguration a_configuration, QPainterParameters a_painterParameters, QButtonState a_buttonState, Graphics a_graphics)
		{
			// Get all painter parameters for local use
			QMenuPainterParameters paintParams = (QMenuPainterParameters)QPainterHelper.CastParameter(a_painterParameters, "paintParams", typeof(QMenuPainterParameters));
			QFloatingMenuConfiguration configuration = (QFloatingMenuConfiguration)QPainterHelper.CastParameter(a_configuration, "configuration", typeof(QFloatingMenuConfiguration));
			
			// The depersonalize row reuses the appearance of activated items, so its hot and
			// pressed look matches ordinary menu items.
			QCommandAppearance appearance = a_configuration.ActivatedItemAppearance;
			
			// Calculate screenRectangle
			Rectangle screenRectangle = new Rectangle(paintParams.DepersonalizeItemBounds.Left + configuration.ItemMargin.Left, paintParams.DepersonalizeItemBounds.Top + configuration.ItemMargin.Top, paintParams.DepersonalizeItemBounds.Width - configuration.ItemMargin.Horizontal, paintParams.DepersonalizeItemBounds.Height - configuration.ItemMargin.Vertical);

			// Draw background
			QColorSet colorSet = null;
			// Pressed and hot use their own colour sets. Any other state leaves colorSet null, and
			// then no background is drawn at all.
			if (a_buttonState == QButtonState.Hot)
			{
				colorSet = new QColorSet(paintParams.HotBackgroundColor1, paintParams.HotBackgroundColor2, paintParams.HotBorderColor);
			}
			else if (a_buttonState == QButtonState.Pressed)
			{
				colorSet = new QColorSet(paintParams.PressedBackgroundColor1, paintParams.PressedBackgroundColor2, paintParams.PressedBorderColor);
			}
			if (colorSet != null)
			{
				QRectanglePainter.Default.Paint(screenRectangle, appearance, colorSet, QRectanglePainterProperties.Default, QAppearanceFillerProperties.Default, QPainterOptions.Default, a_graphics);
			}
			
			// Set the client bounds for the depersonalize menu item image
			Rectangle buttonRectangle = new Rectangle(screenRectangle.Left + configuration.ItemPadding.Left, screenRectangle.Top + configuration.ItemPadding.Top, screenRectangle.Width - configuration.ItemPadding.Horizontal, screenRectangle.Height - configuration.ItemPadding.Vertical);
			
			// Create the actual temp background
			Image backgroundImage = QControlPaint.CreateColorizedImage(configuration.UsedDepersonalizeMenuMask, paintParams.DepersonalizeBackgroundColor, Color.FromArgb(255, 0, 0), paintParams.DepersonalizeImageColor);
			// The mask is colorized for each paint call into a new image that holds the current
			// colours, and that image is disposed once drawn.
			QControlPaint.DrawImage(backgroundImage, QImageAlign.Centered, buttonRectangle, a_graphics);
			// The colourized image is created fresh on each call, so it must be disposed here to
			// release its GDI resources.
			backgroundImage.Dispose();
		}
		
		/// <summary>
		/// Lets the base paint the menu background first, then overlays the icon sidebar and the
		/// optional custom background rectangle.
		/// </summary>
		public override void PaintBackground(Rectangle a_bounds, QAppearanceBase a_appearanceInput, QColorSchemeBase a_colorInput, QPainterParameters a_painterParameters, QCommandConfiguration a_configuration, Control a_ownerControl, Graphics a_graphics)
		{
			base.PaintBackground(a_bounds, a_appearanceInput, a_colorInput, a_painterParameters, a_configuration, a_ownerControl, a_graphics);
			
			// Get all painter parameters for local use
			QMenuPainterParameters paintParams = (QMenuPainterParameters)QPainterHelper.CastParameter(a_painterParameters, "paintParams", typeof(QMenuPainterParameters));
			QFloatingMenuConfiguration configuration = (QFloatingMenuConfiguration)QPainterHelper.CastParameter(a_configuration, "configuration", typeof(QFloatingMenuConfiguration));
			
			int totalLeft = paintParams.BorderWidth + configuration.FloatingMenuPadding.Left;
			
			// Draw the side bar that holds the icon if icon's are visible and if is enabled
			if (configuration.IconsVisible && configuration.IconBackgroundVisible)
			{
				// The sidebar spans the owner control's full height minus border and padding. Its
				// horizontal extent comes from IconBackgroundColumn as computed in
				// CalculateColumns.
				Rectangle iconColumnScreenRectangle = new Rectangle(totalLeft + paintParams.IconBackgroundColumn.Start, paintParams.BorderWidth + configuration.FloatingMenuPadding.Top, paintParams.IconBackgroundColumn.Size, a_ownerControl.Height - (paintParams.BorderWidth * 2 + configuration.FloatingMenuPadding.Vertical));
				QRectanglePainter.Default.FillBackground(iconColumnScreenRectangle, QMenuPainter.m_borderStyle, new QColorSet(paintParams.IconBackgroundColor1, paintParams.IconBackgroundColor2), QRectanglePainterProperties.Default, QAppearanceFillerProperties.Default, QPainterOptions.Default, a_graphics);
			}

			// Draw special custom background where the MenuPopupForm is located in.
			if (paintParams.CustomBackgroundBounds != Rectangle.Empty)
			{
				// A custom background is drawn only when CustomBackgroundBounds is not empty, and
				// it is filled after the sidebar, so it covers any overlap.
				Brush customBackgroundBrush = new SolidBrush(paintParams.CustomBackgroundColor);
				
				a_graphics.FillRectangle(customBackgroundBrush, paintParams.CustomBackgroundBounds);

				customBackgroundBrush.Dispose();
			}
		}
		
		/// <summary>
		/// Paints one item in layering order: sidebar override, separator or state background,
		/// check box, icon, title, shortcut and child indicator.
		/// </summary>
		public override void PaintCommand(QCommand a_command, QCommandConfiguration a_configuration, QPainterParameters a_painterParameters, QCommandContainer a_commandContainer, QCommandPaintOptions a_commandState, Graphics a_graphics)
		{
			// Get all painter parameters for local use
			QMenuPainterParameters paintParams = (QMenuPainterParameters)QPainterHelper.CastParameter(a_painterParameters, "paintParams", typeof(QMenuPainterParameters));
			// Get all configuration for local use
			QFloatingMenuConfiguration configuration = (QFloatingMenuConfiguration)QPainterHelper.CastParameter(a_configuration, "configuration", typeof(QFloatingMenuConfiguration));
			// Get menu item for local use
			QMenuItem menuItem = (QMenuItem)QPainterHelper.CastParameter(a_command, "command", typeof(QMenuItem));
			
			// The base paint runs even for hidden items. Only the menu-specific drawing below is
			// skipped for them.
			base.PaintCommand(a_command, a_configuration, a_painterParameters, a_commandContainer, a_commandState, a_graphics);
			
			if (!menuItem.IsVisible)
			{
				return;
			}

			// Retrieve the menu item states
			bool isHot = (a_commandState & QCommandPaintOptions.Hot) == QCommandPaintOptions.Hot;
			bool isExpanded = (a_commandState & QCommandPaintOptions.Expanded) == QCommandPaintOptions.Expanded;
			bool isPressed = (a_commandState & QCommandPaintOptions.Pressed) == QCommandPaintOptions.Pressed;

			// Items not visible when personalized get their own icon-sidebar strip over just their
			// row, drawn over the full-height sidebar from PaintBackground in the hidden-item
			// colours.
			if ((configuration.IconsVisible && configuration.IconBackgroundVisible) && !(menuItem.VisibleWhenPersonalized))
			{
				int totalLeft = paintParams.BorderWidth + configuration.FloatingMenuPadding.Left;
				Rectangle iconColumnScreenRectangle = new Rectangle(totalLeft + paintParams.IconBackgroundColumn.Start, menuItem.OuterBounds.Top, paintParams.IconBackgroundColumn.Size, menuItem.OuterBounds.Height);

				// Draw the icon column background of items that are hidden when personalized
				QRectanglePainter.Default.FillBackground(iconColumnScreenRectangle, QMenuPainter.m_borderStyle, new QColorSet(paintParams.HiddenItemIconBackgroundColor1, paintParams.HiddenItemIconBackgroundColor2), QRectanglePainterProperties.Default, QAppearanceFillerProperties.Default, QPainterOptions.Default, a_graphics);
			}

			// Separators draw either the tiled mask or a solid bar and then return, so they never
			// get hover backgrounds, icons or text.
			if (menuItem.IsSeparator)
			{
				// Draw the separator
				if (configuration.SeparatorMask != null)
				{
					QControlPaint.DrawImage(configuration.SeparatorMask, Color.FromArgb(255, 0, 0), paintParams.SeparatorColor, QImageAlign.RepeatedHorizontal, menuItem.ContentsRectangleToParent(menuItem.SeparatorBounds), configuration.SeparatorMask.Size, a_graphics);
				}
				else
				{
					Brush separatorBrush = new SolidBrush(paintParams.SeparatorColor);
					a_graphics.FillRectangle(separatorBrush, menuItem.ContentsRectangleToParent(menuItem.SeparatorBounds));
					separatorBrush.Dispose();
				}
				return;
			}

			// Draw the ItemBackgroundColor if pressed/hot/expanded
			if (isPressed || isHot || isExpanded)
			{
				QCommandAppearance appearance = a_configuration.ActivatedItemAppearance;
				appearance.GetDrawControlBackgroundOptions(true);
				if (menuItem.IsEnabled)
				{
					// Changes the colors based on the currently active state
					QColorSet useColorSet = null;
					// Pressed takes priority over hot and expanded. An item that is both hot and
					// pressed is painted with the pressed colours.
					if (isPressed)
					{
						useColorSet = new QColorSet(paintParams.PressedBackgroundColor1, paintParams.PressedBackgroundColor2, paintParams.PressedBorderColor);
					}
					else if (isHot || isExpanded)
					{
						useColorSet = new QColorSet(paintParams.HotBackgroundColor1, paintParams.HotBackgroundColor2, paintParams.HotBorderColor);
					}
					
					if (useColorSet != null)
					{
						QRectanglePainter.Default.Paint(menuItem.Bounds, appearance, useColorSet, QRectanglePainterProperties.Default, QAppearanceFillerProperties.Default, QPainterOptions.Default, a_graphics);
					}
				}
				else
				{
					// A disabled item in an active state gets only the hot border outline, with
					// empty fill colours, and only while MouseIsOverMenuItem is false.
					if (!menuItem.MouseIsOverMenuItem)
					{
						QRectanglePainter.Default.FillForeground(menuItem.Bounds, appearance, new QColorSet(Color.Empty, Color.Empty, paintParams.HotBorderColor), QRectanglePainterProperties.Default, QAppearanceFillerProperties.Default, QPainterOptions.Default, a_graphics);
					}
				}
			}

			if  (configuration.IconsVisible)
			{
				if (menuItem.Checked)
				{
					// Draw the Checked rectange within a 2 padding 
					int padding = 2;
					Rectangle borderRectangle = menuItem.ContentsRectangleToParent(menuItem.IconBounds);
					borderRectangle.Inflate(padding, padding);
					QRectanglePainter.Default.Paint(borderRectangle, QMenuPainter.m_hotStateStyle, new QColorSet(paintParams.CheckedBackgroundColor1, paintParams.CheckedBackgroundColor2, paintParams.CheckedBorderColor), QRectanglePainterProperties.Default, QAppearanceFillerProperties.Default, QPainterOptions.Default, a_graphics);
				}
				
				// Draw the Icon related to the MenuItem
				if (menuItem.UsedIcon != null)
				{
					// Disabled items are greyed through DrawIconDisabled only when
					// DisabledIconGrayScaled is set. Otherwise they are drawn like enabled items,
					// tinted with the current text colour.
					if (menuItem.IsEnabled || !menuItem.DisabledIconGrayScaled)
					{
						Color iconColor = (isHot || isExpanded) ? paintParams.HotTextColor : paintParams.TextColor;
						QControlPaint.DrawIcon(a_graphics, menuItem.UsedIcon, menuItem.UsedIconReplaceColor, iconColor, menuItem.ContentsRectangleToParent(menuItem.IconBounds));
					}
					else
					{
						QControlPaint.DrawIconDisabled(a_graphics, menuItem.UsedIcon, menuItem.ContentsRectangleToParent(menuItem.IconBounds));
					}
				}
			}

			Brush brush = null;
			
			// Enabled items use the hot text colour while hot or expanded and the normal text
			// colour otherwise. Disabled items always use the disabled text colour. The one brush
			// serves both title and shortcut.
			if (menuItem.IsEnabled && (configuration.TitlesVisible || configuration.ShortcutsVisible))
			{
				brush = (isHot || isExpanded) ? new SolidBrush(paintParams.HotTextColor) : new SolidBrush(paintParams.TextColor);
			}
			else
			{
				brush = new SolidBrush(paintParams.DisabledTextColor);
			}
			
			if (configuration.TitlesVisible)
			{
				// Draw the title string of the MenuItem
				a_graphics.DrawString(menuItem.Title, paintParams.Font, brush, menuItem.ContentsRectangleToParent(menuItem.TextBounds), paintParams.StringFormat);
			}
			
			// Draw the shortcut string of the MenuItem
			if (configuration.ShortcutsVisible && (menuItem.ShortcutKeys != Keys.None))
			{
				a_graphics.DrawString(menuItem.ShortcutString, paintParams.Font, brush, menuItem.ContentsRectangleToParent(menuItem.ShortcutBounds), paintParams.StringFormat);
			}
			
			if (configuration.HasChildItemsImageVisible && menuItem.HasChildItems)
			{
				Image submenuIndicatorImage = null;
				// The child-items mask is colourized per state: hot or expanded, normal, or
				// disabled text colour. The temporary image is disposed right after drawing.
				if (menuItem.IsEnabled)
				{
					if (isHot || isExpanded)
					{
						submenuIndicatorImage = QControlPaint.CreateColorizedImage(configuration.UsedHasChildItemsMask, Color.Empty, Color.FromArgb(255, 0, 0), paintParams.HotTextColor);
					}
					else
					{
						submenuIndicatorImage = QControlPaint.CreateColorizedImage(configuration.UsedHasChildItemsMask, Color.Empty, Color.FromArgb(255, 0, 0), paintParams.TextColor);
					}
				}
				else
				{
					submenuIndicatorImage = QControlPaint.CreateColorizedImage(configuration.UsedHasChildItemsMask, Color.Empty, Color.FromArgb(255, 0, 0), paintParams.DisabledTextColor);
				}
				
				a_graphics.DrawImage(submenuIndicatorImage, menuItem.ContentsRectangleToParent(menuItem.HasChildItemsBounds));
				submenuIndicatorImage.Dispose();
			}

			// Dispose the brush when needed
			if (brush != null)
			{
				// Each path above assigns a new SolidBrush, so it is always disposed here once the
				// title and shortcut have been drawn.
				brush.Dispose();
			}
		}
	}
	#endregion
}
