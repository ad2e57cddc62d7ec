/*
 * Edits one defect configuration entry supplied through DataContext. When that entry is a
 * segmentation defect, the panel rebuilds one row control per child item and enables adding new
 * items; when it is a classification defect, adding is disabled and the check area is hidden. Each
 * add or delete changes the panel and the entry's Child list together, so the two keep the same
 * items. The combo boxes are filled from the global cell configuration in the constructor and on
 * Loaded, and picking a colour name previews it as a brush.
 */
using System;
using AI.Core;
using AI.Entitys;
using AI.Entitys.Configs;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;




namespace AI.Control.InnerForms
{
    /// <summary>
    /// DefectItemDetail.xaml 的交互逻辑
    /// </summary>
    public partial class DefectItemDetail : UserControl
    {
        ConfigSEGDefectEntity def;
        ConfigCLSDefectEntity clsdef;
        public DefectItemDetail()
        {
            this.InitializeComponent();
            // Adding needs a segmentation entity in def, so the button stays off until one arrives
            // as DataContext.
            this.Add.IsEnabled = false;
            this.DataContextChanged += DefectItemDetail_DataContextChanged;
            // Lists the name of every public static property on Colors, such as "Red", which the
            // BrushConverter in the selection handler can parse back into a brush.
            this.ecbUint.ItemsSource = typeof(System.Windows.Media.Colors).GetProperties().Select(r => r.Name);
            this.typeComboBox.ItemsSource = Global.Config.XMLConfig.CellConfig.DefectTypes;
        }

        private void DefectItemDetail_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Compares exact runtime types, so a subclass of either entity or a null new value
            // matches neither branch and the panel keeps its previous state.
            if (e.NewValue?.GetType() == typeof(ConfigSEGDefectEntity))
            {
                def = this.DataContext as ConfigSEGDefectEntity;
                this.Add.IsEnabled = true;
                // Clearing first keeps rows from a previously shown entity out of the rebuilt
                // list.
                this.SpItems.Children.Clear();
                foreach (ConfigItemEntity item in def.Child)
                {
                    ShowItem(item);
                }
                this.checks.Visibility = Visibility.Visible;
            }
            else if (e.NewValue?.GetType() == typeof(ConfigCLSDefectEntity))
            {
                clsdef = this.DataContext as ConfigCLSDefectEntity;
                this.Add.IsEnabled = false;
                // Hidden still reserves the area's layout space, unlike Collapsed.
                this.checks.Visibility = Visibility.Hidden;
            }

        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var groups = Global.Config.XMLConfig.CellConfig.DefectGroups;
            // Changes the shared config list itself, so the added group stays for later loads and
            // other users of the list; the Contains check stops duplicates when Loaded fires
            // again.
            if (!groups.Contains("分类")) groups.Add("分类");
            this.groupComboBox.ItemsSource = groups;
            this.LevelComboBox.ItemsSource = Global.Config.XMLConfig.CellConfig.Qualitys;
            // The quality entries display their Label while SelectedValue yields their Value.
            this.LevelComboBox.DisplayMemberPath = "Label";
            this.LevelComboBox.SelectedValuePath = "Value";
        }


        /// <summary>
        /// Builds one row bound to item; its Delete callback takes both the row and the item out,
        /// keeping panel and model in step.
        /// </summary>
        private void ShowItem(ConfigItemEntity item)
        {

            var temp1 = new Control.DefectManager.DefectItemsTemp();
            temp1.Delete += () =>
            {
                this.SpItems.Children.Remove(temp1);
                // def is read when the delete fires, so it is whichever segmentation entity the
                // field holds at that moment.
                def.Child.Remove(item);
            };
            temp1.DataContext = item;
            this.SpItems.Children.Add(temp1);
        }



        private void Add_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The new item takes the defect's group and starts at "0"; it joins def.Child before
            // its row exists so the row's delete can remove it.
            ConfigItemEntity item = new ConfigItemEntity();
            item.Group = def.Group;
            item.Value = "0";
            def.Child.Add(item);
            this.ShowItem(item);
        }

        private void Edit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void Delete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {


        }
        private void EcbUint_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        private void EcbUint_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var brushConverter = new System.Windows.Media.BrushConverter();
            // A null or empty selection leaves the previous fill unchanged.
            if (this.ecbUint.SelectedValue != null && !string.IsNullOrEmpty(this.ecbUint.SelectedValue.ToString())) this.rectShow.Fill = (System.Windows.Media.Brush)brushConverter.ConvertFromString(this.ecbUint.SelectedValue.ToString());
        }
    }
}
