// Stand-in for the renderer library's check box painter (not available): a plain GDI+ box with
// a tick for Checked and a filled square for Indeterminate.
using System.Drawing;
using System.Windows.Forms;

namespace Meldemex.Renderer
{
    public static class CheckBox
    {
        public static void drawCheckBox(Graphics g, Rectangle rect, CheckState state, int size, bool enabled, bool hover)
        {
            Rectangle box = new Rectangle(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size - 1, size - 1);
            g.FillRectangle(hover && enabled ? Brushes.AliceBlue : Brushes.White, box);
            g.DrawRectangle(enabled ? (hover ? Pens.SteelBlue : Pens.DimGray) : Pens.Gray, box);
            drawCheck(g, rect, state, size, enabled);
        }

        public static void drawCheck(Graphics g, Rectangle rect, CheckState state, int size = 14, bool enabled = true)
        {
            Rectangle box = new Rectangle(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
            Color color = enabled ? Color.FromArgb(21, 66, 139) : Color.Gray;
            if (state == CheckState.Checked)
            {
                using (Pen pen = new Pen(color, 2))
                {
                    g.DrawLines(pen, new Point[] {
                        new Point(box.X + 3, box.Y + size / 2),
                        new Point(box.X + size / 2 - 1, box.Bottom - 4),
                        new Point(box.Right - 3, box.Y + 3) });
                }
            }
            else if (state == CheckState.Indeterminate)
            {
                using (SolidBrush brush = new SolidBrush(color)) g.FillRectangle(brush, box.X + 4, box.Y + 4, size - 8, size - 8);
            }
        }
    }
}
