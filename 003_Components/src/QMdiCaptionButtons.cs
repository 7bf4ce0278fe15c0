/*
 * Owns the three MDI caption buttons of a main menu, in the order minimize, restore, close. It
 * lays them out, routes hit tests and state changes to them, and draws them in that order. It also
 * keeps a lazily opened native theme handle for the menu window, which the buttons read while
 * drawing. The handle is closed on theme change and on disposal, then reopened on next use.
 * Buttons have empty bounds until Layout runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;

internal class QMdiCaptionButtons : Component
{
	private QMdiCaptionButton[] buttons;

	private IntPtr themeHandle = IntPtr.Zero;

	private Size layoutSize;

	private Size preferredSize;

	private QMainMenu mainMenu;

	private bool themeOpened;

	public QMdiCaptionButtons(QMainMenu mainMenu, IContainer container)
	{
		// Registers with the container so this component is disposed along with it, which closes
		// the theme handle; container must not be null.
		container.Add(this);
		this.mainMenu = mainMenu;
		this.mainMenu.WindowsXPThemeChanged += OnWindowsXPThemeChanged;
		this.buttons = new QMdiCaptionButton[3];
		this.buttons[0] = new QMdiCaptionButton(this, Qdsci.a);
		this.buttons[1] = new QMdiCaptionButton(this, Qdsci.b);
		this.buttons[2] = new QMdiCaptionButton(this, Qdsci.c);
	}

	public QMainMenu MainMenu
	{
		get
		{
			if (this.mainMenu == null || this.mainMenu.IsDisposed)
			{
				return null;
			}
			return this.mainMenu;
		}
	}

	/// <summary>
	/// Reading this may open the theme handle as a side effect.
	/// </summary>
	public bool HasTheme
	{
		get
		{
			this.OpenTheme();
			return this.themeHandle != IntPtr.Zero;
		}
	}

	public IntPtr ThemeHandle
	{
		get
		{
			this.OpenTheme();
			return this.themeHandle;
		}
	}

	public Size PreferredSize
	{
		get
		{
			return this.preferredSize;
		}
	}

	public Size LayoutSize
	{
		get
		{
			return this.layoutSize;
		}
	}

	/// <summary>
	/// Taken from the first button, so it is the top-left of the whole strip after Layout.
	/// </summary>
	public Point Location
	{
		get
		{
			return this[0].Location;
		}
	}

	/// <summary>
	/// Returns the first button whose bounds contain the point, without checking Visible; returns
	/// null when none do.
	/// </summary>
	public QMdiCaptionButton GetButtonAt(int x, int y)
	{
		for (int i = 0; i < this.Count; i++)
		{
			if (this[i].Bounds.Contains(x, y))
			{
				return this[i];
			}
		}
		return null;
	}

	public void SetState(QButtonState state, bool invalidate)
	{
		bool changed = false;
		for (int i = 0; i < this.Count; i++)
		{
			if (this[i].State != state)
			{
				this[i].State = state;
				changed = true;
			}
		}
		if (invalidate && changed)
		{
			InvalidateButtons();
		}
	}

	/// <summary>
	/// Clears every button to Normal without repainting, then sets the target. This leaves only one
	/// button non-Normal, and a single invalidate covers the strip.
	/// </summary>
	public void SetButtonState(QMdiCaptionButton button, QButtonState state)
	{
		if (button.State != state)
		{
			this.SetState(QButtonState.Normal, false);
			button.State = state;
			InvalidateButtons();
		}
	}

	private void InvalidateButtons()
	{
		if (this.MainMenu != null)
		{
			this.MainMenu.Invalidate(new Rectangle(this.Location, this.LayoutSize), false);
		}
	}

	private void OpenTheme()
	{
		// themeOpened is set only when Qdsa6.e() returns true. Otherwise the open is retried on
		// each access and the handle stays zero.
		if (!this.themeOpened)
		{
			if (Qdsa6.e())
			{
				this.themeHandle = NativeMethods.OpenThemeData(this.mainMenu.Handle, "Window");
				this.themeOpened = true;
			}
		}
	}

	public void CloseTheme()
	{
		if (this.themeHandle != IntPtr.Zero)
		{
			NativeMethods.CloseThemeData(this.themeHandle);
			this.themeHandle = IntPtr.Zero;
		}
		this.themeOpened = false;
	}

	/// <summary>
	/// When the bounds match the preferred size along the layout axis, each button keeps its
	/// preferred extent; otherwise the extent is split evenly. For example, horizontal bounds 62
	/// wide with 3 buttons give widths of 20 at x, x+20 and x+40, leaving 2 pixels unused by
	/// integer division.
	/// </summary>
	public void Layout(Rectangle bounds)
	{
		bool vertical = this.mainMenu.Orientation == QCommandContainerOrientation.Vertical;
		int x = bounds.Left;
		int y = bounds.Top;
		this.layoutSize = bounds.Size;
		Size size = Size.Empty;
		for (int i = 0; i < this.Count; i++)
		{
			if (vertical)
			{
				if (bounds.Height == this.preferredSize.Height)
				{
					size = new Size(bounds.Width, this[i].PreferredSize.Height);
				}
				else
				{
					size = new Size(bounds.Width, bounds.Height / this.Count);
				}
			}
			else
			{
				if (bounds.Width == this.preferredSize.Width)
				{
					size = new Size(this[i].PreferredSize.Width, bounds.Height);
				}
				else
				{
					size = new Size(bounds.Width / this.Count, bounds.Height);
				}
			}
			this[i].Location = new Point(x, y);
			this[i].Size = size;
			if (vertical)
			{
				y += this[i].Size.Height;
			}
			else
			{
				x += this[i].Size.Width;
			}
		}
	}

	public void ResetLayout()
	{
		this.preferredSize = Size.Empty;
		this.layoutSize = Size.Empty;
		for (int i = 0; i < this.Count; i++)
		{
			this[i].Reset();
		}
	}

	public QMdiCaptionButton this[int index]
	{
		get
		{
			return this.buttons[index];
		}
	}

	public int Count
	{
		get
		{
			return this.buttons.Length;
		}
	}

	public bool HasVisibleButtons
	{
		get
		{
			return this.VisibleCount != 0;
		}
	}

	public int VisibleCount
	{
		get
		{
			int count = 0;
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Visible)
				{
					count++;
				}
			}
			return count;
		}
	}

	public void Draw(Graphics graphics)
	{
		for (int i = 0; i < this.Count; i++)
		{
			QMdiCaptionButton button = this[i];
			button.Draw(graphics);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// base.Dispose runs in finally, so the component is still disposed if closing the theme
		// throws.
		try
		{
			this.CloseTheme();
		}
		finally
		{
			base.Dispose(disposing);
		}
	}

	private void OnWindowsXPThemeChanged(object sender, EventArgs e)
	{
		this.CloseTheme();
	}
}
