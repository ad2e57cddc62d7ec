// Plain stand-in for the Dahua camera SDK; see Enumerator.cs.
using System;

namespace ThridLibray
{
    /// <summary>
    /// Empty here; the SDK's version describes each device.
    /// </summary>
    public interface IDeviceInfo
    {
    }

    public interface IDevice : IDisposable
    {
        bool IsOpen { get; }

        TriggerSet TriggerSet { get; }

        StreamGrabber StreamGrabber { get; }

        ParameterCollection ParameterCollection { get; }

        bool Open();

        bool Close();

        bool GrabUsingGrabLoopThread();

        bool ShutdownGrab();

        bool ExecuteSoftwareTrigger();
    }
}
