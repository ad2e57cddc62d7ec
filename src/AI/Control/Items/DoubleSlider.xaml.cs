/*
 * Range selector that holds a start and an end integer inside Minimum..Maximum and mirrors them
 * into a ConfigItemEntity. Values arrive from the entity (through the Datas setter or a
 * DataContext change, both mapping a Min or Max of -1 to 0 or 1000), from the two slider
 * ValueChanged handlers, or from Return in either text box. Each assignment through the StartValue
 * and EndValue setters also writes Datas.Min or Datas.Max, so Datas has to be non-null before any
 * value is set. ClipSlider recomputes the two split rectangles on Loaded and after every slider
 * move.
 */
namespace AI.Control.Items
{
    using AI.Entitys;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    public partial class DoubleSlider : UserControl
    {
        /// <summary>
        /// Defaults read once, when the dependency properties below are registered; changing these
        /// fields later does not alter the registered metadata.
        /// </summary>
        private static int _width = 500;
        private static int _height = 30;
        private static int _min = 0;
        private static int _max = 1000;
        private static int _freq = 50;
        /// <summary>
        /// Private rectangles written only by ClipSlider.
        /// </summary>
        private static readonly DependencyProperty StartRectProperty = DependencyProperty.Register("StartRect", typeof(Rect), typeof(DoubleSlider));
        private static readonly DependencyProperty EndRectProperty = DependencyProperty.Register("EndRect", typeof(Rect), typeof(DoubleSlider));
        public static readonly DependencyProperty SliderTickFrequencyProperty = DependencyProperty.Register("SliderTickFrequency", typeof(int), typeof(DoubleSlider), new PropertyMetadata(_freq));
        public static readonly DependencyProperty SilderHeightProperty = DependencyProperty.Register("SilderHeight", typeof(int), typeof(DoubleSlider), new PropertyMetadata(_height));
        public static readonly DependencyProperty SilderWidthProperty = DependencyProperty.Register("SilderWidth", typeof(int), typeof(DoubleSlider), new PropertyMetadata(_width));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int), typeof(DoubleSlider), new PropertyMetadata(_min));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(int), typeof(DoubleSlider), new PropertyMetadata(_max));
        /// <summary>
        /// Registered without metadata, so the default is 0, while EndValue defaults to _max.
        /// </summary>
        public static readonly DependencyProperty StartValueProperty = DependencyProperty.Register("StartValue", typeof(int), typeof(DoubleSlider));
        public static readonly DependencyProperty EndValueProperty = DependencyProperty.Register("EndValue", typeof(int), typeof(DoubleSlider), new PropertyMetadata(_max));

        /// <summary>
        /// Assigning replaces the backing entity and copies its Min and Max into StartValue and
        /// EndValue through RushItem; those setters write back into the same entity, so a -1 there
        /// becomes 0 or 1000 in the entity itself.
        /// </summary>
        public ConfigItemEntity Datas
        {
            get { return list; }
            set
            {
                list = value;
                RushItem(value);
            }
        }
        /// <summary>
        /// Starts as an empty entity so the value setters have a target before Datas is assigned.
        /// </summary>
        public ConfigItemEntity list = new ConfigItemEntity();
        public DoubleSlider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Same mapping as RushItem but read from the DataContext; the results are written into
        /// Datas, not into the DataContext entity unless both are the same object.
        /// </summary>
        private void SelectGroupItemSet_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ConfigItemEntity item =this.DataContext as ConfigItemEntity;

            // A label of "数量" caps the range at 50; other labels keep the current Maximum.
            if(item.Label=="数量")
            {
                this.Maximum = 50;
            }
            
            this.StartValue = item.Min== -1 ? 0 :  (int)item.Min;
            this.EndValue = item.Max== -1 ? 1000 :  (int)item.Max;

                
        }

        /// <summary>
        /// Example: Min -1 and Max 300 give StartValue 0 and EndValue 300.
        /// </summary>
        private void RushItem(ConfigItemEntity item)
        {
            if (item.Label=="数量")
            {
                this.Maximum = 50;
            }

            this.StartValue = item.Min == -1 ? 0 : (int)item.Min;
            this.EndValue = item.Max == -1 ? 1000 : (int)item.Max; ;


        }

        private Rect StartRect
        {
            get { return (Rect)GetValue(StartRectProperty); }
            set { SetValue(StartRectProperty, value); }
        }

        private Rect EndRect
        {
            get { return (Rect)GetValue(EndRectProperty); }
            set { SetValue(EndRectProperty, value); }
        }
        public int SliderTickFrequency
        {
            get { return (int)GetValue(SliderTickFrequencyProperty); }
            set { SetValue(SliderTickFrequencyProperty, value); }
        }
        public int SilderHeight
        {
            get { return (int)GetValue(SilderHeightProperty); }
            set { SetValue(SilderHeightProperty, value); }
        }
        public int SilderWidth
        {
            get { return (int)GetValue(SilderWidthProperty); }
            set { SetValue(SilderWidthProperty, value); }
        }
        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }
        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
        /// <summary>
        /// Only assignments through this CLR setter update Datas; bindings or SetValue calls that
        /// change the dependency property directly bypass it.
        /// </summary>
        public int StartValue
        {
            get { return (int)GetValue(StartValueProperty); }
            set { SetValue(StartValueProperty, value); Datas.Min = value; }
        }
        public int EndValue
        {
            get { return (int)GetValue(EndValueProperty); }
            set { SetValue(EndValueProperty, value); Datas.Max = value; }
        }
        /// <summary>
        /// Splits the width at the pixel position of the midpoint between the two values, in
        /// integer arithmetic. Example: Minimum 0, Maximum 1000, width 500, start 200, end 600 give
        /// slip 400 and pos_end 500*(200+200)/1000 = 200, so StartRect spans 0..200 and EndRect
        /// starts at x 200.
        /// </summary>
        private void ClipSlider()
        {
            int slip = this.EndValue - this.StartValue;
            int w = this.Maximum - this.Minimum;
            var pos_end = this.SilderWidth * (this.StartValue - this.Minimum + slip / 2) / w;
            this.StartRect = new Rect(0, 0, pos_end, this.SilderHeight);
            this.EndRect = new Rect(pos_end, 0, this.SilderWidth, this.SilderHeight);
        }
        private void UC_Arrange_Loaded(object sender, RoutedEventArgs e)
        {
            this.ClipSlider();
        }

        /// <summary>
        /// If the start value passes EndValue, StartValue is pulled back to EndValue; either way
        /// Datas.Min receives the clamped value. Example: with end 600, a new value of 700 leaves
        /// start and Datas.Min at 600, while 300 only sets Datas.Min to 300.
        /// </summary>
        private void SL_Bat1_ValueChanged(object sender,RoutedPropertyChangedEventArgs<double> e)
        {
            double value =e.NewValue;
            if (value>this.EndValue)
                this.StartValue = this.EndValue;

            Datas.Min =(int) System.Math.Min(value, this.EndValue);
            this.ClipSlider();
        }

        /// <summary>
        /// Mirror of the start handler: a value below StartValue sets EndValue to StartValue, and
        /// Datas.Max gets the larger of the two.
        /// </summary>
        private void SL_Bat2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double value = e.NewValue;
            if (value < this.StartValue)
            {
                this.EndValue = StartValue;
            }

            Datas.Max =(int) System.Math.Max(value, this.StartValue);
            this.ClipSlider();
        }
        /// <summary>
        /// Applies the typed value only on Return; empty, non-numeric or out-of-range text makes
        /// Convert.ToInt32 throw, which is swallowed and leaves StartValue unchanged. No clamping
        /// against the range or EndValue happens here.
        /// </summary>
        private void TextBox_KeyUp1(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                    this.StartValue = System.Convert.ToInt32(((TextBox)sender).Text);
            }
            catch { }
        }
        /// <summary>
        /// Same as TextBox_KeyUp1, but for EndValue.
        /// </summary>
        private void TextBox_KeyUp2(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                    this.EndValue = System.Convert.ToInt32(((TextBox)sender).Text);
            }
            catch { }
        }
    }
}
