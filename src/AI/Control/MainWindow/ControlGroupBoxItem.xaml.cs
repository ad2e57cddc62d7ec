/*
 * Binds a single ConfigItemEntity to the item view each time its DataContext changes. The number
 * text colour follows the entity's Flag, and the image source is computed from Flag, Type and
 * Label together.
 */
using AI.Entitys;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;

namespace AI.Control.MainWindow
{
    /// <summary>
    /// ControlGroupBoxItem.xaml 的交互逻辑
    /// </summary>
    public partial class ControlGroupBoxItem : UserControl
    {
        public ControlGroupBoxItem()
        {
            InitializeComponent();

            DataContextChanged += Init;
        }
        private string FilePathBase = AppDomain.CurrentDomain.BaseDirectory + "\\";
        public void Init(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of any other non-null type makes this direct cast throw.
            ConfigItemEntity item = (ConfigItemEntity)this.DataContext;

            this.numbers.SetBinding(ControlGroupBoxItem.ForegroundProperty, new Binding()
            {
                Source = item,
                Path = new PropertyPath("Flag"),
                Converter = new Converter.BoolToBrushConverter()
            });
            
            // BoolToImageSourceConverter receives the three values in the order they are added:
            // Flag, Type, then Label.
            MultiBinding bind = new MultiBinding()
            {
                Converter = new BoolToImageSourceConverter(),
            };
            bind.Bindings.Add(new Binding()
            {
                Source = item,
                Path = new PropertyPath("Flag"),
            });
            bind.Bindings.Add(new Binding()
            {
                Source = item,
                Path = new PropertyPath("Type"),
            });
            bind.Bindings.Add(new Binding()
            {
                Source = item,
                Path = new PropertyPath("Label"),
            });
            this.imgUrl.SetBinding(Image.SourceProperty, bind);

        }
    }
}
