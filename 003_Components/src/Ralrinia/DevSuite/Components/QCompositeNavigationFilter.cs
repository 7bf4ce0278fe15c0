/*
 * Describes a search criterion for moving through composite parts. The option flags pick which
 * criteria are active, and the stored key, part type, image index and item type hold the values
 * they use. Each constructor sets the options plus only the values it takes, so the other values
 * keep their field defaults. After construction, only ImageIndex and ItemType can change.
 * PartVisibilitySelection turns the Visible and Enabled options into the selection that
 * QCompositeUtils passes to IsVisible while it walks the part tree.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Ralrinia.DevSuite.Components
{
	[Flags()]
	internal enum QCompositeNavigationFilterOptions
	{
		None = 0,
		ItemType = 1,
		Visible = 2,
		Enabled = 4,
		ImageIndex = 8,
		ShortcutOrAccessKey = 16,
		PartType = 32,

		/// <summary>
		/// ~0 sets every bit, including bits that no named option uses.
		/// </summary>
		All = ~0
	}
	internal class QCompositeNavigationFilter
	{
		/// <summary>
		/// With no options selected, the stored values below are present but switched off.
		/// </summary>
		private QCompositeNavigationFilterOptions _selection = QCompositeNavigationFilterOptions.None;
		private Keys _keys = Keys.None;
		/// <summary>
		/// Default part type used by every constructor that takes no Type argument.
		/// </summary>
		private Type _partType = typeof(System.Windows.Forms.Control);
		/// <summary>
		/// -1 is the default for constructors without an image index, matching the DefaultValue on
		/// ImageIndex.
		/// </summary>
		private int _imageIndex = -1;
		private int _itemType = 0;

		public QCompositeNavigationFilter()
		{
		}
		public QCompositeNavigationFilter(QCompositeNavigationFilterOptions options, Keys keys)
		{
			this._keys = keys;
			this._selection = options;
		}
		public QCompositeNavigationFilter(QCompositeNavigationFilterOptions options, Type desiredPartType)
		{
			this._partType = desiredPartType;
			this._selection = options;
		}
		public QCompositeNavigationFilter(QCompositeNavigationFilterOptions options, int imageIndex)
		{
			this._imageIndex = imageIndex;
			this._selection = options;
		}
		public QCompositeNavigationFilter(QCompositeNavigationFilterOptions options, int imageIndex, int itemType)
		{
			this._itemType = itemType;
			this._imageIndex = imageIndex;
			this._selection = options;
		}
		public QCompositeNavigationFilter(QCompositeNavigationFilterOptions options, Type desiredPartType, int itemType)
		{
			this._itemType = itemType;
			this._partType = desiredPartType;
			this._selection = options;
		}

		[DefaultValue(typeof(Keys), "None")]
		public Keys ShortcutOrAccesKeys
		{
			get
			{
				return this._keys;
			}
		}
		public Type DesiredPartType
		{
			get
			{
				return this._partType;
			}
		}
		[DefaultValue(typeof(int), "-1")]
		public int ImageIndex
		{
			get
			{
				return this._imageIndex;
			}
			set
			{
				this._imageIndex = value;
			}
		}
		public int ItemType
		{
			get
			{
				return this._itemType;
			}
			set
			{
				this._itemType = value;
			}
		}
		public QCompositeNavigationFilterOptions SelectionOptions
		{
			get
			{
				return this._selection;
			}
		}

		public QPartVisibilitySelectionTypes PartVisibilitySelection
		{
			get
			{
				// set the respective flags
				QPartVisibilitySelectionTypes partVisibilitySelection = QPartVisibilitySelectionTypes.None;
				// Enabled adds both ParentEnabled and Enabled, so a part also needs enabled
				// ancestors. Visible adds Visible, and the other options add nothing. For example,
				// ShortcutOrAccessKey | Visible | Enabled yields ParentEnabled | Enabled |
				// Visible.
				if ((this.SelectionOptions & QCompositeNavigationFilterOptions.Enabled) != 0)
				{
					partVisibilitySelection |= QPartVisibilitySelectionTypes.ParentEnabled;
					partVisibilitySelection |= QPartVisibilitySelectionTypes.Enabled;
				}
				if ((this.SelectionOptions & QCompositeNavigationFilterOptions.Visible) != 0)
					partVisibilitySelection |= QPartVisibilitySelectionTypes.Visible;
				return partVisibilitySelection;
			}
		}
	}
}
