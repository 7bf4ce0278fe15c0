/*
 * A borderless popup control that shows its child controls over a shaped background. When the back
 * color is Transparent, its window region is cut to the union of its children's bounds, and its
 * background is painted from the bitmap supplied by the owning QShapedWindow. That bitmap is
 * cached until a resize or hide. CreateBufferedImage renders the whole window into an off-screen
 * bitmap through WM_PRINTCLIENT, briefly showing it with an empty region if it is hidden. The
 * enablingRegion and justLoaded flags are shared with WndProc, which strips the frame-changed flag
 * from position changes except while either flag is set.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components
{
	[ToolboxItem(false), Designer(typeof(Ralrinia.DevSuite.Components.Design.QShapedWindowControlContainerDesigner), typeof(System.ComponentModel.Design.IDesigner))]
	internal sealed class QShapedWindowControlContainerWindow : Control
	{
		private const int WM_MOUSEACTIVATE = 0x0021;
		private const int PRF_CLIENT = 0x0004;
		private const int PRF_CHILDREN = 0x0010;
		private const uint SWP_NOSIZE = 0x0001;
		private const uint SWP_NOMOVE = 0x0002;
		private const uint SWP_NOACTIVATE = 0x0010;
		private const uint SWP_FRAMECHANGED = 0x0020;
		private const uint SWP_SHOWWINDOW = 0x0040;
		private const uint SWP_NOCOPYBITS = 0x0100;
		private const int WS_POPUP = unchecked((int)0x80000000);
		private const int WS_VISIBLE = 0x10000000;

		/// <summary>
		/// Cached copy of the shaped background, fetched lazily in OnPaintBackground and dropped on
		/// hide, resize and dispose.
		/// </summary>
		private Bitmap backgroundImage = null;
		/// <summary>
		/// True only while EnableRegion assigns the region, so WndProc leaves SWP_FRAMECHANGED in
		/// that position change.
		/// </summary>
		private bool enablingRegion = false;
		private Bitmap imageParentBuffer = null;
		private IWin32Window serviceparentWindow;

		private System.ComponentModel.Container releaseComponents;
        
        /// <summary>
        /// True while CreateBufferedImage runs; it stops EnableRegion from replacing the region and
        /// lets frame changes through WndProc.
        /// </summary>
        private bool justLoaded = false;

		internal Bitmap BufferedImage
		{
			get
			{
				return this.imageParentBuffer;
			}
		}
		internal bool InternalTopLevel
		{
			get
			{
				return this.GetTopLevel();
			}
			set
			{
				this.SetTopLevel(value);
			}
		}
		/// <summary>
		/// Renders the window and its children into a new bitmap stored in BufferedImage, disposing
		/// any earlier one; a zero width or height returns early and leaves the old buffer
		/// unchanged.
		/// </summary>
		internal void CreateBufferedImage()
		{
            if (this.Width < 1)
                return;
            if (this.Height < 1)
                return;
            this.justLoaded = true;
			if (!this.Created)
				this.CreateControl();
            bool initVisible = this.Visible;
            Region savedRegion = null;
			if (this.Region != null)
				savedRegion = this.Region.Clone();
            // A hidden window is shown with an empty region so it can paint for the capture
            // without appearing on screen; visibility and the cloned region are restored
            // afterwards.
            if (!this.Visible)
            {
                this.Region = new Region(Rectangle.Empty);
				this.Visible = true;
            }
			Bitmap bufferImage = new Bitmap(this.Width, this.Height);
			Graphics g = Graphics.FromImage(bufferImage);
			this.DoPaintParent(g);
			g.Dispose();
			if (this.imageParentBuffer != null)
			{
				this.imageParentBuffer.Dispose();
			}
			this.imageParentBuffer = bufferImage;
            if (!initVisible)
            {
                this.Visible = false;
                this.Region = savedRegion;
            }
            this.justLoaded = false;
        }
		private void DoPaintParent(Graphics g)
		{
			IntPtr hdc = g.GetHdc();
			// PRF_CLIENT | PRF_CHILDREN asks the window to draw its client area and those of its
			// child windows into the given device context.
			NativeMethods.SendMessage(this.Handle, NativeMethods.WM_PRINTCLIENT, hdc, new IntPtr(PRF_CLIENT | PRF_CHILDREN));
			g.ReleaseHdc(hdc);
		}
		/// <summary>
		/// Clips the window to the union of its children's bounds, so children at (0,0,10,10) and
		/// (20,0,10,10) leave the 10-pixel gap between them see-through; skipped in design mode,
		/// for non-transparent back colors and during capture.
		/// </summary>
		private void EnableRegion()
		{
			if (this.DesignMode)
				return;
			if (this.BackColor != Color.Transparent)
			{
				return;
			}
			
			if (this.justLoaded)
				return;
			
			this.enablingRegion = true;
            Region union = new Region(Rectangle.Empty);
			for (int i = 0; i < this.Controls.Count; i++)
			{
				union.Union(this.Controls[i].Bounds);
			}
			this.Region = union;
			this.enablingRegion = false;
		}
		/// <summary>
		/// On show, the region is set before the window appears, and SetWindowPos shows it without
		/// moving, resizing or activating it and without copying old bits. On hide, the cached
		/// background is dropped so the next show fetches a fresh one.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			if (value)
			{
				this.EnableRegion();
				NativeMethods.SetWindowPos(this.Handle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | 
											SWP_NOACTIVATE | SWP_SHOWWINDOW | SWP_NOCOPYBITS);	
			}
			base.SetVisibleCore(value);
			if (!value)
			{
				if (this.backgroundImage != null)
				{
					this.backgroundImage.Dispose();
					this.backgroundImage = null;
				}
			}
			QControlHelper.NotifyVisibleChanged(this);
		}
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == NativeMethods.WM_WINDOWPOSCHANGING)
			{
				// The WINDOWPOS is copied out, edited and written back so the change reaches the
				// default handling.
				NativeMethods.WINDOWPOS wp = (NativeMethods.WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.WINDOWPOS));
				if (!this.enablingRegion && !this.justLoaded)
					wp.flags &= ~SWP_FRAMECHANGED;
				Marshal.StructureToPtr(wp, m.LParam, true);
			}
			if (m.Msg == WM_MOUSEACTIVATE)
			{
				// 3 is MA_NOACTIVATE: clicking the popup does not activate it, and the click is
				// still delivered.
				m.Result = new IntPtr(3);
				return;
			}
			base.WndProc(ref m);
		}
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (this.imageParentBuffer != null)
				{
					this.imageParentBuffer.Dispose();
					this.imageParentBuffer = null;
				}
				if (this.backgroundImage != null)
				{
					this.backgroundImage.Dispose();
					this.backgroundImage = null;
				}
				if (this.releaseComponents != null)
					this.releaseComponents.Dispose();
			}
			base.Dispose (disposing);
		}
		#endregion

		#region Support for Custom Designer
		public IWin32Window serviceWindow
		{
			get
			{
				return this.serviceparentWindow;
			}
		}
		public override ISite Site
		{
			get
			{
				return base.Site;
			}
			set
			{
				base.Site = value;
			}
		}
		protected override CreateParams CreateParams 
		{
			get
			{
				CreateParams baseParams = base.CreateParams;
				// always a popup
				baseParams.Style |= WS_POPUP;
				// not visible on creation
				baseParams.Style &= ~(WS_VISIBLE);
				// The parent of the mini window is the device window of the window that it was passed (if any). This ensures proper Z-order maintenance.
                if (this.serviceWindow != null)
                    baseParams.Parent = QControlHelper.GetHandleFromIWin32Window(this.serviceWindow);
                return baseParams;
			}
		}

		public Point serviceLocation
		{
			set
			{
				this.Location = value;
			}
		}
		public Size serviceSize
		{
			set
			{
				this.Size = value;
			}
		}
		public override DockStyle Dock
		{
			set
			{
				// ignore. set automatically
			}
			get
			{
				return base.Dock;
			}
		}
		public override AnchorStyles Anchor
		{
			set
			{
				// ignore. set automatically
			}
			get
			{
				return base.Anchor;
			}
		}
		#endregion

		#region Paint events
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (this.BackColor == Color.Transparent)
			{
				if (this.DesignMode && this.backgroundImage != null)
				{
					this.backgroundImage.Dispose();
					this.backgroundImage = null;
				}
				QShapedWindow shapedWindow = this.serviceWindow as QShapedWindow;
				if (shapedWindow != null)
				{
					if (this.backgroundImage == null)
						this.backgroundImage = shapedWindow.GetShapeAndBackgroundBitmap();
					if (this.backgroundImage != null)
						e.Graphics.DrawImage(this.backgroundImage, 0, 0, shapedWindow.ContentRectangle, GraphicsUnit.Pixel);
				}
			}
			else
			{
				base.OnPaintBackground(e);
			}
			if (this.DesignMode)
			{
				Pen dashPen = new Pen(SystemColors.ControlDarkDark, 1f);
				dashPen.DashStyle = DashStyle.Dash;
				// Width - 1 and Height - 1 keep the dashed outline inside the client area.
				e.Graphics.DrawRectangle(dashPen, 0, 0, this.Width - 1, this.Height - 1);
				dashPen.Dispose();
			}
		}
		#endregion

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			// invalidate the backgrounds
			if (this.backgroundImage != null)
			{
				this.backgroundImage.Dispose();
				this.backgroundImage = null;
			}
			this.EnableRegion();
			// Transparent children paint over the background, so they are redrawn after it
			// changes.
			for (int i = 0; i < this.Controls.Count; ++i)
			{
				if (this.Controls[i].BackColor == Color.Transparent)
					this.Controls[i].Invalidate();
			}
		}
	}
}
