using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// Picture of a check item from its state, type and label (Flag, Type, Label): the file
    /// Images\{Type}\{Label}.png beside the program, or {Label}_NG.png when the item failed. No
    /// picture when the file is missing.
    /// </summary>
    public class BoolToImageSourceConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool flag = values[0] is bool b && b;
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", values[1]?.ToString() ?? "",
                values[2] + (flag ? "" : "_NG") + ".png");
            if (!File.Exists(file))
                return null;
            return new BitmapImage(new Uri(file));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
