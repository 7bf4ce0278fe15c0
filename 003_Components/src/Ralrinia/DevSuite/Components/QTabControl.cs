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
		/// The page shown below the buttons. It may be set before the page is added.
		/// </summary>
		public QTabPage ActiveTabPage
		{
			get { return m_oActiveTabPage; }
			set
			{
				m_oActiveTabPage = value;
				ShowActiveTabPage();
			}
		}

		/// <summary>
		/// The pages in button order.
		/// </summary>
		protected List<QTabPage> TabPages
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

		public override Rectangle DisplayRectangle
		{
			get { return new Rectangle(0, ButtonRowHeight, Width, Math.Max(0, Height - ButtonRowHeight)); }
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
			ShowActiveTabPage();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			foreach (QTabPage page in TabPages)
			{
				page.Bounds = DisplayRectangle;
			}
			base.OnLayout(levent);
		}

		private Rectangle GetButtonBounds(Graphics graphics, List<QTabPage> pages, int index)
		{
			int x = 2;
			for (int i = 0; i <= index; i++)
			{
				int width = (int)graphics.MeasureString(pages[i].Text, Font).Width + 16;
				if (i == index)
				{
					return new Rectangle(x, 4, width, ButtonRowHeight - 4);
				}
				x += width + 2;
			}
			return Rectangle.Empty;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			List<QTabPage> pages = TabPages;
			for (int i = 0; i < pages.Count; i++)
			{
				Rectangle bounds = GetButtonBounds(e.Graphics, pages, i);
				e.Graphics.FillRectangle(pages[i] == m_oActiveTabPage ? SystemBrushes.Window : SystemBrushes.ControlLight, bounds);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height);
				TextRenderer.DrawText(e.Graphics, pages[i].Text, Font, bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			List<QTabPage> pages = TabPages;
			using (Graphics graphics = CreateGraphics())
			{
				for (int i = 0; i < pages.Count; i++)
				{
					if (GetButtonBounds(graphics, pages, i).Contains(e.Location))
					{
						ActiveTabPage = pages[i];
						return;
					}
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
	}
}
