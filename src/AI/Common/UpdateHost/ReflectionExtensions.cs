/*
 * Calls a public static method by name through reflection, with an optional cast of the result; an
 * overloaded or missing name makes the call throw.
 */
using System;
#pragma warning disable 1591

namespace AI.Common.UpdateHost
{
    public static class ReflectionExtensions
    {
        public static T InvokeStatic<T>(this Type type, string method, params object[] parameters)
        {
            return (T)type.GetMethod(method).Invoke(null, parameters);
        }

        public static object InvokeStatic(this Type type, string method, params object[] parameters)
        {
            return type.GetMethod(method).Invoke(null, parameters);
        }
    }
}
