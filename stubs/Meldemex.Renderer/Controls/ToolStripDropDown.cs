// Stand-in for the renderer library's drop-down (not available): the WinForms drop-down, with
// a sizing grip painted in the chosen corner.
using System.Drawing;
using System.Windows.Forms;

namespace Meldemex.Renderer.Controls
{
    public class ToolStripDropDown : System.Windows.Forms.ToolStripDropDown
    {
        public enum SizingGripMode
        {
            BottomRight
        }

        public ToolStripDropDown(System.Windows.Forms.Control owner)
        {
            Padding = new Padding(1, 1, 1, 6);
        }

        public SizingGripMode SizingGrip { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < 3; i++)
                e.Graphics.FillRectangle(Brushes.Gray, Width - 4 - i * 3, Height - 4, 2, 2);
        }
    }
}
