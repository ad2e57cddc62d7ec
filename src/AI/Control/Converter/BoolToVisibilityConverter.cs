/*
 * Maps a bool to Visibility for one-way WPF bindings. True shows the element, while false or null
 * collapses it. A non-null value that is not a bool makes the unboxing cast throw
 * InvalidCastException.
 */
using AI.Core.Global;
using System;
using System.Windows;
using System.Windows.Data;

namespace AI.Control.Converter
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            return value != null ? ((bool)value ? Visibility.Visible : Visibility.Collapsed) : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
