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
    public class FilterChooser : System.Windows.Forms.Control
    {
        private ColumnFilterHandle _handle;
        private ToolStripDropDown _toolStrip;
        private CheckedListBox _list = new CheckedListBox();
        private System.Windows.Forms.Button[] _buttons;
        private FilterChooserResult _result = FilterChooserResult.Cancel;

        public FilterChooser(ColumnFilterHandle handle, ToolStripDropDown toolStrip, Font font, CultureInfo ci)
        {
            _handle = handle;
            _toolStrip = toolStrip;

            _list.CheckOnClick = true;
            _list.IntegralHeight = false;
            foreach (ColumnFilterItem item in handle.Items)
            {
                string text = item.Value == null ? "" : Convert.ToString(item.Value, ci);
                _list.Items.Add(text, handle.FilterMode != FilterMode.ByValue || item.Selected);
            }
            _buttons = new System.Windows.Forms.Button[] { button("Custom", FilterChooserResult.Custom),
                button("OK", FilterChooserResult.OK), button("Cancel", FilterChooserResult.Cancel) };

            Controls.Add(_list);
            Controls.AddRange(_buttons);
            Font = font;
            Size = new Size(200, Math.Min(Math.Max(handle.Items.Count, 1), 10) * _list.ItemHeight + 36);
        }

        // The list fills the control above a row of buttons on its right.
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            _list.Bounds = new Rectangle(0, 0, Width, Height - 30);
            int x = Width;
            for (int i = _buttons.Length - 1; i >= 0; i--)
            {
                x -= _buttons[i].Width + 3;
                _buttons[i].Location = new Point(x, Height - 27);
            }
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
            b.Size = new Size(60, 24);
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
