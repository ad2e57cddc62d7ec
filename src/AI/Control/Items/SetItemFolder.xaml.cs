/*
 * Only loads its markup-defined components; the row's layout and behaviour all come from the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.Items
{
    /// <summary>
    /// SetItemFolder.xaml 的交互逻辑
    /// </summary>
    public partial class SetItemFolder : UserControl
    {
        public SetItemFolder()
        {
            InitializeComponent();
        }
    }
}
