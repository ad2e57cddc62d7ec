using System.Windows.Controls;
using System.Windows;
using AI.Cameras.Entitys;

namespace AI.Cameras.UC
{
    /// <summary>
    /// ComboxItem.xaml 的交互逻辑
    /// </summary>
    public partial class ComboxItem : UserControl
    {
        /// <summary>
        /// 下拉选择参数项
        /// </summary>
        public ComboxItem()
        {
            // CameraSetting uses this for items with a ValueList. DataContext is the ItemEntity.
            InitializeComponent();
        }
    }
}
