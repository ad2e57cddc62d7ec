/*
 * Binds a defect list control and a quality settings control to the global cell configuration, and
 * switches editing for both at once.
 */
using System.Windows;
using System.Windows.Controls;
using static AI.Core.Global.Config;

namespace AI.Control.DefectManager
{
    /// <summary>
    /// DetectionItemSet.xaml 的交互逻辑
    /// </summary>
    public partial class DetectionItemSet : UserControl
    {
        public DetectionItemSet()
        {
            InitializeComponent();
            itDefectList.DataContext = XMLConfig.CellConfig;
            // The ?. operator leaves this DataContext null, instead of throwing, when CellConfig
            // is null.
            itQualitySet.DataContext = XMLConfig.CellConfig?.QualitysSave;
        }

        public bool IsEnabelEdit
        {
            set
            {
                itDefectList.IsEnabelEdit = value;
                itQualitySet.IsEnabelEdit = value;
            }
        }
    }
}
