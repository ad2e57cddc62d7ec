using System.Windows;
using System.Windows.Controls;

namespace AI.Control.Items
{
    /// <summary>
    /// A folder setting (DataContext: the setting item): its path, typed or chosen in the folder
    /// dialog.
    /// </summary>
    public partial class OpenFolderDialog : UserControl
    {
        public OpenFolderDialog()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog() { InitialDirectory = tbPath.Text };
            if (dialog.ShowDialog() == true)
            {
                tbPath.Text = dialog.FolderName;
            }
        }
    }
}
