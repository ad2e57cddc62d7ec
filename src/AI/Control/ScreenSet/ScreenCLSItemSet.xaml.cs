/*
 * Lists every SEG defect type from the global cell config as a check box. A box is ticked when the
 * given sort entity already selects that label. Saving makes the entity's Selects match the boxes
 * and writes the whole cell config to its XML file.
 */
using AI.Entitys;
using AI.Entitys.Configs;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.ScreenSet
{
    /// <summary>
    /// ScreenCLSItemSet.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenCLSItemSet : UserControl
    {
        private ConfigCLSDefectEntity clsdefect;
        public ScreenCLSItemSet()
        {
        }
        public ScreenCLSItemSet(ConfigCLSDefectEntity configCLSDefects)
        {
            InitializeComponent();
            // The entity is kept by reference, so saving changes the caller's object directly.
            clsdefect = configCLSDefects;
            LoadDefects();
        }

        private void LoadDefects()
        {
            foreach (var item in AI.Core.Global.Config.XMLConfig.CellConfig.SEGDefects)
            {
                CheckBox tem = new CheckBox();
                tem.Style = this.Resources["btnMenuStyle"] as Style;
                if (clsdefect.Selects.Where(s => s.TypeLabel == item.TypeLabel).FirstOrDefault() != null)
                    tem.IsChecked = true;
                else
                    tem.IsChecked = false;
                // The check box text doubles as the key that SaveCLSDefectSetting matches against
                // Selects.
                tem.Content = item.TypeLabel;
                body.Children.Add(tem);
            }
        }

        public void SaveCLSDefectSetting()
        {

            foreach (var item in body.Children)
            {
                CheckBox ckbitem = item as CheckBox;
                if (ckbitem == null)
                    continue;
                var cls = clsdefect.Selects.Where(s => s.TypeLabel == ckbitem.Content.ToString()).FirstOrDefault();
                // IsChecked is nullable, so a box in the null state matches neither branch and
                // leaves its entry as it was.
                if (ckbitem.IsChecked == false && cls != null)
                {
                    clsdefect.Selects.Remove(cls);
                }
                else if (ckbitem.IsChecked == true && cls == null)
                {
                    clsdefect.Selects.Add(new CLSDefectEntity()
                    {
                        TypeLabel = ckbitem.Content.ToString(),
                    });
                }
            }

            // The whole cell config is written on every save, even when no box changed.
            AI.Tools.XMLOperate.SaveToXml(AI.Core.Global.Config.CellConfigPath, AI.Core.Global.Config.XMLConfig.CellConfig);
        }
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            SaveCLSDefectSetting();
        }
    }
}
