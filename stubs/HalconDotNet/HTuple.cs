// Plain stand-in for HTuple of HalconDotNet, the .NET interface of the commercial HALCON vision
// library, which no package serves. A tuple holds numbers, strings and handles (dictionaries,
// deep-learning models); it carries the conversions and operators that 014 and 019 use.
using System;
using System.Globalization;
using System.Linq;

namespace HalconDotNet
{
    public class HTuple : IDisposable
    {
        internal readonly object[] Values;

        public HTuple()
        {
            Values = Array.Empty<object>();
        }

        public HTuple(HTuple tuple)
        {
            Values = (object[])tuple.Values.Clone();
        }

        public HTuple(string value) : this(new object[] { value }) { }

        public HTuple(int value) : this(new object[] { (long)value }) { }

        public HTuple(long value) : this(new object[] { value }) { }

        public HTuple(double value) : this(new object[] { value }) { }

        internal HTuple(object[] values)
        {
            Values = values;
        }

        internal static HTuple Of<T>(System.Collections.Generic.IEnumerable<T> values)
        {
            return new HTuple(values.Cast<object>().ToArray());
        }

        public int Length => Values.Length;

        public double D => ToDouble(First());

        public long[] LArr => Values.Select(v => Convert.ToInt64(v, CultureInfo.InvariantCulture)).ToArray();

        public double[] DArr => Values.Select(ToDouble).ToArray();

        public string[] SArr => Values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray();

        public HTuple TupleNotEqual(HTuple other)
        {
            bool equal = Values.Length == other.Values.Length && Values.Zip(other.Values, Equals).All(e => e);
            return new HTuple(equal ? 0L : 1L);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return string.Join(",", SArr);
        }

        internal object First()
        {
            if (Values.Length == 0)
            {
                throw new HOperatorException("empty tuple");
            }
            return Values[0];
        }

        private static double ToDouble(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Element by element (a single value applies to all); two integers give an integer.</summary>
        private static HTuple Arithmetic(HTuple a, HTuple b, Func<double, double, double> op)
        {
            int n = Math.Max(a.Length, b.Length);
            var result = new object[n];
            for (int i = 0; i < n; i++)
            {
                object x = a.Values[a.Length == 1 ? 0 : i], y = b.Values[b.Length == 1 ? 0 : i];
                double value = op(ToDouble(x), ToDouble(y));
                result[i] = x is long && y is long ? (object)(long)Math.Truncate(value) : value;
            }
            return new HTuple(result);
        }

        public static implicit operator HTuple(int value) => new HTuple((long)value);
        public static implicit operator HTuple(long value) => new HTuple(value);
        public static implicit operator HTuple(double value) => new HTuple(value);
        public static implicit operator HTuple(string value) => new HTuple(value);
        public static implicit operator HTuple(IntPtr value) => new HTuple(value.ToInt64());

        public static implicit operator int(HTuple tuple) => Convert.ToInt32(tuple.First(), CultureInfo.InvariantCulture);
        public static implicit operator double(HTuple tuple) => tuple.D;
        public static implicit operator IntPtr(HTuple tuple) => new IntPtr(Convert.ToInt64(tuple.First(), CultureInfo.InvariantCulture));
        public static implicit operator double[](HTuple tuple) => tuple.DArr;

        /// <summary>
        /// Only multiplication and division are defined in this stub, while HALCON's HTuple also
        /// overloads addition and subtraction.
        /// </summary>
        public static HTuple operator *(HTuple a, HTuple b) => Arithmetic(a, b, (x, y) => x * y);
        public static HTuple operator /(HTuple a, HTuple b) => Arithmetic(a, b, (x, y) => x / y);

        public static bool operator <(HTuple a, HTuple b) => a.D < b.D;
        public static bool operator >(HTuple a, HTuple b) => a.D > b.D;
        public static bool operator <=(HTuple a, HTuple b) => a.D <= b.D;
        public static bool operator >=(HTuple a, HTuple b) => a.D >= b.D;
    }
}
