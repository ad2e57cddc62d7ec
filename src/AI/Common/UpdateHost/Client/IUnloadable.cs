namespace AI.Common.UpdateHost.Client
{
    /// <summary>
    /// The Unloadable interface
    /// </summary>
    public interface IUnloadable
    {
        /// <summary>
        /// Checks is instance loaded
        /// </summary>
        bool IsLoaded { get; }

        /// <summary>
        /// Loads current instance
        /// </summary>
        void Load();

        /// <summary>
        /// Unloads current instance
        /// </summary>
        void Unload();
    }
}
