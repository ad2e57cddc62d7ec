/*
 * Contract for something that can be loaded and unloaded, with IsLoaded reporting its current
 * state.
 */
namespace AI.ScanAgent.Common.UpdateHost.Client
{
    public interface IUnloadable
    {
        bool IsLoaded { get; }
        void Load();
        void Unload();
    }
}
