/*
 * Colours the numbers and lbUnit controls according to the entity placed in DataContext. For a
 * classification defect entity the foreground follows IsOk, and for a config item entity it
 * follows Flag, both through BoolToBrushConverter. The bindings are rebuilt on every DataContext
 * change. Any other type, null included, leaves the existing bindings as they were.
 */
using AI.Control.Converter;
using AI.Entitys;
using AI.Entitys.Configs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// ControlGroupBoxItem2.xaml 的交互逻辑
    /// </summary>
    public partial class ControlGroupBoxItem2 : UserControl
    {
        public ControlGroupBoxItem2()
        {
            InitializeComponent();
            DataContextChanged += ControlGroupBoxItem2_DataContextChanged;
        }

        private void ControlGroupBoxItem2_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The classification type is tested first. SetBinding replaces an earlier binding on
            // the same property, so moving between entity types re-points the colour instead of
            // stacking bindings.
            if (DataContext is ConfigCLSDefectEntity)
            {
                ConfigCLSDefectEntity item = (ConfigCLSDefectEntity)DataContext;
                numbers.SetBinding(System.Windows.Controls.Control.ForegroundProperty, new Binding("IsOk") { Source = item, Converter = new BoolToBrushConverter() });
                lbUnit.SetBinding(System.Windows.Controls.Control.ForegroundProperty, new Binding("IsOk") { Source = item, Converter = new BoolToBrushConverter() });
            }
            else if (DataContext is ConfigItemEntity)
            {
                ConfigItemEntity item = (ConfigItemEntity)DataContext;
                numbers.SetBinding(System.Windows.Controls.Control.ForegroundProperty, new Binding("Flag") { Source = item, Converter = new BoolToBrushConverter() });
                lbUnit.SetBinding(System.Windows.Controls.Control.ForegroundProperty, new Binding("Flag") { Source = item, Converter = new BoolToBrushConverter() });
            }
        }
    }
}
