using System;

namespace AI.Cameras
{
    /// <summary>
    /// Errors for code paths that are not written yet.
    /// </summary>
    public static class Debugs
    {
        /// <summary>
        /// The error to throw from a method that is not finished.
        /// </summary>
        public static Exception MethodUnfinished(string method)
        {
            return new NotImplementedException($"方法未完成：{method}");
        }
    }
}
