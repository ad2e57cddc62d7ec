/*
 * Makes a text box keep the select-all from getting focus on the first click. While the box is
 * unfocused, a mouse press only focuses it and is marked handled, so the caret doesn't move. Once
 * it has focus, the handler is detached so later clicks place the caret normally.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace AI.DeepLearning.UC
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

        private void lbValue_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                TextBox textBox = sender as TextBox;
                textBox.SelectAll();
                textBox.PreviewMouseDown -= this.lbValue_PreviewMouseDown;
            }
        }

        private void lbValue_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.PreviewMouseDown += this.lbValue_PreviewMouseDown;
            }
        }

        private void lbValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.Focus();
                e.Handled = true;
            }
        }
    }
}
