// Plain stand-in for DVPCamera of the Do3Think DVP camera SDK (DVPCameraType), which drives a
// device and cannot be had. It offers one camera, "DVP-StandIn" with serial "DVP00001", and keeps
// the register values written to it. Once started with triggering on and a software source, each
// dvpTriggerFire makes the set number of frames (after a 50 ms exposure the exposure-end event
// comes, then the frame); with triggering off it sends 20 frames a second. Frames are 640 x 480
// Mono8, pixel (x, y) of frame n being (x + y + n) mod 256, and reach the registered callbacks.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace DVPCameraType
{
    public enum dvpStatus
    {
        DVP_STATUS_OK = 0,
        DVP_STATUS_INVALID_HANDLE = -1,
        DVP_STATUS_PARAMETER_INVALID = -2,
        DVP_STATUS_NOT_FOUND = -3,
    }

    public enum dvpStreamState
    {
        STATE_STOPED = 0,
        STATE_RUNNING = 1,
    }

    public enum dvpOpenMode
    {
        OPEN_NORMAL = 0,
    }

    public enum dvpTriggerSource
    {
        TRIGGER_SOFTWARE = 0,
        TRIGGER_LINE1 = 1,
    }

    public enum dvpEvent
    {
        EVENT_EXPOSURE_END = 0,
    }

    public enum dvpStreamEvent
    {
        STREAM_EVENT_IMAGE = 0,
    }

    public enum dvpImageFormat
    {
        FORMAT_MONO = 0,
    }

    public enum dvpBits
    {
        BITS_8 = 0,
    }

    public struct dvpCameraInfo
    {
        public string FriendlyName;
        public string SerialNumber;
        public string UserID;
    }

    public struct dvpFrame
    {
        public dvpImageFormat format;
        public dvpBits bits;
        public uint uBytes;
        public int iWidth;
        public int iHeight;
    }

    public struct dvpVariant
    {
    }

    public static class DVPCamera
    {
        public delegate int dvpStreamCallback(uint handle, dvpStreamEvent _event, IntPtr pContext, ref dvpFrame refFrame, IntPtr pBuffer);

        public delegate int dvpEventCallback(uint handle, dvpEvent _event, IntPtr pContext, int param, ref dvpVariant refVariant);

        private const uint Handle = 0xD0;
        private const int Width = 640, Height = 480;
        private static readonly dvpCameraInfo info = new dvpCameraInfo { FriendlyName = "DVP-StandIn", SerialNumber = "DVP00001", UserID = "" };
        private static readonly Dictionary<uint, uint> registers = new Dictionary<uint, uint>();
        private static readonly object sync = new object();
        private static bool open, running, triggered;
        private static dvpTriggerSource source = dvpTriggerSource.TRIGGER_LINE1;
        private static uint framesPerTrigger = 1;
        private static (dvpStreamCallback Proc, IntPtr Context) stream;
        private static (dvpEventCallback Proc, IntPtr Context) exposureEnd;
        private static Timer freeRun;
        private static int frameNumber;

        public static dvpStatus dvpRefresh(ref uint pCount)
        {
            // The count is fixed at one here whether or not any device is attached, whereas the
            // SDK's refresh reports how many cameras it actually finds; dvpEnum below accepts only
            // index 0 to match.
            pCount = 1;
            return dvpStatus.DVP_STATUS_OK;
        }

        public static dvpStatus dvpEnum(uint index, ref dvpCameraInfo pCameraInfo)
        {
            if (index != 0) return dvpStatus.DVP_STATUS_PARAMETER_INVALID;
            pCameraInfo = info;
            return dvpStatus.DVP_STATUS_OK;
        }

        public static dvpStatus dvpOpenByName(string friendlyName, dvpOpenMode mode, ref uint pHandle)
        {
            lock (sync)
            {
                if (friendlyName != info.FriendlyName) return dvpStatus.DVP_STATUS_NOT_FOUND;
                open = true;
                pHandle = Handle;
                return dvpStatus.DVP_STATUS_OK;
            }
        }

        public static dvpStatus dvpIsValid(uint handle, ref bool pIsValid)
        {
            pIsValid = open && handle == Handle;
            return dvpStatus.DVP_STATUS_OK;
        }

        public static dvpStatus dvpClose(uint handle)
        {
            lock (sync)
            {
                if (!Valid(handle)) return dvpStatus.DVP_STATUS_INVALID_HANDLE;
                Stop();
                open = false;
                stream = default;
                exposureEnd = default;
                return dvpStatus.DVP_STATUS_OK;
            }
        }

        public static dvpStatus dvpStart(uint handle)
        {
            lock (sync)
            {
                if (!Valid(handle)) return dvpStatus.DVP_STATUS_INVALID_HANDLE;
                running = true;
                if (!triggered) freeRun = new Timer(_ => Expose(), null, 50, 50);
                return dvpStatus.DVP_STATUS_OK;
            }
        }

        public static dvpStatus dvpStop(uint handle)
        {
            lock (sync)
            {
                if (!Valid(handle)) return dvpStatus.DVP_STATUS_INVALID_HANDLE;
                Stop();
                return dvpStatus.DVP_STATUS_OK;
            }
        }

        public static dvpStatus dvpGetStreamState(uint handle, ref dvpStreamState pState)
        {
            if (!Valid(handle)) return dvpStatus.DVP_STATUS_INVALID_HANDLE;
            pState = running ? dvpStreamState.STATE_RUNNING : dvpStreamState.STATE_STOPED;
            return dvpStatus.DVP_STATUS_OK;
        }

        public static dvpStatus dvpRegisterStreamCallback(uint handle, dvpStreamCallback proc, dvpStreamEvent _event, IntPtr pContext)
        {
            if (!Valid(handle)) return dvpStatus.DVP_STATUS_INVALID_HANDLE;
            stream = (proc, pContext);
            return dvpStatus.DVP_STATUS_OK;
        }

        public static dvpStatus dvpRegisterEventCallback(uint handle, dvpEventCallback proc, dvpEvent _event, IntPtr pContext)
        {
            if (!Valid(handle)) return dvpStatus.DVP_STATUS_INVALID_HANDLE;
            exposureEnd = (proc, pContext);
            return dvpStatus.DVP_STATUS_OK;
        }

        public static dvpStatus dvpSetTriggerState(uint handle, bool state)
        {
            return Set(handle, () => triggered = state);
        }

        public static dvpStatus dvpSetTriggerSource(uint handle, dvpTriggerSource triggerSource)
        {
            return Set(handle, () => source = triggerSource);
        }

        public static dvpStatus dvpSetFramesPerTrigger(uint handle, uint frames)
        {
            return Set(handle, () => framesPerTrigger = frames);
        }

        public static dvpStatus dvpWriteGenICamReg(uint handle, uint address, uint value)
        {
            // The value is only stored in the dictionary and nothing reads it back, so no register
            // write changes the frames, their timing or the trigger behaviour, unlike a real
            // camera, where writing a GenICam register sets that feature on the device.
            return Set(handle, () => registers[address] = value);
        }

        public static dvpStatus dvpTriggerFire(uint handle)
        {
            lock (sync)
            {
                if (!Valid(handle)) return dvpStatus.DVP_STATUS_INVALID_HANDLE;
                if (!running || !triggered || source != dvpTriggerSource.TRIGGER_SOFTWARE) return dvpStatus.DVP_STATUS_PARAMETER_INVALID;
                uint frames = framesPerTrigger;
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    for (uint i = 0; i < frames; i++)
                    {
                        Thread.Sleep(50);
                        Expose();
                    }
                });
                return dvpStatus.DVP_STATUS_OK;
            }
        }

        private static bool Valid(uint handle)
        {
            return open && handle == Handle;
        }

        private static dvpStatus Set(uint handle, Action set)
        {
            lock (sync)
            {
                if (!Valid(handle)) return dvpStatus.DVP_STATUS_INVALID_HANDLE;
                set();
                return dvpStatus.DVP_STATUS_OK;
            }
        }

        private static void Stop()
        {
            running = false;
            freeRun?.Dispose();
            freeRun = null;
        }

        private static void Expose()
        {
            lock (sync)
            {
                if (!running) return;
                var variant = new dvpVariant();
                exposureEnd.Proc?.Invoke(Handle, dvpEvent.EVENT_EXPOSURE_END, exposureEnd.Context, 0, ref variant);
                var data = new byte[Width * Height];
                int n = frameNumber++;
                for (int y = 0; y < Height; y++)
                {
                    for (int x = 0; x < Width; x++)
                    {
                        data[y * Width + x] = (byte)(x + y + n);
                    }
                }
                var frame = new dvpFrame { format = dvpImageFormat.FORMAT_MONO, bits = dvpBits.BITS_8, uBytes = (uint)data.Length, iWidth = Width, iHeight = Height };
                GCHandle pin = GCHandle.Alloc(data, GCHandleType.Pinned);
                try
                {
                    stream.Proc?.Invoke(Handle, dvpStreamEvent.STREAM_EVENT_IMAGE, stream.Context, ref frame, pin.AddrOfPinnedObject());
                }
                finally
                {
                    pin.Free();
                }
            }
        }
    }
}
