using AI.Control.InnerForms;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace AI.Control.DefectManager
{
    /// <summary>
    /// One defect row of the defect list (the DefectGroupItem layout): whether it is used, its
    /// label and group; edit opens the defect in DefectItemDetail, delete is left to the list.
    /// </summary>
    public class DefectListItem : DefectGroupItem
    {
        public event Action DeleteEvent;

        public DefectListItem()
        {
            ChkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("Used"));
            TbTypeLabel.SetBinding(TextBlock.TextProperty, new Binding("TypeLabel"));
            TbGroup.SetBinding(TextBlock.TextProperty, new Binding("Group"));
            BtEdit.Cursor = BtDelete.Cursor = Cursors.Hand;
            BtEdit.MouseLeftButtonDown += BtEdit_MouseLeftButtonDown;
            BtDelete.MouseLeftButtonDown += (s, e) => DeleteEvent?.Invoke();
        }

        public bool ShowButton
        {
            set { wpOp.Visibility = value ? Visibility.Visible : Visibility.Hidden; }
        }

        private void BtEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TopForm form = new TopForm(new DefectItemDetail() { DataContext = DataContext });
            form.Title = "缺陷管理 -> 编辑缺陷";
            form.ShowDialog();
        }
    }
}
