/*
 * Carries what a handler needs to paint one column's background: the column, its index, the
 * Graphics to draw with and the rectangle to fill. All four are set once by the constructor and
 * only read afterwards.
 */
using System;
using System.Drawing;

namespace Meldemex.Control
{
    /// <summary>
    /// Event data for painting the background of a column in the Details view.
    /// </summary>
    public class ColumnBackgroundPaintEventArgs : EventArgs
    {
        private ColumnHeader _column;
        /// <summary>
        /// The index is taken as the raiser passes it, beside Column, so a handler need not look
        /// the column up.
        /// </summary>
        private int _columnIndex;
        private Graphics _graphics;
        private Rectangle _rectangle;

        public ColumnBackgroundPaintEventArgs(ColumnHeader column, int columnIndex, Graphics graphics, Rectangle rectangle)
        {
            _column = column;
            _columnIndex = columnIndex;
            _graphics = graphics;
            _rectangle = rectangle;
        }

        public ColumnHeader Column
        {
            get { return _column; }
        }

        public int ColumnIndex
        {
            get { return _columnIndex; }
        }

        public Graphics Graphics
        {
            get { return _graphics; }
        }

        public Rectangle Rectangle
        {
            get { return _rectangle; }
        }
    }
}
