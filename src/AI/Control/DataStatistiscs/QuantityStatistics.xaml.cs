/*
 * A WPF user control that shows counts per configured quality as a row of DataSimpleItem entries,
 * plus a chart in an embedded HTML page. The constructor loads the page, builds one item per
 * quality and starts a one-second timer. Each tick, or the refresh button, calls OnRefreshGraph,
 * which reads counts and percentages from the global config, sends them to the page script and
 * updates every item.
 */
using AI.Control.Items;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using AI.Entitys;
using AI.Core.Global;
using System.IO;

namespace AI.Control.DataStatistiscs
{
    /// <summary>
    /// QuantityStatistics.xaml 的交互逻辑
    /// </summary>
    public partial class QuantityStatistics : UserControl
    {
        List<DataSimpleItem> dataSimpleItems = new List<DataSimpleItem>();
        System.Windows.Forms.Timer updateTime = new System.Windows.Forms.Timer();
        public QuantityStatistics()
        {
            InitializeComponent();
            // The chart page path is built from the process working directory, so the Charts
            // folder must sit there.
            GraphChart.Navigate(new Uri(Directory.GetCurrentDirectory() + "\\Charts\\QuantityGraph.html"));
            InitQuantityData();
            updateTime.Interval = 1000;
            updateTime.Tick += UpdateTime_Tick;
            updateTime.Start();
        }

        private void UpdateTime_Tick(object sender, EventArgs e)
        {
            OnRefreshGraph();
        }

        void InitQuantityData()
        {
            this.Dispatcher.Invoke(() =>
            {
                dataSimpleItems.Clear();
                spQuantity.Children.Clear();
            });
            var qualities = Global.Config.XMLConfig.CellConfig.Qualitys;
            // The number of items is fixed here, so a change in the quality count needs ResetData
            // to take effect.
            for (int i = 0; i < qualities.Count; i++)
            {
                this.Dispatcher.Invoke(() =>
                {
                    DataSimpleItem dataSimpleItem = new DataSimpleItem();
                    spQuantity.Children.Add(dataSimpleItem);
                    dataSimpleItems.Add(dataSimpleItem);
                });
            }
        }

        /// <summary>
        /// 重置统计数据
        /// </summary>
        public void ResetData()
        {
            InitQuantityData();
        }

        private void btnRefreshGraph_Click(object sender, RoutedEventArgs e)
        {
            OnRefreshGraph();
        }

        void OnRefreshGraph()
        {
            var qualities = Global.Config.XMLConfig.CellConfig.Qualitys;
            var percents = Global.Config.XMLConfig.DataSetEntity.QualitysPercent;
            var datas = Global.Config.XMLConfig.DataSetEntity.Qualitys;
            string result = "";
            int len = 0;
            for (int i = 0; i < datas.Count; i++)
            {
                // Only entries with a positive value reach the chart.
                if (datas[i].ToDouble > 0)
                {
                    result += datas[i].Label + "," + datas[i].Value + ",";
                    len++;
                }
            }
            // Prefixes the count, e.g. labels A and B with values 3 and 5 give "2,A,3,B,5," and
            // then "2,A,3,B,5" after the trim.
            result = $"{len},{result}";
            try
            {
                // Script errors, such as a call made before the page has loaded, are ignored so
                // the timer keeps running.
                GraphChart.InvokeScript("ShowDatas", result.TrimEnd(','));
            }
            catch (Exception)
            {
            }
            for (int i = 0; i < dataSimpleItems.Count; i++)
            {
                // If datas or percents is shorter than the item list, the missing values show as 0
                // and 0.00.
                object value = 0;
                object per = 0.00;
                if (datas.Count > i)
                {
                    value = datas[i].Value;
                }

                if (percents.Count > i)
                {
                    per = percents[i].Value;
                }
                // qualities[i] is read unchecked, so the item count built in InitQuantityData must
                // not exceed the current quality count.
                dataSimpleItems[i].SetLabelValue(qualities[i].Label, value, per);
            }
        }
    }
}
