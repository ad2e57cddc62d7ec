/*
 * Settings page that shows one editable row per vision configuration entry, ordered by Index, and
 * edits the shared configuration in place. Rows can be deleted, moved up or down by swapping Index
 * with the neighbouring entry, or added after the last one. Changes stay in memory until the save
 * button calls Config.SaveConfig.
 */
using AI.DeepLearning.Entitys;
using AI.DeepLearning.UC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace AI.DeepLearning
{
    /// <summary>
    /// Setting.xaml 的交互逻辑
    /// </summary>
    public partial class Setting
    {
        /// <summary>
        /// Counts every row ever created, including rows from a reload, so shading alternates by
        /// creation count rather than by position.
        /// </summary>
        int num = 0;
        int imgCount = 4;
        public bool isEditEnable=true;
        public Setting( )
        {
            InitializeComponent();
        }
        /// <summary>
        /// isEditEnable must be set before the page loads. An exception from ShowItem is swallowed,
        /// and it also skips the IsEnabled step.
        /// </summary>
        private void SingleImage_Loaded(object sender, RoutedEventArgs e)
        {
                try
                {
                    ShowItem();
                    this.spSingleImage.IsEnabled = isEditEnable;
                }
                catch (Exception)
                {                    
                }
        }

        private void ShowItem()
        {
            spBody.Children.Clear();            
            foreach (var item in Config.SingleVisionConfig.VisionEntities.OrderBy(s=>s.Index))
            {
                CrtItem(item);
            }
        }

        void CrtItem(VisionEntity wc)
        {
            SingleVisionItem image = new SingleVisionItem();
            image.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3DDCFF"));                       
            if (num++ % 2 == 0)
            {
                image.Background.Opacity = 0.4;
            }
            else
            {
                image.Background.Opacity = 0.2;
            }
            image.DataContext = wc;
            // Deleting leaves a gap in the Index values, because later entries are not renumbered.
            image.Delete += () =>
           {
               spBody.Children.Remove(image);
                if (Config.SingleVisionConfig != null)
                {
                    Config.SingleVisionConfig.VisionEntities.Remove(wc);
                }
           };
           
            image.UpMove += () =>
            {
                // A move needs an entry whose Index is exactly one lower, and the two entries then
                // swap Index values. With indices 1 and 3 after a delete, the row at 3 cannot move
                // up.
                var item = Config.SingleVisionConfig.VisionEntities.Where(s => s.Index == wc.Index-1).FirstOrDefault();
                if (item != null)
                {
                    item.Index = wc.Index;
                }
                else
                {
                    return;
                }
                wc.Index--;
                int pos = spBody.Children.IndexOf(image);
                spBody.Children.Remove(image);
                // The row moves one slot up from where it stands; its partner is the row above.
                spBody.Children.Insert(pos - 1, image);

            };
            image.DownMove += () =>
            {
                var item = Config.SingleVisionConfig.VisionEntities.Where(s => s.Index == wc.Index + 1).FirstOrDefault();
                if (item != null)
                {
                    item.Index = wc.Index;
                }
                else
                {
                    return;
                }
                wc.Index++;
                int pos = spBody.Children.IndexOf(image);
                spBody.Children.Remove(image);
                spBody.Children.Insert(pos + 1, image);

            };
            spBody.Children.Add(image);
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Config.SaveConfig();
        }


        private void Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int idx = 1;
            if (Config.SingleVisionConfig.VisionEntities.Count > 0)
            {
                // A new entry goes after the highest Index, so 1, 2 and 5 give 6. An empty list
                // starts at 1.
                idx = Config.SingleVisionConfig.VisionEntities.Select(s => s.Index).Max() + 1;
            }
            VisionEntity ns = new VisionEntity() { Index = idx };
            Config.SingleVisionConfig.VisionEntities.Add(ns);
            CrtItem(ns);
        }
    }
}
