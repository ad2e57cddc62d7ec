/*
 * Edits one ConfigItemEntity, received through DataContext: its label, chosen from a combo box,
 * and its minimum and maximum bounds. Text typed into the bound boxes is checked against a signed
 * decimal pattern and written straight into the entity. A value of "-1" clears the matching
 * has-bound check box. Choosing a label copies that label's Type and Unit from the list given to
 * ValueItems.
 */
using AI.Entitys;
using AI.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace AI.Control.ScreenSet
{
    /// <summary>
    /// ScreenGroupItemSet.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenGroupItemSet : UserControl
    {
        #region Construction
        /// <summary>
        /// Candidate items used to look up the Type and Unit for a chosen label. The lookup is
        /// skipped while this is null.
        /// </summary>
        List<ConfigItemEntity> _ValueItems;

        private ConfigItemEntity config = null;

        Brush oldBrush;
        public ScreenGroupItemSet()
        {
            InitializeComponent();
            this.DataContextChanged += SelectGroupItemSet_DataContextChanged;
        }

        #endregion

        private void SelectGroupItemSet_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            // Only an exact ConfigItemEntity is accepted, because derived types fail the type
            // check. The text handlers rely on config having been set here.
            if (this.DataContext != null && this.DataContext.GetType() == typeof(ConfigItemEntity))
            {
                ConfigItemEntity config = this.DataContext as ConfigItemEntity;
                this.config = config;
                if (config.Group == null)
                {
                    this.typeComboBox.IsEnabled = false;
                }
            }
        }

        #region Attributes
        /// <summary>
        /// Only distinct labels become combo entries. The first item with a given label supplies
        /// its Type and Unit later.
        /// </summary>
        public List<ConfigItemEntity> ValueItems
        {
            set 
            {
                Values = value.Select(o => o.Label).Distinct().ToList();
                _ValueItems = value;
            }
        }

        public List<string> Values
        {
            set
            {
                typeComboBox.ItemsSource = value;
                // The binding source is the DataContext at the time of assignment, so DataContext
                // should already be set, and later DataContext changes do not rebind it.
                typeComboBox.SetBinding(ComboBox.SelectedItemProperty, new Binding("Label") { Source = this.DataContext });
            }
        }
        #endregion

        #region Events Handler
        private void Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DeleteEvent != null)
            {
                DeleteEvent();
            }
        }
        /// <summary>
        /// 删除事件
        /// </summary>
        public event Action DeleteEvent;
        #endregion
        /// <summary>
        /// Saves the background on enter so that leaving restores it, even after hover styling
        /// changes it.
        /// </summary>
        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            oldBrush = this.Background;
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Background = oldBrush;
        }

        private void tbMin_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CheckNumber(tbMin.Text))
            {
                // "-1" marks "no bound", so "-1" unchecks the box, while "0" or "-1.0" checks it.
                hasMinCheckBox.IsChecked = tbMin.Text != "-1";
                tbMin.BorderBrush = null;
            }
            else
            {
                MessageBox.Show("输入字符串错误!", "提醒");
                tbMin.BorderBrush = Brushes.Red;
            }
        }

        //检验只能输入数字  
        private bool CheckNumber(string v)
        {
            // Accepts "5", "-2", "+3.25". Rejects "", "1.", ".5" and "1e3".
            return Regex.IsMatch(v, @"^(\-|\+)?\d+(\.\d+)?$");  //可以输入数字、小数、正、负数  
        }


        private void tbMax_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CheckNumber(tbMax.Text))
            {
                hasMaxCheckBox.IsChecked = tbMax.Text != "-1";
                tbMax.BorderBrush = null;
            }
            else
            {
                MessageBox.Show("输入字符串错误!", "提醒");
                tbMax.BorderBrush = Brushes.Red;
            }
        }

        private void typeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(_ValueItems != null)
            {
                var find = _ValueItems?.Find(o => o.Label == typeComboBox.SelectedItem?.ToString());
                // With no matching label, both Type and Unit become null.
                config.Type = find?.Type;
                config.Unit = find?.Unit;
            }
        }

        private void tbMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Unlike the focus handler, this shows no message. Invalid text only turns the border
            // red, and the entity keeps its last valid value.
            if (CheckNumber(tbMin.Text))
            {
                hasMinCheckBox.IsChecked = tbMin.Text != "-1";
                tbMin.BorderBrush = null;
                // The pattern has just matched, so parsing succeeds in cultures that use "." as
                // the decimal point.
                config.Min = double.Parse(tbMin.Text);
            }
            else
            {
                tbMin.BorderBrush = Brushes.Red;
            }
        }

        private void tbMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (CheckNumber(tbMax.Text))
            {
                hasMaxCheckBox.IsChecked = tbMax.Text != "-1";
                tbMax.BorderBrush = null;
                config.Max = double.Parse(tbMax.Text);
            }
            else
            {
                tbMax.BorderBrush = Brushes.Red;
            }
        }
    }
}
