using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// A panel with a caption that shows its Icon and Text, with ToolTipText as the caption's
	/// tooltip and a close button (which hides the window) only when CanClose. Its background is
	/// ColorScheme.DockingWindowBackground1 of the scheme in force; its child controls lay out
	/// below the caption.
	/// </summary>
	public class QDockingWindow : Panel
	{
		private const int CaptionHeight = 20;

		private QColorScheme m_oColorScheme = new QColorScheme();
		private Icon m_oIcon;
		private bool m_bCanClose = true;
		private int m_iSlidingTime;
		private string m_sToolTipText;
		private ToolTip m_oToolTip = new ToolTip();

		public QDockingWindow()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			Padding = new Padding(0, CaptionHeight, 0, 0);
			BackColor = m_oColorScheme.DockingWindowBackground1.Current;
			m_oColorScheme.ColorsChanged += new EventHandler(ColorScheme_ColorsChanged);
			m_oToolTip.ShowAlways = true;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public QColorScheme ColorScheme
		{
			get { return m_oColorScheme; }
		}

		public Icon Icon
		{
			get { return m_oIcon; }
			set
			{
				m_oIcon = value;
				Invalidate();
			}
		}

		[DefaultValue(true)]
		public bool CanClose
		{
			get { return m_bCanClose; }
			set
			{
				m_bCanClose = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The time in milliseconds that the window takes to slide in or out.
		/// </summary>
		public int SlidingTime
		{
			get { return m_iSlidingTime; }
			set { m_iSlidingTime = value; }
		}

		public string ToolTipText
		{
			get { return m_sToolTipText; }
			set
			{
				m_sToolTipText = value;
				m_oToolTip.SetToolTip(this, value);
			}
		}

		[Browsable(true)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		private Rectangle CloseButtonBounds
		{
			get { return new Rectangle(Width - CaptionHeight, 2, CaptionHeight - 4, CaptionHeight - 4); }
		}

		private void ColorScheme_ColorsChanged(object sender, EventArgs e)
		{
			BackColor = m_oColorScheme.DockingWindowBackground1.Current;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, caption);
			int x = 2;
			if (m_oIcon != null)
			{
				e.Graphics.DrawIcon(m_oIcon, new Rectangle(x, (CaptionHeight - 16) / 2, 16, 16));
				x += 18;
			}
			Rectangle textBounds = new Rectangle(x, 0, Width - x - (m_bCanClose ? CaptionHeight : 0), CaptionHeight);
			TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, SystemColors.ActiveCaptionText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			if (m_bCanClose)
			{
				ControlPaint.DrawCaptionButton(e.Graphics, CloseButtonBounds, CaptionButton.Close, ButtonState.Flat);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (m_bCanClose && e.Button == MouseButtons.Left && CloseButtonBounds.Contains(e.Location))
			{
				Hide();
			}
		}
	}
}
