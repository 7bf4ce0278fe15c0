using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components.Ribbon
{
	/// <summary>
	/// The title bar of a borderless form, docked Top: the form's icon, the caption's items and Text,
	/// and the minimize, maximize and close buttons that the form allows. Dragging it moves the form;
	/// a double-click maximizes or restores it.
	/// </summary>
	public class QRibbonCaption : Control, ISupportInitialize
	{
		private const int ButtonWidth = 40;

		/// <summary>
		/// The window buttons, right to left.
		/// </summary>
		internal enum CaptionButton
		{
			Close,
			Maximize,
			Minimize
		}

		private int m_iItemsRight = 26;
		private bool m_bDragging;
		private Point m_oDragStart;

		/// <summary>
		/// Raised when an item of the caption is activated.
		/// </summary>
		public event QCompositeEventHandler ItemActivated;

		public QRibbonCaption()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			Dock = DockStyle.Top;
		}

		public Control.ControlCollection Items
		{
			get { return Controls; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		internal void OnItemActivated(QCompositeEventArgs e)
		{
			if (ItemActivated != null)
			{
				ItemActivated(this, e);
			}
		}

		/// <summary>
		/// The bounds of the button, or an empty rectangle when the form does not allow it.
		/// </summary>
		internal Rectangle GetButtonBounds(CaptionButton button)
		{
			Form form = FindForm();
			if (form == null || !form.ControlBox)
			{
				return Rectangle.Empty;
			}
			int x = Width;
			foreach (CaptionButton shown in new CaptionButton[] { CaptionButton.Close, CaptionButton.Maximize, CaptionButton.Minimize })
			{
				if ((shown == CaptionButton.Maximize && !form.MaximizeBox) || (shown == CaptionButton.Minimize && !form.MinimizeBox))
				{
					continue;
				}
				x -= ButtonWidth;
				if (shown == button)
				{
					return new Rectangle(x, 0, ButtonWidth, Height);
				}
			}
			return Rectangle.Empty;
		}

		private bool IsOnButton(Point point)
		{
			foreach (CaptionButton button in Enum.GetValues(typeof(CaptionButton)))
			{
				if (GetButtonBounds(button).Contains(point))
				{
					return true;
				}
			}
			return false;
		}

		private void ToggleMaximized(Form form)
		{
			form.WindowState = form.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			int x = 26;
			foreach (Control item in Controls)
			{
				item.SetBounds(x, (Height - item.Height) / 2, item.Width, item.Height);
				x += item.Width + 2;
			}
			m_iItemsRight = x;
			Invalidate();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Form form = FindForm();
			if (e.Button == MouseButtons.Left && form != null && form.WindowState == FormWindowState.Normal && !IsOnButton(e.Location))
			{
				m_bDragging = true;
				m_oDragStart = e.Location;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_bDragging)
			{
				Form form = FindForm();
				form.Location = new Point(form.Left + e.X - m_oDragStart.X, form.Top + e.Y - m_oDragStart.Y);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_bDragging = false;
			Form form = FindForm();
			if (e.Button != MouseButtons.Left || form == null)
			{
				return;
			}
			if (GetButtonBounds(CaptionButton.Close).Contains(e.Location))
			{
				form.Close();
			}
			else if (GetButtonBounds(CaptionButton.Maximize).Contains(e.Location))
			{
				ToggleMaximized(form);
			}
			else if (GetButtonBounds(CaptionButton.Minimize).Contains(e.Location))
			{
				form.WindowState = FormWindowState.Minimized;
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			Form form = FindForm();
			if (e.Button == MouseButtons.Left && form != null && form.MaximizeBox && !IsOnButton(e.Location))
			{
				ToggleMaximized(form);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Width <= 0 || Height <= 0)
			{
				return;
			}
			Graphics graphics = e.Graphics;
			using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, Color.FromArgb(228, 234, 244), Color.FromArgb(190, 204, 224), LinearGradientMode.Vertical))
			{
				graphics.FillRectangle(brush, ClientRectangle);
			}
			Form form = FindForm();
			if (form != null && form.Icon != null)
			{
				graphics.DrawIcon(form.Icon, new Rectangle(6, (Height - 16) / 2, 16, 16));
			}
			Rectangle buttons = GetButtonBounds(CaptionButton.Minimize);
			if (buttons.IsEmpty)
			{
				buttons = GetButtonBounds(CaptionButton.Maximize);
			}
			if (buttons.IsEmpty)
			{
				buttons = GetButtonBounds(CaptionButton.Close);
			}
			int textRight = buttons.IsEmpty ? Width : buttons.Left;
			Rectangle textBounds = new Rectangle(m_iItemsRight, 0, Math.Max(0, textRight - m_iItemsRight), Height);
			TextRenderer.DrawText(graphics, Text, Font, textBounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			PaintButtons(graphics, form);
		}

		private void PaintButtons(Graphics graphics, Form form)
		{
			Rectangle close = GetButtonBounds(CaptionButton.Close);
			Rectangle maximize = GetButtonBounds(CaptionButton.Maximize);
			Rectangle minimize = GetButtonBounds(CaptionButton.Minimize);
			using (Pen pen = new Pen(ForeColor, 1.5f))
			{
				if (!close.IsEmpty)
				{
					Point c = new Point(close.X + close.Width / 2, close.Y + close.Height / 2);
					graphics.DrawLine(pen, c.X - 5, c.Y - 5, c.X + 5, c.Y + 5);
					graphics.DrawLine(pen, c.X - 5, c.Y + 5, c.X + 5, c.Y - 5);
				}
				if (!maximize.IsEmpty)
				{
					Point c = new Point(maximize.X + maximize.Width / 2, maximize.Y + maximize.Height / 2);
					if (form.WindowState == FormWindowState.Maximized)
					{
						graphics.DrawRectangle(pen, c.X - 5, c.Y - 3, 8, 8);
						graphics.DrawLines(pen, new Point[] { new Point(c.X - 3, c.Y - 3), new Point(c.X - 3, c.Y - 5), new Point(c.X + 5, c.Y - 5), new Point(c.X + 5, c.Y + 3), new Point(c.X + 3, c.Y + 3) });
					}
					else
					{
						graphics.DrawRectangle(pen, c.X - 5, c.Y - 5, 10, 10);
					}
				}
				if (!minimize.IsEmpty)
				{
					Point c = new Point(minimize.X + minimize.Width / 2, minimize.Y + minimize.Height / 2);
					graphics.DrawLine(pen, c.X - 5, c.Y + 4, c.X + 5, c.Y + 4);
				}
			}
		}
	}
}
