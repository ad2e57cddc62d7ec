using AI.Entitys.Configs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.SystemSet
{
    /// <summary>
    /// 单元设置: the lists of the recipe that the defect screens choose from (defect groups,
    /// classification groups, defect types), one entry a line.
    /// </summary>
    public partial class CellSet : UserControl
    {
        /// <summary>
        /// Read at load, so set it before the control is shown.
        /// </summary>
        public bool isEditEnable = true;

        private CellConfigs config;

        public CellSet()
        {
            InitializeComponent();
            this.DataContextChanged += CellSet_DataContextChanged;
        }

        private void CellSet_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            config = e.NewValue as CellConfigs;
            if (config == null)
                return;
            tbDefectGroups.Text = string.Join(Environment.NewLine, config.DefectGroups);
            tbCLSDefectGroups.Text = string.Join(Environment.NewLine, config.CLSDefectGroups);
            tbDefectTypes.Text = string.Join(Environment.NewLine, config.DefectTypes);
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (config == null)
                return;
            var lines = ((TextBox)sender).Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
            if (sender == tbDefectGroups)
                config.DefectGroups = lines;
            else if (sender == tbCLSDefectGroups)
                config.CLSDefectGroups = lines;
            else
                config.DefectTypes = lines;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            gdBody.IsEnabled = isEditEnable;
        }
    }
}
