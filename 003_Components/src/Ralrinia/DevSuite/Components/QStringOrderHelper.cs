/*
 * Splits a comma-separated list of known names and rewrites input lists so each item takes its
 * stored spelling, joined with ", ". Input order is kept.
 */
using System;
using System.Text;

namespace Ralrinia.DevSuite.Components
{
	internal class QStringOrderHelper
	{
		private string[] values;

		public QStringOrderHelper(string value)
		{
			this.values = value.Split(new char[]
			{
				','
			});
			for (int i = 0; i < this.values.Length; i++)
			{
				this.values[i] = this.values[i].Trim();
			}
		}

		private int IndexOf(string value)
		{
			int i = 0;
			while (i < this.values.Length)
			{
				// The comparison ignores case, and the first match wins.
				if (string.Compare(this.values[i], value, true) == 0)
				{
					return i;
				}
				i++;
			}
			return -1;
		}

		public string Normalize(string value)
		{
			if (this.values.Length == 0)
			{
				return null;
			}
			// Null or empty input gives an empty string before any count check.
			if (value == null || value.Length == 0)
			{
				return string.Empty;
			}
			string[] items = value.Split(new char[]
			{
				','
			});
			// For example, with "Left, Right", the input "right,left" becomes "Right, Left", while
			// "right" throws. Repeats pass: "left,left" gives "Left, Left".
			if (items.Length != this.values.Length)
			{
				throw new System.InvalidOperationException(QResources.ExceptionsString("QStringOrderHelper_InvalidCount", new object[0]));
			}
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < items.Length; i++)
			{
				string item = items[i].Trim();
				int index = this.IndexOf(item);
				if (index < 0)
				{
					throw new System.InvalidOperationException(QResources.ExceptionsString("QStringOrderHelper_ItemNotFound", new object[]
					{
						item
					}));
				}
				stringBuilder.Append(this.values[index]);
				if (i < items.Length - 1)
				{
					stringBuilder.Append(", ");
				}
			}
			return stringBuilder.ToString();
		}
	}
}
