/*
 * Settings panel for how and where result images are saved, bound to the shared
 * XMLConfig.TestConfig. It builds one editable row per name entry and one per path entry in
 * ascending Index order. Each row's Delete, UpMove and DownMove handlers change both the entity
 * list and the panel, so the two stay in step. Two toggles make "save all" and "save defects"
 * mutually exclusive. Two buttons write fixed folder paths.
 */
using AI.Control.Items;
using AI.Core.Config;
using AI.Core.Entitys;
using AI.Core.Global;
using AI.Entitys;
using AI.Entitys.Configs;
using AI.Languages.Properties;
using AI.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static AI.Core.Global.Config;

namespace AI.Control.SystemSet
{
    /// <summary>
    /// SaveResultImageSet.xaml 的交互逻辑
    /// </summary>
    public partial class SaveResultImageSet : UserControl
    {
        TestEntity TestEntity;
        public SaveResultImageSet()
        {
            InitializeComponent();
            TestEntity = XMLConfig.TestConfig;
            RotAll();
            ShowImageItems();
        }

        #region 方法

        /// <summary>
        /// One counter is shared by name rows and path rows, so the alternating stripe carries on
        /// from the last name row into the first path row, and into rows added later.
        /// </summary>
        private int num = 0;
        private void ShowImageItems()
        {
            // Rows are added in Index order, but the stored list itself is not reordered; the move
            // handlers depend on the panel order matching Index order.
            foreach (var wc in TestEntity.saveImageName.saveResults.ToList().OrderBy(s=>s.Index))
            {
                CrtNameItem(wc);
            }

            foreach (var wc in TestEntity.saveImagePath.saveResults.ToList().OrderBy(s => s.Index))
            {
                CrtPathItem(wc);
            }

        }

        private void CrtNameItem(SaveResultImageEntity wc)
        {
            SaveResultImageNameItem ctrlWC = new SaveResultImageNameItem();
            ctrlWC.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3DDCFF"));
            // Even counts get opacity 0.4 and odd counts 0.2, which gives alternating stripes.
            if ((num++) % 2 == 0)
            {
                ctrlWC.Background.Opacity = 0.4;
            }
            else
            {
                ctrlWC.Background.Opacity = 0.2;
            }
            ctrlWC.DataContext = wc;
            // Deleting does not renumber the remaining entries. After deleting Index 2 from 1,2,3,
            // the row with Index 3 has no neighbour at 2, so UpMove on it does nothing.
            ctrlWC.Delete += () =>
            {
                spName.Children.Remove(ctrlWC);
                if (TestEntity.saveImageName.saveResults != null)
                {
                    TestEntity.saveImageName.saveResults.Remove(wc);
                }
            };
            ctrlWC.UpMove += () =>
            {
                // UpMove swaps with the entry whose Index is exactly one lower. If none exists, as
                // with the first row, it returns without changing anything.
                SaveResultImageEntity wcc = TestEntity.saveImageName.saveResults.Where(s => s.Index == wc.Index -1).FirstOrDefault();
                if(wcc!= null)
                {
                    // Swap example: wc has Index 3 and its neighbour has 2. The neighbour becomes
                    // 3, then wc is decremented to 2.
                    wcc.Index = wc.Index;
                }
                else return;
                wc.Index--;
                // Moving the control one slot up in the panel mirrors the Index swap. This assumes
                // adjacent Index values sit in adjacent panel slots.
                int pos = spName.Children.IndexOf(ctrlWC);
                spName.Children.Remove(ctrlWC);
                spName.Children.Insert(pos - 1, ctrlWC);
            };
            ctrlWC.DownMove += () =>
            {
                // Mirror of UpMove. It swaps with Index + 1, or returns for the last row.
                SaveResultImageEntity wcc = TestEntity.saveImageName.saveResults.Where(s => s.Index == wc.Index + 1).FirstOrDefault();
                if (wcc != null)
                {
                    wcc.Index = wc.Index;
                }
                else return;

                wc.Index++;
                int pos = spName.Children.IndexOf(ctrlWC);
                spName.Children.Remove(ctrlWC);
                spName.Children.Insert(pos + 1, ctrlWC);
            };
            spName.Children.Add(ctrlWC);
        }

        private void CrtPathItem(SaveResultImageEntity wc)
        {
            SaveResultImagePathItem ctrlWC = new SaveResultImagePathItem();
            ctrlWC.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3DDCFF"));
            if ((num++) % 2 == 0)
            {
                ctrlWC.Background.Opacity = 0.4;
            }
            else
            {
                ctrlWC.Background.Opacity = 0.2;
            }
            ctrlWC.DataContext = wc;
            // Same handlers as for name rows, but they act on saveImagePath and spPath.
            ctrlWC.Delete += () =>
            {
                spPath.Children.Remove(ctrlWC);
                if (TestEntity.saveImagePath.saveResults != null)
                {
                    TestEntity.saveImagePath.saveResults.Remove(wc);
                }
            };
            ctrlWC.UpMove += () =>
            {
                SaveResultImageEntity wcc = TestEntity.saveImagePath.saveResults.Where(s => s.Index == wc.Index - 1).FirstOrDefault();
                if (wcc != null)
                {
                    wcc.Index = wc.Index;
                }
                else return;
                wc.Index--;
                int pos = spPath.Children.IndexOf(ctrlWC);
                spPath.Children.Remove(ctrlWC);
                spPath.Children.Insert(pos - 1, ctrlWC);
            };
            ctrlWC.DownMove += () =>
            {
                SaveResultImageEntity wcc = TestEntity.saveImagePath.saveResults.Where(s => s.Index == wc.Index + 1).FirstOrDefault();
                if (wcc != null)
                {
                    wcc.Index = wc.Index;
                }
                else return;
                wc.Index++;
                int pos = spPath.Children.IndexOf(ctrlWC);
                spPath.Children.Remove(ctrlWC);
                spPath.Children.Insert(pos + 1, ctrlWC);

            };
            spPath.Children.Add(ctrlWC);
        }
        #endregion

        #region 事件
        private void LbSaveAll_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Red marks the option as off. Switching this option on forces the defect option off;
            // switching it off leaves the defect option unchanged.
            if (TestEntity.SaveAllIamge.ToBool)
            {
                TestEntity.SaveAllIamge.Value = false.ToString();
                LbSaveAll.Background = Brushes.Red;
            }
            else
            {
                TestEntity.SaveAllIamge.Value = true.ToString();
                TestEntity.SaveDefectIamge.Value = false.ToString();
                BrushConverter brushConverter = new BrushConverter();
                LbSaveAll.Background = (Brush)brushConverter.ConvertFromString("#FF3DDCFF");
                LbSaveDef.Background = Brushes.Red;
            }
        }

        private void LbSaveDef_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same toggle as the save-all handler, with the roles of the two options swapped.
            if (TestEntity.SaveDefectIamge.ToBool)
            {
                TestEntity.SaveDefectIamge.Value = false.ToString();
                LbSaveDef.Background = Brushes.Red;
            }
            else
            {
                TestEntity.SaveDefectIamge.Value = true.ToString();
                TestEntity.SaveAllIamge.Value = false.ToString();
                BrushConverter brushConverter = new BrushConverter();
                LbSaveDef.Background = (Brush)brushConverter.ConvertFromString("#FF3DDCFF");
                LbSaveAll.Background = Brushes.Red;
            }
        }
        private void GroupBox_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Rot((sender as FrameworkElement).Parent as FrameworkElement);
        }

        private void Rot(FrameworkElement box)
        {
            if (box.Height == 25)
            {
                box.Height = double.NaN;
            }
            else
            {
                box.Height = 25;
            }
        }
        
        private void RotAll()
        {
            foreach (FrameworkElement fe in spAll.Children)
            {
                Rot(fe);
            }
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // isEditEnable is read only on Loaded, so it must be set before the control loads.
            lbAddName.IsEnabled = lbAddPath.IsEnabled = spOther.IsEnabled = spName.IsEnabled = spPath.IsEnabled = isEditEnable;
        }
        #endregion
        public bool isEditEnable = true;

        private void Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The new Index is one more than the largest existing Index, or 1 when the list is
            // empty. For example, indices 1 and 4 give 5. This puts the row at the end without
            // reusing a value.
            SaveResultImageEntity wc = new SaveResultImageEntity
            { Index = TestEntity.saveImageName.saveResults.Count > 0 ? TestEntity.saveImageName.saveResults.Select(s => s.Index).Max() + 1 : 1 };
            TestEntity.saveImageName.saveResults.Add(wc);
            CrtNameItem(wc);
        }

        private void LabelPath_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SaveResultImageEntity wc = new SaveResultImageEntity
            { Index = TestEntity.saveImagePath.saveResults.Count > 0 ? TestEntity.saveImagePath.saveResults.Select(s => s.Index).Max() + 1 : 1 };
            TestEntity.saveImagePath.saveResults.Add(wc);
            CrtPathItem(wc);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Assigns a fixed folder path to the clone image setting.
            XMLConfig.TestConfig.CloneImageFolder.Value= @"D:\CloneImages\";
        }

        private void Button1_Click(object sender, RoutedEventArgs e)
        {
            XMLConfig.TestConfig.SaveIamgeFloder.Value = @"D:\SaveImages\";
        }
    }
}
