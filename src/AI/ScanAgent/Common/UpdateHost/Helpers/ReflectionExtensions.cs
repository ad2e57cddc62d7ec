using System;

namespace AI.ScanAgent.Common.UpdateHost.Helpers
{
    /// <summary>
    /// Calls a public static method by name through reflection. GetMethod(string) throws
    /// AmbiguousMatchException for an overloaded name.
    /// </summary>
    public static class ReflectionExtensions
    {
        public static T InvokeStatic<T>(this Type type, string method, params object[] parameters)
        {
            var m = type.GetMethod(method);

            return (T)m.Invoke(null, parameters);
        }

        public static object InvokeStatic(this Type type, string method, params object[] parameters)
        {
            var m = type.GetMethod(method);

            return m.Invoke(null, parameters);
        }
    }
}
