/*
 * The statistics screen has no logic of its own beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using AI.Entitys;
using AI.Control.DataStatistiscs;

namespace AI.Control.Modules
{
    /// <summary>
    /// StatistiscsUI.xaml 的交互逻辑
    /// </summary>
    public partial class StatistiscsUI : UserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public StatistiscsUI()
        {
            InitializeComponent();
        }
    }
}
