// Plain stand-in for the Sapera LT SDK; see SapManager.cs.
using System;

namespace DALSA.SaperaLT.SapClassBasic
{
    /// <summary>
    /// SapAcquisition never raises SignalNotify in this stub, whereas Sapera LT raises it when the
    /// input signal's status changes.
    /// </summary>
    public class SapSignalNotifyEventArgs : EventArgs
    {
    }

    public delegate void SapSignalNotifyHandler(object sender, SapSignalNotifyEventArgs args);

    public class SapAcquisition : IDisposable
    {
        private readonly SapLocation location;

        public SapAcquisition(SapLocation location, string configFile)
        {
            this.location = location;
        }

        public event SapSignalNotifyHandler SignalNotify;

        public object SignalNotifyContext { get; set; }

        public bool Initialized { get; private set; }

        internal int Width => 640;

        internal int Height => 480;

        public bool Create()
        {
            Initialized = location != null && location.ServerName == SapManager.ServerName && location.ResourceIndex == 0;
            return Initialized;
        }

        public void Destroy()
        {
            Initialized = false;
        }

        public void Dispose()
        {
            Destroy();
        }
    }
}
