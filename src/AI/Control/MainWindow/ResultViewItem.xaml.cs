/*
 * Renders one defect group as a labelled tree. spLabel shows the group key, and spLeft gets one
 * ControlGroupBox per defect, each holding nested boxes or Item rows for its settings. Building
 * runs only from DataContextChanged and expects an IGrouping of classification or segmentation
 * defect entities, as ResultView supplies. While building, it writes to the entities: each
 * defect's IsOk is set true, and each shown item gets Flag true and Value "0".
 * spLabel_MouseLeftButtonDown shows or hides spBodyMeasure, and clicks on boxes go through Rot.
 */
using AI.Entitys;
using AI.Entitys.Configs;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// ResultViewItem.xaml 的交互逻辑
    /// </summary>
    public partial class ResultViewItem : UserControl
    {
        /// <summary>
        /// leftCount accumulates one per defect plus, for segmentation defects, the number of items
        /// that have a BigGroup.
        /// </summary>
        double leftCount = 0;
        double rightCount = 0;
        public ResultViewItem()
        {
            InitializeComponent();
            this.DataContextChanged += Init;
        }

        /// <summary>
        /// Builds one collapsible box per defect in the group. It handles a group of classification
        /// defects or, otherwise, a group of segmentation defects. Any other value, null
        /// included, builds nothing.
        /// </summary>
        public void Init(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Classification branch. Each defect gets a box headed "-" + TypeLabel containing one
            // "+" box per entry in Selects, and each of those lists its non-null Items as Item
            // rows.
            if (e.NewValue is IGrouping<string, ConfigCLSDefectEntity>)
            {
                IGrouping<string, ConfigCLSDefectEntity> configGroup = e.NewValue as IGrouping<string, ConfigCLSDefectEntity>;
                spLabel.Content = configGroup.Key;
                foreach (var configSEG in configGroup.ToList())
                {
                    MainWindow.ControlGroupBox item1 = new ControlGroupBox();
                    StackPanel sp1 = new StackPanel();
                    item1.Content = sp1;
                    item1.MouseLeftButtonDown += Rot;
                    int clsCount = 0;
                    // A null defect still produces an empty, headerless box, and that box is added
                    // to spLeft.
                    if (configSEG != null)
                    {
                        // Marks the defect as OK before display, so every build starts from a
                        // reset state.
                        configSEG.IsOk = true;
                        item1.DataContext = configSEG;
                        item1.Header = "-" + configSEG.TypeLabel;
                        foreach (var configItem in configSEG.Selects)
                        {
                            MainWindow.ControlGroupBox cls = new ControlGroupBox();
                            StackPanel sp = new StackPanel();
                            cls.Content = sp;
                            cls.MouseLeftButtonDown += Rot;
                            cls.DataContext = configItem;
                            cls.Header = "+" + configItem.TypeLabel;
                            foreach (var item in configItem.Items)
                            {
                                if (item != null)
                                {
                                    item.Flag = true;
                                    item.Value = "0";
                                    Item cgb = new Item() { DataContext = item, Prefix = item.Label };

                                    sp.Children.Add(cgb);

                                }
                            }
                            sp1.Children.Add(cls);
                        }
                    }
                    spLeft.Children.Add(item1);

                    // clsCount is never raised in this branch, so leftCount grows by exactly one
                    // per defect.
                    leftCount = leftCount + clsCount + 1;
                }
            }
            else
            {
                // The as cast returns null for any other type, including a null NewValue, and the
                // method then returns without building anything.
                IGrouping<string, ConfigSEGDefectEntity> configGroup = e.NewValue as IGrouping<string, ConfigSEGDefectEntity>;
                if (configGroup == null)
                {
                    return;
                }
                spLabel.Content = configGroup.Key;
                foreach (var configSEG in configGroup.ToList())
                {
                    MainWindow.ControlGroupBox item1 = new ControlGroupBox();
                    StackPanel sp1 = new StackPanel();
                    item1.Content = sp1;
                    item1.MouseLeftButtonDown += Rot;
                    int clsCount = 0;
                    if (configSEG != null)
                    {
                        configSEG.IsOk = true;

                        item1.DataContext = configSEG;
                        item1.Header = "-" + configSEG.TypeLabel;

                        // Only items with a non-empty BigGroup are shown, and clsCount counts
                        // them. The filter reads o.BigGroup, so Items must be non-null and hold no
                        // null entries.
                        List<ConfigItemEntity> configItems = configSEG.Items.Where(o => !string.IsNullOrEmpty(o.BigGroup)).ToList();
                        clsCount = clsCount + configItems.Count;

                        List<IGrouping<string, ConfigItemEntity>> configBigConfigItems = configItems.GroupBy(o => o.BigGroup).ToList();

                        // When there are two or more distinct BigGroups, each gets its own "+" box
                        // under the defect. With one BigGroup or none, the items go straight into
                        // the defect box. For example, BigGroups {A, A, B} give two nested boxes,
                        // while {A, A} gives flat rows.
                        if (configBigConfigItems.Count > 1)
                        {
                            foreach (var configBig in configBigConfigItems)
                            {
                                MainWindow.ControlGroupBox cls = new ControlGroupBox();
                                StackPanel sp = new StackPanel();
                                cls.Content = sp;
                                cls.MouseLeftButtonDown += Rot;
                                cls.DataContext = configBig;
                                cls.Header = "+" + configBig.Key;
                                foreach (var item in configBig)
                                {
                                    if (item != null)
                                    {
                                        item.Flag = true;
                                        item.Value = "0";
                                        Item cgb = new Item() { DataContext = item, Prefix = item.Label };

                                        sp.Children.Add(cgb);
                                    }
                                }
                                sp1.Children.Add(cls);
                                // Rot is called on each nested box once it is filled, and on the
                                // defect box after all its groups are added.
                                cls.Rot();
                            }
                            item1.Rot();
                        }
                        else
                        {
                            foreach (var item in configItems)
                            {
                                if (item != null)
                                {
                                    item.Flag = true;
                                    item.Value = "0";
                                    // When the defect's CreatBy is "C", its items still get Flag
                                    // and Value reset but no Item row, so the box holds only its
                                    // header.
                                    if (configSEG.CreatBy != "C")
                                    {
                                        Item cgb = new Item() { DataContext = item, Prefix = item.Label };

                                        sp1.Children.Add(cgb);
                                    }
                                }
                            }
                            item1.Rot();
                        }
                    }
                    spLeft.Children.Add(item1);
                    leftCount = leftCount + clsCount + 1;
                }
            }
        }

        private void spLabel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Any state other than Collapsed, Hidden included, becomes Collapsed.
            spBodyMeasure.Visibility = spBodyMeasure.Visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Rot(object sender, MouseButtonEventArgs e)
        {
            // Nested boxes are placed in StackPanels built in Init, so clicks on them are ignored
            // here. Only a box whose parent is not a StackPanel is toggled through its own Rot.
            if (sender is MainWindow.ControlGroupBox)
            {
                MainWindow.ControlGroupBox cg = (MainWindow.ControlGroupBox)sender;
                if (cg.Parent is StackPanel)
                {
                    return;
                }
                cg.Rot();
            }
        }
    }
}
