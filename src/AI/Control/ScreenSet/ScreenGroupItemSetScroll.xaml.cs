/*
 * Hosts a WPF editor for one ConfigItemEntity, passing that item to the doubleSlider child either
 * through the Datas setter or when the DataContext changes. Values fills typeComboBox, hovering
 * tints the control light yellow until the pointer leaves, and a label click raises DeleteEvent
 * for the owner to handle.
 */
using AI.Entitys;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace AI.Control.ScreenSet
{
    /// <summary>
    /// ScreenGroupItemSetScroll.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenGroupItemSetScroll : UserControl
    {
        public ScreenGroupItemSetScroll()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backing field for Datas; assigning it directly skips forwarding to doubleSlider.
        /// </summary>
        public ConfigItemEntity list;
        private System.Windows.Media.Brush oldBrush;
        public ConfigItemEntity Datas
        {
            // Gives doubleSlider the same entity but leaves its DataContext unchanged.
            set { this.list = value; this.doubleSlider.Datas = value; }
            get { return this.list; }
        }
        private void SelectGroupItemSet_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Exact type comparison: a subclass of ConfigItemEntity is ignored, and a null
            // DataContext is skipped.
            if(this.DataContext?.GetType()==typeof(ConfigItemEntity))
            {
                var sender2 = this.DataContext as ConfigItemEntity;
                this.doubleSlider.DataContext = sender2;
                this.doubleSlider.Datas = sender2;
                // Nothing here re-enables the combo box once a group-less item disables it.
                if(sender2.Group==null)
                {
                    this.typeComboBox.IsEnabled = false;
                }
            }
        }

        public List<string> Values
        {
            set
            {
                typeComboBox.ItemsSource = value;
            }
        }

        private void Label_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Does nothing when no handler is attached.
            DeleteEvent?.Invoke();
        }
        public event Action DeleteEvent;

        private void Grid_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Saved so MouseLeave can restore it.
            oldBrush = this.Background;
            this.Background = System.Windows.Media.Brushes.LightYellow;
        }

        private void Grid_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Background = oldBrush;
        }

        private void tbMin_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private bool CheckNumber(string v)
        {
            // Accepts "-3.5" and "+12" but rejects "3.", ".5" and exponents.
            return Regex.IsMatch(v, @"^(\-|\+)?\d+(\.\d+)?$");
        }

        private void tbMax_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
