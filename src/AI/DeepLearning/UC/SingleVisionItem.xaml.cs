/*
 * Shows one vision step as a row. It starts with a placeholder VisionEntity as its DataContext and
 * a fixed list of algorithm names in its combo box. The edit button switches the editing controls
 * between shown and hidden. The delete, up and down buttons only raise argument-less events,
 * leaving the action to the parent.
 */
using AI.DeepLearning.Entitys;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AI.DeepLearning.UC
{
    /// <summary>
    /// SingleVisionItem.xaml 的交互逻辑
    /// </summary>
    public partial class SingleVisionItem : UserControl
    {
        /// <summary>
        /// The events carry no arguments, so a handler has to know which row it subscribed to.
        /// </summary>
        public event Action Delete;
        public event Action UpMove;
        public event Action DownMove;

        bool edit=false;
        public SingleVisionItem()
        {
            InitializeComponent();
            this.DataContext = new VisionEntity() { Label = "算法", Index = -1, Input = "输入", Output = "输出" };
            cmbLabel.ItemsSource = new string[] { "三通道","分类","分割", "缺角漏判", "暗片过判" };
        }

        private void BtDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Delete?.Invoke();
        }

        private void BtEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click flips between editing and viewing; Hidden keeps the controls' layout
            // space.
            edit = !edit;
            if (edit)
            {
                cmbLabel.Visibility = Visibility.Visible;
                txtInput.Visibility = Visibility.Visible;
                txtOutput.Visibility= Visibility.Visible;
                BtEdit.Content = "确定";
            }
            else
            {
                cmbLabel.Visibility = Visibility.Hidden;
                BtEdit.Content = "编辑";
                txtInput.Visibility = Visibility.Hidden;
                txtOutput.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Setter only; true hides the toolbar, and false does not show it again.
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
            UpMove?.Invoke();
        }

        private void BtDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DownMove?.Invoke();
        }
    }
}
