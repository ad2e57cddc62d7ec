/*
 * Editable row for one user entry: the edit button shows or hides three editors, and the delete
 * button raises Delete for the owner to handle. As a header row it shows localized column captions
 * taken from the Labels resources instead.
 */
namespace AI.Control.Items
{
    using AI.Languages.Properties;
    using AI.Tools;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class UserAdminItem : UserControl
    {
        private bool edit = false;
        public UserAdminItem()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Leaving edit mode hides the editors and restores the edit caption only when Chk returns
        /// true.
        /// </summary>
        private void BtEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            edit = !edit;
            if (edit)
            {
                this.ecbCell.Visibility = Visibility.Visible;
                this.ecbTuple.Visibility = Visibility.Visible;
                this.ecbDll.Visibility = Visibility.Visible;
                BtEdit.Content = Labels.确定;
            }
            else
            {
                if(Chk())
                {
                    BtEdit.Content = Labels.编辑;
                    this.ecbCell.Visibility = Visibility.Hidden;
                    this.ecbTuple.Visibility = Visibility.Hidden;
                    this.ecbDll.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// TryParse does not throw on empty or non-numeric text.
        /// </summary>
        private  bool Chk()
        {
            bool isValid = true;
            int a;
            int.TryParse(ecbDll.Text, out a);
            return isValid;
        }

        private void BtDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Delete?.Invoke();
        }

        /// <summary>
        /// Raised with a null check, so a click with no subscriber does nothing.
        /// </summary>
        public event Action Delete;

        /// <summary>
        /// Write-only; true relabels the three columns and hides the tool panel, false changes
        /// nothing.
        /// </summary>
        public bool IsHead
        {
            set
             {
                if (value)
                {
                    lbName.Content = Labels.用户名;
                    lbPassword.Content =Labels.密码;
                    lbRights.Content = Labels.权限;
                    wpTool.Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
