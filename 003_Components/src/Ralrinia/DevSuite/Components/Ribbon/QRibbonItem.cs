using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components.Ribbon
{
	/// <summary>
	/// A command of a ribbon panel: its icon above its title. A click raises ItemActivated, here and
	/// on the ribbon or caption that holds the item.
	/// </summary>
	public class QRibbonItem : Control
	{
		private Icon m_oIcon;
		private string m_sTitle = "";
		private bool m_bShown = true;

		public event QCompositeEventHandler ItemActivated;

		public QRibbonItem()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
			BackColor = Color.Transparent;
			UpdateWidth();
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

		public string Title
		{
			get { return m_sTitle; }
			set
			{
				m_sTitle = value == null ? "" : value;
				UpdateWidth();
				Invalidate();
			}
		}

		/// <summary>
		/// Whether Visible was last set to true, whatever the parents show.
		/// </summary>
		internal bool Shown
		{
			get { return m_bShown; }
		}

		private void UpdateWidth()
		{
			Width = Math.Max(40, TextRenderer.MeasureText(m_sTitle, Font).Width + 10);
		}

		protected override void SetVisibleCore(bool value)
		{
			m_bShown = value;
			base.SetVisibleCore(value);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			QCompositeEventArgs args = new QCompositeEventArgs(this);
			if (ItemActivated != null)
			{
				ItemActivated(this, args);
			}
			for (Control parent = Parent; parent != null; parent = parent.Parent)
			{
				if (parent is QRibbon)
				{
					((QRibbon)parent).OnItemActivated(args);
				}
				else if (parent is QRibbonCaption)
				{
					((QRibbonCaption)parent).OnItemActivated(args);
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_oIcon != null)
			{
				e.Graphics.DrawIcon(m_oIcon, new Rectangle((Width - 32) / 2, 3, 32, 32));
			}
			Rectangle titleBounds = new Rectangle(0, 38, Width, Height - 38);
			TextRenderer.DrawText(e.Graphics, m_sTitle, Font, titleBounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.Top);
		}
	}
}
