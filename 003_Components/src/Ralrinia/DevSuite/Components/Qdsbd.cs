/*
 * Holds a fixed column and a settable row, optionally paired with a GCHandle that is stored and
 * exposed but never allocated or freed here.
 */
using System.Runtime.InteropServices;

namespace Ralrinia.DevSuite.Components
{
	internal class Qdsbd
	{
		private int _row;
		private int _column;
		private GCHandle _gchandle;

		public Qdsbd (int column, int row)
		{
			_row = row;
			_column = column;
		}
		
		public Qdsbd (int column, int row, GCHandle gchandle)
		{
			this._row = row;
			this._column = column;
			this._gchandle = gchandle;
		}

		public int Column
		{
			get { return _column; }
		}
		
		public int Row
		{
			get { return _row; }
			set { _row = value; }
		}
		
		public GCHandle Handle
		{
			get { return _gchandle; }
		}
	}
}
