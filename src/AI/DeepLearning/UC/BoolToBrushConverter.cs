/*
 * One-way WPF converter that turns a bool into a colour string: true gives the hex value, false
 * gives "red".
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace AI.DeepLearning.UC
{
    public class BoolToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {

            string c = "#FF3DDCFF";
            try
            {
                // A null or non-bool value makes the unboxing throw, and the catch keeps the hex
                // colour.
                c = (bool)value ? c: "red" ;
            }
            catch (Exception ex)
            {
                ex.Source = ex.Source;
            }
            return  c ;
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
