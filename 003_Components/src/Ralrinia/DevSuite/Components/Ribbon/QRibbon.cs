using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components.Ribbon
{
	/// <summary>
	/// A ribbon: a row of tabs, one per page in ButtonOrder, over the active page, on a painted
	/// background. Its other child controls keep their place.
	/// </summary>
	public class QRibbon : QTabControl
	{
		private QRibbonAppearance m_oAppearance;
		private QTabPageCloseBehavior m_eTabPageCloseBehavior;

		/// <summary>
		/// Raised when an item anywhere on the ribbon is activated.
		/// </summary>
		public event QCompositeEventHandler ItemActivated;

		public QRibbon()
		{
			m_oAppearance = new QRibbonAppearance(this);
		}

		public QRibbonAppearance Appearance
		{
			get { return m_oAppearance; }
		}

		/// <summary>
		/// What happens to a page whose tab is closed.
		/// </summary>
		public QTabPageCloseBehavior TabPageCloseBehavior
		{
			get { return m_eTabPageCloseBehavior; }
			set { m_eTabPageCloseBehavior = value; }
		}

		internal void OnItemActivated(QCompositeEventArgs e)
		{
			if (ItemActivated != null)
			{
				ItemActivated(this, e);
			}
		}

		/// <summary>
		/// Where the pages go: below the tabs, inside the ribbon's border.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get { return new Rectangle(2, 31, Math.Max(0, Width - 6), Math.Max(0, Height - 35)); }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (Width <= 0 || Height <= 0)
			{
				return;
			}
			PaintBackground(e.Graphics);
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
