/*
 * Subclasses the target window's native handle so a ribbon caption control can act as the window's
 * title bar. The constructor subscribes to HandleCreated and HandleDestroyed so the subclass
 * follows handle recreation. HookupWindow attaches and copies the caption's ControlBox,
 * MinimizeBox and MaximizeBox settings into the window style, and ReleaseHandle detaches. While
 * the caption is alive, WndProc answers hit tests over the caption when DWM is off and forwards
 * activation, size, icon and frame changes to the caption.
 */
namespace Ralrinia.DevSuite.Components
{
    using Ralrinia.DevSuite.Components.Ribbon;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.Versioning;

    internal sealed class QRibbonCaptionSite : NativeWindow
    {
        #region Fields (5) 

        private Ralrinia.DevSuite.Components.Ribbon.QRibbonCaption _caption;

        /// <summary>
        /// True while this NativeWindow is attached to the target's handle; it keeps HookupWindow
        /// and ReleaseHandle from acting twice.
        /// </summary>
        private bool _createdHandle = false;

        /// <summary>
        /// When true, WndProc leaves hit testing, WM_ACTIVATE and WM_NCACTIVATE to default
        /// handling.
        /// </summary>
        private bool _enableDwm = false;

        private Control _targetWindow;

        private QWeakEventListenerCollection _listeners;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the QRibbonCaptionSite class.
        /// </summary>
        /// <param name="caption">
        /// The caption.
        /// </param>
        /// <param name="targetWindow">
        /// The target window.
        /// </param>
        /// <param name="enableDwm">
        /// The enable Dwm.
        /// </param>
        public QRibbonCaptionSite(Ralrinia.DevSuite.Components.Ribbon.QRibbonCaption caption, Control targetWindow, bool enableDwm)
        {
            _enableDwm = enableDwm;
            _targetWindow = targetWindow;
            _caption = caption;
            _listeners = new QWeakEventListenerCollection();
            _listeners.Add(new QWeakEventConsumer(new EventHandler(_targetWindow_HandleCreated), _targetWindow, "HandleCreated"));
            _listeners.Add(new QWeakEventConsumer(new EventHandler(_targetWindow_HandleDestroyed), _targetWindow, "HandleDestroyed"));
            // Attaches now if the handle already exists; otherwise the HandleCreated handler
            // attaches later.
            HookupWindow();
        }

        #endregion Constructors 

        #region Methods (3) 

        // Private Methods (3) 

        private void _targetWindow_HandleCreated(object sender, EventArgs e)
        {
            // Releasing first resets _createdHandle, so HookupWindow attaches to the new handle
            // instead of skipping it.
            ReleaseHandle();
            HookupWindow();
        }

        private void _targetWindow_HandleDestroyed(object sender, EventArgs e)
        {
            ReleaseHandle();
        }

        private void HookupWindow()
        {
            if (_targetWindow.IsHandleCreated && !_createdHandle)
            {
                AssignHandle(_targetWindow.Handle);
                UpdateCaptionStyles();
                _createdHandle = true;
            }
        }

        #endregion Methods 

        #region Methods

        // Internal Methods (1) 

        internal void UpdateCaptionStyles()
        {
            if (_targetWindow.IsHandleCreated == true)
            {
                // -16 is GWL_STYLE. The bits 0x80000, 0x20000 and 0x10000 are WS_SYSMENU,
                // WS_MINIMIZEBOX and WS_MAXIMIZEBOX, each set or cleared to match the caption.
                int style = NativeMethods.GetWindowLong(_targetWindow.Handle, -16);

                if (this._caption.ControlBox)
                    style |= 0x80000;
                else
                    style &= (-524289);

                if (this._caption.MinimizeBox)
                    style |= 0x20000;
                else
                    style &= (~0x20000);

                if (this._caption.MaximizeBox)
                    style |= 0x10000;
                else
                    style &= (~0x10000);

                NativeMethods.SetWindowLong(_targetWindow.Handle, -16, style);
            }
        }

        // Public Methods (1) 

        /// <summary>
        /// Releases the handle.
        /// </summary>
        public override void ReleaseHandle()
        {
            // The base release runs only while attached, so calling this twice or before any
            // attach does nothing.
            if (_createdHandle)
            {
                base.ReleaseHandle();
                _createdHandle = false;
            }
        }

        #endregion Methods

        #region Methods

        // Protected Methods (1) 

        /// <summary>
        /// Handles the WndProc message.
        /// </summary>
        /// <param name="m">
        /// The m.
        /// </param>
        protected override void WndProc(ref Message m)
        {
            // After the caption is disposed, every message goes straight to default handling.
            if (this._caption != null && _caption.IsDisposed == false)
            {
                // 132 is WM_NCHITTEST.
                if (_enableDwm == false && m.Msg == 132)
                {
                    Form form = _targetWindow as Form;
                    // A minimized window gets the default hit-test result.
                    if (form != null && QNativeHelper.GetWindowState(form) == FormWindowState.Minimized)
                    {
                        base.WndProc(ref m);
                        return;
                    }
                    // LParam carries the screen x and y in its low and high 16-bit words, which
                    // Point(int) splits apart. The cast through ToInt64 keeps 64-bit LParam values
                    // within an int.
                    Point screen = new Point(unchecked((int)m.LParam.ToInt64()));
                    Point client = this._caption.PointToClient(screen);
                    // Points outside the caption control fall through to default processing.
                    if (_caption.ClientRectangle.Contains(client))
                    {
                        if (_caption.IsSystemMenuArea(client))
                        {
                            // HTSYSMENU (3) over the system menu area and HTCAPTION (2) over the
                            // rest of the caption, so Windows treats those areas as the title bar;
                            // caption-button points fall through.
                            m.Result = new IntPtr(3);
                            return;
                        }
                        else if (!_caption.IsCaptionButtonArea(client))
                        {
                            m.Result = new IntPtr(2);
                            return;
                        }
                    }
                }
                else if (_enableDwm == false && m.Msg == 6)
                {
                    // 6 is WM_ACTIVATE; a low word of 1 or 2 (WA_ACTIVE or WA_CLICKACTIVE) marks
                    // the caption active, and 0 marks it inactive.
                    int activation = m.WParam.ToInt32() & 0xFFFF;
                    _caption.Active = (activation == 1 || activation == 2);
                }
                else if (m.Msg == 5)
                {
                    // 5 is WM_SIZE; wParam 2 is SIZE_MAXIMIZED, so the caption learns whether the
                    // window is maximized.
                    _caption.SetWindowState((int)m.WParam == 2);
                }
                else if (m.Msg == 0x80)
                {
                    // 0x80 is WM_SETICON; default handling runs first so the new icon is in place
                    // before the caption adjusts to it.
                    base.WndProc(ref m);
                    _caption.AdjustToControlIcon();
                    return;
                }
                else if (m.Msg == 71)
                {
                    // 71 is WM_WINDOWPOSCHANGED; the caption buttons are refreshed only when the
                    // SWP_FRAMECHANGED flag (0x20) is set.
                    NativeMethods.WINDOWPOS pos = (NativeMethods.WINDOWPOS)QInteropHelper.PtrToStructure(m.LParam, typeof(NativeMethods.WINDOWPOS));
                    if ((pos.flags & 0x20) == 0x20)
                    {
                        this._caption.RefreshCaptionButtons();
                    }
                }
                else if (!_enableDwm && m.Msg == 134)
                {
                    // 134 is WM_NCACTIVATE, and only MDI child forms use it here to set the
                    // caption's active state.
                    Form mdiForm = this._targetWindow as Form;
                    if (mdiForm != null)
                    {
                        // ff 0 = caption will be faded
                        if (mdiForm.MdiParent != null)
                            _caption.Active = !((int)m.WParam == 0);
                    }
                }
                else if (m.Msg == 0x24)
                {
                    base.WndProc(ref m);
                    return;
                }
            }
            base.WndProc(ref m);
        }

        #endregion Methods
    }
}
