/*
 * Fixed, read-only list of parts backed by an array. It is built either as a copy of a slice of
 * another collection or around a given array.
 */
using Ralrinia.DevSuite.Components;
using System.Reflection;

namespace Ralrinia.DevSuite.Components
{
	[global::System.Reflection.DefaultMemberAttribute("Item")]
	internal class Qdscc : Ralrinia.DevSuite.Components.IQPartCollection
	{
		private Ralrinia.DevSuite.Components.IQPart[] parts;

		/// <summary>
		/// Copies parts[index] through parts[index + count - 1]. For example, index 2 and count 3
		/// copy items 2, 3 and 4 into slots 0, 1 and 2.
		/// </summary>
		public Qdscc(Ralrinia.DevSuite.Components.IQPartCollection parts, int index, int count)
		{
			this.parts = new Ralrinia.DevSuite.Components.IQPart[count];
			int j = 0;
			for (int i = index; i < index + count; i++)
			{
				this.parts[j] = parts[i];
				j++;
			}
		}

		public Qdscc(params Ralrinia.DevSuite.Components.IQPart[] parts)
		{
			this.parts = parts;
		}

		public bool Contains(Ralrinia.DevSuite.Components.IQPart part)
		{
			return IndexOf(part) >= 0;
		}

		Ralrinia.DevSuite.Components.IQPart Ralrinia.DevSuite.Components.IQPartCollection.this[int index]
		{
			get
			{
				return parts[index];
			}
		}

		int Ralrinia.DevSuite.Components.IQPartCollection.Count
		{
			get
			{
				return parts.Length;
			}
		}

		/// <summary>
		/// Matches by reference and returns the first matching position, or -1 when the part is
		/// absent.
		/// </summary>
		public int IndexOf(Ralrinia.DevSuite.Components.IQPart part)
		{
			int i = 0;
			while (i < parts.Length)
			{
				if (parts[i] == part)
				{
					return i;
				}
				i++;
			}
			return -1;
		}
	}
}
