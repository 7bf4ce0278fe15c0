using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// A status bar that shows its Text, TextVerticalMargin pixels from its top and bottom; docked
	/// Bottom by default.
	/// </summary>
	public class QStatusBar : Control
	{
		private int m_iTextVerticalMargin = 2;

		public QStatusBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			Dock = DockStyle.Bottom;
		}

		public int TextVerticalMargin
		{
			get { return m_iTextVerticalMargin; }
			set
			{
				m_iTextVerticalMargin = value;
				Invalidate();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, Color.FromArgb(236, 240, 246), Color.FromArgb(204, 214, 228), LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}
			Rectangle textBounds = new Rectangle(4, m_iTextVerticalMargin, Width - 8, Height - 2 * m_iTextVerticalMargin);
			TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}
}
