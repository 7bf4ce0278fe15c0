/*
 * Hooks a control's native window so WM_CONTEXTMENU opens a context menu at the mouse point, or at
 * the control's centre for keyboard-invoked menus. It optionally swallows the message so the
 * control's default menu does not appear. Weak subscriptions to Disposed, HandleCreated and
 * HandleDestroyed keep the hook attached across handle re-creation and unregister the control from
 * the menu on disposal. The hook is set up in Initialize, immediately or after HandleCreated when
 * waiting is requested.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Ralrinia.DevSuite.Components
{
	internal sealed class QContextMenuWindow : NativeWindow
	{
		private QContextMenu _qcontextMenu;
		private bool _waitForHandleCreated;
		private bool _handleCreated;
		private Control _control;
		private Qdsp _qkeyedDelegates;

		public QContextMenuWindow(QContextMenu qcontextMenu, Control control, bool waitForHandleCreated)
		{
			_waitForHandleCreated = waitForHandleCreated;
			_control = control;
			
			_qkeyedDelegates = new Qdsp ();
			
			_qkeyedDelegates.Add (new QWeakEventConsumer (new EventHandler (this.OnControlDisposed), _control, "Disposed"));
			_qkeyedDelegates.Add (new QWeakEventConsumer (new EventHandler (this.OnControlHandleCreated), _control, "HandleCreated"));
			_qkeyedDelegates.Add (new QWeakEventConsumer (new EventHandler (this.OnControlHandleDestroyed), _control, "HandleDestroyed"));

			_qcontextMenu = qcontextMenu;
			
			Initialize ();
		}
		
		private void Initialize()
		{
			if (_control.IsHandleCreated)
			{
				AssignHandle (_control.Handle);
				_handleCreated = true;
				return;
			}
			
			// Unless waiting is requested, reading Handle forces handle creation so the hook
			// attaches right away; otherwise OnControlHandleCreated attaches it later.
			while (!_handleCreated && !_waitForHandleCreated)
			{
				AssignHandle (_control.Handle);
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

			switch (m.Msg)
			{
				case WM_CONTEXTMENU:
					// Low and high words of lParam are signed screen coordinates; (-1, -1) means
					// the menu key or Shift+F10 was used.
					short x = (short)NativeMethods.LOWORD(unchecked((int)m.LParam.ToInt64()));
					short y = (short)NativeMethods.HIWORD(unchecked((int)m.LParam.ToInt64()));
					Point point = Point.Empty;
					
					if (x == -1 & y == -1)
					{
						point = _control.PointToScreen(new Point(_control.Width / 2, _control.Height / 2));
					}
					else
					{
						point = new Point(x, y);
					}
					// ShowMenu is called on every WM_CONTEXTMENU, with no check for a menu already
					// being visible.
					_qcontextMenu.ShowMenu (point, _control.TopLevelControl);
					if (_qcontextMenu.SuppressDefaultContextMenu)
					{
						return;
					}
					break;
				default:
					break;
			}
			base.WndProc (ref m);
		}
		
		private void OnControlDisposed(object sender, EventArgs e)
		{
			_qcontextMenu.RemoveListener(_control);
		}

		private void OnControlHandleDestroyed(object sender, EventArgs e)
		{
			this.ReleaseHandle();
		}

		/// <summary>
		/// The old handle is released before reattaching, so the hook follows a re-created handle.
		/// </summary>
		private void OnControlHandleCreated(object sender, EventArgs e)
		{
			this.ReleaseHandle();
			this.Initialize();
		}

		~QContextMenuWindow()
		{
			if (_control != null)
			{
				bool isDisposed = _control.IsDisposed;
			}
		}
	}
}
