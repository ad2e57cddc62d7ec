// Plain stand-in for HObject of HalconDotNet (see HTuple.cs): a list of iconic elements, each an
// image, a region or an XLD contour. A new HObject is uninitialised until an operator fills it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace HalconDotNet
{
    public class HObject : IDisposable
    {
        internal HIconic[] Items;

        public HObject()
        {
        }

        internal HObject(IEnumerable<HIconic> items)
        {
            Items = items.ToArray();
        }

        /// <summary>1-based, as HALCON counts objects.</summary>
        public HObject this[int index] => new HObject(new[] { Valid()[index - 1] });

        public int CountObj()
        {
            return Items?.Length ?? 0;
        }

        public HObject Clone()
        {
            return new HObject(Valid());
        }

        public void Dispose()
        {
            Items = null;
        }

        internal HIconic[] Valid()
        {
            return Items ?? throw new HOperatorException("iconic object not initialized");
        }
    }

    /// <summary>
    /// One iconic element. An image has Width, Height, Type ("byte" or "real") and one array of
    /// pixel values per channel; a region has its pixels (row, column), sorted and distinct; an
    /// XLD contour has its points.
    /// </summary>
    internal sealed class HIconic
    {
        public int Width;
        public int Height;
        public string Type;
        public double[][] Channels;
        public (int Row, int Col)[] Points;
        public double[] Rows;
        public double[] Cols;
        private Array pinned;

        public static HIconic Image(int width, int height, string type, params double[][] channels)
        {
            return new HIconic { Width = width, Height = height, Type = type, Channels = channels };
        }

        public static HIconic Region(IEnumerable<(int Row, int Col)> points)
        {
            return new HIconic { Points = points.Distinct().OrderBy(p => p.Row).ThenBy(p => p.Col).ToArray() };
        }

        public bool IsImage => Channels != null;

        public bool IsRegion => Points != null;

        /// <summary>The first channel, pinned for as long as this element lives.</summary>
        public IntPtr Pointer()
        {
            if (pinned == null)
            {
                double[] values = Channels[0];
                if (Type == "byte")
                {
                    var bytes = GC.AllocateArray<byte>(values.Length, pinned: true);
                    for (int i = 0; i < values.Length; i++) bytes[i] = (byte)values[i];
                    pinned = bytes;
                }
                else
                {
                    var floats = GC.AllocateArray<float>(values.Length, pinned: true);
                    for (int i = 0; i < values.Length; i++) floats[i] = (float)values[i];
                    pinned = floats;
                }
            }
            return Marshal.UnsafeAddrOfPinnedArrayElement(pinned, 0);
        }
    }
}
