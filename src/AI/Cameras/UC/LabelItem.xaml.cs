using System.Windows.Controls;
using System.Windows;
using AI.Cameras.Entitys;

namespace AI.Cameras.UC
{
    /// <summary>
    /// LabelItem.xaml 的交互逻辑
    /// </summary>
    public partial class LabelItem : UserControl
    {
        /// <summary>
        /// 只读参数项
        /// </summary>
        public LabelItem()
        {
            // CameraSetting builds only TextItem and ComboxItem, never this.
            InitializeComponent();
        }
    }
}
