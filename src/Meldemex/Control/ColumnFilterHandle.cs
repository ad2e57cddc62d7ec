using System;
using System.Collections.Generic;
using System.Globalization;

namespace Meldemex.Control
{
    /// <summary>
    /// The filter of one column: the distinct values found in the column, each of which can be
    /// selected (FilterMode.ByValue), or a range or words to compare values with
    /// (FilterMode.ByRange). A new filter selects every value, so every item passes.
    /// </summary>
    public class ColumnFilterHandle
    {
        private ColumnHeader _column;
        private List<ColumnFilterItem> _items = new List<ColumnFilterItem>();
        private FilterMode _filterMode = FilterMode.ByValue;
        private FilterRangeMode _rangeMode = FilterRangeMode.Inside;
        private object _minValueSelected;
        private object _maxValueSelected;

        public ColumnFilterHandle(ColumnHeader column)
        {
            _column = column;
        }

        public ColumnHeader Column
        {
            get { return _column; }
        }

        public List<ColumnFilterItem> Items
        {
            get { return _items; }
        }

        public FilterMode FilterMode
        {
            get { return _filterMode; }
            set { _filterMode = value; }
        }

        public FilterRangeMode RangeMode
        {
            get { return _rangeMode; }
            set { _rangeMode = value; }
        }

        /// <summary>The lower bound of a range, or the words of a word filter.</summary>
        public object MinValueSelected
        {
            get { return _minValueSelected; }
            set { _minValueSelected = value; }
        }

        public object MaxValueSelected
        {
            get { return _maxValueSelected; }
            set { _maxValueSelected = value; }
        }

        /// <summary>The entry holding a value, or null when the column has no such value.</summary>
        public ColumnFilterItem getFilterItem(object value)
        {
            foreach (ColumnFilterItem item in _items)
            {
                if (object.Equals(item.Value, value)) return item;
            }
            return null;
        }

        /// <summary>Adds a value to the list, selected, unless the list holds it already.</summary>
        public void addFilter(object value)
        {
            if (getFilterItem(value) == null) _items.Add(new ColumnFilterItem(value));
        }

        /// <summary>
        /// Rebuilds the list from the values now in the column; values kept keep their selection.
        /// </summary>
        public void reloadFilter(List<object> values)
        {
            List<ColumnFilterItem> items = new List<ColumnFilterItem>();
            foreach (object value in values)
            {
                ColumnFilterItem item = getFilterItem(value);
                items.Add(item != null ? item : new ColumnFilterItem(value));
            }
            _items = items;
        }

        /// <summary>Whether an item holding this value in the column passes the filter.</summary>
        public bool filterValue(object value)
        {
            if (_filterMode == FilterMode.ByValue)
            {
                ColumnFilterItem item = getFilterItem(value);
                return item == null || item.Selected;
            }
            switch (_rangeMode)
            {
                case FilterRangeMode.Inside:
                    return isInside(value);
                case FilterRangeMode.Outside:
                    return !isInside(value);
                case FilterRangeMode.ContainsAny:
                case FilterRangeMode.ContainsAll:
                    // Any: the first word found passes the value; all: the first word missing fails it.
                    bool all = _rangeMode == FilterRangeMode.ContainsAll;
                    string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                    if (text == null) return false;
                    foreach (string word in Convert.ToString(_minValueSelected, CultureInfo.InvariantCulture).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        bool found = text.IndexOf(word, StringComparison.OrdinalIgnoreCase) > -1;
                        if (found != all) return found;
                    }
                    return all;
            }
            return true;
        }

        // A value that is not a number is outside every range.
        private bool isInside(object value)
        {
            try
            {
                double v = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                return v >= Convert.ToDouble(_minValueSelected, CultureInfo.InvariantCulture)
                    && v <= Convert.ToDouble(_maxValueSelected, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
