/*
 * Orders tab buttons: nulls first, then by row index with row-less buttons first, then by
 * alignment, then by ButtonOrder. When alignments differ, a Left-aligned x sorts before y and any
 * other x sorts after. With flipLayout set, rows are ignored and only alignment and ButtonOrder
 * count.
 */
using System.Collections;

namespace Ralrinia.DevSuite.Components
{
	internal class QTabButtonComparer : IComparer
	{
		public QTabButtonComparer()
		{
		}

		public int Compare(object x, object y)
		{
			return this.Compare(x as QTabButton, y as QTabButton, false);
		}

		public int Compare(QTabButton x, QTabButton y, bool flipLayout)
		{
			QTabButton xButton = x;
			QTabButton yButton = y;

			if (xButton == null && yButton == null)
			{
				return 0;
			}
			if (xButton == null && yButton != null)
			{
				return -1;
			}
			if (xButton != null && yButton == null)
			{
				return 1;
			}

			if (!flipLayout && xButton.TabButtonRow == null && yButton.TabButtonRow != null)
			{
				return -1;
			}
			else if (!flipLayout && xButton.TabButtonRow != null && yButton.TabButtonRow == null)
			{
				return 1;
			}
			else if (!flipLayout && xButton.TabButtonRow != yButton.TabButtonRow)
			{
				// Subtraction gives a negative, zero or positive result; row 0 against row 2 gives
				// -2.
				return xButton.TabButtonRow.RowIndex - yButton.TabButtonRow.RowIndex;
			}
			else if (xButton.Configuration.Alignment != yButton.Configuration.Alignment)
			{
				if (xButton.Configuration.Alignment == QTabButtonAlignment.Left)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}
			else
			{
				return xButton.ButtonOrder - yButton.ButtonOrder;
			}
		}
	}
}
