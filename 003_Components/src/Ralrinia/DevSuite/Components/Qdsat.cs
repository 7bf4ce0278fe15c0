using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// Uses the same child-items image rule as QToolBarPaintingStrategy without changes.
	/// </summary>
	internal class Qdsat : QToolBarPaintingStrategy
	{
		public Qdsat()
		{
		}
	}
}
