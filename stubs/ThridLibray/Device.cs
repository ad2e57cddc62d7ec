// Plain stand-in for the Dahua camera SDK; see Enumerator.cs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace ThridLibray
{
    public enum TriggerSourceEnum
    {
        Software,
        Line1,
    }

    public class TriggerSet
    {
        internal TriggerSourceEnum? Source;

        public bool Open(TriggerSourceEnum source)
        {
            Source = source;
            return true;
        }
    }

    public class StreamGrabber
    {
        internal int BufferCount = 1;

        public event EventHandler<GrabbedEventArgs> ImageGrabbed;

        /// <summary>
        /// The grab loop never reads BufferCount, so no frames are queued and each one is raised on
        /// the grab thread as soon as it is made, whereas the SDK uses this count to size the
        /// device's stream buffers.
        /// </summary>
        public bool SetBufferCount(int count)
        {
            BufferCount = count;
            return true;
        }

        internal void Raise(object sender, IGrabbedRawData data)
        {
            ImageGrabbed?.Invoke(sender, new GrabbedEventArgs(data));
        }
    }

    public class GrabbedEventArgs : EventArgs
    {
        internal GrabbedEventArgs(IGrabbedRawData grabResult)
        {
            GrabResult = grabResult;
        }

        public IGrabbedRawData GrabResult { get; }
    }

    internal sealed class Device : IDevice, IDeviceInfo
    {
        private readonly SemaphoreSlim triggers = new SemaphoreSlim(0);
        private Thread grabLoop;
        private volatile bool grabbing;
        private int frameNumber;

        public bool IsOpen { get; private set; }

        public TriggerSet TriggerSet { get; } = new TriggerSet();

        public StreamGrabber StreamGrabber { get; } = new StreamGrabber();

        public ParameterCollection ParameterCollection { get; } = new ParameterCollection();

        public bool Open()
        {
            IsOpen = true;
            return true;
        }

        public bool Close()
        {
            ShutdownGrab();
            IsOpen = false;
            TriggerSet.Source = null;
            return true;
        }

        public bool GrabUsingGrabLoopThread()
        {
            if (!IsOpen || grabbing) return false;
            grabbing = true;
            grabLoop = new Thread(GrabLoop) { IsBackground = true };
            grabLoop.Start();
            return true;
        }

        private void GrabLoop()
        {
            while (grabbing)
            {
                if (TriggerSet.Source == null)
                {
                    Thread.Sleep(50);
                }
                else if (!triggers.Wait(100))
                {
                    continue;
                }
                if (!grabbing) break;
                const int width = 640, height = 480;
                int n = frameNumber++;
                var data = new byte[width * height];
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        data[y * width + x] = (byte)(x + y + n);
                    }
                }
                StreamGrabber.Raise(this, new GrabbedRawData(data, width, height, GvspPixelFormatType.Mono8));
            }
        }

        public bool ShutdownGrab()
        {
            grabbing = false;
            if (grabLoop != null && grabLoop != Thread.CurrentThread) grabLoop.Join();
            grabLoop = null;
            return true;
        }

        public bool ExecuteSoftwareTrigger()
        {
            if (!grabbing || TriggerSet.Source != TriggerSourceEnum.Software) return false;
            triggers.Release();
            return true;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
