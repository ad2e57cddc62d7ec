/*
 * Shows live defect and quality statistics from the global Config.XMLConfig data set in a WPF
 * panel. InitDropData builds one DataSimpleItem row per class-defect percentage entry, per
 * configured segment defect type and per quality grade, and keeps them in three lists.
 * OnRefreshGraph then writes the current label, count and percentage into those rows by index,
 * driven by a 2-second timer started on load, by the refresh button and by a chart size change.
 * ResetData rebuilds the rows with the timer paused. A second path, InitItems with RushDropData,
 * builds rows of bound labels and draws each as a bar sized and colored by its percentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Entitys.Configs;
using AI.Entitys;
using AI.Control.Items;
using AI.Core.Global;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Threading;
using System.Windows.Navigation;
using System.ComponentModel;
using System.Windows.Media.Media3D;

namespace AI.Control.DataStatistiscs
{
    /// <summary>
    /// StatisticsTab.xaml 的交互逻辑
    /// </summary>
    public partial class StatisticsTab : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Ticks every 2000 ms once UserControl_Loaded sets the interval, hooks UpdateTime_Tick and
        /// starts it; the handler runs on the thread that created the control, which also owns the
        /// panels.
        /// </summary>
        System.Windows.Forms.Timer updateTime = new System.Windows.Forms.Timer();
        private int PointCount = 0;
        private int HourCount = 0;
        /// <summary>
        /// Rows for class defects, one per ClassDefectsPercent entry at the time InitDropData ran;
        /// OnRefreshGraph only updates rows that already exist here.
        /// </summary>
        private List<DataSimpleItem> lstclsdefect = new List<DataSimpleItem>();
        /// <summary>
        /// Rows for segment (drop) defects, one per CellConfig.SEGDefects entry, in configuration
        /// order.
        /// </summary>
        private List<DataSimpleItem> lstdefect = new List<DataSimpleItem>();
        /// <summary>
        /// Rows for quality grades, one per CellConfig.Qualitys entry, shown in spQuantity.
        /// </summary>
        private List<DataSimpleItem> dataSimpleItems = new List<DataSimpleItem>();
        /// <summary>
        /// Remember the panel and row list last passed to RushDropData.
        /// </summary>
        private StackPanel sps;
        private List<StackPanel> bakstacks;
        List<StackPanel> DropDefectStacks = new List<StackPanel>();
        List<StackPanel> DefectStacks = new List<StackPanel>();
        List<StackPanel> QualityStacks = new List<StackPanel>();

        public StatisticsTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        public void initdata()
        {
        }
        /// <summary>
        /// 重新加载CT数据统计
        /// </summary>
        public void ResetData()
        {
            // Pausing the timer keeps ticks from refreshing while the row lists are being cleared
            // and refilled; Start then begins a fresh 2-second interval.
            updateTime.Stop();
            InitDropData();
            updateTime.Start();
        }
        /// <summary>
        /// 缺陷统计刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateTime_Tick(object sender, EventArgs e)
        {
            OnRefreshGraph(); 
        }
        /// <summary>
        /// 刷新缺陷统计事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefreshGraph_Click(object sender, RoutedEventArgs e)
        {
            OnRefreshGraph(); 
        }
        /// <summary>
        /// 更新缺陷统计表
        /// </summary>
        private void OnRefreshGraph()
        {
            var xCount = 0; 
            List<ConfigCLSDefectEntity> testclsdefect = Config.XMLConfig.CellConfig.CLSDefects.ToList();
            List<ConfigItemEntity> testclsdefectsPercent;

            List<ConfigItemEntity> clsdefects = Config.XMLConfig.DataSetEntity.ClassDefects;
            xCount = clsdefects.Count;
             
            List<ConfigSEGDefectEntity> defects = Config.XMLConfig.CellConfig.SEGDefects.ToList();
            List<ConfigItemEntity> dropdefects = Config.XMLConfig.DataSetEntity.DropDefects;

            List<ConfigItemEntity> dropdefectsPercent;
            xCount +=dropdefects.Count;

            // Class rows are filled by percentage rank, highest first, so row 0 always shows the
            // currently largest class and a label can move between rows from one refresh to the
            // next.
            testclsdefectsPercent = Config.XMLConfig.DataSetEntity.ClassDefectsPercent.OrderByDescending(s => s.Value).ToList();
            for (int i = 0; i < lstclsdefect.Count; i++)
            {
                DataSimpleItem item = lstclsdefect[i];
                // Rows beyond the number of percentage entries are left with whatever they showed
                // before.
                if (testclsdefectsPercent.Count > i)
                {
                    // The count comes from ClassDefects, matched to the ranked percentage entry by
                    // Label; with no match the row shows the label with count and percentage 0.
                    var cld = clsdefects.Where(s => s.Label == testclsdefectsPercent[i].Label).FirstOrDefault();
                    if (cld != null)
                    {
                        item.SetLabelValue(cld.Label, cld.Value, testclsdefectsPercent[i].Value);
                    }
                    else
                    {
                        item.SetLabelValue(testclsdefectsPercent[i].Label, 0, 0);
                    }

                }
            }

            /*掉点统计输出*/
            dropdefectsPercent = Config.XMLConfig.DataSetEntity.DropDefectsPercent;
            // Drop rows follow SEGDefects order rather than a ranking; a row shows real numbers
            // only when both a count and a percentage entry carry that type label, otherwise 0 and
            // 0.
            for (int i = 0; i < lstdefect.Count; i++)
            {
                DataSimpleItem item = lstdefect[i];
                if (defects.Count > i)
                {
                    var cld = dropdefects.Where(s => s.Label == defects[i].TypeLabel).FirstOrDefault();
                    var dld = dropdefectsPercent.Where(s => s.Label == defects[i].TypeLabel).FirstOrDefault();
                    if (cld != null && dld != null)
                    {
                        item.SetLabelValue(cld.Label, cld.Value, dld.Value);
                    }
                    else
                    {
                        item.SetLabelValue(defects[i].TypeLabel, 0, 0);
                    }
                }
            }

            /*等级统计数据刷新输出*/
            var Qualitys = Config.XMLConfig.CellConfig.Qualitys.ToList();
            List<ConfigItemEntity> LiQualitysPercent = Config.XMLConfig.DataSetEntity.QualitysPercent;
            List<ConfigItemEntity> LiQualitys = Config.XMLConfig.DataSetEntity.Qualitys;
            for (int i = 0; i < dataSimpleItems.Count; i++)
            {
                // Defaults of 0 and 0.0 are shown when the count or percentage list is shorter
                // than the row list.
                object v = 0;
                object v1 = 0.0;
                if (LiQualitys.Count > i)
                {
                    v = LiQualitys[i].Value;
                } 
                if (LiQualitysPercent.Count > i)
                {
                    v1 = LiQualitysPercent[i].Value;
                }

                // Qualitys[i] is read without a bounds check, so the configured grade list must
                // have at least as many entries as the rows InitDropData created.
                dataSimpleItems[i].SetLabelValue(Qualitys[i].Label, v, v1);
            } 

        } 
        /// <summary>
        /// 加载图表显示完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartPoint_LoadCompleted(Object sender, NavigationEventArgs e)
        {
            string aa = string.Empty;

            // Joins the segment defect type labels with commas, for example labels A, B and C give
            // "A,B,C".
            String[] values = Config.XMLConfig.CellConfig.SEGDefects.Select(o => { return o.TypeLabel; }).ToArray();
            string labelnames = string.Join(",", values);

            try
            {
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 刷新位置数据
        /// </summary>
        private void OnRefreshPointData()
        {
            var xyPoints = Config.XMLConfig.DataSetEntity.DefectsPointsXYCenter;
            foreach (var item in xyPoints)
            {
                List<int[]> pts = new List<int[]>();
                // Each comma-separated token holds one point; empty tokens, such as the one after
                // a trailing comma, are skipped.
                foreach (var point in item.Value.Split(','))
                {
                    if (!string.IsNullOrEmpty(point))
                    {
                        int len = point.IndexOf('|');
                        // The x and y digits sit between the token's first character and '|' and
                        // between '|' and its last character: for "(12|34)" the '|' is at index 3,
                        // x is Substring(1, 2) = "12" and y is Substring(4, 7 - 3 - 2) = "34".
                        int xPoint = int.Parse(point.Substring(1, len - 1));
                        int yPoint = int.Parse(point.Substring(len + 1, point.Length - point.IndexOf('|') - 2));
                        // Repeated coordinates are merged: each distinct point is stored as {x, y,
                        // count}, and a linear search over the points seen so far finds an
                        // existing entry to increment.
                        int[] ptxy = pts.Where(s => s[0] == xPoint && s[1] == yPoint).FirstOrDefault();
                        if (ptxy == null)
                        {
                            pts.Add(new int[3] { xPoint, yPoint, 1 });
                        }
                        else
                        {
                            ptxy[2]++;
                        }
                    }
                }
                // Parsing happens before this try, so a token without '|' or with non-numeric
                // parts throws from int.Parse rather than being caught here.
                try
                {
                    string value = string.Empty;
                    foreach (var row in pts)
                    {
                        // Flattens the points into "x,y,count," triples, for example two hits at
                        // (12,34) and one at (5,6) give "12,34,2,5,6,1,".
                        value += row[0].ToString() + "," + row[1].ToString() + "," + row[2].ToString() + ",";
                    }
                }
                catch (Exception)
                { }
            }
        }

        private void btnRefreshPoint_Click(Object sender, RoutedEventArgs e)
        {
            OnRefreshPointData();
        }



        /// <summary>
        /// 加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartHour_LoadCompleted(Object sender, NavigationEventArgs e)
        {
            string aa = string.Empty;

            // Builds one label string from the class defect type labels followed directly by the
            // segment defect type labels.
            String[] values = Config.XMLConfig.CellConfig.CLSDefects.Select(o => { return o.TypeLabel; }).ToArray();
            string labelnames = string.Join(",", values);
            values = Config.XMLConfig.CellConfig.SEGDefects.Select(o => { return o.TypeLabel; }).ToArray();
            labelnames += string.Join(",", values);
        }

        /// <summary>
        /// 刷新时间单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefreshTime_Click(Object sender, RoutedEventArgs e)
        {
            OnRefreshHourData();
        }



        private void OnRefreshHourData()
        {
            var hourData = Config.XMLConfig.DataSetEntity.DefectHourStatistics;
            // Walks every row of every hourly entry in DefectHourStatistics.
            foreach (var item in hourData)
            {
                foreach (var row in item.Value)
                {
                    try
                    {

                    }
                    catch (Exception)
                    { }
                }
            }
        }
        private void InitDropData()
        {
            // Both defect lists share spDefect: class rows are added first and drop rows after
            // them.
            lstclsdefect.Clear();
            lstdefect.Clear();

            // Dispatcher.Invoke runs panel edits on the UI thread and waits for them, so the rows
            // are in place before the next step continues.
            this.Dispatcher.Invoke(new Action(() =>
            {
                spDefect.Children.Clear();

            }));
            List<ConfigItemEntity> testclsdefectsPercent;
            // Sorted the same way as in OnRefreshGraph, so row counts and ranks line up between
            // creation and refresh.
            testclsdefectsPercent = Config.XMLConfig.DataSetEntity.ClassDefectsPercent.OrderByDescending(s => s.Value).ToList();
            List<ConfigItemEntity> clsdefects = Config.XMLConfig.DataSetEntity.ClassDefects;
            for (int i = 0; i < testclsdefectsPercent.Count; i++)
            {
                var ds = new DataSimpleItem();
                List<(dynamic o, string name)> containValues = new List<(dynamic o, string name)>();
                containValues.Add((testclsdefectsPercent[i], "TypeLabel"));
                var cld = clsdefects.Where(s => s.Label == testclsdefectsPercent[i].Label).FirstOrDefault();
                if (cld != null)
                {
                    containValues.Add((cld, "Value"));
                }
                var dld = testclsdefectsPercent.Where(s => s.Label == testclsdefectsPercent[i].Label).FirstOrDefault();
                if (dld != null)
                {
                    containValues.Add((dld, "Value"));
                }
                ds.Height = 40;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    spDefect.Children.Add(ds);
                }));
                lstclsdefect.Add(ds);
            }

            /*掉点列表数据刷新*/
            var defects = Config.XMLConfig.CellConfig.SEGDefects;
            List<ConfigItemEntity> dropdefectsPercent = Config.XMLConfig.DataSetEntity.DropDefectsPercent;
            List<ConfigItemEntity> dropdefects = Config.XMLConfig.DataSetEntity.DropDefects;
            // One drop row per configured segment defect type, whether or not the data set has
            // numbers for it yet.
            for (int i = 0; i < defects.Count; i++)
            {
                var ds = new DataSimpleItem();
                List<(dynamic o, string name)> containValues = new List<(dynamic o, string name)>();
                containValues.Add((defects[i], "TypeLabel"));
                var cld = dropdefects.Where(s => s.Label == defects[i].TypeLabel).FirstOrDefault();
                if (cld != null)
                {
                    containValues.Add((cld, "Value"));
                }
                var dld = dropdefectsPercent.Where(s => s.Label == defects[i].TypeLabel).FirstOrDefault();
                if (dld != null)
                {
                    containValues.Add((dld, "Value"));
                }
                ds.Height = 40;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    spDefect.Children.Add(ds);
                }));
                lstdefect.Add(ds);
            }

            /*刷新面板分类统计数据刷新*/
            this.Dispatcher.Invoke(new Action(() =>
            {
                dataSimpleItems.Clear();
                spQuantity.Children.Clear();
            }));
            var Qualitys = Config.XMLConfig.CellConfig.Qualitys;
            List<ConfigItemEntity> LiQualitysPercent = Config.XMLConfig.DataSetEntity.QualitysPercent;
            List<ConfigItemEntity> LiQualitys = Config.XMLConfig.DataSetEntity.Qualitys;

            for (int i = 0; i < Qualitys.Count; i++)
            {
                // Quality rows are created inside the UI-thread call, and dataSimpleItems is
                // filled there too, so its count equals Qualitys.Count when this method returns.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    var cul = new DataSimpleItem();
                    spQuantity.Children.Add(cul);
                    dataSimpleItems.Add(cul);
                }));

            }

        }

        /// <summary>
        /// 设置StackPanel的行和列的位置位置
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="ui"></param>
        /// <param name="Row"></param>
        /// <param name="Column"></param>
        private void GridSetRowColumn(Grid grid, UIElement ui, int Row, int Column)
        {
            // Sets the attached Grid row and column before adding the element to the grid, so the
            // grid places it in that cell on the next layout pass.
            Grid.SetColumn(ui, Column);
            Grid.SetRow(ui, Row);
            grid.Children.Add(ui);
        }


        /// <summary>
        /// 修改触发刷新列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Redraws DefectStacks into spDefect in list order, without sorting by percentage.
            RushDropData(DefectStacks, spDefect, false);
        }

        /// <summary>
        /// 获得数据对应的StackPanel列表
        /// </summary>
        /// <param name="Qulitys"></param>
        /// <param name="QulitysPer"></param>
        /// <param name="stackPanel"></param>
        /// <param name="stacks"></param>
        /// <param name="order">//是否综合排序</param>
        private void InitItems(List<ConfigItemEntity> Qulitys, List<ConfigItemEntity> QulitysPer, StackPanel stackPanel, List<StackPanel> stacks, bool order = true)
        {
            // Each index pairs Qulitys[i] with QulitysPer[i], so the percentage list must have at
            // least as many entries as the count list.
            for (int i = 0; i < Qulitys.Count; i++)
            {
                StackPanel sp = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
                sp.Height = 20;
                sp.Margin = new Thickness(0);
                // Children are added in the order title, count, percentage; RushDropData depends
                // on the count label being child 1.
                Label lbLabel = NewBorderLabel(Qulitys[i], "Label", "LableTitle");
                lbLabel.Width = 150;
                Label lbName = NewBorderLabel(Qulitys[i], "Value", "LabelItem");
                lbName.MinWidth = 40;
                lbName.HorizontalContentAlignment = HorizontalAlignment.Left;
                Label lbItemName = NewBorderLabel(QulitysPer[i], "Value", "LabelItem");
                sp.Children.Add(lbLabel);
                sp.Children.Add(lbName);
                sp.Children.Add(lbItemName);
                // Tag is bound to the percentage Value and is what RushDropData parses for sorting
                // and bar sizing.
                sp.SetBinding(StackPanel.TagProperty, new Binding("Value") { Source = QulitysPer[i] });
                // Rows are appended to the caller's list, which is not cleared here.
                stacks.Add(sp);
            }

            // Lays out the rows just built, sorted by percentage unless order is false.
            RushDropData(stacks, stackPanel, order);

        }

        /// <summary>
        /// 刷新掉点数据
        /// </summary>
        /// <param name="stacks"></param>
        /// <param name="sp"></param>
        /// <param name="order"></param>
        private void RushDropData(List<StackPanel> stacks, StackPanel sp, bool order = true)
        {
            sps = sp;
            bakstacks = stacks;

            this.Dispatcher.Invoke(new Action(() =>
            {
                // Clearing first lets the same StackPanel rows be added again in a new order.
                sp.Children.Clear();

                List<StackPanel> ltStackPanels = null;
                if (order)//是否综合排序
                {
                    // Tags are parsed as doubles with the current culture, and rows are ordered
                    // from highest to lowest percentage.
                    ltStackPanels = stacks.OrderByDescending(o => Double.Parse(o.Tag.ToString())).ToList();
                }
                else
                {
                    ltStackPanels = stacks;
                }
                foreach (var item in ltStackPanels)
                {
                    //绑定缺陷分层统计数据
                    sp.Children.Add(item);

                    double yval = double.Parse(item.Tag.ToString());

                    // The percentage is read on a 0–100 scale and capped at 1.0, so values of 100
                    // or more all draw a full bar.
                    double max = Math.Min(yval / 100, 1.0);

                    Label labvAluel = item.Children[1] as Label;
                    // The count label becomes a bar 40 to 590 wide: a Tag of 25 gives max 0.25 and
                    // width 0.25 * 550 + 40 = 177.5; negative values are floored at the 40 minimum
                    // width.
                    labvAluel.Width = Math.Max(max, 0) * 550 + 40;
                    // Color shifts from dark green toward red as max rises: 0.25 gives RGB (105,
                    // 75, 0) and 1.0 gives (255, 0, 0).
                    labvAluel.Background = new SolidColorBrush(Color.FromRgb((byte)(200 * max + 55), (byte)(100 * (1 - max)), (byte)0));
                }

            }));

        }

        /// <summary>
        /// 设置统计的项
        /// </summary>
        /// <param name="value"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private Label NewBorderLabel(object value, string path = "", string style = "")
        {
            // The initial Content is replaced by the binding below; with the default empty path
            // the binding shows the source object itself.
            Label lbMark = new Label { Content = value };
            lbMark.Margin = new Thickness(0);
            lbMark.Padding = new Thickness(0);
            lbMark.FontSize = 12;
            lbMark.SetBinding(Label.ContentProperty, new Binding(path) { Source = value });
            lbMark.SetBinding(Label.ToolTipProperty, new Binding(path) { Source = value });
            // A resource reference resolves the style by key at run time and follows later changes
            // to that resource.
            lbMark.SetResourceReference(Label.StyleProperty, style);
            return lbMark;
        }

        private void chartPoint_SizeChanged(Object sender, SizeChangedEventArgs e)
        {
            // Exceptions thrown during a resize-triggered refresh are discarded here, while the
            // timer and button paths let them propagate.
            try
            {
                ///重新加载统计图表
                OnRefreshGraph();
            }
            catch (Exception)
            { }
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //初始加载统计图表
            updateTime.Interval = 2000;
            updateTime.Tick += new EventHandler(UpdateTime_Tick);
            // Bindings in the XAML resolve against the global configuration object.
            this.DataContext = Config.XMLConfig;
            // Rows must exist before the timer starts, because each tick only updates rows already
            // in the three lists.
            InitDropData();
            updateTime.Start();
        }
    }
}
