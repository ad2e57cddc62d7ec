/*
 * Shows a single ConfigItemEntity grouping taken from DataContext as one line. The group name goes
 * to txtGroupName, and the items' ranges, joined by "&", go to txtGroupContent. It is rebuilt on
 * each DataContext change, and the value must be an IGrouping<string, ConfigItemEntity> for the
 * cast to succeed.
 */
namespace AI.Control.ScreenSet
{
    using AI.Entitys;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;

    public partial class SeeBorderPanelChild : UserControl
    {
        public SeeBorderPanelChild()
        {
            this.InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.Init);
        }

        public void Init(object sender, DependencyPropertyChangedEventArgs e)
        {
            IGrouping<string, ConfigItemEntity> dataContext = (IGrouping<string, ConfigItemEntity>) this.DataContext;
            StringBuilder builder = new StringBuilder();
            foreach (ConfigItemEntity current in dataContext)
            {
                // Set on every item, so the last item's Group is shown; an empty grouping leaves
                // the name unchanged and the content empty.
                this.txtGroupName.Content = current.Group;
                if (current.HasMin)
                {
                    string str = $"{current.Min}<";
                    builder.Append(str);
                    builder.Append(current.Label);
                }
                if (current.HasMax)
                {
                    // HasMin tells whether the label was already written, e.g. Min 1 and Max 5
                    // give "1<L<5" rather than repeating L.
                    if (!current.HasMin)
                    {
                        builder.Append(current.Label);
                    }
                    string str2 = $"<{current.Max}";
                    builder.Append(str2);
                }
                // An item with neither bound is shown as the unbounded range.
                if (!current.HasMin && !current.HasMax)
                {
                    builder.Append($"-∞<{current.Label}<+∞");
                }
                builder.Append("&");
            }
            if (builder.Length > 0)
            {
                // Drops the trailing "&" left by the last item.
                builder.Remove(builder.Length - 1, 1);
            }
            this.txtGroupContent.Content = builder.ToString();
        }
    }
}
