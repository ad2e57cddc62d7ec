/*
 * Shows one named group of numeric results as a coloured square with a list of labelled values.
 * When DataContext becomes a grouping of string-to-double pairs, the group key becomes the title
 * and each pair adds a label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// ResultSimpleView.xaml 的交互逻辑
    /// </summary>
    public partial class ResultSimpleView : UserControl
    {
        public ResultSimpleView()
        {
            InitializeComponent();
            DataContextChanged += ResultSimpleView_DataContextChanged;
        }

        private void ResultSimpleView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(this.DataContext is IGrouping<string, KeyValuePair<string, double>> g)) return;
            tbName.Text = g.Key;
            // Keys are read as dot-separated parts, and a key with fewer than three parts makes
            // the indexing throw. The first pair's third part names the colour, so "a.Width.Red"
            // gives a red border. Each label shows the second part with the value to three
            // decimals, such as "Width： 1.235" for 1.23456.
            border.Background = Tools.Tool.GetColorByName(g.ToList()[0].Key.Split('.')[2]);
            foreach (var item in g.ToList())
            {
                spItems.Children.Add(new Label { Content = item.Key.Split('.')[1] + "： " + item.Value.ToString("0.###"), FontSize = 18, HorizontalAlignment = HorizontalAlignment.Left, Opacity = 0.8, Foreground = Brushes.White });
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The border takes half the control's set Width and copies its own ActualWidth into
            // Height to stay square.
            border.Width = this.Width / 2;
            border.Height = border.ActualWidth;
        }
    }
}
