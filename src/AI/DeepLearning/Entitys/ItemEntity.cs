using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace AI.DeepLearning.Entitys
{
    public class ItemEntity : INotifyPropertyChanged
    {
        private string group;

        private string label;

        private string value;

        private string tip;

        private string unit;

        bool flag;

        bool use;

        public bool IsNotSave { get; set; }

        private string [] maps;

        /// <summary>
        /// Filled only by the Maps setter and never cleared here, so entries build up across Maps
        /// assignments.
        /// </summary>
        private Dictionary<string,string> keyValues =new Dictionary<string, string>();

        public ItemEntity()
        {
        }

        [XmlAttribute]
        public bool Use
        {
            get
            {
                return use;
            }
            set
            {
                SetProperty(ref use, value);
            }
        }

        [XmlAttribute]
        public string Group
        {
            get
            {
                return group;
            }
            set
            {
                SetProperty(ref group, value);
            }
        }

        [XmlAttribute]
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                SetProperty(ref label, value);
            }
        }

        [XmlAttribute]
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                if (SetProperty(ref this.value, value))
                {
                    OnPropertyChanged(nameof(ToBool));
                }
            }
        }

        [XmlAttribute]
        public string Tip
        {
            get
            {
                return tip;
            }
            set
            {
                SetProperty(ref tip, value);
            }
        }

        [XmlAttribute]
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                SetProperty(ref unit, value);
            }
        }

        /// <summary>
        /// Rebuilt by the Maps setter from the key part of each entry.
        /// </summary>
        [XmlArray]
        public string[] ValueList
        {
            get; set;
        }

        /// <summary>
        /// Returns the raw Value, not the mapped one, and null when unset.
        /// </summary>
        public override string ToString()
        {
            return value?.ToString();
        }

        /// <summary>
        /// Lets an item stand directly in a condition such as if (item), decided by ToBool.
        /// </summary>
        public static bool operator true(ItemEntity item)
        {
            return item.ToBool;
        }
        public static bool operator false(ItemEntity item)
        {
            return item.ToBool;
        }

        public static implicit operator double(ItemEntity item)
        {
            return item.ToDouble;
        }

        public static implicit operator int(ItemEntity item)
        {
            return item.ToInt;
        }

        public static implicit operator string(ItemEntity item)
        {
            return item.ToValue;
        }

        /// <summary>
        /// If Maps was set, Value is first looked up in keyValues, and a missing key or null Value
        /// falls to the catch. Convert.ToBoolean accepts "True" or "False" in any case; text like
        /// "1" throws, and the catch returns ToInt != 0, so "1" gives true and "abc" gives false.
        /// </summary>
        [XmlIgnore]
        public bool ToBool
        {
            get
            {
                try
                {
                    string result = value;
                    if (maps != null)
                    {
                        result = keyValues[value];
                    }
                    return Convert.ToBoolean(result);
                }
                catch (Exception)
                {
                    return Convert.ToBoolean(ToInt);
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as ToBool; any failure, such as "2.5", a missing key or a number
        /// beyond Int32, yields 0, so 0 can't be told apart from an error.
        /// </summary>
        [XmlIgnore]
        public int ToInt
        {
            get
            {
                try
                {
                    string result = value;
                    if (maps != null)
                    {
                        result = keyValues[value];
                    }
                    return Convert.ToInt32(result);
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
                    string result = value;
                    if (maps != null)
                    {
                        result = keyValues[value];
                    }
                    return Convert.ToDouble(result);
                }
                catch (Exception)
                {
                    return 0;
                }
            }

        }

        /// <summary>
        /// Unlike the numeric conversions, a failed lookup keeps the raw Value: with Maps {"on=1"}
        /// and Value "off", the result is "off".
        /// </summary>
        [XmlIgnore]
        public string ToValue
        {
            get
            {
                string result = value;
                try
                {
                    if (maps != null)
                    {
                        result = keyValues[value];
                    }
                }
                catch (Exception)
                {
                }
                return result;
            }
        }

        [XmlAttribute]
        public bool Flag
        {
            get
            {
                return flag;
            }
            set
            {
                SetProperty(ref flag, value);
            }
        }

        public string[] Maps
        {
            get
            {
                return maps;
            }
            set
            {
                maps = value;
                // A null or empty array leaves ValueList as it was.
                if (maps != null && maps.Length > 0)
                {
                    ValueList = new string[maps.Length];
                    for (int i = 0; i < maps.Length; i++)
                    {
                        // Each entry is split on '=': the part before goes to ValueList, and the
                        // first part after it becomes the lookup value, so "on=1" maps "on" to "1"
                        // and "a=b=c" keeps only "b". Entries with no '=' appear in ValueList but
                        // not in keyValues. A duplicate key, including one left from an earlier
                        // assignment, makes Add throw ArgumentException partway through, leaving
                        // ValueList partly filled.
                        string[] sp = maps[i].Split('=');
                        ValueList[i] = sp[0];
                        if (sp.Length >= 2)
                            keyValues.Add(sp[0], sp[1]);
                    }

                }
            }
        }

        /// <summary>
        /// field: NonSerialized applies to the generated delegate field, so binary serialization
        /// skips the subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

       protected  void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        protected  void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Uses object.Equals, so an equal string counts as unchanged and raises nothing; the
        /// return value tells Value whether to raise its extra notification.
        /// </summary>
        protected  bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }
            OnPropertyChanging(propertyName);
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Raises PropertyChanged with no value change; with no argument the caller's member name
        /// is used, so calling it from a property refreshes that property's bindings.
        /// </summary>
        public void PopEvent([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


    }
}
