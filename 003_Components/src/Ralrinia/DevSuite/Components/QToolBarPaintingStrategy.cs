/*
 * Answers a yes/no question for a command from a tool item's child-items image visibility: Never
 * gives false and Always gives true.
 */
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	internal class QToolBarPaintingStrategy : Qdsf
	{
		public QToolBarPaintingStrategy()
		{
		}

		public override bool a(QCommand command, QCommandConfiguration configuration, Control control)
		{
			QToolItem toolItem = command as QToolItem;
			if (toolItem != null)
			{
				if (toolItem.HasChildItemsImageVisibility == QHasChildItemsImageVisibility.Never)
				{
					return false;
				}
				if (toolItem.HasChildItemsImageVisibility == QHasChildItemsImageVisibility.Always)
				{
					return true;
				}
			}
			// Commands that are not QToolItem, and any other visibility value, fall through to the
			// base decision.
			return base.a(command, configuration, control);
		}
	}
}
