/*
 * Shift schedule editor for the shared XMLConfig.WorkClassConfig. The start hour and minute text
 * boxes are bound to its StarHour and StarMinite properties. The first successful Loaded builds
 * one row per schedule item. Adding an item appends a row with a numbered label. The schedule
 * button spreads all items evenly over 24 hours, starting from StarTime.
 */
using AI.Control.Items;
using AI.Core.Entitys;
using AI.Core.Global;
using AI.Entitys;
using AI.Entitys.Configs;
using AI.Languages.Properties;
using AI.Tools;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using static AI.Core.Global.Config;

namespace AI.Control.SystemSet
{
    /// <summary>
    /// WorkClassSet.xaml 的交互逻辑
    /// </summary>
    public partial class WorkClassSet : UserControl
    {
        WorkClassEntity WorkClass;
        public bool isEditEnable = true;
        /// <summary>
        /// This is used as a once-only flag: it stays null until the first load builds the rows.
        /// </summary>
        private object obj = null;
        public WorkClassSet()
        {
            InitializeComponent();
            WorkClass = XMLConfig.WorkClassConfig;
            //Binding
            this.tbHour.SetBinding(TextBox.TextProperty, new Binding() { Path = new PropertyPath("StarHour"), Source = WorkClass });
            this.tbMinite.SetBinding(TextBox.TextProperty, new Binding() { Path = new PropertyPath("StarMinite"), Source = WorkClass });
            this.Loaded += WorkClassSet_Loaded;
		}

        private void WorkClassSet_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree. The flag stops the
            // rows from being built twice. If building throws, the flag stays null and the next
            // load tries again.
            if (obj == null)
            {
                try
                {
                    tbHour.IsEnabled = tbMinite.IsEnabled = lbAdd.IsEnabled = lbPaiBan.IsEnabled = isEditEnable;
                    ShowItem();
                    obj = true;
                }
                catch (Exception) { return; }
            }
        }

        #region 方法

        private void ShowItem()
        {
            // Clearing first means a rebuild never leaves duplicate rows in the panel.
            spTopBody.Children.Clear();
            if (WorkClass != null)
            {
                foreach (ItemEntity wc in WorkClass.Items)
                {
                    CrtItem(wc);
                }
            }
        }

        private int num= 0;
        private void CrtItem(ItemEntity wc)
        {
            WorkClassItem ctrlWC = new WorkClassItem();
            ctrlWC.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3DDCFF"));
            if ((num++) % 2 == 0)
            {
                ctrlWC.Background.Opacity = 0.4;
            }
            else
            {
                ctrlWC.Background.Opacity = 0.2;
            }
            ctrlWC.DataContext = wc;
            ctrlWC.Delete += () =>
            {
                spTopBody.Children.Remove(ctrlWC);
                if(WorkClass!=null)
                {
                    WorkClass.Items.Remove(wc);
                }
            };
            // Each row also takes the edit flag, because rows created after Loaded would not
            // otherwise pick it up.
            ctrlWC.IsEnabled = isEditEnable;
            spTopBody.Children.Add(ctrlWC);
        }

        private void RushItem()
        {
            int i = 0;
            // Every item gets an equal share of 24 hours. With StarTime 8 and three items, the
            // values are 8, 16 and 0, because 24 % 24 is 0. With no items the loop body never
            // runs.
            double value = 24.0 / WorkClass.Items.Count;
            foreach(ItemEntity item in WorkClass.Items)
            {
                item.Value = ((WorkClass.StarTime + value * i++)%24).ToString();
            }
        }
        private string DoubleToTimeString(double time)
        {
            int hours = (int)Math.Truncate(time);
            // Rounding to 6 decimals absorbs floating error before the cast truncates. For 8.1,
            // the fraction times 60 is about 5.99999999999998, which rounds to 6, so the result is
            // "8:6". Minutes are not zero-padded.
            int min = (int)Math.Round((time - hours) * 60, 6);
            return $"{hours}:{min}";
        }

        #endregion

        private void Label_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ItemEntity wc = new ItemEntity();
            WorkClass.Items.Add(wc);
            // The label is set after Add, so the count already includes the new item: with two
            // existing items the suffix is 3.
            wc.Label = Labels.排班 + WorkClass.Items.Count.ToString();
            CrtItem(wc);
        }

        private void lbPaiBan_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // This rewrites every item's Value, overwriting any value edited by hand.
            RushItem();
        }
    }
}
