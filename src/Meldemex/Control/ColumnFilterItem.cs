namespace Meldemex.Control
{
    /// <summary>
    /// One distinct value of a column in its filter list, and whether items holding it are shown
    /// while the column filters by value.
    /// </summary>
    public class ColumnFilterItem
    {
        private object _value;
        private bool _selected = true;

        public ColumnFilterItem(object value)
        {
            _value = value;
        }

        public object Value
        {
            get { return _value; }
        }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }
    }
}
