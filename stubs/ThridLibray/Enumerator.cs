// Plain stand-in for the Dahua machine-vision camera SDK (ThridLibray), which drives a device and
// cannot be had. It offers one camera. Once the grab loop runs, the camera sends
// a frame for each ExecuteSoftwareTrigger when its trigger source is Software, none when it is a
// line (no signal comes), and 20 frames a second when no trigger is set. Frames are 640 x 480
// Mono8, pixel (x, y) of frame n being (x + y + n) mod 256, and reach ImageGrabbed.
using System.Collections.Generic;

namespace ThridLibray
{
    public static class Enumerator
    {
        private static readonly Device device = new Device();

        public static List<IDeviceInfo> EnumerateDevices()
        {
            return new List<IDeviceInfo> { device };
        }

        public static IDevice GetDeviceByIndex(int index)
        {
            return index == 0 ? device : null;
        }
    }
}
