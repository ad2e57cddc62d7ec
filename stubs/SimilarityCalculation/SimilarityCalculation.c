/*
 * Plain stand-in for SimilarityCalculation, the native SIFT and MS-SSIM image similarity library
 * that 017_AICommon Tools/ImageSimilarityCalcHelper calls through DllImport; the original cannot
 * be had and those algorithms would outgrow their one caller. Both entry points report that no
 * similarity was computed (false, similarity 0), which CalcSimilarity hands on to its caller.
 * test.sh builds it into libSimilarityCalculation.so.
 */
#include <stdbool.h>

typedef struct
{
    int width;
    int height;
    int channel;
} StructCppImgInfo;

bool SIFTCalcuSimilarity(const unsigned char *image1, const unsigned char *image2, StructCppImgInfo imgInfo1, StructCppImgInfo imgInfo2, float *similarity)
{
    *similarity = 0;
    return false;
}

bool MSSSIMAddSIFTCalcuSimilarity(const unsigned char *image1, const unsigned char *image2, StructCppImgInfo imgInfo1, StructCppImgInfo imgInfo2, float *similarity)
{
    *similarity = 0;
    return false;
}
