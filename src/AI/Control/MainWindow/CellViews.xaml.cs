/*
 * Lays out a strip of ten Block tiles and feeds it a rolling history of inspected cells.
 * InitBlocks runs on load and on every resize: it picks a tile size from the panel width, adds any
 * missing tiles once and sizes them. Rush turns each new CellEntity into the display tuple through
 * CellToTuple and pushes it in at the front, shifting older results one tile along. CellToTuple
 * also records the result image's height-to-width ratio in ScaleHW, which the next resize uses for
 * tile height.
 */
using AI.Core;
using AI.Entitys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// CellViews.xaml 的交互逻辑
    /// </summary>
    public partial class CellViews : WrapPanel
    {
        public CellViews()
        {
            InitializeComponent();

        }
        /// <summary>
        /// BlockNumber is the fixed tile count. SingleBlockNumber is the divisor InitBlocks adjusts
        /// when the width-based size falls out of range, and it keeps its value between calls.
        /// </summary>
        private int BlockNumber = 10;
        private int SingleBlockNumber = 5;
        private void wpBody_Loaded(object sender, RoutedEventArgs e)
        {
            InitBlocks();
        }
        private void wpBody_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            InitBlocks();
        }
        private List<Block> BlockList = new List<Block>();
        public void InitBlocks()
        {
            double w = this.RenderSize.Width / BlockNumber;
            int small = 0;
            int big = 300;

            // With 10 tiles across a 4000-wide panel, w starts at 400, above the 300 limit. On the
            // first call SingleBlockNumber then climbs from 5 to 14 and w settles near 285.7. A
            // 2000-wide panel gives 200 and skips the loop. The lower bound of 0 is never crossed
            // because widths are not negative.
            while (w < small || w > big)
            {
                if (w < small) SingleBlockNumber--;
                if (w > big) SingleBlockNumber++;
                w = this.RenderSize.Width / SingleBlockNumber;
            }
            this.Height = w;
            // Starting at the current child count means repeated loads and resizes add only the
            // missing tiles, which keeps BlockList and WpBox children aligned by index.
            for (int i = WpBox.Children.Count; i < this.BlockNumber; i++)
            {
                Block b = new Block() { Index = i + 1 };
                WpBox.Children.Add(b);
                b.MouseUp += Bl_MouseUp;
                BlockList.Add(b);
            }
            ResizeBlocks();
            // With pos 0 the highlight branch is skipped, so no tile background changes here.
            SetPos(0);
        }
        private void Bl_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void ResizeBlocks()
        {
            foreach (Block bl in WpBox.Children)
            {
                // Each tile is as wide as the strip height, and its height is that width times
                // ScaleHW from the most recent cell image (1 until a cell arrives). WpBox is then
                // made wider than the panel by one tile width plus 10.
                bl.Width = this.Height;
                bl.Height = ScaleHW * bl.Width;
            }
            WpBox.Width = this.RenderSize.Width + this.Height + 10;
        }

        private (string Quality, string QualityColor, string Defect, string SEGNumber, string DefectColor, double Size, ImageSource image)
            CellToTuple(CellEntity cell)
        {
            // Looks up the SEG defect by the cell's TypeLabel and the quality entry whose numeric
            // Value equals the cell's Level. Either lookup gives null when nothing matches.
            ConfigSEGDefectEntity SEGDefect = Global.Config.XMLConfig.CellConfig.DefectsUsed
                .Where(s => s.TypeLabel == cell.TypeLabel).FirstOrDefault();
            ConfigItemEntity item = Global.Config.XMLConfig.CellConfig.Qualitys.ToList()
                .Find(o => Convert.ToInt32(o.Value) == cell.Level);
            // Height over width of the result image: 256 high by 512 wide gives 0.5. A zero width
            // falls back to 1.
            ScaleHW = cell.ResultImage.Width == 0 ? 1 : (double)cell.ResultImage.Height / (double)cell.ResultImage.Width;
            var QualityColor = item?.Label;
            var Quality = item != null ? item.Label : "";
            string Defect = "";
            // Blank and exception cells get fixed labels ahead of any classification. Otherwise
            // the TypeLabel is used, or the CLS result value when the label is empty.
            if (cell.IsNull)
            {
                Defect = "空白片";
            }
            else if (cell.IsException)
            {
                Defect = "异常片";
            }
            else
            {
                Defect = string.IsNullOrEmpty(cell.TypeLabel) ? cell.CLSResultValue : cell.TypeLabel.ToString();
            }
            string DefectColor = item != null ? item.Unit : "Green";
            string SEGNumber = cell.ID;
            string Color = "Green";
            // The frame colour comes from the SEG defect if one matched, else from the CLS defect
            // whose TypeLabel equals the defect text. It is null when neither matches.
            if (SEGDefect == null)
            {
                var clsDefec = Global.Config.XMLConfig.CellConfig.CLSDefects
                    .Where(s => s.TypeLabel == Defect).FirstOrDefault();
                Color = clsDefec?.ShowColor;
            }
            else
            {
                Color = SEGDefect.ShowColor;
            }
            BitmapImage img = null;

            if (cell.ResultImage.ImageObject != null)
            {
                try
                {
                    img = new BitmapImage();
                    img.BeginInit();
                    OpenCvSharp.Mat m = cell.ResultImage.ImageObject as OpenCvSharp.Mat;
                    img.StreamSource = m.ToMemoryStream();
                    // Decodes to 256 pixels high and 256/ScaleHW wide, keeping the aspect ratio:
                    // with ScaleHW 0.5 the image decodes at 512 by 256.
                    img.DecodePixelHeight = 256;
                    img.DecodePixelWidth = (int)(256 / ScaleHW);
                    img.EndInit();
                    // Freezing makes the bitmap usable across threads, so Block can apply it on
                    // the UI thread even when this runs elsewhere. The Mat is released once its
                    // encoded stream has been handed over.
                    img.Freeze();
                    m?.Dispose();
                }
                catch
                {
                    // Any failure here, including an ImageObject that is not a Mat, leaves the
                    // tile without an image instead of throwing.
                    img = null;
                }

            }

            // The QualityColor slot receives the quality entry's Unit, or Green when no entry
            // matched, and Block uses it for label text. The DefectColor slot receives the defect
            // ShowColor, which Block uses for the frame.
            return (Quality, DefectColor, Defect, SEGNumber, Color, cell.Size, img);
        }
        double ScaleHW = 1;

        public void Rush(CellEntity cell)
        {
            if (cell == null) return;
            // Moves each tile's value one slot toward the end, dropping the oldest, then places
            // the new cell first. BlockList must already have been filled by InitBlocks.
            for (int i = BlockList.Count - 1; i > 0; i--)
            {
                BlockList[i].Value = BlockList[i - 1].Value;
            }
            BlockList[0].Value = CellToTuple(cell);
        }
        private void SetPos(int pos)
        {
            if (pos > 0)
            {
                if (pos < WpBox.Children.Count)
                {
                    (WpBox.Children[pos] as Block).Background = Brushes.Green;
                }
                if (pos + 1 < WpBox.Children.Count)
                {
                    (WpBox.Children[pos + 1] as Block).Background = null;
                }
            }
        }
    }
}
