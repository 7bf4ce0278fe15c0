/*
 * Subclasses the window of one MDI child form so the main menu learns when the child is restored,
 * minimized or maximized. Each instance is created and listed by QMdiMenuMergeCollection and
 * follows its form's handle through weakly held HandleCreated and HandleDestroyed handlers. It
 * removes itself from that collection when the form's handle goes away for good.
 */
using System;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components
{
    internal sealed class QMdiChildNativeWindow : NativeWindow
    {
        private const int WM_SIZE = 0x0005;
        private const int SIZE_RESTORED = 0;
        private const int SIZE_MINIMIZED = 1;
        private const int SIZE_MAXIMIZED = 2;

        private QWeakEventConsumerCollection m_eventHolder;
        private QMdiMenuMergeCollection m_mdiMenuMergeCollection;
        private IQMainMenu m_mainMenu;
        private Form m_menuChild;
        /// <summary>
        /// Last WM_SIZE type seen. It starts at 0, the value of SIZE_RESTORED, so an initial
        /// restored size is not reported.
        /// </summary>
        private int m_windowState;

        public QMdiChildNativeWindow(QMdiMenuMergeCollection mdiMenuMergeCollection, IQMainMenu mainMenu, Form menuChild)
        {
            this.m_eventHolder = new QWeakEventConsumerCollection();
            this.m_mdiMenuMergeCollection = mdiMenuMergeCollection;
            this.m_mainMenu = mainMenu;
            this.m_menuChild = menuChild;

            this.m_eventHolder.AddConsumer(new QWeakEventConsumer(new EventHandler(this.HandleCreated), this.m_menuChild, "HandleCreated"));
            this.m_eventHolder.AddConsumer(new QWeakEventConsumer(new EventHandler(this.HandleDestroyed), this.m_menuChild, "HandleDestroyed"));

            // A form whose handle already exists is subclassed now; otherwise HandleCreated does
            // it later.
            if (menuChild.Created)
            {
                this.AssignHandle(menuChild.Handle);
            }
        }

        public Form MenuChild
        {
            get { return this.m_menuChild; }
        }

        protected override void WndProc(ref Message m)
        {
            // The message is handled normally first, so the child has already resized when the
            // menu is told.
            base.WndProc(ref m);

            if (m.Msg == WM_SIZE)
            {
                int flags = (int)m.WParam;

                // Only changes are reported: maximized followed by maximized again calls
                // WindowStateChanged once, while maximized followed by restored calls it twice.
                // Any other size type is recorded without being reported, so a later change from
                // it back to one of the three is reported.
                if (flags != this.m_windowState)
                {
                    this.m_windowState = flags;

                    switch (flags)
                    {
                        case SIZE_RESTORED:
                        case SIZE_MINIMIZED:
                        case SIZE_MAXIMIZED:
                            this.m_mainMenu.WindowStateChanged(flags);

                            break;
                    }
                }
            }
        }

        private void HandleCreated(object sender, EventArgs e)
        {
            // After handle re-creation this wrapper is still listed, so AddMenuChild ignores the
            // child and this wrapper takes the new handle.
            this.m_mdiMenuMergeCollection.AddMenuChild(this.m_menuChild);

            this.AssignHandle(this.m_menuChild.Handle);
        }

        private void HandleDestroyed(object sender, EventArgs e)
        {
            // Unless the handle is being re-created, the wrapper leaves the collection before
            // releasing its handle, so FindMenuChild no longer returns it.
            if (!this.m_menuChild.RecreatingHandle)
            {
                this.m_mdiMenuMergeCollection.RemoveMenuChild(this);
            }

            this.ReleaseHandle();
        }
    }
}
