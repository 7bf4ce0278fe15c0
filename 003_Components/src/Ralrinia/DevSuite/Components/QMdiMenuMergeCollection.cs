/*
 * Tracks the form that carries the main menu and, when that form is an MDI container, its active
 * MDI child. It also keeps the child's icon at the size IconSize asks for, and one
 * QMdiChildNativeWindow per child seen. Setting MenuWindow moves the menu and MDI-client
 * subclassing and the MdiChildActivate subscription to the new form. Each activation then updates
 * the active child and its icon, lists the child, and calls RefreshMdiChild on the main menu.
 * Child wrappers list themselves again when their handle is created and leave when it is
 * destroyed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components
{
	internal sealed class QMdiMenuMergeCollection
	{
		private IQMainMenu m_mainMenu;
		private QMenuNativeWindow m_menuForm = null;
		private Form m_menuWindow = null;
		private Icon m_activeIcon = null;
		/// <summary>
		/// True when m_activeIcon is a resized copy made here, which must therefore be disposed
		/// here.
		/// </summary>
		private bool m_activeIconCopied = false;
		private Size m_iconSize;
		private QWeakEventConsumerCollection m_eventHolder;
		private QMdiClientNativeWindow m_mdiClientWindow;
		private ArrayList m_menuWindowCollection;
		private Form m_menuChild;
		private EventHandler m_mdiChildActivateHandler;

		#region properties

		/// <summary>
		/// Returns the menu window only while it exists, is not disposed and is an MDI container;
		/// otherwise null.
		/// </summary>
		public Form MdiContainer
		{
			get
			{
				if (this.m_menuWindow != null)
				{
					if (!this.m_menuWindow.IsDisposed)
					{
						if (this.m_menuWindow.IsMdiContainer)
						{
							return this.MenuWindow;
						}
					}
				}

				return null;
			}
		}

		public Form MenuWindow
		{
			get
			{
				return this.m_menuWindow;
			}

			set
			{
				this.SetMenuWindow(value);
			}
		}

		public Icon ActiveIcon
		{
			get
			{
				return this.m_activeIcon;
			}
		}

		public Size IconSize
		{
			set
			{
				// Only a changed size rebuilds the active icon.
				if (this.m_iconSize != value)
				{
					this.m_iconSize = value;
					this.UpdateActiveIcon();
				}
			}
		}

		public Form ActiveChild
		{
			get
			{
				return this.m_menuChild;
			}
		}

		#endregion

		/// <summary>
		/// Makes sure the MDI client of the menu window is wrapped by a QMdiClientNativeWindow. A
		/// wrapper already on the same client is kept, and one on another client is released and
		/// replaced. When no client is found, no wrapper remains, and non-MDI menu windows are left
		/// alone.
		/// </summary>
		public void AttachMdiClient()
		{
			if (this.m_menuWindow != null)
			{
				if (!this.m_menuWindow.IsMdiContainer)
				{
					return;
				}

				Control ctrl = QControlHelper.GetMdiClient(this.m_menuWindow);

				if (this.m_mdiClientWindow != null)
				{
					if (this.m_mdiClientWindow.MdiClient == ctrl)
					{
						return;
					}

					this.m_mdiClientWindow.ReleaseHandle();
					this.m_mdiClientWindow = null;
				}

				if (ctrl != null)
				{
					if (this.m_mdiClientWindow == null)
					{
						this.m_mdiClientWindow = new QMdiClientNativeWindow(ctrl);
					}
				}
			}
		}

		private void SetMenuWindow(Form menuWindow)
		{
			// Order matters: the old form's client and menu wrappers release their handles, and
			// its MdiChildActivate subscription is dropped, before the new form is hooked. After
			// that, messages and activations from the old form no longer reach the main menu.
			if (this.m_menuWindow == menuWindow)
			{
				return;
			}

			if (this.m_menuWindow != null)
			{
				if (this.m_mdiClientWindow != null)
				{
					this.m_mdiClientWindow.ReleaseHandle();
				}

				if (this.m_menuForm != null)
				{
					this.m_menuForm.ReleaseHandle();
				}

				this.m_eventHolder.RemoveConsumer(this.m_mdiChildActivateHandler);
			}

			this.m_menuWindow = menuWindow;

			if (menuWindow != null)
			{
				this.m_menuForm = new QMenuNativeWindow(this.m_mainMenu, this.m_menuWindow);

				if (menuWindow.IsMdiContainer)
				{
					this.AttachMdiClient();
				}

				this.m_eventHolder.AddConsumer(new QWeakEventConsumer(this.m_mdiChildActivateHandler, menuWindow, "MdiChildActivate"));
				// The form's current active child is picked up at once, since MdiChildActivate
				// reports only later changes.
				this.SetActiveChild(menuWindow.ActiveMdiChild);
			}
		}

		public void UpdateActiveIcon()
		{
			// A copy made before is this collection's own and is disposed; a child's own icon is
			// left to the child.
			if (this.m_activeIconCopied)
			{
				this.m_activeIcon.Dispose();
				this.m_activeIcon = null;
				this.m_activeIconCopied = false;
			}
			// Example: a child with a 32x32 icon and IconSize 16x16 gets a new 16x16 copy owned
			// here. With IconSize 32x32, the child's icon itself is shared.
			if (this.m_menuChild != null)
			{
				if (this.m_menuChild.Icon != null)
				{
					if (this.m_menuChild.Icon.Size != this.m_iconSize)
					{
						this.m_activeIcon = new Icon(this.m_menuChild.Icon, this.m_iconSize);
						this.m_activeIconCopied = true;
					}
					else
					{
						this.m_activeIcon = this.m_menuChild.Icon;
					}
				}
			}
			else
			{
				this.m_activeIcon = null;
			}
		}

		/// <summary>
		/// Linear search by form reference. Duplicates do not arise, because AddMenuChild checks
		/// first.
		/// </summary>
		private QMdiChildNativeWindow FindMenuChild(Form menuChild)
		{
			if (this.m_menuWindowCollection != null)
			{
				for (int i = 0; i < this.m_menuWindowCollection.Count; i++)
				{
					QMdiChildNativeWindow qMenuChild = (QMdiChildNativeWindow)this.m_menuWindowCollection[i];

					if (qMenuChild.MenuChild == menuChild)
					{
						return qMenuChild;
					}
				}
			}

			return null;
		}

		internal bool ContainsMenuChild(Form menuChild)
		{
			return (this.FindMenuChild(menuChild) != null);
		}

		internal void AddMenuChild(Form menuChild)
		{
			if (!this.ContainsMenuChild(menuChild))
			{
				if (this.m_menuWindowCollection == null)
				{
					this.m_menuWindowCollection = new ArrayList();
				}

				// Creating the wrapper subscribes it to the child's handle events and subclasses
				// the child if its handle already exists.
				QMdiChildNativeWindow qMenuChild = new QMdiChildNativeWindow(this, this.m_mainMenu, menuChild);
			
				this.m_menuWindowCollection.Add(qMenuChild);
			}
		}

		internal void RemoveMenuChild(QMdiChildNativeWindow qMenuChild)
		{
			if (this.m_menuWindowCollection != null)
			{
				if (this.m_menuWindowCollection.Contains(qMenuChild))
				{
					this.m_menuWindowCollection.Remove(qMenuChild);
				}
			}
		}

		private void SetActiveChild(Form menuChild)
		{
			this.m_menuChild = menuChild;
			
			this.UpdateActiveIcon();

			if (this.m_menuChild != null)
			{
				this.AddMenuChild(this.m_menuChild);
			}
		}

		/// <summary>
		/// Runs on MdiChildActivate of the menu window. The active child is re-read only while the
		/// menu window is still a valid MDI container, but the main menu is refreshed in every
		/// case.
		/// </summary>
		private void MdiChildActivate(object sender, EventArgs e)
		{
			if (this.MdiContainer != null)
			{
				this.SetActiveChild(this.MdiContainer.ActiveMdiChild);
			}

			m_mainMenu.RefreshMdiChild();	
		}
	}
}
