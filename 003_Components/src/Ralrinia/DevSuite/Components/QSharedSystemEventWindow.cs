/*
 * Keeps one process-wide hidden window that turns the system broadcasts WM_SYSCOLORCHANGE and
 * WM_THEMECHANGED into SystemColorsChanged and ThemeChanged events. The static instance creates
 * its handle in its constructor with default CreateParams, giving a parentless window, so it can
 * receive messages as soon as the type is first used. Subscribers are kept in QWeakDelegate chains
 * through custom add and remove accessors. Each add, remove and raise stores back the chain that
 * QWeakDelegate returns. Messages go on to default processing after the event has fired.
 */
namespace Ralrinia.DevSuite.Components
{
    #region Using Directives

    using System;
    using System.Windows.Forms;

    #endregion

    internal sealed class QSharedSystemEventWindow : NativeWindow, IQWeakEventPublisher
    {
        private static QSharedSystemEventWindow _application = new QSharedSystemEventWindow();
        private QWeakDelegate _themeChangedDelegate;
        private QWeakDelegate _systemColorsChangedDelegate;
        /// <summary>
        /// Nothing in this class sets this to false; it is passed to AddDelegate and reported by
        /// both IsAlive members.
        /// </summary>
        private bool _isAlive = true;

        internal QSharedSystemEventWindow()
        {
            CreateParams createParams = new CreateParams();
            this.CreateHandle(createParams);
        }

        public event EventHandler ThemeChanged
        {
            add
            {
                // AddDelegate returns a chain that replaces the field, so the result must be
                // assigned back.
                this._themeChangedDelegate = QWeakDelegate.AddDelegate(this._themeChangedDelegate, value, this._isAlive);
            }
            remove
            {
                this._themeChangedDelegate = QWeakDelegate.RemoveDelegate(this._themeChangedDelegate, value);
            }
        }

        public event EventHandler SystemColorsChanged 
        {
            add
            {
                this._systemColorsChangedDelegate = QWeakDelegate.AddDelegate(this._systemColorsChangedDelegate, value, this._isAlive);
            }
            remove
            {
                this._systemColorsChangedDelegate = QWeakDelegate.RemoveDelegate(this._systemColorsChangedDelegate, value);
            }
        }    

        /// <summary>
        /// The explicit interface member forwards to the public property, so both views report the
        /// same state.
        /// </summary>
        bool IQWeakEventPublisher.IsAlive
        {
            get
            {
                return this.IsAlive;
            }
        }

        public bool IsAlive
        {
            get { return this._isAlive; }
        }

        public static QSharedSystemEventWindow Application
        {
            get { return _application; }
        }
        
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x0015: // WM_SYSCOLORCHANGE
                {
                    this.OnSystemColorsChanged(EventArgs.Empty);
                    break;
                }
                case 0x031A: // WM_THEMECHANGED
                {
                    this.OnThemeChanged(EventArgs.Empty);
                    break;
                }
            }
            // Default processing runs for every message, including the two handled here.
            base.WndProc(ref m);
        }
           
        private void OnThemeChanged(EventArgs e)
        {
            // Invoke returns the chain to keep, and it is stored back in place of the old one.
            this._themeChangedDelegate = QWeakDelegate.Invoke(this._themeChangedDelegate, this, e);
        }

        private void OnSystemColorsChanged(EventArgs e)
        {
            this._systemColorsChangedDelegate = QWeakDelegate.Invoke(this._systemColorsChangedDelegate, this, e);
        }
    }
}
