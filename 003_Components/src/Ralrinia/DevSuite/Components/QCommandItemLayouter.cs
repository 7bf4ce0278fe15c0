/*
 * Works out which parts of a command item are shown and where they go. The Is*Visible predicates
 * decide, for a command, configuration and host control, whether the icon, title, embedded
 * control, shortcut text and child-items marker appear. The Get*Spacing methods turn each decision
 * into the configured spacing or QSpacing.Empty. CalculateLayout walks the parts in a fixed order
 * to place them and size the item, and AlignContents then moves each part along one axis inside
 * ContentsBounds. A null configuration usually lets a part show but gives it no spacing, and only
 * commands that cast to QMenuItem are laid out or aligned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
#pragma warning disable 1591

	/// <summary>
	/// Has no fields, so one instance can serve any number of items. Every method is virtual, and
	/// the layout and spacing methods call the predicates through this, so a subclass that
	/// overrides one rule changes the layout with it.
	/// </summary>
	internal class QCommandItemLayouter
	{

		public QCommandItemLayouter()
		{
		}

		/// <summary>
		/// A tool item needs the Title bit in ItemType, a QToolBar host, titles allowed by the
		/// configuration (or no configuration) and a non-empty Title. A QMenuItem that is not a
		/// QToolItem skips the bit and host tests. Example: a menu item whose Title is "" returns
		/// false even with TitlesVisible on, since its length is 0. Any other command gets false.
		/// </summary>
		public virtual bool IsTitleVisible(QCommand command, QCommandConfiguration configuration, Control control)
		{
			QToolItem qToolItem = command as QToolItem;
			QMenuItem qMenuItem = command as QMenuItem;
			if (qToolItem != null)
			{
				if (control is QToolBar)
				{
					// ItemType is tested as bit flags, so Icon|Title passes this test while Icon
					// alone does not.
					if ((qToolItem.ItemType & QToolItemType.Title) == QToolItemType.Title)
					{
						if ((configuration == null || configuration.TitlesVisible) && qToolItem.Title != null)
						{
							return qToolItem.Title.Length > 0;
						}
					}
					return false;
				}
			}
			else if (qMenuItem != null)
			{
				if ((configuration == null || configuration.TitlesVisible) && qMenuItem.Title != null)
				{
					return qMenuItem.Title.Length > 0;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Follows the IsTitleVisible pattern with the Icon bit, IconsVisible and a non-null
		/// UsedIcon; the icon's size is not checked here.
		/// </summary>
		public virtual bool IsIconVisible(QCommand command, QCommandConfiguration configuration, Control control)
		{
			QToolItem qToolItem = command as QToolItem;
			QMenuItem qMenuItem = command as QMenuItem;
			if (qToolItem != null)
			{
				if (control is QToolBar)
				{
					if ((qToolItem.ItemType & QToolItemType.Icon) == QToolItemType.Icon)
					{
						if ((configuration == null || configuration.IconsVisible) && qToolItem.UsedIcon != null)
						{
							return true;
						}
					}
					return false;
				}
			}
			else if (qMenuItem != null)
			{
				// Negated form of the same rule, so a null configuration with a non-null UsedIcon
				// yields true.
				if ((configuration != null && !configuration.IconsVisible) || qMenuItem.UsedIcon == null)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Ignores configuration and control: any command that casts to QMenuItem and carries a
		/// non-null Control counts.
		/// </summary>
		public virtual bool IsControlVisible(QCommand command, QCommandConfiguration configuration, Control control)
		{
			QMenuItem qMenuItem = command as QMenuItem;
			return (qMenuItem != null && qMenuItem.Control != null);
		}

		/// <summary>
		/// The shortcut counts only when ShortcutKeys is not Keys.None. Tool items also need the
		/// Shortcut bit and a QToolBar host, and ShortcutsVisible turned off hides it for both
		/// kinds.
		/// </summary>
		public virtual bool IsShortcutVisible(QCommand command, QCommandConfiguration configuration, Control control)
		{
			QToolItem qToolItem = command as QToolItem;
			QMenuItem qMenuItem = command as QMenuItem;
			if (qToolItem != null)
			{
				if (control is QToolBar)
				{
					if ((qToolItem.ItemType & QToolItemType.Shortcut) == QToolItemType.Shortcut)
					{
						if (configuration == null || configuration.ShortcutsVisible)
						{
							return qToolItem.ShortcutKeys != Keys.None;
						}
						return false;
					}
					return false;
				}
			}
			else if (qMenuItem != null)
			{
				if ((configuration == null || configuration.ShortcutsVisible) && qMenuItem.ShortcutKeys != Keys.None)
				{
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// True only for menu items with HasChildItems set, unless a configuration turns
		/// HasChildItemsImageVisible off; the host control plays no part.
		/// </summary>
		public virtual bool IsHasChildItemsVisible(QCommand command, QCommandConfiguration configuration, Control control)
		{
			QMenuItem qMenuItem = command as QMenuItem;
			if (qMenuItem != null)
			{
				if (configuration == null || configuration.HasChildItemsImageVisible)
				{
					return qMenuItem.HasChildItems;
				}
				return false;
			}
			return false;
		}

		public virtual QSpacing GetTitleSpacing(QCommand command, QCommandConfiguration configuration, Control control)
		{
			// The null check must come first, since without a configuration there is no
			// TitleSpacing to read. Hidden parts likewise get QSpacing.Empty, so they add nothing
			// in CalculateLayout.
			if (configuration == null)
			{
				return QSpacing.Empty;
			}
			if (!this.IsTitleVisible(command, configuration, control))
			{
				return QSpacing.Empty;
			}
			return configuration.TitleSpacing;
		}

		public virtual QSpacing GetIconSpacing(QCommand command, QCommandConfiguration configuration, Control control)
		{
			// As in the other spacing getters, a null configuration gives empty spacing even
			// though IsIconVisible can still be true then, so CalculateLayout places such an icon
			// with no gaps around it.
			if (configuration == null)
			{
				return QSpacing.Empty;
			}
			if (!this.IsIconVisible(command, configuration, control))
			{
				return QSpacing.Empty;
			}
			return configuration.IconSpacing;
		}

		public virtual QSpacing GetShortcutSpacing(QCommand command, QCommandConfiguration configuration, Control control)
		{
			if (configuration == null)
			{
				return QSpacing.Empty;
			}
			if (!this.IsShortcutVisible(command, configuration, control))
			{
				return QSpacing.Empty;
			}
			return configuration.ShortcutSpacing;
		}

		public virtual QSpacing GetControlSpacing(QCommand command, QCommandConfiguration configuration, Control control)
		{
			if (configuration == null)
			{
				return QSpacing.Empty;
			}
			if (!this.IsControlVisible(command, configuration, control))
			{
				return QSpacing.Empty;
			}
			return configuration.ControlSpacing;
		}

		public virtual QSpacing GetHasChildItemsSpacing(QCommand command, QCommandConfiguration configuration, Control control)
		{
			if (configuration == null)
			{
				return QSpacing.Empty;
			}
			if (!this.IsHasChildItemsVisible(command, configuration, control))
			{
				return QSpacing.Empty;
			}
			return configuration.HasChildItemsSpacing;
		}

		/// <summary>
		/// Instance hook that CalculateLayout calls, so a subclass can take the configuration into
		/// account; the base ignores it and uses the static overload.
		/// </summary>
		protected virtual Size MeasureString(string text, StringFormat format, Control control, QCommandConfiguration configuration, Graphics graphics)
		{
			return QCommandItemLayouter.MeasureString(text, format, control, graphics);
		}

		/// <summary>
		/// Returns Size.Empty for a null control or for null or empty text without touching
		/// graphics; otherwise graphics must be non-null. It measures with the control's Font from
		/// the origin and rounds each dimension up, so 42.3 by 15.01 becomes 43 by 16.
		/// </summary>
		public static Size MeasureString(string text, StringFormat format, Control control, Graphics graphics)
		{
			if (control == null)
			{
				return Size.Empty;
			}
			if (text == null)
			{
				return Size.Empty;
			}
			if (text.Length == 0)
			{
				return Size.Empty;
			}
			SizeF sizeF = graphics.MeasureString(text, control.Font, PointF.Empty, format);
			// checked turns a measurement too large for int into an OverflowException instead of a
			// wrapped negative size.
			return new Size(checked((int)Math.Ceiling((double)sizeF.Width)), checked((int)Math.Ceiling((double)sizeF.Height)));
		}

		/// <summary>
		/// Places a menu item's parts in the order icon, title, control, shortcut, child marker.
		/// Horizontal items advance along x and let height grow to the tallest part, while vertical
		/// items advance along y and let width grow to the widest. Each part adds its Before
		/// spacing, is placed at the running offset, then adds its extent and its After spacing.
		/// The result goes to d as a rectangle at the origin. An orientation other than Horizontal
		/// or Vertical reaches that call with 0 by 0, and non-menu commands are left alone.
		/// </summary>
		public virtual void CalculateLayout(QCommand command, QCommandConfiguration configuration, int initialHeight, StringFormat format, Control control, Graphics graphics)
		{
			int width = 0;
			int height = 0;
			QMenuItem qMenuItem = command as QMenuItem;
			QExplorerBar qExplorerBar = control as QExplorerBar;
			QFloatingMenu qFloatingMenu = control as QFloatingMenu;
			if (qMenuItem != null)
			{
				if (qMenuItem.Orientation == QCommandOrientation.Horizontal)
				{
					// Height starts at initialHeight and can only grow. Example: initialHeight 20,
					// a 16-high icon with spacing 2 before and 3 after, then a title measured 40
					// by 14 with 4 on each side. The icon sits at x 2 and the title at x 2+16+3+4
					// = 25, width ends at 25+40+4 = 69, and height stays 20.
					height = initialHeight;
					if (!qMenuItem.IsSeparator)
					{
						if (this.IsIconVisible(qMenuItem, configuration, control))
						{
							QSpacing iconSpacing = this.GetIconSpacing(qMenuItem, configuration, control);
							width += iconSpacing.Before;
							// IsIconVisible also holds for a menu item with an icon when
							// configuration is null; the icon then keeps its own size.
							Size iconSize = qMenuItem.CalculateIconSizes(configuration != null ? configuration.IconSize : qMenuItem.UsedIcon.Size);
							qMenuItem.l(new Rectangle(width, 0, iconSize.Width, iconSize.Height));
							height = Math.Max(height, iconSize.Height);
							width += qMenuItem.IconBounds.Width + iconSpacing.After;
						}
						if (this.IsTitleVisible(qMenuItem, configuration, control))
						{
							QSpacing titleSpacing = this.GetTitleSpacing(qMenuItem, configuration, control);
							width += titleSpacing.Before;
							Size titleSize = this.MeasureString(qMenuItem.Title, format, control, configuration, graphics);
							qMenuItem.k(new Rectangle(width, 0, titleSize.Width, titleSize.Height));
							// Inside a QExplorerBar the title's height is left out of the row
							// height, though its rectangle is still placed; the vertical branch
							// leaves the title's width out in the same way.
							if (qExplorerBar == null)
							{
								height = Math.Max(height, titleSize.Height);
							}
							width += qMenuItem.TextBounds.Width + titleSpacing.After;
						}
						if (this.IsControlVisible(qMenuItem, configuration, control))
						{
							QSpacing controlSpacing = this.GetControlSpacing(qMenuItem, configuration, control);
							width += controlSpacing.Before;
							qMenuItem.f(new Rectangle(width, 0, qMenuItem.Control.Width, qMenuItem.Control.Height));
							height = Math.Max(height, qMenuItem.Control.Height);
							width += qMenuItem.Control.Width + controlSpacing.After;
						}
						if (this.IsShortcutVisible(qMenuItem, configuration, control))
						{
							QSpacing shortcutSpacing = this.GetShortcutSpacing(qMenuItem, configuration, control);
							width += shortcutSpacing.Before;
							Size shortcutSize = this.MeasureString(qMenuItem.ShortcutString, format, control, configuration, graphics);
							qMenuItem.i(new Rectangle(width, 0, shortcutSize.Width, shortcutSize.Height));
							height = Math.Max(height, shortcutSize.Height);
							width += qMenuItem.ShortcutBounds.Width + shortcutSpacing.After;
						}
						if (this.IsHasChildItemsVisible(qMenuItem, configuration, control))
						{
							QSpacing hasChildItemsSpacing = this.GetHasChildItemsSpacing(qMenuItem, configuration, control);
							width += hasChildItemsSpacing.Before;
							// Without a configuration there is no mask, so the marker gets a
							// zero-size rectangle and, from the spacing getter, no gaps.
							Size hasChildItemsSize = configuration != null ? configuration.UsedHasChildItemsMask.Size : Size.Empty;
							qMenuItem.g(new Rectangle(width, 0, hasChildItemsSize.Width, hasChildItemsSize.Height));
							height = Math.Max(height, hasChildItemsSize.Height);
							width += qMenuItem.HasChildItemsBounds.Width + hasChildItemsSpacing.After;
						}
					}
					else if (qFloatingMenu != null)
					{
						// Separators place no parts and drop initialHeight. In a QFloatingMenu the
						// item is zero wide and as tall as SeparatorBounds; elsewhere it is zero
						// high and as wide as SeparatorBounds.
						width = 0;
						height = qMenuItem.SeparatorBounds.Height;
					}
					else
					{
						height = 0;
						width = qMenuItem.SeparatorBounds.Width;
					}
				}
				else if (qMenuItem.Orientation == QCommandOrientation.Vertical)
				{
					// initialHeight plays no part in this branch. Unless OrientationForFlow is
					// set, MinimumItemHeight seeds the width, so the item is never narrower than
					// it; with OrientationForFlow set, the same value is applied to the height at
					// the end instead. Without a configuration both floors are 0.
					if (!qMenuItem.OrientationForFlow)
					{
						width = configuration != null ? configuration.MinimumItemHeight : 0;
					}
					if (!qMenuItem.IsSeparator)
					{
						if (this.IsIconVisible(qMenuItem, configuration, control))
						{
							QSpacing iconSpacing = this.GetIconSpacing(qMenuItem, configuration, control);
							height += iconSpacing.Before;
							Size iconSize = qMenuItem.CalculateIconSizes(configuration != null ? configuration.IconSize : qMenuItem.UsedIcon.Size);
							qMenuItem.l(new Rectangle(0, height, iconSize.Width, iconSize.Height));
							width = Math.Max(width, iconSize.Width);
							height += qMenuItem.IconBounds.Height + iconSpacing.After;
						}
						if (this.IsTitleVisible(qMenuItem, configuration, control))
						{
							QSpacing titleSpacing = this.GetTitleSpacing(qMenuItem, configuration, control);
							height += titleSpacing.Before;
							Size titleSize = this.MeasureString(qMenuItem.Title, format, control, configuration, graphics);
							qMenuItem.k(new Rectangle(0, height, titleSize.Width, titleSize.Height));
							if (qExplorerBar == null)
							{
								width = Math.Max(width, titleSize.Width);
							}
							height += qMenuItem.TextBounds.Height + titleSpacing.After;
						}
						if (this.IsControlVisible(qMenuItem, configuration, control))
						{
							QSpacing controlSpacing = this.GetControlSpacing(qMenuItem, configuration, control);
							height += controlSpacing.Before;
							qMenuItem.f(new Rectangle(0, height, qMenuItem.Control.Width, qMenuItem.Control.Height));
							width = Math.Max(width, qMenuItem.Control.Width);
							height += qMenuItem.Control.Height + controlSpacing.After;
						}
						if (this.IsShortcutVisible(qMenuItem, configuration, control))
						{
							QSpacing shortcutSpacing = this.GetShortcutSpacing(qMenuItem, configuration, control);
							height += shortcutSpacing.Before;
							Size shortcutSize = this.MeasureString(qMenuItem.ShortcutString, format, control, configuration, graphics);
							qMenuItem.i(new Rectangle(0, height, shortcutSize.Width, shortcutSize.Height));
							width = Math.Max(width, shortcutSize.Width);
							height += qMenuItem.ShortcutBounds.Height + shortcutSpacing.After;
						}
						if (this.IsHasChildItemsVisible(qMenuItem, configuration, control))
						{
							QSpacing hasChildItemsSpacing = this.GetHasChildItemsSpacing(qMenuItem, configuration, control);
							Size hasChildItemsSize = configuration != null ? configuration.UsedHasChildItemsMask.Size : Size.Empty;
							// In a QToolBar or QExplorerBar host the marker sits beside the
							// stacked parts: it widens the item, can only raise the height, and is
							// placed at the origin for AlignContents to re-centre vertically.
							// AlignContents makes the same choice from ParentContainer rather than
							// from the control passed here.
							if (control is QToolBar || qExplorerBar != null)
							{
								width += hasChildItemsSpacing.Before;
								qMenuItem.g(new Rectangle(0, 0, hasChildItemsSize.Width, hasChildItemsSize.Height));
								width += hasChildItemsSize.Width + hasChildItemsSpacing.After;
								height = Math.Max(hasChildItemsSize.Height, height);
							}
							else
							{
								height += hasChildItemsSpacing.Before;
								qMenuItem.g(new Rectangle(0, height, hasChildItemsSize.Width, hasChildItemsSize.Height));
								width = Math.Max(width, hasChildItemsSize.Width);
								height += qMenuItem.HasChildItemsBounds.Height + hasChildItemsSpacing.After;
							}
						}
						if (qMenuItem.OrientationForFlow)
						{
							height = Math.Max(height, configuration != null ? configuration.MinimumItemHeight : 0);
						}
					}
					else if (qFloatingMenu != null)
					{
						// There is no vertical separator case outside a QFloatingMenu, so such a
						// separator keeps the width seeded above and a height of 0.
						width = 0;
						height = qMenuItem.SeparatorBounds.Height;
					}
				}
				// Part rectangles above are measured from the item's own top-left, hence the
				// origin here.
				qMenuItem.d(new Rectangle(0, 0, width, height));
			}
		}

		/// <summary>
		/// Moves parts along one axis without resizing them: horizontal items get a new Y within
		/// ContentsBounds.Height, and vertical items a new X within ContentsBounds.Width. For
		/// vertical items Near puts parts against the right edge and Far at x 0. A non-menu
		/// command, or an alignment that matches no branch, changes nothing. Part sizes and
		/// ContentsBounds must already be set.
		/// </summary>
		public virtual void AlignContents(QCommand command, StringAlignment alignment)
		{
			QMenuItem qMenuItem = command as QMenuItem;
			if (qMenuItem != null)
			{
				if (qMenuItem.Orientation == QCommandOrientation.Horizontal)
				{
					if (alignment == StringAlignment.Near)
					{
						qMenuItem.l(QMath.SetY(qMenuItem.IconBounds, 0));
						qMenuItem.k(QMath.SetY(qMenuItem.TextBounds, 0));
						qMenuItem.f(QMath.SetY(qMenuItem.ControlBounds, 0));
						qMenuItem.i(QMath.SetY(qMenuItem.ShortcutBounds, 0));
						qMenuItem.g(QMath.SetY(qMenuItem.HasChildItemsBounds, 0));
						qMenuItem.h(QMath.SetY(qMenuItem.SeparatorBounds, 0));
						return;
					}
					if (alignment == StringAlignment.Far)
					{
						// Bottom edges line up: with a contents height of 24, a 16-high icon gets
						// Y 8.
						qMenuItem.l(QMath.SetY(qMenuItem.IconBounds, qMenuItem.ContentsBounds.Height - qMenuItem.IconBounds.Height));
						qMenuItem.k(QMath.SetY(qMenuItem.TextBounds, qMenuItem.ContentsBounds.Height - qMenuItem.TextBounds.Height));
						qMenuItem.f(QMath.SetY(qMenuItem.ControlBounds, qMenuItem.ContentsBounds.Height - qMenuItem.ControlBounds.Height));
						qMenuItem.i(QMath.SetY(qMenuItem.ShortcutBounds, qMenuItem.ContentsBounds.Height - qMenuItem.ShortcutBounds.Height));
						qMenuItem.g(QMath.SetY(qMenuItem.HasChildItemsBounds, qMenuItem.ContentsBounds.Height - qMenuItem.HasChildItemsBounds.Height));
						qMenuItem.h(QMath.SetY(qMenuItem.SeparatorBounds, qMenuItem.ContentsBounds.Height - qMenuItem.SeparatorBounds.Height));
						return;
					}
					if (alignment == StringAlignment.Center)
					{
						qMenuItem.l(QMath.SetY(qMenuItem.IconBounds, QMath.GetStartForCenter(0, qMenuItem.ContentsBounds.Height, qMenuItem.IconBounds.Height)));
						qMenuItem.k(QMath.SetY(qMenuItem.TextBounds, QMath.GetStartForCenter(0, qMenuItem.ContentsBounds.Height, qMenuItem.TextBounds.Height)));
						qMenuItem.f(QMath.SetY(qMenuItem.ControlBounds, QMath.GetStartForCenter(0, qMenuItem.ContentsBounds.Height, qMenuItem.ControlBounds.Height)));
						qMenuItem.i(QMath.SetY(qMenuItem.ShortcutBounds, QMath.GetStartForCenter(0, qMenuItem.ContentsBounds.Height, qMenuItem.ShortcutBounds.Height)));
						qMenuItem.g(QMath.SetY(qMenuItem.HasChildItemsBounds, QMath.GetStartForCenter(0, qMenuItem.ContentsBounds.Height, qMenuItem.HasChildItemsBounds.Height)));
						qMenuItem.h(QMath.SetY(qMenuItem.SeparatorBounds, QMath.GetStartForCenter(0, qMenuItem.ContentsBounds.Height, qMenuItem.SeparatorBounds.Height)));
						return;
					}
				}
				else if (qMenuItem.Orientation == QCommandOrientation.Vertical)
				{
					// In a bar host the marker keeps its own column. The width for the other parts
					// shrinks by HasChildItemsHotBounds.Width, and the marker is re-centred
					// vertically here but never moved along x below. The narrowed rectangle is a
					// local copy of the struct, so ContentsBounds on the item is unchanged.
					bool isBarContainer = qMenuItem.ParentContainer is QToolBar || qMenuItem.ParentContainer is QExplorerBar;
					Rectangle contentsBounds = qMenuItem.ContentsBounds;
					if (isBarContainer)
					{
						contentsBounds = new Rectangle(contentsBounds.Left, contentsBounds.Top, contentsBounds.Width - qMenuItem.HasChildItemsHotBounds.Width, contentsBounds.Height);
						qMenuItem.g(QMath.SetY(qMenuItem.HasChildItemsBounds, QMath.GetStartForCenter(0, contentsBounds.Height, qMenuItem.HasChildItemsBounds.Height)));
					}
					if (alignment == StringAlignment.Near)
					{
						// Example: with a usable width of 100, a title 60 wide moves to X 40.
						qMenuItem.l(QMath.SetX(qMenuItem.IconBounds, contentsBounds.Width - qMenuItem.IconBounds.Width));
						qMenuItem.k(QMath.SetX(qMenuItem.TextBounds, contentsBounds.Width - qMenuItem.TextBounds.Width));
						qMenuItem.f(QMath.SetX(qMenuItem.ControlBounds, contentsBounds.Width - qMenuItem.ControlBounds.Width));
						qMenuItem.i(QMath.SetX(qMenuItem.ShortcutBounds, contentsBounds.Width - qMenuItem.ShortcutBounds.Width));
						qMenuItem.h(QMath.SetX(qMenuItem.SeparatorBounds, contentsBounds.Width - qMenuItem.SeparatorBounds.Width));
						if (isBarContainer)
						{
							return;
						}
						qMenuItem.g(QMath.SetX(qMenuItem.HasChildItemsBounds, contentsBounds.Width - qMenuItem.HasChildItemsBounds.Width));
						return;
					}
					else
					{
						if (alignment == StringAlignment.Far)
						{
							qMenuItem.l(QMath.SetX(qMenuItem.IconBounds, 0));
							qMenuItem.k(QMath.SetX(qMenuItem.TextBounds, 0));
							qMenuItem.f(QMath.SetX(qMenuItem.ControlBounds, 0));
							qMenuItem.i(QMath.SetX(qMenuItem.ShortcutBounds, 0));
							qMenuItem.h(QMath.SetX(qMenuItem.SeparatorBounds, 0));
							if (!isBarContainer)
							{
								qMenuItem.g(QMath.SetX(qMenuItem.HasChildItemsBounds, 0));
								return;
							}
							return;
						}
						else if (alignment == StringAlignment.Center)
						{
							qMenuItem.l(QMath.SetX(qMenuItem.IconBounds, QMath.GetStartForCenter(0, contentsBounds.Width, qMenuItem.IconBounds.Width)));
							qMenuItem.k(QMath.SetX(qMenuItem.TextBounds, QMath.GetStartForCenter(0, contentsBounds.Width, qMenuItem.TextBounds.Width)));
							qMenuItem.f(QMath.SetX(qMenuItem.ControlBounds, QMath.GetStartForCenter(0, contentsBounds.Width, qMenuItem.ControlBounds.Width)));
							qMenuItem.i(QMath.SetX(qMenuItem.ShortcutBounds, QMath.GetStartForCenter(0, contentsBounds.Width, qMenuItem.ShortcutBounds.Width)));
							qMenuItem.h(QMath.SetX(qMenuItem.SeparatorBounds, QMath.GetStartForCenter(0, contentsBounds.Width, qMenuItem.SeparatorBounds.Width)));
							if (!isBarContainer)
							{
								qMenuItem.g(QMath.SetX(qMenuItem.HasChildItemsBounds, QMath.GetStartForCenter(0, contentsBounds.Width, qMenuItem.HasChildItemsBounds.Width)));
							}
						}
					}
				}
			}
		}
	}

}
