// Plain stand-in for MyCamera of the Hikvision MVS camera SDK (MvCamCtrl.NET), which drives a
// device and cannot be had. It offers one GigE camera, serial "HIK00001". The camera keeps the
// enum and float values it is given; with TriggerMode 0 it runs free, otherwise each
// "TriggerSoftware" command makes one frame (a TriggerSource other than software waits for a line
// signal that never comes). Frames are Width x Height Mono8 (640 x 480), pixel (x, y) of frame n
// being (x + y + n) mod 256, and are handed out by MV_CC_GetOneFrameTimeout_NET.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace MvCamCtrl.NET
{
    public class MyCamera
    {
        public const int MV_OK = 0;
        public const uint MV_GIGE_DEVICE = 0x1;
        public const uint MV_USB_DEVICE = 0x4;
        public const int MV_E_HANDLE = unchecked((int)0x80000000);
        public const int MV_E_SUPPORT = unchecked((int)0x80000001);
        public const int MV_E_BUFOVER = unchecked((int)0x80000002);
        public const int MV_E_CALLORDER = unchecked((int)0x80000003);
        public const int MV_E_PARAMETER = unchecked((int)0x80000004);
        public const int MV_E_RESOURCE = unchecked((int)0x80000005);
        public const int MV_E_NODATA = unchecked((int)0x80000006);
        public const int MV_E_PRECONDITION = unchecked((int)0x80000007);
        public const int MV_E_VERSION = unchecked((int)0x80000008);
        public const int MV_E_NOENOUGH_BUF = unchecked((int)0x80000009);
        public const int MV_E_UNKNOW = unchecked((int)0x8000000A);
        public const int MV_E_GC_GENERIC = unchecked((int)0x8000000B);
        public const int MV_E_GC_ACCESS = unchecked((int)0x8000000C);
        public const int MV_E_ACCESS_DENIED = unchecked((int)0x8000000D);
        public const int MV_E_BUSY = unchecked((int)0x8000000E);
        public const int MV_E_NETER = unchecked((int)0x8000000F);

        public enum MV_CAM_ACQUISITION_MODE : uint { MV_ACQ_MODE_CONTINUOUS = 2 }

        public enum MV_CAM_TRIGGER_MODE : uint { MV_TRIGGER_MODE_OFF = 0 }

        public enum MV_CAM_TRIGGER_SOURCE : uint { MV_TRIGGER_SOURCE_SOFTWARE = 7 }

        public enum MvGvspPixelType { PixelType_Gvsp_Undefined = -1, PixelType_Gvsp_Mono8 = 0x01080001 }

        [StructLayout(LayoutKind.Sequential)]
        public struct MV_CC_DEVICE_INFO_LIST
        {
            public uint nDeviceNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public IntPtr[] pDeviceInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SPECIAL_INFO
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] stGigEInfo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] stUsb3VInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MV_CC_DEVICE_INFO
        {
            public uint nTLayerType;
            public SPECIAL_INFO SpecialInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MV_GIGE_DEVICE_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string chSerialNumber;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MV_USB3_DEVICE_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string chSerialNumber;
        }

        public struct MV_FRAME_OUT_INFO_EX
        {
            public ushort nWidth;
            public ushort nHeight;
            public MvGvspPixelType enPixelType;
            public uint nFrameLen;
        }

        public struct MVCC_INTVALUE
        {
            public uint nCurValue;
        }

        private static IntPtr deviceInfo;
        private readonly Dictionary<string, double> values = new Dictionary<string, double>
        {
            ["Width"] = 640, ["Height"] = 480, ["TriggerMode"] = 0, ["TriggerSource"] = 0,
        };
        private readonly SemaphoreSlim triggers = new SemaphoreSlim(0);
        private bool created, open, grabbing;
        private int frameNumber;

        /// <summary>
        /// Unlike the SDK, which looks for connected cameras on the transport layers named in
        /// nTLayerType, this stub always offers the same single GigE device when the GigE bit is
        /// set, and no device otherwise. The device info is built once and then reused.
        /// </summary>
        public static int MV_CC_EnumDevices_NET(uint nTLayerType, ref MV_CC_DEVICE_INFO_LIST stDeviceList)
        {
            if (deviceInfo == IntPtr.Zero)
            {
                var gige = new MV_GIGE_DEVICE_INFO { chSerialNumber = "HIK00001" };
                var info = new MV_CC_DEVICE_INFO
                {
                    nTLayerType = MV_GIGE_DEVICE,
                    SpecialInfo = new SPECIAL_INFO { stGigEInfo = StructToBytes(gige, 64), stUsb3VInfo = new byte[64] },
                };
                deviceInfo = Marshal.AllocHGlobal(Marshal.SizeOf<MV_CC_DEVICE_INFO>());
                Marshal.StructureToPtr(info, deviceInfo, false);
            }
            stDeviceList.pDeviceInfo = new IntPtr[256];
            stDeviceList.nDeviceNum = (nTLayerType & MV_GIGE_DEVICE) != 0 ? 1u : 0u;
            stDeviceList.pDeviceInfo[0] = deviceInfo;
            return MV_OK;
        }

        public static object ByteToStruct(byte[] bytes, Type type)
        {
            IntPtr p = Marshal.AllocHGlobal(Math.Max(bytes.Length, Marshal.SizeOf(type)));
            try
            {
                Marshal.Copy(bytes, 0, p, bytes.Length);
                return Marshal.PtrToStructure(p, type);
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        private static byte[] StructToBytes(object value, int size)
        {
            var bytes = new byte[size];
            IntPtr p = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(value, p, false);
            Marshal.Copy(p, bytes, 0, size);
            Marshal.FreeHGlobal(p);
            return bytes;
        }

        /// <summary>
        /// The device info argument is ignored here. The SDK creates a handle for the device it is
        /// given.
        /// </summary>
        public int MV_CC_CreateDevice_NET(ref MV_CC_DEVICE_INFO stDevInfo)
        {
            created = true;
            return MV_OK;
        }

        public int MV_CC_OpenDevice_NET()
        {
            if (!created) return MV_E_CALLORDER;
            open = true;
            return MV_OK;
        }

        public int MV_CC_CloseDevice_NET()
        {
            open = grabbing = false;
            return MV_OK;
        }

        public int MV_CC_DestroyDevice_NET()
        {
            created = false;
            return MV_OK;
        }

        public int MV_CC_StartGrabbing_NET()
        {
            if (!open) return MV_E_CALLORDER;
            grabbing = true;
            return MV_OK;
        }

        public int MV_CC_SetEnumValue_NET(string strKey, uint nValue)
        {
            return Set(strKey, nValue);
        }

        public int MV_CC_SetFloatValue_NET(string strKey, float fValue)
        {
            return Set(strKey, fValue);
        }

        /// <summary>
        /// PayloadSize is always computed here as Width times Height, the size of a Mono8 frame. A
        /// real camera reports its own payload size, which need not equal that.
        /// </summary>
        public int MV_CC_GetIntValue_NET(string strKey, ref MVCC_INTVALUE pstValue)
        {
            if (!open) return MV_E_CALLORDER;
            if (strKey == "PayloadSize")
            {
                pstValue.nCurValue = (uint)(values["Width"] * values["Height"]);
                return MV_OK;
            }
            if (!values.TryGetValue(strKey, out double v)) return MV_E_SUPPORT;
            pstValue.nCurValue = (uint)v;
            return MV_OK;
        }

        public int MV_CC_SetCommandValue_NET(string strKey)
        {
            if (strKey != "TriggerSoftware") return MV_E_SUPPORT;
            if (!grabbing || values["TriggerMode"] == 0 || values["TriggerSource"] != 7) return MV_E_PRECONDITION;
            triggers.Release();
            return MV_OK;
        }

        /// <summary>
        /// Frames are made up here rather than read from a sensor. In free-running mode one arrives
        /// after a fixed 20 ms, whatever nMsec says. In trigger mode the call waits up to nMsec for
        /// a software trigger.
        /// </summary>
        public int MV_CC_GetOneFrameTimeout_NET(IntPtr pData, uint nDataSize, ref MV_FRAME_OUT_INFO_EX pFrameInfo, int nMsec)
        {
            if (!grabbing) return MV_E_CALLORDER;
            if (values["TriggerMode"] == 0)
            {
                Thread.Sleep(20);
            }
            else if (!triggers.Wait(nMsec))
            {
                return MV_E_NODATA;
            }
            int width = (int)values["Width"], height = (int)values["Height"];
            if (nDataSize < width * height) return MV_E_NOENOUGH_BUF;
            int n = frameNumber++;
            var frame = new byte[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    frame[y * width + x] = (byte)(x + y + n);
                }
            }
            Marshal.Copy(frame, 0, pData, frame.Length);
            pFrameInfo.nWidth = (ushort)width;
            pFrameInfo.nHeight = (ushort)height;
            pFrameInfo.enPixelType = MvGvspPixelType.PixelType_Gvsp_Mono8;
            pFrameInfo.nFrameLen = (uint)frame.Length;
            return MV_OK;
        }

        /// <summary>
        /// Any key is accepted and stored here. The SDK fails for a feature name that the camera
        /// does not have.
        /// </summary>
        private int Set(string key, double value)
        {
            if (!open) return MV_E_CALLORDER;
            values[key] = value;
            return MV_OK;
        }
    }
}
