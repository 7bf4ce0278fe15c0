using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// An image item of a composite control; without an image it shows nothing and takes no room.
	/// </summary>
	public class QCompositeImage : Control
	{
		public QCompositeImage()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
		}
	}
}
