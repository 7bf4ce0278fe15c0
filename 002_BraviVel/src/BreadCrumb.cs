using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraviVel
{
    /// <summary>
    /// Shows Path as clickable segments split at PathSeparator and joined by Delim, the root first
    /// as HomeLabel, on a gradient from Color1 to Color2. Clicking a segment raises PathClicked
    /// with the path up to it; the root gives PathSeparator alone.
    /// </summary>
    public class BreadCrumb : FlowLayoutPanel
    {
        public delegate void PathClickedHandler(string path);

        public event PathClickedHandler PathClicked;

        private string path;
        private char pathSeparator = '\\';
        private string delim = ">";
        private string homeLabel = "Home";
        private Color color1 = SystemColors.ControlLightLight;
        private Color color2 = SystemColors.Control;
        private bool headerBand;
        private int headerBandSize;
        private bool showImages;
        private int spacer;

        public BreadCrumb()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BuildSegments();
        }

        public string Path
        {
            get { return path; }
            set { path = value; BuildSegments(); }
        }

        public char PathSeparator
        {
            get { return pathSeparator; }
            set { pathSeparator = value; BuildSegments(); }
        }

        public string Delim
        {
            get { return delim; }
            set { delim = value; BuildSegments(); }
        }

        public string HomeLabel
        {
            get { return homeLabel; }
            set { homeLabel = value; BuildSegments(); }
        }

        /// <summary>
        /// The gradient's top colour.
        /// </summary>
        public Color Color1
        {
            get { return color1; }
            set { color1 = value; Invalidate(); }
        }

        /// <summary>
        /// The gradient's bottom colour, also the colour of the header band.
        /// </summary>
        public Color Color2
        {
            get { return color2; }
            set { color2 = value; Invalidate(); }
        }

        /// <summary>
        /// Draws a band HeaderBandSize pixels high across the top, above the segments.
        /// </summary>
        public bool HeaderBand
        {
            get { return headerBand; }
            set { headerBand = value; UpdateBand(); }
        }

        public int HeaderBandSize
        {
            get { return headerBandSize; }
            set { headerBandSize = value; UpdateBand(); }
        }

        /// <summary>
        /// Shows the folder icon beside each segment after the root.
        /// </summary>
        public bool ShowImages
        {
            get { return showImages; }
            set { showImages = value; BuildSegments(); }
        }

        /// <summary>
        /// The space in pixels on each side of a segment or delimiter.
        /// </summary>
        public int Spacer
        {
            get { return spacer; }
            set { spacer = value; BuildSegments(); }
        }

        /// <summary>
        /// Segments that do not fit on the line go on to the next one.
        /// </summary>
        public bool Wrap
        {
            get { return WrapContents; }
            set { WrapContents = value; }
        }

        private void UpdateBand()
        {
            Padding = new Padding(0, headerBand ? headerBandSize : 0, 0, 0);
            Invalidate();
        }

        private void BuildSegments()
        {
            SuspendLayout();
            while (Controls.Count > 0)
            {
                Controls[0].Dispose();
            }
            AddSegment(homeLabel, pathSeparator.ToString());
            if (!string.IsNullOrEmpty(path))
            {
                string[] levels = path.Split(pathSeparator);
                string upTo = levels[0];
                if (upTo.Length > 0)
                {
                    AddSegment(upTo, upTo);
                }
                for (int i = 1; i < levels.Length; i++)
                {
                    upTo += pathSeparator + levels[i];
                    if (levels[i].Length > 0)
                    {
                        AddSegment(levels[i], upTo);
                    }
                }
            }
            ResumeLayout();
        }

        private void AddSegment(string text, string segmentPath)
        {
            if (Controls.Count > 0)
            {
                Controls.Add(NewLabel(delim));
            }
            Label segment = NewLabel(text);
            segment.Cursor = Cursors.Hand;
            segment.Tag = segmentPath;
            segment.Click += new EventHandler(segment_Click);
            if (showImages && Controls.Count > 0)
            {
                Icon icon = Win32.FolderSmallIcon;
                if (icon != null)
                {
                    segment.Image = icon.ToBitmap();
                    segment.ImageAlign = ContentAlignment.MiddleLeft;
                    segment.Padding = new Padding(18, 0, 0, 0);
                }
            }
            Controls.Add(segment);
        }

        private Label NewLabel(string text)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Margin = new Padding(spacer, 3, spacer, 0);
            label.Text = text;
            return label;
        }

        private void segment_Click(object sender, EventArgs e)
        {
            if (PathClicked != null)
            {
                PathClicked((string)((Control)sender).Tag);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, color1, color2, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (headerBand && headerBandSize > 0)
            {
                using (SolidBrush band = new SolidBrush(color2))
                {
                    e.Graphics.FillRectangle(band, 0, 0, Width, headerBandSize);
                }
            }
        }
    }
}
