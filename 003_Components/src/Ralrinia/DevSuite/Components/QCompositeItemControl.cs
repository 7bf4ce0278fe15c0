using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// A control that hosts composite items.
	/// </summary>
	public class QCompositeItemControl : Control
	{
	}
}
