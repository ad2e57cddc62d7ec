/*
 * Shows one inspected cell as a tile with a defect-coloured frame, its result image, a one-letter
 * quality badge, the defect name with its size, and its ID number. Assigning the Value tuple
 * drives the whole display, and its setter redraws the tile on the UI thread. IsShow acts as a
 * quality filter that collapses tiles whose quality does not match. Both setters end in
 * SetQueryQuantity, so a change to either the data or the filter re-checks visibility.
 */
using AI.Entitys;
using AI.Tools;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// Block.xaml 的交互逻辑
    /// </summary>
    public partial class Block : Border
    {
        public Block()
        {
            InitializeComponent();
        }
        private (string Quality, string QualityColor, string Defect, string SEGNumber, string DefectColor, double Size, ImageSource image) value;

        public (string Quality, string QualityColor, string Defect, string SEGNumber, string DefectColor, double Size, ImageSource image) Value
        {
            get => this.value;
            set
            {
                this.value = value;
                // Only tuples with a non-empty SEGNumber reach the controls. Others, such as the
                // default tuple, are stored but leave the displayed tile and its visibility as
                // they were. Dispatcher.Invoke lets this setter be called from a worker thread.
                if (!string.IsNullOrEmpty(value.SEGNumber)) this.Dispatcher.Invoke(() =>
                 {
                     bdBack.BorderBrush = value.DefectColor.GetColorByName();
                     if (value.image != null)
                     {
                         borderImage.Source = value.image;
                     }
                     else borderImage.Source = null;

                     // Shows just the first character of the trimmed quality, so " Good" becomes
                     // 'G', with the full text kept in the tooltip. An empty quality leaves the
                     // previous letter in place.
                     if (!string.IsNullOrEmpty(value.Quality)) lbQuality.Content = value.Quality.Trim().First();
                     lbQuality.Foreground = value.QualityColor.GetColorByName();
                     lbQuality.ToolTip = value.Quality;

                     string s = value.Size.ToString("F3");
                     // A size of 0.12345 with defect "Crack" renders "Crack：0.123". A zero or
                     // negative size shows the defect name alone.
                     lbDefect.Content = value.Size <= 0 ? value.Defect : value.Defect + "：" + s;
                     lbDefect.Foreground = value.QualityColor.GetColorByName();

                     Number.Text = value.SEGNumber;
                     Number.ToolTip = value.SEGNumber;
                     SetQueryQuantity();
                 });
            }

        }
        public int Index
        {
            get => Convert.ToInt32(lbIndex.Content);
            set { lbIndex.Content = value; }
        }

        private string isShow;

        public string IsShow
        {
            get => isShow;
            set
            {
                isShow = value;
                SetQueryQuantity();
            }
        }

        public void SetQueryQuantity()
        {
            // A null or empty filter shows every tile. Otherwise only tiles whose quality text
            // equals IsShow exactly stay visible.
            if (IsShow == value.Quality || string.IsNullOrEmpty(IsShow))
            {
                this.Visibility = Visibility.Visible;
            }
            else
            {
                this.Visibility = Visibility.Collapsed;
            }
        }

    }
}
