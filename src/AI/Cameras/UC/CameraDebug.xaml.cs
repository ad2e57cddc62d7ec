using System.Windows.Controls;
using System.Windows;

namespace AI.Cameras.UC
{
    /// <summary>
    /// CameraDebug.xaml 的交互逻辑
    /// </summary>
    public partial class CameraDebug : UserControl
    {
        /// <summary>
        /// 相机调试界面
        /// </summary>
        public CameraDebug()
        {
            // All layout is in XAML. This class has no other code.
            InitializeComponent();
        }
    }
}
