/*
 * Titled box that places added item controls alternately into a left and a right column.
 */
using System.Windows.Controls;
using System.Windows;

namespace AI.Cameras.UC
{
    /// <summary>
    /// Group.xaml 的交互逻辑
    /// </summary>
    public partial class Group : UserControl
    {
        bool inLeft = true;
        public Group()
        {
            InitializeComponent();
        }
        public string Header { set => gbMain.Header = value; }
        /// <summary>
        /// 添加子控件
        /// </summary>
        /// <param name="control"></param>
        public void Add(UserControl control)
        {
            // Columns alternate starting on the left: the first, third and fifth items go left,
            // the second and fourth go right.
            if (inLeft)
                this.spLeft.Children.Add(control);
            else
                this.spRight.Children.Add(control);
            inLeft = !inLeft;
        }
    }
}
