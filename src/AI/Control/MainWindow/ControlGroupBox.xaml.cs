/*
 * A collapsible group header that renders a configuration object as a coloured title and a row of
 * ControlGroupBoxItem2 tiles. Whenever DataContext changes, BindColor clears the tile row and
 * handles one of four inputs: a grouping of ConfigItemEntity, a ConfigSEGDefectEntity, a
 * CLSDefectEntity or a ConfigCLSDefectEntity. For each it binds the header colour to a Flag or
 * IsOk value and adds tiles into grid row 0. Clicking the header calls Rot, which toggles the body
 * between automatic height and zero and swaps the header's minus/plus marker.
 */
using AI.Entitys;
using AI.Entitys.Configs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// ControlGroupBox.xaml 的交互逻辑
    /// </summary>
    public partial class ControlGroupBox : UserControl
    {
        public ControlGroupBox()
        {
            InitializeComponent();

            DataContextChanged += BindColor;
            this.lbHead.Foreground = System.Windows.Media.Brushes.LightGreen;
        }
        /// <summary>
        /// True means expanded. Because Rot flips the flag before acting, the first click collapses
        /// the body.
        /// </summary>
        bool IsRot = true;
        private void GroupBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Rot();

        }
        public void BindColor(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Clearing first stops tiles from a previous DataContext from piling up.
            lbHeadItem.Children.Clear();
            if (DataContext is IGrouping<string, ConfigItemEntity>)
            {
                try
                {
                    ConfigItemEntity item = ((IGrouping<string, ConfigItemEntity>)DataContext).Where(a => a.Flag == false).FirstOrDefault();
                    int index = 0;

                    foreach (var cell in (IGrouping<string, ConfigItemEntity>)DataContext)
                    {
                        // SetBinding replaces the earlier binding on each pass, so the header
                        // colour ends up following the Flag of the last item in the group.
                        lbHead.SetBinding(ControlGroupBox.ForegroundProperty, new Binding()
                        {
                            Source = cell,
                            Path = new PropertyPath("Flag"),
                            Converter = new Converter.BoolToBrushConverter()
                        });
                        // Every item in the group gets Flag set to true before its tile is
                        // created, and the tiles fill columns 0, 1, 2 and so on from left to
                        // right.
                        cell.Flag = true;
                        ControlGroupBoxItem2 brush = new ControlGroupBoxItem2() { DataContext = cell };
                        GridSetRowColumn(lbHeadItem, brush, 0, index++);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions raised while building the group's tiles are caught here, and any
                    // tiles added before the failure stay in place.
                    var s = ex.Source;
                }
            }
            else if (DataContext is ConfigSEGDefectEntity)
            {
                lbHead.SetBinding(ControlGroupBox.ForegroundProperty, new Binding()
                {
                    Source = (ConfigSEGDefectEntity)DataContext,
                    Path = new PropertyPath("IsOk"),
                    Converter = new Converter.BoolToBrushConverter()
                });
                // Tiles are listed only when all items share a single BigGroup, or when there are
                // no items. With two or more groups only the header is bound.
                if ((((ConfigSEGDefectEntity)DataContext).Items.GroupBy(a => a.BigGroup).Count()) <= 1)
                {
                    int index = 0;
                    foreach (var item in ((ConfigSEGDefectEntity)DataContext).Items)
                    {
                        item.Flag = true;
                        ControlGroupBoxItem2 brush = new ControlGroupBoxItem2() { DataContext = item };

                        GridSetRowColumn(lbHeadItem, brush, 0, index++);
                    }
                }
            }
            else if (DataContext is CLSDefectEntity)
            {
                lbHead.SetBinding(ControlGroupBox.ForegroundProperty, new Binding()
                {
                    Source = (CLSDefectEntity)DataContext,
                    Path = new PropertyPath("IsOk"),
                    Converter = new Converter.BoolToBrushConverter()
                });

                if (((CLSDefectEntity)DataContext).Items.GroupBy(a => a.BigGroup).Count() <= 1)
                {
                    int index = 0;
                    foreach (var item in ((CLSDefectEntity)DataContext).Items)
                    {
                        item.Flag = true;
                        ControlGroupBoxItem2 brush = new ControlGroupBoxItem2() { DataContext = item };

                        GridSetRowColumn(lbHeadItem, brush, 0, index++);
                    }
                }
            }
            else if (DataContext is ConfigCLSDefectEntity)
            {
                lbHead.SetBinding(ControlGroupBox.ForegroundProperty, new Binding()
                {
                    Source = (ConfigCLSDefectEntity)DataContext,
                    Path = new PropertyPath("IsOk"),
                    Converter = new Converter.BoolToBrushConverter()
                });
                ControlGroupBoxItem2 brush = new ControlGroupBoxItem2() { DataContext = DataContext };

                // A ConfigCLSDefectEntity is shown as a single tile bound to the entity itself
                // rather than to its items.
                GridSetRowColumn(lbHeadItem, brush, 0, 0);
            }
        }
        private void GridSetRowColumn(Grid grid, UIElement ui, int Row, int Column)
        {
            // An element aimed at a column or row the grid does not define is dropped silently, so
            // lbHeadItem's column definitions cap how many tiles appear.
            if (grid.ColumnDefinitions.Count > Column && grid.RowDefinitions.Count > Row)
            {
                Grid.SetColumn(ui, Column);
                Grid.SetRow(ui, Row);
                grid.Children.Add(ui);
            }
        }
        public void Rot()
        {
            IsRot = !IsRot;
            if (IsRot)
            {
                // NaN restores automatic height, and every '+' in the header text becomes '-'.
                MainBorder.Height = double.NaN;
                string s = lbHead.Content.ToString();
                s = s.Replace("+", "-");
                lbHead.Content = s;
            }
            else
            {
                // Collapsing sets the height to 0 and turns every '-' in the header into '+', so
                // any other minus sign in the title is flipped as well.
                this.MainBorder.Height = 0;
                string s = lbHead.Content.ToString();
                s = s.Replace("-", "+");
                lbHead.Content = s;
            }
        }

        public string Header
        {
            set { lbHead.Content = value; }
        }
        /// <summary>
        /// This property has the same name as the inherited Content. Assignments through a
        /// ControlGroupBox reference therefore put the element inside MainBorder, where Rot can
        /// collapse it.
        /// </summary>
        public UIElement Content
        {
            set { MainBorder.Child = value; }
        }
    }
}
