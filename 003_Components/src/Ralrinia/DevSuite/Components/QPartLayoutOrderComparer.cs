/*
 * Orders part objects for layout: by ascending LayoutOrder, with ties broken by
 * CalculatedProperties.PartIndex, and with nulls and non-parts placed last.
 */
using System.Collections;

namespace Ralrinia.DevSuite.Components
{
	internal class QPartLayoutOrderComparer : IComparer
	{
		private QPartCollection parts;
		private IQPart currentPart;

		public QPartLayoutOrderComparer(QPartCollection parts, IQPart currentPart)
		{
			this.parts = parts;
			this.currentPart = currentPart;
		}

		public int Compare(object o1, object o2)
		{
			IQPart p1 = o1 as IQPart;
			IQPart p2 = o2 as IQPart;
			if (p1 == p2)
			{
				return 0;
			}
			else
			{
				// Anything that isn't an IQPart becomes null here and sorts after real parts; two
				// such values already compared equal above.
				if (p1 == null)
				{
					return 1;
				}
				if (p2 == null)
				{
					return -1;
				}
				{
					if (p1.LayoutOrder != p2.LayoutOrder)
					{
						return p1.LayoutOrder - p2.LayoutOrder;
					}
					else
					{
						return p1.CalculatedProperties.PartIndex - p2.CalculatedProperties.PartIndex;
					}
				}
			}
		}
	}
}
