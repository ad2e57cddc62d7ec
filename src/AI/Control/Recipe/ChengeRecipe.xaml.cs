/*
 * Lets the user switch the active recipe from the names in Global.Config.RecipeNames. Both the
 * button and a change of combo selection ask for confirmation, and on Yes they store the combo
 * text as RepiceName and write TestConfig to TestConfigPath.
 */
namespace AI.Control.Recipe
{
    using AI.Core;
    using AI.Tools;
    using System.Windows;
    using System.Windows.Controls;

    public partial class ChengeRecipe : UserControl
    {
        public ChengeRecipe()
        {
            this.InitializeComponent();
            this.DataContext = Global.Config.XMLConfig;
        }

        private void ChangeRecipe_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("确定要切换配方为【" + this.cmbRepiceName.Text + "】并重启软件吗？", "确认", MessageBoxButton.YesNo);
            // Only a Yes answer changes and saves anything; No leaves the current recipe in place.
            if (result == MessageBoxResult.Yes)
            {
                Global.Config.RepiceName = this.cmbRepiceName.Text;
                XMLOperate.SaveToXml(Global.Config.TestConfigPath, Global.Config.XMLConfig.TestConfig, null, null);
            }
        }

        private void cmbRepiceName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("确定要切换配方为【" + this.cmbRepiceName.Text + "】并重启软件吗？", "确认", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                Global.Config.RepiceName = this.cmbRepiceName.Text;
                XMLOperate.SaveToXml(Global.Config.TestConfigPath, Global.Config.XMLConfig.TestConfig, null, null);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Takes a snapshot array when the control loads, so names added to RecipeNames later
            // are not listed.
            this.cmbRepiceName.ItemsSource = Global.Config.RecipeNames.ToArray();
        }
    }
}
