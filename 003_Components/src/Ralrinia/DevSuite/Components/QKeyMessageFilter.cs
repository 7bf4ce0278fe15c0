/*
 * Application-wide message filter that forwards keyboard messages to a listener held through
 * QWeakMessageFilter. Install and Uninstall add it to and remove it from the WinForms message
 * loop's filter list, and a flag makes repeated calls do nothing. Key-down and system-key-down go
 * to the listener's InputMessageFilter, and key-up and system-key-up go to
 * ActualInputMessageFilter. Each call also receives the message's target window converted to a
 * Control, and the listener's answer decides whether the message is swallowed.
 */
namespace  Ralrinia.DevSuite.Components
    {
    internal class QKeyMessageFilter: Components.QWeakMessageFilter
        {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;

        private bool installed;
        
        public QKeyMessageFilter(Components.IQKeyboardMessageFilter listener): base(listener)
            {
                
            }

        public bool IsInstalled
            {
            get
                {
                return this.installed;
                }
            }

        public void Install()
            {
            if(!this.installed)
                {
                // AddMessageFilter registers with the message loop of the calling thread, so the
                // filter sees only messages of that thread's loop.
                System.Windows.Forms.Application.AddMessageFilter(this);
                this.installed = true;
                }
            }

        public void Uninstall()
            {
            if(this.installed)
                {
                System.Windows.Forms.Application.RemoveMessageFilter(this);
                this.installed = false;
                }
            }

        //if returns true, the message will be swallowed.
        public override bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
            if(m.Msg == WM_KEYDOWN ||
               m.Msg == WM_KEYUP ||
               m.Msg == WM_SYSKEYDOWN ||
               m.Msg == WM_SYSKEYUP)
                {
                // Nothing is forwarded once the base reports the filter finalized or its target no
                // longer alive. Every other message, or a missing listener, falls through to
                // returning false.
                if(!this.Finalized && this.IsAlive && this.Target != null)
                    {
                        System.Windows.Forms.Control control;

                        Components.IQKeyboardMessageFilter listener = this.Target as Components.IQKeyboardMessageFilter;

                        if(listener != null)
                            {
                            switch (m.Msg)
                                {
                                    case WM_KEYDOWN:
                                    case WM_SYSKEYDOWN:
                                        control = QControlHelper.ConvertToControl(m.HWnd);
                                        // For these messages WParam is the virtual-key code, so it
                                        // casts straight to Keys without modifier bits.
                                        return listener.InputMessageFilter((System.Windows.Forms.Keys)(int)m.WParam, control, m);

                                    case WM_KEYUP:
                                    case WM_SYSKEYUP:
                                        control = QControlHelper.ConvertToControl(m.HWnd);
                                        return listener.ActualInputMessageFilter((System.Windows.Forms.Keys)(int)m.WParam, control, m);
                                }
                            }

                    }
                }

            //return false to let the message pass
            return false;
            }
        }
    }
