/*
 * Subclasses the form that carries the main menu so keyboard menu activation and deactivation go
 * to the menu code. System-command requests for keyboard menu activation go to the main menu's
 * ActualWndProc instead of default handling. When the form becomes inactive, the main menu's
 * BaseWndProc gets the window being activated, and all other messages take the normal path. The
 * handle follows the form through weakly held HandleCreated and HandleDestroyed handlers.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components
{
    internal sealed class QMenuNativeWindow : NativeWindow
    {
        private const int WM_ACTIVATE = 0x0006;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int WA_INACTIVE = 0;
        private const int SC_KEYMENU = 0xF100;
        private const int SC_MASK = 0xFFF0;

        private IQMainMenu m_mainMenu;
        private Form m_menuWindow;
        private QWeakEventConsumerCollection m_eventHolder;

        public QMenuNativeWindow(IQMainMenu mainMenu, Form menuWindow)
        {
            this.m_eventHolder = new QWeakEventConsumerCollection();
            this.m_mainMenu = mainMenu;
            this.m_menuWindow = menuWindow;

            this.m_eventHolder.AddConsumer(new QWeakEventConsumer(new EventHandler(this.HandleCreated), this.m_menuWindow, "HandleCreated"));
            this.m_eventHolder.AddConsumer(new QWeakEventConsumer(new EventHandler(this.HandleDestroyed), this.m_menuWindow, "HandleDestroyed"));

            if (this.m_menuWindow.IsHandleCreated)
            {
                this.AssignHandle(this.m_menuWindow.Handle);
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SYSCOMMAND:
                    {
                        // Win32 uses the low four bits of a system-command wParam internally, so
                        // they are masked off before comparing with SC_KEYMENU.
                        int wParam = m.WParam.ToInt32() & SC_MASK;

                        switch (wParam)
                        {
                            case SC_KEYMENU:
                                this.m_mainMenu.ActualWndProc(ref m);
                                // The return skips base handling, so the default menu activation
                                // by Alt or F10 does not happen.
                                return;
                        }

                        break;
                    }

                case WM_ACTIVATE:
                    {
                        // Only the low word carries the activation state, and the high word is
                        // dropped, so a wParam of 0x00010000 still counts as inactive. LParam here
                        // is the window being activated, which may be zero, and base handling
                        // still runs afterwards.
                        int activation = m.WParam.ToInt32() & 0xFFFF;

                        if (activation == WA_INACTIVE)
                        {
                            this.m_mainMenu.BaseWndProc(m.LParam);
                        }

                        break;
                    }
            }

            base.WndProc(ref m);
        }

        private void HandleCreated(object sender, EventArgs e)
        {
            this.AssignHandle(this.m_menuWindow.Handle);
        }

        private void HandleDestroyed(object sender, EventArgs e)
        {
            this.ReleaseHandle();
        }
    }
}
