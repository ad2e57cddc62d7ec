using System;

namespace Meldemex.Control
{
    /// <summary>
    /// Event data that carries the column the ListView is raising an event for.
    /// </summary>
    public class ColumnEventArgs : EventArgs
    {
        private ColumnHeader _column;

        public ColumnEventArgs(ColumnHeader column)
        {
            _column = column;
        }

        public ColumnHeader Column
        {
            get { return _column; }
        }
    }
}
