/*
 * Lets a Windows Forms control scroll over a content area of a given size using the window's own
 * native scroll bars. A nested NativeWindow subclasses the control's handle, catches horizontal
 * and vertical scroll messages, turns them into new positions and writes them back through
 * SetPosition, which raises the weakly held Scroll event. SetScrollSize stores the content size,
 * shows or hides each bar by toggling its bit in the window style, then pushes range and page size
 * to the visible bars. Position, range and page are read from the window each time rather than
 * cached here.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;

internal class NativeScrollBarController : IQWeakEventPublisher
{
	private class ScrollNativeWindow : NativeWindow
	{
		private NativeScrollBarController owner;

		private IntPtr handle;

		protected override void OnHandleChange()
		{
			base.OnHandleChange();
		}

		/// <summary>
		/// Stores the handle without subscribing; AttachHandle must be called before any message
		/// reaches WndProc.
		/// </summary>
		internal ScrollNativeWindow(IntPtr handle, NativeScrollBarController owner)
		{
			this.owner = owner;
			this.handle = handle;
		}

		internal void AttachHandle()
		{
			base.AssignHandle(handle);
		}

		internal void ChangeHandle(IntPtr newHandle)
		{
			// A NativeWindow holds one handle, so the old one is released before the new handle is
			// assigned.
			if (base.Handle != IntPtr.Zero)
			{
				ReleaseHandle();
			}
			handle = newHandle;
			base.AssignHandle(handle);
		}

		protected override void WndProc(ref Message m)
		{
			// Only the two scroll messages are handled here, and they are not passed on to the
			// base WndProc; every other message goes through unchanged.
			if (m.Msg != 276 && m.Msg != 277)
			{
				base.WndProc(ref m);
				return;
			}
			// The low word of WParam picks the action: codes 0 and 1 step by SmallChange, 2 and 3
			// by one page, and 4 and 5 take the position from the high word. Other codes leave
			// newPosition equal to oldPosition, so nothing is set.
			int code = (int)m.WParam & 65535;
			QScrollBarDirection direction = (m.Msg == 277) ? QScrollBarDirection.Vertical : QScrollBarDirection.Horizontal;
			int oldPosition = owner.GetPosition(direction);
			int newPosition = oldPosition;
			switch (code)
			{
				case 3:
					newPosition += owner.GetPage(direction);
					break;
				case 4:
				case 5:
					newPosition = (int)m.WParam >> 16;
					break;
				case 1:
					newPosition += owner.SmallChange;
					break;
				case 0:
					newPosition -= owner.SmallChange;
					break;
				case 2:
					newPosition -= owner.GetPage(direction);
					break;
			}
			if (oldPosition != newPosition)
			{
				owner.SetPosition(newPosition, direction);
			}
		}
	}

	private Control control;

	private ScrollNativeWindow nativeWindow;

	private QWeakDelegate scrollHandlers;

	private bool weakEventHandlers = true;

	private QScrollBarBehaviors behavior = QScrollBarBehaviors.None;

	private Size scrollSize = Size.Empty;

	internal NativeScrollBarController(Control control, QScrollBarBehaviors behavior)
	{
		this.control = control;
		// Reading control.Handle creates the handle if the control has none yet.
		nativeWindow = new ScrollNativeWindow(this.control.Handle, this);
		nativeWindow.AttachHandle();
		this.behavior = behavior;
	}

	internal event QScrollEventHandler Scroll
	{
		add
		{
			// The current weakEventHandlers value is passed when a handler is added, so later
			// changes would affect only handlers added afterwards.
			scrollHandlers = QWeakDelegate.a(scrollHandlers, (Delegate)value, weakEventHandlers);
		}
		remove
		{
			scrollHandlers = QWeakDelegate.a(scrollHandlers, (Delegate)value);
		}
	}

	public bool WeakEventHandlers
	{
		get
		{
			return weakEventHandlers;
		}
	}

	bool IQWeakEventPublisher.a()
	{
		return this.WeakEventHandlers;
	}

	internal virtual void OnScroll(QScrollEventArgs e)
	{
		// The dispatch call returns the handler list, which is stored back.
		scrollHandlers = QWeakDelegate.a(scrollHandlers, new object[] { this, e });
	}

	internal bool SetScrollSize(Size size)
	{
		scrollSize = size;
		return UpdateScrollBars();
	}

	internal bool HorizontalScrollBarVisible
	{
		get
		{
			return IsScrollBarVisible(QScrollBarDirection.Horizontal);
		}
	}

	internal bool VerticalScrollBarVisible
	{
		get
		{
			return IsScrollBarVisible(QScrollBarDirection.Vertical);
		}
	}

	internal int HorizontalScrollPosition
	{
		get
		{
			return GetPosition(QScrollBarDirection.Horizontal);
		}
		set
		{
			SetPosition(value, QScrollBarDirection.Horizontal);
		}
	}

	internal int VerticalScrollPosition
	{
		get
		{
			return GetPosition(QScrollBarDirection.Vertical);
		}
		set
		{
			SetPosition(value, QScrollBarDirection.Vertical);
		}
	}

	private int SmallChange
	{
		get
		{
			// One hundredth of the content height, never below 1; a height of 250 gives 2, a
			// height of 50 gives 1.
			return Math.Max(1, scrollSize.Height / 100);
		}
	}

	private bool UpdateHorizontalScrollBar(int style)
	{
		// Returns false without touching the bar unless the behavior is HorizontalAlways or
		// AlwaysVisible; otherwise the bar is shown only when the content is wider than the client
		// area.
		if (behavior != QScrollBarBehaviors.HorizontalAlways && behavior != QScrollBarBehaviors.AlwaysVisible)
		{
			return false;
		}
		return ShowScrollBar(QScrollBarDirection.Horizontal, scrollSize.Width > control.ClientRectangle.Width, style);
	}

	private bool UpdateVerticalScrollBar(int style)
	{
		if (behavior != QScrollBarBehaviors.VerticalAlways && behavior != QScrollBarBehaviors.AlwaysVisible)
		{
			return false;
		}
		return ShowScrollBar(QScrollBarDirection.Vertical, scrollSize.Height > control.ClientRectangle.Height, style);
	}

	private void EnsureHandle()
	{
		// The control can get a new handle during its lifetime, so the subclass is moved to the
		// current one before any style is read.
		if (control.Handle != nativeWindow.Handle)
		{
			nativeWindow.ChangeHandle(control.Handle);
		}
	}

	private bool UpdateScrollBars()
	{
		if (control == null || control.IsDisposed)
		{
			return false;
		}
		EnsureHandle();
		// The style is read again before each ShowScrollBar call because every change rewrites it.
		int style = NativeMethods.GetWindowLong(control.Handle, -16);
		bool verticalChanged = UpdateVerticalScrollBar(style);
		bool horizontalChanged = UpdateHorizontalScrollBar(style);
		// Showing or hiding one bar changes the client size, so the other bar is checked again.
		// Example: content 500x300, client 400x310: vertical is not needed, horizontal is shown;
		// if that bar shrinks the client height below 300, vertical is shown too, and horizontal
		// is rechecked against the narrower width.
		if (horizontalChanged)
		{
			style = NativeMethods.GetWindowLong(control.Handle, -16);
			if (UpdateVerticalScrollBar(style))
			{
				verticalChanged = true;
				style = NativeMethods.GetWindowLong(control.Handle, -16);
				UpdateHorizontalScrollBar(style);
			}
		}
		// Range follows the content size and page follows the client size, so the thumb covers the
		// visible share.
		if (IsScrollBarVisible(QScrollBarDirection.Horizontal))
		{
			SetRange(scrollSize.Width, QScrollBarDirection.Horizontal);
			SetPage(control.ClientRectangle.Width, QScrollBarDirection.Horizontal);
		}
		if (IsScrollBarVisible(QScrollBarDirection.Vertical))
		{
			SetRange(scrollSize.Height, QScrollBarDirection.Vertical);
			SetPage(control.ClientRectangle.Height, QScrollBarDirection.Vertical);
		}
		if (horizontalChanged)
		{
			return true;
		}
		return verticalChanged;
	}

	private void SetPage(int page, QScrollBarDirection direction)
	{
		NativeMethods.e lpsi = default(NativeMethods.e);
		lpsi.b = 2;
		lpsi.dv = page;
		// The size field must hold the struct size before the native call.
		lpsi.a = Marshal.SizeOf((object)lpsi);
		NativeMethods.SetScrollInfo(control.Handle, (direction == QScrollBarDirection.Horizontal) ? 0 : 1, ref lpsi, true);
	}

	private int GetPage(QScrollBarDirection direction)
	{
		NativeMethods.e lpsi = default(NativeMethods.e);
		lpsi.b = 2;
		lpsi.a = Marshal.SizeOf((object)lpsi);
		NativeMethods.GetScrollInfo(control.Handle, (direction == QScrollBarDirection.Horizontal) ? 0 : 1, ref lpsi);
		return lpsi.dv;
	}

	private void SetRange(int maximum, QScrollBarDirection direction)
	{
		NativeMethods.e lpsi = default(NativeMethods.e);
		lpsi.b = 1;
		lpsi.a = Marshal.SizeOf((object)lpsi);
		// The current minimum is read back so only the maximum changes.
		lpsi.c = GetMinimum(direction);
		lpsi.d = maximum;
		NativeMethods.SetScrollInfo(control.Handle, (direction == QScrollBarDirection.Horizontal) ? 0 : 1, ref lpsi, true);
	}

	private int GetMinimum(QScrollBarDirection direction)
	{
		NativeMethods.e lpsi = default(NativeMethods.e);
		lpsi.b = 1;
		lpsi.a = Marshal.SizeOf((object)lpsi);
		NativeMethods.GetScrollInfo(control.Handle, (direction == QScrollBarDirection.Horizontal) ? 0 : 1, ref lpsi);
		return lpsi.c;
	}

	private int GetPosition(QScrollBarDirection direction)
	{
		NativeMethods.e lpsi = default(NativeMethods.e);
		lpsi.b = 4;
		lpsi.a = Marshal.SizeOf((object)lpsi);
		NativeMethods.GetScrollInfo(control.Handle, (direction == QScrollBarDirection.Horizontal) ? 0 : 1, ref lpsi);
		return lpsi.f;
	}

	private void SetPosition(int position, QScrollBarDirection direction)
	{
		int oldPosition = GetPosition(direction);
		NativeMethods.e lpsi = default(NativeMethods.e);
		lpsi.b = 4;
		lpsi.f = position;
		lpsi.a = Marshal.SizeOf((object)lpsi);
		NativeMethods.SetScrollInfo(control.Handle, (direction == QScrollBarDirection.Horizontal) ? 0 : 1, ref lpsi, true);
		// The position is read back rather than taking the requested value, because the native
		// scroll bar keeps it within its range.
		int newPosition = GetPosition(direction);
		// Scroll is raised on every call, even when the position did not change.
		OnScroll(new QScrollEventArgs(newPosition, oldPosition));
	}

	private bool IsScrollBarVisible(QScrollBarDirection direction)
	{
		int style = NativeMethods.GetWindowLong(control.Handle, -16);
		int styleBit = (direction == QScrollBarDirection.Vertical) ? 2097152 : 1048576;
		return (style & styleBit) == styleBit;
	}

	private bool ShowScrollBar(QScrollBarDirection direction, bool needed, int style)
	{
		if (control == null || control.IsDisposed)
		{
			return false;
		}
		int styleBit = (direction == QScrollBarDirection.Vertical) ? 2097152 : 1048576;
		if ((style & styleBit) == styleBit)
		{
			if (needed)
			{
				return false;
			}
			style &= ~styleBit;
			NativeMethods.SetWindowLong(control.Handle, -16, style);
			// Hiding a bar resets its position to 0, which also raises Scroll; showing a bar
			// leaves its position alone.
			SetPosition(0, direction);
			RefreshFrame();
			return true;
		}
		if (needed)
		{
			style |= styleBit;
			NativeMethods.SetWindowLong(control.Handle, -16, style);
			RefreshFrame();
			return true;
		}
		// Returns false when the bar is already in the wanted state.
		return false;
	}

	private void RefreshFrame()
	{
		// SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_FRAMECHANGED
		NativeMethods.SetWindowPos(control.Handle, IntPtr.Zero, 0, 0, 0, 0, 55u);
	}
}
