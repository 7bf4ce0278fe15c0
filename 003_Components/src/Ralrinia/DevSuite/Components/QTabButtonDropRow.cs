/*
 * Describes drop positions for a dragged tab button, and provides a typed list of them. Each drop
 * row holds its area, the target button next to which the drop lands (or none), and the side
 * chosen from the pointer position. CheckDropPosition picks that side and reports whether it
 * changed. SetButtonRowVisible then hides the row when the drop would leave the dragged button
 * where it already is. ButtonOrder turns the chosen side into an order value for the drop
 * position.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	internal class QTabButtonDropRowCollection: CollectionBase
	{
		private QTabStrip ownerTabStrip;
		public QTabButtonDropRowCollection(QTabStrip tabStrip) : base()
		{
			this.ownerTabStrip = tabStrip;
		}
		public QTabButtonDropRow this[int index] 
		{
			get 
			{
				return (QTabButtonDropRow) this.InnerList[index];
			}
		}
		public void Add(QTabButtonDropRow value)
		{
			this.InnerList.Add(value);
		}
	}
	internal class QTabButtonDropRow
	{
		private Rectangle rectangle = Rectangle.Empty;
		private QTabButton tabButton = null;
		private QTabStrip tabStrip = null;
		private QTabButtonDockStyle buttonDockStyle;
		private bool buttonRowVisible = true;
		private bool addingRow = false;
		private bool active = false;
		/// <summary>
		/// Set after the first side is chosen; from then on, a repeat of the same side makes
		/// CheckDropPosition return false.
		/// </summary>
		private bool dockStyleJustChanged = false;
		
		public QTabButtonDropRow(Rectangle rectangle, QTabButton dropedTabButton, QTabStrip tabStrip)
		{
			this.rectangle = rectangle;
			this.tabButton = dropedTabButton;
			this.tabStrip = tabStrip;
		}
		public Rectangle Rectangle
		{
			get
			{
				return this.rectangle;
			}
			set
			{
				this.rectangle = value;
			}
		}
		public QTabButton DropedTabButton
		{
			get
			{
				return this.tabButton;
			}
		}
		public QTabStrip TabStrip
		{
			get
			{
				return this.tabStrip;
			}
		}
		public QTabButtonDockStyle ButtonDockStyle
		{
			get
			{
				return this.buttonDockStyle;
			}
		}
		/// <summary>
		/// Top or Left sides take the target button's own order. Bottom or Right take the order of
		/// the button after it, or one past the target's order when it has no next button, so 4
		/// becomes 5.
		/// </summary>
		public int ButtonOrder
		{
			get
			{
				if (this.tabButton == null)
					return 0;
				if (this.ButtonDockStyle == QTabButtonDockStyle.Top || this.ButtonDockStyle == QTabButtonDockStyle.Left)
					return this.tabButton.ButtonOrder;
				QTabButton nextButton = this.tabButton.TabStrip.GetNextButton(this.tabButton, QTabButtonSelectionTypes.None, null, false);
				if (nextButton != null)
				{
					return nextButton.ButtonOrder;
				}
				return this.tabButton.ButtonOrder + 1;
			}
		}
		public bool IsButtonRowVisible
		{
			get
			{
				return this.buttonRowVisible;
			}
			set
			{
				this.buttonRowVisible = value;
			}
		}
		public bool IsAddingRow
		{
			get
			{
				return this.addingRow;
			}
			set
			{
				this.addingRow = value;
			}
		}
		public bool IsActive
		{
			get
			{
				return this.active;
			}
			set
			{
				this.active = value;
			}
		}
		/// <summary>
		/// With isInRow set, the side is Left or Right by comparing the pointer's X with the target
		/// button's horizontal centre; otherwise it is Top or Bottom by Y. With no target button,
		/// the strip's button alignment decides. Returns false only when the side is unchanged
		/// since an earlier call.
		/// </summary>
		public bool CheckDropPosition(System.Drawing.Point pnt, bool isInRow, QTabButton sender)
		{
			if (isInRow)
			{
				QTabButtonDockStyle dockStyle;
				if (this.tabButton != null)
				{
					// A button at X 100 with width 40 has centre 120; X 121 gives Right, while X
					// 120 gives Left.
					int centerx = this.DropedTabButton.BoundsToControl.X + this.DropedTabButton.BoundsToControl.Width / 2;
					if (pnt.X > centerx)
					{
						dockStyle = QTabButtonDockStyle.Right;
					}
					else
					{
						dockStyle = QTabButtonDockStyle.Left;
					}			
				}
				else
				{
					dockStyle = this.TabStrip.Configuration.ButtonConfiguration.Alignment == QTabButtonAlignment.Left ? QTabButtonDockStyle.Left : QTabButtonDockStyle.Right;
				}		
				if (this.buttonDockStyle == dockStyle && this.dockStyleJustChanged)
					return false;
				this.dockStyleJustChanged = true;
				this.buttonDockStyle = dockStyle;
				this.SetButtonRowVisible(sender);
				return true;
			}
			else
			{
				QTabButtonDockStyle dockStyle;
				if (this.tabButton != null)
				{
					int centery = this.DropedTabButton.BoundsToControl.Y + this.DropedTabButton.BoundsToControl.Height / 2;
					// A point exactly on the centre line counts as Top.
					if (pnt.Y <= centery)
					{
						dockStyle = QTabButtonDockStyle.Top;
					}
					else
					{
						dockStyle = QTabButtonDockStyle.Bottom;
					}
				}
				else
				{
					dockStyle = this.TabStrip.Configuration.ButtonConfiguration.Alignment == QTabButtonAlignment.Left ? QTabButtonDockStyle.Top : QTabButtonDockStyle.Bottom;
				}
				if (this.buttonDockStyle == dockStyle && this.dockStyleJustChanged)
					return false;
				this.dockStyleJustChanged = true;
				this.buttonDockStyle = dockStyle;
				this.SetButtonRowVisible(sender);
				return true;
			}
		}
		/// <summary>
		/// Hides the row when the dragged button is the target itself, sits just before it with a
		/// Top or Left side, or sits just after it with a Bottom or Right side, since each of those
		/// drops lands where the dragged button already is; otherwise the row is visible.
		/// </summary>
		public void SetButtonRowVisible(QTabButton senderButton)
		{
			if (this.tabButton != null) 
			{
				QTabButton nextButton = senderButton.TabStrip.GetNextButton(senderButton, QTabButtonSelectionTypes.None, null, false);
				QTabButton previousButton = senderButton.TabStrip.GetPreviousButton(senderButton, QTabButtonSelectionTypes.None, null, false);

				bool dockIsRightBottom = (this.buttonDockStyle == QTabButtonDockStyle.Bottom || this.buttonDockStyle == QTabButtonDockStyle.Right);

				if (senderButton == this.DropedTabButton)
				{
					this.buttonRowVisible = false;
					return;
				}
				else if (!dockIsRightBottom && this.DropedTabButton == nextButton)
				{
					this.IsButtonRowVisible = false;
					return;
				}
				else if (dockIsRightBottom && this.DropedTabButton == previousButton)
				{
					this.IsButtonRowVisible = false;
					return;
				}
				this.buttonRowVisible = true;
			}
			else
			{
				this.buttonRowVisible = true;
			}

		}
	}

}
