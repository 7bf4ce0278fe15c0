/*
 * Returns true only when every bit of behavior is set in first | second and no bit one position
 * above any of those bits is set.
 */
namespace Ralrinia.DevSuite.Components
{
	internal class QCompositeExpandBehaviorHelper
	{
		public static bool IsExpandBehaviorSet(QCompositeExpandBehavior behavior, QCompositeExpandBehavior first, QCompositeExpandBehavior second)
		{
			QCompositeExpandBehavior combined = first | second;
			return (behavior & combined) == behavior && (((int)behavior << 1) & (int)combined) == 0;
		}
	}
}
