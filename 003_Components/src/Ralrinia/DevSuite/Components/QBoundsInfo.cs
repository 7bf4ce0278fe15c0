/*
 * Holds a single rectangle, Rectangle.Empty until it is set, which callers read and write through
 * Bounds; it has no other state.
 */
namespace Ralrinia.DevSuite.Components
{
    using System.Drawing;

    internal class QBoundsInfo
    {
        #region Fields (1) 

        private Rectangle _bounds = Rectangle.Empty;

        #endregion Fields 

        #region Constructors (1) 

        public QBoundsInfo()
        {
        }

        #endregion Constructors 

        #region Properties (1) 

        public Rectangle Bounds
        {
            get { return _bounds; }
            set { _bounds = value; }
        }

        #endregion Properties 
    }
}
