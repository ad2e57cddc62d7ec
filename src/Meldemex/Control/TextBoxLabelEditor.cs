using System.Windows.Forms;

namespace Meldemex.Control
{
    /// <summary>
    /// The text box a ListView shows over an item to edit its text. Enter, Ctrl+Enter and Escape
    /// reach its KeyDown handlers, which commit or cancel the edit.
    /// </summary>
    public class TextBoxLabelEditor : TextBox
    {
        public TextBoxLabelEditor()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Enter || keyData == (Keys.Control | Keys.Enter) || keyData == Keys.Escape) return true;
            return base.IsInputKey(keyData);
        }
    }
}
