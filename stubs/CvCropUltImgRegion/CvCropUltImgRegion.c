/*
 * Plain stand-in for CvCropUltImgRegion, the native routine that finds the imaged region of an
 * ultrasound frame, called through DllImport by 017_AICommon Tools/UsImageRegionSegHelper; the
 * original cannot be had and would outgrow its one caller. CropImage reports that no region was
 * found (false), so CropWithCvCore falls back to the whole frame as its code provides.
 * test.sh builds it into libCvCropUltImgRegion.so.
 */
#include <stdbool.h>

bool CropImage(const unsigned char *srcImgData, const int *imgInfoIn, int *rectInfoOut)
{
    return false;
}
