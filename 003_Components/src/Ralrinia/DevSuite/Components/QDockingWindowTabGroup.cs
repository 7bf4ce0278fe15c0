/*
 * Groups several docking windows as tab items that share one selection. The constructor marks the
 * requested window selected, or the first item when it is absent or null. Selecting any item
 * clears the others through Clear. Measure sizes the tab strip text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	internal class QDockingWindowTabGroup : IQDockingWindowItem
	{
		private Qdsce _qdockingWindowItems;
		
		public QDockingWindowTabGroup(QDockingWindow[] dockingWindows, QDockingWindow selectedDockingWindow)
		{
			bool selectionFound = false;
			_qdockingWindowItems = new Qdsce();

			for (int x = 0; x < dockingWindows.Length; x++)
			{
				QDockingWindowTabItem provider = new QDockingWindowTabItem(dockingWindows[x], this);
				_qdockingWindowItems.Add (provider);
				// Setting Selected calls Clear first, so if the window appears twice only its last
				// item stays selected.
				if (selectedDockingWindow != null && dockingWindows[x] == selectedDockingWindow)
				{
					provider.Selected = true;
					selectionFound = true;
				}
			}
			
			// An empty group keeps no selection.
			if (this.Count > 0 && !selectionFound)
			{
				this[0].Selected = true;
			}
		}
		
		public SizeF Measure(Graphics g, Font font, StringFormat format)
		{
			// Width and height maxima are taken separately; captions of 50x14 and 70x13 give
			// 70x14.
			float maxWidth = 0;
			float maxHeight = 0;
			for (int i = 0; i < Count; i++)
			{
				if (this._qdockingWindowItems[i] is QDockingWindowTabItem)
				{
					QDockingWindowTabItem provider = this[i];
					SizeF size = g.MeasureString (provider.DockingWindow.Text, font, PointF.Empty, format);
					if (size.Width > maxWidth)
					{
						maxWidth = size.Width;
					}
					if (size.Height > maxHeight)
					{
						maxHeight = size.Height;
					}
				}
			}
			return new SizeF (maxWidth, maxHeight);
		}
		
		public Qdsce Items
		{
			get { return _qdockingWindowItems; }
		}
		
		public QDockingWindowTabItem this[int index]
		{
			get { return (QDockingWindowTabItem)Items[index]; }
		}
		
		public bool IsVisible
		{
			get { return true; }
		}
		
		bool IQDockingWindowItem.IsVisible
		{
			get { return this.IsVisible; }
		}
		
		int IQDockingWindowItem.Count
		{
			get { return this.Count; }
		}
		
		public int Count
		{
			get { return this.Items.Count; }
		}
		
		/// <summary>
		/// Deselects all; QDockingWindowTabItem calls this before selecting itself to keep one selection.
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < this.Count; i++)
			{
				this[i].Selected = false;
			}
		}		
	}
}
