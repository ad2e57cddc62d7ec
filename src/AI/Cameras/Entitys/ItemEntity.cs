/*
 * Observable setting whose string Value can be read as bool, int, double, enum or mapped string.
 * An optional Maps array translates shown names into stored values before conversion, and the XML
 * attributes decide how each member is serialized. Property setters go through SetProperty, which
 * raises PropertyChanging and then PropertyChanged only when the value actually differs.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
namespace AI.Cameras.Entitys
{
    public class ItemEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// 设置此属性保存是不保存，设置为true则不保存
        /// </summary>
        public bool IsNotSave { get; set; }

        /// <summary>
        /// 是否应用
        /// </summary>
        private bool use;
        [XmlAttribute]
        public bool Use
        {
            get { return use; }
            set
            {
                SetProperty(ref use, value);
            }
        }


        /// <summary>
        /// 分组
        /// </summary>
        private string group;
        [XmlAttribute]
        public string Group
        {
            get { return group; }
            set
            {
                SetProperty(ref group, value);
            }
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        private string label;
        [XmlAttribute]
        public string Label
        {
            get { return label; }
            set
            {

                SetProperty(ref label, value);
            }
        }
        /// <summary>
        /// 值
        /// </summary>
        private string value;
        [XmlAttribute]
        public string Value
        {
            get { return value; }
            set
            {
                if (SetProperty(ref this.value, value))
                {
                    this.OnPropertyChanged("ToBool");
                }
            }
        }
        /// <summary>
        /// 提示语
        /// </summary>
        private string tip;
        [XmlAttribute]
        public string Tip
        {
            get { return tip; }
            set
            {
                SetProperty(ref tip, value);
            }
        }
        /// <summary>
        /// 单位
        /// </summary>
        private string unit;
        [XmlAttribute]
        public string Unit
        {
            get { return unit; }
            set
            {
                SetProperty(ref unit, value);
            }
        }
        [XmlArray]
        public string[] ValueList { get; set; }

        /// <summary>
        /// Returns the raw Value, without going through Maps.
        /// </summary>
        public override string ToString()
        {
            return value?.ToString();
        }


        public static bool operator true(ItemEntity item) { return item.ToBool; }
        public static bool operator false(ItemEntity item) { return item.ToBool; }
        public static implicit operator double(ItemEntity item) { return item.ToDouble; }
        public static implicit operator int(ItemEntity item) { return item.ToInt; }
        public static implicit operator string(ItemEntity item) { return item.ToValue; }

        /// <summary>
        /// When Maps is set, Value is first translated through keyValues. If the translation or
        /// Convert.ToBoolean fails, the result falls back to ToInt being nonzero. For example,
        /// Value "1" makes ToBoolean throw FormatException, then ToInt gives 1, so the result is
        /// true.
        /// </summary>
        [XmlIgnore]
        public bool ToBool
        {
            get
            {
                try
                {
                    var keys = this.value;
                    if (this.maps != null)
                    {
                        keys = keyValues[this.value];
                    }
                    return Convert.ToBoolean(keys);
                }
                catch (Exception)
                {
                    return Convert.ToBoolean(this.ToInt);
                }
            }
        }

        /// <summary>
        /// Any failure returns 0, including an unmapped key or text such as "12.5", which
        /// Convert.ToInt32 rejects.
        /// </summary>
        [XmlIgnore]
        public int ToInt
        {
            get
            {
                try
                {
                    var keys = this.value;
                    if (this.maps != null)
                    {
                        keys = keyValues[this.value];
                    }
                    return Convert.ToInt32(keys);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        [XmlIgnore]
        public double ToDouble
        {
            get
            {
                try
                {
                    var keys = this.value;
                    if (this.maps != null)
                    {
                        keys = keyValues[this.value];
                    }
                    return Convert.ToDouble(keys);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns the mapped stored value, or the raw Value when there is no mapping or the lookup
        /// fails.
        /// </summary>
        [XmlIgnore]
        public string ToValue
        {
            get
            {
                var keys = this.value;
                try
                {
                    if (this.maps != null)
                    {
                        keys = keyValues[this.value];
                    }
                }
                catch (Exception)
                {
                }
                return keys;
            }
        }
        /// <summary>
        /// 可以用于全局传送值是事件标志
        /// </summary>
        private bool flag;
        [XmlAttribute]
        public bool Flag
        {
            get { return flag; }
            set { SetProperty(ref flag, value); }
        }

        /// <summary>
        /// 当前实体的映射关系，“显示名称=XML保存的值”
        /// </summary>
        private string[] maps;
        /// <summary>
        /// 当前实体的映射关系，“显示名称=XML保存的值”
        /// </summary>
        public string[] Maps
        {
            get { return maps; }
            // Each entry is split at '=': the part before goes to ValueList as a display choice,
            // and the pair goes into keyValues. An entry without '=' appears only in the list.
            // keyValues is never cleared, so a repeated shown name, whether within one array or
            // across assignments, makes Dictionary.Add throw ArgumentException. A null or empty
            // array leaves ValueList unchanged, and no change notification is raised.
            set
            {
                maps = value;
                if (this.maps != null && maps.Length != 0)
                {
                    ValueList = new string[maps.Length];
                    for (int i = 0; i < maps.Length; i++)
                    {
                        var item = maps[i].Split('=');
                        this.ValueList[i] = item[0];
                        if (item.Length >= 2)
                        {
                            this.keyValues.Add(item[0], item[1]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// value id 关系
        /// </summary>
        private Dictionary<string, string> keyValues = new Dictionary<string, string>();

        /// <summary>
        /// Parses the raw Value, not the mapped one, by enum name or number and case-sensitively;
        /// any failure, including a null Value, returns default(T).
        /// </summary>
        public T ToEnum<T>()
        {
            try
            {
                return (T)Enum.Parse(typeof(T), this.value);
            }
            catch (Exception)
            {
                return default(T);
            }
        }


        /// <summary>
        /// 创建ItemEntity实例化对象
        /// </summary>
        public ItemEntity() { }

        // 声明属性改变的事件
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanging;
            if (handler != null) handler(this, new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Compares with Object.Equals: equal values return false and raise no events. Otherwise
        /// the order is changing, then store, then changed, and the method returns true.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (System.Object.Equals(storage, value))
            {
                return false;
            }
            this.OnPropertyChanging(propertyName);
            storage = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }



        /// <summary>
        /// Raises PropertyChanged for the caller's name, or a given name, without changing any
        /// value, so bindings can be told to refresh.
        /// </summary>
        public void PopEvent([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
