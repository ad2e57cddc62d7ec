using System;

namespace Meldemex.Control
{
    /// <summary>
    /// Event data for a custom filter chosen on a column; a handler sets the column's filter and
    /// may set CancelFilter to leave the items as they are.
    /// </summary>
    public class ColumnCustomFilterEventArgs : EventArgs
    {
        private ColumnHeader _column;
        private bool _cancelFilter = false;

        public ColumnCustomFilterEventArgs(ColumnHeader column)
        {
            _column = column;
        }

        public ColumnHeader Column
        {
            get { return _column; }
        }

        public bool CancelFilter
        {
            get { return _cancelFilter; }
            set { _cancelFilter = value; }
        }
    }
}
