namespace AI.Entitys
{
    /// <summary>
    /// An image of a cell: the vision library's image object, its size and grey pixels, and what
    /// the inspection draws from it.
    /// </summary>
    public class ImageEntity
    {
        /// <summary>
        /// The image as the vision library holds it (an HObject, or a Mat for a result image).
        /// </summary>
        public object ImageObject { get; set; }

        /// <summary>
        /// The part of the image that decided the class.
        /// </summary>
        public object SmallImageObject { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Mean grey value, as text.
        /// </summary>
        public string AvgGrayValue { get; set; }

        /// <summary>
        /// Height x Width bytes of 8-bit grey.
        /// </summary>
        public byte[] Buff { get; set; }

        /// <summary>
        /// Height x Width x 3 bytes of packed RGB.
        /// </summary>
        public byte[] PixelByteData { get; set; }
    }
}
