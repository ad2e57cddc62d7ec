/*
 * Fills the result panel from its DataContext. For a CellConfigs, it groups the used non-colour
 * defects by Group and adds one ResultViewItem per group, in the order of the global DefectGroups
 * list. It then lays out the colour-detection items as ColorHueItem controls in a three-column
 * grid. For a collection of classification defects, it adds one ResultViewItem per group, ordered
 * by gray value. SetBindings only appends controls, while RushView clears the panels and the grid
 * before calling it.
 */
using AI.Core.Global;
using AI.Entitys;
using AI.Entitys.Configs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// ResultView.xaml 的交互逻辑
    /// </summary>
    public partial class ResultView : UserControl
    {
        public ResultView()
        {
            InitializeComponent();
            this.DataContextChanged += SelectSet_DataContextChanged;
        }

        private void SelectSet_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetBindings();
        }

        /// <summary>
        /// Clears the panels before rebuilding so that groups are not added twice. The colour grid
        /// is cleared here as well.
        /// </summary>
        public void RushView()
        {
            Panels.Children.Clear();
            gdColor.Children.Clear();
            gdColor.ColumnDefinitions.Clear();
            gdColor.RowDefinitions.Clear();
            // Resets the items of the global cell configuration before the panels are rebuilt from
            // DataContext.
            AI.Core.Global.Config.XMLConfig.CellConfig.ResetItems();
            SetBindings();
        }

        /// <summary>
        /// Reads and writes the MaxHeight cap of the outer grid, not its rendered height.
        /// </summary>
        public double ViewHeight
        {
            get
            {
                return outGrid.MaxHeight;
            }
            set
            {
                outGrid.MaxHeight = value;
            }
        }

        private void SetBindings()
        {
            if (DataContext is CellConfigs)
            {
                CellConfigs configs = DataContext as CellConfigs;

                // Null entries are skipped. Entries whose Type contains the colour-detection text
                // are kept out of the grouped panels and shown in the colour grid instead.
                var defectGroup = configs.DefectsUsed.ToList().Where(r => r != null && !r.Type.Contains("颜色检测")).ToList();               

                // Only the first colour-detection defect is used. When there is none, the result
                // is null and the colour grid stays empty.
                var defectColor = configs.DefectsUsed.Find(r => r != null && r.Type.Contains("颜色检测"));

                // GroupBy keeps groups in the order in which their keys first appear, but the loop
                // below reorders them anyway.
                var groups = defectGroup.GroupBy(r => r.Group).ToList();               

                var rightDefectGroups = AI.Core.Global.Config.XMLConfig.CellConfig.DefectGroups;


                // The outer loop over DefectGroups sets the display order. A group whose key is
                // absent from DefectGroups gets no panel, and a name listed twice in DefectGroups
                // adds that panel twice.
                foreach (var items in rightDefectGroups)
                {
                    foreach (var item in groups)
                    {
                        if (items == item.Key)
                        {
                            ResultViewItem resultView = new ResultViewItem();
                            resultView.DataContext = item;
                            Panels.Children.Add(resultView);
                        }
                    }
                }


                if (defectColor != null)
                {
                    InitColors(defectColor);
                }
            }
            else if (DataContext is ObservableCollection<ConfigCLSDefectEntity>)
            {
                ObservableCollection<ConfigCLSDefectEntity> settings = DataContext as ObservableCollection<ConfigCLSDefectEntity>;

                // Sorting before grouping orders the groups by the smallest GrayValue in each, and
                // keeps the items inside a group in gray-value order. For example, A:5, B:2, A:1
                // sorts to A1, B2, A5, giving group A first and then B.
                var groups = settings.OrderBy(s => s.GrayValue).ToList().GroupBy(r => r.Group).ToList();

                foreach (var item in groups)
                {
                    ResultViewItem resultView = new ResultViewItem();
                    resultView.DataContext = item;
                    Panels.Children.Add(resultView);
                }
            }
        }

        /// <summary>
        /// Places one ColorHueItem per entry, filling the rows left to right across three equal
        /// columns. A null or empty Items list adds no columns or rows.
        /// </summary>
        private void InitColors(ConfigSEGDefectEntity configs)
        {
            if (configs.Items==null)
            {
                return;
            }
            if (configs.Items.Count <= 0)
            {
                return;
            }
            int i = 0;
            gdColor.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            gdColor.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            gdColor.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // The row count is the item count divided by three, rounded up. For example, 7 items
            // give ceil(2.33) = 3 rows.
            var rows = Math.Ceiling((double)configs.Items.Count / 3);
            for (int r = 0; r < rows; r++)
            {
                gdColor.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }
            foreach (ConfigItemEntity item in configs.Items)
            {
                ColorHueItem ci = new ColorHueItem();
                ci.DataContext = item;
                // Because i / 3 is already integer division, the Floor leaves the value unchanged.
                // Index 7 lands in row 2, column 1.
                int row = (int)Math.Floor((double)(i / 3));
                GridSetRowColumn(gdColor, ci, row, i % 3);
                i++;
            }

        }
        /// <summary>
        /// Sets the attached row and column on the element, then adds it to the grid's children.
        /// </summary>
        private void GridSetRowColumn(System.Windows.Controls.Grid grid, System.Windows.UIElement ui, int Row, int Column)
        {
            System.Windows.Controls.Grid.SetColumn(ui, Column);
            System.Windows.Controls.Grid.SetRow(ui, Row);
            grid.Children.Add(ui);
        }
    }
}
