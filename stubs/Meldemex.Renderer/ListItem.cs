// Stand-in for the renderer library's list item colours (not available): plain GDI+ gradients
// and pens for hovered, pressed and selected items.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Meldemex.Renderer
{
    public static class ListItem
    {
        public static ColorBlend HLitedBlend() { return Drawing.blend(Color.FromArgb(250, 251, 253), Color.FromArgb(235, 243, 253)); }
        public static ColorBlend PressedBlend() { return Drawing.blend(Color.FromArgb(217, 234, 250), Color.FromArgb(193, 219, 252)); }
        public static ColorBlend SelectedBlend() { return Drawing.blend(Color.FromArgb(220, 235, 252), Color.FromArgb(193, 219, 252)); }
        public static ColorBlend SelectedHLiteBlend() { return Drawing.blend(Color.FromArgb(210, 229, 250), Color.FromArgb(183, 211, 245)); }
        public static ColorBlend SelectedBlurBlend() { return Drawing.blend(Color.FromArgb(248, 248, 248), Color.FromArgb(229, 229, 229)); }
        public static Pen HLitedBorderPen() { return new Pen(Color.FromArgb(184, 214, 251)); }
        public static Pen PressedBorderPen() { return new Pen(Color.FromArgb(102, 167, 232)); }
        public static Pen SelectedBorderPen() { return new Pen(Color.FromArgb(125, 162, 206)); }
        public static Pen SelectedHLiteBorderPen() { return new Pen(Color.FromArgb(102, 167, 232)); }
        public static Pen SelectedBlurBorderPen() { return new Pen(Color.FromArgb(217, 217, 217)); }
    }
}
