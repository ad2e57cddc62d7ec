/*
 * User control that shows an image: setting Value stores it and puts it into borderImage. Value is
 * a plain property, so it cannot be a binding target.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AI.DeepLearning.UC
{
    /// <summary>
    /// Block.xaml 的交互逻辑
    /// </summary>
    public partial class Block
    {

        private ImageSource value;

        public ImageSource Value
        {
            get { return value; }
            set
            {
                this.value = value;
                borderImage.Source = value;
            }
        }

        public Block()
        {
            InitializeComponent();

        }

    }
}
