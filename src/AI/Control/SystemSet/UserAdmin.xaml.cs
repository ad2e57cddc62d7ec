/*
 * Shows a UsersEntity's users as rows in spBody and keeps that list and the rows in step. Show
 * rebuilds the rows from the DataContext, each row's Delete handler removes its user from both,
 * and a label click appends a new user and its row.
 */
using AI.Core.Entitys;
using AI.Languages;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AI.Control.SystemSet
{
    /// <summary>
    /// UserAdmin.xaml 的交互逻辑
    /// </summary>
    public partial class UserAdmin : UserControl
    {
        private UsersEntity UserList;
        int num = 0;
        public UserAdmin()
        {
            InitializeComponent();
            this.DataContextChanged += UserAdmin_DataContextChanged;
            Init();
        }

        private void UserAdmin_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public void Show()
        {
            Clear();
            // The match is on the exact type, so a subclass of UsersEntity in DataContext shows no
            // rows.
            if (this.DataContext.GetType() == typeof(UsersEntity))
            {
                UserList = this.DataContext as UsersEntity;
                foreach (var item in UserList.Items)
                {
                    ShowItem(item);
                }
            }
        }

        public void CheckUser()
        {
        }

        public void Clear()
        {
            spBody.Children.Clear();
        }

        private void Init()
        {
        }

        private void ShowItem(UserEntity user)
        {
            var item = new Items.UserAdminItem();
            // Each row gets its own brush, so setting Opacity below changes only that row.
            item.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3DDCFF"));
            // num is never reset, not even by Clear, so the shading keeps alternating across every
            // row ever shown: 0.4, 0.2, 0.4 and so on.
            if (num++ % 2 == 0)
            {
                item.Background.Opacity = 0.4;
            }
            else
            {
                item.Background.Opacity = 0.2;
            }
            item.DataContext = user;
            item.Delete += delegate
            {
                UserList.Items.Remove(user);
                spBody.Children.Remove(item);
            };
            spBody.Children.Add(item);
        }

        private void Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var userinfo = new UserEntity { Rights = 9 };
            UserList.Items.Add(userinfo);
            ShowItem(userinfo);
        }
    }
}
