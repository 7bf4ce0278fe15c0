/*
 * Subclasses a form's window so that a main menu can react when the form is restored, minimized or
 * maximized. Weak event consumers follow the form's HandleCreated and HandleDestroyed events. On
 * creation the owner is notified and this window attaches to the new handle. On destruction the
 * owner is notified and the handle is released, so the subclass survives handle recreation.
 * WndProc runs default processing first, then passes a WM_SIZE state of 0 to 2 to the menu only
 * when it differs from the last state seen.
 */
namespace Ralrinia.DevSuite.Components
{
    #region Using Directives

    using System;
    using System.Windows.Forms;

    #endregion

    #region Form Subclasser

    internal sealed class QMainMenuFormNativeWindow : NativeWindow
    {
        private Qdsq m_EventConsumers;
        private Qdsas m_Owner;
        private IQMainMenu m_MainMenu;
        private Form m_Form;
        /// <summary>
        /// Holds the last WM_SIZE state that was passed on; it starts at 0, so a first
        /// SIZE_RESTORED is not reported.
        /// </summary>
        private int m_LastSizeState;

        public QMainMenuFormNativeWindow(Qdsas owner, IQMainMenu menu, Form form)
        {
            this.m_EventConsumers = new Qdsq();
            this.m_Owner = owner;
            this.m_MainMenu = menu;
            this.m_Form = form;

            m_EventConsumers.Add(new QWeakEventConsumer(new EventHandler(this.ParentForm_HandleCreated), this.m_Form, "HandleCreated"));
            m_EventConsumers.Add(new QWeakEventConsumer(new EventHandler(this.ParentForm_HandleDestroyed), this.m_Form, "HandleDestroyed"));

            // A form whose handle already exists will not raise HandleCreated again, so it is
            // attached here at once.
            if (form.Created)
                this.AssignHandle(form.Handle);
        }

        public Form ParentForm
        {
            get { return this.m_Form; }
        }

        protected override void WndProc (ref Message m)
        {
            base.WndProc(ref m);

            // WM_SIZE
            if (m.Msg == 0x0005)
            {
                int sizeState = m.WParam.ToInt32();
                // Repeated states are filtered out, for example 0 then 0 during successive
                // restored resizes; only a change such as 0 to 2 reaches the menu.
                if (sizeState != this.m_LastSizeState)
                {
                    this.m_LastSizeState = sizeState;
                    switch (sizeState)
                    {
                        case 0: // SIZE_RESTORED
                        case 1: // SIZE_MINIMIZED
                        case 2: // SIZE_MAXIMIZED
                        {
                            this.m_MainMenu.OnParentFormActivatedChanged(sizeState);
                            break;
                        }
                    }
                }
            }
        }

        private void ParentForm_HandleCreated(object sender, EventArgs e)
        {
            this.m_Owner.HandleRibbonFormCreated(this.m_Form);
            this.AssignHandle(this.m_Form.Handle);
        }

        private void ParentForm_HandleDestroyed(object sender, EventArgs e)
        {
            // The owner is notified before ReleaseHandle, while this window is still attached to
            // the form's handle.
            this.m_Owner.OnRibbonDestroyed(this);
            this.ReleaseHandle();
        }
    }

    #endregion
}
