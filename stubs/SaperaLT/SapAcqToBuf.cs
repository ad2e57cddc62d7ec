// Plain stand-in for the Sapera LT SDK; see SapManager.cs.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DALSA.SaperaLT.SapClassBasic
{
    /// <summary>
    /// Snap fills the next buffer with the test pattern on a thread-pool thread and raises
    /// XferNotify only when the pair's event type is EndOfFrame; Trash is always false in this
    /// stub, since no frame ever lands in a trash buffer as in Sapera LT.
    /// </summary>
    public class SapXferPair
    {
        public enum XferEventType
        {
            None,
            EndOfFrame,
        }

        public XferEventType EventType { get; set; }
    }

    public class SapXferNotifyEventArgs : EventArgs
    {
        internal SapXferNotifyEventArgs(bool trash)
        {
            Trash = trash;
        }

        public bool Trash { get; }
    }

    public delegate void SapXferNotifyHandler(object sender, SapXferNotifyEventArgs args);

    public class SapAcqToBuf : IDisposable
    {
        private readonly SapAcquisition acquisition;
        private readonly SapBuffer buffer;
        private int frameNumber;

        public SapAcqToBuf(SapAcquisition acquisition, SapBuffer buffer)
        {
            this.acquisition = acquisition;
            this.buffer = buffer;
        }

        public SapXferPair[] Pairs { get; } = { new SapXferPair() };

        public event SapXferNotifyHandler XferNotify;

        public object XferNotifyContext { get; set; }

        public bool Initialized { get; private set; }

        public bool Create()
        {
            Initialized = acquisition.Initialized && buffer.Initialized;
            return Initialized;
        }

        public bool Grabbing { get; private set; }

        public bool Grab()
        {
            Grabbing = Initialized;
            return Initialized;
        }

        public bool Abort()
        {
            Grabbing = false;
            return true;
        }

        public bool Snap()
        {
            if (!Initialized || Grabbing) return false;
            Task.Run(() =>
            {
                Thread.Sleep(10);
                lock (this)
                {
                    if (!Initialized) return;
                    buffer.Fill(frameNumber++);
                    if (Pairs[0].EventType == SapXferPair.XferEventType.EndOfFrame)
                    {
                        XferNotify?.Invoke(XferNotifyContext, new SapXferNotifyEventArgs(false));
                    }
                }
            });
            return true;
        }

        public void Destroy()
        {
            lock (this)
            {
                Initialized = false;
                Grabbing = false;
            }
        }

        public void Dispose()
        {
            Destroy();
        }
    }
}
