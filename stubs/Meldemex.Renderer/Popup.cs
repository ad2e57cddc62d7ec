// Stand-in for the renderer library's popup colours (not available): plain GDI+ brushes and
// pens for popup backgrounds and separators.
using System.Drawing;

namespace Meldemex.Renderer
{
    public static class Popup
    {
        public static SolidBrush BackgroundBrush() { return new SolidBrush(Color.FromArgb(250, 250, 250)); }
        public static Brush PlacementBrush() { return new SolidBrush(Color.FromArgb(233, 238, 238)); }
        public static Brush SeparatorBrush() { return new SolidBrush(Color.FromArgb(221, 231, 238)); }
        public static Pen SeparatorPen() { return new Pen(Color.FromArgb(197, 197, 197)); }
    }
}
