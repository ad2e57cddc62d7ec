/*
 * Lists and edits the ConfigItemEntity rows of one big group, named by Header, for a defect. When
 * DataContext changes it takes either a ConfigSEGDefectEntity or a CLSDefectEntity. For the latter
 * it also looks up the SEG defect with the same TypeLabel in the global config, whose Child and
 * Group feed the rows. Each row is a ScreenGroupItemSet, and add or delete touches both the panel
 * and the CLS defect's Items when clsDef is set, otherwise the SEG defect's Items. Header must be
 * set before DataContext, because filtering happens only on that change.
 */
using AI.Core.Global;
using AI.Entitys;
using AI.Entitys.Configs;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace AI.Control.InnerForms
{
    /// <summary>
    /// EditAttributeDetail.xaml 的交互逻辑
    /// </summary>
    public partial class EditAttributeDetail : UserControl
    {
        /// <summary>
        /// Either the DataContext itself or the SEG defect matched by TypeLabel; it supplies Child
        /// for the rows and Group for new items.
        /// </summary>
        private ConfigSEGDefectEntity def;
        /// <summary>
        /// Non-null selects the CLS defect's Items as the list that add and delete modify.
        /// </summary>
        private CLSDefectEntity clsDef;
        /// <summary>
        /// Also the filter: only items whose BigGroup equals this text are shown.
        /// </summary>
        public string Header
        {
            private get { return tbHeader.Text; }
            set { tbHeader.Text = value; }
        }
        public EditAttributeDetail()
        {
            InitializeComponent();
            DataContextChanged += DefectItemDetail_DataContextChanged;
        }
        private void DefectItemDetail_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Exact type match, so any other value goes to the CLS branch.
            if (e.NewValue.GetType() == typeof(ConfigSEGDefectEntity))
            {
                def = e.NewValue as ConfigSEGDefectEntity;
                foreach (var item in def.Items)
                {
                    if (item.BigGroup == Header)
                    {
                        ShowItem(item);
                    }
                }
            }
            else
            {
                clsDef= e.NewValue as CLSDefectEntity;
                // FirstOrDefault gives the first SEG defect with a matching TypeLabel, or null
                // when none matches.
                def = Config.XMLConfig.CellConfig.SEGDefects.Where(s => s.TypeLabel == clsDef.TypeLabel).FirstOrDefault();
                foreach (var item in clsDef.Items)
                {
                    if (item.BigGroup == Header)
                    {
                        ShowItem(item);
                    }
                }
            }


        }

        private void MainPanel_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        private void ShowItem(ConfigItemEntity item)
        {
            // ValueItems comes from the SEG defect even when the items belong to the CLS defect.
            ScreenSet.ScreenGroupItemSet itemTemp = new ScreenSet.ScreenGroupItemSet() { DataContext = item, ValueItems = def.Child };
            // The closure captures this item and this row, so a delete removes exactly that pair.
            itemTemp.DeleteEvent += () =>
              {
                  if (clsDef == null)
                  {
                      def.Items.Remove(item);
                      MainPanel.Children.Remove(itemTemp);
                  }
                  else
                  {
                      clsDef.Items.Remove(item);
                      MainPanel.Children.Remove(itemTemp);
                  }
                  
              };
            MainPanel.Children.Add(itemTemp);
        }
        private void btAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = new ConfigItemEntity();
            // BigGroup is set to Header so the item passes the filter when the DataContext is
            // shown again.
            item.BigGroup = Header;
            item.Group = def.Group;
            if (clsDef == null)
            {
                def.Items.Add(item);
            }
            else
            {
                clsDef.Items.Add(item);
            }
            ShowItem(item);
        }
    }
}
