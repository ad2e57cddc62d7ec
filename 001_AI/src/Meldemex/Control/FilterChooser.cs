using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Meldemex.Control
{
    /// <summary>
    /// The drop-down of a column's filter: a checked list of the column's values, with OK to
    /// keep the checked ones, Cancel, and Custom to ask the ListView's ColumnCustomFilter
    /// handlers. Result tells which closed it; closing it any other way cancels.
    /// </summary>
    public class FilterChooser : UserControl
    {
        private ColumnFilterHandle _handle;
        private ToolStripDropDown _toolStrip;
        private CheckedListBox _list = new CheckedListBox();
        private FilterChooserResult _result = FilterChooserResult.Cancel;

        public FilterChooser(ColumnFilterHandle handle, ToolStripDropDown toolStrip, Font font, CultureInfo ci)
        {
            _handle = handle;
            _toolStrip = toolStrip;
            Font = font;

            _list.CheckOnClick = true;
            _list.Dock = DockStyle.Fill;
            foreach (ColumnFilterItem item in handle.Items)
            {
                string text = item.Value == null ? "" : Convert.ToString(item.Value, ci);
                _list.Items.Add(text, handle.FilterMode != FilterMode.ByValue || item.Selected);
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 30;
            buttons.Controls.Add(button("Cancel", FilterChooserResult.Cancel));
            buttons.Controls.Add(button("OK", FilterChooserResult.OK));
            buttons.Controls.Add(button("Custom", FilterChooserResult.Custom));

            Controls.Add(_list);
            Controls.Add(buttons);
            Height = Math.Min(Math.Max(handle.Items.Count, 1), 10) * _list.ItemHeight + buttons.Height + 8;
        }

        public ColumnFilterHandle FilterHandle
        {
            get { return _handle; }
        }

        public FilterChooserResult Result
        {
            get { return _result; }
        }

        private System.Windows.Forms.Button button(string text, FilterChooserResult result)
        {
            System.Windows.Forms.Button b = new System.Windows.Forms.Button();
            b.Text = text;
            b.Width = 58;
            b.Click += delegate { close(result); };
            return b;
        }

        // OK keeps the checked values; the other results leave the filter as it was.
        private void close(FilterChooserResult result)
        {
            _result = result;
            if (result == FilterChooserResult.OK)
            {
                for (int i = 0; i < _list.Items.Count; i++) _handle.Items[i].Selected = _list.GetItemChecked(i);
                _handle.FilterMode = FilterMode.ByValue;
            }
            _toolStrip.Close();
        }
    }
}
