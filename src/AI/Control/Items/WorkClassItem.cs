/*
 * Shows one work-shift row bound to an ItemEntity whose default text comes from the localized
 * Labels resources. Delete raises the Delete event at once with no check or prompt, leaving
 * removal to the owner. The edit button toggles three editors and swaps its caption between the
 * localized confirm and edit texts.
 */
using AI.Entitys.Configs;
using AI.Languages.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AI.Control.Items
{
    /// <summary>
    /// WorkClassItem.xaml 的交互逻辑
    /// </summary>
    public partial class WorkClassItem : UserControl
    {
        bool edit = false;
        public WorkClassItem()
        {
            InitializeComponent();

            this.DataContext = new ItemEntity()
            {
                Label =Labels.班组,
                Value =Labels.开始时间,
                Tip = Labels.说明,
            };
        }

        private void BtDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Delete?.Invoke();
        }
        public event Action Delete;

        private void BtEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Each click flips the mode; unlike QualityItem, leaving edit mode copies no text into
            // a display label.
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
                BtEdit.Content = Labels.编辑;
                this.ecbCell.Visibility = Visibility.Hidden;
                this.ecbTuple.Visibility = Visibility.Hidden;
                this.ecbDll.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Write-only; only true has an effect, hiding the toolbar.
        /// </summary>
        public bool IsHead
        {
            set
            {
                if (value)
                {
                    this.wpTool.Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
