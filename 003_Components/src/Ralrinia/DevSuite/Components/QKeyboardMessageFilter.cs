/*
 * Routes keyboard messages from the application's message loop to an IQKeyboardMessageFilter held
 * by the weak base class. SetFilter registers this instance with Application.AddMessageFilter, and
 * RemoveFilter unregisters it. The m_IsFilterSet flag makes repeated calls of either one do
 * nothing, so the instance is never registered twice. While registered, PreFilterMessage splits
 * key-down from key-up, system-key variants included, and passes the key, the control found for
 * the window handle and the raw message to the target. The target's boolean answer decides whether
 * the message is consumed.
 */
namespace Ralrinia.DevSuite.Components
{
    #region Using Directives

    using System.Windows.Forms;

    #endregion

    internal class QKeyboardMessageFilter : QWeakMessageFilter
    {
        /// <summary>
        /// Records whether this instance is registered with Application right now, which keeps
        /// SetFilter and RemoveFilter paired.
        /// </summary>
        private bool m_IsFilterSet;

        public QKeyboardMessageFilter(IQKeyboardMessageFilter filter)
            : base(filter) {}

        public bool IsFilterSet
        {
            get { return this.m_IsFilterSet; }
        }

        public void SetFilter()
        {
            if (!this.m_IsFilterSet)
            {
                Application.AddMessageFilter(this);
                this.m_IsFilterSet = true;
            }
        }

        public void RemoveFilter()
        {
            if (this.m_IsFilterSet)
            {
                Application.RemoveMessageFilter(this);
                this.m_IsFilterSet = false;
            }
        }

        #region IMessageFilter Members

        public override bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case NativeMethods.WM_KEYDOWN:
                case NativeMethods.WM_SYSKEYDOWN:
                case NativeMethods.WM_KEYUP:
                case NativeMethods.WM_SYSKEYUP:
                {
                    // Only a live, unfinalized weak target gets the message; otherwise the method
                    // falls through to false and dispatch continues.
                    if (!Finalized && IsAlive && Target != null)
                    {
                        Control control = Qdsa5.FromHandle(m.HWnd);

                        if (Target is IQKeyboardMessageFilter filter)
                        {
                            switch (m.Msg)
                            {
                                case NativeMethods.WM_KEYDOWN:
                                case NativeMethods.WM_SYSKEYDOWN:
                                    {
                                        // For key messages WParam holds the virtual-key code, so
                                        // casting it through int gives the Keys value with no
                                        // modifier bits.
                                        return filter.OnKeyDown((Keys)(int)m.WParam, control, m);
                                    }
                                case NativeMethods.WM_KEYUP:
                                case NativeMethods.WM_SYSKEYUP:
                                    {
                                        return filter.OnKeyUp((Keys)(int)m.WParam, control, m);
                                    }
                            }
                        }
                    }
                    break;
                }
            }
            // Returning false lets every non-keyboard message, and any keyboard message with no
            // usable target, go on to normal dispatch.
            return false;
        }

        #endregion
    }
}
