/*
 * Drives a composite scroll bar drawn inside an owner control: a first button, a draggable thumb
 * and a last button are laid out along the owner's docked edge, take the owner's mouse events, and
 * are painted with the owner's appearance and colors. c() must run before painting or hit testing,
 * because it fills trackArea and the button bounds that the mouse handlers, GetScrollPosition and
 * the painter read. The mouse handlers forward events to every button, and button state changes
 * come back through ButtonCollection to Button_ButtonStateChanged, which scrolls the owner.
 * pressedDirection links a click in the empty track to the pressed-track highlight until mouse up.
 */
using Ralrinia.DevSuite.Components;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal partial class QCompositeScrollBarController
{
	/// <summary>
	/// Keeps the button areas in insertion order, which layout and painting rely on, and re-raises
	/// each button's ButtonStateChanged to the handlers registered through
	/// AddButtonStateChangedHandler.
	/// </summary>
	private class ButtonCollection : CollectionBase, IQWeakEventPublisher
	{
		/// <summary>
		/// Passed to QWeakDelegate whenever a handler is added, and returned by a().
		/// </summary>
		private bool weakEventHandlers = true;

		private QWeakDelegate buttonStateChangedDelegate;

		public QButtonArea this[int index] => base.InnerList[index] as QButtonArea;

		public ButtonCollection()
		{
		}

		public void AddButton(QButtonArea button)
		{
			// Null and already-present buttons are ignored, so each button is subscribed only once
			// and its state changes are not re-raised twice.
			if (button != null && !base.InnerList.Contains(button))
			{
				button.ButtonStateChanged += Button_ButtonStateChanged;
				base.InnerList.Add(button);
			}
		}

		public int IndexOfButton(QButtonArea button)
		{
			return base.InnerList.IndexOf(button);
		}

		private void Button_ButtonStateChanged(object sender, QButtonAreaEventArgs e)
		{
			OnButtonStateChanged(sender, e);
		}

		public bool a()
		{
			return weakEventHandlers;
		}

		public void AddButtonStateChangedHandler(QButtonAreaEventHandler handler)
		{
			buttonStateChangedDelegate = QWeakDelegate.a(buttonStateChangedDelegate, handler, weakEventHandlers);
		}

		public void RemoveButtonStateChangedHandler(QButtonAreaEventHandler handler)
		{
			buttonStateChangedDelegate = QWeakDelegate.a(buttonStateChangedDelegate, handler);
		}

		/// <summary>
		/// Every button's state change arrives here with the button itself as sender.
		/// </summary>
		internal virtual void OnButtonStateChanged(object sender, QButtonAreaEventArgs e)
		{
			buttonStateChangedDelegate = QWeakDelegate.a(buttonStateChangedDelegate, new object[] { sender, e });
		}
	}

	private Qdsq owner;

	private QButtonArea firstButton;

	private QButtonArea lastButton;

	private QButtonArea trackButton;

	private ButtonCollection buttons;

	/// <summary>
	/// Cleared by EndDrag; while it is set, mouse move drags the thumb and mouse leave is reported
	/// as handled without reaching the buttons.
	/// </summary>
	private bool dragging = false;

	/// <summary>
	/// Subtracted from the pointer in DragTrack so the point where the thumb was grabbed stays
	/// under the cursor.
	/// </summary>
	private Point dragOffset = Point.Empty;

	/// <summary>
	/// Span between the buttons stacked before the thumb and those stacked after it, set by c(); a
	/// click inside it but off the thumb pages the view.
	/// </summary>
	private Rectangle trackArea = Rectangle.Empty;

	/// <summary>
	/// None, or the side of the thumb that was clicked in the empty track (Left/Right when
	/// horizontal, Top/Bottom when vertical); set by HandleTrackAreaClick and cleared on mouse up.
	/// </summary>
	private DockStyle pressedDirection = DockStyle.None;

	/// <summary>
	/// True when the owner is docked Top or Bottom, so the bar runs along the X axis.
	/// </summary>
	private bool IsHorizontal()
	{
		if (owner.get_Dock() != DockStyle.Top)
		{
			return owner.get_Dock() == DockStyle.Bottom;
		}
		return true;
	}

	public QCompositeScrollBarController(Qdsq owner)
	{
		this.owner = owner;
		firstButton = new QButtonArea(MouseButtons.Left);
		lastButton = new QButtonArea(MouseButtons.Left);
		trackButton = new QButtonArea(MouseButtons.Left);
		buttons = new ButtonCollection();
		// Order matters: buttons before the thumb in the collection are stacked from the start of
		// the bar and those after it from the end, and painting docks them the same way.
		buttons.AddButton(firstButton);
		buttons.AddButton(trackButton);
		buttons.AddButton(lastButton);
		buttons.AddButtonStateChangedHandler(Button_ButtonStateChanged);
	}

	/// <summary>
	/// Re-runs the layout in c().
	/// </summary>
	public void d()
	{
		c();
	}

	/// <summary>
	/// Forwards mouse leave to every button and reports whether any handled it; during a drag it
	/// reports handled at once, so the buttons keep their state.
	/// </summary>
	public bool b(MouseEventArgs e)
	{
		bool result = false;
		if (dragging)
		{
			return true;
		}
		for (int i = 0; i < buttons.Count; i++)
		{
			if (buttons[i].HandleMouseLeave(e))
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// While the track is held after a click, each move repeats HandleTrackAreaClick, so moving
	/// further along the track keeps paging toward the pointer.
	/// </summary>
	public bool a(MouseEventArgs e)
	{
		bool result = false;
		if (dragging)
		{
			DragTrack(new Point(e.X, e.Y));
			return true;
		}
		if (pressedDirection != DockStyle.None)
		{
			HandleTrackAreaClick(new Point(e.X, e.Y));
		}
		for (int i = 0; i < buttons.Count; i++)
		{
			if (buttons[i].HandleMouseMove(e))
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Ends a track press by clearing pressedDirection and repainting, which removes the
	/// pressed-track highlight, then forwards mouse up to every button.
	/// </summary>
	public bool d(MouseEventArgs e)
	{
		bool result = false;
		if (pressedDirection != DockStyle.None)
		{
			if (owner.a())
			{
				owner.b();
			}
			pressedDirection = DockStyle.None;
			owner.Invalidate();
		}
		for (int i = 0; i < buttons.Count; i++)
		{
			if (buttons[i].HandleMouseUp(e))
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Pages toward a click that lies inside trackArea but off the thumb, and records which side
	/// was hit. The target edge is pushed half a thumb further from the thumb: horizontal, thumb at
	/// X 50 with width 20, click at X 30 gives 30 - 10 = 20 for GetScrollPosition. Returns false
	/// for clicks outside the track or on the thumb.
	/// </summary>
	private bool HandleTrackAreaClick(Point point)
	{
		if (trackArea.Contains(point.X, point.Y))
		{
			if (!trackButton.Bounds.Contains(point.X, point.Y))
			{
				bool before = false;
				int position = 0;
				if (IsHorizontal())
				{
					before = trackButton.Bounds.X > point.X;
					position = point.X;
					if (before)
					{
						position -= trackButton.Bounds.Width / 2;
					}
					else
					{
						position += trackButton.Bounds.Width / 2;
					}
					position = GetScrollPosition(position);
					owner.a(position, QScrollablePartMethod.IntoView, owner.n().ScrollAnimated, true);
					pressedDirection = (before ? DockStyle.Left : DockStyle.Right);
				}
				else
				{
					before = trackButton.Bounds.Y > point.Y;
					position = point.Y;
					if (before)
					{
						position -= trackButton.Bounds.Height / 2;
					}
					else
					{
						position += trackButton.Bounds.Height / 2;
					}
					position = GetScrollPosition(position);
					owner.b(position, QScrollablePartMethod.IntoView, owner.n().ScrollAnimated, true);
					pressedDirection = (before ? DockStyle.Top : DockStyle.Bottom);
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The buttons get the press first; only when none of them handles it is the point tested
	/// against the empty track.
	/// </summary>
	public bool c(MouseEventArgs e)
	{
		bool result = false;
		for (int i = 0; i < buttons.Count; i++)
		{
			if (buttons[i].HandleMouseDown(e))
			{
				result = true;
			}
		}
		if (!result)
		{
			result = HandleTrackAreaClick(new Point(e.X, e.Y));
		}
		return result;
	}

	/// <summary>
	/// Paints nothing when owner.h() is false; otherwise paints the background shape over the owner
	/// bounds, then the pressed part of the track, then each button with its own shape and image.
	/// </summary>
	public void a(Graphics graphics, QItemStates state)
	{
		if (!owner.h())
		{
			return;
		}
		bool disabled = QItemStatesHelper.IsDisabled(state);
		bool isHot = QItemStatesHelper.IsHot(state);
		Rectangle pressedTrackBounds = Rectangle.Empty;
		// The highlight runs from the track edge to the thumb edge on the clicked side; for Top it
		// covers trackArea.Y down to the thumb's top.
		if (pressedDirection != DockStyle.None)
		{
			switch (pressedDirection)
			{
			case DockStyle.Top:
				pressedTrackBounds = new Rectangle(trackArea.X, trackArea.Y, trackArea.Width, trackButton.Location.Y - trackArea.Y);
				break;
			case DockStyle.Bottom:
				pressedTrackBounds = new Rectangle(trackArea.X, trackButton.Bounds.Bottom, trackArea.Width, trackArea.Bottom - trackButton.Bounds.Bottom);
				break;
			case DockStyle.Left:
				pressedTrackBounds = new Rectangle(trackArea.X, trackArea.Y, trackButton.Location.X - trackArea.X, trackArea.Height);
				break;
			case DockStyle.Right:
				pressedTrackBounds = new Rectangle(trackButton.Bounds.Right, trackArea.Y, trackArea.Right - trackButton.Bounds.Right, trackArea.Height);
				break;
			}
		}
		Qdsy appearance = new Qdsy(owner.o());
		if (IsHorizontal())
		{
			appearance.h();
		}
		QColorSet itemColorSet = owner.p().GetItemColorSet(this, QItemStates.Normal, QCompositeScrollBarItem.ScrollBar);
		QShapePainterProperties properties = new QShapePainterProperties((Matrix)null, QShapePainterOptions.StayWithinBounds);
		QAppearanceFillerProperties fillerProperties = new QAppearanceFillerProperties();
		fillerProperties.DockStyle = (IsHorizontal() ? DockStyle.Right : DockStyle.Top);
		QShapePainter.Default.Paint(owner.get_Bounds(), appearance.r(), appearance, itemColorSet, properties, fillerProperties, QPainterOptions.Default, graphics);
		// The pressed highlight lies over the background and under the buttons, and is skipped
		// while disabled.
		if (!pressedTrackBounds.IsEmpty && !disabled)
		{
			itemColorSet = owner.p().GetItemColorSet(this, QItemStates.Pressed, QCompositeScrollBarItem.ScrollBar);
			QShapePainter.Default.Paint(pressedTrackBounds, appearance.r(), appearance, itemColorSet, properties, fillerProperties, QPainterOptions.Default, graphics);
		}
		for (int i = 0; i < buttons.Count; i++)
		{
			// Buttons with an empty size are skipped, and the thumb is hidden while disabled.
			if (buttons[i].Size.IsEmpty || (disabled && buttons[i] == trackButton))
			{
				continue;
			}
			QItemStates buttonState = buttons[i].ItemState;
			if (disabled)
			{
				buttonState |= QItemStates.Disabled;
			}
			itemColorSet = owner.p().GetItemColorSet(this, buttonState, QCompositeScrollBarItem.ScrollButton);
			// When the bar is not hot, a button's background and border are cleared unless
			// AlwaysDrawBackground includes its kind: ScrollButton for first and last, ScrollBar
			// for the thumb, CustomButton for any other button.
			if (!isHot)
			{
				if (buttons[i] == firstButton || buttons[i] == lastButton)
				{
					if ((owner.n().AlwaysDrawBackground & QCompositeScrollBarItem.ScrollButton) != QCompositeScrollBarItem.ScrollButton)
					{
						itemColorSet.Background1 = Color.Empty;
						itemColorSet.Background2 = Color.Empty;
						itemColorSet.Border = Color.Empty;
					}
				}
				else if (buttons[i] == trackButton)
				{
					if ((owner.n().AlwaysDrawBackground & QCompositeScrollBarItem.ScrollBar) != QCompositeScrollBarItem.ScrollBar)
					{
						itemColorSet.Background1 = Color.Empty;
						itemColorSet.Background2 = Color.Empty;
						itemColorSet.Border = Color.Empty;
					}
				}
				else if ((owner.n().AlwaysDrawBackground & QCompositeScrollBarItem.CustomButton) != QCompositeScrollBarItem.CustomButton)
				{
					itemColorSet.Background1 = Color.Empty;
					itemColorSet.Background2 = Color.Empty;
					itemColorSet.Border = Color.Empty;
				}
			}
			DockStyle dockStyle = DockStyle.None;
			Rectangle bounds = buttons[i].Bounds;
			Image image = null;
			// Vertical bars use the masks unturned, flipping the last button's mask vertically;
			// horizontal bars rotate them. dockStyle marks buttons at or before the thumb's index
			// as start-side and later ones as end-side, and the margin, padding and shape insets
			// use it.
			switch (owner.get_Dock())
			{
			default:
				break;
			case DockStyle.Left:
			case DockStyle.Right:
				if (buttons[i] == firstButton)
				{
					image = owner.n().UsedButtonMask;
				}
				else if (buttons[i] == lastButton)
				{
					image = QControlPaint.RotateFlipImage(owner.n().UsedButtonMask, RotateFlipType.RotateNoneFlipY);
				}
				else if (buttons[i] == trackButton)
				{
					image = owner.n().UsedTrackButtonMask;
				}
				else if (buttons[i] is QImageButtonArea imageButton)
				{
					image = imageButton.Image;
				}
				dockStyle = ((buttons.IndexOfButton(buttons[i]) <= buttons.IndexOfButton(trackButton)) ? DockStyle.Top : DockStyle.Bottom);
				break;
			case DockStyle.Top:
			case DockStyle.Bottom:
				if (buttons[i] == firstButton)
				{
					image = QControlPaint.RotateFlipImage(owner.n().UsedButtonMask, RotateFlipType.Rotate270FlipNone);
				}
				else if (buttons[i] == lastButton)
				{
					image = QControlPaint.RotateFlipImage(owner.n().UsedButtonMask, RotateFlipType.Rotate90FlipNone);
				}
				else if (buttons[i] == trackButton)
				{
					image = QControlPaint.RotateFlipImage(owner.n().UsedTrackButtonMask, RotateFlipType.Rotate90FlipNone);
				}
				else if (buttons[i] is QImageButtonArea imageButton)
				{
					image = imageButton.Image;
				}
				dockStyle = ((buttons.IndexOfButton(buttons[i]) <= buttons.IndexOfButton(trackButton)) ? DockStyle.Left : DockStyle.Right);
				break;
			}
			bounds = owner.n().ButtonMargin.InflateRectangleWithMargin(bounds, false, dockStyle);
			QShape buttonShape;
			if (buttons[i] == trackButton)
			{
				buttonShape = owner.n().TrackButtonAppearance.Shape;
				appearance = new Qdsy(owner.n().TrackButtonAppearance);
			}
			else
			{
				buttonShape = owner.n().ButtonAppearance.Shape;
				appearance = new Qdsy(owner.n().ButtonAppearance);
			}
			if (IsHorizontal())
			{
				appearance.h();
			}
			if (buttonShape != null)
			{
				properties = new QShapePainterProperties((Matrix)null, QShapePainterOptions.StayWithinBounds);
				fillerProperties = new QAppearanceFillerProperties();
				fillerProperties.DockStyle = dockStyle;
				QShapePainter.Default.Paint(bounds, buttonShape, appearance, itemColorSet, properties, fillerProperties, QPainterOptions.Default, graphics);
			}
			if (image != null)
			{
				bounds = owner.n().ButtonPadding.InflateRectangleWithPadding(bounds, false, dockStyle);
				// The image area is shrunk by padding and then by the shape's content inset, where
				// there is a shape.
				if (buttonShape != null)
				{
					bounds = buttonShape.InflateRectangle(bounds, false, dockStyle);
				}
				Rectangle imageBounds = QMath.AlignElement(image.Size, ContentAlignment.MiddleCenter, bounds, true);
				QControlPaint.DrawImage(graphics, image, Color.Red, itemColorSet.Foreground, imageBounds);
			}
		}
	}

	/// <summary>
	/// Does nothing when owner.h() is false or the owner has no bounds. First and last buttons take
	/// the size from owner.i(), image buttons take their padded image size clipped to owner.i()
	/// across the bar, and the thumb is sized and placed last.
	/// </summary>
	public void c()
	{
		if (!owner.h() || owner.get_Bounds().IsEmpty)
		{
			return;
		}
		Rectangle innerBounds = owner.o().Shape.InflateRectangle(owner.get_Bounds(), false, IsHorizontal() ? DockStyle.Right : DockStyle.Top);
		for (int i = 0; i < buttons.Count; i++)
		{
			if (buttons[i] == firstButton || buttons[i] == lastButton)
			{
				if (buttons[i].Size != owner.i())
				{
					buttons[i].Size = owner.i();
				}
				continue;
			}
			if (buttons[i] == trackButton)
			{
				continue;
			}
			if (buttons[i] is QImageButtonArea imageButton && imageButton.Image != null)
			{
				Size size = owner.n().ButtonPadding.InflateSizeWithPadding(imageButton.Image.Size, true, !IsHorizontal());
				if (IsHorizontal())
				{
					buttons[i].Size = new Size(size.Width, Math.Min(owner.i().Height, size.Height));
				}
				else
				{
					buttons[i].Size = new Size(Math.Min(owner.i().Width, size.Width), size.Height);
				}
			}
			else if (buttons[i].Size != owner.i())
			{
				buttons[i].Size = owner.i();
			}
		}
		// position stays -1 until the first placement of each pass, and trackIndex stays -1 for
		// the whole forward pass.
		int position = -1;
		int trackIndex = -1;
		int index = 0;
		// The forward pass climbs from index 0, stacking buttons from the start edge until the
		// thumb is met. index is then set to Count and steps down, stacking the remaining buttons
		// back from the end edge, and the loop stops after trackIndex + 1. With the constructor's
		// three buttons: first at 0, thumb found at 1, last placed flush with the end.
		while (index < buttons.Count && trackIndex == -1 || (index > trackIndex && trackIndex > -1))
		{
			switch (owner.get_Dock())
			{
			case DockStyle.Left:
			case DockStyle.Right:
				if (trackIndex > -1)
				{
					if (position < 0)
					{
						position = innerBounds.Bottom;
					}
					position -= buttons[index].Size.Height;
					buttons[index].Location = new Point(innerBounds.X, position);
					break;
				}
				if (position < 0)
				{
					position = innerBounds.Y;
				}
				buttons[index].Location = new Point(innerBounds.X, position);
				if (buttons[index] == trackButton)
				{
					trackIndex = index;
					index = buttons.Count;
					// The thumb's start marks where the track begins; position resets so the
					// backward pass starts from the end edge.
					trackArea.Y = position;
					trackArea.X = innerBounds.X;
					position = -1;
				}
				else
				{
					position += buttons[index].Size.Height;
				}
				break;
			case DockStyle.Top:
			case DockStyle.Bottom:
				if (trackIndex > -1)
				{
					if (position < 0)
					{
						position = innerBounds.Right;
					}
					position -= buttons[index].Size.Width;
					buttons[index].Location = new Point(position, innerBounds.Y);
				}
				else
				{
					if (position < 0)
					{
						position = innerBounds.X;
					}
					buttons[index].Location = new Point(position, innerBounds.Y);
					if (buttons[index] == trackButton)
					{
						trackIndex = index;
						index = buttons.Count;
						trackArea.X = position;
						trackArea.Y = innerBounds.Y;
						position = -1;
					}
					else
					{
						position += buttons[index].Size.Width;
					}
				}
				break;
			}
			index += ((trackIndex <= -1) ? 1 : (-1));
		}
		// The thumb never becomes smaller than the track mask plus ButtonPadding.
		Size trackMaskSize = owner.n().UsedTrackButtonMask.Size;
		Size minimumTrackSize = QPadding.InflateSize(trackMaskSize, new IQPadding[] { owner.n().ButtonPadding }, true, true);
		int scrollRange = 0;
		int freeSpace = 0;
		switch (owner.get_Dock())
		{
		default:
			return;
		case DockStyle.Left:
		case DockStyle.Right:
			// After the backward pass, position is the start of the first button after the thumb,
			// so the track fills the gap between the two groups.
			trackArea.Size = new Size(owner.i().Width, position - trackArea.Location.Y);
			scrollRange = owner.l().Height - owner.k().Height;
			if (scrollRange > 0)
			{
				freeSpace = trackArea.Height;
				if (owner.k().Height >= owner.l().Height)
				{
					trackButton.Size = new Size(trackArea.Width, trackArea.Height);
				}
				else
				{
					// Thumb length is proportional: track 100, owner.k() height 50 and owner.l()
					// height 200 give 100 * 50 / 200 = 25, raised to the minimum when smaller.
					trackButton.Size = new Size(trackArea.Width, Math.Max(minimumTrackSize.Height, trackArea.Height * owner.k().Height / owner.l().Height));
				}
				freeSpace -= trackButton.Size.Height;
				// The thumb takes the same share of the free space as |owner.g().Y| has of
				// scrollRange: free space 75, value 75, range 150 gives 75 * 75 / 150 = 37. When
				// scrollRange is not positive the thumb keeps its previous size and place.
				trackButton.Location = new Point(trackArea.Location.X, trackArea.Location.Y + freeSpace * Math.Abs(owner.g().Y) / scrollRange);
			}
			break;
		case DockStyle.Top:
		case DockStyle.Bottom:
			trackArea.Size = new Size(position - trackArea.Location.X, owner.i().Height);
			scrollRange = owner.l().Width - owner.k().Width;
			if (scrollRange > 0)
			{
				freeSpace = trackArea.Width;
				if (owner.k().Width >= owner.l().Width)
				{
					trackButton.Size = new Size(trackArea.Width, trackArea.Height);
				}
				else
				{
					trackButton.Size = new Size(Math.Max(minimumTrackSize.Width, trackArea.Width * owner.k().Width / owner.l().Width), trackArea.Height);
				}
				freeSpace -= trackButton.Size.Width;
				trackButton.Location = new Point(trackArea.Location.X + freeSpace * Math.Abs(owner.g().X) / scrollRange, trackArea.Location.Y);
			}
			break;
		}
	}

	/// <summary>
	/// Makes the thumb's leading edge follow the pointer minus the grab offset. Nothing is sent
	/// when the result equals owner.g() on the dragged axis, and the other axis keeps |owner.g()|.
	/// </summary>
	private void DragTrack(Point point)
	{
		point.Offset(-dragOffset.X, -dragOffset.Y);
		int position = GetScrollPosition(((!IsHorizontal()) ? point.Y : point.X));
		if (position != ((!IsHorizontal()) ? owner.g().Y : owner.g().X))
		{
			owner.a(new Rectangle(owner.k().X + ((!IsHorizontal()) ? Math.Abs(owner.g().X) : position), owner.k().Y + (IsHorizontal() ? Math.Abs(owner.g().Y) : position), owner.k().Width, owner.k().Height), false);
		}
	}

	/// <summary>
	/// Converts a thumb edge coordinate to a scroll offset, the inverse of the thumb placement in
	/// c(). A point equal to the thumb's current edge returns the current offset unchanged, and so
	/// does any point while the thumb fills the track (trackRange is zero).
	/// </summary>
	private int GetScrollPosition(int position)
	{
		int scrollRange = 0;
		int trackRange = 0;
		int offset = 0;
		switch (owner.get_Dock())
		{
		case DockStyle.Top:
		case DockStyle.Bottom:
			scrollRange = owner.l().Width - owner.k().Width;
			trackRange = trackArea.Width - trackButton.Bounds.Width;
			if (trackButton.Bounds.X == position || trackRange == 0)
			{
				return owner.g().X;
			}
			offset = position - trackArea.Left;
			break;
		case DockStyle.Left:
		case DockStyle.Right:
			scrollRange = owner.l().Height - owner.k().Height;
			trackRange = trackArea.Height - trackButton.Bounds.Height;
			if (trackButton.Bounds.Y == position || trackRange == 0)
			{
				return owner.g().Y;
			}
			offset = position - trackArea.Top;
			break;
		}
		// Track width 100, thumb 20, trackRange 80, scrollRange 400, edge 40 past trackArea.Left:
		// 40 * 400 / 80 = 200.
		return offset * scrollRange / trackRange;
	}

	private void EndDrag()
	{
		dragging = false;
	}

	/// <summary>
	/// Turns a button's old and new states into press, release, hot-enter and hot-leave edges. With
	/// ScrollOnMouseOver the scroll buttons act on hover, otherwise on press, and the thumb reacts
	/// only to press and release. The owner is repainted after every state change.
	/// </summary>
	private void Button_ButtonStateChanged(object sender, QButtonAreaEventArgs e)
	{
		QItemStates fromState = QItemStatesHelper.FromButtonState(e.FromState);
		QItemStates toState = QItemStatesHelper.FromButtonState(e.ToState);
		bool pressed = (!QItemStatesHelper.IsPressed(fromState)) ? QItemStatesHelper.IsPressed(toState) : false;
		bool released = QItemStatesHelper.IsPressed(fromState) && !QItemStatesHelper.IsPressed(toState);
		bool hotEntered = !QItemStatesHelper.IsHot(fromState) && QItemStatesHelper.IsHot(toState);
		bool hotLeft = QItemStatesHelper.IsHot(fromState) && !QItemStatesHelper.IsHot(toState);
		if ((pressed && !owner.n().ScrollOnMouseOver) || (hotEntered && owner.n().ScrollOnMouseOver))
		{
			if (sender == firstButton || sender == lastButton)
			{
				int amount = 0;
				switch (owner.get_Dock())
				{
				case DockStyle.Left:
				case DockStyle.Right:
					if (owner.n().ScrollAnimated)
					{
						// Animated scrolling passes an Offset target; otherwise a Step of
						// owner.m() is passed, positive for the first button and negative for the
						// last.
						amount = ((sender != firstButton) ? (owner.k().Top + owner.l().Height) : owner.k().Top);
					}
					else
					{
						amount = ((sender == firstButton) ? owner.m() : (-owner.m()));
					}
					owner.b(amount, owner.n().ScrollAnimated ? QScrollablePartMethod.Offset : QScrollablePartMethod.Step, owner.n().ScrollAnimated, false);
					break;
				case DockStyle.Top:
				case DockStyle.Bottom:
					if (owner.n().ScrollAnimated)
					{
						amount = ((sender != firstButton) ? (owner.k().Left + owner.l().Width) : owner.k().Left);
					}
					else
					{
						amount = ((sender == firstButton) ? owner.m() : (-owner.m()));
					}
					owner.a(amount, owner.n().ScrollAnimated ? QScrollablePartMethod.Offset : QScrollablePartMethod.Step, owner.n().ScrollAnimated, false);
					break;
				}
			}
			else if (pressed && sender == trackButton)
			{
				a(new Point(e.X, e.Y));
			}
		}
		else if ((released && !owner.n().ScrollOnMouseOver) || (hotLeft && owner.n().ScrollOnMouseOver))
		{
			if (sender == firstButton || sender == lastButton)
			{
				if (owner.a())
				{
					owner.b();
				}
			}
			else if (released && sender == trackButton)
			{
				EndDrag();
			}
		}
		if (owner != null)
		{
			owner.Invalidate();
		}
	}
}
