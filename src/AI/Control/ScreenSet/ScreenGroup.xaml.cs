/*
 * Builds a collapsible WPF editor for one defect type, taken from either a segmentation config
 * entity or a classification entity. Setting Datas or CLSDatas fills MainPanel with one DefectTeam
 * per BigGroup, and the parameterless RushItem adds to seePanel a read-only summary of each
 * selected group's bounds as text. Rot switches between the expanded edit view and the collapsed
 * summary view. Each time it collapses, SaveCellType deduplicates and prunes the global cell
 * configuration and writes it to XML. The constructor already calls Rot once, so creating the
 * control runs that save.
 */
using AI.Core;
using AI.Entitys;
using AI.Entitys.Configs;
using AI.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AI.Control.ScreenSet
{
    /// <summary>
    /// ScreenGroup.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenGroup : UserControl
    {
        #region Variables
        /// <summary>
        /// True while the edit area is expanded. It starts true so that the constructor's single
        /// Rot call flips it to false and the control opens collapsed.
        /// </summary>
        bool IsRot = true;
        /// <summary>
        /// The two source fields are used in a fixed order: when both are set, the summary and
        /// newly added teams use list, because it is checked first.
        /// </summary>
        ConfigSEGDefectEntity list;
        CLSDefectEntity clsDatas;
        /// <summary>
        /// Number of teams at the last fill. It gives the suffix for a new team's header and grows
        /// with each added team, but deleting a team does not lower it.
        /// </summary>
        int groupCount = 1;
        #endregion

        #region Attributes

        public List<ConfigSEGDefectEntity> Defects { get; set; }

        /// <summary>
        /// Write-only. Assigning a value stores it and rebuilds the teams at once, and a null value
        /// is stored but leaves the panels as they are.
        /// </summary>
        public ConfigSEGDefectEntity Datas
        {
            set 
            {
                list = value;
                RushItem(value);
            }
        }

        public CLSDefectEntity CLSDatas
        {
            set 
            {
                clsDatas = value;
                RushItem(value);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// 删除事件
        /// </summary>
        public event Action DeleteEvent;
        #endregion
        #region Properties
        /// <summary>
        /// The getter is private because only Add_MouseLeftButtonDown reads the shown header back,
        /// to name new teams.
        /// </summary>
        public string Header
        {
            private get { return this.tbHeader.Text; }
            set { this.tbHeader.Text = value; }
        }

        public string Group
        {
            private get { return this.tbGroup.Text; }
            set { this.tbGroup.Text = value; }
        }
        #endregion

        #region Construction

        public ScreenGroup()
        {
            InitializeComponent();
            AddTeam.Visibility = Visibility.Collapsed;
            Rot();
        }
        #endregion

        #region UI
        /// <summary>
        /// Rebuilds MainPanel from a segmentation entity. Items are sorted and grouped by BigGroup,
        /// so items sharing a BigGroup become one DefectTeam, and all teams share the same entity.
        /// Each team's DeleteEvent removes only its own box from the panel.
        /// </summary>
        private void RushItem(ConfigSEGDefectEntity value)
        {
            if (value == null) return;
            MainPanel.Children.Clear();
            Header = value.TypeLabel;
            Group = value.Group;
            var items = value.Items.OrderBy(r => r.BigGroup);
            var itemGroups = items.GroupBy(r => r.BigGroup).ToList();
            // With items whose BigGroup values are "A", "B", "A", this gives two teams and
            // groupCount 2.
            groupCount = itemGroups.Count;
            foreach (var item in itemGroups)
            {
                var box = new DefectManager.DefectTeam()
                {
                    Header = item.Key,
                    IsSelect = true,
                    Defect = value
                };
                box.DeleteEvent += () =>
                {
                    RemoveChild(box);
                };
                AddChild(box);
            }
            // Adds summaries to seePanel without clearing it first. Rot clears the panel before it
            // calls this.
            RushItem();
        }

        /// <summary>
        /// Unlike the segmentation overload, this makes one team per entry in Selects, not per
        /// distinct item group. The group text is a fixed literal.
        /// </summary>
        private void RushItem(CLSDefectEntity value)
        {
            if (value == null) return;
            MainPanel.Children.Clear();
            Header = value.TypeLabel;
            Group = "分类";
            groupCount = value.Selects.Count;
            foreach (var item in value.Selects)
            {
                var box = new DefectManager.DefectTeam()
                {
                    Header = item.BigGroup,
                    IsSelect = true,
                    CLSDefect = value
                };
                box.DeleteEvent += () =>
                {
                    RemoveChild(box);
                };
                AddChild(box);
            }
            RushItem();
        }

        /// <summary>
        /// Builds one SeeBorderPanel per BigGroup of Selects. Its DataContext is that select group,
        /// and its Sides text describes the matching item group's ranges. Items from one group are
        /// joined with no separator, for example "2&lt;Area&lt;5Len&lt;3". If Selects is null while
        /// Items is not, the first branch throws. Rot catches that.
        /// </summary>
        private void RushItem()
        {
            if (list != null && list.Items != null)
            {
                var items = list.Items.OrderBy(r => r.BigGroup);
                var itemGroups = items.GroupBy(r => r.BigGroup).ToList();
                var selects = list.Selects.OrderBy(r => r.BigGroup);
                var selectGroups = selects.GroupBy(r => r.BigGroup).ToList();
                foreach (var selectGroup in selectGroups)
                {
                    var sb = new StringBuilder();
                    #region 条件字符串
                    // Matches a select group to the item group that has the same BigGroup key.
                    // When no item group has that key, the summary panel still appears, with empty
                    // text.
                    var st = itemGroups.Where(a => a.FirstOrDefault().BigGroup == selectGroup.FirstOrDefault().BigGroup).FirstOrDefault();
                    if (st != null)
                    {
                        foreach (var item in st)
                        {
                            // Items with an empty label, or with the fixed quantity label, are
                            // left out of the summary text.
                            if (!string.IsNullOrEmpty(item.Label) && item.Label != "数量")
                            {
                                // Example: Min 2, Max 5, label "Area" gives "2<Area<5"; with only
                                // Max, "Area<5".
                                if (item.HasMin)
                                {
                                    string st1 = string.Format("{0}<", item.Min);
                                    sb.Append(st1);
                                    sb.Append(item.Label);
                                }
                                if (item.HasMax)
                                {
                                    if (!item.HasMin)
                                    {
                                        sb.Append(item.Label);
                                    }
                                    string st1 = string.Format("<{0}", item.Max);
                                    sb.Append(st1);
                                }
                                // An item with neither bound is shown as the unbounded range.
                                if (!item.HasMin && !item.HasMax)
                                {
                                    sb.Append(string.Format("-∞<{0}<+∞", item.Label));
                                }
                            }
                        }
                    }
                    #endregion
                    var team = new SeeBorderPanel()
                    {
                        Sides = sb.ToString(),
                        DataContext = selectGroup
                    };
                    team.Sides = sb.ToString();
                    seePanel.Children.Add(team);
                }
            }
            else if (clsDatas != null && clsDatas.Selects != null)
            {
                var items = clsDatas.Items.OrderBy(r => r.BigGroup);
                var itemGroups = items.GroupBy(r => r.BigGroup).ToList();
                var selects = clsDatas.Selects.OrderBy(r => r.BigGroup);
                var selectGroups = selects.GroupBy(r => r.BigGroup).ToList();
                foreach (var selectGroup in selectGroups)
                {
                    var sb = new StringBuilder();
                    #region 条件字符串
                    var st = itemGroups.Where(a => a.FirstOrDefault().BigGroup == selectGroup.FirstOrDefault().BigGroup).FirstOrDefault();
                    if (st != null)
                    {
                        foreach (var item in st)
                        {
                            if (!string.IsNullOrEmpty(item.Label) && item.Label != "数量")
                            {
                                if (item.HasMin)
                                {
                                    string st1 = string.Format("{0}<", item.Min);
                                    sb.Append(st1);
                                    sb.Append(item.Label);
                                }
                                if (item.HasMax)
                                {
                                    if (!item.HasMin)
                                    {
                                        sb.Append(item.Label);
                                    }
                                    string st1 = string.Format("<{0}", item.Max);
                                    sb.Append(st1);
                                }
                                if (!item.HasMin && !item.HasMax)
                                {
                                    sb.Append(string.Format("-∞<{0}<+∞", item.Label));
                                }
                            }
                        }
                    }
                    #endregion
                    var team = new SeeBorderPanel()
                    {
                        Sides = sb.ToString(),
                        DataContext = selectGroup
                    };
                    team.Sides = sb.ToString();
                    seePanel.Children.Add(team);
                }
            }
        }

        /// <summary>
        /// Works on the whole global cell configuration, not just this control's entity. Duplicate
        /// TypeLabel entries are dropped, keeping the first, and the result is written to the
        /// configured XML path.
        /// </summary>
        public void SaveCellType()
        {
            string path = Global.Config.CellConfigPath;
            Dictionary<string, ConfigSEGDefectEntity> Values = new Dictionary<string, ConfigSEGDefectEntity>();
            foreach (var item in Global.Config.XMLConfig.CellConfig.SEGDefects)
            {
                if (!Values.ContainsKey(item.TypeLabel))
                {
                    Values.Add(item.TypeLabel, item);
                }
                // Pruning runs for every entity, duplicates included, before deduplication takes
                // effect. A select whose BigGroup no longer has any item is dropped.
                var itemNames = item.Items.Select(a => a.BigGroup).Distinct().ToList();
                item.Selects = item.Selects.Where(a => itemNames.Contains(a.BigGroup)).ToList();
            }
            // Replaces the collection with a new one ordered by GrayValue. Code holding the old
            // collection instance will not see the change.
            Global.Config.XMLConfig.CellConfig.SEGDefects = new System.Collections.ObjectModel.ObservableCollection<ConfigSEGDefectEntity>(Values.Select(a => a.Value).OrderBy(a => a.GrayValue));
            XMLOperate.SaveToXml(path, Global.Config.XMLConfig.CellConfig);
        }

        /// <summary>
        /// Toggles the view. The expanded state shows the edit teams and the add button, and hides
        /// the summary. The collapsed state hides editing, saves, then rebuilds the summary from
        /// the current entity.
        /// </summary>
        private void Rot()
        {
            IsRot = !IsRot;
            if (IsRot)
            {
                MainBorder.Height = double.NaN;
                AddTeam.Visibility = Visibility.Visible;
                BeginEdit.Content = "保存";
                seeBorder.Height = 0;
                LbFlag.Content = "-";
            }
            else
            {
                MainBorder.Height = 0;
                AddTeam.Visibility = Visibility.Collapsed;
                BeginEdit.Content = "编辑";
                // Saving comes before the summary is rebuilt, so the summary reflects the pruned
                // Selects.
                SaveCellType();
                #region 看
                try
                {
                    // Clearing first is needed because RushItem only appends.
                    seePanel.Children.Clear();
                    RushItem();
                }
                catch (Exception ex)
                {
                    // Any exception from rebuilding the summary stops here, and the view still
                    // switches to collapsed.
                    ex.Source = ex.Source;
                }
                #endregion
                seeBorder.Height = double.NaN;
                LbFlag.Content = "+";
            }
        }
        #endregion

        #region API

        /// <summary>
        /// 添加控件到panel
        /// </summary>
        /// <param name="el"></param>
        public void AddChild(UIElement el)
        {
            this.MainPanel.Children.Add(el);
        }

        /// <summary>
        /// 从Panel中移除控件
        /// </summary>
        /// <param name="el"></param>
        public void RemoveChild(UIElement el)
        {
            this.MainPanel.Children.Remove(el);
        }
        #endregion

        /// <summary>
        /// Adds an empty new team to the current entity. With Header "Spot" and groupCount 2, the
        /// new team is named "Spot3".
        /// </summary>
        private void Add_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var team = new DefectManager.DefectTeam()
            {
                Header = Header + (groupCount + 1).ToString(),
                IsSelect = true,
                IsNew = true
            };
            if (list != null)
            {
                team.Defect = list;
            }
            else
            {
                // When neither source is set, this assigns a null classification entity.
                team.CLSDefect = clsDatas;
            }
            team.DeleteEvent += () =>
            {
                RemoveChild(team);
            };
            AddChild(team);
            // Expands the control if it is collapsed, so the new team is visible. This does not
            // trigger a save.
            if (!IsRot)
            {
                Rot();
            }
            groupCount++;
        }

        private void BeginEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Rot();
        }

        /// <summary>
        /// Clicks on the border or on the panel also toggle, just like the edit button.
        /// </summary>
        private void MainBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Rot();
        }

        private void MainPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Rot();
        }
    }
}
