/*
 * Rebuilds one ScreenCLSGroup per classification defect whenever the data context changes, and
 * passes the edit switch on to the groups.
 */
using AI.Entitys.Configs;
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.ScreenSet
{
    /// <summary>
    /// 屏幕设置: the sorting rules of the classification defects, one ScreenCLSGroup each.
    /// </summary>
    public partial class ScreenSet : UserControl
    {
        /// <summary>
        /// Kept so that groups built on a later data context change start with the current edit
        /// setting; editable until set otherwise.
        /// </summary>
        private bool isEnabelEdit = true;

        public ScreenSet()
        {
            InitializeComponent();
            this.DataContextChanged += ScreenSet_DataContextChanged;
        }

        private void ScreenSet_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Old groups go first, so a context that is not CellConfigs leaves the panel empty.
            spBody.Children.Clear();
            if (e.NewValue is CellConfigs configs)
            {
                foreach (var defect in configs.CLSDefects)
                {
                    spBody.Children.Add(new ScreenCLSGroup() { Datas = defect, IsEnabelEdit = isEnabelEdit });
                }
            }
        }

        public bool IsEnabelEdit
        {
            set
            {
                isEnabelEdit = value;
                foreach (ScreenCLSGroup group in spBody.Children)
                {
                    group.IsEnabelEdit = value;
                }
            }
        }
    }
}
