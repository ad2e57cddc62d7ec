/*
 * Masks an image to the region inside given contours. Each contour is scan-filled into a boolean
 * mask the size of the image, the mask is grown by a square kernel through two one-dimensional
 * dilation passes, and every pixel still outside the mask has its bytes zeroed in the image's own
 * buffer. The mask is indexed row-major as y * width + x, and mask entry i is cleared at byte
 * offset i * BytesPerPixel, so pixel rows are taken to be packed with no padding.
 */
using System;
using System.Collections.Generic;

namespace AI.Common
{
    /// <summary>
    /// 深度网络输入图像的工具方法
    /// </summary>
    public static class InferenceNetworkUtils
    {
        /// <summary>
        /// Keeps the pixels inside the contours (outline included), grown by a square kernel of
        /// kernelSize pixels, and sets every other pixel to 0. Null or empty contours leave the
        /// image as it is.
        /// </summary>
        public static void GenMaskOnImageAccordingToContours(RawImage image, Point2D[][] contours, int kernelSize)
        {
            if (contours == null || contours.Length == 0)
            {
                return;
            }

            int width = image.Width;
            int height = image.Height;
            bool[] mask = new bool[width * height];
            foreach (Point2D[] contour in contours)
            {
                if (contour != null && contour.Length > 0)
                {
                    // All contours are combined into one shared mask, so overlapping contours
                    // simply merge.
                    FillPolygon(mask, width, height, contour);
                }
            }

            // A kernel of 5 gives radius 2, which grows the mask by 2 pixels on every side (a 5x5
            // square). An even kernel such as 4 also gives radius 2 and so acts like 5, and
            // kernels of 0 or 1 skip dilation.
            int radius = kernelSize / 2;
            if (radius > 0)
            {
                // A horizontal pass followed by a vertical pass on its result equals one dilation
                // by the full square, but costs only about 2 * radius steps per set pixel instead
                // of radius squared.
                mask = Dilate(mask, width, height, radius, true);
                mask = Dilate(mask, width, height, radius, false);
            }

            int bytesPerPixel = image.BytesPerPixel;
            byte[] data = image.DataBuffer;
            for (int i = 0; i < mask.Length; i++)
            {
                if (!mask[i])
                {
                    // Zeroes every channel of the pixel, not just the first byte.
                    Array.Clear(data, i * bytesPerPixel, bytesPerPixel);
                }
            }
        }

        private static void FillPolygon(bool[] mask, int width, int height, Point2D[] polygon)
        {
            int count = polygon.Length;
            // Marks each listed point inside the image, so the outline counts as inside even where
            // the scanline fill below rounds it off.
            foreach (Point2D p in polygon)
            {
                if (p.X >= 0 && p.X < width && p.Y >= 0 && p.Y < height)
                {
                    mask[p.Y * width + p.X] = true;
                }
            }

            var crossings = new List<double>();
            for (int y = 0; y < height; y++)
            {
                crossings.Clear();
                // j trails i, so every edge is visited once, including the closing edge from the
                // last point back to the first.
                for (int i = 0, j = count - 1; i < count; j = i++)
                {
                    Point2D a = polygon[j];
                    Point2D b = polygon[i];
                    // The half-open test counts an edge from its lower y up to but not including
                    // its upper y, so a shared vertex is counted once and horizontal edges are
                    // never counted. For example, the edge from (0,0) to (4,4) crosses row 2 at x
                    // = 2.
                    if ((a.Y <= y && y < b.Y) || (b.Y <= y && y < a.Y))
                    {
                        crossings.Add(a.X + (double)(y - a.Y) * (b.X - a.X) / (b.Y - a.Y));
                    }
                }
                crossings.Sort();
                // Sorted crossings pair up as entry and exit (even-odd rule); an odd crossing left
                // over is ignored.
                for (int k = 0; k + 1 < crossings.Count; k += 2)
                {
                    // Fills only the pixels between the pair, clamped to the image; crossings 1.5
                    // and 4.2 fill x from 2 to 4.
                    int from = Math.Max(0, (int)Math.Ceiling(crossings[k]));
                    int to = Math.Min(width - 1, (int)Math.Floor(crossings[k + 1]));
                    for (int x = from; x <= to; x++)
                    {
                        mask[y * width + x] = true;
                    }
                }
            }
        }

        private static bool[] Dilate(bool[] mask, int width, int height, int radius, bool horizontal)
        {
            // Marks go into a fresh array, so pixels set in this pass do not spread any further
            // within the same pass.
            bool[] result = new bool[mask.Length];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (!mask[y * width + x])
                    {
                        continue;
                    }
                    // The span is clamped to the image; with radius 2, a pixel at x = 0 spreads to
                    // x = 0 through 2.
                    int from = Math.Max(0, (horizontal ? x : y) - radius);
                    int to = Math.Min((horizontal ? width : height) - 1, (horizontal ? x : y) + radius);
                    for (int n = from; n <= to; n++)
                    {
                        result[horizontal ? y * width + n : n * width + x] = true;
                    }
                }
            }
            return result;
        }
    }
}
