/*
 * Draws a translucent layered shade window that tracks a control. The window is placed via
 * SetWindowPos with the control's handle as the insert-after window. It is shifted by
 * PaintPosition and grown by PaintOffset, and it is repositioned whenever the control's size
 * changes or either value changes. Painting runs in OnPaintBackground in this order: background
 * handlers, then the shade clipped to InvisibleRegion, then Paint handlers. Both events are held
 * as weak delegates. Subclasses override PaintShade and SetWindowPosition to change the shape and
 * placement.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ralrinia.DevSuite.Components
{
	internal class QShadeWindow : QTranslucentWindow
	{
		private Control _control = null;
		private Color _shadeColor = Color.Empty;
		private Region _region = null;
		private Qdsp _qkeyedDelegates;
		private int _shadeRadius;
		private int _shadeThickness;
		/// <summary>
		/// The hidden Paint and PaintBackground events are stored here and raised from
		/// OnPaintBackground instead of the base events.
		/// </summary>
		private QWeakDelegate _paintBackground;
		private QWeakDelegate _paint;

		public QShadeWindow(Control control, IWin32Window ownerWindow) : base(QTranslucentWindowOptions.None)
		{
			_qkeyedDelegates = new Qdsp ();
			_control = control;
			// Only SizeChanged is observed; a control that moves without resizing leaves the shade
			// where it was until another update.
			_qkeyedDelegates.Add (new QWeakEventConsumer (new EventHandler (this.OnWindowSizeChanged), _control, "SizeChanged"));
			OwnerWindow = ownerWindow;
			SetLayered (true, false);
			UpdateWindow ();
		}

		private Point _paintPosition = Point.Empty;
		private Point _paintOffset = Point.Empty;

		public new event PaintEventHandler PaintBackground
		{
			add { _paintBackground = QWeakDelegate.Combine (_paintBackground, value, WeakEventHandlers); }
			remove { _paintBackground = QWeakDelegate.Remove (_paintBackground, value); }
		}
			
		public new event PaintEventHandler Paint
		{
			add { _paint = QWeakDelegate.Combine (_paint, value, WeakEventHandlers); }
			remove { _paint = QWeakDelegate.Remove (_paint, value); }
		}
		
		protected virtual void RaisePaintBackground (PaintEventArgs e)
		{
			_paintBackground = QWeakDelegate.DynamicInvoke (_paintBackground, this, e);	
		}
		
		protected virtual void RaisePaint (PaintEventArgs e)
		{
			_paint = QWeakDelegate.DynamicInvoke (_paint, this, e);	
		}
		
		protected Control ActualControl
		{
			get { return _control; }
		}

		/// <summary>
		/// The background is always reported as transparent, and assignments are ignored.
		/// </summary>
		public override Color BackColor
		{
			get { return Color.Transparent; }
			set {}
		}
		
		/// <summary>
		/// A change repositions the window at once; control at (10,10) with position (3,3) puts the
		/// shade at (13,13).
		/// </summary>
		public Point PaintPosition
		{
			get { return _paintPosition; }
			set 
			{ 
				if (_paintPosition != value)
				{
					_paintPosition = value; 
					UpdateWindow ();
				}
			}
		}
		
		public Point PaintOffset
		{
			get { return _paintOffset; }
			set 
			{ 
				if (_paintOffset != value)
				{
					_paintOffset = value;
					UpdateWindow ();
				}
			}
		}
		
		/// <summary>
		/// The window takes ownership of the assigned region: a different earlier region is
		/// disposed, and the same instance is kept.
		/// </summary>
		public Region InvisibleRegion
		{
			set
			{
				if (_region == null)
				{
					_region = value;

					if (Visible)
					{
						Refresh ();
					}
					return;
				}

				if (_region != value) 
				{
					_region.Dispose ();
				}
				
				_region = value;

				if (Visible)
				{
					Refresh ();	
				}
			}
		}

		public Color ShadeColor
		{
			get { return _shadeColor; }
			set 
			{
				_shadeColor = value; 
				if (Visible)
				{
					Refresh ();
				}
			}
		}
		
		public int ShadeThickness
		{
			get { return _shadeThickness; }
			set 
			{ 
				_shadeThickness = value;
				if (Visible)
				{
					this.Refresh ();
				}
			}
		}
		
		public int ShadeRadius
		{
			set 
			{ 
				_shadeRadius = value;
				if (Visible)
				{
					this.Refresh ();
				}
			}
		}
		
		/// <summary>
		/// When shown, the shade is refreshed and placed before the base call; when hidden, the
		/// native window is hidden first.
		/// </summary>
		protected override void SetVisibleCore (bool value)
		{
			if (value)
			{
				this.Refresh ();
				SetWindowPosition (80);
			}
			else
			{
				NativeMethods.ShowWindow (this.Handle, 0);
			}
			base.SetVisibleCore (value);
			Qdsa3.c (this);
		}
		
		internal void UpdateWindow ()
		{
			SetWindowPosition (20);
		}
		
		protected virtual void SetWindowPosition (int flags)
		{
			// Size is the control's size plus PaintOffset; a 100x50 control with offset (4,4)
			// yields a 104x54 shade.
			NativeMethods.SetWindowPos (this.Handle, _control.Handle, _control.Left + _paintPosition.X, _control.Top + _paintPosition.Y, _control.Width + _paintOffset.X, _control.Height + _paintOffset.Y, (uint)flags);
			UpdateBounds ();
		}
		
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground (pevent);
			
			RaisePaintBackground (pevent);
			
			GraphicsState graphicsState = null;
			Region region = null;
			// The shade is clipped to the intersection of the current clip and the invisible
			// region; the state is restored afterwards so Paint handlers see the original clip.
			// The Clip getter already gives a copy, which is disposed below.
			if (_region != null)
			{
				graphicsState = pevent.Graphics.Save ();
				region = pevent.Graphics.Clip;
				region.Intersect (_region);
				pevent.Graphics.Clip = region; 
			}
			
			this.PaintShade (pevent);
			
			if (graphicsState != null)
			{
				pevent.Graphics.Restore (graphicsState);
				region.Dispose();
			}

			RaisePaint (pevent);
		}
		
		protected virtual void PaintShade (PaintEventArgs e)
		{
			// The default shade is a rounded rectangle over the whole client area using
			// ShadeRadius and ShadeThickness, with alpha fixed at 98.
			QControlPaint.DrawRoundedShade (this.ClientRectangle, _shadeRadius, this._shadeThickness, Color.FromArgb (98, this._shadeColor.R, this._shadeColor.G, this._shadeColor.B), QDrawRoundedRectangleOptions.All, 0,0 , e.Graphics);
		}
		
		private void OnWindowSizeChanged (object sender, EventArgs e)
		{
			this.UpdateWindow ();
		}
	}
}
