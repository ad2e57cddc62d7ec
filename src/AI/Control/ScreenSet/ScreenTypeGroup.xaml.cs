using System.Windows.Controls;

namespace AI.Control.ScreenSet
{
    /// <summary>
    /// A titled group of rows, one group of defects.
    /// </summary>
    public partial class ScreenTypeGroup : UserControl
    {
        public ScreenTypeGroup()
        {
            InitializeComponent();
        }

        public string Header
        {
            get { return tbHeader.Text; }
            set { tbHeader.Text = value; }
        }

        /// <summary>
        /// The rows of the group.
        /// </summary>
        public UIElementCollection Children
        {
            get { return spBody.Children; }
        }
    }
}
