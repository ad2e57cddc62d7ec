/*
 * Shows the current local time in lbTime, refreshed once a second by a DispatcherTimer that the
 * constructor creates and starts. DispatcherTimer raises Tick on the UI thread, so Timer_Tick can
 * set the label content directly.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace AI.Control.Items
{
    /// <summary>
    /// Clock.xaml 的交互逻辑
    /// </summary>
    public partial class Clock : UserControl
    {
 
        private DispatcherTimer timer;


        public Clock()
        {
            InitializeComponent();

            //定时器
            timer = new DispatcherTimer();            
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.IsEnabled = true;
            timer.Tick += Timer_Tick; //注册到时事件

        }

      
        void Timer_Tick(object sender, EventArgs e)
        {            
            lbTime.Content = DateTime.Now.ToLongTimeString();
        }

    }
}
