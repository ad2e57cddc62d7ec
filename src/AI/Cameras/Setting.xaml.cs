/*
 * Settings page with one tab per camera in Config.CameraConfig, each tab holding a CameraSetting
 * editor bound to that camera's entity. Adding a camera asks for a driver type in a small window,
 * then creates, registers and shows the new entity once that window closes. Deleting removes the
 * selected tab's entity from the config and then removes the tab. Saving writes the whole config
 * through Config.SaveConfig. Each tab's Tag keeps its entity so that deletion can find it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace AI.Cameras
{
    /// <summary>
    /// Setting.xaml 的交互逻辑
    /// </summary>
    public partial class Setting : UserControl
    {
        /// <summary>
        /// This is read only in the Loaded handler, so it must be set before the control loads to
        /// lock or unlock the whole page.
        /// </summary>
        public bool isEditEnable = true;
        /// <summary>
        /// 相机界面
        /// </summary>
        public Setting()
        {
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            tbMain.Items.Clear();
            foreach (var o in Config.CameraConfig.Cameras)
            {
                DispUI(o);
            }
        }

        private void DispUI(object obj)
        {
            var tp = new TabItem();
            tp.SetResourceReference(FrameworkElement.StyleProperty, "TabItemStyle");
            var cs = new UC.CameraSetting() { DataContext = obj };
            tp.Content = cs;
            tp.Header = (obj as Entitys.CameraParamEntity).CameraName;
            tp.Tag = obj;
            tbMain.Items.Add(tp);
            // Selecting each new tab leaves the last camera selected after Init and brings a newly
            // added camera to the front.
            tbMain.SelectedItem = tp;
        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            var cameraTypes = Config.GetCameras();
            Window w = new Window() { Topmost=true};
            ComboBox cbb = new ComboBox() { ItemsSource = cameraTypes, DisplayMemberPath= "Name" };
            cbb.SelectedIndex = 0;
            WrapPanel wp = new WrapPanel();
            Label label = new Label() { Content = "选择相机" };
            wp.Children.Add(label);
            wp.Children.Add(cbb);
            w.Content = wp;
            w.SizeToContent = SizeToContent.WidthAndHeight;
            // The choice is read when the window closes, so closing it by any means adds a camera
            // of the selected type; the first type is preselected.
            w.Closed += (o, args) =>
            {
                var tp = cbb.SelectedItem as Type;
                var cam = CreateCamera(tp);
                Config.CameraConfig.AddCamera(cam);
                DispUI(cam);
            };
            w.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            w.Show();
        }

        private Entitys.CameraParamEntity CreateCamera(Type cameraType)
        {
            var entity = Activator.CreateInstance(cameraType) as Entitys.CameraParamEntity;
            // Numbering uses the count before the add: with two cameras configured, the new one is
            // named Camera3 and gets index 3.
            entity.CameraName.Value = $"Camera{Config.CameraConfig.Cameras.Count + 1}";
            entity.CameraIndex.Value = (Config.CameraConfig.Cameras.Count + 1).ToString();
            // Listing serial numbers is best effort. Any exception from creating the driver or
            // from FindCameras is swallowed, ValueList stays null, and SerialNumber is then shown
            // as a plain text field.
            try
            {
                CameraBase cameraPart = Activator.CreateInstance(entity.CameraEnityType) as CameraBase;
                if (cameraPart != null)
                {
                    entity.SerialNumber.ValueList = cameraPart.FindCameras().ToArray();
                }
            }
            catch (Exception) { }
            return entity;
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Config.SaveConfig();
                MessageBox.Show($"相机参数保存OK");
            }
            catch (Exception) { MessageBox.Show($"相机参数保存失败"); }
        }

        private void btDel_Click(object sender, RoutedEventArgs e)
        {
            var tp = tbMain.SelectedItem as TabItem;
            if (tp != null)
            {
                // Tag holds the same instance that was added to the config, which Remove then
                // finds in Cameras.
                Config.CameraConfig.Remove(tp.Tag as Entitys.CameraParamEntity);
                tbMain.Items.Remove(tp);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = this.isEditEnable;
        }
    }
}
