// Plain stand-in for the Sapera LT SDK; see SapManager.cs.
using System;
using System.Runtime.InteropServices;

namespace DALSA.SaperaLT.SapClassBasic
{
    /// <summary>
    /// SapBufferWithTrash ignores its memory type and keeps no trash buffer, unlike Sapera LT; each
    /// buffer is a pinned managed array, and IsBufferTypeSupported answers from the type alone and
    /// never asks the location.
    /// </summary>
    public enum SapFormat
    {
        Mono8,
    }

    public class SapBuffer : IDisposable
    {
        public enum MemoryType
        {
            ScatterGather,
            ScatterGatherPhysical,
        }

        private readonly int count;
        private readonly SapAcquisition acquisition;
        private byte[][] frames;
        private int current;

        public SapBuffer()
        {
        }

        protected SapBuffer(int count, SapAcquisition acquisition)
        {
            this.count = count;
            this.acquisition = acquisition;
        }

        public static bool IsBufferTypeSupported(SapLocation location, MemoryType type)
        {
            return type == MemoryType.ScatterGather;
        }

        public bool Initialized => frames != null;

        public int Width => acquisition?.Width ?? 0;

        public int Height => acquisition?.Height ?? 0;

        public SapFormat Format => SapFormat.Mono8;

        public bool Create()
        {
            if (acquisition == null || !acquisition.Initialized) return false;
            frames = new byte[count][];
            for (int i = 0; i < count; i++)
            {
                frames[i] = GC.AllocateArray<byte>(Width * Height, pinned: true);
            }
            return true;
        }

        public void Clear()
        {
            foreach (byte[] frame in frames) Array.Clear(frame);
        }

        public bool GetAddress(out IntPtr address)
        {
            address = frames == null ? IntPtr.Zero : Marshal.UnsafeAddrOfPinnedArrayElement(frames[current], 0);
            return frames != null;
        }

        /// <summary>Writes frame number n into the next buffer, which becomes the current one.</summary>
        internal void Fill(int n)
        {
            current = (current + 1) % count;
            byte[] frame = frames[current];
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    frame[y * Width + x] = (byte)(x + y + n);
                }
            }
        }

        public void Destroy()
        {
            frames = null;
        }

        public void Dispose()
        {
            Destroy();
        }
    }

    public class SapBufferWithTrash : SapBuffer
    {
        public SapBufferWithTrash(int count, SapAcquisition acquisition, MemoryType type) : base(count, acquisition)
        {
        }
    }
}
