/*
 * Builds a WPF list of cell defect settings, grouped under headers, whenever the control's
 * DataContext is set to a CellConfigs. Segmentation and classification defects are placed into
 * ScreenTypeGroup panels in the order their group names appear in the global cell configuration,
 * and groups not named there are left out. New segmentation defects are entered through a modal
 * dialog and, when complete, are appended both to the global configuration and to the bound
 * collection, then shown under their group. Rows alternate background opacity using a shared
 * counter. Deleting a segmentation row removes it from its panel, the global list and the bound
 * collection.
 */
using AI.Control.InnerForms;
using AI.Control.ScreenSet;
using AI.Core;
using AI.Entitys;
using AI.Entitys.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AI.Control.DefectManager
{
    /// <summary>
    /// DefectList.xaml 的交互逻辑
    /// </summary>
    public partial class DefectList : UserControl
    {

        #region FIELD

        /// <summary>
        /// Bound segmentation defects of the current CellConfigs; additions and deletions are
        /// mirrored into it, and it stays null until a CellConfigs arrives.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ConfigSEGDefectEntity> list;
        /// <summary>
        /// Copy of the classification defects, taken on each DataContext change.
        /// </summary>
        private List<ConfigCLSDefectEntity> clslist;
        /// <summary>
        /// Row counter shared by both CrtItem overloads; its parity sets the alternating opacity,
        /// and it is never reset, so striping continues across groups and reloads.
        /// </summary>
        int num = 0;
        /// <summary>
        /// Header panels keyed by group name, so a later addition lands in an existing group
        /// instead of creating a second one.
        /// </summary>
        Dictionary<string, ScreenTypeGroup> Groups = new Dictionary<string, ScreenTypeGroup>();
        #endregion

        #region CTOR
        public DefectList()
        {
            InitializeComponent();
            // Content is rebuilt on every DataContext change rather than once at construction.
            this.DataContextChanged += DefectList_DataContextChanged;
        }
        #endregion

        #region EVENT
        /// <summary>
        /// 当上下文发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DefectList_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            #region 分割缺陷
            // Exact type match: null or a subclass of CellConfigs leaves the current content
            // untouched.
            if (e.NewValue != null && e.NewValue.GetType() == typeof(CellConfigs))
            {
                var s = e.NewValue as CellConfigs;
                // Clearing the dictionary and panel first keeps a reload from duplicating groups
                // or repeating dictionary keys.
                Groups.Clear();
                spBodyShad.Children.Clear();
                 list = s.SEGDefects;
               // Null entries are dropped before the defects are grouped by their Group name.
               var defectsByGroup= (from r in s.SEGDefects where r != null select r).GroupBy(r=>r.Group).ToList();
                var groupNames = Global.Config.XMLConfig.CellConfig.DefectGroups;
                
                // The outer loop over configured names fixes the display order; e.g. names [A, B]
                // with defects grouped as B then A display A then B, and a defect group C missing
                // from the names is never shown.
                foreach (var item in groupNames)
                {
                    
                    foreach (var block in defectsByGroup)
                    {
                        if (block.Key != item)
                            continue;

                        ScreenTypeGroup group = new ScreenTypeGroup
                        {
                            Header = block.Key
                        };

                        foreach (var CellDefect in block)
                        {
                            CrtItem(CellDefect, group);
                        }
                        // Segmentation and classification groups share this dictionary, so a name
                        // used by both lists makes Dictionary.Add throw.
                        Groups.Add(block.Key, group);
                        spBodyShad.Children.Add(group);
                    }
                }
                #endregion

                #region 分类缺陷

                clslist = s.CLSDefects.ToList();

                // Same grouping and ordering as the segmentation pass, but driven by the
                // classification group names.
                var clsDefectsByGroup = (from r in s.CLSDefects where r != null select r).GroupBy(r => r.Group).ToList();
                var clsGroupNames = Global.Config.XMLConfig.CellConfig.CLSDefectGroups;



                foreach (var item in clsGroupNames)
                {
                    
                    foreach (var block in clsDefectsByGroup)
                    {
                        if (block.Key != item)
                            continue;

                        ScreenTypeGroup group = new ScreenTypeGroup
                        {
                            Header = block.Key
                        };

                        foreach (var CellDefect in block)
                        {
                            CrtItem(CellDefect, group);
                        }
                        Groups.Add(block.Key, group);
                        spBodyShad.Children.Add(group);
                    }
                }



                #endregion
            }
        }
        #endregion
        /// <summary>
        /// 当添加按钮被点击时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Add_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The dialog edits a fresh segmentation defect prefilled with defaults; both handlers
            // read the entity back from the first child of the dialog body.
            TopForm dialog = new TopForm(new DefectItemDetail() { DataContext = new ConfigSEGDefectEntity() { TypeLabel = "新缺陷", Priority = "1", Group = "分割", Used = true, CreatBy = "N" } });
            dialog.Title = "缺陷管理 -> 新增缺陷";
            dialog.Closing += (a,i)=> {
                var detail = (dialog.Body.Children[0] as DefectItemDetail).DataContext as ConfigSEGDefectEntity;
                // Closing only warns and does not cancel; the Closed handler repeats a stricter
                // check that also rejects empty strings, and an incomplete defect is simply not
                // added.
                if ((detail.TypeLabel == null && detail.Group == null) || 
                    detail.Type == null || detail.Priority == null || detail.ShowColor == null || detail.Child.Count == 0 || detail.Child[0].Type == null)
                {
                    MessageBox.Show("内容没有全部填写完成，此时不会保存", "提醒");
                }
                };
            dialog.Closed += (a,re) =>//缺陷不允许有空项
            {
                var defect = (dialog.Body.Children[0] as DefectItemDetail).DataContext as ConfigSEGDefectEntity;
                if (!string.IsNullOrEmpty(defect.TypeLabel) && !string.IsNullOrEmpty(defect.Group) && !string.IsNullOrEmpty(defect.Type) && !string.IsNullOrEmpty(defect.Priority) &&
                    !string.IsNullOrEmpty(defect.ShowColor) && defect.Child.Count > 0 && !string.IsNullOrEmpty(defect.Child[0].Type))
                {
                    // GrayValue is copied from the first configured segmentation defect with the
                    // same Type and an empty CreatBy; with no match it keeps its default.
                    var type = (from s in Global.Config.XMLConfig.CellConfig.SEGDefects where string.IsNullOrEmpty(s.CreatBy) && s.Type == defect.Type select s).FirstOrDefault();
                    if (type != null)
                        defect.GrayValue =(type == null ? 0 : type.GrayValue);

                    // The defect enters the global configuration and the bound collection only
                    // after a CellConfigs has been loaded.
                    if (list != null)
                    {
                        Global.Config.XMLConfig.CellConfig.SEGDefects.Add(defect);
                        list.Add(defect);
                    }


                    // A group name not seen yet gets a new header panel, appended after the
                    // existing ones.
                    if (!Groups.ContainsKey(defect.Group))
                    {
                        Groups.Add(defect.Group, new ScreenTypeGroup { Header = defect.Group });
                        spBodyShad.Children.Add(Groups[defect.Group]);
                    }
                    if ((object)defect != (object)new ConfigSEGDefectEntity())
                        CrtItem(defect, Groups[defect.Group]);
                }
            };

            // ShowDialog blocks until the dialog is closed.
            dialog.ShowDialog();
        }

        /// <summary>
        /// 创建一个项目
        /// </summary>
        /// <param name="defect"></param>
        private void CrtItem(ConfigCLSDefectEntity defect, ScreenTypeGroup group = null)
        {
            // Row for a classification defect; with group null it goes straight into the outer
            // panel.
            DefectListItem item = new DefectListItem() { DataContext = defect };
            item.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF3DDCFF"));
            item.ShowButton = Global.Rights.IsLogin;
            StackPanel stack = group == null ? spBodyShad : group.spBody;
            // Post-increment: the first row created gets 0.4, the second 0.2, and so on across
            // both overloads.
            if (num++ % 2 == 0)
            {
                item.Background.Opacity = 0.4;
            }
            else
            {
                item.Background.Opacity = 0.2;
            }

            // Classification rows keep a delete handler, but it only logs and refuses.
            item.DeleteEvent += () =>
            {
                Global.Log.Add("不允许删除分割缺陷" + defect.Type + "+" + defect.TypeLabel);
                MessageBox.Show("分类缺陷不允许删除！");
            };
            stack.Children.Add(item);
        }


        /// <summary>
        /// 创建一个项目
        /// </summary>
        /// <param name="defect"></param>
        private void CrtItem(ConfigSEGDefectEntity defect, ScreenTypeGroup group = null)
        {
            // Segmentation row with the same layout and striping as the classification overload,
            // but its delete really removes the defect.
            DefectListItem item = new DefectListItem() { DataContext = defect };
            item.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF3DDCFF"));
            item.ShowButton = Global.Rights.IsLogin;
            StackPanel stack = group == null ? spBodyShad : group.spBody;
            if (num++ % 2 == 0)
            {
                item.Background.Opacity = 0.4;
            }
            else
            {
                item.Background.Opacity = 0.2;
            }

            // The closure captures this row's own stack, so deletion removes the row from the
            // panel it was added to.
            item.DeleteEvent += () =>
            {
                Global.Log.Add("删除分割缺陷" + defect.Type + "+" + defect.TypeLabel);
                stack.Children.Remove(item);

                // The defect is also taken out of the global configuration and, once loaded, the
                // bound collection, so neither keeps it.
                Global.Config.XMLConfig.CellConfig.SEGDefects.Remove(defect);
                if (list != null)
                    list.Remove(defect);
            };
            stack.Children.Add(item);
        }
        private void DefectListItem_IsCheckedEvent(bool obj)
        {
            // Sets Used on every bound segmentation defect to the checkbox state; list must
            // already be loaded.
            foreach (var row in list)
            {
                row.Used = obj;
            }
        }

        /// <summary>
        /// 更新相对应的缺陷值级别值
        /// </summary>
        /// <param name="defect">需要修改的缺陷</param>
        /// <param name="al">允许输出的级别</param>
        public void UpData(ConfigSEGDefectEntity defect, string[] al)
        {
            // Level is compared in string form with the allowed levels, and is multiplied by ten
            // when absent; e.g. Level 2 with allowed {"1","3"} becomes 20, while Level 3 stays 3.
            if (!Array.Exists(al, l => l == defect.Level.ToString()))
            {
                defect.Level *= 10;
            }
        }

        /// <summary>
        /// 是否启用编辑
        /// </summary>
        public bool IsEnabelEdit
        {
            set
            {
                // Write-only: shows or hides the add button and the edit controls of rows already
                // built, and expects every child of the outer panel to be a ScreenTypeGroup.
                Add.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                foreach (ScreenTypeGroup group in spBodyShad.Children)
                {
                    foreach (DefectListItem temp in group.Children)
                    {
                        temp.wpOp.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                        temp.BtEdit.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                        temp.BtDelete.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                        temp.ChkBox.IsEnabled = value;
                    }
                }
            }
        }
    }
}
