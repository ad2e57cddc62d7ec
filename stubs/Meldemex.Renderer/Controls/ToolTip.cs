// Stand-in for the renderer library's tooltip control (not available): a borderless window
// shown under a rectangle of a control, sized by the Popup event and painted by the Draw event.
using System;
using System.Drawing;
using System.Windows.Forms;
using DrawEventArgs = Meldemex.Control.DrawEventArgs;
using PopupEventArgs = Meldemex.Control.PopupEventArgs;

namespace Meldemex.Renderer.Controls
{
    public class ToolTip
    {
        private readonly System.Windows.Forms.Control _owner;
        private Window _window;

        public ToolTip(System.Windows.Forms.Control owner)
        {
            _owner = owner;
        }

        public int AnimationSpeed { get; set; }

        public event EventHandler<DrawEventArgs> Draw;
        public event EventHandler<PopupEventArgs> Popup;

        public void show(System.Windows.Forms.Control control, Rectangle rect)
        {
            PopupEventArgs e = new PopupEventArgs();
            if (Popup != null) Popup(this, e);
            if (e.Size.Width <= 0 || e.Size.Height <= 0) return;
            if (_window == null || _window.IsDisposed) _window = new Window(this);
            _window.Bounds = new Rectangle(control.PointToScreen(new Point(rect.X, rect.Bottom + 2)), Size.Ceiling(e.Size));
            _window.Show();
            _window.Invalidate();
        }

        public void hide()
        {
            if (_window != null && !_window.IsDisposed) _window.Hide();
        }

        private class Window : Form
        {
            private readonly ToolTip _tip;

            public Window(ToolTip tip)
            {
                _tip = tip;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                TopMost = true;
            }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                if (_tip.Draw != null) _tip.Draw(_tip, new DrawEventArgs(e.Graphics, ClientRectangle));
            }
        }
    }
}
