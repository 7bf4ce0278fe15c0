/*
 * Lets several listeners share one subclass of a control's window, keeping one container per
 * control in a lazily created static list. A container forwards each window message to its
 * listeners in registration order, and the first listener that returns true consumes the message.
 * Otherwise the control's normal processing runs. Containers hold the control only weakly, follow
 * its handle through HandleCreated and HandleDestroyed, and remove themselves from the registry
 * when the control is disposed or their last listener is unassigned.
 */
using System;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	internal sealed class QControlSubclassRegistry
	{
		#region Nested Types
		/// <summary>
		/// A plain list of containers; lookups are linear.
		/// </summary>
		private class ControlContainerCollection : System.Collections.CollectionBase
		{
			public ControlContainerCollection()
			{
			}
			
			public void Add (ControlContainer container)
			{
				InnerList.Add (container);
			}
			
			public void Remove (ControlContainer container)
			{
				InnerList.Remove (container);	
			}
			
			public ControlContainer this[int index]
			{
				get { return this.InnerList[index] as ControlContainer; }
			}
			
			/// <summary>
			/// Matches by reference on the live control; a container whose control has been
			/// collected reports null and only matches a null argument.
			/// </summary>
			public ControlContainer FindContainer (Control control)
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i].Control == control)
					{
						return this[i];
					}
				}
				
				return null;
			}
		}

		private class ControlContainer : NativeWindow
		{
			private DelegateCollection _listeners;
			/// <summary>
			/// A weak reference, so the registry does not keep a control alive.
			/// </summary>
			private WeakReference _control = null;
			private bool _handleCreated;
			private Qdsp _qkeyedDelegates;
			
			public ControlContainer (Qdscp listener, Control control)
			{
				_control = new WeakReference (control);
				
				_qkeyedDelegates = new Qdsp();
				
				_qkeyedDelegates.Add (new QWeakEventConsumer (new EventHandler (this.OnControlDisposed), control, "Disposed"));
				_qkeyedDelegates.Add (new QWeakEventConsumer (new EventHandler(this.OnControlHandleCreated), control, "HandleCreated"));
				_qkeyedDelegates.Add (new QWeakEventConsumer (new EventHandler(this.OnControlHandleDestroyed), control, "HandleDestroyed"));

				_listeners = new DelegateCollection ();
				_listeners.Add (listener);
				
				Initialize ();
			}
			
			public Control Control
			{
				get
				{
					if (_control.IsAlive)
					{
						return _control.Target as Control;
					}
					return null;
				}
			}

			/// <summary>
			/// The loop stops at the first listener that handles the message, so later listeners
			/// and the base window procedure never see it.
			/// </summary>
			protected override void WndProc(ref Message m)
			{				
				int x;
				for (x = 0; x < _listeners.Count; x++)
				{
					if (_listeners[x].HandleMessage(ref m)) 
					{
						return;
					}
				}
				base.WndProc(ref m);
			}
			
			/// <summary>
			/// Duplicate listeners are ignored, so one listener receives each message once per
			/// control.
			/// </summary>
			public void Add (Qdscp listener)
			{
				if (!_listeners.Contains(listener))
				{
					_listeners.Add (listener);
				}
			}

			public void Remove (Qdscp listener)
			{
				_listeners.Remove (listener);
				// The last listener leaving unhooks the control events and the window, and drops
				// the container from the registry.
				if (_listeners.Count == 0)
				{
					_qkeyedDelegates.Dispose ();
					ReleaseHandle ();
					QControlSubclassRegistry.RemoveAssignedControl (this);
				}
			}
			
			/// <summary>
			/// Unlike the context-menu hooks, this never forces handle creation; with no handle
			/// yet, attachment waits for HandleCreated.
			/// </summary>
			private void Initialize ()
			{
				if (this.Control == null)
				{
					return;
				}

				if (this.Control.IsHandleCreated && !_handleCreated)
				{
					AssignHandle (this.Control.Handle);
					_handleCreated = true;
				}
			}
			
			public override void ReleaseHandle()
			{
				if (_handleCreated)
				{
					base.ReleaseHandle ();
					_handleCreated = false;
				}			
			}
			
			/// <summary>
			/// Disposal drops every listener at once and removes the container from the registry.
			/// </summary>
			private void OnControlDisposed(object sender, EventArgs e)
			{
				_listeners.Clear ();
				QControlSubclassRegistry.RemoveAssignedControl (this);
			}

			private void OnControlHandleDestroyed(object sender, EventArgs e)
			{
				this.ReleaseHandle();
			}

			private void OnControlHandleCreated(object sender, EventArgs e)
			{
				this.ReleaseHandle();
				this.Initialize();
			}
			
			private class DelegateCollection : System.Collections.CollectionBase
			{
				public DelegateCollection()
				{
				}
				
				public Qdscp this[int index]
				{
					get { return this.InnerList[index] as Qdscp; }
				}
				
				public bool Contains (Qdscp listener)
				{
					return this.InnerList.Contains (listener);
				}
				
				public void Add(Qdscp listener)
				{
					if (!this.InnerList.Contains (listener))
					{
						this.InnerList.Add (listener);
					}
				}
				
				public void Remove (Qdscp listener)
				{
					if (this.InnerList.Contains (listener))
					{
						InnerList.Remove (listener);
					}
				}
			}
		}
		   	#endregion

		private static ControlContainerCollection _containers = null;
		
		/// <summary>
		/// A second listener for an already registered control joins that control's container
		/// instead of subclassing the window again.
		/// </summary>
		public static void AssignControl (Qdscp listener, Control control)
		{
			if (_containers == null)
			{
				_containers = new ControlContainerCollection ();
			}
			
			ControlContainer container = _containers.FindContainer (control);
			if (container != null)
			{
				container.Add (listener);
				return;
			}

			_containers.Add (new ControlContainer (listener, control));
		}
		
		/// <summary>
		/// The walk runs backwards because Remove can delete the current container from the list
		/// once its last listener leaves.
		/// </summary>
		public static void UnAssignControl (Qdscp listener)
		{
			if (_containers == null)
			{
				return;
			}
			
			for (int i = _containers.Count - 1; i >= 0; i--)
			{
				_containers[i].Remove (listener);
			}
		}

		private static void RemoveAssignedControl(ControlContainer container)
		{
			if (_containers == null)
			{
				return;
			}
			_containers.Remove (container);
		}
	}
}
