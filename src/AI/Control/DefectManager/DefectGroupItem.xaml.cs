/*
 * Code-behind for the DefectGroupItem user control; construction only loads its XAML-defined
 * visual content.
 */
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.DefectManager
{
    /// <summary>
    /// DefectGroupItem.xaml 的交互逻辑
    /// </summary>
    public partial class DefectGroupItem : UserControl
    {
        public DefectGroupItem()
        {
            InitializeComponent();
        }
    }
}
