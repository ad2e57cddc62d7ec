// Plain stand-in for the VisionKit camera SDK; see CardManager.cs.
using System;
using System.Runtime.InteropServices;

namespace VisionKitApi
{
    public enum ImageType
    {
        MONO8,
    }

    public struct IMAGEINFO
    {
        public uint width;
        public uint height;
        public ImageType imageType;
    }

    public class Image
    {
        private byte[] data;
        private GCHandle pin;

        internal Image(byte[] data, int width, int height)
        {
            this.data = data;
            Info = new IMAGEINFO { width = (uint)width, height = (uint)height, imageType = ImageType.MONO8 };
        }

        private IMAGEINFO Info { get; }

        public int VkCpGetImageInfo(ref IMAGEINFO info)
        {
            info = Info;
            return 0;
        }

        public int VkCpGetBuffNeed()
        {
            return data?.Length ?? 0;
        }

        public IntPtr VkCpGetImageBuff()
        {
            if (data == null) return IntPtr.Zero;
            if (!pin.IsAllocated) pin = GCHandle.Alloc(data, GCHandleType.Pinned);
            return pin.AddrOfPinnedObject();
        }

        public int VkCpImageRelease()
        {
            if (pin.IsAllocated) pin.Free();
            data = null;
            return 0;
        }
    }
}
