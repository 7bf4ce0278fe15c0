/*
 * Subclasses an MDI client control and drops its WM_MDISETMENU and WM_MDIREFRESHMENU messages so
 * they never reach its default handling, while every other message passes through. The wrapper
 * follows the control's handle through weakly held HandleCreated and HandleDestroyed handlers, and
 * QMdiMenuMergeCollection creates and releases it.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components
{
    internal sealed class QMdiClientNativeWindow : NativeWindow
    {
        private const int WM_MDISETMENU = 0x0230;
        private const int WM_MDIREFRESHMENU = 0x0234;

        private Control m_mdiClient;
        private QWeakEventConsumerCollection m_eventHolder;

        public QMdiClientNativeWindow(Control mdiClient)
        {
            this.m_eventHolder = new QWeakEventConsumerCollection();
            this.m_mdiClient = mdiClient;

            this.m_eventHolder.AddConsumer(new QWeakEventConsumer(new EventHandler(this.HandleCreated), this.m_mdiClient, "HandleCreated"));
            this.m_eventHolder.AddConsumer(new QWeakEventConsumer(new EventHandler(this.HandleDestroyed), this.m_mdiClient, "HandleDestroyed"));

            if (this.m_mdiClient.Created)
            {
                this.AssignHandle(this.m_mdiClient.Handle);
            }
        }

        public Control MdiClient
        {
            get
            {
                return this.m_mdiClient;
            }
        }

        protected override void WndProc(ref Message m)
        {
            int msg = m.Msg;

            switch (msg)
            {
                // Both messages end here without base handling and with m.Result left as it came,
                // so the client neither sets nor refreshes the frame's menu bar.
                case WM_MDISETMENU:
                case WM_MDIREFRESHMENU:
                    {
                        break;
                    }

                default:
                    {
                        base.WndProc(ref m);

                        break;
                    }
            }
        }

        private void HandleCreated(object sender, EventArgs e)
        {
            this.AssignHandle(this.m_mdiClient.Handle);
        }

        private void HandleDestroyed(object sender, EventArgs e)
        {
            this.ReleaseHandle();
        }
    }
}
