/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout and adds no
 * other logic.
 */
using AI.Tools;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace AI.Control.DataStatistiscs
{
    /// <summary>
    /// 参数设置窗体
    /// </summary>
    public partial class ParamsSet : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// 构造
        /// </summary>
        public ParamsSet()
        {
            // Builds the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
