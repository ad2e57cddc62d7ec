/*
 * Entry control whose Prefix property writes its text into the LbPrefix label.
 */
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// Item.xaml 的交互逻辑
    /// </summary>
    public partial class Item : UserControl
    {
        public Item()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 设置编号
        /// </summary>
        public string Prefix
        {
            // Setter only, so the prefix cannot be read back.
            set
            {
                LbPrefix.Content = value;
            }
        }
    }
}
