/*
 * Models one MDI caption button drawn inside a main menu. It holds its own bounds and its
 * hover/press state, and reads visibility and styling through the owning QMdiCaptionButtons, via
 * MainMenu and Configuration. The owner sets Location and Size during layout and sets State on
 * mouse changes, then calls Draw. With the Win9X style, Draw paints through the native theme or
 * frame-control APIs on a device context. Otherwise it fills a hot background and draws a
 * colorized mask image.
 */
using System;
using System.Drawing;
using Ralrinia.DevSuite.Components;

internal class QMdiCaptionButton
{
	private QMdiCaptionButtons owner;

	/// <summary>
	/// Fixed at construction. IsCloseButton, IsRestoreButton and IsMinimizeButton, and the static
	/// mappings, all switch on this value.
	/// </summary>
	private Qdsci buttonType;

	private QButtonState state = QButtonState.Normal;

	private Size size;

	private Size preferredSize;

	private Point location;

	public QMdiCaptionButton(QMdiCaptionButtons owner, Qdsci buttonType)
	{
		this.owner = owner;
		this.buttonType = buttonType;
	}

	public int X
	{
		get
		{
			return this.location.X;
		}
	}

	public int Y
	{
		get
		{
			return this.location.Y;
		}
	}

	public int Width
	{
		get
		{
			return this.size.Width;
		}
	}

	public int Height
	{
		get
		{
			return this.size.Height;
		}
	}

	public Rectangle Bounds
	{
		get
		{
			return new Rectangle(this.location, this.size);
		}
	}

	public Size Size
	{
		get
		{
			return this.size;
		}
		set
		{
			this.size = value;
		}
	}

	public Size PreferredSize
	{
		get
		{
			return this.preferredSize;
		}
	}

	public Point Location
	{
		get
		{
			return this.location;
		}
		set
		{
			this.location = value;
		}
	}

	public QButtonState State
	{
		get
		{
			return this.state;
		}
		set
		{
			this.state = value;
		}
	}

	public bool IsCloseButton
	{
		get
		{
			return this.buttonType == Qdsci.c;
		}
	}

	public bool IsRestoreButton
	{
		get
		{
			return this.buttonType == Qdsci.b;
		}
	}

	public bool IsMinimizeButton
	{
		get
		{
			return this.buttonType == Qdsci.a;
		}
	}

	/// <summary>
	/// With no configuration reachable (no owner, or MainMenu is null), every button counts as
	/// visible. Otherwise a button is hidden only when its own flag is off.
	/// </summary>
	public bool Visible
	{
		get
		{
			if (this.Configuration != null)
			{
				if (this.IsCloseButton && !this.Configuration.MdiCloseButtonVisible)
				{
					return false;
				}
				if (this.IsRestoreButton && !this.Configuration.MdiRestoreButtonVisible)
				{
					return false;
				}
				if (this.IsMinimizeButton && !this.Configuration.MdiMinimizeButtonVisible)
				{
					return false;
				}
			}
			return true;
		}
	}

	public QMainMenu MainMenu
	{
		get
		{
			if (this.owner != null)
			{
				return this.owner.MainMenu;
			}
			return null;
		}
	}

	/// <summary>
	/// Null when the owner is null or its MainMenu is null, so a non-null result also means both
	/// owner and MainMenu are non-null.
	/// </summary>
	public QMainMenuConfiguration Configuration
	{
		get
		{
			if (this.MainMenu != null)
			{
				return this.MainMenu.Configuration;
			}
			return null;
		}
	}

	/// <summary>
	/// Maps the button type to the value passed to DrawFrameControl: minimize gives 1, restore
	/// gives 3, and close or any other value gives 0.
	/// </summary>
	public static int GetFrameControlType(Qdsci buttonType)
	{
		Qdsci type = buttonType;
		if (type == Qdsci.a)
		{
			return 1;
		}
		if (type == Qdsci.c)
		{
			return 0;
		}
		if (type == Qdsci.b)
		{
			return 3;
		}
		return 0;
	}

	/// <summary>
	/// Draw only ever passes enabled=true. Disabled input ignores the state and returns 4. For
	/// example, (true, Hot) gives 2, and a state that is not listed gives 0.
	/// </summary>
	public static int GetThemeState(bool enabled, QButtonState state)
	{
		if (enabled)
		{
			switch (state)
			{
			default:
				return 0;
			case QButtonState.Hot:
				return 2;
			case QButtonState.Normal:
				return 1;
			case QButtonState.Pressed:
				return 3;
			}
		}
		return 4;
	}

	/// <summary>
	/// Part ids for DrawThemeBackground: minimize 16, close 20, restore 22, anything else 0.
	/// </summary>
	public static int GetThemePart(Qdsci buttonType)
	{
		Qdsci type = buttonType;
		if (type == Qdsci.a)
		{
			return 16;
		}
		if (type == Qdsci.c)
		{
			return 20;
		}
		if (type == Qdsci.b)
		{
			return 22;
		}
		return 0;
	}

	public void Reset()
	{
		this.location = Point.Empty;
		this.size = Size.Empty;
		this.preferredSize = Size.Empty;
	}

	public void Draw(Graphics graphics)
	{
		// A non-null Configuration implies non-null owner and MainMenu, which the owner and
		// MainMenu accesses below depend on.
		if (this.Visible && this.Configuration != null)
		{
			Image image = null;
			if (this.Configuration.MdiButtonsStyle == QMainMenuMdiButtonsStyle.Win9X)
			{
				// While the HDC is held, the Graphics object must not be used; ReleaseHdc below
				// ends this native section.
				IntPtr hdc = graphics.GetHdc();
				NativeMethods.g rect = Qdsa6.a(this.X, this.Y, this.Width, this.Height);
				if (this.owner.HasTheme)
				{
					int part = QMdiCaptionButton.GetThemePart(this.buttonType);
					int themeState = QMdiCaptionButton.GetThemeState(true, this.state);
					NativeMethods.DrawThemeBackground(this.owner.ThemeHandle, hdc, part, themeState, ref rect, ref rect);
				}
				else
				{
					int frameType = QMdiCaptionButton.GetFrameControlType(this.buttonType);
					int frameState = 0;
					// Adds 0x200 to the state flags only while the button is pressed; every other
					// state draws with no state flags.
					frameState = ((this.state != QButtonState.Pressed) ? frameState : (frameState | 0x200));
					NativeMethods.DrawFrameControl(hdc, ref rect, 1, frameType | frameState);
				}
				graphics.ReleaseHdc(hdc);
			}
			else
			{
				if (this.state == QButtonState.Hot || this.state == QButtonState.Pressed)
				{
					Qdsy appearance = new Qdsy(null);
					appearance.c(this.MainMenu.MenuItemGradientAngle);
					QRectanglePainter.Default.Paint(this.Bounds, appearance, new QColorSet(this.MainMenu.ColorScheme.MainMenuHotItemBackground1, this.MainMenu.ColorScheme.MainMenuHotItemBackground2, this.MainMenu.ColorScheme.MainMenuHotItemBorder), QRectanglePainterProperties.Default, QAppearanceFillerProperties.Default, QPainterOptions.Default, graphics);
				}
				if (this.IsCloseButton)
				{
					image = QControlPaint.CreateColorizedImage(this.Configuration.UsedCustomMdiCloseButtonMask, Color.Empty, Color.FromArgb(255, 0, 0), this.MainMenu.ColorScheme.MenuText);
				}
				else if (this.IsMinimizeButton)
				{
					image = QControlPaint.CreateColorizedImage(this.Configuration.UsedCustomMdiMinimizeButtonMask, Color.Empty, Color.FromArgb(255, 0, 0), this.MainMenu.ColorScheme.MenuText);
				}
				else if (this.IsRestoreButton)
				{
					image = QControlPaint.CreateColorizedImage(this.Configuration.UsedCustomMdiRestoreButtonMask, Color.Empty, Color.FromArgb(255, 0, 0), this.MainMenu.ColorScheme.MenuText);
				}
				// The image is disposed right after drawing, so none is kept between paints. If no
				// button type matched, image stays null and is still passed to DrawImage.
				QControlPaint.DrawImage(image, QImageAlign.Centered, this.Bounds, this.Size, graphics);
				if (image != null)
				{
					image.Dispose();
				}
			}
		}
	}
}
