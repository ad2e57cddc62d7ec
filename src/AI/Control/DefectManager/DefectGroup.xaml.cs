/*
 * Code-behind for the DefectGroup user control; its constructor only loads the XAML layout, and
 * the imported namespaces go unused.
 */
using AI.Control.InnerForms;
using AI.Entitys;
using AI.Entitys.Configs;

using System.Windows;
using System.Windows.Controls;
namespace AI.Control.DefectManager
{
    /// <summary>
    /// DefectGroup.xaml 的交互逻辑
    /// </summary>
    public partial class DefectGroup : UserControl
    {
        public DefectGroup()
        {
            InitializeComponent();
        }
    }
}
