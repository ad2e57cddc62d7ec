/*
 * Static helpers that convert between Halcon objects and plain .NET data: a region outline to a
 * point list, a region to its connected parts, and a byte buffer to a single-channel byte image.
 * The methods share no state and can be called in any order.
 */
using HalconDotNet;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace AI.DeepLearning
{
    public class HalconTools
    {
        /// <summary>
        /// Traces the region border as an XLD contour and passes its row and column tuples to
        /// RowToArrD through HTuple's implicit double[] conversion.
        /// </summary>
        public static List<Point> GetRegionXld(HObject OutRegions)
        {
            HObject RegionBorder;
            HOperatorSet.GenContourRegionXld(OutRegions, out RegionBorder, "center");

            HTuple Row, Column;
            HOperatorSet.GetContourXld(RegionBorder, out Row, out Column);
            return RowToArrD(Row, Column);
        }

        /// <summary>
        /// Pairs entries up to the shorter array's length and truncates toward zero; X takes the
        /// row and Y the column, so row 12.7 with column 3.2 gives (12, 3).
        /// </summary>
        public static List<Point> RowToArrD(double[] row, double[] column)
        {
            int count = Math.Min(row.Length, column.Length);
            var listt = new List<Point>();
            for (int i = 0; i < count; i++)
            {
                listt.Add(new Point
                {
                    X = (int)row[i],
                    Y = (int)column[i]
                });
            }
            return listt;
        }

        /// <summary>
        /// HObject indexing starts at 1, hence i + 1 for the i-th connected component.
        /// </summary>
        public static List<HObject> AreaPrimary(HObject hObject)
        {
            List<HObject> hObjectList = new List<HObject>();
            HOperatorSet.Connection(hObject, out HObject ConnectedRegions);
            for (int i = 0; i < ConnectedRegions.CountObj(); i++)
            {
                hObjectList.Add(ConnectedRegions[i + 1]);
            }
            return hObjectList;
        }

        /// <summary>
        /// The buffer is read as width times height bytes, one channel. GenImage1 copies the pixels
        /// into the new image, so the unmanaged copy can be freed before returning.
        /// </summary>
        public static HalconDotNet.HObject GetHalconImage(byte[] imageData, int width, int height)
        {//byte[]->HObject
            int size = imageData.Length;
            IntPtr handle = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.Copy(imageData, 0, handle, size);
            HalconDotNet.HOperatorSet.GenImage1(out HObject v_valueImage, "byte", width, height, handle);
            if (handle != IntPtr.Zero)
                System.Runtime.InteropServices.Marshal.FreeHGlobal(handle);
            return v_valueImage;
        }
    }
}
