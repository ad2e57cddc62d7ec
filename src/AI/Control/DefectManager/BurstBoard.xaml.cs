/*
 * Code-behind for the BurstBoard user control; it only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace AI.Control.DefectManager
{
    /// <summary>
    /// BurstBoard.xaml 的交互逻辑
    /// </summary>
    public partial class BurstBoard : UserControl
    {
        public BurstBoard()
        {
            InitializeComponent();
        }
    }
}
