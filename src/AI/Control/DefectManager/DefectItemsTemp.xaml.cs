/*
 * A row editor for one ConfigItemEntity. On load it takes the entity from DataContext and fills
 * the type list. Picking a type sets the unit text and the label choices, and writes the unit back
 * to the entity. The delete button and label changes only raise events, so the owner removes the
 * row or reacts to the edit.
 */
using AI.Entitys;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AI.Control.DefectManager
{
    /// <summary>
    /// DefectItemsTemp.xaml 的交互逻辑
    /// </summary>
    public partial class DefectItemsTemp : UserControl
    {
        public DefectItemsTemp()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Null until UserControl_Loaded runs; TypeComboBox_SelectionChanged dereferences it.
        /// </summary>
        ConfigItemEntity itemEntity = null;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Taken from DataContext at load, before the items let a bound Type select one; a later
            // DataContext change is not picked up.
            itemEntity = DataContext as ConfigItemEntity;
            // This array holds the only types on offer; the switch in
            // TypeComboBox_SelectionChanged maps each one to a unit and a label list.
            typeComboBox.ItemsSource = new string[] { "面积", "数量", "长度", "中心点X", "中心点Y", "平均灰度值", "方差" };
        }

        private void BtDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The event carries no arguments, so a handler must already know which row it
            // subscribed to; with no handler nothing happens.
            Delete?.Invoke();
        }

        /// <summary>
        /// Raised by the delete button; the row never removes itself.
        /// </summary>
        public event System.Action Delete;
        /// <summary>
        /// Raised on every label selection change and carries no data.
        /// </summary>
        public event System.Action ItemChange;
        private void chk()
        {
        }

        /// <summary>
        /// Maps the chosen type to a unit string and a fresh label list, for example "长度" gives
        /// "mm" and five label choices.
        /// </summary>
        private void TypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (typeComboBox.SelectedValue as string)
            {
                case "面积":
                    // Assigning a new ItemsSource replaces the label choices offered for the
                    // previous type.
                    labelTextBox.ItemsSource = new string[] { "面积" };
                    unitTextBox.Text = "mm²";
                    break;
                case "数量":
                    unitTextBox.Text = "PCS";
                    labelTextBox.ItemsSource = new string[] { "数量" };
                    break;
                case "长度":
                    unitTextBox.Text = "mm";
                    labelTextBox.ItemsSource = new string[] { "长度", "正矩形宽度", "正矩形高度", "角度矩形宽度", "角度矩形高度" };
                    break;
                case "颜色":
                    unitTextBox.Text = "Hue";
                    labelTextBox.ItemsSource = new string[] { "H值", "S值", "V值", "R值", "G值", "B值" };
                    break;
                case "角度":
                    unitTextBox.Text = "°";
                    labelTextBox.ItemsSource = new string[] { "角度" };
                    break;
                case "中心点X":
                    // Types with no unit clear the text so the previous unit does not carry over
                    // into the entity.
                    unitTextBox.Text = "";
                    labelTextBox.ItemsSource = new string[] { "中心点X" };
                    break;
                case "中心点Y":
                    unitTextBox.Text = "";
                    labelTextBox.ItemsSource = new string[] { "中心点Y" };
                    break;
                case "平均灰度值":
                    unitTextBox.Text = "";
                    labelTextBox.ItemsSource = new string[] { "平均灰度值" };
                    break;
                case "方差":
                    unitTextBox.Text = "";
                    labelTextBox.ItemsSource = new string[] { "方差" };
                    break;
                // A null or unmatched selection leaves the unit text as it was, and that older
                // value is written to the entity below.
                default:
                    break;
            }
            // Writes the unit straight to the entity; this throws when DataContext is not a
            // ConfigItemEntity.
            itemEntity.Unit = unitTextBox.Text;
        }

        private void LabelTextBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ItemChange?.Invoke();
        }
    }
}
