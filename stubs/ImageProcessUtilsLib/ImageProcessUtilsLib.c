/*
 * Small working replacement for ImageProcessUtilsLib, the native image library that
 * src/AI/Common/MoldedImage calls through DllImport to build network inputs; the original cannot
 * be had. It is written from MoldedImage's calls and follows the managed twins in RawImage
 * (bilinear resize) and MoldedImage (ExtractRGB24AsGray/AsColor). test.sh builds it with the
 * machine's C compiler into libImageProcessUtilsLib.so, which the build copies next to the
 * program. Every function returns 0 on success, or an error code.
 */
#include <math.h>
#include <string.h>

#define ERR_ARGUMENT 1
#define ERR_SIZE 2
#define ERR_RECT 3

/* The values of EnumMeanValueType, EnumScaleValueType, EnumNormalizationType, EnumAxisOrder. */
#define NO_MEAN 0
#define CALC_MEAN_IMAGE 1
#define CALC_MEAN_PER_CHANNEL 2
#define NO_SCALE 0
#define CALC_STD_IMAGE 2
#define CALC_STD_PER_CHANNEL 3
#define NO_MIN_MAX_SCALING 0
#define MIN_MAX_SCALING_IMAGE 1
#define AXIS_CHW 0
#define AXIS_HWC 1

typedef struct
{
    int width;
    int height;
    int channel;
    unsigned char *pData;
} StructImageInfo;

typedef struct
{
    int left;
    int top;
    int width;
    int height;
} StructRect;

typedef struct
{
    int meanValueType;
    float meanR;
    float meanG;
    float meanB;
    int scaleValueType;
    float scaleR;
    float scaleG;
    float scaleB;
    int normalizationType;
    int reverseInputChannels;
    int axisOrder;
} StructExtractInfo;

static int IsValid(const StructImageInfo *img)
{
    return img != NULL && img->pData != NULL && img->width >= 0 && img->height >= 0 && img->channel > 0;
}

static int RectInImage(const StructRect *rect, const StructImageInfo *img)
{
    return rect->left >= 0 && rect->top >= 0 && rect->width >= 0 && rect->height >= 0 &&
        rect->left + rect->width <= img->width && rect->top + rect->height <= img->height;
}

/* Copies height rows of rowBytes bytes between two images with their own row strides. */
static void CopyRows(const unsigned char *src, int srcStride, unsigned char *dst, int dstStride, int rowBytes, int height)
{
    for (int i = 0; i < height; i++)
    {
        memcpy(dst + (size_t)i * dstStride, src + (size_t)i * srcStride, rowBytes);
    }
}

/* Maps destination index i onto the source like RawImage.ResizeBilinear: the lower tap and the
   11-bit fixed point weight of the lower tap (1.0 = 2048). */
static void BilinearTap(int i, float scale, int srcSize, int *tap, short *weight)
{
    float f = (float)((i + 0.5) * scale - 0.5);
    int s = (int)floor(f);
    f -= s;
    if (s < 0)
    {
        f = 0.0f;
        s = 0;
    }
    if (s >= srcSize - 1)
    {
        f = 0.0f;
        s = srcSize - 1;
    }
    *tap = s;
    *weight = (short)lrint((double)((1.0f - f) * 2048));
}

int ResizeBilinear(StructImageInfo *origImg, StructImageInfo *dstImg)
{
    if (!IsValid(origImg) || !IsValid(dstImg) || origImg->channel != dstImg->channel)
    {
        return ERR_ARGUMENT;
    }
    if (origImg->width <= 0 || origImg->height <= 0 || dstImg->width <= 0 || dstImg->height <= 0)
    {
        return ERR_SIZE;
    }

    int channel = origImg->channel;
    int srcStride = origImg->width * channel;
    int dstStride = dstImg->width * channel;
    float scaleX = (float)origImg->width / (float)dstImg->width;
    float scaleY = (float)origImg->height / (float)dstImg->height;
    for (int i = 0; i < dstImg->height; i++)
    {
        int sy;
        short wy0;
        BilinearTap(i, scaleY, origImg->height, &sy, &wy0);
        short wy1 = (short)(2048 - wy0);
        int sy1 = sy + 1 < origImg->height ? sy + 1 : sy;
        const unsigned char *row0 = origImg->pData + (size_t)sy * srcStride;
        const unsigned char *row1 = origImg->pData + (size_t)sy1 * srcStride;
        unsigned char *dst = dstImg->pData + (size_t)i * dstStride;
        for (int j = 0; j < dstImg->width; j++)
        {
            int sx;
            short wx0;
            BilinearTap(j, scaleX, origImg->width, &sx, &wx0);
            short wx1 = (short)(2048 - wx0);
            int sx1 = sx + 1 < origImg->width ? sx + 1 : sx;
            for (int k = 0; k < channel; k++)
            {
                int sum = row0[sx * channel + k] * wx0 * wy0 + row1[sx * channel + k] * wx0 * wy1 +
                    row0[sx1 * channel + k] * wx1 * wy0 + row1[sx1 * channel + k] * wx1 * wy1;
                dst[j * channel + k] = (unsigned char)(sum >> 22);
            }
        }
    }
    return 0;
}

int FillWithPadValue(StructImageInfo *origImg, const unsigned char *padValue)
{
    if (!IsValid(origImg) || padValue == NULL)
    {
        return ERR_ARGUMENT;
    }
    size_t pixels = (size_t)origImg->width * origImg->height;
    for (size_t i = 0; i < pixels; i++)
    {
        memcpy(origImg->pData + i * origImg->channel, padValue, origImg->channel);
    }
    return 0;
}

int CropRect(StructImageInfo *origImg, StructRect *cropRect, StructImageInfo *dstImg)
{
    if (!IsValid(origImg) || !IsValid(dstImg) || cropRect == NULL || origImg->channel != dstImg->channel)
    {
        return ERR_ARGUMENT;
    }
    if (!RectInImage(cropRect, origImg))
    {
        return ERR_RECT;
    }
    if (dstImg->width != cropRect->width || dstImg->height != cropRect->height)
    {
        return ERR_SIZE;
    }
    int channel = origImg->channel;
    const unsigned char *src = origImg->pData + ((size_t)cropRect->top * origImg->width + cropRect->left) * channel;
    CopyRows(src, origImg->width * channel, dstImg->pData, dstImg->width * channel, cropRect->width * channel, cropRect->height);
    return 0;
}

int PasteRect(StructImageInfo *srcImg, StructRect *pasteRect, StructImageInfo *dstImg)
{
    if (!IsValid(srcImg) || !IsValid(dstImg) || pasteRect == NULL || srcImg->channel != dstImg->channel)
    {
        return ERR_ARGUMENT;
    }
    if (!RectInImage(pasteRect, dstImg))
    {
        return ERR_RECT;
    }
    if (srcImg->width != pasteRect->width || srcImg->height != pasteRect->height)
    {
        return ERR_SIZE;
    }
    int channel = dstImg->channel;
    unsigned char *dst = dstImg->pData + ((size_t)pasteRect->top * dstImg->width + pasteRect->left) * channel;
    CopyRows(srcImg->pData, srcImg->width * channel, dst, dstImg->width * channel, pasteRect->width * channel, pasteRect->height);
    return 0;
}

static float PixelRGBToGray(float r, float g, float b)
{
    return 0.299f * r + 0.587f * g + 0.114f * b;
}

/* Channel statistics of a BGR image, as MoldedImage's CalcMean, CalcStd and CalcMinMax. Index 0,
   1, 2 are B, G, R and index 3 the whole image. */
typedef struct
{
    float mean[4];
    float std[4];
    float min[4];
    float max[4];
} Statistics;

static void CalcStatistics(const StructImageInfo *img, const StructExtractInfo *info, Statistics *st)
{
    int size = img->width * img->height;
    const unsigned char *data = img->pData;

    if (info->meanValueType == CALC_MEAN_IMAGE || info->meanValueType == CALC_MEAN_PER_CHANNEL)
    {
        float sum[3] = { 0, 0, 0 };
        for (int i = 0; i < size; i++)
        {
            for (int c = 0; c < 3; c++)
            {
                sum[c] += data[3 * i + c];
            }
        }
        for (int c = 0; c < 3; c++)
        {
            st->mean[c] = sum[c] / size;
        }
    }
    else
    {
        st->mean[0] = info->meanB;
        st->mean[1] = info->meanG;
        st->mean[2] = info->meanR;
    }
    st->mean[3] = PixelRGBToGray(st->mean[2], st->mean[1], st->mean[0]);

    if (info->scaleValueType == CALC_STD_IMAGE || info->scaleValueType == CALC_STD_PER_CHANNEL)
    {
        double sq[4] = { 0, 0, 0, 0 };
        for (int i = 0; i < size; i++)
        {
            for (int c = 0; c < 3; c++)
            {
                double d = data[3 * i + c] - st->mean[c];
                double dImg = data[3 * i + c] - st->mean[3];
                sq[c] += d * d;
                sq[3] += dImg * dImg;
            }
        }
        for (int c = 0; c < 3; c++)
        {
            st->std[c] = (float)sqrt(sq[c] / size);
        }
        /* The image-wide variance pools all three channels around the gray mean. */
        st->std[3] = (float)sqrt(sq[3] / (size * 3.0));
    }
    else
    {
        st->std[0] = info->scaleB;
        st->std[1] = info->scaleG;
        st->std[2] = info->scaleR;
        st->std[3] = PixelRGBToGray(info->scaleR, info->scaleG, info->scaleB);
    }

    if (info->normalizationType != NO_MIN_MAX_SCALING)
    {
        for (int c = 0; c < 4; c++)
        {
            st->min[c] = 255;
            st->max[c] = 0;
        }
        for (int i = 0; i < size * 3; i++)
        {
            int c = i % 3;
            if (data[i] < st->min[c]) st->min[c] = data[i];
            if (data[i] > st->max[c]) st->max[c] = data[i];
            if (data[i] < st->min[3]) st->min[3] = data[i];
            if (data[i] > st->max[3]) st->max[3] = data[i];
        }
        /* The limits go through the same mean and scale steps as the pixel values. */
        for (int c = 0; c < 4; c++)
        {
            if (info->meanValueType != NO_MEAN)
            {
                st->min[c] -= st->mean[c];
                st->max[c] -= st->mean[c];
            }
            if (info->scaleValueType != NO_SCALE)
            {
                st->min[c] /= st->std[c];
                st->max[c] /= st->std[c];
            }
        }
    }
}

static float Convert(float value, const StructExtractInfo *info, float mean, float std, float min, float max)
{
    if (info->meanValueType != NO_MEAN)
    {
        value -= mean;
    }
    if (info->scaleValueType != NO_SCALE)
    {
        value /= std;
    }
    if (info->normalizationType != NO_MIN_MAX_SCALING)
    {
        value = (value - min) / (max - min);
    }
    return value;
}

int ExtractRGB24AsGray(StructImageInfo *srcImg, float *dstDataPtr, StructExtractInfo *extractInfo)
{
    if (!IsValid(srcImg) || dstDataPtr == NULL || extractInfo == NULL || srcImg->channel != 3)
    {
        return ERR_ARGUMENT;
    }
    Statistics st;
    CalcStatistics(srcImg, extractInfo, &st);
    int size = srcImg->width * srcImg->height;
    for (int i = 0; i < size; i++)
    {
        const unsigned char *p = srcImg->pData + 3 * i;
        float gray = PixelRGBToGray(p[2], p[1], p[0]);
        dstDataPtr[i] = Convert(gray, extractInfo, st.mean[3], st.std[3], st.min[3], st.max[3]);
    }
    return 0;
}

int ExtractRGB24AsColor(StructImageInfo *srcImg, float *dstDataPtr, StructExtractInfo *extractInfo)
{
    if (!IsValid(srcImg) || dstDataPtr == NULL || extractInfo == NULL || srcImg->channel != 3)
    {
        return ERR_ARGUMENT;
    }
    if (extractInfo->axisOrder != AXIS_CHW && extractInfo->axisOrder != AXIS_HWC)
    {
        return ERR_ARGUMENT;
    }
    Statistics st;
    CalcStatistics(srcImg, extractInfo, &st);
    int size = srcImg->width * srcImg->height;
    for (int c = 0; c < 3; c++)
    {
        /* Image-wide settings use the index 3 statistics for every channel. */
        float mean = extractInfo->meanValueType == CALC_MEAN_IMAGE ? st.mean[3] : st.mean[c];
        float std = extractInfo->scaleValueType == CALC_STD_IMAGE ? st.std[3] : st.std[c];
        int whole = extractInfo->normalizationType == MIN_MAX_SCALING_IMAGE;
        float min = whole ? st.min[3] : st.min[c];
        float max = whole ? st.max[3] : st.max[c];
        /* The source is BGR; without reversal the output channels are R, G, B. */
        int outC = extractInfo->reverseInputChannels ? c : 2 - c;
        for (int i = 0; i < size; i++)
        {
            float value = Convert(srcImg->pData[3 * i + c], extractInfo, mean, std, min, max);
            if (extractInfo->axisOrder == AXIS_CHW)
            {
                dstDataPtr[outC * size + i] = value;
            }
            else
            {
                dstDataPtr[3 * i + outC] = value;
            }
        }
    }
    return 0;
}
