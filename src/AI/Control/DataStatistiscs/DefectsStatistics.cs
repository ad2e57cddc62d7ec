/*
 * Shows defect statistics read from XMLConfig in three script-driven chart pages and in a panel of
 * DataSimpleItem rows. Loading builds one row per class-percent entry and one per SEG defect type,
 * loads the graph page and starts a 2-second timer. Each tick, like the refresh button, rebuilds
 * the graph data string and refills the rows by index. The point and hour charts are first given
 * their label lists through InitDatas when their pages load, then filled from their buttons. Rows
 * are created only in InitDropData, so a defect type that appears later is shown only after
 * ResetData rebuilds them.
 */
using AI.Control.Items;
using AI.Core.Global;
using AI.Entitys;
using AI.Entitys.Configs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Navigation;
using static AI.Core.Global.Config;

using Forms = System.Windows.Forms;

namespace AI.Control.DataStatistiscs
{
    /// <summary>
    /// 缺陷统计
    /// </summary>
    public partial class DefectsStatistics : UserControl
    {

        StackPanel sps;
        List<StackPanel> bakstacks;
        /// <summary>
        /// This WinForms timer drives the periodic graph refresh. Its interval and Tick handler are
        /// set in UserControl_Loaded.
        /// </summary>
        Forms.Timer updateTime = new Forms.Timer();
        int PointCount = 0;
        int HourCount = 0;

        public DefectsStatistics()
        {
            InitializeComponent();
        }

        public void initdata()
        {
        }

        /// <summary>
        /// Stops the timer so that no tick refills rows while InitDropData clears and recreates
        /// them. It then reloads the graph page and restarts the 2-second refresh.
        /// </summary>
        public void ResetData()
        {
            updateTime.Stop();
            InitDropData();
            GraphChart.Navigate(new Uri(@"pack://siteoforigin:,,,/Charts/DefectGraph.html"));
            updateTime.Start();
        }

        private void UpdateTime_Tick(object sender, EventArgs e)
        {
            OnRefreshGraph();
        }

        private void btnRefreshGraph_Click(object sender, RoutedEventArgs e)
        {
            OnRefreshGraph();
        }

        /// <summary>
        /// Builds the graph payload as the total count followed by label,count pairs: class types
        /// first in CellConfig order, then SEG types. A type whose data entry is missing or zero
        /// gets "0". For example, a total of 5 with A=3, B absent and C=2 gives "5,A,3,B,0,C,2".
        /// </summary>
        private void OnRefreshGraph()
        {
            int defectcount = 0;
            var clsdefects = XMLConfig.CellConfig.CLSDefects.ToList();
            var clsDatas = XMLConfig.DataSetEntity.ClassDefects;
            // The total is the sum of the counts in both data lists.
            defectcount = (int)clsDatas.Sum(s => s.ToDouble);
            var defects = XMLConfig.CellConfig.SEGDefects.ToList();
            var Datas = XMLConfig.DataSetEntity.DropDefects;
            defectcount += (int)Datas.Sum(s => s.ToDouble);
            string datapoints = defectcount.ToString() + ",";
            for (var i = 0; i < clsdefects.Count; i++)
            {
                var item = clsDatas.Where(s => s.Label == clsdefects[i].TypeLabel).FirstOrDefault();
                if (item != null && item.ToDouble > 0)
                {
                    datapoints += item.Label + ",";
                    datapoints += item.ToValue + ",";
                }
                else
                {
                    datapoints += clsdefects[i].TypeLabel + ",";
                    datapoints += "0" + ",";
                }

            }
            for (var i = 0; i < defects.Count; i++)
            {
                var item = Datas.Where(s => s.Label == defects[i].TypeLabel).FirstOrDefault();
                if (item != null && item.ToDouble > 0)
                {
                    datapoints += item.Label + ",";
                    datapoints += item.ToValue + ",";
                }
                else
                {
                    datapoints += defects[i].TypeLabel + ",";
                    datapoints += "0" + ",";
                }
            }
            // "5," alone splits into two parts, so the script is called only when at least one
            // label pair was appended. A script error is swallowed, and the next tick sends the
            // data again.
            if (datapoints.Split(',').Length > 2)
            {
                try
                {
                    GraphChart.InvokeScript("ShowDatas", datapoints.TrimEnd(','));
                }
                catch (Exception)
                { }
            }
            //设置页面显示值
            var testclsdefectsPercent = XMLConfig.DataSetEntity.ClassDefectsPercent.OrderByDescending(s => s.Value).ToList();
            // Row i shows the i-th highest class percentage, with its count looked up by label.
            // Rows beyond the length of the percent list keep their previous contents. A label
            // with no count entry shows 0 and 0.
            for (var i = 0; i < lstclsdefect.Count; i++)
            {
                var item = lstclsdefect[i];

                if (testclsdefectsPercent.Count > i)
                {
                    ConfigItemEntity values = clsDatas.Where(s => s.Label == testclsdefectsPercent[i].Label).FirstOrDefault();
                    if (values != null)
                    {
                        item.SetLabelValue(values.Label, values.Value, testclsdefectsPercent[i].Value);
                    }
                    else
                    {
                        item.SetLabelValue(testclsdefectsPercent[i].Label, 0, 0);
                    }
                }
            }
            var Datapercents = XMLConfig.DataSetEntity.DropDefectsPercent;
            // Drop rows follow SEGDefects order, index-aligned with InitDropData. A label needs
            // both a count entry and a percent entry; otherwise the row shows the type label with
            // 0 and 0.
            for (var i = 0; i < lstdefect.Count; i++)
            {
                var item = lstdefect[i];

                if (defects.Count > i)
                {
                    ConfigItemEntity values = Datas.Where(s => s.Label == defects[i].TypeLabel).FirstOrDefault();
                    ConfigItemEntity percents = Datapercents.Where(s => s.Label == defects[i].TypeLabel).FirstOrDefault();

                    if (values != null && percents != null)
                    {
                        item.SetLabelValue(values.Label, values.Value, percents.Value);
                    }
                    else
                    {
                        item.SetLabelValue(defects[i].TypeLabel, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Once the point chart page has loaded, it receives the SEG type labels, comma-joined in
        /// config order, so that later ShowDatas calls can name a series by label.
        /// </summary>
        private void ChartPoint_LoadCompleted(object sender, NavigationEventArgs e)
        {
            string values = string.Empty;
            string keys = string.Join(",", XMLConfig.CellConfig.SEGDefects.Select(o => o.TypeLabel).ToArray());
            try
            {
                chartPoint.InvokeScript("InitDatas", keys);
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Each DefectsPointsXYCenter entry holds a label and a comma-separated list of point
        /// tokens. Identical points are merged, and the page receives "x,y,count" triples per
        /// label.
        /// </summary>
        private void OnRefreshPointData()
        {
            var clsDatas = XMLConfig.DataSetEntity.DefectsPointsXYCenter;
            foreach (var cls in clsDatas)
            {
                List<int[]> points = new List<int[]>();
                var Values = cls.Value.Split(',');
                foreach (var data in Values)
                {
                    if (!string.IsNullOrEmpty(data))
                    {
                        // x is the text between the first character and the '|', and y is the text
                        // after the '|' without the last character. For "[12|34]", index is 3, x =
                        // Substring(1, 2) = "12" and y = Substring(4, 7 - 3 - 2) = "34". A token
                        // without '|' or with non-numeric text throws here, outside the try.
                        int index = data.IndexOf('|');
                        int xPoint = int.Parse(data.Substring(1, index - 1));
                        int yPoint = int.Parse(data.Substring(index + 1, data.Length - data.IndexOf('|') - 2));
                        // A linear search keeps points in first-seen order, and the third element
                        // counts the hits: [1|2],[1|2],[3|4] gives "1,2,2,3,4,1".
                        int[] cs = points.FirstOrDefault(s => s[0] == xPoint && s[1] == yPoint);
                        if (cs == null)
                        {
                            points.Add(new int[] { xPoint, yPoint, 1 });
                        }
                        else
                        {
                            cs[2]++;
                        }
                    }
                }
                try
                {
                    string datapoints = string.Empty;
                    foreach (var item in points)
                    {
                        datapoints += item[0].ToString() + "," + item[1].ToString() + "," + item[2].ToString() + ",";
                    }
                    // A label with no points is skipped, so the page is never sent an empty
                    // series.
                    if (!string.IsNullOrEmpty(datapoints)) chartPoint.InvokeScript("ShowDatas", cls.Label, datapoints.TrimEnd(','));
                }
                catch (Exception)
                {
                }
            }
        }

        private void btnRefreshPoint_Click(object sender, RoutedEventArgs e)
        {
            OnRefreshPointData();
        }



        /// <summary>
        /// The hour chart gets the class labels followed by the SEG labels. This InvokeScript is
        /// not inside a try, so a script error propagates out of the load handler.
        /// </summary>
        private void ChartHour_LoadCompleted(object sender, NavigationEventArgs e)
        {
            string values = string.Empty;
            string keys = string.Join(",", XMLConfig.CellConfig.CLSDefects.Select(o => o.TypeLabel).ToArray());
            // The two joins are separated by a comma when both contain labels.
            string segKeys = string.Join(",", XMLConfig.CellConfig.SEGDefects.Select(o => o.TypeLabel).ToArray());
            keys += (keys.Length > 0 && segKeys.Length > 0 ? "," : "") + segKeys;
            chartHour.InvokeScript("InitDatas", keys);
        }

        private void btnRefreshTime_Click(object sender, RoutedEventArgs e)
        {
            OnRefreshHourData();
        }

        /// <summary>
        /// Makes one script call per (label, key, value) entry, where the key is the
        /// DefectHourStatistics dictionary key. Each call's error is caught on its own, so one
        /// failure does not stop the rest.
        /// </summary>
        private void OnRefreshHourData()
        {
            Dictionary<string, List<ConfigItemEntity>> values = XMLConfig.DataSetEntity.DefectHourStatistics;
            foreach (var value in values)
            {
                foreach (var data in value.Value)
                {
                    try
                    {
                        chartHour.InvokeScript("ShowDatas", data.Label, value.Key, data.Value);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        #region 缺陷刷新

        /// <summary>
        /// Creates one 40-high class row per ClassDefectsPercent entry, taken in descending-percent
        /// order, and one drop row per SEGDefects type. These counts bound how many rows
        /// OnRefreshGraph can fill. Panel changes go through Dispatcher.Invoke, which runs
        /// synchronously and runs directly when already on the UI thread.
        /// </summary>
        private void InitDropData()
        {
            lstclsdefect.Clear();
            lstdefect.Clear();
            this.Dispatcher.Invoke(() =>
            {
                spDefect.Children.Clear();
            });
            var testclsdefectsPercent = XMLConfig.DataSetEntity.ClassDefectsPercent.OrderByDescending(s => s.Value).ToList();
            var clsDatas = XMLConfig.DataSetEntity.ClassDefects;
            for (int i = 0; i < testclsdefectsPercent.Count; i++)
            {
                var items = new List<(dynamic value, string name)>();
                items.Add((testclsdefectsPercent[i], "TypeLabel"));
                var values = XMLConfig.DataSetEntity.ClassDefects.Where(s => s.Label == testclsdefectsPercent[i].Label).FirstOrDefault();
                if (values != null)
                {
                    items.Add((values, "Value"));
                }
                var Percents = testclsdefectsPercent.Where(s => s.Label == testclsdefectsPercent[i].Label).FirstOrDefault();
                if (Percents != null)
                {
                    items.Add((Percents, "Value"));
                }
                var item = new DataSimpleItem();
                item.Height = 40;
                this.Dispatcher.Invoke(() =>
                {
                    spDefect.Children.Add(item);
                });
                lstclsdefect.Add(item);
            }

            var defects = XMLConfig.CellConfig.SEGDefects;
            var Qulitys = XMLConfig.DataSetEntity.DropDefectsPercent;
            var lstQulitys = XMLConfig.DataSetEntity.DropDefects;
            for (int i = 0; i < defects.Count; i++)
            {
                var items = new List<(dynamic value, string name)>();
                items.Add((defects[i], "TypeLabel"));
                var values = XMLConfig.DataSetEntity.DropDefects.Where(s => s.Label == defects[i].TypeLabel).FirstOrDefault();
                if (values != null)
                {
                    items.Add((values, "Value"));
                }
                var Percents = XMLConfig.DataSetEntity.DropDefectsPercent.Where(s => s.Label == defects[i].TypeLabel).FirstOrDefault();
                if (Percents != null)
                {
                    items.Add((Percents, "Value"));
                }
                DataSimpleItem item = new DataSimpleItem();
                item.Height = 40;
                this.Dispatcher.Invoke(() =>
                {
                    spDefect.Children.Add(item);
                });
                lstdefect.Add(item);
            }

        }
        /// <summary>
        /// Sets the attached Grid row and column on the element before adding it to the grid, so it
        /// is laid out in that cell.
        /// </summary>
        private void GridSetRowColumn(Grid grid, UIElement ui, int Row, int Column)
        {
            Grid.SetColumn(ui, Column);
            Grid.SetRow(ui, Row);
            grid.Children.Add(ui);
        }
        List<StackPanel> DropDefectStacks = new List<StackPanel>();
        /// <summary>
        /// Class-defect rows, in the descending-percent order of build time; OnRefreshGraph fills
        /// them by index.
        /// </summary>
        List<DataSimpleItem> lstclsdefect = new List<DataSimpleItem>();
        /// <summary>
        /// Drop-defect rows, index-aligned with CellConfig.SEGDefects.
        /// </summary>
        List<DataSimpleItem> lstdefect = new List<DataSimpleItem>();
        /// <summary>
        /// Replaces spDefect's current children with DefectStacks in list order, without sorting.
        /// </summary>
        private void Data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RushDropData(DefectStacks, spDefect, false);
        }
        List<StackPanel> DefectStacks = new List<StackPanel>();
        List<StackPanel> QualityStacks = new List<StackPanel>();
        /// <summary>
        /// Builds one title/value/percent row per Qulitys entry. QulitysPer is matched by index,
        /// not by label, so it must be at least as long as Qulitys. The row's Tag is bound to the
        /// percent value so that RushDropData can sort and size the row by it.
        /// </summary>
        private void InitItems(List<ConfigItemEntity> Qulitys, List<ConfigItemEntity> QulitysPer, StackPanel stackPanel, List<StackPanel> stacks, bool order = true)
        {
            for (int i = 0; i < Qulitys.Count; i++)
            {
                StackPanel sp = new StackPanel { Orientation = Orientation.Horizontal };
                sp.Height = 20;
                sp.Margin = new Thickness(0);
                Label lbTitle = NewBorderLabel(Qulitys[i], "Label", "LableTitle");
                lbTitle.Width = 150;
                Label lbValue = NewBorderLabel(Qulitys[i], "Value", "LabelItem");
                lbValue.MinWidth = 40;
                lbValue.HorizontalContentAlignment = HorizontalAlignment.Left;
                Label lbPercent = NewBorderLabel(QulitysPer[i], "Value", "LabelItem");
                sp.Children.Add(lbTitle);
                sp.Children.Add(lbValue);
                sp.Children.Add(lbPercent);
                sp.SetBinding(StackPanel.TagProperty, new Binding("Value") { Source = QulitysPer[i] });
                stacks.Add(sp);
            }
            RushDropData(stacks, stackPanel, order);
        }


        /// <summary>
        /// Remembers the target panel and rows in sps and bakstacks, then rebuilds the panel on the
        /// UI thread. The rows are sorted by percent, highest first, when order is true.
        /// </summary>
        private void RushDropData(List<StackPanel> stacks, StackPanel sp, bool order = true)
        {
            sps = sp;
            bakstacks = stacks;
            this.Dispatcher.Invoke(() =>
            {
                sp.Children.Clear();
                List<StackPanel> lists = null;
                if (order)
                {
                    // Every Tag must hold text that parses as a double, or the parse throws inside
                    // the dispatcher call.
                    lists = stacks.OrderByDescending(o => double.Parse(o.Tag.ToString())).ToList();
                }
                else
                {
                    lists = stacks;
                }
                foreach (StackPanel stack in lists)
                {
                    sp.Children.Add(stack);
                    // v is the percent as a fraction capped at 1. The value label's width is v*550
                    // + 40, and its color has red 200v+55, green 100(1-v) and blue 0. A Tag of 25
                    // gives v = 0.25, width 177.5 and color (105, 75, 0); a Tag of 150 gives width
                    // 590 and (255, 0, 0).
                    var v = Math.Min(1.0, double.Parse(stack.Tag.ToString()) / 100);
                    (stack.Children[1] as Label).Width = Math.Max(0, v * 550) + 40;
                    (stack.Children[1] as Label).Background = new SolidColorBrush(Color.FromRgb((byte)(200 * v + 55), (byte)(100 * (1 - v)), 0));

                }
            });
        }
        /// <summary>
        /// Content and tooltip are bound to path on value, so they follow changes to that property;
        /// an empty path binds the object itself. The style is set as a resource reference by key,
        /// so it tracks changes to that resource.
        /// </summary>
        private Label NewBorderLabel(object value, string path = "", string style = "")
        {
            Label lb = new Label { Content = value };
            lb.Margin = new Thickness(0);
            lb.Padding = new Thickness(0);
            lb.FontSize = 12;
            lb.SetBinding(Label.ContentProperty, new Binding(path) { Source = value });
            lb.SetBinding(Label.ToolTipProperty, new Binding(path) { Source = value });
            lb.SetResourceReference(Label.StyleProperty, style);
            return lb;
        }

        #endregion

        /// <summary>
        /// Reloads the graph page and pushes the data at once. Navigate returns before the page has
        /// loaded, so the script call in OnRefreshGraph may fail and be swallowed, and the next
        /// timer tick fills the chart.
        /// </summary>
        private void chartPoint_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                GraphChart.Navigate(new Uri(@"pack://siteoforigin:,,,/Charts/DefectGraph.html"));
                OnRefreshGraph();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Sets the 2000 ms interval, makes XMLConfig the data context for XAML bindings and builds
        /// the rows. The timer starts last, so its first tick finds the rows already created.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            updateTime.Interval = 2000;
            updateTime.Tick += new EventHandler(UpdateTime_Tick);
            this.DataContext = XMLConfig;
            InitDropData();
            GraphChart.Navigate(new Uri(@"pack://siteoforigin:,,,/Charts/DefectGraph.html"));
            updateTime.Start();
        }
    }
}
