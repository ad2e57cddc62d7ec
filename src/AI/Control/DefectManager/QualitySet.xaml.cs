/*
 * Shows quality levels as rows in the spBody panel and lets the user add or delete them. A new
 * DataContext is stored as the editable collection Items, and the rows are then rebuilt from the
 * quality list in the global cell configuration. Each row is a QualityItem bound to one entry and
 * striped by a running counter. Deletion is refused while any defect class uses that level.
 * IsEnabelEdit toggles the add button and the buttons of each existing row.
 */
using AI.Control.Items;
using AI.Core.Global;
using AI.Entitys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AI.Control.DefectManager
{
    /// <summary>
    /// QualitySet.xaml 的交互逻辑
    /// </summary>
    public partial class QualitySet : UserControl
    {
        public QualitySet()
        {
            InitializeComponent();
            this.Loaded += QualitySet_Loaded;
            this.DataContextChanged += QualitySet_DataContextChanged;
        }
        /// <summary>
        /// 缺陷数据集
        /// </summary>
        private ObservableCollection<ConfigItemEntity> Items;

        void QualitySet_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try {
                // The cast yields null when DataContext is any other type, and any exception from
                // the rebuild is swallowed here.
                Items = DataContext as ObservableCollection<ConfigItemEntity>;
                RushItems();
            }
            catch (Exception) { }
        }

        void QualitySet_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 界面刷新
        /// </summary>
        void RushItems()
        {
            spBody.Children.Clear();
            // Tips are written only when at least four levels exist, and they overwrite whatever
            // text entries 0 to 3 held.
            if (Global.Config.XMLConfig.CellConfig.Qualitys.Count >= 4)
            {
                Global.Config.XMLConfig.CellConfig.Qualitys[0].Tip = "[预设档位]所有等级都不满足时";
                Global.Config.XMLConfig.CellConfig.Qualitys[1].Tip = "[预设档位]栅线或硅片不一致";
                Global.Config.XMLConfig.CellConfig.Qualitys[2].Tip = "[预设档位]正常片,好片,无缺陷";
                Global.Config.XMLConfig.CellConfig.Qualitys[3].Tip = "[预设档位]缺陷片,破片,异常片";
            }
            // Rows are built from the global configuration list rather than from Items.
            foreach (var item in Global.Config.XMLConfig.CellConfig.Qualitys)
            {
                ShowItem(item);
            }
        }
        #region 添加缺陷 +
        string LabelFlag = "CDEFGHIJKLMNOPQRSTUVWXYZ";
        private void Add_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Label letter cycles by index modulo 24, the index starting at the item count and
            // skipping any whose label or value is already in use; from 23 on a number is appended,
            // e.g. 23 gives "Z1" and 24 gives "C2".
            var n = Items.Count;
            var Label = "";
            for (; ; n++)
            {
                Label = LabelFlag.ElementAt(n % LabelFlag.Length).ToString();
                if (n > 22)
                    Label += (n - 22).ToString();
                // The loop stops at the first index whose label and value are both unused, so n
                // can end up above the item count.
                if (!Items.Any(s => s.Label == Label || s.Value == ((n + 3) * 10).ToString()))
                    break;
            }
            // Value grows by 10 per index, e.g. 4 existing items give "70".
            var ent = new ConfigItemEntity() { Label = Label, Value = ((n + 3) * 10).ToString(), Tip = "[自定义档位]通常用于不良类型" };
            ConfigItemEntity item;
            // Group joins the 12-hour clock time with the new count, e.g. 02:05:09 with four
            // existing items gives "0205095".
            ent.Group = DateTime.Now.ToString("hhmmss") + (Items.Count + 1).ToString();
            ent.Unit = "Red";
            ent.Flag = true;
            item = ent;

            Items.Add(item);
            ShowItem(item);
        }
        #endregion
        /// <summary>
        /// Counts every row ever shown and is not reset by RushItems, so striping carries on across
        /// rebuilds.
        /// </summary>
        int num = 0;
        /// <summary>
        /// 显示缺陷
        /// </summary>
        /// <param name="item"></param>
        void ShowItem(ConfigItemEntity item)
        {
            QualityItem cs = new QualityItem();
            SetBack(cs, num++);
            cs.DataContext = item;
            cs.Delete += () =>
            {
                //“档位权重”检测
                if (Global.Config.XMLConfig.CellConfig.CLSDefects.Where(s => s.Level.ToString() == item.Value).FirstOrDefault() != null)
                {
                    MessageBox.Show("存在使用当前质量等级的缺陷，无法删除！", "提醒");
                    return;
                }
                Items.Remove(item);
                // Removing the entry from both Items and the panel keeps the list and the rows in
                // step without a rebuild.
                spBody.Children.Remove(cs);
            };
            spBody.Children.Add(cs);
        }
        void SetBack(UserControl cs, int num)
        {
            // Each row gets its own new brush, so the opacity set below changes only that row:
            // even counter values get 0.4 and odd ones get 0.2.
            cs.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3DDCFF"));
            #region 斑马线
            if (num % 2 == 0)
            {
                cs.Background.Opacity = 0.4;
            }
            else
            {
                cs.Background.Opacity = 0.2;
            }
            #endregion
        }
        /// <summary>
        /// 允许编辑
        /// </summary>
        public bool IsEnabelEdit
        {
            set
            {
                // Hidden rather than Collapsed keeps the buttons' layout space. Only rows already
                // in spBody are updated, so rows shown later are not touched by this setter.
                Add.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                foreach (QualityItem cs in spBody.Children)
                {
                    cs.BtDelete.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                    cs.BtEdit.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                }
            }
        }
    }
}
