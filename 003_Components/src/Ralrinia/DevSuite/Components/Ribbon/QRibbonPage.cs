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
	public class QRibbonPage : Control, ISupportInitialize
	{
		private int m_iButtonOrder;
		private Guid m_oPersistGuid;
		private bool m_bWrapTabAround;

		/// <summary>
		/// Raised when the page becomes the ribbon's active page.
		/// </summary>
		public event EventHandler Activated;

		public QRibbonPage()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// The place of the page's tab in the ribbon's row of tabs.
		/// </summary>
		public int ButtonOrder
		{
			get { return m_iButtonOrder; }
			set
			{
				m_iButtonOrder = value;
				if (Parent != null)
				{
					Parent.Invalidate();
				}
			}
		}

		public Control.ControlCollection Items
		{
			get { return Controls; }
		}

		/// <summary>
		/// Identifies the page when its layout is persisted.
		/// </summary>
		public Guid PersistGuid
		{
			get { return m_oPersistGuid; }
			set { m_oPersistGuid = value; }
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

		internal void RaiseActivated()
		{
			if (Activated != null)
			{
				Activated(this, EventArgs.Empty);
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (Parent != null)
			{
				Parent.Invalidate();
			}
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
