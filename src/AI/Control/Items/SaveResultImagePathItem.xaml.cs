/*
 * Editable list row made of a type, a value chosen for that type, and prefix and suffix texts held
 * in a SaveResultImageEntity. Picking "班次", "检测结果" or "日期时间" in cmbType refills cmbLabel with that
 * type's values, and the edit button shows or hides the four editors. The delete and move buttons
 * only raise events for the owner of the row.
 */
namespace AI.Control.Items
{
    using AI.Core.Config;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class SaveResultImagePathItem : UserControl
    {
        /// <summary>
        /// Raised with a null check, so a click with no subscriber does nothing.
        /// </summary>
        public event Action Delete;
        public event Action UpMove;
        public event Action DownMove;
        private bool edit = false;
        public SaveResultImagePathItem()
        {
            InitializeComponent();
            // Placeholder entity whose fields hold caption strings.
            DataContext = new SaveResultImageEntity()
            {
                Type = "类型",
                Label = "值",
                PreFlag = "前缀",
                AfeFlag = "后缀"
            };
            cmbType.ItemsSource = new string[] { "班次", "检测结果", "日期时间" };
        }

        private void BtDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Delete?.Invoke();
        }

        private void BtEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click flips between showing the editors with "确定" and hiding them with "编辑".
            edit = !edit;
            if (edit)
            {
                this.cmbType.Visibility = Visibility.Visible;
                this.cmbLabel.Visibility = Visibility.Visible;
                this.txtAfe.Visibility = Visibility.Visible;
                this.txtPre.Visibility = Visibility.Visible;
                BtEdit.Content = "确定";
            }
            else
            {
                this.cmbType.Visibility = Visibility.Hidden;
                this.cmbLabel.Visibility = Visibility.Hidden;
                BtEdit.Content = "编辑";
                this.txtAfe.Visibility = Visibility.Hidden;
                this.txtPre.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Write-only; true hides the tool panel and false changes nothing.
        /// </summary>
        public bool IsHead
        {
            set
            {
                if (value)
                {
                    wpTool.Visibility = Visibility.Hidden;
                }
            }
        }

        private void BtUp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.UpMove?.Invoke();
        }

        private void BtDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DownMove?.Invoke();
        }

        private void cmbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing happens while no item is selected; an unknown type keeps cmbLabel's current
            // items.
            if (cmbType.SelectedItem == null)
                return;
            if (cmbType.SelectedItem.ToString() == "班次")
            {
                // Unlike the "ID" choice in SaveResultImageNameItem, no list here depends on
                // configuration.
                cmbLabel.ItemsSource = new string[] { "班次", "班次分时" };
            }
            else if (cmbType.SelectedItem.ToString() == "检测结果")
            {
                // Three result values, without "平均灰度值".
                cmbLabel.ItemsSource = new string[] { "缺陷结果", "降级缺陷", "质量等级" };
            }
            else if (cmbType.SelectedItem.ToString() == "日期时间")
            {
                cmbLabel.ItemsSource = new string[] { "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMddHH", "yyyyMMdd", "HHmmss", "HHmm", "HH", "mm", "ss" };
            }

        }
    }
}
