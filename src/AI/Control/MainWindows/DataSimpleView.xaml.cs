/*
 * Once the control has loaded, it adds one DataSimpleItem per entry in the configured Qualitys
 * list to wpPanel. Each item shows the configured label together with the data set's value and
 * percentage at the same index.
 */
using AI.Control.Items;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.MainWindows
{
    /// <summary>
    /// DataSimpleView.xaml 的交互逻辑
    /// </summary>
    public partial class DataSimpleView : UserControl
    {
        public DataSimpleView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.InitQuantityData();
        }

        private void InitQuantityData()
        {
            var configQuantity= Core.Global.Config.XMLConfig.CellConfig.Qualitys;
            var percentQuantity = Core.Global.Config.XMLConfig.DataSetEntity.QualitysPercent;
            var valQuantity = Core.Global.Config.XMLConfig.DataSetEntity.Qualitys;
            // The loop count comes from configQuantity alone, so valQuantity and percentQuantity
            // must each have at least that many entries, in the same order.
            for (int i = 0; i < configQuantity.Count; i++)
            {
                // The tuples are built in a fixed order: the label first, then the value, then the
                // percentage.
                List<(object, string)> showObjs = new List<(object, string)>();
                showObjs.Add((configQuantity[i],"Label"));
                showObjs.Add((valQuantity[i], "Value"));
                showObjs.Add((percentQuantity[i], "Value"));
                DataSimpleItem _tempItem = new DataSimpleItem(showObjs);
                this.wpPanel.Children.Add(_tempItem);
            }
        }
    }
}
