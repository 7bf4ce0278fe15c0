/*
 * Runs one Win32 timer for any number of clients held only through weak references, so a
 * registered client can still be collected. The timer starts when a live client registers and is
 * killed when none remain. Dead references are cleaned out on each register or unregister. Each
 * tick calls every live client in list order, and dispose or finalization kills the timer.
 */
using System;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components
{
	internal class QWeakTimerContainer: IDisposable
	{
		private int interval;
		private IntPtr timerHandle = IntPtr.Zero;
		private QWeakReferenceCollection targets = null;
		private QTimerProc callback = null;

		/// <summary>
		/// Interval is read only when the timer starts; changing it does not restart a running
		/// timer.
		/// </summary>
		public QWeakTimerContainer(int interval)
		{
			this.interval = interval;
			this.targets = new QWeakReferenceCollection();
		}
		
		public int Interval
		{
			get
			{
				return this.interval;
			}
			set
			{
				this.interval = value;
			}
		}
		public bool ContainsWeakTimerClient(IQTimerClient client)
		{
			return this.targets.ContainsObject(client, true);
		}
		public void RegisterTimerClient(IQTimerClient client)
		{
			// Duplicate registrations are ignored.
			if (this.targets.ContainsObject(client, true))
				return;
			this.targets.Add(new QWeakReference(client));
			this.EnableTimer();
		}
		public void UnregisterTimerClient(IQTimerClient client)
		{
			if (!this.targets.ContainsObject(client, true))
				return;

			this.targets.RemoveObject(client, true);
			this.EnableTimer();
		}
		private void TimerProc(IntPtr hwnd, uint uMsg, uint idEvent, int dwTime)
		{
			// The timer is created without a window, so the returned handle value is the timer id
			// that arrives here.
			if (idEvent == this.timerHandle.ToInt32())
			{
				for (int i = 0; i < this.targets.Count; ++i)
				{
					IQTimerClient client = this.targets[i].Target as IQTimerClient;
					if (client == null)
						continue;
					client.OnWeakTimerEvent(this);
					// A client that unregistered in its handler, itself or one before it, moved
					// the next client into this place.
					if (i < this.targets.Count && this.targets[i].Target != client)
						--i;
				}
			}
		}
		/// <summary>
		/// Dead references are cleaned first, so a timer whose clients were all collected is
		/// stopped at the next register or unregister.
		/// </summary>
		private void EnableTimer()
		{
			this.targets.CleanCollection();
			if (this.targets.Count > 0)
			{
				if (this.timerHandle == IntPtr.Zero)
					this.InternalEnableTimer();
			}
			else if (this.timerHandle != IntPtr.Zero || this.targets.Count == 0)
				this.InternalDisableTimer();
		}
		private void InternalEnableTimer()
		{
			if (this.timerHandle != IntPtr.Zero)
				this.InternalDisableTimer();
			// The field keeps the callback from being collected while the timer can call it,
			// without rooting this container, so the finalizer can still kill the timer.
			this.callback = new QTimerProc(this.TimerProc);
			this.timerHandle = NativeMethods.SetTimer(IntPtr.Zero, IntPtr.Zero, (uint)this.interval, this.callback);
		}
		private void InternalDisableTimer()
		{
			if (this.timerHandle != IntPtr.Zero)
			{
				NativeMethods.KillTimer(IntPtr.Zero, this.timerHandle);
				this.timerHandle = IntPtr.Zero;
			}
		}
		protected virtual void Dispose(bool disposing)
		{
			this.InternalDisableTimer();
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~QWeakTimerContainer()
		{
			this.Dispose(false);
		}
	}
}
