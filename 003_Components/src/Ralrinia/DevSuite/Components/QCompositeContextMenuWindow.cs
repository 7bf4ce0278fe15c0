/*
 * Hooks an existing control's native window so a right-click or context-menu key opens a composite
 * menu in place of, or alongside, the control's own menu. Weak subscriptions to the control's
 * Disposed, HandleCreated and HandleDestroyed events keep the hook in step with the control's
 * handle and unregister the control from the menu once it is disposed. Initialize does the handle
 * assignment, either at once or deferred to HandleCreated when waiting is requested.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	internal sealed class QCompositeContextMenuWindow : NativeWindow
	{
		private QCompositeMenu _qcompositeMenu;
		private Control _control;
		private bool _waitForHandleCreated;
		private bool _handleCreated;
		private Qdsp _qkeyedDelegates;

		public QCompositeContextMenuWindow(QCompositeMenu qcompositeMenu, Control control, bool waitForHandleCreated)
		{
			_waitForHandleCreated = waitForHandleCreated;
			_control = control;
			
			_qkeyedDelegates = new Qdsp();
			
			_qkeyedDelegates.Add(new QWeakEventConsumer(new EventHandler(this.OnControlDisposed), _control, "Disposed"));
			_qkeyedDelegates.Add(new QWeakEventConsumer(new EventHandler(this.OnControlHandleCreated), _control, "HandleCreated"));
			_qkeyedDelegates.Add(new QWeakEventConsumer(new EventHandler(this.OnControlHandleDestroyed), _control, "HandleDestroyed"));

			_qcompositeMenu = qcompositeMenu;
			
			Initialize();
		}
		
		private void Initialize()
		{
			if (_control.IsHandleCreated)
			{
				AssignHandle(_control.Handle);
				_handleCreated = true;
				return;
			}

			// With no handle yet and waiting off, reading Handle forces the control to create it;
			// with waiting on, nothing is assigned until OnControlHandleCreated runs.
			while (!_handleCreated && !_waitForHandleCreated)
			{
				AssignHandle(_control.Handle);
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
		
		public Control Control
		{
			get { return _control; }
		}
		
		protected override void WndProc(ref Message m)
		{
			const int WM_CONTEXTMENU = 0x007B;

			if (m.Msg == WM_CONTEXTMENU)
			{
				// WM_CONTEXTMENU packs signed screen coordinates into lParam, low word x and high
				// word y; an lParam of 0x00C80064 gives x = 100 and y = 200.
				short x = (short)NativeMethods.LOWORD(unchecked((int)m.LParam.ToInt64()));
				short y = (short)NativeMethods.HIWORD(unchecked((int)m.LParam.ToInt64()));
				
				Point point = Point.Empty;
				// (-1, -1) marks a keyboard-invoked menu, so the menu opens at the control's
				// centre, converted to screen coordinates.
				if (x == -1 & y == -1)
				{
					point = _control.PointToScreen(new Point(_control.Width / 2, _control.Height / 2));
				}
				else
				{
					point = new Point(x, y);
				}

				// A second WM_CONTEXTMENU while the menu is open does not reopen it.
				if (!_qcompositeMenu.IsWindowVisible)
				{
					_qcompositeMenu.ShowMenu(point, _control.TopLevelControl, QCompositeActivationType.None);
				}

				if (_qcompositeMenu.SuppressDefaultContextMenu)
				{
					return;
				}
			}

			base.WndProc(ref m);
		}
		
		private void OnControlDisposed(object sender, EventArgs e)
		{
			_qcompositeMenu.RemoveListener(_control);
		}

		private void OnControlHandleDestroyed(object sender, EventArgs e)
		{
			this.ReleaseHandle();
		}

		/// <summary>
		/// Releasing first drops the old handle, so the hook moves to the new handle after a handle
		/// re-creation.
		/// </summary>
		private void OnControlHandleCreated(object sender, EventArgs e)
		{
			this.ReleaseHandle();
			this.Initialize();
		}
	}
}
