/*
 * Hosts a given UserControl in the window's Body panel, sizes that panel to the control, and
 * raises CloseEvent once the window has closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace AI.Control
{
    /// <summary>
    /// TopForm.xaml 的交互逻辑
    /// </summary>
    public partial class TopForm : Window
    {
        public TopForm()
        {
            InitializeComponent();
        }
        public TopForm(UserControl userControl)
        {
            InitializeComponent();
            this.Body.Children.Add(userControl);
            // Body takes the control's Width and Height; a control with no explicit size passes
            // NaN, which WPF treats as automatic sizing.
            this.Body.Width = userControl.Width;
            this.Body.Height = userControl.Height;
        }

        public new event Action CloseEvent;

        private void Window_Closed(object sender, EventArgs e)
        {
            // Fires only after closing, and does nothing when no handler is attached.
            CloseEvent?.Invoke();
        }

        private void Body_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
