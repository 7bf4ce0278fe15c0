using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// A push button with a text and an optional image; a click raises Click.
	/// </summary>
	public class QButton : Button
	{
	}
}
