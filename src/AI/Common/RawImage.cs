/*
 * Holds an uncompressed image as one byte array with a width, height and colour type, and offers
 * serialisation, colour conversion, rectangle copy, paste and fill, and resizing over that array.
 * Pixels are stored row by row with no padding: byte (row, col, channel) sits at (row * width +
 * col) * BytesPerPixel + channel, and GetBytesPerPixel fixes BytesPerPixel from the colour type.
 * The file format and ToBytes/FromBytes use the same header order of width, height, colour type
 * and byte count, followed by the pixel bytes. Conversions, crops and resizes build a new RawImage
 * or fill a caller buffer grown with Array.Resize, while the Width/Height setters, PasteRect,
 * FillRect, Fill and CopyFrom change the current buffer in place.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using AI.Common.Tools;

namespace AI.Common
{
    /// <summary>
    /// 原始图像数据类。
    /// 字节数据保存在一维数组。
    /// Gray8 图像默认数据按行读取；
    /// Bytes1的图像默认为数据按行读取
    /// </summary>
    public class RawImage : IDisposable
    {
        #region 字段与属性

        /// <summary>
        /// The pixel bytes, row by row with no row padding, or null for an empty image. The Width
        /// and Height setters never trim it, so it can be longer than ByteCount after a shrink. It
        /// may also be the same array a caller passed to the constructor.
        /// </summary>
        private byte[] _dataBuffer;
        /// <summary>
        /// Width and height in pixels; the setters and constructors reject negative values.
        /// </summary>
        private int _width;
        private int _height;
        /// <summary>
        /// Set once at construction from the colour type through GetBytesPerPixel, e.g. 3 for Bgr.
        /// The null-data constructor path sets it to 0.
        /// </summary>
        private readonly int _bytesPerPixel;
        private readonly EnumColorType _colorType;

        /// <summary>
        /// 图像数据
        /// </summary>
        public byte[] DataBuffer
        {
            // Returns the live array, so writes through it change this image. Only the first
            // ByteCount bytes are pixel data.
            get { return _dataBuffer; }
        }

        /// <summary>
        /// 图像宽度，变大时自动扩充数据空间
        /// </summary>
        public int Width
        {
            get { return _width; }
            set
            {
                WidthCheck(value);
                // Growing resizes the buffer to value * height * BytesPerPixel. Array.Resize keeps
                // existing bytes at their old offsets, so earlier rows are not moved to the new
                // row length. Shrinking only changes _width and leaves the buffer as it is.
                if (value > _width)
                {
                    ExpandDataBufferSize(value * _height * _bytesPerPixel);
                }
                _width = value;
            }
        }

        /// <summary>
        /// 图像高度，变大时自动扩充数据空间
        /// </summary>
        public int Height
        {
            get { return _height; }
            set
            {
                HeightCheck(value);
                // Same rule as Width: growing to value rows resizes to width * value *
                // BytesPerPixel, with the old bytes kept at the front and the added rows
                // zero-filled.
                if (value > _height)
                {
                    ExpandDataBufferSize(_width * value * _bytesPerPixel);
                }
                _height = value;
            }
        }

        /// <summary>
        /// 每个像素的字节数
        /// </summary>
        public int BytesPerPixel
        {
            get { return _bytesPerPixel; }
        }

        /// <summary>
        /// 图像色彩类型
        /// </summary>
        public EnumColorType ColorType
        {
            get { return _colorType; }
        }

        /// <summary>
        /// 图像数据的字节数
        /// </summary>
        public int ByteCount
        {
            // Derived from the dimensions, not from the buffer length; e.g. 640 x 480 Bgr gives
            // 640 * 480 * 3 = 921600.
            get { return _width * _height * _bytesPerPixel; }
        }

        #endregion

        #region temp code, develop code

        /// <summary>
        /// 将RGB图像的数据转换为灰度图的灰度值
        /// </summary>
        /// <param name="red"></param>
        /// <param name="green"></param>
        /// <param name="blue"></param>
        /// <returns>灰度值</returns>
        /// 灰度化
        public static byte PixelRGBToGray(byte red, byte green, byte blue)
        {
            // Weighted sum with the BT.601 luma weights, truncated by the cast rather than
            // rounded: (100, 150, 200) gives 29.9 + 88.05 + 22.8 = 140.75, stored as 140.
            return (byte)(0.299 * red + 0.587 * green + 0.114 * blue);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="FileNotFoundException"></exception>
        public static RawImage ReadRawImageFromFile(string filePath)
        {
            // Reads the layout that SaveRawImageIntoFile writes: a 16-byte header of four Int32
            // values (width, height, colour type, data byte count) in BitConverter's native byte
            // order, then the pixel bytes.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Failed to read RawImage from file.", filePath);
            }
            using (FileStream fileStream = new FileStream(filePath, System.IO.FileMode.Open))
            {
                int fileLength = (int)fileStream.Length;
                // Anything shorter than the 16-byte header is rejected before any field is read.
                if (fileLength < 16)
                {
                    throw new ArgumentException("Unexpected file content.");
                }

                byte[] bytesBuffer = new byte[4 * 4];
                fileStream.Read(bytesBuffer, 0, 16);

                int width = BitConverter.ToInt32(bytesBuffer, 0);
                int height = BitConverter.ToInt32(bytesBuffer, 4);
                // The colour type is cast with no range check here; the constructor rejects an
                // unknown value through GetBytesPerPixel.
                EnumColorType colorType = (EnumColorType)BitConverter.ToInt32(bytesBuffer, 8);
                int imageByteCount = BitConverter.ToInt32(bytesBuffer, 12);

                // The stored byte count must fit after the header; e.g. a 10 x 10 Gray8 image
                // needs at least 16 + 100 = 116 bytes. Trailing bytes beyond the count are not
                // read.
                if (fileLength - 16 < imageByteCount)
                {
                    throw new ArgumentException("Missing image data.");
                }

                byte[] dataBuffer = new byte[imageByteCount];
                fileStream.Read(dataBuffer, 0, imageByteCount);

                // The constructor checks the count against width * height * bytes per pixel. It
                // accepts either the packed size or rows padded to a multiple of 4, and keeps an
                // exact-size array without copying.
                return new RawImage(dataBuffer, width, height, colorType);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="image"></param>
        /// <param name="filePath"></param>
        /// <exception cref="ArgumentException"></exception>
        public static void SaveRawImageIntoFile(RawImage image, string filePath)
        {
            // Writes the header in the order ReadRawImageFromFile expects, then exactly ByteCount
            // bytes, so any slack at the end of the buffer is not saved.
            int width = image.Width;
            int height = image.Height;
            int colorType = (int)image.ColorType;
            int imageByteCount = image.ByteCount;

            // FileMode.Create replaces an existing file of the same name.
            FileStream fileStream = new FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            byte[] bytesWidth = BitConverter.GetBytes(width);
            byte[] bytesHeight = BitConverter.GetBytes(height);
            byte[] bytesColorType = BitConverter.GetBytes(colorType);
            byte[] bytesDataLength = BitConverter.GetBytes(imageByteCount);

            fileStream.Write(bytesWidth, 0, bytesWidth.Length);
            fileStream.Write(bytesHeight, 0, bytesHeight.Length);
            fileStream.Write(bytesColorType, 0, bytesColorType.Length);
            fileStream.Write(bytesDataLength, 0, bytesDataLength.Length);
            fileStream.Write(image.DataBuffer, 0, imageByteCount);

            fileStream.Close();
        }
        
        /// <summary>
        /// to 
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes()
        {
            // Writes the same four header integers as the file format through AIStreamWriter,
            // followed by the pixel bytes; FromBytes reads them back in this order.
            using (MemoryStream ms = new MemoryStream())
            {
                AIStreamWriter writer = new AIStreamWriter(ms);
                writer.WriteInt(_width);
                writer.WriteInt(_height);
                writer.WriteInt((int)_colorType);
                writer.WriteInt(ByteCount);
                // An empty image writes only the header, so a null buffer is not touched here.
                if (ByteCount > 0)
                {
                    writer.WriteBytes(DataBuffer, 0, ByteCount);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// from 
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static RawImage FromBytes(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                // Reads back what ToBytes wrote: width, height, colour type, byte count, then the
                // data.
                ms.Position = 0;
                AIStreamReader reader = new AIStreamReader(ms);

                int width = reader.ReadInt();
                int height = reader.ReadInt();
                EnumColorType colorType = (EnumColorType)reader.ReadInt();
                int byteCount = reader.ReadInt();

                // A zero byte count gives an empty array. The constructor then accepts it only if
                // width * height * bytes per pixel is also 0, and throws ArgumentException
                // otherwise.
                byte[] data = Array.Empty<byte>();
                if (byteCount > 0)
                {
                    data = reader.ReadBytes(byteCount);
                }

                return new RawImage(data, width, height, colorType);
            }
        }

        #endregion

        /// <summary>
        /// 获取指定色彩类型图像每个像素带的字节数
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        /// <param name="colorType"></param>
        /// <returns></returns>
        public static int GetBytesPerPixel(EnumColorType colorType)
        {
            // Used by both constructors and Clone(EnumColorType) to size a pixel. An enum value
            // outside these seven throws ArgumentException.
            switch (colorType)
            {
                case EnumColorType.Gray8: return 1;
                case EnumColorType.Gray16: return 2;
                case EnumColorType.Rgb: return 3;
                case EnumColorType.Bgr: return 3;
                case EnumColorType.Bgra: return 4;
                case EnumColorType.Rgba: return 4;
                case EnumColorType.GrayF32: return 4;
                default:
                    throw new ArgumentException("Unexpected colorType in GetBytesPerPixel");
            }
        }

        #region 工具成员方法

        /// <summary>
        /// 克隆一个相同图像格式的RawImage
        /// </summary>
        /// <returns></returns>
        public RawImage Clone()
        {
            // An image without a buffer clones to an empty Gray8 image, whatever this image's
            // colour type is.
            if (_dataBuffer == null)
            {
                return new RawImage(EnumColorType.Gray8);
            }

            // Copies exactly ByteCount bytes, so a buffer left larger by a shrinking Width or
            // Height setter comes out trimmed to size.
            int byteCount = ByteCount;
            byte[] newDataBuffer = new byte[byteCount];
            Buffer.BlockCopy(_dataBuffer, 0, newDataBuffer, 0, byteCount);

            return new RawImage(newDataBuffer, _width, _height, _colorType);
        }

        /// <summary>
        /// 克隆一个指定色彩类型的RawImage
        /// </summary>
        /// <param name="colorType"></param>
        /// <returns></returns>
        public RawImage Clone(EnumColorType colorType)
        {
            // Converts pixel by pixel into a new buffer sized for the target type. The branches go
            // by source type for gray sources, then by target for colour-to-gray, then by colour
            // source. A null buffer again yields an empty Gray8 image.
            if (_dataBuffer == null)
            {
                return new RawImage(EnumColorType.Gray8);
            }

            // Pixel count for every loop below. In the loops, a = i * source bytes per pixel and b
            // (or b1) = i * target bytes per pixel give the byte offset of pixel i in each buffer.
            int imageUnit = _width * _height;
            int dstBytesPerPixel = GetBytesPerPixel(colorType);
            // A new array starts zero-filled, and several branches rely on that for bytes they
            // never write.
            byte[] newDataBuffer = new byte[imageUnit * dstBytesPerPixel];

            // 格式相同直接复制
            if (colorType == _colorType)
            {
                // Same type: a straight copy of ByteCount bytes into the new buffer, which is
                // exactly that size.
                Buffer.BlockCopy(_dataBuffer, 0, newDataBuffer, 0, this.ByteCount);
                return new RawImage(newDataBuffer, _width, _height, colorType);
            }


            // Gray8 to others
            if (_colorType == EnumColorType.Gray8)
            {
                // Gray8 to Gray16 writes the value into the first byte of each 2-byte pixel and
                // leaves the second at 0. On a little-endian machine BitConverter then reads 200
                // back as 200.
                if (colorType == EnumColorType.Gray16)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b = i * dstBytesPerPixel;
                        byte v = _dataBuffer[a];
                        newDataBuffer[b] = v;
                    }
                }
                else if (colorType == EnumColorType.GrayF32)
                {
                    byte[] bytes = new byte[dstBytesPerPixel];
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b = i * dstBytesPerPixel;
                        float v = (float)_dataBuffer[a];

                        // FloatToBytes fills the reused 4-byte scratch array with the float's
                        // bytes in memory order, and BlockCopy places them at offset b.
                        FloatToBytes(v, ref bytes);

                        Buffer.BlockCopy(bytes, 0, newDataBuffer, b, dstBytesPerPixel);
                    }
                }
                else // dstColorType bgr, rgb, bgra, rgba
                {
                    // Gray8 to a colour type puts the gray value into the first three channels, so
                    // channel order does not matter.
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b = i * dstBytesPerPixel;
                        byte v = _dataBuffer[a];
                        for (int n = 0; n < 3; n++)
                        {
                            newDataBuffer[b + n] = v;
                        }
                    }

                    // Alpha is written in a second pass, and only for the 4-byte types, set to
                    // 255.
                    if (colorType == EnumColorType.Bgra || colorType == EnumColorType.Rgba)
                    {
                        for (int i = 0; i < imageUnit; i++)
                        {
                            newDataBuffer[i * dstBytesPerPixel + 3] = 255; // "channel A" value
                        }
                    }
                }

                return new RawImage(newDataBuffer, _width, _height, colorType);
            }
            // Gray16 to others
            if (_colorType == EnumColorType.Gray16)
            {
                // dst Gray8
                if (colorType == EnumColorType.Gray8)
                {
                    // Gray16 to Gray8 saturates instead of scaling: 1000 becomes 255 and 200 stays
                    // 200.
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b = i * dstBytesPerPixel;
                        // BitConverter reads the two bytes in the machine's byte order, the same
                        // order UShortToBytes writes.
                        ushort temp = BitConverter.ToUInt16(_dataBuffer, a);
                        temp = Math.Min(Math.Max((ushort)0, temp), (ushort)255);
                        byte v = (byte)temp;
                        newDataBuffer[b] = v;
                    }
                }
                // dst GrayF32
                else if (colorType == EnumColorType.GrayF32) // to gray float 32
                {
                    byte[] bytes = new byte[dstBytesPerPixel];
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b = i * dstBytesPerPixel;
                        // Widened to float with no scaling, so 1000 becomes 1000.0f.
                        float v = (float)BitConverter.ToUInt16(_dataBuffer, a);
                        FloatToBytes(v, ref bytes);
                        Buffer.BlockCopy(bytes, 0, newDataBuffer, b, dstBytesPerPixel);
                    }
                }
                // dst bgr,rgb,bgra, rgba
                else
                {
                    // Same saturation as the Gray8 case, copied into three channels, with alpha
                    // set in the pass below.
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b = i * dstBytesPerPixel;
                        ushort temp = BitConverter.ToUInt16(_dataBuffer, a);
                        temp = Math.Min(Math.Max((ushort)0, temp), (ushort)255);
                        byte v = (byte)temp;
                        for (int n = 0; n < 3; n++)
                        {
                            newDataBuffer[b + n] = v;
                        }

                    }

                    if (colorType == EnumColorType.Bgra || colorType == EnumColorType.Rgba)
                    {
                        for (int i = 0; i < imageUnit; i++)
                        {
                            newDataBuffer[i * dstBytesPerPixel + 3] = 255; // "channel A" value
                        }
                    }
                }

                return new RawImage(newDataBuffer, _width, _height, colorType);
            }
            // GrayF32 to others
            if (_colorType == EnumColorType.GrayF32)
            {
                // dst Gray8
                if (colorType == EnumColorType.Gray8)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b = i * dstBytesPerPixel;
                        float v = (float)BitConverter.ToSingle(_dataBuffer, a);
                        // Float to Gray8 clamps to 0..255 and then the cast truncates, so 12.7
                        // becomes 12, -3 becomes 0 and 300 becomes 255.
                        v = Math.Min(Math.Max(0, v), 255);
                        byte newV = (byte)v;
                        newDataBuffer[b] = newV;
                    }
                }
                // dst Gray16
                else if (colorType == EnumColorType.Gray16)
                {
                    byte[] tempBytes = new byte[dstBytesPerPixel];
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b = i * dstBytesPerPixel;
                        float v = BitConverter.ToSingle(_dataBuffer, a);
                        // Clamped to 0..65535 and truncated; UShortToBytes then gives the two
                        // bytes in native order for offset b.
                        v = Math.Min(Math.Max(0, v), ushort.MaxValue);
                        ushort newV = (ushort)v;
                        UShortToBytes(newV, ref tempBytes);
                        newDataBuffer[b] = tempBytes[0];
                        newDataBuffer[b + 1] = tempBytes[1];
                    }
                }
                // dst bgr,rgb,bgra, rgba
                else
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b = i * dstBytesPerPixel;
                        float v = BitConverter.ToSingle(_dataBuffer, a);
                        // Same clamp and truncation as the Gray8 target, written to the first
                        // three channels.
                        v = Math.Min(Math.Max(0, v), 255);
                        byte newV = (byte)v;
                        for (int n = 0; n < 3; n++)
                        {
                            newDataBuffer[b + n] = newV;
                        }
                    }

                    if (colorType == EnumColorType.Bgra || colorType == EnumColorType.Rgba)
                    {
                        for (int i = 0; i < imageUnit; i++)
                        {
                            newDataBuffer[i * dstBytesPerPixel + 3] = 255; // "channel A" value
                        }
                    }
                }

                return new RawImage(newDataBuffer, _width, _height, colorType);
            }

            // bgr, rgb, bgra, rbga to gray16 or gray8
            if ((colorType == EnumColorType.Gray8) || (colorType == EnumColorType.Gray16))
            {
                // Only the four colour types reach this point, because each gray source returned
                // above. Bgr and Bgra hold blue first, Rgb and Rgba red first. Any alpha byte is
                // ignored.
                byte r;
                byte g;
                byte b;

                if (_colorType == EnumColorType.Bgr || _colorType == EnumColorType.Bgra)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        b = _dataBuffer[a];
                        g = _dataBuffer[a + 1];
                        r = (byte)_dataBuffer[a + 2];

                        // The gray byte goes into the first byte of the target pixel; for Gray16
                        // the second byte stays 0 from allocation.
                        byte newV = PixelRGBToGray(r, g, b);
                        newDataBuffer[b1] = newV;
                    }
                }
                else
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        r = (byte)_dataBuffer[a];
                        g = _dataBuffer[a + 1];
                        b = _dataBuffer[a + 2];

                        byte newV = PixelRGBToGray(r, g, b);
                        newDataBuffer[b1] = newV;
                    }
                }

                return new RawImage(newDataBuffer, _width, _height, colorType);
            }
            // bgr, rgb, bgra, rbga to gray float
            if (colorType == EnumColorType.GrayF32)
            {
                // Colour to GrayF32 computes the gray value as a truncated byte first and then
                // widens it, so 140.75 becomes 140.0f rather than keeping the fraction.
                float pixelValue;
                byte r;
                byte g;
                byte b;
                byte[] dstPixelData = new byte[dstBytesPerPixel];

                if (_colorType == EnumColorType.Bgr || _colorType == EnumColorType.Bgra)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        b = _dataBuffer[a];
                        g = _dataBuffer[a + 1];
                        r = (byte)_dataBuffer[a + 2];

                        pixelValue = PixelRGBToGray(r, g, b);
                        FloatToBytes(pixelValue, ref dstPixelData);
                        Buffer.BlockCopy(dstPixelData, 0, newDataBuffer, b1, dstBytesPerPixel);
                    }
                }
                else
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        r = (byte)_dataBuffer[a];
                        g = _dataBuffer[a + 1];
                        b = _dataBuffer[a + 2];

                        pixelValue = PixelRGBToGray(r, g, b);
                        FloatToBytes(pixelValue, ref dstPixelData);
                        Buffer.BlockCopy(dstPixelData, 0, newDataBuffer, b1, dstBytesPerPixel);
                    }
                }

                return new RawImage(newDataBuffer, _width, _height, colorType);
            }

            // dst color is bgr rgb bgra rgba

            // src color is bgr 
            if (_colorType == EnumColorType.Bgr)
            {
                // From here the target is one of the four colour types and differs from the
                // source. Each source block has one loop per possible target, and only the
                // matching one runs.
                byte alpha;

                // bgr to rgb

                if (colorType == EnumColorType.Rgb)
                {
                    // Bgr to Rgb swaps bytes 0 and 2 of each pixel.
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte b = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte r = _dataBuffer[a + 2];
                        newDataBuffer[b1] = r;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = b;
                    }
                }

                //  bgr to bgra

                alpha = 255;
                // Bgr to Bgra keeps the byte order and adds alpha 255.
                if (colorType == EnumColorType.Bgra)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte b = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte r = _dataBuffer[a + 2];
                        newDataBuffer[b1] = b;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = r;
                        newDataBuffer[b1 + 3] = alpha;

                    }
                }

                // bgr to rgba

                if (colorType == EnumColorType.Rgba)
                {
                    // Bgr to Rgba swaps blue and red and adds alpha 255.
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte b = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte r = _dataBuffer[a + 2];
                        newDataBuffer[b1] = r;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = b;
                        newDataBuffer[b1 + 3] = alpha;

                    }
                }

                return new RawImage(newDataBuffer, _width, _height, colorType);
            }


            // src color is rgb
            if (_colorType == EnumColorType.Rgb)
            {
                // Same three targets as the Bgr block, with red read first from the source.
                byte alpha;

                // rgb to bgr

                if (colorType == EnumColorType.Bgr)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte r = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte b = _dataBuffer[a + 2];
                        newDataBuffer[b1] = b;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = r;

                    }
                }

                //  rgb to bgra

                alpha = 255;
                if (colorType == EnumColorType.Bgra)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte r = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte b = _dataBuffer[a + 2];
                        newDataBuffer[b1] = b;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = r;
                        newDataBuffer[b1 + 3] = alpha;

                    }
                }

                // rgb to rgba

                if (colorType == EnumColorType.Rgba)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte r = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte b = _dataBuffer[a + 2];
                        newDataBuffer[b1] = r;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = b;
                        newDataBuffer[b1 + 3] = alpha;

                    }
                }

                return new RawImage(newDataBuffer, _width, _height, colorType);
            }

            // src color is bgra
            if (_colorType == EnumColorType.Bgra)
            {
                // bgra to rgb
                if (colorType == EnumColorType.Rgb)
                {
                    // Bgra to a 3-byte type drops the alpha byte; it is read at a + 3 only for the
                    // Rgba target below.
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte b = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte r = _dataBuffer[a + 2];
                        newDataBuffer[b1] = r;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = b;
                    }
                }

                // bgra to bgr
                if (colorType == EnumColorType.Bgr)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte b = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte r = _dataBuffer[a + 2];
                        newDataBuffer[b1] = b;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = r;
                    }
                }

                // bgra to rgba
                if (colorType == EnumColorType.Rgba)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte b = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte r = _dataBuffer[a + 2];
                        // A 4-byte to 4-byte conversion carries the source alpha across instead of
                        // setting 255.
                        byte alpha = _dataBuffer[a + 3];
                        newDataBuffer[b1] = r;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = b;
                        newDataBuffer[b1 + 3] = alpha;
                    }
                }

                return new RawImage(newDataBuffer, _width, _height, colorType);
            }

            // rgba
            if (_colorType == EnumColorType.Rgba)
            {
                // rgba to rgb
                if (colorType == EnumColorType.Rgb)
                {
                    // Same pattern as the Bgra block with red first: alpha is dropped for 3-byte
                    // targets and kept for Bgra.
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte r = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte b = _dataBuffer[a + 2];
                        newDataBuffer[b1] = r;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = b;
                    }
                }

                // rgda to bgr
                if (colorType == EnumColorType.Bgr)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte r = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte b = _dataBuffer[a + 2];
                        newDataBuffer[b1] = b;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = r;
                    }
                }

                // rgda to bgra
                if (colorType == EnumColorType.Bgra)
                {
                    for (int i = 0; i < imageUnit; i++)
                    {
                        int a = i * _bytesPerPixel;
                        int b1 = i * dstBytesPerPixel;
                        byte r = _dataBuffer[a];
                        byte g = _dataBuffer[a + 1];
                        byte b = _dataBuffer[a + 2];
                        byte alpha = _dataBuffer[a + 3];
                        newDataBuffer[b1] = b;
                        newDataBuffer[b1 + 1] = g;
                        newDataBuffer[b1 + 2] = r;
                        newDataBuffer[b1 + 3] = alpha;
                    }
                }

                return new RawImage(newDataBuffer, _width, _height, colorType);
            }

            // Returns the zero-filled buffer if no branch above matched the pair of types.
            return new RawImage(newDataBuffer, _width, _height, colorType);
        }

        /// <summary>
        /// 拷贝指定矩形内的图像
        /// </summary>
        /// <param name="rect">区域，坐标原点在左上角</param>
        /// <param name="dstDataBuffer">要存储的内存,至少有rect.width x rect.height x _bytesPerPixel的空间。</param>
        public void CropRect(Rect rect, ref byte[] dstDataBuffer)
        {
            // Only Left and Top set the source offset, and Width and Height set the copied size.
            // Right and Bottom take part only in the bounds checks.
            int left = rect.Left;
            int right = rect.Right;
            int top = rect.Top;
            int bottom = rect.Bottom;
            int width = rect.Width;
            int height = rect.Height;

            // Left and Top must lie inside the image, while Right and Bottom may equal the width
            // or height; e.g. on a 10-wide image Left may be 0..9 and Right 0..10.
            if (left < 0 || left > this._width - 1)
            {
                throw new ArgumentOutOfRangeException("rect.Left", "Left of the crop rect is out of the image.");
            }
            if (right < 0 || right > this._width)
            {
                throw new ArgumentOutOfRangeException("rect.Right", "Right of the crop rect is out of the image.");
            }
            if (top < 0 || top > this._height - 1)
            {
                throw new ArgumentOutOfRangeException("rect.Top", "Top of the crop rect is out of the image.");
            }
            if (bottom < 0 || bottom > this._height)
            {
                throw new ArgumentOutOfRangeException("rect.Bottom", "Right of the crop rect is out of the image.");
            }

            // Size of the crop with packed rows: width * height * BytesPerPixel.
            int imageByteCount = width * height * this._bytesPerPixel;
            // 传入容器大小不够自动调整大小
            if (dstDataBuffer.Length < imageByteCount)
            {
                // Array.Resize allocates a larger array, copies the old contents and updates the
                // caller's reference through ref. A buffer that is already large enough is kept as
                // it is.
                Array.Resize(ref dstDataBuffer, imageByteCount);
            }

            // 截取全图
            if (left == 0 && top == 0 && width == _width && height == _height)
            {
                // No return follows, so the row loop below also runs and copies the same bytes
                // again row by row.
                Buffer.BlockCopy(_dataBuffer, 0, dstDataBuffer, 0, imageByteCount);
            }

            // 局部拷贝
            int rowByteCount = width * _bytesPerPixel;
            // Start byte of the crop's first row in the source. diff is the source row length and
            // rowByteCount the packed target row length. E.g. a 10-wide Bgr image with Left 2, Top
            // 1, Width 4, Height 2 gives start 36, diff 30 and rowByteCount 12, so src[36..48) and
            // src[66..78) go to dst[0..12) and dst[12..24).
            int srcStartIndex = top * _width * _bytesPerPixel + left * _bytesPerPixel;
            int diff = _width * _bytesPerPixel;
            for (int i = 0; i < height; i++)
            {
                Buffer.BlockCopy(this._dataBuffer, srcStartIndex + i * diff, dstDataBuffer, i * rowByteCount, rowByteCount);
            }
        }

        /// <summary>
        /// 截取指定矩形内的图像。
        /// </summary>
        /// <param name="rect">from 0,0 at upper left.</param>
        public RawImage CropRect(Rect rect)
        {
            int width = rect.Width;
            int height = rect.Height;
            // Allocates exactly the crop size so the ref overload never resizes; the constructor
            // then keeps this array without copying because its length matches.
            byte[] dstDataBuffer = new byte[width * height * _bytesPerPixel];

            this.CropRect(rect, ref dstDataBuffer);

            return new RawImage(dstDataBuffer, width, height, this._colorType);
        }

        /// <summary>
        /// 拷贝指定矩形内的图像到指定区域
        /// </summary>
        /// <param name="srcImg">srcRect = srcImg.Rect</param>
        /// <param name="dstRect">from 0,0 at upper left.</param>
        public void PasteRect(RawImage srcImg, Rect dstRect)
        {
            // Writes srcImg into this image's buffer in place. The rectangle follows the same
            // bounds rules as CropRect and is checked before srcImg, so a null srcImg with a bad
            // rectangle reports the rectangle.
            int left = dstRect.Left;
            int right = dstRect.Right;
            int top = dstRect.Top;
            int bottom = dstRect.Bottom;
            int width = dstRect.Width;
            int height = dstRect.Height;

            if (left < 0 || left > this._width - 1)
            {
                throw new ArgumentOutOfRangeException("dstRect.Left", "Left of the paste dstRect is out of the image.");
            }
            if (right < 0 || right > this._width)
            {
                throw new ArgumentOutOfRangeException("dstRect.Right", "Right of the paste dstRect is out of the image.");
            }
            if (top < 0 || top > this._height - 1)
            {
                throw new ArgumentOutOfRangeException("dstRect.Top", "Top of the paste dstRect is out of the image.");
            }
            if (bottom < 0 || bottom > this._height)
            {
                throw new ArgumentOutOfRangeException("dstRect.Bottom", "Right of the paste dstRect is out of the image.");
            }

            if (srcImg == null)
            {
                throw new ArgumentNullException("srcImg");
            }
            // The colour types must match exactly, which also makes the bytes per pixel equal.
            if (srcImg.ColorType != _colorType)
            {
                throw new ArgumentException("srcImg.BytesPerPixel", "The BytesPerPixel of srcImg should be equal to the BytesPerPixel of this image.");
            }
            // srcImg must be exactly the rectangle's size, so its packed rows line up with the
            // target rows.
            if (srcImg.Width != width)
            {
                throw new ArgumentException("srcImg.Width", "The Width of srcImg should be equal to the width of the dstRect.");
            }
            if (srcImg.Height != height)
            {
                throw new ArgumentException("srcImg.Height", "The Height of srcImg should be equal to the height of the dstRect.");
            }
            if (this._dataBuffer == null)
            {
                throw new ArgumentNullException("_dataBuffer");
            }

            // Full
            if (left == 0 && top == 0 && width == _width && height == _height)
            {
                // A full-image paste is a single copy of width * height * BytesPerPixel bytes.
                Buffer.BlockCopy(srcImg.DataBuffer, 0, this._dataBuffer, 0, _width * _height * _bytesPerPixel);
                return;
            }

            // Part
            byte[] srcBuffer = srcImg.DataBuffer;

            int rowByteCount = width * _bytesPerPixel;
            // Source rows are read packed at i * rowByteCount, while target rows step by this
            // image's full row length dstDiff, starting at pixel Top * width + Left.
            int dstRowStart = top * _width * _bytesPerPixel + left * _bytesPerPixel;
            int dstDiff = _width * _bytesPerPixel;
            for (int i = 0; i < height; i++)
            {
                Buffer.BlockCopy(srcBuffer, i * rowByteCount, this._dataBuffer, dstRowStart + i * dstDiff, rowByteCount);
            }
        }

        /// <summary>
        /// 使用指定的值填充指定区域
        /// </summary>
        /// <param name="fillValue">像素数据</param>
        /// <param name="dstRect">from 0,0 at upper left.</param>
        public void FillRect(byte[] fillValue, Rect dstRect)
        {

            // Same bounds rules as CropRect; the rectangle's Width and Height set how many pixels
            // per row and how many rows are written.
            int left = dstRect.Left;
            int right = dstRect.Right;
            int top = dstRect.Top;
            int bottom = dstRect.Bottom;
            int width = dstRect.Width;
            int height = dstRect.Height;

            if (left < 0 || left > this._width - 1)
            {
                throw new ArgumentOutOfRangeException("dstRect.Left", "Left of the paste dstRect is out of the image.");
            }
            if (right < 0 || right > this._width)
            {
                throw new ArgumentOutOfRangeException("dstRect.Right", "Right of the paste dstRect is out of the image.");
            }
            if (top < 0 || top > this._height - 1)
            {
                throw new ArgumentOutOfRangeException("dstRect.Top", "Top of the paste dstRect is out of the image.");
            }
            if (bottom < 0 || bottom > this._height)
            {
                throw new ArgumentOutOfRangeException("dstRect.Bottom", "Right of the paste dstRect is out of the image.");
            }

            if (fillValue == null)
            {
                throw new ArgumentNullException("fillValue");
            }
            // fillValue is one pixel in this image's byte layout, e.g. {0, 0, 255} for red in Bgr.
            if (fillValue.Length != _bytesPerPixel)
            {
                throw new ArgumentException("fillValue", "Length of the fillValue should equal to BytesPerPixel.");
            }
            if (this._dataBuffer == null)
            {
                throw new ArgumentNullException("_dataBuffer");
            }

            // Builds one target row of repeated pixels once, then copies that row into each target
            // row; a Bgr fill 4 pixels wide makes a 12-byte row.
            byte[] rowData = new byte[width * _bytesPerPixel];
            for (int i = 0; i < width; i++)
            {
                Buffer.BlockCopy(fillValue, 0, rowData, i * _bytesPerPixel, _bytesPerPixel);
            }

            int singleCount = width * _bytesPerPixel;
            // Start of the first target row; each following row begins diff bytes further on.
            int startIndex = dstRect.Top * _width * _bytesPerPixel + dstRect.Left * _bytesPerPixel;
            int diff = _width * _bytesPerPixel;
            for (int i = 0; i < height; i++)
            {
                Buffer.BlockCopy(rowData, 0, this._dataBuffer, startIndex + i * diff, singleCount);
            }
        }

        /// <summary>
        /// 使用指定的值填充整个图像
        /// </summary>
        /// <param name="fillValue">像素数据</param>
        public void Fill(byte[] fillValue)
        {
            if (fillValue == null)
            {
                throw new ArgumentNullException("fillValue");
            }
            // Same one-pixel pattern rule as FillRect.
            if (fillValue.Length != _bytesPerPixel)
            {
                throw new ArgumentException("fillValue", "Length of the fillValue should equal to BytesPerPixel.");
            }
            if (this._dataBuffer == null)
            {
                throw new ArgumentNullException("_dataBuffer");
            }

            // Covers width * height pixels only, so any slack past ByteCount keeps its old bytes.
            int imageUnitCnt = this._width * this._height;
            for (int i = 0; i < imageUnitCnt; i++)
            {
                Buffer.BlockCopy(fillValue, 0, this._dataBuffer, i * _bytesPerPixel, _bytesPerPixel);
            }
        }

        /// <summary>
        /// 缩放图像
        /// </summary>
        /// <param name="dstWidth"></param>
        /// <param name="dstHeight"></param>
        /// <param name="method"></param>
        /// <param name="dstDataBuffer"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public void Resize(int dstWidth, int dstHeight, EnumResizeMethod method, ref byte[] dstDataBuffer)
        {

            // Checks the source buffer and target size, then hands off to one of three private
            // samplers. Each one grows dstDataBuffer through ref when it is too small and writes
            // packed rows of dstWidth pixels.
            if (this._dataBuffer == null)
            {
                throw new ArgumentNullException("_dataBuffer");
            }
            if (dstWidth <= 0)
            {
                throw new ArgumentException("dstRect.Width", "dstRect.Width should be greater than 0.");
            }
            if (dstHeight <= 0)
            {
                throw new ArgumentException("dstRect.Height", "dstRect.Height should be greater than 0.");
            }

            switch (method)
            {
                case EnumResizeMethod.NearestNeighbor:
                    this.ResizeNearestNeighbor(dstWidth, dstHeight, ref dstDataBuffer);
                    break;
                case EnumResizeMethod.Bilinear:
                    this.ResizeBilinear(dstWidth, dstHeight, ref dstDataBuffer);
                    break;
                case EnumResizeMethod.Cubic:
                    this.ResizeCubic(dstWidth, dstHeight, ref dstDataBuffer);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("method", "unexpected resize method: " + method.ToString() + ".");
            }
        }

        /// <summary>
        /// 缩放图像
        /// </summary>
        /// <param name="dstWidth"></param>
        /// <param name="dstHeight"></param>
        /// <param name="method"></param>
        /// <returns></returns>
        public RawImage Resize(int dstWidth, int dstHeight, EnumResizeMethod method)
        {
            // The buffer is allocated before the size checks of the ref overload. It is sized
            // exactly, so no resize happens there.
            byte[] dstDataBuffer = new byte[dstWidth * dstHeight * _bytesPerPixel];

            this.Resize(dstWidth, dstHeight, method, ref dstDataBuffer);

            // The resized image keeps this image's colour type.
            return new RawImage(dstDataBuffer, dstWidth, dstHeight, _colorType);
        }

        /// <summary>
        /// Loads width * height pixels of this image's colour type from data, starting at
        /// startIndex, and reuses the buffer when the dimensions are unchanged.
        /// </summary>
        public void CopyFrom(byte[] data, int width, int height, int startIndex = 0)
        {
            // A change of dimensions resizes the buffer to the new ByteCount. Array.Resize keeps
            // the old leading bytes, which the copy below overwrites. The colour type is not
            // changed here.
            if ((_dataBuffer == null) || _width != width || _height != height)
            {
                _width = width;
                _height = height;
                Array.Resize(ref _dataBuffer, this.ByteCount);
            }

            // Null data keeps the new width and height but drops the buffer, leaving an image that
            // has a size and no pixels.
            if (data == null)
            {
                this._dataBuffer = null;
                return;
            }

            // Reads ByteCount bytes starting at startIndex; data must hold that many bytes from
            // startIndex onward.
            Buffer.BlockCopy(data, startIndex, this._dataBuffer, 0, this.ByteCount);
        }
        #endregion

        #region 实现 IDisposable

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Zeroes and releases the pixel array; a second call finds no buffer and does nothing.
            DoDispose();
        }

        #endregion


        /// <summary>
        /// 初始化一个指定类型的空图像
        /// </summary>
        /// <param name="colorType"></param>
        public RawImage(EnumColorType colorType = EnumColorType.Gray8)
        {
            // Creates an image with no buffer. The colour type still sets BytesPerPixel, so
            // growing Width and Height later allocates the right size.
            _dataBuffer = null;
            _width = 0;
            _height = 0;
            this._colorType = colorType;
            int bytes = GetBytesPerPixel(colorType);
            _bytesPerPixel = bytes;
        }

        /// <summary>
        /// 初始化图像对象(预分配空间，并未赋值像素)
        /// </summary>
        /// <param name="data">图像数据</param>
        /// <param name="width">图像长度</param>
        /// <param name="height">图像高度</param>
        /// <param name="colorType">图像色彩格式，默认 Gray</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public RawImage(byte[] data, int width, int height, EnumColorType colorType, bool copy = false)
        {
            // Dimensions are checked first, so a negative size throws ArgumentOutOfRangeException
            // even with an unknown colour type.
            if (width < 0)
            {
                throw new ArgumentOutOfRangeException("width", "The expected image width is not less than 0, but got:" + width + ".");
            }

            if (height < 0)
            {
                throw new ArgumentOutOfRangeException("height", "The expected image height is not less than 0, but got:" + height + ".");
            }

            // Computed before the null check, so an unknown colour type throws even for null data.
            int bytesPerPixel = RawImage.GetBytesPerPixel(colorType);
            // null data

            if (data == null)
            {
                // Null data is allowed only for a zero-size image. The image is then stored empty
                // with Gray8 as its type and BytesPerPixel 0, whatever colorType was passed.
                if ((width * height * bytesPerPixel) != 0)
                {
                    throw new ArgumentNullException("data", "The image data buffer is null while width height and bytesPerPixel are not zero");
                }

                _dataBuffer = null;
                _width = 0;
                _height = 0;
                _bytesPerPixel = 0;
                _colorType = EnumColorType.Gray8;
                return;
            }

            // Data shorter than the packed size is always rejected.
            if (data.Length < width * height * bytesPerPixel)
            {
                throw new ArgumentException("data", "The data length is less than width * height * bytesPerPixel.");
            }

            // 默认按行连续扫描
            if (data.Length == width * height * bytesPerPixel)
            {
                // Exact packed length: with copy the bytes are duplicated. Otherwise the image
                // keeps the caller's array, so writes on either side are shared and Dispose clears
                // it.
                if (copy)
                {
                    this._dataBuffer = new byte[data.Length];
                    Buffer.BlockCopy(data, 0, this._dataBuffer, 0, data.Length);
                }
                else
                {
                    this._dataBuffer = data;
                }

                this._width = width;
                this._height = height;
                this._bytesPerPixel = bytesPerPixel;
                this._colorType = colorType;

                return;
            }
            else
            {
                // Any other length must be rows padded to a multiple of 4 bytes. E.g. width 5 in
                // Bgr gives 15 bytes per row and a 16-byte stride, so height 3 needs 48 bytes.
                // Each 15-byte row is copied into a new 45-byte buffer, whatever the copy flag
                // says.
                int rowSizeWithoutPadding = width * bytesPerPixel;
                int rowStride = Convert.ToInt32(Math.Ceiling((double)rowSizeWithoutPadding / sizeof(float)) * sizeof(float));

                // Any other length throws. When width * BytesPerPixel is already a multiple of 4
                // the stride equals the packed row, so no longer length is accepted.
                if (data.Length != (rowStride * height))
                {
                    throw new ArgumentOutOfRangeException("data", "The expected data length is width * height * bytesPerPixel or stride * height.");
                }
                else
                {
                    this._dataBuffer = new byte[rowSizeWithoutPadding * height];
                    for (int i = 0; i < height; i++)
                    {
                        Buffer.BlockCopy(data, i * rowStride, _dataBuffer, i * rowSizeWithoutPadding, rowSizeWithoutPadding);
                    }

                    this._width = width;
                    this._height = height;
                    this._bytesPerPixel = bytesPerPixel;
                    this._colorType = colorType;

                    return;
                }
            }
        }

        #region 内部成员方法

        private void WidthCheck(int width)
        {
            if (width < 0)
            {
                throw new ArgumentOutOfRangeException("width", "The expected image width is not less than 0, but got:" + width + ".");
            }
        }

        private void HeightCheck(int height)
        {
            if (height < 0)
            {
                throw new ArgumentOutOfRangeException("height", "The expected image height is not less than 0, but got:" + height + ".");
            }
        }

        /// <summary>
        /// Grows the buffer for the Width and Height setters and refuses a size below the current
        /// ByteCount. Array.Resize creates the array when it is null, and otherwise copies the old
        /// bytes to the front of a new one.
        /// </summary>
        private void ExpandDataBufferSize(int newSize)
        {
            if (newSize < ByteCount)
            {
                throw new ArgumentOutOfRangeException("newSize",
                    "The newSize is not big enough."
                     + "(image width="
                     + _width
                     + ",heigth="
                     + _height
                     + ",bytesPerPixel="
                     + _bytesPerPixel
                     + ",and newSize="
                     + newSize + ")");
            }

            Array.Resize(ref _dataBuffer, newSize);
        }

        private void DoDispose()
        {
            if (_dataBuffer != null)
            {
                // Zeroes the array in place before dropping it, which also clears an array still
                // held by whoever passed it to the constructor.
                Array.Clear(_dataBuffer, 0, _dataBuffer.Length);
                _dataBuffer = null;
            }
        }

        /// <summary>
        /// 最近邻差值
        /// </summary>
        /// <param name="dstWidth"></param>
        /// <param name="dstHeight"></param>
        /// <param name="dstDataBuffer"></param>
        private void ResizeNearestNeighbor(int dstWidth, int dstHeight, ref byte[] dstDataBuffer)
        {
            // Each target pixel copies whole the source pixel at floor(index * ratio), so no
            // values are mixed.
            int bytesPerPixel = this._bytesPerPixel;

            int imageByteSize = dstWidth * dstHeight * bytesPerPixel;
            if (dstDataBuffer.Length < imageByteSize)
            {
                Array.Resize(ref dstDataBuffer, imageByteSize);
            }

            // srcWidth and srcHeight hold source pixels per target pixel, not sizes. For 4 to 3
            // columns the ratio is 1.333, so target columns 0, 1, 2 read source 0, 1 (from 1.333)
            // and 2 (from 2.666).
            float srcWidth = (float)this._width / (float)dstWidth;
            float srcHeight = (float)this._height / (float)dstHeight;

            int dstDataBufferDiff = dstWidth * bytesPerPixel;
            int srcDataBufferDiff = this._width * bytesPerPixel;

            for (int i = 0; i < dstHeight; i++)
            {
                int srcRow = Convert.ToInt32(Math.Floor(i * srcHeight));
                // Keeps the index at or below the last row even if the float product rounds up to
                // the source height.
                srcRow = Math.Min(srcRow, this._height - 1);

                for (int j = 0; j < dstWidth; j++)
                {
                    int srcCol = Convert.ToInt32(Math.Floor(j * srcWidth));
                    srcCol = Math.Min(srcCol, this._width - 1);

                    for (int k = 0; k < bytesPerPixel; k++)
                    {
                        // Byte offsets use packed rows in both buffers: row * width *
                        // BytesPerPixel + col * BytesPerPixel + channel.
                        dstDataBuffer[i * dstDataBufferDiff + j * bytesPerPixel + k] =
                            this._dataBuffer[srcRow * srcDataBufferDiff + srcCol * bytesPerPixel + k];
                    }
                }
            }
        }

        /// <summary>
        /// 双线性插值
        /// </summary>
        /// <param name="dstWidth"></param>
        /// <param name="dstHeight"></param>
        /// <param name="dstDataBuffer"></param>
        private void ResizeBilinear(int dstWidth, int dstHeight, ref byte[] dstDataBuffer)
        {
            // Each target byte is a weighted mix of the 2 x 2 source neighbours of its mapped
            // position, with weights in 11-bit fixed point where 2048 stands for 1.0.
            int bytesPerPixel = this._bytesPerPixel;

            int imageByteSize = dstWidth * dstHeight * bytesPerPixel;
            if (dstDataBuffer.Length < imageByteSize)
            {
                Array.Resize(ref dstDataBuffer, imageByteSize);
            }

            float srcWidth = (float)this._width / (float)dstWidth;
            float srcHeight = (float)this._height / (float)dstHeight;

            int dstDataBufferDiff = dstWidth * bytesPerPixel;
            int srcDataBufferDiff = this._width * bytesPerPixel;

            float fy, fx;
            int sy, sx;
            short[] cbufy = new short[2];
            short[] cbufx = new short[2];

            for (int i = 0; i < dstHeight; i++)
            {
                // 先算双线性差值的Y的比重
                fy = (float)((i + 0.5) * srcHeight - 0.5);
                // Maps pixel centres. With half-size input (ratio 0.5), row i = 1 gives fy = 1.5 *
                // 0.5 - 0.5 = 0.25, so sy = 0 and fy keeps the fraction 0.25.
                sy = Convert.ToInt32(Math.Floor(fy));
                fy -= sy;
                // As for the columns below, the weight falls entirely on the edge row when a clamp
                // applies. Row sy + 1 must exist, so this path needs a source at least 2 rows high.
                if (sy < 0)
                {
                    // A position above the first row's centre uses row 0 with full weight.
                    fy = 0f;
                    sy = 0;
                }
                if (sy >= this._height - 1)
                {
                    fy = 1.0f;
                    sy = this._height - 2;
                }

                // Fractions become integer weights: fy 0.25 gives 1536 for row sy and 512 for row
                // sy + 1. The two weights sum to 2048 because the second is computed as the
                // remainder.
                cbufy[0] = Convert.ToInt16((1.0f - fy) * 2048);
                cbufy[1] = Convert.ToInt16(2048 - cbufy[0]);
                for (int j = 0; j < dstWidth; j++)
                {
                    // 算双线性差值的X上的比重
                    fx = (float)((j + 0.5) * srcWidth - 0.5);
                    // Same centre mapping for columns.
                    sx = Convert.ToInt16(Math.Floor(fx));
                    fx -= sx;
                    if (sx < 0)
                    {
                        fx = 0f;
                        sx = 0;
                    }

                    // sx is kept at or below width - 2 so that column sx + 1 is a valid index, and
                    // fx is set to 1 so the weight falls on the last column.
                    if (sx >= this._width - 1)
                    {
                        fx = 1.0f;
                        sx = this._width - 2;
                    }

                    // Column weights, built like the row weights so that they too sum to 2048.
                    cbufx[0] = Convert.ToInt16((1.0f - fx) * 2048);
                    cbufx[1] = Convert.ToInt16(2048 - cbufx[0]);
                    for (int k = 0; k < bytesPerPixel; k++)
                    {
                        // The four products of an x and a y weight sum to 2048 * 2048 = 2^22, and
                        // the shift by 22 divides out that scale. Each weight lies in 0..2048, so
                        // the result stays within 0..255 and the sum fits in an int before the
                        // shift.
                        dstDataBuffer[i * dstDataBufferDiff + j * bytesPerPixel + k] =
                            Convert.ToByte((this._dataBuffer[sy * srcDataBufferDiff + sx * bytesPerPixel + k] * cbufx[0] * cbufy[0] +
                            this._dataBuffer[(sy + 1) * srcDataBufferDiff + sx * bytesPerPixel + k] * cbufx[0] * cbufy[1] +
                            this._dataBuffer[sy * srcDataBufferDiff + (sx + 1) * bytesPerPixel + k] * cbufx[1] * cbufy[0] +
                            this._dataBuffer[(sy + 1) * srcDataBufferDiff + (sx + 1) * bytesPerPixel + k] * cbufx[1] * cbufy[1]) >> 22);
                    }
                }
            }
        }

        /// <summary>
        /// 立方插值，真彩色
        /// </summary>
        /// <param name="dstWidth"></param>
        /// <param name="dstHeight"></param>
        /// <param name="dstDataBuffer"></param>
        private void ResizeCubic(int dstWidth, int dstHeight, ref byte[] dstDataBuffer)
        {
            // Each target byte combines a 4 x 4 source neighbourhood with cubic weights (kernel
            // parameter -0.75) in 11-bit fixed point. Rows ty - 1 to ty + 2 and columns tx - 1 to
            // tx + 2 are read, so these indices exist only when the source is at least 4 pixels in
            // each direction.
            int bytesPerPixel = this._bytesPerPixel;

            int imageByteSize = dstWidth * dstHeight * bytesPerPixel;
            if (dstDataBuffer.Length < imageByteSize)
            {
                Array.Resize(ref dstDataBuffer, imageByteSize);
            }

            float srcWidth = (float)this._width / (float)dstWidth;
            float srcHeight = (float)this._height / (float)dstHeight;

            int cbufxValue = Convert.ToInt32(srcWidth);
            int cbufyValue = Convert.ToInt32(srcHeight);

            int dstDataBufferDiff = dstWidth * bytesPerPixel;
            int srcDataBufferDiff = this._width * bytesPerPixel;

            int i, j, k;
            float fy, fx;
            int ty, tx;

            float[] A = new float[4];
            short[] cbufy = new short[4];
            float[] B = new float[4];
            short[] cbufx = new short[4];

            for (i = 0; i < dstHeight; i++)
            {
                fy = (float)((i + 0.5) * srcHeight - 0.5);    // 当前插值点对应原图像的坐标；
                ty = Convert.ToInt32(Math.Floor(fy));
                fy -= ty;
                // ty is kept in 1..height - 3 so all four rows read below exist.
                ty = Math.Min(ty, this._height - 3);
                ty = Math.Max(1, ty);

                // A[0] to A[2] are the kernel at distances fy + 1, fy and 1 - fy, and A[3] takes
                // the remainder so the four sum to 1. fy = 0 gives 0, 1, 0, 0 (row ty alone). fy =
                // 0.5 gives -0.09375, 0.59375, 0.59375, -0.09375, which is -192, 1216, 1216, -192
                // after scaling by 2048.
                A[0] = ((-0.75f * (fy + 1) - -3.75f) * (fy + 1) + -6.00f) * (fy + 1) - -3.00f;
                A[1] = (1.25f * fy - 2.25f) * fy * fy + 1.0f;
                A[2] = (1.25f * (1.0f - fy) - 2.25f) * (1.0f - fy) * (1.0f - fy) + 1.0f;
                A[3] = (1.0f - A[0] - A[1] - A[2]);
                // The outer weights can be negative, so the weighted sum can fall below 0 or rise
                // above 255.
                cbufy[0] = Convert.ToInt16(A[0] * 2048);
                cbufy[1] = Convert.ToInt16(A[1] * 2048);
                cbufy[2] = Convert.ToInt16(A[2] * 2048);
                cbufy[3] = Convert.ToInt16(A[3] * 2048);

                for (j = 0; j < dstWidth; j++)
                {
                    fx = (float)((j + 0.5) * srcWidth - 0.5);
                    tx = Convert.ToInt32(Math.Floor(fx));
                    fx -= tx;

                    // Near the left edge the column is clamped to 1 and fx set to 0. That gives
                    // weights 0, 1, 0, 0, so the output copies column 1 for every target column
                    // that maps left of it.
                    if (tx < 1)
                    {
                        fx = 0f;
                        tx = 1;
                    }

                    // On the right the last usable centre column is width - 3, which is again
                    // taken alone with fx = 0.
                    if (tx >= this._width - 3)
                    {
                        fx = 0f;
                        tx = this._width - 3;
                    }

                    // Same kernel as the rows, evaluated at fx.
                    B[0] = ((-0.75f * (fx + 1) - -3.75f) * (fx + 1) + -6.00f) * (fx + 1) - -3.00f;
                    B[1] = (1.25f * fx - 2.25f) * fx * fx + 1.0f;
                    B[2] = (1.25f * (1.0f - fx) - 2.25f) * (1.0f - fx) * (1.0f - fx) + 1.0f;
                    B[3] = 1.0f - B[0] - B[1] - B[2];

                    cbufx[0] = Convert.ToInt16(B[0] * 2048);
                    cbufx[1] = Convert.ToInt16(B[1] * 2048);
                    cbufx[2] = Convert.ToInt16(B[2] * 2048);
                    cbufx[3] = Convert.ToInt16(B[3] * 2048);

                    for (k = 0; k < bytesPerPixel; k++)
                    {
                        // Sixteen taps are weighted by cbufx * cbufy; the sum of all weights is
                        // 2^22, and the shift by 22 removes that scale. The result is clamped to
                        // 0..255 before the conversion to byte.
                        dstDataBuffer[i * dstDataBufferDiff + j * bytesPerPixel + k] =
                            Convert.ToByte(Math.Min(255, Math.Max(0, this._dataBuffer[(ty - 1) * srcDataBufferDiff + (tx - 1) * bytesPerPixel + k] * cbufx[0] * cbufy[0] +
                            this._dataBuffer[ty * srcDataBufferDiff + (tx - 1) * bytesPerPixel + k] * cbufx[0] * cbufy[1] +
                            this._dataBuffer[(ty + 1) * srcDataBufferDiff + (tx - 1) * bytesPerPixel + k] * cbufx[0] * cbufy[2] +
                            this._dataBuffer[(ty + 2) * srcDataBufferDiff + (tx - 1) * bytesPerPixel + k] * cbufx[0] * cbufy[3] +

                            this._dataBuffer[(ty - 1) * srcDataBufferDiff + tx * bytesPerPixel + k] * cbufx[1] * cbufy[0] +
                            this._dataBuffer[ty * srcDataBufferDiff + tx * bytesPerPixel + k] * cbufx[1] * cbufy[1] +
                            this._dataBuffer[(ty + 1) * srcDataBufferDiff + tx * bytesPerPixel + k] * cbufx[1] * cbufy[2] +
                            this._dataBuffer[(ty + 2) * srcDataBufferDiff + tx * bytesPerPixel + k] * cbufx[1] * cbufy[3] +

                            this._dataBuffer[(ty - 1) * srcDataBufferDiff + (tx + 1) * bytesPerPixel + k] * cbufx[2] * cbufy[0] +
                            this._dataBuffer[ty * srcDataBufferDiff + (tx + 1) * bytesPerPixel + k] * cbufx[2] * cbufy[1] +
                            this._dataBuffer[(ty + 1) * srcDataBufferDiff + (tx + 1) * bytesPerPixel + k] * cbufx[2] * cbufy[2] +
                            this._dataBuffer[(ty + 2) * srcDataBufferDiff + (tx + 1) * bytesPerPixel + k] * cbufx[2] * cbufy[3] +

                            this._dataBuffer[(ty - 1) * srcDataBufferDiff + (tx + 2) * bytesPerPixel + k] * cbufx[3] * cbufy[0] +
                            this._dataBuffer[ty * srcDataBufferDiff + (tx + 2) * bytesPerPixel + k] * cbufx[3] * cbufy[1] +
                            this._dataBuffer[(ty + 1) * srcDataBufferDiff + (tx + 2) * bytesPerPixel + k] * cbufx[3] * cbufy[2] +
                            this._dataBuffer[(ty + 2) * srcDataBufferDiff + (tx + 2) * bytesPerPixel + k] * cbufx[3] * cbufy[3] >> 22)));
                    }
                }
            }
        }

        /// <summary>
        /// 将指定float数据，按顺序保存到指定的数组中。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dstArray"></param>
        unsafe private void FloatToBytes(float data, ref byte[] dstArray)
        {
            // 使用指针获取float类型的首地址
            // 注意这里a是byte类型的指针
            byte* a = (byte*)(&data);
            // Copies the float's four bytes in memory order, so the layout follows the machine's
            // endianness and matches BitConverter.ToSingle on the same machine. dstArray needs at
            // least 4 elements, and the pointer use requires compiling with unsafe code enabled.
            for (int i = 0; i < 4; i++)
            {
                dstArray[i] = *a;
                a++;
            }
        }

        /// <summary>
        /// 将指定ushort数据，按顺序保存到指定的数组中。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dstArray"></param>
        unsafe private void UShortToBytes(ushort data, ref byte[] dstArray)
        {
            // 使用指针获取ushort类型的首地址
            // 注意这里a是byte类型的指针
            byte* a = (byte*)(&data);
            // Two-byte version for ushort, which BitConverter.ToUInt16 reads back on the same
            // machine.
            for (int i = 0; i < 2; i++)
            {
                dstArray[i] = *a;
                a++;
            }
        }

        #endregion
    }
}
