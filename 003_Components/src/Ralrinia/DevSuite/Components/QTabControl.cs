using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// A row of tab buttons, one per QTabPage in ButtonOrder, above the page that is active.
	/// </summary>
	public class QTabControl : Control, ISupportInitialize
	{
		private const int ButtonRowHeight = 30;
		private QTabPage m_oActiveTabPage;
		private Guid m_oPersistGuid = Guid.NewGuid();
		private bool m_bInitializing;

		public QTabControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public Guid PersistGuid
		{
			get { return m_oPersistGuid; }
			set { m_oPersistGuid = value; }
		}

		/// <summary>
		/// The page shown below the buttons; setting another page shows it and raises its
		/// Activated. It may be set before the page is added.
		/// </summary>
		public QTabPage ActiveTabPage
		{
			get { return m_oActiveTabPage; }
			set
			{
				if (m_oActiveTabPage == value)
				{
					return;
				}
				m_oActiveTabPage = value;
				ShowActiveTabPage();
				if (value != null)
				{
					value.OnActivated(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The pages in button order.
		/// </summary>
		private List<QTabPage> TabPages
		{
			get
			{
				List<QTabPage> pages = new List<QTabPage>();
				foreach (Control control in Controls)
				{
					if (control is QTabPage)
					{
						pages.Add((QTabPage)control);
					}
				}
				pages.Sort(delegate(QTabPage a, QTabPage b) { return a.ButtonOrder.CompareTo(b.ButtonOrder); });
				return pages;
			}
		}

		/// <summary>
		/// Where the pages go: below the buttons.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get { return new Rectangle(0, ButtonRowHeight, Math.Max(0, Width - 2), Math.Max(0, Height - ButtonRowHeight - 2)); }
		}

		public void BeginInit()
		{
			m_bInitializing = true;
		}

		public void EndInit()
		{
			m_bInitializing = false;
			ShowActiveTabPage();
		}

		private void ShowActiveTabPage()
		{
			if (m_bInitializing)
			{
				return;
			}
			foreach (QTabPage page in TabPages)
			{
				page.Visible = page == m_oActiveTabPage;
			}
			PerformLayout();
			Invalidate();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is QTabPage)
			{
				ShowActiveTabPage();
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			foreach (QTabPage page in TabPages)
			{
				page.Bounds = DisplayRectangle;
			}
			base.OnLayout(levent);
		}

		/// <summary>
		/// The bounds of the page's button.
		/// </summary>
		internal Rectangle GetTabBounds(QTabPage page)
		{
			int x = 6;
			foreach (QTabPage tabPage in TabPages)
			{
				int width = TextRenderer.MeasureText(tabPage.Text, Font).Width + 20;
				if (tabPage == page)
				{
					return new Rectangle(x, 7, width, ButtonRowHeight - 7);
				}
				x += width + 2;
			}
			return Rectangle.Empty;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			foreach (QTabPage page in TabPages)
			{
				Rectangle tab = GetTabBounds(page);
				if (page == m_oActiveTabPage)
				{
					e.Graphics.FillRectangle(Brushes.White, tab.X, tab.Y, tab.Width, tab.Height + 1);
					using (Pen pen = new Pen(Color.FromArgb(150, 164, 186)))
					{
						e.Graphics.DrawLines(pen, new Point[] { new Point(tab.Left, tab.Bottom), tab.Location, new Point(tab.Right, tab.Top), new Point(tab.Right, tab.Bottom) });
					}
				}
				TextRenderer.DrawText(e.Graphics, page.Text, Font, tab, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			foreach (QTabPage page in TabPages)
			{
				if (GetTabBounds(page).Contains(e.Location))
				{
					ActiveTabPage = page;
					return;
				}
			}
		}
	}

	/// <summary>
	/// A page of a QTabControl: it holds ordinary controls, and its Text is its button's.
	/// </summary>
	public class QTabPage : Panel
	{
		private int m_iButtonOrder;
		private Guid m_oPersistGuid = Guid.NewGuid();

		/// <summary>
		/// Raised when the page becomes its tab control's active page.
		/// </summary>
		public event EventHandler Activated;

		public int ButtonOrder
		{
			get { return m_iButtonOrder; }
			set { m_iButtonOrder = value; }
		}

		public Guid PersistGuid
		{
			get { return m_oPersistGuid; }
			set { m_oPersistGuid = value; }
		}

		protected internal virtual void OnActivated(EventArgs e)
		{
			if (Activated != null)
			{
				Activated(this, e);
			}
		}
	}
}
