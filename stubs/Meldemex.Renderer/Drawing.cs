// Stand-in for the renderer library that the ListView imports as Meldemex.Renderer (not
// available): plain GDI+ helpers for shapes, images, colour blends and text brushes.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;

namespace Meldemex.Renderer
{
    public static class Drawing
    {
        public enum ColorTheme
        {
            Blue
        }

        public enum TriangleDirection
        {
            Up,
            Down
        }

        public static readonly CultureInfo en_us_ci = new CultureInfo("en-US");

        public static ColorBlend BarGlow
        {
            get { return blend(Color.FromArgb(127, Color.White), Color.FromArgb(0, Color.White), Color.FromArgb(63, Color.Black)); }
        }

        internal static ColorBlend blend(params Color[] colors)
        {
            ColorBlend result = new ColorBlend(colors.Length);
            for (int i = 0; i < colors.Length; i++)
            {
                result.Colors[i] = colors[i];
                result.Positions[i] = (float)i / (colors.Length - 1);
            }
            return result;
        }

        public static ColorBlend dragBackgroundBlend()
        {
            return blend(Color.White, Color.FromArgb(220, 230, 245));
        }

        public static Brush NormalTextBrush()
        {
            return new SolidBrush(Color.Black);
        }

        public static Brush DisabledTextBrush()
        {
            return new SolidBrush(Color.Gray);
        }

        /// <summary>
        /// A rectangle with its four corners rounded by the given radii (top left, top right,
        /// bottom right, bottom left); a radius of 0 leaves that corner square.
        /// </summary>
        public static GraphicsPath roundedRectangle(Rectangle rect, uint topLeft, uint topRight, uint bottomRight, uint bottomLeft)
        {
            GraphicsPath path = new GraphicsPath();
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                path.AddRectangle(rect);
                return path;
            }
            if (topLeft > 0) path.AddArc(rect.X, rect.Y, topLeft * 2, topLeft * 2, 180, 90);
            else path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            if (topRight > 0) path.AddArc(rect.Right - topRight * 2, rect.Y, topRight * 2, topRight * 2, 270, 90);
            else path.AddLine(rect.Right, rect.Y, rect.Right, rect.Y);
            if (bottomRight > 0) path.AddArc(rect.Right - bottomRight * 2, rect.Bottom - bottomRight * 2, bottomRight * 2, bottomRight * 2, 0, 90);
            else path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
            if (bottomLeft > 0) path.AddArc(rect.X, rect.Bottom - bottomLeft * 2, bottomLeft * 2, bottomLeft * 2, 90, 90);
            else path.AddLine(rect.X, rect.Bottom, rect.X, rect.Bottom);
            path.CloseFigure();
            return path;
        }

        /// <summary>The size of an image scaled to fit a square of the given size.</summary>
        public static Size scaleImage(Image image, int size)
        {
            if (image == null) return new Size(size, size);
            if (image.Width <= size && image.Height <= size) return image.Size;
            if (image.Width >= image.Height) return new Size(size, Math.Max(1, image.Height * size / image.Width));
            return new Size(Math.Max(1, image.Width * size / image.Height), size);
        }

        /// <summary>The rectangle, centred in rect, where an image fits within size by size.</summary>
        public static Rectangle getImageRectangle(Image image, Rectangle rect, int size)
        {
            return getImageRectangle(image, rect, size, size);
        }

        public static Rectangle getImageRectangle(Image image, Rectangle rect, int maxWidth, int maxHeight)
        {
            Size sz = new Size(maxWidth, maxHeight);
            if (image != null)
            {
                double scale = Math.Min(1d, Math.Min((double)maxWidth / image.Width, (double)maxHeight / image.Height));
                sz = new Size((int)(image.Width * scale), (int)(image.Height * scale));
            }
            return new Rectangle(rect.X + (rect.Width - sz.Width) / 2, rect.Y + (rect.Height - sz.Height) / 2, sz.Width, sz.Height);
        }

        public static void grayScaledImage(Image image, Rectangle rect, Graphics g)
        {
            if (image == null) return;
            ColorMatrix matrix = new ColorMatrix(new float[][]
            {
                new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
                new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
                new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 }
            });
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>A triangle 7 px wide and 4 px high whose top left is at x, y.</summary>
        public static void drawTriangle(Graphics g, int x, int y, Color color, Color shadow, TriangleDirection direction)
        {
            Point[] points;
            if (direction == TriangleDirection.Down)
                points = new Point[] { new Point(x, y + 1), new Point(x + 6, y + 1), new Point(x + 3, y + 5) };
            else
                points = new Point[] { new Point(x, y + 5), new Point(x + 6, y + 5), new Point(x + 3, y + 1) };
            using (SolidBrush brush = new SolidBrush(shadow))
            {
                g.TranslateTransform(0, 1);
                g.FillPolygon(brush, points);
                g.ResetTransform();
            }
            using (SolidBrush brush = new SolidBrush(color)) g.FillPolygon(brush, points);
        }

        /// <summary>A triangle centred in rect.</summary>
        public static void drawTriangle(Graphics g, Rectangle rect, Color color, Color shadow, TriangleDirection direction)
        {
            drawTriangle(g, rect.X + (rect.Width - 7) / 2, rect.Y + (rect.Height - 6) / 2, color, shadow, direction);
        }
    }
}
