/*
 * Shows a decimal number of minutes as "minutes:seconds" text and parses such text back into a
 * number. In either direction, any parse error returns the input unchanged, so the binding keeps
 * its value.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Windows.Data;

namespace AI.Control.Converter
{
    class DoubleToTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                double doubleValue = double.Parse(value.ToString());
                return DoubleToTimeString(doubleValue);
            }
            catch (Exception)
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return TimeStringToDouble(value.ToString());
            }
            catch (Exception)
            {
                return value;
            }
        }

        /// <summary>
        /// Each colon-separated part is divided by 60 to the power of its position, so "2:30" gives
        /// 2 + 30/60 = 2.5, and a third part would count in units of 1/3600.
        /// </summary>
        private double TimeStringToDouble(string s)
        {
            double ret = 0;
            string[] arr = s.Split(new char[] { ':' });
            for (int i = 0; i < arr.Length; i++)
            {
                ret = ret + double.Parse(arr[i]) / Math.Pow(60, i);
            }
            return ret;
        }

        /// <summary>
        /// The whole part gives the minutes and the fraction times 60 gives the seconds, which are
        /// not zero-padded: 2.5 gives "2:30" and 2.05 gives "2:3".
        /// </summary>
        private string DoubleToTimeString(double time)
        {
            int Minute = (int)Math.Truncate(time);
            int Second = (int)Math.Round((time - Minute) * 60, 6);
            return string.Format("{0}:{1}", Minute, Second);
        }
    }
}
