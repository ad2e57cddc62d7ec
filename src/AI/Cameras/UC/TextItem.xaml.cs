using System.Windows.Controls;
using System.Windows;
using AI.Cameras.Entitys;

namespace AI.Cameras.UC
{
    /// <summary>
    /// TextItem.xaml 的交互逻辑
    /// </summary>
    public partial class TextItem : UserControl
    {
        /// <summary>
        /// 文本参数项
        /// </summary>
        public TextItem()
        {
            // CameraSetting uses this for items with no ValueList. DataContext is the ItemEntity.
            InitializeComponent();
        }
    }
}
