using System;
using System.Drawing;

namespace Meldemex.Control
{
    /// <summary>
    /// Event data for painting a tooltip: the graphics and the area to paint.
    /// </summary>
    public class DrawEventArgs : EventArgs
    {
        private Graphics _graphics;
        private RectangleF _rectangle;

        public DrawEventArgs(Graphics graphics, RectangleF rectangle)
        {
            _graphics = graphics;
            _rectangle = rectangle;
        }

        public Graphics Graphics
        {
            get { return _graphics; }
        }

        public RectangleF Rectangle
        {
            get { return _rectangle; }
        }
    }
}
