/*
 * Row control that shows a label, a count and a percentage, with the percentage also driving a
 * progress bar. The list constructor binds each of the first three entries' property paths to a
 * label's content and tooltip. SetLabelValue instead writes plain values and sets the bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace AI.Control.Items
{
    /// <summary>
    /// DataSimpleItem.xaml 的交互逻辑
    /// </summary>
    public partial class DataSimpleItem : UserControl
    {
        public DataSimpleItem()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 创建绑定数据列表
        /// </summary>
        /// <param name="BingdingDatas">键、列、绑定数据</param>
        public DataSimpleItem(List<(object ele, string label)> BingdingDatas)
        {
            InitializeComponent();
            // With fewer than three entries, the labels stay unbound and empty.
            if (BingdingDatas.Count < 3) return;
            var c1 = BingdingDatas[0];
            var c2 = BingdingDatas[1];
            var c3 = BingdingDatas[2];
            lbDefect.Content = c1.ele;
            // This binding overrides the content set just above; the path c1.label is read on
            // c1.ele, so ("Name", obj) shows obj.Name.
            lbDefect.SetBinding(ContentControl.ContentProperty, new Binding(c1.label) { Source = c1.ele });
            lbDefect.SetBinding(ToolTipProperty, new Binding(c1.label) { Source = c1.ele });
            lbCount.Content = c2.ele;
            lbCount.SetBinding(ContentControl.ContentProperty, new Binding(c2.label) { Source = c2.ele });
            lbCount.SetBinding(ToolTipProperty, new Binding(c2.label) { Source = c2.ele });
            lbCount100.Content = c3.ele;
            lbCount100.SetBinding(ContentControl.ContentProperty, new Binding(c3.label) { Source = c3.ele });
            lbCount100.SetBinding(ToolTipProperty, new Binding(c3.label) { Source = c3.ele });
        }
        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="label">标记</param>
        /// <param name="count">数量</param>
        /// <param name="count100">百分比</param>
        public void SetLabelValue(string label, object count, object count100)
        {
            lbDefect.Content = label;
            lbCount.Content = count;
            lbCount100.Content = count100;
            // count100's string form must parse as a double, e.g. "42.5" gives 42.5; otherwise
            // Parse throws after the three labels were already changed.
            pbCount.Value = double.Parse(count100.ToString());
        }
    }
}
