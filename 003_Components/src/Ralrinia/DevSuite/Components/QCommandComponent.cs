/*
 * Base for command drawing. It owns a QCommandPainter from construction on and declares virtual
 * hooks for painting backgrounds, containers, single commands, appearances and color schemes. All
 * the hooks are empty here, so a call draws nothing unless a subclass overrides it.
 */
namespace Ralrinia.DevSuite.Components
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Security;

    internal class QCommandComponent
    {
        #region Fields (1) 

        private QCommandPainter _painter;

        #endregion Fields 

        #region Properties (1) 

        public QCommandPainter Painter
        {
            get { return _painter; }
            set
            {
                // Null is rejected with InvalidOperationException, so Painter, once constructed,
                // never returns null.
                if (value == null)
                    throw new InvalidOperationException("CommandPainter cannot be null.");
                _painter = value;
            }
        }

        #endregion Properties 

        public QCommandComponent()
        {
            // The default painter makes Painter non-null before any setter call.
            this._painter = new QCommandPainter();
        }

        #region Methods (5) 

        // Public Methods (5) 

        public virtual void DrawBackground(Rectangle outerRectangle, QCommandConfiguration configuration, QSkin skin, Control c, QCommandCollection commands)
        {
        }

        public virtual void DrawContainerBackground(Rectangle rect, QCommandConfiguration config, QSkin skin, Control c, QCommandCollection commands)
        {
        }

        /// <summary>
        /// Unlike the two background hooks above, this one and the two below receive the Graphics
        /// to draw on.
        /// </summary>
        public virtual void DrawCommand(QCommand command, QCommandConfiguration configuration, QSkin skin, QCommandContainer container, QCommandPaintOptions options, Graphics g)
        {   
        }

        public virtual void DrawAppearanceBackground(Rectangle clientRectangle, QAppearanceBase appearance, QColorSchemeBase color, QSkin skin, QCommandConfiguration configuration, Control c, Graphics g)
        {
        }

        public virtual void DrawColorSchemeBackground(Rectangle clientRectangle, QAppearanceBase appearance, QColorSchemeBase color, QSkin skin, QCommandConfiguration configuration, Control c, Graphics g)
        {
        }

        #endregion Methods 
    }
}
