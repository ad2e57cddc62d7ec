/*
 * Value type carrying one captured frame: a managed copy of the bytes, the size and byte length,
 * the bit width, and the native buffer pointer. Assigning the struct copies its fields, but the
 * Buffer array stays shared between the copies.
 */
using System;
using System.ComponentModel;

namespace AI.Cameras.Entitys
{
    public struct ImageStuct
    {
        /// <summary>图片Byte数组</summary>
        public byte[] Buffer;
        /// <summary>图片宽度</summary>
        public int Width;
        /// <summary>图片高度</summary>
        public int Height;
        /// <summary>图片尺寸（单位：byte）</summary>
        public int Size;
        /// <summary>Halcon图片Bitmap文件流</summary>
        public string Type;
        /// <summary>位宽</summary>
        [Description("位宽")]
        public int Bits;
        /// <summary>数组长度</summary>
        public Int32 ByteLenght;
        /// <summary>数组指针</summary>
        public IntPtr IntPtr;

        /// <summary>释放图片缓存</summary>
        internal void Dispose()
        {
            if (Buffer != null)
            {
            }
        }
    }

}
