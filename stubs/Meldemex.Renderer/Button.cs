// Stand-in for the renderer library's button painter (not available): a plain GDI+ rounded
// button face whose colour follows its state.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Meldemex.Renderer
{
    public static class Button
    {
        public static Pen NormalBorderPen()
        {
            return new Pen(Color.FromArgb(112, 112, 112));
        }

        public static void draw(Graphics g, Rectangle rect, Drawing.ColorTheme theme, uint rounded, bool enabled,
            bool pressed, bool selected, bool hover, bool focused = false)
        {
            Color face = Color.FromArgb(236, 236, 236);
            if (enabled)
            {
                if (pressed) face = Color.FromArgb(196, 222, 245);
                else if (selected) face = Color.FromArgb(204, 228, 247);
                else if (hover) face = Color.FromArgb(229, 241, 251);
            }
            using (GraphicsPath path = Drawing.roundedRectangle(rect, rounded, rounded, rounded, rounded))
            using (SolidBrush brush = new SolidBrush(face))
            using (Pen pen = (hover || selected || pressed) && enabled ? new Pen(Color.FromArgb(60, 127, 177)) : NormalBorderPen())
            {
                g.FillPath(brush, path);
                g.DrawPath(pen, path);
            }
        }
    }
}
