/*
 * A hidden native window that listens for the broadcasts Windows sends when system colors or the
 * visual theme change. It raises them as ThemeChanged and SystemColorsChanged to subscribers held
 * through QWeakDelegate. One shared instance is created with the class and exposed as
 * DefaultInstance. Each notification is raised before the message gets its default handling.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components
{
    internal sealed class QSystemEventWindow : NativeWindow, IQWeakEventPublisher
    {
        private const int WM_SYSCOLORCHANGE = 0x0015;
        private const int WM_THEMECHANGED = 0x031A;

        private QWeakDelegate m_onThemeChanged;
        private QWeakDelegate m_onSystemColorsChanged;
        /// <summary>
        /// Passed to QWeakDelegate.add and reported through IQWeakEventPublisher. This class sets
        /// it to true and never changes it.
        /// </summary>
        private bool m_isAlive = true;

        internal QSystemEventWindow()
        {
            // Default CreateParams give a top-level window with no parent and no visible style;
            // being top-level is what lets it receive these broadcasts.
            CreateParams cp = new CreateParams();

            this.CreateHandle(cp);
        }

        public event EventHandler ThemeChanged
        {
            add { this.m_onThemeChanged = QWeakDelegate.add(this.m_onThemeChanged, value, this.m_isAlive); }
            remove { this.m_onThemeChanged = QWeakDelegate.Remove(this.m_onThemeChanged, value); }
        }

        public event EventHandler SystemColorsChanged
        {
            add { this.m_onSystemColorsChanged = QWeakDelegate.add(this.m_onSystemColorsChanged, value, this.m_isAlive); }
            remove { this.m_onSystemColorsChanged = QWeakDelegate.Remove(this.m_onSystemColorsChanged, value); }
        }

        public bool IsAlive
        {
            get { return this.m_isAlive; }
        }

        #region IQWeakEventPublisher Members

        bool IQWeakEventPublisher.IsAlive()
		        {
            return this.IsAlive;
		        }

        #endregion

        public static QSystemEventWindow DefaultInstance
        {
            get { return s_defaultInstance; }
        }

        protected override void WndProc(ref Message m)
        {
            int msg = m.Msg;

            switch (msg)
            {
                case WM_SYSCOLORCHANGE:
                    {
                        this.OnSystemColorsChanged(EventArgs.Empty);

                        break;
                    }

                case WM_THEMECHANGED:
                    {
                        this.OnThemeChanged(EventArgs.Empty);

                        break;
                    }
            }

            base.WndProc(ref m);
        }

        private void OnThemeChanged(EventArgs e)
        {
            // CallEvent returns the delegate list to keep, which replaces the stored one.
            this.m_onThemeChanged = QWeakDelegate.CallEvent(this.m_onThemeChanged, new object[] {this, e});
        }

        private void OnSystemColorsChanged(EventArgs e)
        {
            this.m_onSystemColorsChanged = QWeakDelegate.CallEvent(this.m_onSystemColorsChanged, new object[] { this, e });
        }

        /// <summary>
        /// Created by the static initializer when the type is initialized. The window belongs to
        /// the thread that does that, and its messages arrive through that thread's message loop.
        /// </summary>
        private static QSystemEventWindow s_defaultInstance = new QSystemEventWindow();
    }
}
