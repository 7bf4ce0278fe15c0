using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// Uses the same child-items image rule as Qdsbt without changes.
	/// </summary>
	internal class Qdsat : Qdsbt
	{
		public Qdsat()
		{
		}
	}
}
