using System;
using System.Windows.Media;

namespace AI.Tools
{
    /// <summary>
    /// Colour helpers of the screens.
    /// </summary>
    public static class Tool
    {
        /// <summary>
        /// The brush of a colour name or #AARRGGBB text, such as "Red"; an empty or unknown name
        /// gives a transparent brush.
        /// </summary>
        public static Brush GetColorByName(this string name)
        {
            if (string.IsNullOrEmpty(name))
                return Brushes.Transparent;
            try
            {
                return (Brush)new BrushConverter().ConvertFromString(name);
            }
            catch (FormatException)
            {
                return Brushes.Transparent;
            }
        }
    }
}
