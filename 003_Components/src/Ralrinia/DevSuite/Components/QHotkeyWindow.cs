/*
 * A small translucent popup that shows a hotkey text inside a configured shape. The layout pass
 * sizes the window to the measured text plus padding and shape. The background pass paints the
 * shape in the color set, and the paint pass draws the text inside the shape's content area.
 * Layout and both paint passes do nothing until HotkeyConfiguration is set, and painting also
 * needs HotkeyColorSet. Showing the window does not activate it, and hit-testing lets the mouse
 * through, so the window takes neither focus nor clicks from the windows beneath.
 */
namespace  Ralrinia.DevSuite.Components
    {
    internal class QHotkeyWindow: Components.QTranslucentWindow
        {
        private const int WM_ACTIVATEAPP = 0x001C;
        private const int WM_NCHITTEST = 0x0084;
        private const uint SWP_SHOWWITHOUTACTIVATING = 0x0353;

        private string hotkeyText;
        private Components.QHotkeyWindowConfiguration configuration;
        private Components.QColorSet colorSet;
        
        private Components.IQHotkeyHandlerHost hotkeyHandlerHost;

        private bool hotkeyActive;

        public QHotkeyWindow()
            {

            }

        public Components.QColorSet HotkeyColorSet
            {
            set
                {
                this.colorSet = value;
                }
            }

        public Components.QHotkeyWindowConfiguration HotkeyConfiguration
            {
            get
                {
                return this.configuration;
                }
            set
                {
                this.configuration = value;
                }
            }

        public Components.IQHotkeyHandlerHost HotkeyHandlerHost
            {
            set
                {
                this.hotkeyHandlerHost = value;
                }
            }

        public string HotkeyText
            {
            get
                {
                return this.hotkeyText;
                }

            set
                {
                this.hotkeyText = value;
                }
            }

        public bool HotkeyActive
            {
            get
                {
                return this.hotkeyActive;
                }

            set
                {
                this.hotkeyActive = value;
                }
            }

        /// <summary>
        /// Showing first calls SetWindowPos with SWP_SHOWWITHOUTACTIVATING on the handle, then lets
        /// the base class record the new visibility; hiding skips the native call. Reading Handle
        /// here creates the handle if it does not exist yet.
        /// </summary>
        protected override void SetVisibleCore(bool value)
            {
            if(value)
                {
                Components.NativeMethods.SetWindowPos(this.Handle, new System.IntPtr(0), 0, 0, 0, 0, SWP_SHOWWITHOUTACTIVATING);
                }

            base.SetVisibleCore(value);

            QControlHelper.update(this);
            }

        protected override void WndProc(ref System.Windows.Forms.Message m)
            {
            if(m.Msg == WM_ACTIVATEAPP)
                {
                base.WndProc(ref m);
                }
            else if(m.Msg == WM_NCHITTEST)
                {
                // -1 is HTTRANSPARENT, so the window counts as transparent to hit-testing and
                // mouse input goes to the window beneath it in the same thread. No other handling
                // of this message runs.
                m.Result = new System.IntPtr(-1);
                return;
                }
            else
                {
                base.WndProc(ref m);
                }
            }

        /// <summary>
        /// Resizes the window to fit the text: HotkeyText is measured in the current Font, grown by
        /// the configured padding, and handed to the shape to compute its outer size. Without a
        /// configuration the window keeps its size.
        /// </summary>
        protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
            {
            if(this.configuration != null)
                {
                System.Drawing.Size contentSize = System.Drawing.Size.Empty;
                
                // CreateGraphics needs a handle and returns a Graphics that must be disposed,
                // hence the using block. MeasureString gives a float size, and ToSize truncates
                // it.
                using (System.Drawing.Graphics graphics = this.CreateGraphics())
                    {
                    contentSize = graphics.MeasureString(this.HotkeyText, this.Font).ToSize();
                    }

                contentSize = this.configuration.Padding.InflateSizeWithPadding(contentSize, true, true);

                System.Drawing.Size shapeSize = this.configuration.Appearance.Shape.CalculateShapeSize(contentSize, true);

                // BoundsSpecified.Size changes only width and height, so the zero location
                // arguments are ignored.
                this.SetBounds(0, 0, shapeSize.Width, shapeSize.Height, System.Windows.Forms.BoundsSpecified.Size);

                // Only layered windows, or the window on a design surface, get an immediate
                // Refresh after the resize.
                if(this.IsLayered || this.DesignMode)
                    {
                    this.Refresh();
                    }
                }
            }

        /// <summary>
        /// The shape fills the whole client rectangle with no transform, and StayWithinBounds keeps
        /// it inside. Nothing is painted until both the configuration and the color set exist.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
            {
            if(this.configuration != null)
                {
                if(this.colorSet != null)
                    {
                    Components.QShapePainterProperties properties = new Components.QShapePainterProperties((System.Drawing.Drawing2D.Matrix)null, Components.QShapePainterOptions.StayWithinBounds);
                        
                    Components.QShapePainter.Default.Paint(this.ClientRectangle, this.configuration.Appearance.Shape, this.configuration.Appearance, this.colorSet, properties, Components.QAppearanceFillerProperties.Default, Components.QPainterOptions.Default, pevent.Graphics);
                    }
                }
            }

        /// <summary>
        /// The text goes into the shape's content area within the client rectangle, adjusted by the
        /// padding. It is drawn from that area's top-left corner in the color set's foreground
        /// color, and the brush is disposed afterwards.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
            {
            if(this.HotkeyConfiguration != null && this.colorSet != null)
                {
                System.Drawing.Rectangle textBounds = this.HotkeyConfiguration.Appearance.Shape.CalculateContentBounds(this.ClientRectangle, System.Windows.Forms.DockStyle.None);

                textBounds = this.HotkeyConfiguration.Padding.InflateRectangleWithPadding(textBounds, false, true);

                System.Drawing.Brush brush = new System.Drawing.SolidBrush(this.colorSet.Foreground);

                e.Graphics.DrawString(this.hotkeyText, this.Font, brush, (System.Drawing.PointF)textBounds.Location);

                brush.Dispose();
                }
            }
        }
    }
