// Stand-in for the renderer library's tooltip painter (not available): measures and draws a
// title, a text and an image with plain GDI+.
using System.Drawing;
using System.Windows.Forms;

namespace Meldemex.Renderer
{
    public static class ToolTip
    {
        public static readonly Font TextFont = SystemFonts.DefaultFont;

        public static bool containsToolTip(string title, string text, Image image)
        {
            return !string.IsNullOrEmpty(title) || !string.IsNullOrEmpty(text) || image != null;
        }

        public static Size measureSize(string title, string text, Image image)
        {
            Size title_ = string.IsNullOrEmpty(title) ? Size.Empty : TextRenderer.MeasureText(title, new Font(TextFont, FontStyle.Bold));
            Size text_ = string.IsNullOrEmpty(text) ? Size.Empty : TextRenderer.MeasureText(text, TextFont);
            Size image_ = image == null ? Size.Empty : Drawing.scaleImage(image, 48);
            int width = System.Math.Max(title_.Width, image_.Width + (image_.Width > 0 ? 4 : 0) + text_.Width);
            int height = title_.Height + System.Math.Max(text_.Height, image_.Height);
            return new Size(width + 8, height + 8);
        }

        public static void drawToolTip(Graphics g, Rectangle rect, string title, string text, Image image)
        {
            g.FillRectangle(Brushes.LightYellow, rect);
            g.DrawRectangle(Pens.DimGray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            int x = rect.X + 4, y = rect.Y + 4;
            if (!string.IsNullOrEmpty(title))
            {
                using (Font bold = new Font(TextFont, FontStyle.Bold))
                {
                    TextRenderer.DrawText(g, title, bold, new Point(x, y), Color.Black);
                    y += TextRenderer.MeasureText(title, bold).Height;
                }
            }
            if (image != null)
            {
                Size size = Drawing.scaleImage(image, 48);
                g.DrawImage(image, new Rectangle(new Point(x, y), size));
                x += size.Width + 4;
            }
            if (!string.IsNullOrEmpty(text)) TextRenderer.DrawText(g, text, TextFont, new Point(x, y), Color.Black);
        }
    }
}
