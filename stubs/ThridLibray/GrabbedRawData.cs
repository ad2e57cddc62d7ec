// Plain stand-in for the Dahua camera SDK; see Enumerator.cs. A Mono8 frame becomes an 8 bit
// indexed grey bitmap, any other format a 24 bit one.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ThridLibray
{
    public enum GvspPixelFormatType
    {
        Mono8,
        BayerGB8,
        BayerBG8,
        BayerRG8,
        RGB8,
    }

    public interface IGrabbedRawData
    {
        int Width { get; }

        int Height { get; }

        GvspPixelFormatType PixelFmt { get; }

        IGrabbedRawData Clone();

        Bitmap ToBitmap(bool color);
    }

    internal sealed class GrabbedRawData : IGrabbedRawData
    {
        private readonly byte[] data;

        public GrabbedRawData(byte[] data, int width, int height, GvspPixelFormatType pixelFmt)
        {
            this.data = data;
            Width = width;
            Height = height;
            PixelFmt = pixelFmt;
        }

        public int Width { get; }

        public int Height { get; }

        public GvspPixelFormatType PixelFmt { get; }

        public IGrabbedRawData Clone()
        {
            return new GrabbedRawData((byte[])data.Clone(), Width, Height, PixelFmt);
        }

        /// <summary>
        /// The color argument is not read. Bayer frames are copied as grey into all three channels,
        /// whereas the SDK demosaics Bayer data into colour.
        /// </summary>
        public Bitmap ToBitmap(bool color)
        {
            bool mono = PixelFmt == GvspPixelFormatType.Mono8;
            var bitmap = new Bitmap(Width, Height, mono ? PixelFormat.Format8bppIndexed : PixelFormat.Format24bppRgb);
            if (mono)
            {
                ColorPalette palette = bitmap.Palette;
                for (int i = 0; i < 256; i++) palette.Entries[i] = Color.FromArgb(i, i, i);
                bitmap.Palette = palette;
            }
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
            int pixelBytes = mono ? 1 : 3, sourceBytes = PixelFmt == GvspPixelFormatType.RGB8 ? 3 : 1;
            var row = new byte[Width * pixelBytes];
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < row.Length; x++)
                {
                    row[x] = data[(y * Width + x / pixelBytes) * sourceBytes + (sourceBytes == 3 ? 2 - x % 3 : 0)];
                }
                Marshal.Copy(row, 0, bits.Scan0 + y * bits.Stride, row.Length);
            }
            bitmap.UnlockBits(bits);
            return bitmap;
        }
    }
}
