/*
 * Shows the most recent cells as a grid of Block tiles, newest first, with at most BlockNumber
 * tiles. Rush turns each cell into a display tuple through CellToTuple, shifts every tile's Value
 * one slot back and puts the new tuple in the first tile. Tile width comes from the width passed
 * to SetSize and the per-row count passed to SetSingleSize. ResizeBlocks reapplies both on resize
 * using ScaleHW, which CellToTuple updates from the latest cell. ReloadImage pushes a quantity
 * filter to every tile and keeps it for tiles created later.
 */
namespace AI.Control.MainWindow
{
    using AI.Core;
    using AI.Entitys;
    using AI.Entitys.Configs;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public partial class ImageCellViews : WrapPanel
    {
        /// <summary>
        /// Capacity of the history; once reached, the oldest value is dropped off the end by the
        /// shift in Rush.
        /// </summary>
        private int BlockNumber = 50;
        private int SingleBlockNumber = 3;
        private List<Block> BlockList = new List<Block>();
        /// <summary>
        /// Height-to-width ratio of the last converted cell image, shared by ResizeBlocks and the
        /// thumbnail decode size.
        /// </summary>
        private double ScaleHW = 1.0;
        private List<Block> QueryBlockList = new List<Block>();
        private string currQuantity = "";
        /// <summary>
        /// Stays 0 until SetSize is called, so SetSize needs to run before tiles are created or
        /// resized.
        /// </summary>
        private double currWidth = 0;

        public ImageCellViews()
        {
            this.InitializeComponent();
        }

        private void Bl_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private ValueTuple<string, string, string, string, string, double, ImageSource> CellToTuple(CellEntity cell)
        {
            // Picks the quality entry whose Value, parsed as an int, equals cell.Level; a null
            // Level never matches, so the quality label becomes "".
            ConfigItemEntity entity = Global.Config.XMLConfig.CellConfig.Qualitys.ToList<ConfigItemEntity>().Find(delegate (ConfigItemEntity o) {
                int num = Convert.ToInt32(o.Value);
                int? level = cell.Level;
                return (num == level.GetValueOrDefault()) && level.HasValue;
            });
            string str2 = (entity != null) ? entity.Label : "";
            string str3 = "";
            if (Global.Config.XMLConfig.TestConfig.IsShowAvgGray.ToBool)
            {
                str3 = $"({cell.Image.AvgGrayValue})";
            }
            string typeLabel = "";
            if (cell.IsNull)
            {
                typeLabel = "空白片";
            }
            else if (cell.IsException)
            {
                typeLabel = "异常片";
            }
            else
            {
                // Normal cells show TypeLabel and fall back to CLSResultValue when TypeLabel is
                // empty; cells flagged IsNull or IsException get fixed labels instead.
                typeLabel = string.IsNullOrEmpty(cell.TypeLabel) ? cell.CLSResultValue : cell.TypeLabel.ToString();
            }
            // Captured before the gray suffix is added, so the CLS colour lookup below matches the
            // bare label.
            string clsLabel = typeLabel;
            typeLabel = typeLabel + str3;
            string unit = (entity != null) ? entity.Unit : "Green";
            string id = cell.ID;
            string showColor = "Green";
            // A SEG defect matched on cell.TypeLabel takes priority over a CLS defect matched on
            // the display label.
            ConfigSEGDefectEntity entity2 = (from s in Global.Config.XMLConfig.CellConfig.DefectsUsed
                where s.TypeLabel == cell.TypeLabel
                select s).FirstOrDefault<ConfigSEGDefectEntity>();
            if (entity2 == null)
            {
                ConfigCLSDefectEntity entity3 = (from s in Global.Config.XMLConfig.CellConfig.CLSDefects
                    where s.TypeLabel == clsLabel
                    select s).FirstOrDefault<ConfigCLSDefectEntity>();
                // Can be null when no CLS defect matches the label.
                showColor = entity3?.ShowColor;
            }
            else
            {
                showColor = entity2.ShowColor;
            }
            // Zero width falls back to 1.0 so the division cannot fail. For example, a 400×200
            // image gives 0.5.
            this.ScaleHW = (cell.ResultImage.Width == 0) ? 1.0 : (((double) cell.ResultImage.Height) / ((double) cell.ResultImage.Width));
            BitmapImage image2 = null;
            if (cell.ResultImage.ImageObject != null)
            {
                try
                {
                    BitmapImage image1 = new BitmapImage();
                    image1.BeginInit();
                    OpenCvSharp.Mat mat1 = cell.ResultImage.ImageObject as OpenCvSharp.Mat;
                    // Encodes the Mat to an in-memory PNG for the bitmap to read.
                    image1.StreamSource = mat1.ToMemoryStream(".png", new OpenCvSharp.ImageEncodingParam[0]);
                    image1.DecodePixelHeight = 0x100;
                    // Height is fixed at 256 and width keeps the aspect ratio, e.g. ScaleHW 0.5
                    // gives 256 / 0.5 = 512 pixels.
                    image1.DecodePixelWidth = (int) (256.0 / this.ScaleHW);
                    image1.EndInit();
                    // Freezing makes the bitmap read-only, so it can be used from threads other
                    // than the one that created it.
                    image1.Freeze();
                    // This disposes the cell's own ImageObject, so that Mat cannot be used after
                    // conversion.
                    mat1?.Dispose();
                    image2 = image1;
                }
                catch
                {
                    // Any failure, including an ImageObject that is not a Mat, leaves the tile
                    // without a thumbnail instead of throwing.
                    image2 = null;
                }
            }
            return new ValueTuple<string, string, string, string, string, double, ImageSource>(str2, showColor, typeLabel, id, unit, cell.Size, image2);
        }

        public void ReloadImage(string quantity)
        {
            this.currQuantity = quantity;
            foreach (Block block in this.BlockList)
            {
                // Setting IsShow on every tile applies the filter at once; currQuantity keeps it
                // for tiles Rush creates later.
                block.IsShow = quantity;
            }
        }

        private void ResizeBlocks()
        {
            // The cast assumes every child of WpBox is a Block. All tiles take the same ScaleHW,
            // e.g. width 900 with 3 per row gives 290, and ScaleHW 0.5 gives a height of 145.
            foreach (Block block in this.WpBox.Children)
            {
                block.Width = (this.currWidth / ((double) this.SingleBlockNumber)) - 10.0;
                block.Height = this.ScaleHW * block.Width;
            }
        }

        public void Rush(CellEntity cell, bool isrefresh)
        {
            if (cell != null)
            {
                if (this.BlockList.Count < this.BlockNumber)
                {
                    // Indexes are 1-based and follow creation order, not the position of the value
                    // shown.
                    Block newElement = new Block {
                        Index = this.BlockList.Count + 1,
                        IsShow = this.currQuantity
                    };
                    newElement.Width = (this.currWidth / ((double) this.SingleBlockNumber)) - 10.0;
                    // Uses this cell's own ratio because ScaleHW is only updated later, when
                    // CellToTuple runs.
                    newElement.Height = (cell.ResultImage.Width == 0) ? newElement.Width : ((((double) cell.ResultImage.Height) / ((double) cell.ResultImage.Width)) * newElement.Width);
                    this.WpBox.Children.Add(newElement);
                    newElement.MouseUp += new MouseButtonEventHandler(this.Bl_MouseUp);
                    this.BlockList.Add(newElement);
                }
                // Copies from the back so no value is overwritten before it moves. With three
                // tiles, tile 2 takes tile 1's value, tile 1 takes tile 0's, then tile 0 gets the
                // new cell.
                for (int i = this.BlockList.Count - 1; i > 0; i--)
                {
                    this.BlockList[i].Value = this.BlockList[i - 1].Value;
                }
                this.BlockList[0].Value = this.CellToTuple(cell);
            }
        }

        public void SetSingleSize(int count)
        {
            this.SingleBlockNumber = count;
            this.ResizeBlocks();
        }

        public void SetSize(double width)
        {
            this.currWidth = width;
        }

        private void wpBody_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void wpBody_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.ResizeBlocks();
        }
    }
}
