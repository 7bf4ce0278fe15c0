using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// An image item of a composite control; without an image it takes no room.
	/// </summary>
	public class QCompositeImage : Control
	{
	}
}
