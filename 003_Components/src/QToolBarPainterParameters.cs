/*
 * Carries per-paint state for a toolbar painter, passed around as Qdse. It holds colors, images,
 * layout and item info, computed bounds (grip, content, more-items button, icon, MDI buttons), and
 * flags for floating, vertical, customizing and MDI-maximized modes. Callers set the values, and
 * the class itself computes nothing. Grip, more-items button and border start shown, both button
 * states start Normal, and the grip, content and more-items rectangles start empty.
 */
using System.Drawing;
using Ralrinia.DevSuite.Components;

internal class QToolBarPainterParameters : Qdse
{
	private Color backgroundColor;

	private int length;

	private int thickness;

	private int offset;

	/// <summary>
	/// The bitmap fields, and the icon below, hold whatever the caller assigns. Nothing here
	/// disposes them, so the caller keeps ownership and must keep them alive while the parameters
	/// are in use.
	/// </summary>
	private Bitmap backgroundImage;

	private Bitmap maskImage;

	private QSizingGripStyle sizingGripStyle;

	/// <summary>
	/// Stored as given; this class neither creates nor disposes the layout or item info.
	/// </summary>
	private Qdsaa layoutInfo;

	private Qdso itemInfo;

	private Rectangle gripBounds = Rectangle.Empty;

	private Rectangle contentBounds = Rectangle.Empty;

	private Rectangle moreItemsBounds = Rectangle.Empty;

	private QToolBarLayoutType layoutType;

	private bool isFloating;

	private bool isVertical;

	private bool hasMoreItems;

	private int rowIndex;

	private int rowHeight;

	private QPadding padding;

	private QSpacing spacing;

	private QPadding itemPadding;

	private QButtonState moreItemsButtonState = QButtonState.Normal;

	private QButtonState customizeButtonState = QButtonState.Normal;

	private QToolBarStyle toolBarStyle;

	private bool isCustomizing;

	private bool isMdiMaximized;

	private bool showGrip = true;

	private bool showMoreItemsButton = true;

	private bool showBorder = true;

	private Icon mdiChildIcon;

	private QPadding iconPadding;

	private Rectangle iconBounds;

	/// <summary>
	/// Shared reference to the MDI button set. Disposing it is left to its container, not to these
	/// parameters.
	/// </summary>
	private QMdiCaptionButtons mdiButtons;

	private QPadding mdiButtonsPadding;

	private Size mdiButtonSize;

	private Rectangle mdiButtonsBounds;

	public QToolBarPainterParameters()
	{
	}

	public Color BackgroundColor
	{
		get
		{
			return this.backgroundColor;
		}
		set
		{
			this.backgroundColor = value;
		}
	}

	public int Offset
	{
		get
		{
			return this.offset;
		}
		set
		{
			this.offset = value;
		}
	}

	public int Length
	{
		get
		{
			return this.length;
		}
		set
		{
			this.length = value;
		}
	}

	/// <summary>
	/// Thickness has only a setter; this class offers no getter for the stored value.
	/// </summary>
	public int Thickness
	{
		set
		{
			this.thickness = value;
		}
	}

	public Bitmap BackgroundImage
	{
		get
		{
			return this.backgroundImage;
		}
		set
		{
			this.backgroundImage = value;
		}
	}

	public Bitmap MaskImage
	{
		get
		{
			return this.maskImage;
		}
		set
		{
			this.maskImage = value;
		}
	}

	public QSizingGripStyle SizingGripStyle
	{
		get
		{
			return this.sizingGripStyle;
		}
		set
		{
			this.sizingGripStyle = value;
		}
	}

	public Qdsaa LayoutInfo
	{
		get
		{
			return this.layoutInfo;
		}
		set
		{
			this.layoutInfo = value;
		}
	}

	public Qdso ItemInfo
	{
		get
		{
			return this.itemInfo;
		}
		set
		{
			this.itemInfo = value;
		}
	}

	public Rectangle GripBounds
	{
		get
		{
			return this.gripBounds;
		}
		set
		{
			this.gripBounds = value;
		}
	}

	public Rectangle ContentBounds
	{
		get
		{
			return this.contentBounds;
		}
		set
		{
			this.contentBounds = value;
		}
	}

	public Rectangle MoreItemsBounds
	{
		get
		{
			return this.moreItemsBounds;
		}
		set
		{
			this.moreItemsBounds = value;
		}
	}

	public QToolBarLayoutType LayoutType
	{
		get
		{
			return this.layoutType;
		}
		set
		{
			this.layoutType = value;
		}
	}

	public bool IsFloating
	{
		get
		{
			return this.isFloating;
		}
		set
		{
			this.isFloating = value;
		}
	}

	public bool IsVertical
	{
		get
		{
			return this.isVertical;
		}
		set
		{
			this.isVertical = value;
		}
	}

	public bool HasMoreItems
	{
		get
		{
			return this.hasMoreItems;
		}
		set
		{
			this.hasMoreItems = value;
		}
	}

	/// <summary>
	/// Setter only, like Thickness.
	/// </summary>
	public int RowIndex
	{
		set
		{
			this.rowIndex = value;
		}
	}

	public int RowHeight
	{
		get
		{
			return this.rowHeight;
		}
		set
		{
			this.rowHeight = value;
		}
	}

	public QPadding Padding
	{
		get
		{
			return this.padding;
		}
		set
		{
			this.padding = value;
		}
	}

	/// <summary>
	/// The only virtual property, so a derived parameters type can substitute its own spacing.
	/// </summary>
	public virtual QSpacing Spacing
	{
		get
		{
			return this.spacing;
		}
		set
		{
			this.spacing = value;
		}
	}

	public QPadding ItemPadding
	{
		get
		{
			return this.itemPadding;
		}
		set
		{
			this.itemPadding = value;
		}
	}

	public bool ShowGrip
	{
		get
		{
			return this.showGrip;
		}
		set
		{
			this.showGrip = value;
		}
	}

	public bool ShowMoreItemsButton
	{
		get
		{
			return this.showMoreItemsButton;
		}
		set
		{
			this.showMoreItemsButton = value;
		}
	}

	public bool ShowBorder
	{
		get
		{
			return this.showBorder;
		}
		set
		{
			this.showBorder = value;
		}
	}

	public QToolBarStyle ToolBarStyle
	{
		get
		{
			return this.toolBarStyle;
		}
		set
		{
			this.toolBarStyle = value;
		}
	}

	public bool IsCustomizing
	{
		get
		{
			return this.isCustomizing;
		}
		set
		{
			this.isCustomizing = value;
		}
	}

	/// <summary>
	/// Only stored here; whether the MDI icon and buttons are shown is decided by the code that
	/// reads this flag.
	/// </summary>
	public bool IsMdiMaximized
	{
		get
		{
			return this.isMdiMaximized;
		}
		set
		{
			this.isMdiMaximized = value;
		}
	}

	/// <summary>
	/// Setter only; unlike MoreItemsButtonState, its value cannot be read back through this class.
	/// </summary>
	public QButtonState CustomizeButtonState
	{
		set
		{
			this.customizeButtonState = value;
		}
	}

	public QButtonState MoreItemsButtonState
	{
		get
		{
			return this.moreItemsButtonState;
		}
		set
		{
			this.moreItemsButtonState = value;
		}
	}

	public Icon MdiChildIcon
	{
		get
		{
			return this.mdiChildIcon;
		}
		set
		{
			this.mdiChildIcon = value;
		}
	}

	public QPadding IconPadding
	{
		get
		{
			return this.iconPadding;
		}
		set
		{
			this.iconPadding = value;
		}
	}

	/// <summary>
	/// Like the other bounds properties, this is set by the code that lays out the toolbar; its
	/// default is the zero rectangle.
	/// </summary>
	public Rectangle IconBounds
	{
		get
		{
			return this.iconBounds;
		}
		set
		{
			this.iconBounds = value;
		}
	}

	public QMdiCaptionButtons MdiButtons
	{
		get
		{
			return this.mdiButtons;
		}
		set
		{
			this.mdiButtons = value;
		}
	}

	public QPadding MdiButtonsPadding
	{
		get
		{
			return this.mdiButtonsPadding;
		}
		set
		{
			this.mdiButtonsPadding = value;
		}
	}

	public Size MdiButtonSize
	{
		get
		{
			return this.mdiButtonSize;
		}
		set
		{
			this.mdiButtonSize = value;
		}
	}

	/// <summary>
	/// Plain storage: nothing here keeps this rectangle consistent with MdiButtonSize or
	/// MdiButtonsPadding.
	/// </summary>
	public Rectangle MdiButtonsBounds
	{
		get
		{
			return this.mdiButtonsBounds;
		}
		set
		{
			this.mdiButtonsBounds = value;
		}
	}
}
