/*
 * Turns a source image, or a batch of them, into the float tensor a network takes as input.
 * Process picks a region of each image: the ROI or the extra bounding box, optionally grown or
 * shrunk, and optionally masked by contours. CalcResizeImageMetas then works out where that region
 * lands on a net-sized canvas, and DoResizeCppFix fills the canvas with a pad colour before
 * cropping, bilinearly resizing and pasting the region through native calls. The Extract*Cpp
 * methods convert the interleaved B, G, R canvas bytes into floats in _dataBuffer at a per-image
 * offset, handing mean, scale, normalisation, channel order and axis settings to native code. The
 * canvas, the two scratch images and the output buffer are shared instance state, so each image is
 * fully resized and extracted before the next starts, and one instance must not serve two calls at
 * once.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace AI.Common
{
    /// <summary>
    /// Owns three RawImage buffers, which Dispose releases; the float output exposed by DataBuffer
    /// is a plain managed array.
    /// </summary>
    public class MoldedImage: IDisposable
    {
        /// <summary>
        /// Validates the geometry and the constant scale divisors before storing any setting, then
        /// allocates a canvas and an output buffer sized for one image; a batch call later grows
        /// the output to fit.
        /// </summary>
        public MoldedImage(int netImgH, int netImgW, int netImgC, EnumResizeMode resizeMode, 
            EnumMeanValueType meanType, float meanR, float meanG, float meanB,
            EnumScaleValueType scaleType, float scaleR, float scaleG, float scaleB,
            EnumNormalizationType normType, bool reverseInputChannels, EnumAxisOrder axisOrder, 
            bool useExtraBoundBoxAsRoi, int roiExpandSize, bool useContourAsMask, int contourMaskKernelSize)
        {
            #region set network image meta info
            // Only 1 or 3 output channels are accepted; the canvas itself stays three-byte BGR
            // either way, and a value of 1 selects the gray extraction path in Process.
            if (netImgC != 3 && netImgC != 1)
            {
                throw new ArgumentOutOfRangeException("netImgC", "The expected channel number is 1 or 3, but got " + netImgC.ToString() + ".");
            }
            if (netImgH <= 0)
            {
                throw new ArgumentOutOfRangeException("netImgH", "The expected network height is greater than 0, but got " + netImgH.ToString() + ".");
            }
            if (netImgW <= 0)
            {
                throw new ArgumentOutOfRangeException("netImgW", "The expected network width is greater than 0, but got " + netImgW.ToString() + ".");
            }
            // With ConstantScale the scale values are used as divisors, so near-zero ones are
            // rejected here; the check covers only ConstantScale, and computed std values are not
            // checked at this point.
            if (scaleType == EnumScaleValueType.ConstantScale && Math.Abs(scaleR) < 1e-10)
            {
                throw new ArgumentOutOfRangeException("scaleR", "The expected scaleR is greater than 1e-10 or less than -1e10 when devideScale is true, but got " + scaleR.ToString() + ".");
            }
            if (scaleType == EnumScaleValueType.ConstantScale && Math.Abs(scaleG) < 1e-10)
            {
                throw new ArgumentOutOfRangeException("scaleG", "The expected scaleG is greater than 1e-10 or less than -1e10 when devideScale is true, but got " + scaleG.ToString() + ".");
            }
            if (scaleType == EnumScaleValueType.ConstantScale && Math.Abs(scaleB) < 1e-10)
            {
                throw new ArgumentOutOfRangeException("scaleB", "The expected scaleB is greater than 1e-10 or less than -1e10 when devideScale is true, but got " + scaleB.ToString() + ".");
            }

            _netImgH = netImgH;
            _netImgW = netImgW;
            _netImgC = netImgC;

            _resizeMode = resizeMode;

            _meanValueType = meanType;
            _meanR = meanR;
            _meanG = meanG;
            _meanB = meanB;

            _scaleValueType = scaleType;
            _scaleR = scaleR;
            _scaleG = scaleG;
            _scaleB = scaleB;

            _normalizationType = normType;
            _reverseInputChannels = reverseInputChannels;
            _axisOrder = axisOrder;

            // Region selection options, read in Process before any resizing takes place.
            _useExtraBoundBoxAsRoi = useExtraBoundBoxAsRoi;
            _useContoursAsMask = useContourAsMask;
            _roiExpandSize = roiExpandSize;
            _contourMaskKernelSize = contourMaskKernelSize;
            #endregion

            #region inner structures initial
            // The canvas holds netImgW*netImgH pixels at 3 bytes each whatever netImgC is, e.g.
            // 224*224*3 = 150528 bytes; the crop and mold scratch images start empty and take
            // their size from each call.
            _resizedImage = new RawImage(new byte[netImgH * netImgW * 3], netImgW, netImgH, EnumColorType.Bgr, false);
            _croppedROIImage = new RawImage(Array.Empty<byte>(), 0, 0, EnumColorType.Bgr, false);
            _moldedImage = new RawImage(Array.Empty<byte>(), 0, 0, EnumColorType.Bgr, false);
            // Pad bytes are stored in B, G, R order to match the canvas layout; the byte cast
            // truncates the float means, so a meanR of 123.7 pads red with 123.
            _padValue = new byte[3];
            _padValue[0] = (byte)_meanB;
            _padValue[1] = (byte)_meanG;
            _padValue[2] = (byte)_meanR;
            // Sized for one image, netImgH*netImgW*netImgC floats, e.g. 150528 for 224x224x3.
            _dataBuffer = new float[netImgH * netImgW * netImgC];
            #endregion
        }

        /// <summary>
        /// Returns the current array itself. Process may swap in a new array through Array.Resize
        /// when the image count changes, so a reference taken earlier can point to the old array;
        /// read it again after each Process call.
        /// </summary>
        public float[] DataBuffer { get { return _dataBuffer; } }

        public void Dispose()
        {
            DoDispose();
        }

        /// <summary>
        /// Molds one image into the start of _dataBuffer and returns its geometry. The steps run in
        /// a fixed order because each one reads what the previous step left in the shared canvas.
        /// </summary>
        public MoldedImageMetas Process(InferenceNetworkInputImage image)
        {
            int expectedBufferSize = _netImgH * _netImgW * _netImgC;
            // After a batch call the buffer is larger than one image; resizing back keeps
            // DataBuffer.Length equal to exactly one tensor.
            if (expectedBufferSize != _dataBuffer.Length)
            {
                Array.Resize(ref _dataBuffer, expectedBufferSize);
            }

            Rect roi;
            // The region comes from the extra bounding box or the ROI. A nonzero _roiExpandSize
            // grows it when positive or shrinks it when negative, clamped to the image bounds.
            if (_useExtraBoundBoxAsRoi)
            {
                roi = image.ExtraBoundingBox;
            }
            else
            {
                roi = image.ROI;
            }
            if (_roiExpandSize != 0)
            {
                roi = ChangeRectSize(roi, _roiExpandSize, image.Image.Width, image.Image.Height);
            }
            // Note the argument order: the net sizes come first in H, W, C order, then image
            // height and width, then ROI top, left, height, width.
            MoldedImageMetas imageMetas = new MoldedImageMetas(
                _netImgH, _netImgW, _netImgC, image.Image.Height, image.Image.Width,
                roi.Top, roi.Left, roi.Height, roi.Width);
            RawImage inputImage;
            // Masking draws on the result of Clone, not on image.Image, and only that clone is
            // passed on to the resize.
            if (_useContoursAsMask)
            {
                inputImage = image.Image.Clone();
                InferenceNetworkUtils.GenMaskOnImageAccordingToContours(inputImage, image.Contours, _contourMaskKernelSize);
            }
            else
            {
                inputImage = image.Image;
            }
            // Must run before the resize: it sets the mold rectangle and, in crop mode, narrows
            // the ROI rectangle inside imageMetas that the resize then crops.
            CalcResizeImageMetas(ref imageMetas);
            DoResizeCppFix(inputImage, imageMetas);

            // The configured channel count chooses the native extraction; the offset is 0 because
            // a single image fills the buffer from the start.
            if (imageMetas.NetImgInputChannels == 1)
            {
                ExtractRGB24AsGrayCpp(0);
            }
            else
            {
                ExtractRGB24AsColorCpp(0);
            }
            
            return imageMetas;
        }

        /// <summary>
        /// Molds a batch into one contiguous buffer, with image i occupying the floats from i*H*W*C
        /// onward. For an empty array the buffer is resized to length zero and an empty metas array
        /// is returned.
        /// </summary>
        public MoldedImageMetas[] Process(InferenceNetworkInputImage[] images)
        {
            int length = images.Length;
            // For example, 4 images at 224x224x3 need 602112 floats.
            int expectedBufferSize = length * _netImgH * _netImgW * _netImgC;
            if (expectedBufferSize != _dataBuffer.Length)
            {
                Array.Resize(ref _dataBuffer, expectedBufferSize);
            }

            MoldedImageMetas[] imageMetasArr = new MoldedImageMetas[length];
            // Each image is resized and extracted before the next one starts, because all of them
            // share the single canvas _resizedImage.
            for (int i = 0; i < length; ++i)
            {
                Rect roi;
                if (_useExtraBoundBoxAsRoi)
                {
                    roi = images[i].ExtraBoundingBox;
                }
                else
                {
                    roi = images[i].ROI;
                }
                if (_roiExpandSize != 0)
                {
                    roi = ChangeRectSize(roi, _roiExpandSize, images[i].Image.Width, images[i].Image.Height);
                }
                MoldedImageMetas imageMetas = new MoldedImageMetas(
                    _netImgH, _netImgW, _netImgC, images[i].Image.Height, images[i].Image.Width,
                    roi.Top, roi.Left, roi.Height, roi.Width);
                RawImage inputImage;
                if (_useContoursAsMask)
                {
                    inputImage = images[i].Image.Clone();
                    InferenceNetworkUtils.GenMaskOnImageAccordingToContours(inputImage, images[i].Contours, _contourMaskKernelSize);
                }
                else
                {
                    inputImage = images[i].Image;
                }
                // Same order as the single-image overload: metas first, then resize, then
                // extraction into this image's slot.
                CalcResizeImageMetas(ref imageMetas);
                DoResizeCppFix(inputImage, imageMetas);

                if (imageMetas.NetImgInputChannels == 1)
                {
                    // Offset example: image 2 of a 224x224x1 batch starts at 2*50176 = 100352.
                    ExtractRGB24AsGrayCpp(i * _netImgH * _netImgW * _netImgC);
                }
                else
                {
                    ExtractRGB24AsColorCpp(i * _netImgH * _netImgW * _netImgC);
                }

                imageMetasArr[i] = imageMetas;
            }

            return imageMetasArr;
        }

        

        /// <summary>
        /// Decides from _resizeMode which part of the ROI is used and where it lands on the
        /// net-size canvas. It writes the result into the Mold fields, and in crop mode also into
        /// the ROI fields of imageMetas. Each ratio is source pixels per net pixel along one axis.
        /// </summary>
        private void CalcResizeImageMetas(ref MoldedImageMetas imageMetas)
        {
            double hRatio = (double)imageMetas.ROIRectWidth / imageMetas.NetImgInputWidth;
            double vRatio = (double)imageMetas.ROIRectHeight / imageMetas.NetImgInputHeight;
            switch (_resizeMode)
            {
                // Pad mode keeps the whole ROI and its aspect ratio, leaving pad-coloured bands
                // along one axis.
                case EnumResizeMode.FitLargeSizeAndPad:
                    int resizeWidth;
                    int resizeHeight;
                    // The larger ratio wins so the whole ROI fits; the other side is rounded and
                    // centred, and integer division puts any odd leftover pixel on the right or
                    // bottom.
                    if (hRatio > vRatio)
                    {
                        vRatio = hRatio;
                        resizeWidth = imageMetas.NetImgInputWidth;
                        resizeHeight = (int)Math.Round(imageMetas.ROIRectHeight / vRatio);
                    }
                    else
                    {
                        hRatio = vRatio;
                        resizeWidth = (int)Math.Round(imageMetas.ROIRectWidth / hRatio);
                        resizeHeight = imageMetas.NetImgInputHeight;
                    }
                    // Example: a 400x200 ROI on a 224x224 net gives hRatio 1.786 > vRatio 0.893.
                    // The mold is then 224 wide and round(200/1.786) = 112 high, placed at
                    // MoldLeft 0 and MoldTop (224-112)/2 = 56, so rows 0 to 55 and 168 to 223 keep
                    // the pad colour.
                    imageMetas.MoldLeft = (imageMetas.NetImgInputWidth - resizeWidth) / 2;
                    imageMetas.MoldTop = (imageMetas.NetImgInputHeight - resizeHeight) / 2;
                    imageMetas.MoldWidth = resizeWidth;
                    imageMetas.MoldHeight = resizeHeight;
                    break;
                // Crop mode uses the smaller ratio and trims the longer ROI side around its centre
                // so the kept part has the net's aspect ratio, then stretches that part over the
                // whole canvas.
                case EnumResizeMode.FitSmallSizeAndCrop:
                    int offset;
                    if (hRatio > vRatio)
                    {
                        hRatio = vRatio;
                        // Example: the same 400x200 ROI uses ratio 0.893, keeps round(224*0.893) =
                        // 200 columns and shifts ROIRectLeft by (400-200)/2 = 100, so a centred
                        // 200x200 square is resized to 224x224.
                        int resizeWidth0 = (int)Math.Round(imageMetas.NetImgInputWidth * hRatio);
                        offset = (imageMetas.ROIRectWidth - resizeWidth0) / 2;
                        imageMetas.ROIRectLeft = imageMetas.ROIRectLeft + offset;
                        imageMetas.ROIRectWidth = resizeWidth0;
                    }
                    else
                    {
                        vRatio = hRatio;
                        int resizeHeight0 = (int)Math.Round(imageMetas.NetImgInputHeight * vRatio);
                        offset = (imageMetas.ROIRectHeight - resizeHeight0) / 2;
                        imageMetas.ROIRectTop = imageMetas.ROIRectTop + offset;
                        imageMetas.ROIRectHeight = resizeHeight0;
                    }
                    imageMetas.MoldLeft = 0;
                    imageMetas.MoldTop = 0;
                    imageMetas.MoldWidth = imageMetas.NetImgInputWidth;
                    imageMetas.MoldHeight = imageMetas.NetImgInputHeight;
                    break;
                // Warp maps the whole ROI onto the whole canvas without keeping aspect ratio; a
                // 400x200 ROI is scaled by 0.56 horizontally and 1.12 vertically.
                case EnumResizeMode.Warp:
                    imageMetas.MoldLeft = 0;
                    imageMetas.MoldTop = 0;
                    imageMetas.MoldWidth = imageMetas.NetImgInputWidth;
                    imageMetas.MoldHeight = imageMetas.NetImgInputHeight;
                    break;
                // Any other mode leaves the Mold fields as the MoldedImageMetas constructor set
                // them.
                default:
                    break;
            }
        }
        /// <summary>
        /// Managed counterpart of DoResizeCppFix. It fills the canvas with the pad colour, crops
        /// the ROI, resizes it bilinearly to the mold size and pastes it at the mold offset, then
        /// disposes the two temporary images it created.
        /// </summary>
        private void DoResize(RawImage image, MoldedImageMetas imageMetas)
        {
            // The fill must come first: the paste covers only the mold rectangle, and without the
            // fill the borders would keep pixels of the previous image.
            _resizedImage.Fill(_padValue);

            RawImage roiImage = image.CropRect(new Rect(imageMetas.ROIRectLeft, imageMetas.ROIRectTop, imageMetas.ROIRectWidth, imageMetas.ROIRectHeight));
            RawImage moldImage = roiImage.Resize(imageMetas.MoldWidth, imageMetas.MoldHeight, EnumResizeMethod.Bilinear);
            _resizedImage.PasteRect(moldImage, new Rect(imageMetas.MoldLeft, imageMetas.MoldTop, imageMetas.MoldWidth, imageMetas.MoldHeight));
            roiImage.Dispose();
            moldImage.Dispose();
        }
        /// <summary>
        /// Same steps as DoResize, but the crop and the resized crop are written into the reusable
        /// _croppedROIImage and _moldedImage instead of new images on every call.
        /// </summary>
        private void DoResizeFix(RawImage image, MoldedImageMetas imageMetas)
        {
            _resizedImage.Fill(_padValue);

            // crop roi rect in image
            _croppedROIImage.Width = imageMetas.ROIRectWidth;
            _croppedROIImage.Height = imageMetas.ROIRectHeight;
            // Sizes are set on the scratch image before its buffer is fetched, so the later resize
            // reads dimensions that match this image's ROI.
            var dataBuffer = _croppedROIImage.DataBuffer;
            image.CropRect(new Rect(imageMetas.ROIRectLeft, imageMetas.ROIRectTop, imageMetas.ROIRectWidth, imageMetas.ROIRectHeight), ref dataBuffer);

            // resize crop-roi-image
            _moldedImage.Width = imageMetas.MoldWidth;
            _moldedImage.Height = imageMetas.MoldHeight;
            var moldedDataBuffer = _moldedImage.DataBuffer;
            _croppedROIImage.Resize(imageMetas.MoldWidth, imageMetas.MoldHeight, EnumResizeMethod.Bilinear, ref moldedDataBuffer);

            // paste resized-(crop-roi)-image on net-input-image
            _resizedImage.PasteRect(_moldedImage, new Rect(imageMetas.MoldLeft, imageMetas.MoldTop, imageMetas.MoldWidth, imageMetas.MoldHeight));
        }
        /// <summary>
        /// Native counterpart of DoResize: the crop and resize helpers return fresh RawImages,
        /// which are disposed once pasted.
        /// </summary>
        private void DoResizeCpp(RawImage image, MoldedImageMetas imageMetas)
        {
            FillPadValWithCpp(_resizedImage, _padValue);

            RawImage croppedROIImage = CropRectWithCpp(image, new Rect(imageMetas.ROIRectLeft, imageMetas.ROIRectTop, imageMetas.ROIRectWidth, imageMetas.ROIRectHeight));
            RawImage moldedROIImage = ResizeBilinearWithCpp(croppedROIImage, imageMetas.MoldWidth, imageMetas.MoldHeight);
            PasteRectWithCpp(_resizedImage, moldedROIImage, new Rect(imageMetas.MoldLeft, imageMetas.MoldTop, imageMetas.MoldWidth, imageMetas.MoldHeight));

            croppedROIImage.Dispose();
            moldedROIImage.Dispose();
        }
        /// <summary>
        /// The variant used by both Process overloads: native fill, crop, bilinear resize and
        /// paste, working on reused scratch buffers. The crop and resize helpers enlarge their
        /// target array only when it is smaller than needed.
        /// </summary>
        private void DoResizeCppFix(RawImage image, MoldedImageMetas imageMetas)
        {
            FillPadValWithCpp(_resizedImage, _padValue);

            // crop roi rect in image
            _croppedROIImage.Width = imageMetas.ROIRectWidth;
            _croppedROIImage.Height = imageMetas.ROIRectHeight;
            var dataBuffer = _croppedROIImage.DataBuffer;
            // CropRectWithCpp receives the buffer variable by ref and replaces it through
            // Array.Resize when it holds fewer than ROIRectWidth*ROIRectHeight*bytes-per-pixel
            // bytes.
            CropRectWithCpp(image, new Rect(imageMetas.ROIRectLeft, imageMetas.ROIRectTop, imageMetas.ROIRectWidth, imageMetas.ROIRectHeight), ref dataBuffer);

            // resize crop-roi-image
            _moldedImage.Width = imageMetas.MoldWidth;
            _moldedImage.Height = imageMetas.MoldHeight;
            var moldedDataBuffer = _moldedImage.DataBuffer;
            // Reads the crop from _croppedROIImage and writes MoldWidth*MoldHeight pixels into
            // moldedDataBuffer.
            ResizeBilinearWithCpp(_croppedROIImage, imageMetas.MoldWidth, imageMetas.MoldHeight, ref moldedDataBuffer);

            // paste resized-(crop-roi)-image on net-input-image
            PasteRectWithCpp(_resizedImage, _moldedImage, new Rect(imageMetas.MoldLeft, imageMetas.MoldTop, imageMetas.MoldWidth, imageMetas.MoldHeight));
        }

        /// <summary>
        /// Managed gray extraction. It computes mean, std and min-max figures for the current
        /// canvas, then writes one luma float per pixel in row-major order starting at startInd.
        /// </summary>
        private void ExtractRGB24AsGray(int startInd)
        {
            #region calc mean info
            float meanImg, meanR, meanG, meanB;
            // The two Calc modes take the mean from the canvas, pad area included; otherwise the
            // given constants are used and the gray mean is their luma.
            if (_meanValueType == EnumMeanValueType.CalcMeanImage || 
                _meanValueType == EnumMeanValueType.CalcMeanPerChannel)
            {
                CalcMean(out meanR, out meanG, out meanB, out meanImg);
            }
            else
            {
                meanR = _meanR;
                meanG = _meanG;
                meanB = _meanB;
                meanImg = PixelRGBToGray(meanR, meanG, meanB);
            }
            #endregion

            #region calc std info
            float stdImg, stdR, stdG, stdB;
            if (_scaleValueType == EnumScaleValueType.CalcStdImage ||
                _scaleValueType == EnumScaleValueType.CalcStdPerChannel)
            {
                CalcStd(meanR, meanG, meanB, meanImg, out stdR, out stdG, out stdB, out stdImg);
            }
            else
            {
                stdR = _scaleR;
                stdG = _scaleG;
                stdB = _scaleB;
                stdImg = PixelRGBToGray(stdR, stdG, stdB);
            }
            #endregion

            #region normalization min and max info calculate
            // These stay 0 when normalisation is off, and the pixel loop then does not read them.
            float minImg = 0.0f, minR = 0.0f, minG = 0.0f, minB = 0.0f;
            float maxImg = 0.0f, maxR = 0.0f, maxG = 0.0f, maxB = 0.0f;
            // The min and max pass through the same mean subtraction and scaling as the pixels, so
            // the final step maps the range to 0..1. Example: min 10, max 210 and mean 110 become
            // -100 and 100, and a gray value of 160 becomes 50 and then (50+100)/200 = 0.75.
            if (_normalizationType != EnumNormalizationType.NoMinMaxScaling)
            {
                CalcMinMax(out minR, out maxR, out minG, out maxG, out minB, out maxB, out minImg, out maxImg);

                if (_meanValueType != EnumMeanValueType.NoMean)
                {
                    maxImg -= meanImg;
                    minImg -= meanImg;
                }

                if (_scaleValueType != EnumScaleValueType.NoScale)
                {
                    maxImg = maxImg / stdImg;
                    minImg = minImg / stdImg;
                }
            }
            #endregion
            
            #region do convert
            // assum max value in a image is default NetImgInputC=3*NetImgInputW*NetImgInputH
            byte[] dataPointer = _resizedImage.DataBuffer;
            // Height and width come from the canvas, which equals the net size set in the
            // constructor.
            int NetImgInputH = _resizedImage.Height;
            int NetImgInputW = _resizedImage.Width;
            for (int h = 0; h < NetImgInputH; ++h)
            {
                int NetImgInputWh = NetImgInputW * h;
                for (int w = 0; w < NetImgInputW; ++w)
                {
                    // The canvas is interleaved B, G, R, so pixel (h, w) starts at (W*h + w)*3,
                    // while the output index W*h + w holds one float per pixel.
                    int ind = NetImgInputWh * 3 + 3 * w;
                    float blue = dataPointer[ind];
                    float green = dataPointer[ind + 1];
                    float red = dataPointer[ind + 2];
                    // Example: a pure red pixel of 255 gives 0.299*255 = 76.245.
                    float gray = PixelRGBToGray(red, green, blue);
                    if (_meanValueType != EnumMeanValueType.NoMean)
                    {
                        gray -= meanImg;
                    }
                    if (_scaleValueType != EnumScaleValueType.NoScale)
                    {
                        gray /= stdImg;
                    }

                    if (_normalizationType != EnumNormalizationType.NoMinMaxScaling)
                    {
                        gray = (gray - minImg) / (maxImg - minImg);
                    }

                    int bufferInd = startInd + NetImgInputWh + w;
                    _dataBuffer[bufferInd] = gray;
                }
            }
            #endregion
        }
        /// <summary>
        /// Native gray extraction. It pins the canvas and the output array, passes the configured
        /// mean, scale, normalisation, channel and axis settings, and lets ExtractRGB24AsGray write
        /// starting at startInd.
        /// </summary>
        private void ExtractRGB24AsGrayCpp(int startInd)
        {
            #region pin source and destination
            // Pinning keeps the garbage collector from moving either array while native code holds
            // its address.
            var dataPin = System.Runtime.InteropServices.GCHandle.Alloc(_resizedImage.DataBuffer, GCHandleType.Pinned);
            IntPtr srcDataPtr = dataPin.AddrOfPinnedObject();
            StructImageInfo srcImg = new StructImageInfo
            {
                width = _resizedImage.Width,
                height = _resizedImage.Height,
                channel = _resizedImage.BytesPerPixel,
                pData = srcDataPtr
            };

            var outputDataPin = System.Runtime.InteropServices.GCHandle.Alloc(_dataBuffer, GCHandleType.Pinned);
            IntPtr dstDataPtr = outputDataPin.AddrOfPinnedObject();
            // startInd counts floats while IntPtr.Add counts bytes, so it is multiplied by
            // sizeof(float), which is 4; image 2 of a 224x224x3 batch starts 301056 floats, or
            // 1204224 bytes, in.
            dstDataPtr = IntPtr.Add(dstDataPtr, startInd * sizeof(float));
            #endregion

            // construct cpp extract info
            StructExtractInfo extractInfo = new StructExtractInfo
            {
                meanValueType = (int)_meanValueType,
                meanR = _meanR,
                meanG = _meanG,
                meanB = _meanB,
                scaleValueType = (int)_scaleValueType,
                scaleR = _scaleR,
                scaleG = _scaleG,
                scaleB = _scaleB,
                normalizationType = (int)_normalizationType,
                reverseInputChannels = _reverseInputChannels,
                axisOrder = (int)_axisOrder,
            };

            // do extract
            int nRet = ExtractRGB24AsGray(ref srcImg, dstDataPtr, ref extractInfo);

            // Both handles are freed before the return code is checked, so a failure exception
            // does not leave the arrays pinned.
            if (dataPin.IsAllocated)
            {
                dataPin.Free();
            }

            if (outputDataPin.IsAllocated)
            {
                outputDataPin.Free();
            }

            // A nonzero return code counts as failure, and the code is carried in the exception
            // message.
            if (nRet != 0)
            {
                throw new Exception("Failed at calling cpp func: ExtractRGB24AsGray.(error code: " + nRet.ToString() + ").");
            }
        }

        /// <summary>
        /// Managed colour extraction. It computes per-channel statistics, reduces them to
        /// three-entry tables indexed by canvas channel (0 = B, 1 = G, 2 = R), and writes each
        /// channel's values into the layout _axisOrder selects.
        /// </summary>
        private void ExtractRGB24AsColor(int startInd)
        {
            #region calc mean info of every channel
            float meanI, meanB, meanG, meanR;
            if (_meanValueType == EnumMeanValueType.CalcMeanImage ||
                _meanValueType == EnumMeanValueType.CalcMeanPerChannel)
            {
                CalcMean(out meanR, out meanG, out meanB, out meanI);
            }
            else
            {
                meanR = _meanR;
                meanG = _meanG;
                meanB = _meanB;
                meanI = PixelRGBToGray(meanR, meanG, meanB);
            }
            #endregion

            #region calc std info of every channel
            float stdI, stdB, stdG, stdR;
            if (_scaleValueType == EnumScaleValueType.CalcStdImage ||
                _scaleValueType == EnumScaleValueType.CalcStdPerChannel)
            {
                CalcStd(meanR, meanG, meanB, meanI, out stdR, out stdG, out stdB, out stdI);
            }
            else
            {
                stdR = _scaleR;
                stdG = _scaleG;
                stdB = _scaleB;
                stdI = PixelRGBToGray(stdR, stdG, stdB);
            }
            #endregion

            #region normalization min and max info calculate
            float minI = 0.0f, minB = 0.0f, minG = 0.0f, minR = 0.0f;
            float maxI = 0.0f, maxB = 0.0f, maxG = 0.0f, maxR = 0.0f;
            if (_normalizationType != EnumNormalizationType.NoMinMaxScaling)
            {
                CalcMinMax(out minR, out maxR, out minG, out maxG, out minB, out maxB, out minI, out maxI);
                // The extremes are shifted and scaled like the pixels, so (value - min)/(max -
                // min) lands in 0..1 for each channel.
                if (_meanValueType != EnumMeanValueType.NoMean)
                {
                    minR -= meanR;
                    minG -= meanG;
                    minB -= meanB;
                    minI -= meanI;
                    maxR -= meanR;
                    maxG -= meanG;
                    maxB -= meanB;
                    maxI -= meanI;
                }

                if (_scaleValueType != EnumScaleValueType.NoScale)
                {
                    minI /= stdI;
                    minB /= stdB;
                    minG /= stdG;
                    minR /= stdR;
                    maxI /= stdI;
                    maxB /= stdB;
                    maxG /= stdG;
                    maxR /= stdR;
                }
            }
            #endregion

            #region 
            float[] meansByChannels = new float[3];
            // CalcMeanImage applies the single image mean to all three channels; every other mean
            // mode uses per-channel values, which for constant means are the given B, G, R
            // constants.
            if (_meanValueType == EnumMeanValueType.CalcMeanImage)
            {
                meansByChannels[0] = meanI;
                meansByChannels[1] = meanI;
                meansByChannels[2] = meanI;
            }
            else
            {
                meansByChannels[0] = meanB;
                meansByChannels[1] = meanG;
                meansByChannels[2] = meanR;
            }

            float[] stdsByChannels = new float[3];
            // Likewise CalcStdImage uses the pooled std for every channel; other modes divide each
            // channel by its own value.
            if (_scaleValueType == EnumScaleValueType.CalcStdImage)
            {
                stdsByChannels[0] = stdI;
                stdsByChannels[1] = stdI;
                stdsByChannels[2] = stdI;
            }
            else
            {
                stdsByChannels[0] = stdB;
                stdsByChannels[1] = stdG;
                stdsByChannels[2] = stdR;
            }

            float[] minsByChannels = new float[3];
            float[] maxsByChannels = new float[3];
            // MinMaxScalingImage normalises every channel against the image-wide extremes; other
            // modes use per-channel extremes.
            if (_normalizationType == EnumNormalizationType.MinMaxScalingImage)
            {
                minsByChannels[0] = minI;
                minsByChannels[1] = minI;
                minsByChannels[2] = minI;

                maxsByChannels[0] = maxI;
                maxsByChannels[1] = maxI;
                maxsByChannels[2] = maxI;
            }
            else
            {
                minsByChannels[0] = minB;
                minsByChannels[1] = minG;
                minsByChannels[2] = minR;

                maxsByChannels[0] = maxB;
                maxsByChannels[1] = maxG;
                maxsByChannels[2] = maxR;
            }
            #endregion

            // assum max value in a image is default NetImgInputC=3*NetImgInputW*NetImgInputH
            byte[] dataPointer = _resizedImage.DataBuffer;
            int NetImgInputH = _resizedImage.Height;
            int NetImgInputW = _resizedImage.Width;

            int NetImgInputWH = NetImgInputW * NetImgInputH;
            // The outer loop runs over channels, so each channel is written in full before the
            // next one starts.
            for (int c = 0; c < 3; ++c)
            {
                for (int h = 0; h < NetImgInputH; ++h)
                {
                    int NetImgInputWh = NetImgInputW * h;
                    for (int w = 0; w < NetImgInputW; ++w)
                    {
                        // Channel c of pixel (h, w) sits at (W*h + w)*3 + c in the interleaved
                        // canvas.
                        int dataInd = NetImgInputW * 3 * h + 3 * w + c;
                        float value = dataPointer[dataInd];

                        if (_meanValueType != EnumMeanValueType.NoMean)
                        {
                            value -= meansByChannels[c];
                        }
                        if (_scaleValueType != EnumScaleValueType.NoScale)
                        {
                            value /= stdsByChannels[c];
                        }
                        if (_normalizationType != EnumNormalizationType.NoMinMaxScaling)
                        {
                            value = (value - minsByChannels[c]) / (maxsByChannels[c] - minsByChannels[c]);
                        }

                        int tempInd = 0;
                        switch (_axisOrder)
                        {
                            // CHW writes planes of W*H floats. With _reverseInputChannels set, the
                            // plane keeps the canvas index, giving B, G, R planes; otherwise plane
                            // 2 - c is used, giving R, G, B. Example: blue at (1, 2) on 224x224
                            // goes to 2*50176 + 224 + 2 = 100578 when not reversed.
                            case EnumAxisOrder.CHW:
                                {
                                    if (_reverseInputChannels)
                                    {
                                        tempInd = NetImgInputWH * c + NetImgInputWh + w;
                                    }
                                    else
                                    {
                                        tempInd = NetImgInputWH * (2 - c) + NetImgInputWh + w;
                                    }
                                    break;
                                }
                            // HWC keeps pixels interleaved and remaps only the channel slot, in
                            // the same way; for blue at (1, 2) on a 224-wide canvas the unreversed
                            // index is 672 + 6 + 2 = 680.
                            case EnumAxisOrder.HWC:
                                {
                                    if (_reverseInputChannels)
                                    {
                                        tempInd = (NetImgInputWh * 3 + 3 * w + c);
                                    }
                                    else
                                    {
                                        tempInd = (NetImgInputWh * 3 + 3 * w + (2 - c));
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        tempInd += startInd;
                        _dataBuffer[tempInd] = value;
                    }
                }
            }
        }
        /// <summary>
        /// Native colour extraction with the same pinning, offset and error handling as the gray
        /// version. The settings struct carries the modes and constants only; no statistics
        /// computed in C# are passed.
        /// </summary>
        private void ExtractRGB24AsColorCpp(int startInd)
        {
            #region pin source and destination
            var dataPin = System.Runtime.InteropServices.GCHandle.Alloc(_resizedImage.DataBuffer, GCHandleType.Pinned);
            IntPtr srcDataPtr = dataPin.AddrOfPinnedObject();
            StructImageInfo srcImg = new StructImageInfo
            {
                width = _resizedImage.Width,
                height = _resizedImage.Height,
                channel = _resizedImage.BytesPerPixel,
                pData = srcDataPtr
            };

            var outputDataPin = System.Runtime.InteropServices.GCHandle.Alloc(_dataBuffer, GCHandleType.Pinned);
            IntPtr dstDataPtr = outputDataPin.AddrOfPinnedObject();
            dstDataPtr = IntPtr.Add(dstDataPtr, startInd * sizeof(float));
            #endregion

            // construct cpp extract info
            StructExtractInfo extractInfo = new StructExtractInfo
            {
                meanValueType = (int)_meanValueType,
                meanR = _meanR,
                meanG = _meanG,
                meanB = _meanB,
                scaleValueType = (int)_scaleValueType,
                scaleR = _scaleR,
                scaleG = _scaleG,
                scaleB = _scaleB,
                normalizationType = (int)_normalizationType,
                reverseInputChannels = _reverseInputChannels,
                axisOrder = (int)_axisOrder,
            };

            // do extract
            int nRet = ExtractRGB24AsColor(ref srcImg, dstDataPtr, ref extractInfo);

            if (dataPin.IsAllocated)
            {
                dataPin.Free();
            }

            if (outputDataPin.IsAllocated)
            {
                outputDataPin.Free();
            }
            
            if (nRet != 0)
            {
                throw new Exception("Failed at calling cpp func: ExtractRGB24AsColor.(error code: " + nRet.ToString() + ").");
            }
        }

        /// <summary>
        /// Releases the canvas and both scratch images; _dataBuffer is an ordinary managed array,
        /// left to the garbage collector.
        /// </summary>
        private void DoDispose()
        {
            _resizedImage.Dispose();
            _croppedROIImage.Dispose();
            _moldedImage.Dispose();
        }

        /// <summary>
        /// Averages each channel over every canvas pixel, pad area included, and takes the gray
        /// mean as the luma of the three channel means. The pixel count is never zero, because the
        /// constructor requires positive net sizes.
        /// </summary>
        private void CalcMean(out float meanR, out float meanG, out float meanB, out float meanImg)
        {
            meanR = 0;
            meanG = 0;
            meanB = 0;
            int size = _resizedImage.Width * _resizedImage.Height;
            byte[] dataPointer = _resizedImage.DataBuffer;
            for (int i = 0; i < size; ++i)
            {
                var ind = 3 * i;
                meanB += dataPointer[ind];
                meanG += dataPointer[ind + 1];
                meanR += dataPointer[ind + 2];
            }
            meanR /= size;
            meanG /= size;
            meanB /= size;

            meanImg = PixelRGBToGray(meanR, meanG, meanB);
        }
        /// <summary>
        /// Population standard deviation (dividing by the count, not the count minus one) of each
        /// channel about its mean. The image value pools the R, G and B deviations from meanImg
        /// over 3*size samples. Example: one channel holding 0 and 2 with mean 1 gives
        /// sqrt((1+1)/2) = 1.
        /// </summary>
        private void CalcStd(float meanR, float meanG, float meanB, float meanImg, out float stdR, out float stdG, out float stdB, out float stdImg)
        {
            double rr = 0;
            double gg = 0;
            double bb = 0;
            double imgV = 0;
            int size = _resizedImage.Width * _resizedImage.Height;
            byte[] dataPointer = _resizedImage.DataBuffer;
            for (int i = 0; i < size; ++i)
            {
                var ind = 3 * i;
                var b = dataPointer[ind];
                var g = dataPointer[ind + 1];
                var r = dataPointer[ind + 2];
                bb += Math.Pow(b - meanB, 2);
                gg += Math.Pow(g - meanG, 2);
                rr += Math.Pow(r - meanR, 2);
                imgV += Math.Pow(r - meanImg, 2) + Math.Pow(g - meanImg, 2) + Math.Pow(b - meanImg, 2);
            }
            
            stdR = (float)Math.Sqrt(rr / size);
            stdG = (float)Math.Sqrt(gg / size);
            stdB = (float)Math.Sqrt(bb / size);
            stdImg = (float)Math.Sqrt(imgV / (size * 3));
        }
        /// <summary>
        /// Scans the canvas once for per-channel extremes, starting from float.MaxValue and
        /// float.MinValue so that the first pixel replaces them.
        /// </summary>
        private void CalcMinMax(out float minR, out float maxR, out float minG, out float maxG, out float minB, out float maxB, out float minImg, out float maxImg)
        {
            minR = float.MaxValue;
            minG = float.MaxValue;
            minB = float.MaxValue;
            maxR = float.MinValue;
            maxG = float.MinValue;
            maxB = float.MinValue;
            int size = _resizedImage.Width * _resizedImage.Height;
            byte[] dataPointer = _resizedImage.DataBuffer;
            for (int i = 0; i < size; ++i)
            {
                var ind = 3 * i;
                var b = dataPointer[ind];
                var g = dataPointer[ind + 1];
                var r = dataPointer[ind + 2];
                if (r < minR) 
                {
                    minR = r;
                }
                if (r > maxR)
                {
                    maxR = r;
                }
                if (g < minG)
                {
                    minG = g;
                }
                if (g > maxG)
                {
                    maxG = g;
                }
                if (b < minB)
                {
                    minB = b;
                }
                if (b > maxB)
                {
                    maxB = b;
                }
            }

            // The image-wide extremes come from LINQ Min and Max over every byte of DataBuffer,
            // with all channels taken together.
            minImg = dataPointer.Min();
            maxImg = dataPointer.Max();
        }
        /// <summary>
        /// Weighted sum used both for pixel gray values and to fold three channel means or scales
        /// into one. The weights add to 1, so inputs of 100, 100, 100 give 100 up to float
        /// rounding.
        /// </summary>
        private float PixelRGBToGray(float Rvalue, float Gvalue, float Bvalue)
        {
            return 0.299f * Rvalue + 0.587f * Gvalue + 0.114f * Bvalue;
        }

        /// <summary>
        /// Allocating form: it creates a new RawImage of dstWidth*dstHeight pixels with the
        /// source's bytes per pixel and colour type, and the caller owns and disposes it.
        /// </summary>
        private RawImage ResizeBilinearWithCpp(RawImage image, int dstWidth, int dstHeight)
        {
            #region pin source and destination
            var dataSrcPin = System.Runtime.InteropServices.GCHandle.Alloc(image.DataBuffer, GCHandleType.Pinned);
            IntPtr srcDataPtr = dataSrcPin.AddrOfPinnedObject();
            StructImageInfo srcImg = new StructImageInfo
            {
                width = image.Width,
                height = image.Height,
                channel = image.BytesPerPixel,
                pData = srcDataPtr
            };

            RawImage resizedImg = new RawImage(new byte[dstWidth * dstHeight * image.BytesPerPixel], dstWidth, dstHeight, image.ColorType);
            var dataResizedPin = System.Runtime.InteropServices.GCHandle.Alloc(resizedImg.DataBuffer, GCHandleType.Pinned);
            IntPtr dstDataPtr = dataResizedPin.AddrOfPinnedObject();
            StructImageInfo dstImg = new StructImageInfo
            {
                width = resizedImg.Width,
                height = resizedImg.Height,
                channel = resizedImg.BytesPerPixel,
                pData = dstDataPtr
            };
            #endregion

            int nRet = ResizeBilinear(ref srcImg, ref dstImg);
            if (dataSrcPin.IsAllocated)
            {
                dataSrcPin.Free();
            }

            if (dataResizedPin.IsAllocated)
            {
                dataResizedPin.Free();
            }

            if (nRet != 0)
            {
                throw new Exception("Failed at calling cpp func: ResizeBilinear.(error code: " + nRet.ToString() + ").");
            }

            return resizedImg;
        }
        /// <summary>
        /// Buffer-reusing form: dstImgDataBuffer is enlarged only when too small, so a larger array
        /// from an earlier call is kept. The native side is told dstWidth and dstHeight, not the
        /// array length.
        /// </summary>
        private void ResizeBilinearWithCpp(RawImage image, int dstWidth, int dstHeight, ref byte[] dstImgDataBuffer)
        {
            int bytesPerPixel = image.BytesPerPixel;
            int expSize = dstWidth * dstHeight * bytesPerPixel;
            // Example: a 224x112 mold at 3 bytes per pixel needs 75264 bytes, so an array of
            // 150528 bytes is left as it is.
            if (dstImgDataBuffer.Length < expSize)
            {
                Array.Resize(ref dstImgDataBuffer, expSize);
            }

            #region pin source and destination
            var dataSrcPin = System.Runtime.InteropServices.GCHandle.Alloc(image.DataBuffer, GCHandleType.Pinned);
            IntPtr srcDataPtr = dataSrcPin.AddrOfPinnedObject();
            StructImageInfo srcImg = new StructImageInfo
            {
                width = image.Width,
                height = image.Height,
                channel = image.BytesPerPixel,
                pData = srcDataPtr
            };

            var dataResizedPin = System.Runtime.InteropServices.GCHandle.Alloc(dstImgDataBuffer, GCHandleType.Pinned);
            IntPtr dstDataPtr = dataResizedPin.AddrOfPinnedObject();
            StructImageInfo dstImg = new StructImageInfo
            {
                width = dstWidth,
                height = dstHeight,
                channel = bytesPerPixel,
                pData = dstDataPtr
            };
            #endregion

            int nRet = ResizeBilinear(ref srcImg, ref dstImg);
            if (dataSrcPin.IsAllocated)
            {
                dataSrcPin.Free();
            }

            if (dataResizedPin.IsAllocated)
            {
                dataResizedPin.Free();
            }

            if (nRet != 0)
            {
                throw new Exception("Failed at calling cpp func: ResizeBilinear.(error code: " + nRet.ToString() + ").");
            }
        }
        /// <summary>
        /// Pins the image and the pad bytes and has FillWithPadValue write them over the image; the
        /// pad array holds one byte per channel, in the canvas's B, G, R order.
        /// </summary>
        private void FillPadValWithCpp(RawImage image, byte[] padValue)
        {
            #region pin source and destination
            var dataPin = System.Runtime.InteropServices.GCHandle.Alloc(image.DataBuffer, GCHandleType.Pinned);
            IntPtr imgDataPtr = dataPin.AddrOfPinnedObject();
            StructImageInfo srcImg = new StructImageInfo
            {
                width = image.Width,
                height = image.Height,
                channel = image.BytesPerPixel,
                pData = imgDataPtr
            };

            var padValPin = System.Runtime.InteropServices.GCHandle.Alloc(padValue, GCHandleType.Pinned);
            IntPtr padValPtr = padValPin.AddrOfPinnedObject();
            #endregion

            int nRet = FillWithPadValue(ref srcImg, padValPtr);
            if (dataPin.IsAllocated)
            {
                dataPin.Free();
            }

            if (padValPin.IsAllocated)
            {
                padValPin.Free();
            }

            if (nRet != 0)
            {
                throw new Exception("Failed at calling cpp func: FillWithPadValue.(error code: " + nRet.ToString() + ").");
            }
        }

        /// <summary>
        /// Allocating crop: the new image is cropRect.Width*cropRect.Height pixels with the
        /// source's bytes per pixel and colour type, and the caller disposes it.
        /// </summary>
        private RawImage CropRectWithCpp(RawImage image, Rect cropRect)
        {
            #region pin source and destination
            var dataSrcPin = System.Runtime.InteropServices.GCHandle.Alloc(image.DataBuffer, GCHandleType.Pinned);
            IntPtr srcDataPtr = dataSrcPin.AddrOfPinnedObject();
            StructImageInfo srcImg = new StructImageInfo
            {
                width = image.Width,
                height = image.Height,
                channel = image.BytesPerPixel,
                pData = srcDataPtr
            };

            RawImage croppedImg = new RawImage(new byte[cropRect.Width * cropRect.Height * image.BytesPerPixel], cropRect.Width, cropRect.Height, image.ColorType);
            var dataResizedPin = System.Runtime.InteropServices.GCHandle.Alloc(croppedImg.DataBuffer, GCHandleType.Pinned);
            IntPtr dstDataPtr = dataResizedPin.AddrOfPinnedObject();
            StructImageInfo dstImg = new StructImageInfo
            {
                width = croppedImg.Width,
                height = croppedImg.Height,
                channel = croppedImg.BytesPerPixel,
                pData = dstDataPtr
            };

            StructRect cpRect = new StructRect
            {
                left = cropRect.Left,
                top = cropRect.Top,
                width = cropRect.Width,
                height = cropRect.Height,
            };
            #endregion

            int nRet = CropRect(ref srcImg, ref cpRect, ref dstImg);
            if (dataSrcPin.IsAllocated)
            {
                dataSrcPin.Free();
            }

            if (dataResizedPin.IsAllocated)
            {
                dataResizedPin.Free();
            }

            if (nRet != 0)
            {
                throw new Exception("Failed at calling cpp func: CropRect.(error code: " + nRet.ToString() + ").");
            }

            return croppedImg;
        }
        /// <summary>
        /// Buffer-reusing crop with the same grow-only rule as the reusing resize; the rectangle
        /// goes to native code as a StructRect of left, top, width and height.
        /// </summary>
        private void CropRectWithCpp(RawImage image, Rect cropRect, ref byte[] dstImgDataBuffer)
        {
            int bytesPerPixel = image.BytesPerPixel;
            int dstWidth = cropRect.Width;
            int dstHeight = cropRect.Height;
            int expSize = dstWidth * dstHeight * bytesPerPixel;
            if (dstImgDataBuffer.Length < expSize)
            {
                Array.Resize(ref dstImgDataBuffer, expSize);
            }

            #region pin source and destination
            var dataSrcPin = System.Runtime.InteropServices.GCHandle.Alloc(image.DataBuffer, GCHandleType.Pinned);
            IntPtr srcDataPtr = dataSrcPin.AddrOfPinnedObject();
            StructImageInfo srcImg = new StructImageInfo
            {
                width = image.Width,
                height = image.Height,
                channel = image.BytesPerPixel,
                pData = srcDataPtr
            };

            var dataResizedPin = System.Runtime.InteropServices.GCHandle.Alloc(dstImgDataBuffer, GCHandleType.Pinned);
            IntPtr dstDataPtr = dataResizedPin.AddrOfPinnedObject();
            StructImageInfo dstImg = new StructImageInfo
            {
                width = dstWidth,
                height = dstHeight,
                channel = bytesPerPixel,
                pData = dstDataPtr
            };

            StructRect cpRect = new StructRect
            {
                left = cropRect.Left,
                top = cropRect.Top,
                width = cropRect.Width,
                height = cropRect.Height,
            };
            #endregion

            int nRet = CropRect(ref srcImg, ref cpRect, ref dstImg);
            if (dataSrcPin.IsAllocated)
            {
                dataSrcPin.Free();
            }

            if (dataResizedPin.IsAllocated)
            {
                dataResizedPin.Free();
            }

            if (nRet != 0)
            {
                throw new Exception("Failed at calling cpp func: CropRect.(error code: " + nRet.ToString() + ").");
            }
        }
        /// <summary>
        /// Pins source and destination and has PasteRect place srcImg into dstImg at pasteRect; the
        /// callers pass a rectangle whose size is the mold width and height, matching the source
        /// image.
        /// </summary>
        private void PasteRectWithCpp(RawImage dstImg, RawImage srcImg, Rect pasteRect)
        {
            #region pin source and destination
            var dataSrcPin = System.Runtime.InteropServices.GCHandle.Alloc(srcImg.DataBuffer, GCHandleType.Pinned);
            IntPtr srcDataPtr = dataSrcPin.AddrOfPinnedObject();
            StructImageInfo srcImgInfo = new StructImageInfo
            {
                width = srcImg.Width,
                height = srcImg.Height,
                channel = srcImg.BytesPerPixel,
                pData = srcDataPtr
            };

            var dataDstPin = System.Runtime.InteropServices.GCHandle.Alloc(dstImg.DataBuffer, GCHandleType.Pinned);
            IntPtr dstDataPtr = dataDstPin.AddrOfPinnedObject();
            StructImageInfo dstImgInfo = new StructImageInfo
            {
                width = dstImg.Width,
                height = dstImg.Height,
                channel = dstImg.BytesPerPixel,
                pData = dstDataPtr
            };

            StructRect cpRect = new StructRect
            {
                left = pasteRect.Left,
                top = pasteRect.Top,
                width = pasteRect.Width,
                height = pasteRect.Height,
            };
            #endregion

            int nRet = PasteRect(ref srcImgInfo, ref cpRect, ref dstImgInfo);
            if (dataSrcPin.IsAllocated)
            {
                dataSrcPin.Free();
            }

            if (dataDstPin.IsAllocated)
            {
                dataDstPin.Free();
            }

            if (nRet != 0)
            {
                throw new Exception("Failed at calling cpp func: PasteRect.(error code: " + nRet.ToString() + ").");
            }
        }

        /// <summary>
        /// Moves each side of roi outward by size pixels, or inward when size is negative, then
        /// clamps the edges into 0..imageWidth and 0..imageHeight. Example: left 5 and right 50
        /// with size 10 give -5 and 60, which clamp on a 55-wide image to 0 and 55, width 55.
        /// </summary>
        private Rect ChangeRectSize(Rect roi, int size, int imageWidth, int imageHeight)
        {
            int left = roi.Left - size;
            int right = roi.Right + size;
            int top = roi.Top - size;
            int bottom = roi.Bottom + size;
            // A shrink larger than half the rectangle would make the edges cross, so they collapse
            // to their midpoint instead; left 10 and right 50 with size -30 give 40 and 20, and
            // both are set to 30, width 0.
            if (right < left)
            {
                right = left = (right + left) / 2;
            }
            if (bottom < top)
            {
                bottom = top = (bottom + top) / 2;
            }
            // Clamping comes after the collapse and never reorders the edges, so the width and
            // height returned are never negative.
            left = Math.Min(Math.Max(left, 0), imageWidth);
            right = Math.Min(Math.Max(right, 0), imageWidth);

            top = Math.Min(Math.Max(top, 0), imageHeight);
            bottom = Math.Min(Math.Max(bottom, 0), imageHeight);
            int width = right - left;
            int height = bottom - top;
            return new Rect(left, top, width, height);
        }

        /// <summary>
        /// Net input size; together with _netImgC it fixes the length of each image's output slot.
        /// </summary>
        private readonly int _netImgH;
        private readonly int _netImgW;
        private readonly int _netImgC;
        private readonly EnumResizeMode _resizeMode = EnumResizeMode.Warp;
        private readonly EnumMeanValueType _meanValueType;
        private readonly float _meanR;
        private readonly float _meanG;
        private readonly float _meanB;
        private readonly EnumScaleValueType _scaleValueType;
        private readonly float _scaleR = 1.0f;
        private readonly float _scaleG = 1.0f;
        private readonly float _scaleB = 1.0f;
        private readonly EnumNormalizationType _normalizationType;
        private readonly bool _reverseInputChannels;
        private readonly EnumAxisOrder _axisOrder;
        private readonly bool _useExtraBoundBoxAsRoi;
        private readonly int _roiExpandSize;
        private readonly bool _useContoursAsMask;
        private readonly int _contourMaskKernelSize;
        /// <summary>
        /// The net-size three-byte BGR canvas that every image is resized onto and extracted from,
        /// shared by all images of a call.
        /// </summary>
        private RawImage _resizedImage;
        /// <summary>
        /// Scratch images reused by DoResizeFix and DoResizeCppFix for the crop and for the resized
        /// crop.
        /// </summary>
        private RawImage _croppedROIImage;
        private RawImage _moldedImage;

        /// <summary>
        /// One pad byte per canvas channel, B, G, R, taken from the mean constants.
        /// </summary>
        private byte[] _padValue;
        /// <summary>
        /// Output floats, one tensor per processed image, laid out back to back.
        /// </summary>
        private float[] _dataBuffer;

        #region extern dlls
        /// <summary>
        /// Native routines in ImageProcessUtilsLib, called with the cdecl convention; the wrappers
        /// above treat a return of 0 as success and throw on any other value.
        /// </summary>
        [DllImport("ImageProcessUtilsLib", EntryPoint = "ResizeBilinear", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ResizeBilinear(ref StructImageInfo origImg, ref StructImageInfo dstImg);

        [DllImport("ImageProcessUtilsLib", EntryPoint = "FillWithPadValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern int FillWithPadValue(ref StructImageInfo origImg, IntPtr padValue);

        [DllImport("ImageProcessUtilsLib", EntryPoint = "CropRect", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CropRect(ref StructImageInfo origImg, ref StructRect cropRect, ref StructImageInfo dstImg);

        [DllImport("ImageProcessUtilsLib", EntryPoint = "PasteRect", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PasteRect(ref StructImageInfo srcImg, ref StructRect pasteRect, ref StructImageInfo dstImg);

        /// <summary>
        /// The extraction entry points take the output as a raw float pointer already offset to the
        /// image's slot, so they write into _dataBuffer in place.
        /// </summary>
        [DllImport("ImageProcessUtilsLib", EntryPoint = "ExtractRGB24AsGray", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ExtractRGB24AsGray(ref StructImageInfo srcImg, IntPtr dstDataPtr, ref StructExtractInfo extractInfo);

        [DllImport("ImageProcessUtilsLib", EntryPoint = "ExtractRGB24AsColor", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ExtractRGB24AsColor(ref StructImageInfo srcImg, IntPtr dstDataPtr, ref StructExtractInfo extractInfo);
        #endregion
    }
}
