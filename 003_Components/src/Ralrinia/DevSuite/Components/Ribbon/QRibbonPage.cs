using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components.Ribbon
{
	/// <summary>
	/// A page of a ribbon: its panels left to right, shown while its tab is the active one.
	/// </summary>
	public class QRibbonPage : QTabPage, ISupportInitialize
	{
		private bool m_bWrapTabAround;

		public QRibbonPage()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public Control.ControlCollection Items
		{
			get { return Controls; }
		}

		/// <summary>
		/// Set by the designer; the plain page here lays out the same either way.
		/// </summary>
		public bool WrapTabAround
		{
			get { return m_bWrapTabAround; }
			set { m_bWrapTabAround = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			int x = 3;
			foreach (Control item in Controls)
			{
				item.SetBounds(x, 3, item.Width, Height - 6);
				x += item.Width + 2;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Width <= 0 || Height <= 0)
			{
				return;
			}
			using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, Color.FromArgb(250, 251, 253), Color.FromArgb(226, 232, 242), LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}
			using (Pen pen = new Pen(Color.FromArgb(150, 164, 186)))
			{
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
		}
	}
}
