/*
 * Turns one target control's focus, mouse and disposal events into show and hide requests for a
 * shared balloon. A delayed request only records Environment.TickCount in _mouseEnterTickCount or
 * _mouseExitTickCount. UpdateShowAndHideTimer is polled from elsewhere and compares those marks
 * with the balloon's InitialDelay, ReshowDelay and AutoPopDelay, then makes the immediate
 * Show(false) or Hide(false) call. Immediate calls go through the balloon's ShowBalloonWindow and
 * HideBalloonWindow. They share the balloon's LastListener, ReShowDelayTickCount and
 * IgnoreNextMouseEnter with other listeners. RegisterListeners must run before any event reaches
 * this listener, and RemoveListeners undoes it.
 */
namespace Ralrinia.DevSuite.Components
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    internal class QBalloonListener
    {
        #region Fields (12) 

        /// <summary>
        /// Holds the subscriptions made in RegisterListeners; RemoveListeners takes them out again
        /// by handler.
        /// </summary>
        private QWeakEventListenerCollection _listeners;

        /// <summary>
        /// Keeps repeated RegisterListeners calls from subscribing the same handlers a second time.
        /// </summary>
        private bool _registeredListeners = false;

        private QBalloon _balloon;

        private Control _targetControl;

        private string _title;

        private bool _showBalloon = true;

        /// <summary>
        /// Tick at which a delayed show was requested; 0 means no show is pending, and
        /// UpdateShowAndHideTimer skips the show check.
        /// </summary>
        private int _mouseEnterTickCount = 0;

        /// <summary>
        /// Tick at which a delayed hide was requested; 0 means no hide is pending.
        /// </summary>
        private int _mouseExitTickCount = 0;

        private bool _popupAlwaysVisible = false;

        private QBalloonShowType _balloonShowType = QBalloonShowType.Hover;

        private bool _removeOnHide = false;

        private Point _offset = Point.Empty;

        #endregion Fields 

        #region Constructors (2) 

        internal QBalloonListener(QBalloon balloon, Control targetControl, string title)
        {
            _listeners = new QWeakEventListenerCollection();
            _targetControl = targetControl;
            _balloon = balloon;
            _title = title;
        }

        internal QBalloonListener(QBalloon balloon, Control targetControl, string title, bool removeOnHide)
        {
            _listeners = new QWeakEventListenerCollection();
            _targetControl = targetControl;
            _balloon = balloon;
            _title = title;
            this._removeOnHide = removeOnHide;
        }

        #endregion Constructors 

        #region Properties (8) 

        internal Point Offset
        {
            set { this._offset = value; }
        }

        internal bool PopupAlwaysVisible
        {
            set { this._popupAlwaysVisible = value; }
        }

        internal QBalloonShowType BalloonShowType
        {
            set { this._balloonShowType = value; }
        }



        /// <summary>
        /// When false, Show does nothing, so it neither displays the balloon nor arms the delayed
        /// show.
        /// </summary>
        internal bool ShowBalloonForListener
        {
            set { this._showBalloon = value; }
        }

        internal string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        internal Control TargetControl
        {
            get { return _targetControl; }
        }

        /// <summary>
        /// When true, an immediate Hide of the balloon this listener showed also removes the
        /// listener from the balloon.
        /// </summary>
        internal bool RemoveOnHide
        {
            set { this._removeOnHide = value; }
        }

        internal bool RegisteredListeners
        {
            get { return _registeredListeners; }
        }

        #endregion Properties 

        #region Methods (10) 

        // Internal Methods (5) 

        internal void RegisterListeners()
        {
            // Without a target control, nothing is subscribed and the pointer check below is
            // skipped.
            if (this._targetControl != null)
            {
                if (!_registeredListeners)
                {
                    _listeners.Add(new QWeakEventConsumer(new EventHandler(_targetControl_GotFocus), _targetControl, "GotFocus"));
                    _listeners.Add(new QWeakEventConsumer(new EventHandler(_targetControl_LostFocus), _targetControl, "LostFocus"));
                    _listeners.Add(new QWeakEventConsumer(new EventHandler(_targetControl_MouseEnter), _targetControl, "MouseEnter"));
                    // The handler named MouseExit is bound to the control's MouseLeave event.
                    _listeners.Add(new QWeakEventConsumer(new EventHandler(_targetControl_MouseExit), _targetControl, "MouseLeave"));
                    _listeners.Add(new QWeakEventConsumer(new EventHandler(_targetControl_Disposed), _targetControl, "Disposed"));
                    _registeredListeners = true;
                }

                // If the pointer is already over the control, no MouseEnter event will arrive, so
                // the handler is called directly to start the hover delay. This fires only when
                // the window under the pointer maps exactly to the target control, not to one of
                // its child windows.
                NativeMethods.POINT p = new NativeMethods.POINT(Control.MousePosition.X, Control.MousePosition.Y);
                IntPtr handle = NativeMethods.WindowFromPoint(p);
                if (handle != IntPtr.Zero && Control.FromHandle(handle) == _targetControl)
                {
                    this._targetControl_MouseEnter(this, EventArgs.Empty);
                }
            }
        }

        internal void RemoveListeners()
        {
            if (this._targetControl != null)
            {
                if (this.RegisteredListeners)
                {
                    this._listeners.Remove(new EventHandler(this._targetControl_GotFocus));
                    this._listeners.Remove(new EventHandler(this._targetControl_LostFocus));
                    this._listeners.Remove(new EventHandler(this._targetControl_MouseEnter));
                    this._listeners.Remove(new EventHandler(this._targetControl_MouseExit));
                    this._listeners.Remove(new EventHandler(this._targetControl_Disposed));
                    this._registeredListeners = false;
                    // Hides only a visible balloon that is not already fading out. Hide(false)
                    // itself acts only if this listener is the balloon's LastListener.
                    if (this._balloon.BalloonWindow != null
                        && this._balloon.BalloonWindow.Visible
                        && this._balloon.AnimationStatus != QBalloon.BalloonAnimationStatus.Fading)
                        this.Hide(false);

                    if (this._balloon != null)
                    {
                        // Clears the balloon's reference so it no longer points at a listener
                        // whose events are gone.
                        if (this._balloon.LastListener == this)
                            this._balloon.LastListener = null;
                    }
                }
            }
        }

        internal void UpdateShowAndHideTimer()
        {
            if (this._balloon != null)
            {
                // Example: with InitialDelay 500 and a mouse enter at tick 10000, the show happens
                // on the first poll after tick 10500. If the balloon last showed at tick 10300 and
                // ReshowDelay is 300, the show waits until after tick 10600.
                if (this._mouseEnterTickCount != 0)
                {
                    if (((this._mouseEnterTickCount + this._balloon.Configuration.InitialDelay) < Environment.TickCount))
                    {
                        // Returning early keeps _mouseEnterTickCount set, so the show is retried
                        // on a later poll; it also skips the hide check for this poll.
                        if ((this._balloon.ReShowDelayTickCount > 0) && ((this._balloon.ReShowDelayTickCount + this._balloon.Configuration.ReshowDelay) > Environment.TickCount))
                            return;
                        this.Show(false);
                    }
                }
                if (this._mouseExitTickCount != 0)
                {
                    // A negative AutoPopDelay turns off the timed hide.
                    if ((this._balloon.Configuration.AutoPopDelay >= 0) && ((this._mouseExitTickCount + this._balloon.Configuration.AutoPopDelay) < Environment.TickCount))
                        this.Hide(false);
                }
            }
        }

        internal void Show(bool delayed)
        {
            if (this._showBalloon)
            {
                // With delayed set, the method only stamps the request time for
                // UpdateShowAndHideTimer; otherwise it displays the balloon at once.
                if (delayed)
                {
                    // Unless ShowAlways is set, a delayed show is dropped when the control's form
                    // is not the active form. An MDI child still passes when its MDI parent is
                    // active or it has no parent.
                    if (!this._balloon.Configuration.ShowAlways && (this._targetControl != null))
                    {
                        Form form = this._targetControl.FindForm();
                        if ((form != null) && (form != Form.ActiveForm))
                        {
                            if (form.IsMdiChild)
                            {
                                if (form.MdiParent != null && form.MdiParent != Form.ActiveForm)
                                    return;
                            }
                            else
                                return;
                        }
                    }
                    this._mouseEnterTickCount = Environment.TickCount;
                    return;
                }
                this._balloon.ShowBalloonWindow(this._offset, this, this._targetControl, this._title, this._balloonShowType, this._popupAlwaysVisible);
                // Clearing the pending tick stops the timer from showing again. The
                // ReShowDelayTickCount stamp lives on the balloon, so it delays re-shows from
                // every listener that reads it.
                this._mouseEnterTickCount = 0;
                this._balloon.ReShowDelayTickCount = Environment.TickCount;
            }
        }

        internal void Hide(bool delayed)
        {
            // Any pending show is cancelled first, whether the hide is delayed or immediate.
            this._mouseEnterTickCount = 0;
            if (delayed)
                this._mouseExitTickCount = Environment.TickCount;
            else
            {
                // Hides only when the balloon currently belongs to this listener's control and
                // this listener showed it last, so one listener cannot close a balloon shown by
                // another.
                if (this._balloon.BalloonWindow != null && this._balloon.BalloonWindow.TargetControl == this._targetControl && this._balloon.LastListener == this)
                {
                    if (this._balloon.BalloonWindow.IsHandleCreated)
                    {
                        NativeMethods.POINT p = new NativeMethods.POINT(Control.MousePosition.X, Control.MousePosition.Y);
                        IntPtr handle = NativeMethods.WindowFromPoint(p);
                        // Captured before hiding, because the window under the pointer changes
                        // once the balloon is gone; the shadow window counts as part of the
                        // balloon.
                        bool balloonIsUnderMouse = ((handle == this._balloon.BalloonWindow.Handle)
                                    || ((this._balloon.BalloonWindow.ShadowWindow != null)
                                    && (this._balloon.BalloonWindow.ShadowWindow.Handle == handle)));
                        Control focusedControl = this._balloon.BalloonWindow.TargetControl;
                        this._balloon.HideBalloonWindow(this);
                        // If the balloon covered the pointer and the target control is now beneath
                        // it, the control will get a MouseEnter. The flag makes
                        // _targetControl_MouseEnter swallow that one event so the balloon does not
                        // pop straight back up.
                        if (balloonIsUnderMouse && (focusedControl != null))
                        {
                            if (!focusedControl.IsDisposed && !focusedControl.Disposing)
                            {
                                p = new NativeMethods.POINT(Control.MousePosition.X, Control.MousePosition.Y);
                                if (NativeMethods.WindowFromPoint(p) == focusedControl.Handle)
                                {
                                    this._balloon.IgnoreNextMouseEnter = true;
                                }
                            }
                        }
                    }
                    // Removal happens only inside the ownership check, so a listener whose balloon
                    // was not showing stays registered.
                    if (this._removeOnHide)
                        this._balloon.RemoveListener(this, true);
                }
                // The pending hide is cleared even when no window was hidden.
                this._mouseExitTickCount = 0;
            }
        }

        // Private Methods (5) 

        private void _targetControl_GotFocus(object sender, EventArgs e)
        {
            if (this._balloon.Configuration.ShowOnFocus)
            {
                // The show type is stored before Show so that ShowBalloonWindow receives Focus.
                this._balloonShowType = QBalloonShowType.Focus;
                // If a balloon is already visible, the content switches at once; otherwise the
                // initial delay starts.
                if (this._balloon.BalloonWindow != null && this._balloon.BalloonWindow.Visible)
                    this.Show(false);
                else
                    this.Show(true);
            }
        }

        private void _targetControl_LostFocus(object sender, EventArgs e)
        {
            if (this._balloon.Configuration.ShowOnFocus)
            {
                // Focus moving into the balloon window itself does not hide it.
                if (this._balloon.BalloonWindow != null && this._balloon.BalloonWindow.Focused)
                    return;

                if (this._balloon.Configuration.AutoHide)
                {
                    this.Hide(false);
                }
            }
        }

        private void _targetControl_MouseEnter(object sender, EventArgs e)
        {
            // One-shot flag set by Hide; it is consumed here and suppresses exactly one hover
            // show.
            if (this._balloon.IgnoreNextMouseEnter)
            {
                this._balloon.IgnoreNextMouseEnter = false;
                return;
            }
            if (this._balloon.Configuration.ShowOnHover)
            {
                this._balloonShowType = QBalloonShowType.Hover;
                if (this._balloon.BalloonWindow != null && this._balloon.BalloonWindow.Visible)
                    this.Show(false);
                else
                    this.Show(true);
            }
        }

        private void _targetControl_MouseExit(object sender, EventArgs e)
        {
            if (this._balloon.Configuration.ShowOnHover)
            {
                // Leaving the control cancels a show still waiting on its initial delay.
                if (this._mouseEnterTickCount != 0)
                {
                    this._mouseEnterTickCount = 0;
                }
                if (this._balloon.Configuration.AutoHide)
                {
                    this.Hide(false);
                }
            }
        }

        private void _targetControl_Disposed(object sender, EventArgs e)
        {
            // Once the control is disposed, this listener is dropped from its balloon.
            if (this._balloon != null)
            {
                this._balloon.RemoveListener(this, true);
            }
        }

        #endregion Methods 
    }
}
