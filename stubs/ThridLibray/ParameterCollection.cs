// Plain stand-in for the Dahua camera SDK; see Enumerator.cs. Parameters keep the values set.
using System;
using System.Collections.Generic;

namespace ThridLibray
{
    public class EnumName
    {
        public EnumName(string name) { Name = name; }

        internal string Name { get; }
    }

    public class IntegerName
    {
        public IntegerName(string name) { Name = name; }

        internal string Name { get; }
    }

    public class FloatName
    {
        public FloatName(string name) { Name = name; }

        internal string Name { get; }
    }

    public interface IEnumParameter : IDisposable
    {
        bool SetValue(string value);
    }

    public interface IIntegraParameter : IDisposable
    {
        bool SetValue(long value);
    }

    public interface IFloatParameter : IDisposable
    {
        bool SetValue(double value);
    }

    public class ParameterCollection
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public IEnumParameter this[EnumName name] => new Parameter(values, name.Name);

        public IIntegraParameter this[IntegerName name] => new Parameter(values, name.Name);

        public IFloatParameter this[FloatName name] => new Parameter(values, name.Name);

        private sealed class Parameter : IEnumParameter, IIntegraParameter, IFloatParameter
        {
            private readonly Dictionary<string, object> values;
            private readonly string name;

            public Parameter(Dictionary<string, object> values, string name)
            {
                this.values = values;
                this.name = name;
            }

            public bool SetValue(string value) => Set(value);

            public bool SetValue(long value) => Set(value);

            public bool SetValue(double value) => Set(value);

            /// <summary>
            /// Every name is accepted and returns true, with no check of the value's type or range,
            /// whereas the SDK writes the camera's parameter and reports false when the camera
            /// refuses it.
            /// </summary>
            private bool Set(object value)
            {
                values[name] = value;
                return true;
            }

            public void Dispose()
            {
            }
        }
    }

    public static class Catcher
    {
        /// <summary>Reports an SDK error (the SDK shows it to the user).</summary>
        public static void Show(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }
}
