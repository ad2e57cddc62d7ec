/*
 * Wraps an image handed to a network together with its region of interest, a confidence score, and
 * optional contours and an extra bounding box. An image whose color type is neither Bgr nor Rgb is
 * replaced on construction by a clone requested in Bgr, and Dispose releases whichever image is
 * held.
 */
using System;

namespace AI.Common
{
    /// <summary>
    /// 深度网络输入的图像数据
    /// </summary>
    public class InferenceNetworkInputImage : IDisposable
    {
        public InferenceNetworkInputImage(RawImage image, Rect roi, float confidence = 1,
            Point2D[][] contours = null, Rect extraBoundBox = default(Rect))
        {
            if (image.ColorType != EnumColorType.Bgr && image.ColorType != EnumColorType.Rgb)
            {
                this._image = image.Clone(EnumColorType.Bgr);
            }
            else
            {
                // A Bgr or Rgb image is kept as the same instance, not cloned, so disposing this
                // object also disposes the image the caller passed in.
                this._image = image;
            }
            
            this._roi = roi;

            this._confidence = confidence;
            this._contours = contours;
            this._extraBoundingBox = extraBoundBox;
        }
        private RawImage _image;
        public RawImage Image
        {
            get { return this._image; }
        }
        private Rect _roi;
        public Rect ROI
        {
            get { return this._roi; }
        }
        private float _confidence;
        public float Confidence
        {
            get { return this._confidence; }
        }
        private Point2D[][] _contours;
        public Point2D[][] Contours
        {
            get { return this._contours; }
        }
        private Rect _extraBoundingBox;
        public Rect ExtraBoundingBox
        {
            get { return this._extraBoundingBox; }
        }
        /// <summary>
        /// This is the only settable value, and the constructor never sets it, so it stays null
        /// until assigned.
        /// </summary>
        private Point2D[][] _extraContours;
        public Point2D[][] ExtraContours
        {
            get { return this._extraContours; }
            set { this._extraContours = value; }
        }
        #region IDisposable Support
        public void Dispose()
        {
            this.DoDispose();
        }

        private void DoDispose()
        {
            // Clearing the field makes a second Dispose call do nothing and makes Image return
            // null afterward.
            this._image?.Dispose();
            this._image = null;
        }
        #endregion
    }
}
