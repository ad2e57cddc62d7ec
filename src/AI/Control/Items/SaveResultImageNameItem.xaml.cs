/*
 * Editable list row made of a type, a value chosen for that type, and prefix and suffix texts held
 * in a SaveResultImageEntity. Choosing a type in cmbType refills cmbLabel with the values that
 * belong to it, and the edit button toggles whether the four editors are shown. The delete and
 * move buttons do nothing themselves; they only raise events for whatever owns the row to act on.
 */
namespace AI.Control.Items
{
    using AI.Core.Config;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class SaveResultImageNameItem : UserControl
    {
        /// <summary>
        /// Raised with a null check, so a click with no subscriber does nothing.
        /// </summary>
        public event Action Delete;
        public event Action UpMove;
        public event Action DownMove;
        private bool edit = false;
        public SaveResultImageNameItem()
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
            cmbType.ItemsSource = new string[] { "ID", "检测结果","日期时间" };
        }

        private void BtDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Delete?.Invoke();
        }

        private void BtEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click flips between showing the four editors with the "确定" caption and hiding
            // them with the "编辑" caption.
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
        /// Write-only; true hides the tool panel, while false leaves the current visibility
        /// untouched, so this property cannot turn a header row back into a normal one.
        /// </summary>
        public bool IsHead
        {
            set
            {
                if(value)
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
            // Nothing happens while no item is selected; a type outside the three known ones
            // leaves cmbLabel's items as they were.
            if (cmbType.SelectedItem==null)
                return;
            if (cmbType.SelectedItem.ToString() == "ID")
            {
                // The "ID" value list depends on the global ShowCellInfo setting, read at each
                // selection, and gains four extra entries when it is true.
                if(AI.Core.Global.Config.XMLConfig.TestConfig.ShowCellInfo.ToBool)
                {
                    cmbLabel.ItemsSource = new string[] { "顺序号", "通讯信号" ,"舟号","管号","X","Y"};
                }
                else
                {
                    cmbLabel.ItemsSource = new string[] { "顺序号", "通讯信号" };
                }

            }
            else if (cmbType.SelectedItem.ToString() == "检测结果")
            {
                cmbLabel.ItemsSource = new string[] { "缺陷结果","降级缺陷", "质量等级","平均灰度值"};
            }
            else if (cmbType.SelectedItem.ToString() == "日期时间")
            {
                // Entries follow the .NET custom date and time format pattern syntax.
                cmbLabel.ItemsSource = new string[] { "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMddHH", "yyyyMMdd", "HHmmss", "HHmm", "HH", "mm", "ss" };
            }

        }
    }
}
