/*
 * Shows a choice list for a bound ItemEntity whose ValueList holds the options, and reports each
 * selection through ValueChange with the DataContext and the chosen value. Double-clicking the
 * list swaps it for a text input; Enter or a double-click there swaps back and appends the typed
 * text to ValueList if it is new, then selects it. Subscribing to OkEvent shows an OK button in
 * place of the unit label, and clicking it raises every subscribed handler.
 */
using System;
using AI.Entitys.Configs;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AI.Control.Items
{
    /// <summary>
    /// SetItemComboBox.xaml 的交互逻辑
    /// </summary>
    public partial class SetItemComboBox : UserControl
    {
        public SetItemComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Taken from DataContext on the first confirmed entry and kept afterwards.
        /// </summary>
        private ItemEntity item;

        public event Action<object, object> ValueChange;

        /// <summary>
        /// The metadata has no change callback, so only assignments through the CLR setter copy the
        /// array into lbValue; SetValue calls, including bindings, skip that step.
        /// </summary>
        public static readonly DependencyProperty ItemSourceProperty = DependencyProperty.Register("ItemSource", typeof(string[]), typeof(SetItemComboBox), new PropertyMetadata(null));

        public string[] ItemSource
        {
            get { return (string[])GetValue(ItemSourceProperty); }
            set
            {
                SetValue(ItemSourceProperty, value);
                lbValue.ItemsSource = value;
            }
        }

        /// <summary>
        /// Adding any handler shows the OK button; removing handlers does not hide it again.
        /// </summary>
        public event Action OkEvent
        {
            add
            {
                _ok += value;
                LbOk.Visibility = Visibility.Visible;
                lbUnit.Visibility = Visibility.Hidden;
            }
            remove
            {
                _ok -= value;
            }
        }

        private void lbValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is null when the selection is cleared, and that null is passed on.
            ValueChange?.Invoke(DataContext, lbValue.SelectedValue);
        }

        private event Action _ok;

        private void lbValue_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            lbValue.Visibility = Visibility.Hidden;
            lvValue2.Visibility = Visibility.Visible;
            lvValue2.Focus();
        }

        private void lvValue2_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            GetValue();
        }

        private void lvValue2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) GetValue();
        }

        private void GetValue()
        {
            lbValue.Visibility = Visibility.Visible;
            lvValue2.Visibility = Visibility.Hidden;
            string VALUE = lvValue2.Text;
            if (item == null) item = DataContext as ItemEntity;
            if (item != null && !string.IsNullOrEmpty(VALUE))
            {
                // Typed values already present are ignored. With ValueList {"A","B"}, typing "C"
                // gives {"A","B","C"} with "C" selected; typing "A" changes nothing.
                if (!item.ValueList.Contains(VALUE))
                {
                    // Arrays cannot grow, so a new array replaces the property and the list is
                    // rebound to it.
                    item.ValueList = item.ValueList.Concat(new string[] { VALUE }).ToArray();
                    lbValue.ItemsSource = item.ValueList;
                    lbValue.SelectedValue = VALUE;
                }
            }
        }

        private void LbOk_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers the click does nothing.
            _ok?.Invoke();
        }
    }
}
