/*
 * Extends the rounded shade window so it can instead shade an arbitrary shape, and can draw the
 * owning composite window's content onto itself. Without a shape, painting and positioning fall
 * back to the base class. With a shape, the shade is drawn from ShadeShape and ShadeShapeBounds.
 * When the owner is a composite window configured as a shaped window, its composite is painted on
 * top, limited to LevelsToPaintOnShadeWindow levels.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
	internal class QCompositeShadeWindow : QShadeWindow
	{
		public QCompositeShadeWindow(Control control, IWin32Window ownerWindow) : base (control, ownerWindow)
		{
		}
		
		private QShape _shadeShape;
		internal QShape ShadeShape
		{
			get { return _shadeShape; }
			set { _shadeShape = value; }
		}
		private Rectangle _shadeShapeBounds;
		internal Rectangle ShadeShapeBounds
		{
			get { return _shadeShapeBounds; }
			set { _shadeShapeBounds = value; }
		}
		internal QCompositeWindow OwnerCompositeWindow
		{
			get { return this.ActualControl as QCompositeWindow; }
		}

		protected override void PaintShade(PaintEventArgs e)
		{
			if (this._shadeShape == null)
			{
				base.PaintShade (e);
				return;
			}
			
			Qdsy queryShape = new Qdsy (null);
			// The shape shade is drawn at PaintPosition shifted by PaintOffset, with
			// ShadeThickness as the thickness offset.
			queryShape.PaintPosition = new Point (this.PaintPosition.X + this.PaintOffset.X, this.PaintPosition.Y + this.PaintOffset.Y);
			queryShape.UseOffset = true;
			queryShape.ThicknessOffset = this.ShadeThickness;
			queryShape.Shape = this.ShadeShape;

			// The shade colour keeps its RGB but gets a fixed alpha of 98 out of 255.
			QControlPaint.DrawShapeShade (queryShape, this._shadeShapeBounds, DockStyle.None, Color.FromArgb (98, this.ShadeColor.R, this.ShadeColor.G, this.ShadeColor.B), e.Graphics);	
			
			QCompositeWindow compositeWindow = this.OwnerCompositeWindow;
			if (compositeWindow != null && compositeWindow.Configuration.ShapeWindow)
			{
				
				QPartPaintContext paintContext = QPartPaintContext.CreateFromControl(compositeWindow, e.Graphics);
				paintContext.RecursiveLevels = compositeWindow.LevelsToPaintOnShadeWindow;
				OwnerCompositeWindow.Composite.PaintComposite (paintContext);
				paintContext.Dispose ();
			}
		}
        
        protected override void SetWindowPosition (int flags)
        {
            if (this.ShadeShape != null)
            {
                // With a shape, the window sits at the control's top-left and grows by offset plus
                // position; a 200x100 control with offset (4,4) and position (2,2) gets a 206x104
                // window.
                NativeMethods.SetWindowPos (this.Handle, this.ActualControl.Handle, this.ActualControl.Left, this.ActualControl.Top, ActualControl.Width + PaintOffset.X + PaintPosition.X, ActualControl.Height + PaintOffset.Y + PaintPosition.Y, (uint)flags);
                this.UpdateBounds ();
            }
            else
            {				
                base.SetWindowPosition (flags);
            }
        }
	}
}
