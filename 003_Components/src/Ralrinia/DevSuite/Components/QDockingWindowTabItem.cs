/*
 * Wraps one docking window as a tab item that also stores its caption layout. Inside a group,
 * selecting the item first deselects all items of that group, so at most one stays selected. Items
 * with no group always report themselves selected.
 */
using System.Drawing;

namespace Ralrinia.DevSuite.Components
{
	/// <summary>
	/// One docking-window tab item, optionally attached to a QDockingWindowTabGroup group.
	/// </summary>
	internal class QDockingWindowTabItem : IQDockingWindowItem
	{
		private QDockingWindowTabGroup _qdockingWindowProviders;
		private bool _selected;
		public QDockingWindow DockingWindow;
		public Rectangle CaptionBounds;
		public bool CaptionOver;
		public int CaptionWidth;
		public QDockingWindowTabItem(QDockingWindow dockingWindow, QDockingWindowTabGroup providers)
		{
			_qdockingWindowProviders = providers;
			DockingWindow = dockingWindow;
		}

		public bool Selected
		{
			get 
			{ 
				// Without a group the stored flag is ignored and the result is always true.
				return _qdockingWindowProviders == null || _selected;
			}
			set 
			{ 
				// Re-setting the same value returns early, so the group's Clear only runs on a
				// real change to selected.
				if (_selected == value) return;
				
				if (value && _qdockingWindowProviders != null) 
				{
					_qdockingWindowProviders.Clear ();
				}
				_selected = value;
			}
		}
		
		public bool IsVisible
		{
			get { return false; }
		}
		
		bool IQDockingWindowItem.IsVisible
		{
			get { return this.IsVisible; }
		}
		
		public int Count
		{
			get { return 1; }
		}
		
		public bool IsAttached
		{
			get { return _qdockingWindowProviders != null; }
		}
		
		public QDockingWindowTabGroup Providers
		{
			get { return _qdockingWindowProviders; }
		}
	}
}
