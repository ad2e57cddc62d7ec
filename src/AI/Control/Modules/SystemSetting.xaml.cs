/*
 * The system settings screen binds its editors to three global config sections and saves all three
 * to their XML files on request. Editing is switched on or off from the public isEditEnable field
 * when the control loads.
 */
using AI.Control.SystemSet;
using AI.Entitys;
using AI.Tools;
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.Modules
{
    /// <summary>
    /// SystemSetting.xaml 的交互逻辑
    /// </summary>
    public partial class SystemSetting : UserControl
    {
        /// <summary>
        /// The field is read only in UserControl_Loaded, so it must be set before the control loads
        /// to have any effect.
        /// </summary>
        public bool  isEditEnable=true;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemSetting()
        {
            InitializeComponent();
            //绑定数据源
            this.testManager.DataContext = Core.Global.Config.XMLConfig.TestConfig;
            this.workclassManager.DataContext = Core.Global.Config.XMLConfig.WorkClassConfig;
            this.cellSet.DataContext =Core.Global.Config.XMLConfig.CellConfig ;
            this.savaResultImage.DataContext = Core.Global.Config.XMLConfig.TestConfig;
        
        }

        /// <summary>
        /// Each section is written to its own file path. The test config is written once, although
        /// two editors share it.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            XMLOperate.SaveToXml(Core.Global.Config.CellConfigPath ,Core.Global.Config.XMLConfig.CellConfig);
            XMLOperate.SaveToXml(Core.Global.Config.WorkClassConfigPath, Core.Global.Config.XMLConfig.WorkClassConfig);
            XMLOperate.SaveToXml(Core.Global.Config.TestConfigPath, Core.Global.Config.XMLConfig.TestConfig);
        }

        /// <summary>
        /// The flag is applied at load time rather than in the constructor, which lets the creator
        /// set isEditEnable after constructing the control.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
              this.testManager.isEditEnable = isEditEnable;
              this.workclassManager.isEditEnable = isEditEnable;
              this.cellSet.isEditEnable = isEditEnable;
            this.savaResultImage.isEditEnable = isEditEnable;
        }

    
    }
}
