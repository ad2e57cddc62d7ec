/*
 * Turns a bool into a color string for WPF bindings. True gives the default color string and false
 * gives "red". A null or non-bool value makes the cast throw, and the catch returns the default
 * string instead.
 */
using AI.Core.Global;
using System;
using System.Windows;
using System.Windows.Data;

namespace AI.Control.Converter
{
    public class BoolToBrushConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter,
                             System.Globalization.CultureInfo culture)
        {
            string color = "#FF3DDCFF";
            try
            {
                color = (bool)value ? color : "red";
            }
            catch (Exception ex)
            {
                ex.Source = ex.Source;
            }
            return color;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
