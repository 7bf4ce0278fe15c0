using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components.Ribbon
{
	/// <summary>
	/// A vertical line between items.
	/// </summary>
	public class QRibbonSeparator : Control
	{
		public QRibbonSeparator()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
			Size = new Size(6, 18);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int x = Width / 2;
			e.Graphics.DrawLine(SystemPens.ControlDark, x, 1, x, Height - 2);
			e.Graphics.DrawLine(SystemPens.ControlLightLight, x + 1, 1, x + 1, Height - 2);
		}
	}
}
