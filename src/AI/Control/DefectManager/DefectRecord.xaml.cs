/*
 * WPF user control whose only logic is loading its XAML layout.
 */
using System.Windows.Controls;

namespace AI.Control.DefectManager
{
    /// <summary>
    /// 缺陷记录
    /// </summary>
    public partial class DefectRecord : UserControl
    {
        public DefectRecord()
        {
            // Builds the XAML-declared elements, so code using them must follow this call.
            InitializeComponent();
        }
    }
}
