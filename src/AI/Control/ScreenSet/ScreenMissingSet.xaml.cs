using AI.Entitys.Configs;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.ScreenSet
{
    /// <summary>
    /// 缺失设置: the rule groups of the segmentation defects, one ScreenGroup each.
    /// </summary>
    public partial class ScreenMissingSet : UserControl
    {
        public ScreenMissingSet()
        {
            InitializeComponent();
            this.DataContextChanged += ScreenMissingSet_DataContextChanged;
        }

        private void ScreenMissingSet_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            spBody.Children.Clear();
            if (e.NewValue is CellConfigs configs)
            {
                // A ScreenGroup saves the configuration when it is made, which replaces SEGDefects.
                foreach (var defect in configs.SEGDefects.ToList())
                {
                    spBody.Children.Add(new ScreenGroup() { Datas = defect });
                }
            }
        }

        public bool IsEnabelEdit
        {
            set
            {
                foreach (ScreenGroup group in spBody.Children)
                {
                    group.BeginEdit.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
    }
}
