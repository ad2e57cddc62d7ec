// Plain stand-in for IKapBoard of the IKapBoard frame-grabber SDK (IKapBoardClassLibrary), which
// drives a device and cannot be had. It offers one board of type 2, "IKapStandIn-0". Functions
// answer 1 for success. The board keeps the values set with IKapSetInfo (the info codes are those
// its caller names) and reads none from its configuration file, which must exist. Once grabbing,
// it fills its ring of buffers at a steady 20 frames a second (the trigger line is taken to fire
// at that rate) and calls the registered callbacks. Frames are 640 x 480, 8 bit mono unless set
// otherwise, pixel (x, y) of frame n being (x + y + n) mod 256.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace IKapBoardClassLibrary
{
    public static class IKapBoard
    {
        public struct IKAPERRORINFO
        {
            public uint uBoardType;
            public uint uBoardIndex;
            public uint uErrorCode;
        }

        public struct IKAPBUFFERSTATUS
        {
            public uint uFull;
        }

        private const int Ok = 1, Failed = 0;
        private const uint ErrorOk = 0x01, ErrorInvalidHandle = 0x02, ErrorInvalidParam = 0x03, ErrorNoFile = 0x04, ErrorMoreData = 0x1D;
        private const uint GrabWidth = 0x10000001, GrabHeight = 0x10000002, PixelDepth = 0x10000003, BufferSize = 0x10000009,
            PixelFormat = 0x1000000A, FrameCount = 0x1000000B;
        private const uint CallbackGrabStart = 0, CallbackFrameReady = 1, CallbackGrabStop = 2;
        private const string BoardName = "IKapStandIn-0";

        private sealed class Board
        {
            public readonly Dictionary<uint, int> Info = new Dictionary<uint, int>
            {
                [GrabWidth] = 640, [GrabHeight] = 480, [PixelDepth] = 8, [PixelFormat] = 0, [FrameCount] = 1,
            };
            public readonly Dictionary<uint, (IntPtr Proc, IntPtr Context)> Callbacks = new Dictionary<uint, (IntPtr, IntPtr)>();
            public byte[][] Buffers;
            public uint[] Full;
            public Thread Grabber;
            public volatile bool Grabbing;
        }

        private static readonly IntPtr BoardHandle = new IntPtr(0x1D00);
        private static Board board;
        private static IKAPERRORINFO lastError;

        private static int Result(uint error)
        {
            lastError = new IKAPERRORINFO { uBoardType = 2, uBoardIndex = 0, uErrorCode = error };
            return error == ErrorOk ? Ok : Failed;
        }

        private static bool Valid(IntPtr hDev)
        {
            return hDev == BoardHandle && board != null;
        }

        public static int IKapGetBoardCount(uint resourceType, ref uint resourceCount)
        {
            resourceCount = resourceType == 2 ? 1u : 0u;
            return Result(ErrorOk);
        }

        public static int IKapGetBoardName(uint resourceType, uint resourceIndex, StringBuilder resourceName, ref uint resourceNameSize)
        {
            if (resourceType != 2 || resourceIndex != 0) return Result(ErrorInvalidParam);
            if (resourceNameSize < BoardName.Length + 1)
            {
                resourceNameSize = (uint)BoardName.Length + 1;
                return Result(ErrorMoreData);
            }
            resourceName.Clear().Append(BoardName);
            return Result(ErrorOk);
        }

        public static int IKapGetLastError(ref IKAPERRORINFO errorInfo)
        {
            errorInfo = lastError;
            return Ok;
        }

        public static IntPtr IKapOpen(uint resourceType, uint resourceIndex)
        {
            if (resourceType != 2 || resourceIndex != 0 || board != null)
            {
                Result(ErrorInvalidParam);
                return new IntPtr(-1);
            }
            board = new Board();
            Result(ErrorOk);
            return BoardHandle;
        }

        public static int IKapClose(IntPtr hDev)
        {
            if (!Valid(hDev)) return Result(ErrorInvalidHandle);
            IKapStopGrab(hDev);
            board = null;
            return Result(ErrorOk);
        }

        public static int IKapLoadConfigurationFromFile(IntPtr hDev, string fileName)
        {
            if (!Valid(hDev)) return Result(ErrorInvalidHandle);
            return Result(File.Exists(fileName) ? ErrorOk : ErrorNoFile);
        }

        public static int IKapSetInfo(IntPtr hDev, uint infoType, int value)
        {
            if (!Valid(hDev)) return Result(ErrorInvalidHandle);
            board.Info[infoType] = value;
            return Result(ErrorOk);
        }

        public static int IKapGetInfo(IntPtr hDev, uint infoType, ref int value)
        {
            if (!Valid(hDev)) return Result(ErrorInvalidHandle);
            if (infoType == BufferSize)
            {
                int channels = board.Info[PixelFormat] switch { 0 => 1, 1 or 3 => 3, _ => 4 };
                value = board.Info[GrabWidth] * board.Info[GrabHeight] * channels * (board.Info[PixelDepth] > 8 ? 2 : 1);
                return Result(ErrorOk);
            }
            if (!board.Info.TryGetValue(infoType, out value)) return Result(ErrorInvalidParam);
            return Result(ErrorOk);
        }

        public static int IKapRegisterCallback(IntPtr hDev, uint eventType, IntPtr callback, IntPtr context)
        {
            if (!Valid(hDev)) return Result(ErrorInvalidHandle);
            lock (board) board.Callbacks[eventType] = (callback, context);
            return Result(ErrorOk);
        }

        public static int IKapUnRegisterCallback(IntPtr hDev, uint eventType)
        {
            if (!Valid(hDev)) return Result(ErrorInvalidHandle);
            lock (board) board.Callbacks.Remove(eventType);
            return Result(ErrorOk);
        }

        /// <summary>frameCount 0 grabs until IKapStopGrab.</summary>
        public static int IKapStartGrab(IntPtr hDev, int frameCount)
        {
            if (!Valid(hDev) || board.Grabbing) return Result(ErrorInvalidHandle);
            Board b = board;
            int size = 0;
            IKapGetInfo(hDev, BufferSize, ref size);
            int ring = Math.Max(1, b.Info[FrameCount]);
            b.Buffers = new byte[ring][];
            for (int i = 0; i < ring; i++) b.Buffers[i] = GC.AllocateArray<byte>(size, pinned: true);
            b.Full = new uint[ring];
            b.Grabbing = true;
            b.Grabber = new Thread(() => Grab(b, frameCount, size)) { IsBackground = true };
            b.Grabber.Start();
            return Result(ErrorOk);
        }

        private static void Grab(Board b, int frameCount, int size)
        {
            Call(b, CallbackGrabStart);
            int width = b.Info[GrabWidth];
            for (int n = 0; b.Grabbing && (frameCount == 0 || n < frameCount); n++)
            {
                Thread.Sleep(50);
                lock (b)
                {
                    if (!b.Grabbing) break;
                    byte[] buffer = b.Buffers[n % b.Buffers.Length];
                    for (int i = 0; i < size; i++) buffer[i] = (byte)(i % width + i / width + n);
                    b.Full[n % b.Buffers.Length] = 1;
                    Call(b, CallbackFrameReady);
                }
            }
            b.Grabbing = false;
            Call(b, CallbackGrabStop);
        }

        private static void Call(Board b, uint eventType)
        {
            (IntPtr Proc, IntPtr Context) callback;
            lock (b)
            {
                if (!b.Callbacks.TryGetValue(eventType, out callback)) return;
            }
            Invoke(callback.Proc, callback.Context);
        }

        /// <summary>Calls the native entry point that the caller registered.</summary>
        private static unsafe void Invoke(IntPtr proc, IntPtr context)
        {
            ((delegate* unmanaged<IntPtr, void>)proc)(context);
        }

        public static int IKapStopGrab(IntPtr hDev)
        {
            if (!Valid(hDev)) return Result(ErrorInvalidHandle);
            Board b = board;
            b.Grabbing = false;
            if (b.Grabber != null && b.Grabber != Thread.CurrentThread) b.Grabber.Join();
            b.Grabber = null;
            return Result(ErrorOk);
        }

        /// <summary>Waits until the frame being written is complete.</summary>
        public static int IKapWaitGrab(IntPtr hDev)
        {
            if (!Valid(hDev)) return Result(ErrorInvalidHandle);
            lock (board)
            {
                return Result(ErrorOk);
            }
        }

        public static int IKapGetBufferStatus(IntPtr hDev, int frameIndex, ref IKAPBUFFERSTATUS status)
        {
            if (!Valid(hDev) || board.Full == null || frameIndex >= board.Full.Length) return Result(ErrorInvalidParam);
            status.uFull = board.Full[frameIndex];
            return Result(ErrorOk);
        }

        public static int IKapGetBufferAddress(IntPtr hDev, int frameIndex, ref IntPtr address)
        {
            if (!Valid(hDev) || board.Buffers == null || frameIndex >= board.Buffers.Length) return Result(ErrorInvalidParam);
            address = Marshal.UnsafeAddrOfPinnedArrayElement(board.Buffers[frameIndex], 0);
            return Result(ErrorOk);
        }
    }
}
