/*
 * Shows one sort group and the defect items it selects. Setting Datas copies the entity's label
 * and group into the header text blocks and rebuilds MainPanel with one ScreenGroup per selected
 * defect type. The rebuild reads the global cell config's SEG defects. Clicking the edit area
 * expands the panel and opens a modal TopForm hosting ScreenCLSItemSet over the same entity, and
 * the panel is rebuilt from that entity when the form closes. Clicking the header collapses or
 * expands the panel, and LbFlag's "+" or "-" text holds which state it is in.
 */
using AI.Core.Global;
using AI.Entitys;
using AI.Entitys.Configs;
using AI.Languages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace AI.Control.ScreenSet
{
    /// <summary>
    /// 分选组
    /// </summary>
    public partial class ScreenCLSGroup : UserControl
    {
        private bool IsRot = true;
        /// <summary>
        /// 缺陷配置选项
        /// </summary>
        public List<ConfigSEGDefectEntity> Defects { get; set; }
        private ConfigCLSDefectEntity list;
        /// <summary>
        /// 缺陷项集合
        /// </summary>
        public ConfigCLSDefectEntity Datas
        {
            set
            {
                // The entity is stored before the rebuild because the parameterless RushItem and
                // Rot both read this field.
                list = value;
                RushItem(value);
            }
        }
        public event Action DeleteEvent;
        /// <summary>
        /// 名称入口
        /// </summary>
        public string Header { private get { return tbHeader.Text; } set { tbHeader.Text = value; } }
        /// <summary>
        /// 分选组入口
        /// </summary>
        public string Group { private get { return tbGroup.Text; } set { tbGroup.Text = value; } }
        /// <summary>
        /// 筛选项数量
        /// </summary>
        private int groupCount = 1;
        /// <summary>
        /// 初始化
        /// </summary>
        public ScreenCLSGroup()
        {
            InitializeComponent();
        }
        private void RushItem(ConfigCLSDefectEntity value)
        {
            // A null value leaves the current header, group and children as they were.
            if (value == null)
                return;
            MainPanel.Children.Clear();
            Header = value.TypeLabel;
            Group = value.Group;
            groupCount = value.Selects.Count;
            RushItem();
        }
        /// <summary>
        /// 刷新缺陷
        /// </summary>
        private void RushItem()
        {
            if (list == null)
                return;
            MainPanel.Children.Clear();
            // Items appear in descending label order, e.g. Selects labelled "A", "C", "B" are
            // shown as C, B, A.
            var datas = list.Selects.OrderByDescending(r => r.TypeLabel);

            foreach (var defect in datas)
            {
                // A selected label with no matching SEG defect in the global config gets no
                // control, but it is not removed from Selects.
                var item = AI.Core.Global.Config.XMLConfig.CellConfig.SEGDefects.Where(s => s.TypeLabel == defect.TypeLabel).FirstOrDefault();
                if (item == null)
                    continue;
                var groupBox = new ScreenGroup();
                // ToList gives each ScreenGroup its own list, so adding to groupBox.Defects does
                // not change the global SEG defect collection.
                groupBox.Defects = AI.Core.Global.Config.XMLConfig.CellConfig.SEGDefects.ToList();
                groupBox.CLSDatas = defect;
                var stack = MainPanel;
                if (!groupBox.Defects.Contains(item))
                    groupBox.Defects.Add(item);
                // Deleting only removes the control from the panel; list.Selects keeps the entry,
                // so the next rebuild shows it again.
                groupBox.DeleteEvent += () => { stack.Children.Remove(groupBox); };
                stack.Children.Add(groupBox);
            }
        }
        /// <summary>
        /// 展开并编辑筛选项
        /// </summary>
        private void Rot()
        {
            // A NaN height means automatic size, so the panel is expanded before the dialog opens.
            MainBorder.Height = Double.NaN;
            LbFlag.Content = "-";
            TopForm group = new TopForm(new ScreenCLSItemSet(list)) { MinWidth = 300 };
            group.Title = "添加筛选项";
            // ScreenCLSItemSet edits list.Selects in place, so rebuilding from the same field
            // shows any items added or removed in the dialog.
            group.CloseEvent += () =>
            {
                RushItem();
            };
            group.ShowDialog();
        }
        public void SaveCellType()
        {
        }
        /// <summary>
        /// 添加子元素
        /// </summary>
        /// <param name="el">元素</param>
        public void AddChild(UIElement el)
        {
            MainPanel.Children.Add(el);
        }
        /// <summary>
        /// 移除子元素
        /// </summary>
        /// <param name="el">元素</param>
        public void RemoveChild(UIElement el)
        {
            MainPanel.Children.Remove(el);
        }
        private void BeginEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Rot();
        }
        private void tbHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The label text is the only record of the state: "-" means expanded and "+" means
            // collapsed to zero height.
            if (LbFlag.Content.ToString() == "-")
            {
                LbFlag.Content = "+";
                MainBorder.Height = 0;
            }
            else
            {
                LbFlag.Content = "-";
                MainBorder.Height = Double.NaN;
            }
        }
        public bool IsEnabelEdit
        {
            set
            {
                // This only reaches the ScreenGroups in the panel now; a later rebuild creates new
                // ones with their default BeginEdit visibility.
                foreach (ScreenGroup item in MainPanel.Children)
                {
                    item.BeginEdit.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
    }
}
