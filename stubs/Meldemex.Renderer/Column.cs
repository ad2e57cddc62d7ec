// Stand-in for the renderer library's column header colours (not available): plain GDI+
// gradients and pens for the header states.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Meldemex.Renderer
{
    public static class Column
    {
        public static ColorBlend NormalBlend() { return Drawing.blend(Color.White, Color.FromArgb(241, 242, 244)); }
        public static ColorBlend HLitedBlend() { return Drawing.blend(Color.FromArgb(243, 248, 253), Color.FromArgb(227, 240, 252)); }
        public static ColorBlend HLitedDropDownBlend() { return Drawing.blend(Color.FromArgb(227, 240, 252), Color.FromArgb(201, 226, 250)); }
        public static ColorBlend PressedBlend() { return Drawing.blend(Color.FromArgb(201, 226, 250), Color.FromArgb(188, 220, 244)); }
        public static ColorBlend SelectedBlend() { return Drawing.blend(Color.FromArgb(236, 244, 252), Color.FromArgb(217, 234, 250)); }
        public static Pen NormalBorderPen() { return new Pen(Color.FromArgb(213, 213, 213)); }
        public static Pen ActiveBorderPen() { return new Pen(Color.FromArgb(150, 188, 226)); }
        public static Brush TextBrush() { return new SolidBrush(Color.FromArgb(30, 57, 91)); }

        public static void drawPressedShadow(Graphics g, Rectangle rect)
        {
            using (Pen pen = new Pen(Color.FromArgb(63, 0, 0, 0)))
            {
                g.DrawLine(pen, rect.X, rect.Y, rect.Right - 1, rect.Y);
                g.DrawLine(pen, rect.X, rect.Y, rect.X, rect.Bottom - 1);
            }
        }
    }
}
