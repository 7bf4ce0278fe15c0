/*
 * Holds QWeakEventConsumer items. Each is passed to c before it is dropped, and finalization runs
 * DetachAll.
 */
using System;
using System.Collections;

namespace Ralrinia.DevSuite.Components
{
	internal class QWeakEventConsumerCollection : System.Collections.CollectionBase
	{
		public QWeakEventConsumerCollection()
		{
		}

		public QWeakEventConsumer this[int index]
		{
			get
			{
				return base.InnerList[index] as QWeakEventConsumer;
			}
		}

		public void Add(QWeakEventConsumer consumer)
		{
			base.InnerList.Add(consumer);
		}

		public void Remove(System.Delegate target)
		{
			// Walking backwards keeps RemoveAt from shifting unvisited entries. Every match is
			// removed, not just the first.
			for (int i = base.Count - 1; i >= 0; i--)
			{
				if (this[i].TargetDelegate.a(target))
				{
					this[i].c();
					base.RemoveAt(i);
				}
			}
		}

		public void DetachAll()
		{
			for (int i = base.Count - 1; i >= 0; i--)
			{
				this[i].c();
			}
			base.Clear();
		}

		~QWeakEventConsumerCollection()
		{
			this.DetachAll();
		}
	}
}
