/*
 * Provides an editable value row whose text box selects all its text when it gains focus. The
 * three handlers work as a cycle: while the box is unfocused, a mouse press is intercepted and
 * only gives focus, so the click cannot replace the select-all with a caret. Once the box is
 * focused, the interceptor is unhooked so later clicks place the caret normally, and losing focus
 * hooks it back.
 */
using AI.Control.InnerForms;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AI.Control.Items
{
    /// <summary>
    /// SetItem.xaml 的交互逻辑
    /// </summary>
    public partial class SetItem : UserControl
    {
        public SetItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 聚焦事件 全选
        /// </summary>
        private void lbValue_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var b = sender as TextBox;
                b.SelectAll();
                // Later clicks inside the focused box now reach it normally and can position the
                // caret.
                b.PreviewMouseDown -= lbValue_PreviewMouseDown;
            }
        }

        /// <summary>
        /// 失去焦点事件
        /// </summary>
        private void lbValue_LostFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                // The next click from outside again only focuses the box and triggers select-all.
                tb.PreviewMouseDown += lbValue_PreviewMouseDown;
            }
        }

        /// <summary>
        /// 设置聚焦
        /// </summary>
        private void lbValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                tb.Focus();
                // Marking the press handled stops the text box from moving the caret, so the
                // selection made in GotFocus survives.
                e.Handled = true;
            }
        }
    }
}
