/*
 * Creates the colour-hue item view and hooks BindColor to run whenever its DataContext changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// ColorHueItem.xaml 的交互逻辑
    /// </summary>
    public partial class ColorHueItem : UserControl
    {
        public ColorHueItem()
        {
            InitializeComponent();

            DataContextChanged += BindColor;
        }
        public void BindColor(object sender, DependencyPropertyChangedEventArgs e)
        {

        }
    }
}
