/*
 * Small working replacement for CvCropUltImgRegion, the native routine that finds the imaged
 * region of an ultrasound frame, called through DllImport by
 * src/AI/Common/Tools/UsImageRegionSegHelper; the original cannot be had. CropImage reads the frame as
 * imgInfoIn gives it (width, height, stride, bytes per pixel, Bgr or Bgra) and writes to
 * rectInfoOut (x, y, width, height) the bounding box of the pixels whose grey value is above a
 * fixed threshold; it answers false when there are none, so CropWithCvCore keeps the whole frame.
 * test.sh builds it into libCvCropUltImgRegion.so.
 */
#include <stdbool.h>

#define BRIGHT_THRESHOLD 20

bool CropImage(const unsigned char *srcImgData, const int *imgInfoIn, int *rectInfoOut)
{
    int width = imgInfoIn[0], height = imgInfoIn[1], stride = imgInfoIn[2], bytesPerPixel = imgInfoIn[3];
    int left = width, top = height, right = -1, bottom = -1;
    if (bytesPerPixel < 3)
    {
        return false;
    }
    for (int y = 0; y < height; y++)
    {
        for (int x = 0; x < width; x++)
        {
            const unsigned char *pixel = srcImgData + (long)y * stride + (long)x * bytesPerPixel;
            if (0.114f * pixel[0] + 0.587f * pixel[1] + 0.299f * pixel[2] > BRIGHT_THRESHOLD)
            {
                if (x < left) left = x;
                if (x > right) right = x;
                if (y < top) top = y;
                if (y > bottom) bottom = y;
            }
        }
    }
    if (right < 0)
    {
        return false;
    }
    rectInfoOut[0] = left;
    rectInfoOut[1] = top;
    rectInfoOut[2] = right - left + 1;
    rectInfoOut[3] = bottom - top + 1;
    return true;
}
