/*
 * Operator settings panel that edits the shared test configuration held in XMLConfig.TestConfig.
 * On construction it toggles every top-level section once through RotAll. A click on a group
 * header collapses its parent to 25 units high, or expands it to automatic height. Editing is
 * enabled or disabled only when the control loads.
 */
using AI.Control.Items;
using AI.Core.Entitys;
using AI.Core.Global;
using AI.Entitys;
using AI.Entitys.Configs;
using AI.Languages.Properties;
using System.Windows;
using System.Windows.Controls;
using static AI.Core.Global.Config;

namespace AI.Control.SystemSet
{
    /// <summary>
    /// OperatorSet.xaml 的交互逻辑
    /// </summary>
    public partial class OperatorSet : UserControl
    {
        TestEntity TestEntity;
        public OperatorSet()
        {
            InitializeComponent();
            TestEntity = XMLConfig.TestConfig;
            RotAll();
        }

        /// <summary>
        /// The box sets NoCpp, and auto trigger is made to follow it.
        /// </summary>
        private void icNoCpp_ValueChange(bool obj)
        {
            TestEntity.NoCpp.Value = obj.ToString();
            // Both values are stored as the text of the bool, so with obj true both become "True".
            TestEntity.AutoTrg.Value = TestEntity.NoCpp.Value;
        }

        private void GroupBox_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Rot((sender as FrameworkElement).Parent as FrameworkElement);
        }

        private void Rot(FrameworkElement box)
        {
            // double.NaN makes the height automatic, so the box grows to fit its content; any
            // other height, including the initial one, collapses it to 25.
            if (box.Height == 25)
            {
                box.Height = double.NaN;
            }
            else
            {
                box.Height = 25;
            }
        }
        private void RotAll()
        {
            foreach (FrameworkElement fe in TopSP.Children)
            {
                Rot(fe);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // isEditEnable is read only here, so it must be assigned before the control is loaded
            // to take effect.
            spDT.IsEnabled = spTS.IsEnabled= spCommDelay.IsEnabled= spOther.IsEnabled = spShowGray.IsEnabled = spTestVision.IsEnabled= isEditEnable;
        }

        public bool isEditEnable = true;
    }
}
