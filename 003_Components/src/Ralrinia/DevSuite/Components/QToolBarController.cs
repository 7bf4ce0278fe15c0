using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.IO.IsolatedStorage;
namespace Ralrinia.DevSuite.Components
{
	/// <exclude/>
	internal class QToolBarController
	{
		private Qdsp eventConsumers;
		private IQToolBar toolBar;
		private Rectangle bounds;
		private int locationValue;
		private int neighbPixels;
		private Point mouseLocationOnToolBar;

		private QFloatingMenu menu;

		public QToolBarController(IQToolBar toolBar)
			: base()
		{
			eventConsumers=new Qdsp();
			this.toolBar=toolBar;

		}

		#region Properties
		public IQToolBar ToolBar
		{
			get
			{
				return toolBar;
			}
		}
		public QMenuItemContainer MenuItemContainer
		{
			get
			{
				if(!(toolBar is QMenuItemContainer)) return null;
				return (QMenuItemContainer)toolBar;
			}
		}

		public Rectangle Bounds2
		{
			get
			{
				return bounds;
			}
			set
			{
				bounds=value;
			}
		}

		public Point MouseLocationOnToolBar
		{
			get
			{
				return mouseLocationOnToolBar;
			}
			set
			{
				mouseLocationOnToolBar=value;
			}
		}

		public int LocationValue
		{
			get
			{
				return locationValue;
			}
			set
			{
				locationValue=value;
			}
		}

		public int Neighbpixels
		{
			get
			{
				return neighbPixels;
			}
			set
			{
				neighbPixels=value;
			}
		}

		#endregion

		public void ShowCustomizeMenu()
		{
			if(MenuItemContainer!=null)
			{
				QMenuItemContainer container=MenuItemContainer;
				this.Menu.Configuration=container.ChildMenuConfigurationBase;
				this.Menu.ColorScheme=container.ColorScheme;
				this.Menu.Font=container.Font;

				this.Menu.Items.Clear();
				// Only items after the last command that fits on the toolbar go in, so this menu
				// lists just the overflow commands.
				for(int i=container.LastShownCommand+1;i<container.Items.Count;i++)
				{
					QMenuItem item=container.Items[i];
					if(item.IsVisible)
					{
						// A separator is skipped while the menu is still empty, so the overflow
						// list never starts with one.
						if(this.Menu.MenuItems.Count>0||!item.IsSeparator)
						{
							QMenuItem copy=(QMenuItem)item.Clone(true);
							// Each copy is marked ExecuteOriginal, so the handlers below pass its
							// events on as events of the item it was cloned from.
							copy.SetAdditionalProperty(QMenuItemAdditionalPropertyType.CustomizePage,QCommandCopyType.ExecuteOriginal);
							this.Menu.Items.Add(copy);
						}
					}
				}
				if(ToolBar.ToolBarConfiguration.CanCustomize && ToolBar.ToolBarConfiguration.ShowDefaultCustomizeItems)
				{
					// A separator goes between the overflow commands and the customize entry, but
					// only when the menu already has items and its first one is not a separator.
					if(this.Menu.Items.Count>0&&!(this.Menu.Items[0].IsSeparator))
					{
						this.Menu.Items.Add(new QMenuItem(true));
					}
					QMenuItem customizeItem=new QMenuItem(ToolBar.ToolBarConfiguration.CustomizeItemTitle);

					// The host's customize submenu is used first; the container's own is used only
					// when the toolbar is not docked in a host.
					if(ToolBar.ToolBarHost!=null)
					{
						customizeItem.MenuItems.AddRange(ToolBar.ToolBarHost.RetrieveCustomizeMenu());
					}
					else if(MenuItemContainer!=null)
					{
						customizeItem.MenuItems.AddRange(MenuItemContainer.RetrieveCustomizeMenu());
					}

					this.Menu.Items.Add(customizeItem);
				}
			}
			// With no overflow items and no customize entry, nothing is shown.
			if(this.Menu.Items.Count>0)
			{
				Rectangle itemBounds=ToolBar.CustomizeItemBounds;
				Size requestedSize=this.Menu.CalculateRequestedSize();
				// The first guess puts the menu just below the customize button, with its left
				// edge lined up; the call below may move it to fit.
				Rectangle menuBounds=new Rectangle(itemBounds.Left,itemBounds.Bottom,requestedSize.Width,requestedSize.Height);

				QMenuPlacement area=QMenu.a(menuBounds,itemBounds,QRelativePositions.Above|QRelativePositions.Left,QCommandDirections.Down|QCommandDirections.Right,Qdsbp.a);
				this.Menu.ShowMenu(area.a(),itemBounds,area.c(),area.b());
			}
		}

		private void CreateMenu()
		{
			if(menu==null)
			{
				if(MenuItemContainer!=null)
					menu=new QFloatingMenu((IQCommandContainer)MenuItemContainer);
				else
				{
					menu=new QFloatingMenu();
				}
				// Menu events reach the container only through the handlers wired here.
				menu.BubbleEventsToCustomParent=false;
				menu.MenuItemMouseDown+=new QMenuMouseEventHandler(OnMenuItemMouseDown);
				menu.MenuItemMouseUp+=new QMenuMouseEventHandler(OnMenuItemMouseUp);
				menu.MenuItemSelected+=new QMenuEventHandler(OnMenuItemSelected);
				menu.MenuItemActivating+=new QMenuCancelEventHandler(OnMenuItemActivating);
				menu.MenuItemActivated+=new QMenuEventHandler(OnMenuItemActivated);
				menu.MenuShowing+=new QMenuCancelEventHandler(OnMenuShowing);
				menu.MenuShowed+=new QMenuEventHandler(OnMenuShowed);
				menu.PaintMenuItem+=new QPaintMenuItemEventHandler(OnPaintMenuItem);

				// When the menu's visibility changes, the container raises its customize-menu
				// showed or closed event.
				eventConsumers.a(new QWeakEventConsumer(new EventHandler(OnMenuVisibleChanged),menu,"VisibleChanged"));
			}
		}

		internal QFloatingMenu Menu
		{
			get
			{
				CreateMenu();
				return menu;
			}
		}

		internal bool MenuVisible
		{
			get
			{
				// Reading this never creates the menu, unlike the Menu property.
				return (menu!=null&&menu.Visible);
			}
		}

		/// <summary>
		/// The current host is checked first, so the toolbar stays put where hosts overlap. After
		/// that, only visible, enabled hosts placed directly on the form are searched.
		/// </summary>
		public virtual QToolBarHost FindToolBarHost(Form form,QToolBarHost currentHost,Point location)
		{
			if(form==null)
				return null;
			if(currentHost!=null&&currentHost.a(location))
				return currentHost;
			for(int i=0;i<form.Controls.Count;i++)
			{
				if((form.Controls[i] is QToolBarHost)&&form.Controls[i].Visible&&form.Controls[i].Enabled)
				{
					QToolBarHost host=(QToolBarHost)form.Controls[i];
					if(host.a(location))
						return host;
				}
			}
			return null;
		}

		/// <summary>
		/// A negative rowIndex or position means "not given". With neither given and the host
		/// already holding rows, the toolbar goes into the last row.
		/// </summary>
		public void SnapToLocation(QToolBarHost host,int rowIndex,int position,int requestedPosition)
		{
			if(host==null)
			{
				return;
			}
			QToolBarHost originalHost=ToolBar.ToolBarHost;
			int currentRowIndex=-1;
			bool noRow=rowIndex<0;
			bool noPosition=position<0;
			Qdsad row=host.Rows.a(rowIndex);
			if(ToolBar.ToolBarHost==host&&ToolBar.ParentToolBarRow!=null)
			{
				currentRowIndex=ToolBar.ParentToolBarRow.d();
				if((row==null&&currentRowIndex!=rowIndex)||noRow)
				{
					// When the toolbar is alone in its row, that row is moved to rowIndex instead
					// of leaving an empty row behind.
					if(!noRow&&ToolBar.ParentToolBarRow.i()==1)
					{
						row=ToolBar.ParentToolBarRow;
						ToolBar.ParentToolBarRow.a(rowIndex,true);
					}
					else
					{
						row=new Qdsad();
						host.Rows.a(rowIndex,row);
					}
				}
				if(row==ToolBar.ParentToolBarRow)
				{
					if(!noPosition)
						ToolBar.a(position,true);
				}
				else
				{
					row.a(position,ToolBar);
				}
			}
			else
			{
				if(noRow&&noPosition&&host.Rows.Count>0)
				{
					row=host.Rows.b(host.Rows.Count-1);
				}
				else if(row==null)
				{
					row=new Qdsad();
					host.Rows.a(rowIndex,row);
				}
				row.a(position,ToolBar);
			}
			// Moving the control between hosts happens only when the host changes, with layout
			// suspended so the move does not trigger a layout pass.
			if(originalHost!=host)
			{
				if(originalHost!=null)
				{
					originalHost.SuspendLayout();
					originalHost.Controls.Remove((Control)ToolBar);
					originalHost.ResumeLayout(false);
				}
				host.SuspendLayout();
				host.Controls.Add((Control)ToolBar);
				host.ResumeLayout(false);
			}
			ToolBar.OriginalToolBarRow=null;
			ToolBar.UserRequestedPosition=requestedPosition;
			ToolBar.ParentToolBarRow.d(ToolBar);
			ToolBar.ToolBarHost.b((IQToolBar)null);
			if(originalHost!=null&&originalHost!=host)
			{
				originalHost.b((IQToolBar)null);
			}
		}

		public bool MakeFloating(Point location)
		{
			// Returns false and changes nothing when the configuration forbids floating.
			if(ToolBar.ToolBarConfiguration.CanFloat)
			{
				if(!ToolBar.IsFloating)
				{
					// The floating form is made once and reused each time the toolbar floats
					// again.
					if(ToolBar.ToolBarForm==null)
					{
						ToolBar.ToolBarForm=new QToolBarForm(ToolBar,ToolBar.OwnerWindow);
						
					}
					if(ToolBar.ParentToolBarRow!=null)
					{
						ToolBar.ParentToolBarRow.g(ToolBar);
					}

					ToolBar.OriginalToolBarRow=null;
					ToolBar.ToolBarForm.Owner=ToolBar is QControl?((QControl)ToolBar).ParentForm:null;
					ToolBar.ToolBarForm.ColorScheme=ToolBar.ColorScheme;
					ToolBar.ToolBarForm.Controls.Add((Control)ToolBar);
					ToolBar.ToolBarForm.Location=location;
					ToolBar.ToolBarForm.Show();
				}
				else
				{
					ToolBar.ToolBarForm.Location=location;
				}

				return true;
			}
			return false;
		}

		public void MouseMoving(Point location)
		{
			// Subtracting the grab offset keeps the cursor on the same spot of the toolbar. Mouse
			// at (200,150) with a grab offset of (10,5) puts the toolbar at (190,145).
			Point newLocation=new Point(location.X-MouseLocationOnToolBar.X,location.Y-MouseLocationOnToolBar.Y);
			Point originalLocation=ToolBar.Bounds.Location;
			QToolBarHost originalHost=ToolBar.ToolBarHost;

			// A floating toolbar looks for hosts on its floating form's owner, because the
			// floating form is not the host form.
			Form form=(ToolBar.IsFloating)?ToolBar.ToolBarForm.Owner:((QControl)ToolBar).ParentForm;

			QToolBarHost host=FindToolBarHost(form,originalHost,location);

			if(host==null)
			{
				if(ToolBar.IsFloating)
				{
					// Only the location is set, so the floating form keeps its size.
					ToolBar.ToolBarForm.SetBounds(newLocation.X, newLocation.Y, 0, 0, BoundsSpecified.Location);
				}
				else
				{
					MakeFloating(newLocation);
				}
				return;
			}
			else if(ToolBar.IsFloating)
			{
				// The floating form is hidden and the toolbar taken out of it before the toolbar
				// is docked below.
				ToolBar.ToolBarForm.Visible=false;
				ToolBar.ToolBarForm.Controls.Remove((Control)ToolBar);
			}

			Qdsac insertLocation=host.b(location);
			Point clientLocation=host.PointToClient(newLocation);
			if(insertLocation.a()==null)
			{
				int rowIndex=insertLocation.b()==Qdsdk.d?host.Rows.d():0;
				int currentRowIndex=ToolBar.ParentToolBarRow!=null&&host.Rows.e(ToolBar.ParentToolBarRow)?ToolBar
					.ParentToolBarRow.d():-1;
				// No new row is made when the toolbar is already alone in its row and that row is
				// already at the target edge. Without this check, each mouse move would add an
				// empty row.
				if(!((ToolBar.ParentToolBarRow!=null&&ToolBar.ParentToolBarRow.i()<=1)&&((
					rowIndex!=host.Rows.c()||currentRowIndex==host.Rows.c())&&(rowIndex!=host.Rows.d()||currentRowIndex==host.Rows.a()))))
				{
					Qdsad newRow=new Qdsad();
					host.Rows.a(rowIndex,newRow);
					newRow.h(ToolBar);
				}
			}
			else
			{
				if(insertLocation.b()==Qdsdk.c)
				{
					if(insertLocation.a().a()||ToolBar.Stretched)
						insertLocation.a(Qdsdk.b);
				}
				if(insertLocation.b()==Qdsdk.b)
				{
					// The toolbar stays where it is when the target row is its own and it is the
					// only toolbar in it.
					if(insertLocation.a()!=ToolBar.ParentToolBarRow||(ToolBar.ParentToolBarRow!=null&&ToolBar
						.ParentToolBarRow.i()>1))
					{
						Qdsad rowBefore=new Qdsad();
						host.Rows.a(insertLocation.c(),rowBefore);
						rowBefore.h(ToolBar);
					}
				}
				else if(insertLocation.b()==Qdsdk.d)
				{
					if(insertLocation.a()!=ToolBar.ParentToolBarRow||(ToolBar.ParentToolBarRow!=null&&ToolBar
						.ParentToolBarRow.i()>1))
					{
						Qdsad rowAfter=new Qdsad();
						host.Rows.a(insertLocation.c()+1,rowAfter);
						rowAfter.h(ToolBar);
					}
				}
				else if(insertLocation.b()==Qdsdk.c)
				{
					int newIndex=insertLocation.a().b(clientLocation);
					int currentIndex=ToolBar.ToolBarPositionIndex;
					if(insertLocation.a()==ToolBar.ParentToolBarRow)
					{
						// In the same row, taking the toolbar out of its old slot shifts later
						// slots down by one. So with a current index of 1 and a target of 3, it
						// goes to 2. This is not done while the host is initializing.
						if(newIndex>currentIndex&&!ToolBar.ToolBarHost.Initializing)
						{
							newIndex--;
						}
						if(newIndex!=currentIndex)
						{
							ToolBar.a(newIndex,true);
						}
					}
					else
					{
						insertLocation.a().a(newIndex,ToolBar);
					}
				}
			}
			ToolBar.ParentToolBarRow.d(ToolBar);
			if(originalHost!=host)
			{
				ToolBar.OriginalToolBarRow=null;
				if(originalHost!=null)
				{
					originalHost.SuspendLayout();
					originalHost.Controls.Remove((Control)ToolBar);
					originalHost.ResumeLayout(false);
				}
				// Bounds are reset to the new host's orientation before the toolbar is added to
				// that host.
				ToolBar.a(new Rectangle(0,0,0,0),host.UsedOrientation,Qdso.a);
				host.SuspendLayout();
				host.Controls.Add((Control)ToolBar);
				host.ResumeLayout(false);
			}
			Bounds2=new Rectangle(clientLocation.X,clientLocation.Y,ToolBar.Bounds.Width,ToolBar.Bounds.Height);
			LocationValue=ToolBar.Horizontal?Bounds2.Left:Bounds2.Top;
			ToolBar.ToolBarHost.b(ToolBar);
			if(originalHost!=null&&originalHost!=host)
			{
				originalHost.b((IQToolBar)null);
				// A right-docked host that is now zero wide is laid out again by its parent.
				if(originalHost.Dock==DockStyle.Right&&originalHost.Width==0&&originalHost.Parent!=null)
				{
					originalHost.Parent.PerformLayout((Control)originalHost,"Bounds");
				}
			}
			if(originalHost==host)
			{
				ToolBar.ToolBarHost.Refresh();
			}
			// The value is read again after the layout calls above, since they can move the
			// toolbar.
			LocationValue=ToolBar.Horizontal?ToolBar.Bounds.Left:ToolBar.Bounds.Top;
			// Once the toolbar has actually moved, it no longer remembers its original row.
			if(ToolBar.Bounds.Location!=originalLocation)
			{
				ToolBar.OriginalToolBarRow=null;
			}
		}
		/// <summary>
		/// Items without the customize marks come back as no original and ExecuteOriginal, so their
		/// events go through unchanged.
		/// </summary>
		private static void GetOriginalCommand(QMenuItem menuItem,out QMenuItem originalItem,out QCommandCopyType copyType)
		{
			originalItem=null;
			copyType=QCommandCopyType.ExecuteOriginal;
			if(menuItem!=null)
			{
				object original=menuItem.GetAdditionalProperty(QMenuItemAdditionalPropertyType.OriginalCommandWhenCustomizing);
				object type=menuItem.GetAdditionalProperty(QMenuItemAdditionalPropertyType.CustomizePage);
				originalItem=original as QMenuItem;
				if(type is QCommandCopyType)
				{
					copyType=(QCommandCopyType)type;
				}
			}
		}		

		private void OnMenuItemSelected(object sender,QMenuEventArgs e)
		{
			QMenuItem originalItem=null;
			QCommandCopyType copyType=QCommandCopyType.ExecuteOriginal;
			GetOriginalCommand(e.MenuItem,out originalItem,out copyType);
			if(MenuItemContainer!=null)
			{
				if(originalItem!=null&&copyType==QCommandCopyType.ExecuteOriginal)
				{
					QMenuEventArgs args=new QMenuEventArgs(originalItem,e.ActivationType,e.Expanded);
					MenuItemContainer.a(args);
				}
				else
				{
					MenuItemContainer.a(e);
				}
			}
		}

		private void OnMenuItemActivating(object sender,QMenuCancelEventArgs e)
		{
			QMenuItem originalItem=null;
			QCommandCopyType copyType=QCommandCopyType.ExecuteOriginal;
			GetOriginalCommand(e.MenuItem,out originalItem,out copyType);
			if(MenuItemContainer!=null)
			{
				if(originalItem!=null&&copyType==QCommandCopyType.ExecuteOriginal)
				{
					QMenuCancelEventArgs args=new QMenuCancelEventArgs(originalItem,e.ActivationType,e.Cancel,e.Expanded);
					MenuItemContainer.b(args);
					// The original item's cancel decision is copied back, so the copy can be
					// stopped from activating.
					e.Cancel=args.Cancel;
				}
				else
				{
					MenuItemContainer.b(e);
				}
			}
		}

		private void OnMenuItemMouseUp(object sender,QMenuMouseEventArgs e)
		{
			QMenuItem originalItem=null;
			QCommandCopyType copyType=QCommandCopyType.ExecuteOriginal;
			GetOriginalCommand(e.MenuItem,out originalItem,out copyType);
			if(MenuItemContainer!=null)
			{
				if(originalItem!=null&&copyType==QCommandCopyType.ExecuteOriginal)
				{
					QMenuMouseEventArgs args=new QMenuMouseEventArgs(new MouseEventArgs(e.Button,e.Clicks,e.X,
						e.Y,e.Delta),originalItem);
					MenuItemContainer.a(args);
				}
				else if(originalItem!=null&&copyType==QCommandCopyType.CustomizeOriginal)
				{
					// In customize mode, a click toggles the check mark and sets whether the
					// original shows when personalized.
					e.MenuItem.Checked=!e.MenuItem.Checked;
					originalItem.VisibleWhenPersonalized=e.MenuItem.Checked;
					MenuItemContainer.a(e);
				}
				else
				{
					MenuItemContainer.a(e);
				}
			}
		}

		private void OnMenuItemMouseDown(object sender,QMenuMouseEventArgs e)
		{
			QMenuItem originalItem=null;
			QCommandCopyType copyType=QCommandCopyType.ExecuteOriginal;
			GetOriginalCommand(e.MenuItem,out originalItem,out copyType);
			if(MenuItemContainer!=null)
			{
				if(originalItem!=null&&copyType==QCommandCopyType.ExecuteOriginal)
				{
					QMenuMouseEventArgs args=new QMenuMouseEventArgs(new MouseEventArgs(e.Button,e.Clicks,e.X,
						e.Y,e.Delta),originalItem);
					MenuItemContainer.b(args);
				}
				else if(originalItem!=null&&copyType==QCommandCopyType.CustomizeOriginal)
					MenuItemContainer.b(e);
				else
					MenuItemContainer.b(e);
			}
		}

		private void OnMenuItemActivated(object sender,QMenuEventArgs e)
		{
			QMenuItem originalItem=null;
			QCommandCopyType copyType=QCommandCopyType.ExecuteOriginal;
			GetOriginalCommand(e.MenuItem,out originalItem,out copyType);
			if(MenuItemContainer!=null)
			{
				if(originalItem!=null&&copyType==QCommandCopyType.ExecuteOriginal)
				{
					QMenuEventArgs args=new QMenuEventArgs(originalItem,e.ActivationType,e.Expanded);
					MenuItemContainer.c(args);
				}
				else if(originalItem!=null&&copyType==QCommandCopyType.CustomizeOriginal)
					MenuItemContainer.c(e);
				else
					MenuItemContainer.c(e);
			}
		}

		private void OnMenuShowing(object sender,QMenuCancelEventArgs e)
		{
			QMenuItem originalItem=null;
			QCommandCopyType copyType=QCommandCopyType.ExecuteOriginal;
			GetOriginalCommand(e.MenuItem,out originalItem,out copyType);
			if(MenuItemContainer!=null)
			{
				if(originalItem!=null&&copyType==QCommandCopyType.ExecuteOriginal)
				{
					QMenuCancelEventArgs args=new QMenuCancelEventArgs(originalItem,e.ActivationType,e.Cancel,e.Expanded);
					MenuItemContainer.a(args);
					// The original item's cancel decision is copied back, so it can stop the menu
					// from showing.
					e.Cancel=args.Cancel;
				}
				else
				{
					MenuItemContainer.a(e);
				}
			}
		}

		private void OnMenuShowed(object sender,QMenuEventArgs e)
		{
			QMenuItem originalItem=null;
			QCommandCopyType copyType=QCommandCopyType.ExecuteOriginal;
			GetOriginalCommand(e.MenuItem,out originalItem,out copyType);
			if(MenuItemContainer!=null)
			{
				if(originalItem!=null&&copyType==QCommandCopyType.ExecuteOriginal)
				{
					QMenuEventArgs args=new QMenuEventArgs(originalItem,e.ActivationType,e.Expanded);
					MenuItemContainer.b(args);
				}
				else
				{
					MenuItemContainer.b(e);
				}
			}
		}

		private void OnPaintMenuItem(object sender,QPaintMenuItemEventArgs e)
		{
			if(MenuItemContainer!=null)
			{
				MenuItemContainer.a(e);
			}
		}

		private void OnMenuVisibleChanged(object sender,EventArgs e)
		{
			if(MenuItemContainer!=null)
			{
				if(((Control)sender).Visible)
					MenuItemContainer.RaiseCustomizeMenuShowed(EventArgs.Empty);
				else
					MenuItemContainer.RaiseCustomizeMenuClosed(EventArgs.Empty);
			}
		}
	}
}
