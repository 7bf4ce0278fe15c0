using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components.Ribbon
{
	/// <summary>
	/// A ribbon: a row of tabs, one per page in ButtonOrder, over the active page. Its other child
	/// controls keep their place.
	/// </summary>
	public class QRibbon : Control, ISupportInitialize
	{
		private const int TabsHeight = 31;

		private QRibbonPage m_oActiveTabPage;
		private QRibbonAppearance m_oAppearance;
		private Guid m_oPersistGuid;
		private QTabPageCloseBehavior m_eTabPageCloseBehavior;

		/// <summary>
		/// Raised when an item anywhere on the ribbon is activated.
		/// </summary>
		public event QCompositeEventHandler ItemActivated;

		public QRibbon()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			m_oAppearance = new QRibbonAppearance(this);
		}

		/// <summary>
		/// The page shown; setting another page shows it and raises its Activated.
		/// </summary>
		public QRibbonPage ActiveTabPage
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
					value.RaiseActivated();
				}
			}
		}

		public QRibbonAppearance Appearance
		{
			get { return m_oAppearance; }
		}

		/// <summary>
		/// Identifies the ribbon when its layout is persisted.
		/// </summary>
		public Guid PersistGuid
		{
			get { return m_oPersistGuid; }
			set { m_oPersistGuid = value; }
		}

		/// <summary>
		/// What happens to a page whose tab is closed.
		/// </summary>
		public QTabPageCloseBehavior TabPageCloseBehavior
		{
			get { return m_eTabPageCloseBehavior; }
			set { m_eTabPageCloseBehavior = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			ShowActiveTabPage();
		}

		internal void OnItemActivated(QCompositeEventArgs e)
		{
			if (ItemActivated != null)
			{
				ItemActivated(this, e);
			}
		}

		/// <summary>
		/// The bounds of the page's tab.
		/// </summary>
		internal Rectangle GetTabBounds(QRibbonPage page)
		{
			int x = 6;
			foreach (QRibbonPage tabPage in GetPages())
			{
				int width = TextRenderer.MeasureText(tabPage.Text, Font).Width + 20;
				if (tabPage == page)
				{
					return new Rectangle(x, 7, width, TabsHeight - 7);
				}
				x += width + 2;
			}
			return Rectangle.Empty;
		}

		private List<QRibbonPage> GetPages()
		{
			List<QRibbonPage> pages = new List<QRibbonPage>();
			foreach (Control control in Controls)
			{
				if (control is QRibbonPage)
				{
					pages.Add((QRibbonPage)control);
				}
			}
			pages.Sort(delegate(QRibbonPage a, QRibbonPage b) { return a.ButtonOrder.CompareTo(b.ButtonOrder); });
			return pages;
		}

		private void ShowActiveTabPage()
		{
			foreach (QRibbonPage page in GetPages())
			{
				page.Visible = page == m_oActiveTabPage;
			}
			Invalidate();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is QRibbonPage)
			{
				ShowActiveTabPage();
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			foreach (QRibbonPage page in GetPages())
			{
				page.SetBounds(2, TabsHeight, Width - 6, Height - TabsHeight - 4);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			foreach (QRibbonPage page in GetPages())
			{
				if (GetTabBounds(page).Contains(e.Location))
				{
					ActiveTabPage = page;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Width <= 0 || Height <= 0)
			{
				return;
			}
			PaintBackground(e.Graphics);
			foreach (QRibbonPage page in GetPages())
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

		private void PaintBackground(Graphics graphics)
		{
			if (m_oAppearance.BackgroundStyle == QColorStyle.Solid)
			{
				using (SolidBrush brush = new SolidBrush(BackColor))
				{
					graphics.FillRectangle(brush, ClientRectangle);
				}
				return;
			}
			using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, Color.White, BackColor, LinearGradientMode.Vertical))
			{
				if (m_oAppearance.BackgroundStyle == QColorStyle.Metallic)
				{
					ColorBlend blend = new ColorBlend();
					blend.Colors = new Color[] { Color.FromArgb(250, 251, 252), Color.FromArgb(218, 222, 229), Color.FromArgb(192, 198, 208), Color.FromArgb(214, 219, 226), Color.FromArgb(236, 238, 242) };
					blend.Positions = new float[] { 0f, 0.2f, 0.24f, 0.6f, 1f };
					brush.InterpolationColors = blend;
				}
				graphics.FillRectangle(brush, ClientRectangle);
			}
		}
	}
}
