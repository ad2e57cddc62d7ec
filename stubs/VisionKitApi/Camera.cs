// Plain stand-in for the VisionKit camera SDK; see CardManager.cs.
using System;
using System.Threading;

namespace VisionKitApi
{
    public delegate void VkCpDisconnectCallBack(uint uevent, IntPtr context);

    public delegate void VkCpImageCallBack(Image img, IntPtr context);

    public class Camera
    {
        private const int Width = 640, Height = 480;
        private readonly object sync = new object();
        private bool connected, grabbing;
        private VkCpImageCallBack imageCallback;
        private int frameNumber;

        /// <summary>
        /// The disconnect callback and context are not kept, so a disconnect is never reported,
        /// whereas the SDK calls this callback when the camera is lost.
        /// </summary>
        public int VkCpConnectCamera(VkCpDisconnectCallBack disconnect, IntPtr context)
        {
            lock (sync) connected = true;
            return 0;
        }

        public int VkCpCallBackRegister(int channel, VkCpImageCallBack callback)
        {
            if (channel != 0) return -1;
            lock (sync) imageCallback = callback;
            return 0;
        }

        /// <summary>
        /// bufferCount and context are ignored here.
        /// </summary>
        public int VkCpStartGrab(int channel, int bufferCount, IntPtr context)
        {
            lock (sync)
            {
                if (!connected || channel != 0) return -1;
                grabbing = true;
                return 0;
            }
        }

        public int VkCpStopGrab(int channel)
        {
            lock (sync) grabbing = false;
            return 0;
        }

        public int VkCpDisconnectCamera()
        {
            lock (sync) connected = grabbing = false;
            return 0;
        }

        public int VkCpCameraRelease()
        {
            lock (sync) imageCallback = null;
            return 0;
        }

        public int VkCpExecuteFeatureCommand(string feature)
        {
            lock (sync)
            {
                if (feature != "FrameSoftwareTrigger" || !grabbing) return -1;
            }
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Thread.Sleep(50);
                lock (sync)
                {
                    if (!grabbing || imageCallback == null) return;
                    var data = new byte[Width * Height];
                    int n = frameNumber++;
                    for (int y = 0; y < Height; y++)
                    {
                        for (int x = 0; x < Width; x++)
                        {
                            data[y * Width + x] = (byte)(x + y + n);
                        }
                    }
                    imageCallback(new Image(data, Width, Height), IntPtr.Zero);
                }
            });
            return 0;
        }
    }
}
