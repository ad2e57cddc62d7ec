/*
 * Rebuilds the parameter editor for one camera entity each time the DataContext changes. Every
 * ItemEntity property becomes a text row or a drop-down row, and the rows are gathered into one
 * Group box per Group name. The old Group boxes are removed first, so a rebind replaces the groups
 * and does not append to them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows;
using AI.Cameras.Entitys;

namespace AI.Cameras.UC
{
    /// <summary>
    /// CameraSetting.xaml 的交互逻辑
    /// </summary>
    public partial class CameraSetting : UserControl
    {
        bool left = true;
        /// <summary>
        /// 相机界面
        /// </summary>
        public CameraSetting()
        {
            InitializeComponent();
            DataContextChanged += CameraSetting_DataContextChanged;
        }

        private void CameraSetting_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            foreach (Group old in this.spLeft.Children.OfType<Group>().ToList())
                this.spLeft.Children.Remove(old);
            // Only ICameraParamEntity contexts build rows; any other DataContext leaves the panel
            // without groups.
            if (DataContext is ICameraParamEntity)
            {
                var props = DataContext.GetType().GetProperties();
                var groupDic = new Dictionary<string, Group>();
                foreach (var p in props)
                {
                    var pp = p.GetValue(DataContext) as ItemEntity;
                    if (pp is null) { continue; }//如果属性不是ItemEntity 类型，过
                    if (pp.IsNotSave) { continue; }//有不能被保存或者加载的属性

                    var group = pp.Group;//分组名称
                    if (!groupDic.ContainsKey(group))
                        groupDic.Add(group, new Group() { Header = group, Tag = group });
                    UserControl u = null;
                    // Any non-null ValueList, even an empty one, gives a drop-down; SerialNumber
                    // becomes one only when CreateCamera has filled its list.
                    if (pp.ValueList == null)
                    {
                        u = new TextItem();
                        u.DataContext = pp;
                        
                    }
                    else
                    {
                        u = new ComboxItem();
                        u.DataContext = pp;
                    }
                    groupDic[group].Add(u);
                }
                // Groups are placed in descending string order of their names, not in property
                // order.
                foreach (Group group in groupDic.Values.OrderByDescending(o => o.Tag.ToString()))
                {
                    this.spLeft.Children.Add(group);
                }
            }
        }
    }
}
