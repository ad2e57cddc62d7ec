using System;
using System.Drawing;

namespace Meldemex.Control
{
    /// <summary>
    /// Event data raised before a tooltip shows; a handler sets the Size it needs.
    /// </summary>
    public class PopupEventArgs : EventArgs
    {
        private SizeF _size = SizeF.Empty;

        public SizeF Size
        {
            get { return _size; }
            set { _size = value; }
        }
    }
}
