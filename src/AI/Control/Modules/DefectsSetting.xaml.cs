/*
 * The defect settings screen binds its editors to the shared CellConfig object, allows editing
 * only for the "缺陷管理" right, and saves that object back to its XML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.Modules
{
    /// <summary>
    /// DefectsSetting.xaml 的交互逻辑
    /// 缺陷设置界面
    /// </summary>
    public partial class DefectsSetting : UserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DefectsSetting()
        {
            InitializeComponent();
            //绑定数据源
            this.screenSet.DataContext = Core.Global.Config.XMLConfig.CellConfig;
            this.screenMiss.DataContext = Core.Global.Config.XMLConfig.CellConfig;

            // The right is looked up once, in the constructor, so a change of rights later does
            // not affect a control that already exists.
            this.screenSet.IsEnabelEdit = Core.Global.Rights.CheckRight("缺陷管理");
            this.screenMiss.IsEnabelEdit = Core.Global.Rights.CheckRight("缺陷管理");
            this.defectManager.IsEnabelEdit = Core.Global.Rights.CheckRight("缺陷管理");

        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            Tools.XMLOperate.SaveToXml(Core.Global.Config.CellConfigPath, Core.Global.Config.XMLConfig.CellConfig);
        }
    }
}
