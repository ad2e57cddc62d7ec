/*
 * Small working replacement for SimilarityCalculation, the native SIFT and MS-SSIM image
 * similarity library that src/AI/Common/Tools/ImageSimilarityCalcHelper calls through DllImport;
 * the original cannot be had. Both entry points compare the grey values of the two images by
 * their structural similarity (SSIM, the mean over 8x8 blocks): SIFTCalcuSimilarity at full
 * size, MSSSIMAddSIFTCalcuSimilarity averaged over the full size and up to four halvings of it.
 * They answer true with the value, or false with 0 where the images differ in size or have a
 * channel count other than 1, 3 (Bgr) or 4 (Bgra). test.sh builds it into libSimilarityCalculation.so.
 */
#include <stdbool.h>
#include <stdlib.h>

typedef struct
{
    int width;
    int height;
    int channel;
} StructCppImgInfo;

static float *ToGrey(const unsigned char *image, StructCppImgInfo info)
{
    int count = info.width * info.height;
    float *grey = malloc(sizeof(float) * count);
    for (int i = 0; i < count; i++)
    {
        const unsigned char *pixel = image + (size_t)i * info.channel;
        grey[i] = info.channel == 1 ? pixel[0] : 0.114f * pixel[0] + 0.587f * pixel[1] + 0.299f * pixel[2];
    }
    return grey;
}

static double Ssim(const float *a, const float *b, int width, int height)
{
    const double c1 = 6.5025, c2 = 58.5225; /* (0.01 * 255)^2, (0.03 * 255)^2 */
    double total = 0;
    int blocks = 0;
    for (int top = 0; top < height; top += 8)
    {
        for (int left = 0; left < width; left += 8)
        {
            double sumA = 0, sumB = 0, sumAA = 0, sumBB = 0, sumAB = 0;
            int n = 0;
            for (int y = top; y < top + 8 && y < height; y++)
            {
                for (int x = left; x < left + 8 && x < width; x++, n++)
                {
                    double va = a[y * width + x], vb = b[y * width + x];
                    sumA += va; sumB += vb; sumAA += va * va; sumBB += vb * vb; sumAB += va * vb;
                }
            }
            double meanA = sumA / n, meanB = sumB / n;
            double varA = sumAA / n - meanA * meanA, varB = sumBB / n - meanB * meanB, cov = sumAB / n - meanA * meanB;
            total += (2 * meanA * meanB + c1) * (2 * cov + c2) / ((meanA * meanA + meanB * meanB + c1) * (varA + varB + c2));
            blocks++;
        }
    }
    return total / blocks;
}

/* Halves the grey image in place by averaging each 2x2 block. */
static void Halve(float *grey, int *width, int *height)
{
    int w = *width / 2, h = *height / 2;
    for (int y = 0; y < h; y++)
    {
        for (int x = 0; x < w; x++)
        {
            const float *row = grey + (size_t)2 * y * *width + 2 * x;
            grey[y * w + x] = (row[0] + row[1] + row[*width] + row[*width + 1]) / 4;
        }
    }
    *width = w;
    *height = h;
}

static bool Compare(const unsigned char *image1, const unsigned char *image2, StructCppImgInfo info1, StructCppImgInfo info2, int scales, float *similarity)
{
    *similarity = 0;
    bool fits1 = info1.channel == 1 || info1.channel == 3 || info1.channel == 4;
    bool fits2 = info2.channel == 1 || info2.channel == 3 || info2.channel == 4;
    if (!fits1 || !fits2 || info1.width != info2.width || info1.height != info2.height || info1.width <= 0 || info1.height <= 0)
    {
        return false;
    }
    float *grey1 = ToGrey(image1, info1), *grey2 = ToGrey(image2, info2);
    int width = info1.width, height = info1.height, done = 0;
    double total = 0;
    while (done < scales && (done == 0 || (width >= 8 && height >= 8)))
    {
        total += Ssim(grey1, grey2, width, height);
        done++;
        int w = width, h = height;
        Halve(grey1, &w, &h);
        Halve(grey2, &width, &height);
    }
    free(grey1);
    free(grey2);
    *similarity = (float)(total / done);
    return true;
}

bool SIFTCalcuSimilarity(const unsigned char *image1, const unsigned char *image2, StructCppImgInfo imgInfo1, StructCppImgInfo imgInfo2, float *similarity)
{
    return Compare(image1, image2, imgInfo1, imgInfo2, 1, similarity);
}

bool MSSSIMAddSIFTCalcuSimilarity(const unsigned char *image1, const unsigned char *image2, StructCppImgInfo imgInfo1, StructCppImgInfo imgInfo2, float *similarity)
{
    return Compare(image1, image2, imgInfo1, imgInfo2, 5, similarity);
}
