// Plain stand-in for the VisionKit USB3 Vision camera SDK (VisionKitApi), which drives a device
// and cannot be had. It offers one card, "VK-USB3-0", with one camera, "VKCam@VK00001". Functions
// answer 0 for success. Once grabbing, the camera, set up for software triggering, makes one frame
// for each "FrameSoftwareTrigger" command and hands it, about 50 ms later, to the image callback.
// Frames are 640 x 480 Mono8, pixel (x, y) of frame n being (x + y + n) mod 256.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VisionKitApi
{
    public enum Device_Type
    {
        USB3VISION_DEVICE,
    }

    public class CardManager
    {
        internal const string CardName = "VK-USB3-0";

        public int VkCpEnumCard(Device_Type type)
        {
            return type == Device_Type.USB3VISION_DEVICE ? 1 : 0;
        }

        public int VkCpCardNameGet(int index, ref byte name, int size)
        {
            return index == 0 ? CopyName(CardName, ref name, size) : -1;
        }

        public Card VkCpGetCard(string name)
        {
            return name.TrimEnd('\0') == CardName ? Card.Instance : null;
        }

        /// <summary>Writes the name and a closing 0 into the caller's buffer.</summary>
        internal static int CopyName(string text, ref byte name, int size)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text + "\0");
            if (bytes.Length > size) return -2;
            bytes.CopyTo(MemoryMarshal.CreateSpan(ref name, size));
            return 0;
        }
    }

    public class Card
    {
        internal static readonly Card Instance = new Card();
        internal const string CameraName = "VKCam@VK00001";
        private readonly Camera camera = new Camera();

        public int VkCpEnumCamera()
        {
            return 1;
        }

        public int VkCpCameraNameGet(int index, ref byte name, int size)
        {
            return index == 0 ? CardManager.CopyName(CameraName, ref name, size) : -1;
        }

        public Camera VkCpGetCamera(string name)
        {
            return name.TrimEnd('\0') == CameraName ? camera : null;
        }
    }
}
