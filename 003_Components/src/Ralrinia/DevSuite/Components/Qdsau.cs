using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// Orders input-box items by their display text using the current application culture.
	/// </summary>
	internal class Qdsau : IComparer
	{
		private QInputBox inputBox;

		public Qdsau(QInputBox inputBox)
		{
			this.inputBox = null;
			this.inputBox = inputBox;
		}

		public int Compare(object object0, object object1)
		{
			// Null sorts before any item, and two nulls compare equal.
			if (object0 == null)
			{
				if (object1 == null)
				{
					return 0;
				}
				return -1;
			}
			if (object1 == null)
			{
				return 1;
			}
			string itemText = this.inputBox.GetItemText(object0);
			string itemText2 = this.inputBox.GetItemText(object1);
			// StringSort treats hyphens and apostrophes as ordinary symbols instead of giving them
			// a lower weight.
			return Application.CurrentCulture.CompareInfo.Compare(itemText, itemText2, CompareOptions.StringSort);
		}
	}
}
