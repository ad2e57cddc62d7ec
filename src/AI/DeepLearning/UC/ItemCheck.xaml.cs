/*
 * User control around a check box named Value. Each check or uncheck raises ValueChange with the
 * new state and then copies that state into the IsChecked dependency property, which defaults to
 * false.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace AI.DeepLearning.UC
{
    /// <summary>
    /// ItemCheck.xaml 的交互逻辑
    /// </summary>
    public partial class ItemCheck : UserControl
    {
        public ItemCheck()
        {
            InitializeComponent();
            Value.Checked += Value_Checked;
            Value.Unchecked += Value_Unchecked;

        }
        private void Value_Unchecked(object sender, RoutedEventArgs e)
        {
            // ValueChange runs before IsChecked is updated, so a handler that reads IsChecked
            // still sees the old state.
            ValueChange?.Invoke((bool)Value.IsChecked);
            IsChecked = (bool)Value.IsChecked;
        }

        private void Value_Checked(object sender, RoutedEventArgs e)
        {
            ValueChange?.Invoke((bool)Value.IsChecked);
            IsChecked = (bool)Value.IsChecked;
        }
        public event Action<bool> ValueChange;

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(ItemCheck), new PropertyMetadata(false));

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            set { this.SetValue(IsCheckedProperty, value); }
            get { return (bool)this.GetValue(IsCheckedProperty); }
        }
    }
}
