/*
 * Renders the ConfigItemEntity grouping set as DataContext as bracketed range expressions, one
 * bracket per Group, separated by "||". The rebuild runs whenever DataContext changes, and the new
 * value must be an IGrouping<string, ConfigItemEntity> or the cast throws. Sides is only copied
 * into the title label during that rebuild, so it must be set before DataContext to appear.
 */
namespace AI.Control.ScreenSet
{
    using AI.Entitys;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class SeeBorderPanel : UserControl
    {
        private string sides;

        public SeeBorderPanel()
        {
            this.InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.init);
        }

        public string Sides
        {
            get =>
                this.sides;
            set =>
                this.sides = value;
        }

        public void init(object sender, DependencyPropertyChangedEventArgs e)
        {
            IGrouping<string, ConfigItemEntity> dataContext = (IGrouping<string, ConfigItemEntity>) this.DataContext;
            this.seePanel.Children.Clear();
            // Sub-groups by Group inside the outer grouping. The title labels are overwritten on
            // each pass, so the BigGroup of the last sub-group is the one shown.
            foreach (IGrouping<string, ConfigItemEntity> current in dataContext.GroupBy<ConfigItemEntity, string>(r => r.Group).ToList())
            {
                this.txtBigGroupTitle.Content = this.sides;
                this.txtBigGroup.Content = current.First<ConfigItemEntity>().BigGroup;
                Label element = new Label {
                    Content = "[",
                    Foreground = Brushes.Gray
                };
                this.seePanel.Children.Add(element);
                Label label2 = new Label {
                    Foreground = Brushes.YellowGreen
                };
                StringBuilder builder = new StringBuilder();
                using (IEnumerator<ConfigItemEntity> enumerator2 = current.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        ConfigItemEntity current2 = enumerator2.Current;
                        // Builds one range per item: Min 0.5, Max 2 and Label "L" give "0.5<L<2";
                        // only a Max gives "L<2"; only a Min gives "0.5<L".
                        if (current2.HasMin)
                        {
                            string str = $"{current2.Min}<";
                            builder.Append(str);
                            builder.Append(current2.Label);
                        }
                        if (current2.HasMax)
                        {
                            // Appends the label only when the Min step did not already end the
                            // text with it, so a two-sided range names the label once.
                            if (!builder.ToString().EndsWith(current2.Label))
                            {
                                builder.Append(current2.Label);
                            }
                            string str2 = $"<{current2.Max}";
                            builder.Append(str2);
                        }
                        if (!current2.HasMax && !current2.HasMin)
                        {
                            builder.Append($"-∞<{current2.Label}<+∞");
                        }
                        builder.Append(" & ");
                    }
                }
                if (builder.Length > 0)
                {
                    // Removes the "& " of the final " & " separator, which leaves its leading
                    // space at the end.
                    builder.Remove(builder.Length - 2, 2);
                }
                label2.Content = builder.ToString();
                builder.Clear();
                this.seePanel.Children.Add(label2);
                Label label3 = new Label {
                    Content = "]",
                    Foreground = Brushes.Gray
                };
                this.seePanel.Children.Add(label3);
                Label label4 = new Label {
                    Content = "||",
                    Foreground = Brushes.Gray
                };
                this.seePanel.Children.Add(label4);
            }
            // Removes the trailing "||". If there were no groups, this removes the last label from
            // the XAML, or throws when seePanel is empty. Children are cleared first, so a second
            // DataContext change replaces the earlier set.
            this.seePanel.Children.RemoveAt(this.seePanel.Children.Count - 1);
        }
    }
}
