/*
 * Describes a view onto a shared int array by start offset and length.
 */
namespace Ralrinia.DevSuite.Components
{
	[System.Reflection.DefaultMember("Item")]
	internal class QBitArray
	{
		private int[] _data;

		private int _start;

		private int _length;

		internal QBitArray(int[] data)
		{
			this._data = data;
			this._length = this._data.Length;
		}

		internal QBitArray(QBitArray bitArray, int start, int length)
		{
			this._data = bitArray.Data;
			// Offsets add up: a view with Start 4, sliced from 2, starts at element 6 of the same
			// array.
			this._start = bitArray.Start + start;
			this._length = length;
		}

		internal int[] Data
		{
			get
			{
				return this._data;
			}
		}

		internal int Length
		{
			get
			{
				return this._length;
			}
		}

		internal int Start
		{
			get
			{
				return this._start;
			}
		}
	}
}
