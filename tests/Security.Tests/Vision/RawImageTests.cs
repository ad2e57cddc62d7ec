/*
 * Checks RawImage's pixel handling: loading row-padded buffers, cropping and pasting rectangles,
 * resizing with three methods, converting between colour types, and serializing images. Each fact
 * builds a tiny image with hand-computed bytes and compares DataBuffer with the expected array.
 * The last fact also round-trips mixed values through AIStreamWriter and AIStreamReader over one
 * MemoryStream.
 */
using AI.Common;
using AI.Common.Tools;
using Xunit;

namespace Security.Tests.Vision;

public class RawImageTests
{
    [Fact]
    public void PaddedRowsAreUnpackedAndCropsTakeTheirRows()
    {
        // 3 Bgr pixels are 9 bytes a row, padded to 12; each byte holds 10 * row + its column.
        var padded = new byte[24];
        for (int row = 0; row < 2; row++)
        {
            for (int col = 0; col < 9; col++)
            {
                padded[row * 12 + col] = (byte)(10 * row + col);
            }
        }
        // 24 bytes for a 3x2 Bgr image means 12-byte rows, so the 3 padding bytes per row must be
        // dropped, leaving 18.
        var image = new RawImage(padded, 3, 2, EnumColorType.Bgr);
        Assert.Equal(18, image.ByteCount);

        var crop = image.CropRect(new Rect(1, 1, 2, 1));
        // Bytes 13 to 18 are pixels 1 and 2 of row 1, read from the unpadded data.
        Assert.Equal(new byte[] { 13, 14, 15, 16, 17, 18 }, crop.DataBuffer);

        // A 1x1 pixel pasted at column 2 of row 0 lands on bytes 6 to 8.
        image.PasteRect(new RawImage(new byte[] { 1, 2, 3 }, 1, 1, EnumColorType.Bgr), new Rect(2, 0, 1, 1));
        Assert.Equal(new byte[] { 1, 2, 3 }, image.DataBuffer[6..9]);
        // A 2-wide rectangle from column 2 runs past the 3-pixel width.
        Assert.Throws<ArgumentOutOfRangeException>(() => image.CropRect(new Rect(2, 0, 2, 1)));
        // 20 bytes fits neither the tight 18-byte layout nor the padded 24-byte one.
        Assert.Throws<ArgumentOutOfRangeException>(() => new RawImage(new byte[20], 3, 2, EnumColorType.Bgr));
    }

    [Fact]
    public void ResizeKeepsTheEdges()
    {
        var image = new RawImage(new byte[] { 0, 30, 60, 90, 120, 150, 180, 210 }, 4, 2, EnumColorType.Gray8);
        Assert.Equal(image.DataBuffer, image.Resize(4, 2, EnumResizeMethod.Bilinear).DataBuffer);

        var larger = image.Resize(8, 4, EnumResizeMethod.Bilinear);
        // Doubling the width keeps the corner values 0 and 90, and interior samples step by 15,
        // half the source step of 30.
        Assert.Equal(new byte[] { 0, 7, 22, 37, 52, 67, 82, 90 }, larger.DataBuffer[0..8]);
        // Bytes 24 to 31 are the last of four rows and match source row 1.
        Assert.Equal(new byte[] { 120, 127, 142, 157, 172, 187, 202, 210 }, larger.DataBuffer[24..32]);

        var nearest = image.Resize(2, 1, EnumResizeMethod.NearestNeighbor);
        // Halving picks source columns 0 and 2 of the top row.
        Assert.Equal(new byte[] { 0, 60 }, nearest.DataBuffer);

        // A sharp dark-to-bright step: the cubic over- and undershoot is held within 0..255.
        var step = new RawImage(Enumerable.Range(0, 64).Select(i => (byte)(i % 8 < 4 ? 0 : 255)).ToArray(), 8, 8, EnumColorType.Gray8);
        var cubic = step.Resize(16, 16, EnumResizeMethod.Cubic);
        // Row 8, column 0 sits in a dark band, and column 15 sits in a bright one.
        Assert.Equal(0, cubic.DataBuffer[16 * 8]);
        Assert.Equal(255, cubic.DataBuffer[16 * 8 + 15]);
    }

    [Fact]
    public void ColoursAreConverted()
    {
        var bgr = new RawImage(new byte[] { 0, 0, 255, 255, 0, 0 }, 2, 1, EnumColorType.Bgr);
        // Red 255 gives 76 and blue 255 gives 29, the BT.601 weights 0.299 and 0.114.
        Assert.Equal(new byte[] { 76, 29 }, bgr.Clone(EnumColorType.Gray8).DataBuffer);
        Assert.Equal(new byte[] { 255, 0, 0, 0, 0, 255 }, bgr.Clone(EnumColorType.Rgb).DataBuffer);

        var gray = new RawImage(new byte[] { 9 }, 1, 1, EnumColorType.Gray8);
        Assert.Equal(new byte[] { 9, 9, 9, 255 }, gray.Clone(EnumColorType.Bgra).DataBuffer);
        Assert.Equal(9f, BitConverter.ToSingle(gray.Clone(EnumColorType.GrayF32).DataBuffer, 0));

        var deep = new RawImage(BitConverter.GetBytes((ushort)300), 1, 1, EnumColorType.Gray16);
        // 300 saturates to 255 rather than being divided down to 1.
        Assert.Equal(new byte[] { 255 }, deep.Clone(EnumColorType.Gray8).DataBuffer);
    }

    [Fact]
    public void ImagesRoundTripThroughStreamsAndFiles()
    {
        var image = new RawImage(new byte[] { 1, 2, 3, 4, 5, 6 }, 1, 2, EnumColorType.Rgb);
        var back = RawImage.FromBytes(image.ToBytes());
        Assert.Equal((1, 2, EnumColorType.Rgb), (back.Width, back.Height, back.ColorType));
        Assert.Equal(image.DataBuffer, back.DataBuffer);

        // A unique name keeps parallel runs apart, and the finally block removes the file even
        // when the assert fails.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".raw");
        try
        {
            RawImage.SaveRawImageIntoFile(image, path);
            Assert.Equal(image.DataBuffer, RawImage.ReadRawImageFromFile(path).DataBuffer);
        }
        finally
        {
            File.Delete(path);
        }

        using var stream = new MemoryStream();
        var writer = new AIStreamWriter(stream);
        writer.WriteObj("漢字 text");
        writer.WriteObj(2.5);
        writer.WriteObj(new byte[] { 7, 8 });
        writer.WriteObj(new Rect(1, 2, 3, 4));
        // The writer leaves the stream at its end, so reading needs a rewind.
        stream.Position = 0;
        var reader = new AIStreamReader(stream);
        Assert.Equal("漢字 text", reader.ReadObj());
        Assert.Equal(2.5, reader.ReadObj());
        Assert.Equal(new byte[] { 7, 8 }, reader.ReadObj());
        Assert.Equal(new Rect(1, 2, 3, 4), reader.ReadObj());
    }
}
