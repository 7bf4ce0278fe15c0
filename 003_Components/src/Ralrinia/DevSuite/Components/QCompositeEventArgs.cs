using System;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// Handles an event raised by an item of a composite control, such as a ribbon item.
	/// </summary>
	public delegate void QCompositeEventHandler(object sender, QCompositeEventArgs e);

	/// <summary>
	/// Tells which item of a composite control raised the event.
	/// </summary>
	public class QCompositeEventArgs : EventArgs
	{
		private object m_oItem;

		public QCompositeEventArgs(object item)
		{
			m_oItem = item;
		}

		/// <summary>
		/// The item that raised the event.
		/// </summary>
		public object Item
		{
			get { return m_oItem; }
		}
	}
}
