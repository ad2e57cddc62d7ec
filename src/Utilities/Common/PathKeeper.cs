using AI.Common.PathUtils;

namespace Utilities.Common
{
    /// <summary>
    /// Well-known folders of the running program.
    /// </summary>
    public static class PathKeeper
    {
        /// <summary>
        /// The folder the program runs from.
        /// </summary>
        public static SystemPath CurrentExecutionDirectory => AppContext.BaseDirectory.AsPath();
    }
}
