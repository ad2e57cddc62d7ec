/*
 * Shows one quality-level row bound to a ConfigItemEntity, with a delete button and an edit
 * toggle. The constructor assigns a default entity before subscribing to DataContextChanged, so
 * currQuality stays null until the owner sets a new DataContext, which must happen before either
 * button is used. Delete checks the entity's Flag, then looks up defects in the cell configuration
 * that use this level, and only raises the Delete event so the owner does the removal.
 */
using AI.Core.Global;
using AI.Entitys;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AI.Control.Items
{
    /// <summary>
    /// QualityItem.xaml 的交互逻辑
    /// </summary>
    public partial class QualityItem : UserControl
    {
        ConfigItemEntity currQuality;
        bool edit = false;
        public QualityItem()
        {
            InitializeComponent();

            this.DataContext = new ConfigItemEntity()
            {
                Label = "质量等级",
                Group = "质量信号",
                Value = "优先级",
                Tip = "说明",
            };
            DataContextChanged += QualityDataContextChanged;

            // Offers every public property name of System.Windows.Media.Colors, i.e. the
            // predefined WPF color names.
            this.ecbUint.ItemsSource = typeof(System.Windows.Media.Colors).GetProperties().Select(r => r.Name);
        }

        void QualityDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.currQuality = e.NewValue as ConfigItemEntity;
        }

        private void BtDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Flag false marks a preset entry: it cannot be deleted and only its signal text is
            // editable.
            if (!this.currQuality.Flag)
            {
                MessageBox.Show("预设当为不可删除！");
                return;
            }
            // Matches by comparing each defect's Level as text with Value; if CellConfig is null
            // the whole chain yields null and deletion proceeds without a prompt.
            var defect = Config.XMLConfig.CellConfig?.SEGDefects.Where(a => a.Level.ToString() == currQuality.Value).FirstOrDefault();
            if (defect != null)
            {

                System.Windows.Forms.DialogResult rst = System.Windows.Forms.MessageBox.Show("目前存在缺陷应用此质量，确认删除吗？", "提示信息"
                , System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);

                //如果单击的是【确定】按钮  
                if (rst == System.Windows.Forms.DialogResult.OK) Delete?.Invoke();
            }
            else
            {
                Delete?.Invoke();
            }
        }
        /// <summary>
        /// Raised with no arguments; the subscriber decides what to remove.
        /// </summary>
        public event Action Delete;

        private void BtEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Odd clicks enter edit mode and even clicks commit, copying singalTuple's text into
            // singalShow and hiding every editor.
            edit = !edit;
            if (edit)
            {
                if(!currQuality.Flag)
                {
                    this.singalTuple.Visibility = Visibility.Visible;
                }
                else
                {
                    this.ecbCell.Visibility = Visibility.Visible;
                    this.ecbTuple.Visibility = Visibility.Visible;
                    this.ecbUint.Visibility = Visibility.Visible;
                    this.ecbDll.Visibility = Visibility.Visible;
                    this.singalTuple.Visibility = Visibility.Visible;
                }
                BtEdit.Content = "确定";
            }
            else
            {
                singalShow.Content = singalTuple.Text;
                BtEdit.Content = "编辑";
                this.ecbCell.Visibility = Visibility.Hidden;
                this.ecbTuple.Visibility = Visibility.Hidden;
                this.ecbUint.Visibility = Visibility.Hidden;
                this.singalTuple.Visibility = Visibility.Hidden;
                this.ecbDll.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Write-only; true hides the toolbar, while false changes nothing, so the toolbar cannot
        /// be shown again through this property.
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
