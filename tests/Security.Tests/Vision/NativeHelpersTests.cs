/*
 * Checks two image helpers on generated pictures. ImageSimilarityCalcHelper scores a pair of
 * images through an out value. UsImageRegionSegHelper finds the box around the bright part of a
 * frame. Pattern fills a BGR image with seeded random bytes, so the same seed always gives the
 * same picture.
 */
using AI.Common;
using AI.Common.Tools;
using Xunit;

namespace Security.Tests.Vision;

public class NativeHelpersTests
{
    private static RawImage Pattern(int width, int height, int seed)
    {
        var random = new Random(seed);
        var data = new byte[width * height * 3];
        random.NextBytes(data);
        return new RawImage(data, width, height, EnumColorType.Bgr);
    }

    [Fact]
    public void SimilarityOfAnImageToItsCopyIsNearOneAndToAnotherLower()
    {
        var image = Pattern(64, 48, 1);
        // A byte-for-byte copy held in a separate buffer.
        var copy = new RawImage((byte[])image.DataBuffer.Clone(), 64, 48, EnumColorType.Bgr);

        Assert.True(ImageSimilarityCalcHelper.CalcSimilarity(image, copy, EnumSimilaritySolutions.MSSSIMAddSIFT, out var same));
        Assert.InRange(same, 0.999f, 1.001f);
        // A different seed gives unrelated noise, which scores well below the copy.
        Assert.True(ImageSimilarityCalcHelper.CalcSimilarity(image, Pattern(64, 48, 2), EnumSimilaritySolutions.MSSSIMAddSIFT, out var other));
        Assert.InRange(other, -1f, 0.5f);
        // With solution value 1, the colour image against its Gray8 clone still scores near 1.
        Assert.True(ImageSimilarityCalcHelper.CalcSimilarity(image, image.Clone(EnumColorType.Gray8), (EnumSimilaritySolutions)1, out var grey));
        Assert.InRange(grey, 0.99f, 1.001f);

        // Images of different widths are refused: the call returns false and the score is 0.
        Assert.False(ImageSimilarityCalcHelper.CalcSimilarity(image, Pattern(32, 48, 1), EnumSimilaritySolutions.MSSSIMAddSIFT, out var none));
        Assert.Equal(0, none);
    }

    [Fact]
    public void TheImagedRegionIsTheBoxOfTheBrightPixels()
    {
        var frame = new byte[40 * 30 * 4];
        // Cloned before painting, so this frame stays all zeros.
        var black = new RawImage((byte[])frame.Clone(), 40, 30, EnumColorType.Bgra);
        for (int y = 5; y < 25; y++)
        {
            for (int x = 10; x < 22; x++)
            {
                // Sets B, G and R to 200 for x 10..21 and y 5..24, leaving alpha at 0, which gives
                // the box at (10, 5) with width 12 and height 20.
                frame.AsSpan((y * 40 + x) * 4, 3).Fill(200);
            }
        }

        Assert.True(UsImageRegionSegHelper.CropWithCvCore(new RawImage(frame, 40, 30, EnumColorType.Bgra), out var region));
        Assert.Equal(new Rect(10, 5, 12, 20), region);
        // With no bright pixels the call returns false and reports the whole frame.
        Assert.False(UsImageRegionSegHelper.CropWithCvCore(black, out var whole));
        Assert.Equal(new Rect(0, 0, 40, 30), whole);
    }
}
