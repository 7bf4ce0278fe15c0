/*
 * Orders an input box's list items by their display text, putting nulls first and comparing the
 * text with the application's current culture.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	internal class QInputBoxItemComparer : IComparer
	{
		private QInputBox inputBox;

		public QInputBoxItemComparer(QInputBox inputBox)
		{
			this.inputBox = inputBox;
		}

		public int Compare(object x, object y)
		{
			if (x == null)
			{
				if (y == null)
				{
					return 0;
				}
				return -1;
			}
			if (y == null)
			{
				return 1;
			}
			string xText = this.inputBox.GetItemText(x);
			string yText = this.inputBox.GetItemText(y);
			// StringSort ranks hyphens and apostrophes as ordinary symbols, placing them before
			// letters and digits.
			return Application.CurrentCulture.CompareInfo.Compare(xText, yText, CompareOptions.StringSort);
		}
	}
}
