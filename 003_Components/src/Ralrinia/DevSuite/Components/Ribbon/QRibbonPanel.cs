using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components.Ribbon
{
	/// <summary>
	/// A group of a ribbon page: its items left to right, its title beneath them.
	/// </summary>
	public class QRibbonPanel : Control
	{
		private const int TitleHeight = 16;

		private Icon m_oIcon;
		private string m_sTitle = "";

		public QRibbonPanel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
			BackColor = Color.Transparent;
		}

		/// <summary>
		/// The icon that stands for the panel.
		/// </summary>
		public Icon Icon
		{
			get { return m_oIcon; }
			set { m_oIcon = value; }
		}

		public Control.ControlCollection Items
		{
			get { return Controls; }
		}

		public string Title
		{
			get { return m_sTitle; }
			set
			{
				m_sTitle = value == null ? "" : value;
				PerformLayout();
				Invalidate();
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			int x = 3;
			foreach (Control item in Controls)
			{
				if (item is QRibbonItem && !((QRibbonItem)item).Shown)
				{
					continue;
				}
				item.SetBounds(x, 1, item.Width, Height - TitleHeight - 1);
				x += item.Width + 2;
			}
			Width = Math.Max(x + 1, TextRenderer.MeasureText(m_sTitle, Font).Width + 12);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle titleBounds = new Rectangle(1, Height - TitleHeight, Width - 3, TitleHeight - 1);
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(218, 226, 238)))
			{
				e.Graphics.FillRectangle(brush, titleBounds);
			}
			TextRenderer.DrawText(e.Graphics, m_sTitle, Font, titleBounds, SystemColors.ControlDarkDark, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			using (Pen pen = new Pen(Color.FromArgb(170, 184, 204)))
			{
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 2, Height - 1);
			}
		}
	}
}
