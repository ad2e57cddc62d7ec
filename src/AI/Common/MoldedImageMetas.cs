namespace AI.Common
{
    /// <summary>
    /// 网络输入特征图的ROI截取信息和模型外扩后其左上角位置信息
    /// </summary>
    public class MoldedImageMetas
    {
        /// <summary>
        /// Net input size is what the model takes; the original size is the image before cropping.
        /// The ROI fields place the cropped content inside the original image, and the mold fields
        /// place the padded total image, so mapping detections back means undoing the padding and
        /// then the crop.
        /// </summary>
        int _netImgInputHeight;     // 预处理后模型要求输入的贴片图像的高度
        int _netImgInputWidth;      // 预处理后模型要求输入的贴片图像的宽度
        int _netImgInputChannels;   // 预处理后模型要求输入的贴片图像的通道数
        int _origImgHeight;         // 原始图像的高度
        int _origImgWidth;          // 原始图像的宽度
        int _roiRectTop;            // 图像内容ROI截取区域的top位置
        int _roiRectLeft;           // 图像内容ROI截取区域的left位置
        int _roiRectHeight;         // 图像内容ROI截取区域的height大小
        int _roiRectWidth;          // 图像内容ROI截取区域的width大小
        /// <summary>
        /// The mold fields give the position and size of the padded total image; the shorter
        /// constructors leave them at 0.
        /// </summary>
        int _moldTop;               // 外扩后total image区域位置的top位置
        int _moldLeft;              // 外扩后total image区域位置的left位置
        int _moldHeight;            // 外扩后total image的高度
        int _moldWidth;             // 外扩后total image的宽度

        /// <summary>
        /// 预处理后模型要求输入的贴片图像的高度
        /// </summary>
        public int NetImgInputHeight
        {
            get { return _netImgInputHeight; }
            set { _netImgInputHeight = value; }
        }
        /// <summary>
        /// 预处理后模型要求输入的贴片图像的宽度
        /// </summary>
        public int NetImgInputWidth
        {
            get { return _netImgInputWidth; }
            set { _netImgInputWidth = value; }
        }
        /// <summary>
        /// 预处理后模型要求输入的贴片图像的通道数
        /// </summary>
        public int NetImgInputChannels
        {
            get { return _netImgInputChannels; }
            set { _netImgInputChannels = value; }
        }
        /// <summary>
        /// 原始图像的高度
        /// </summary>
        public int OrigImgHeight
        {
            get { return _origImgHeight; }
            set { _origImgHeight = value; }
        }
        /// <summary>
        /// 原始图像的宽度
        /// </summary>
        public int OrigImgWidth
        {
            get { return _origImgWidth; }
            set { _origImgWidth = value; }
        }
        /// <summary>
        /// 图像内容ROI截取区域的top位置
        /// </summary>
        public int ROIRectTop
        {
            get { return _roiRectTop; }
            set { _roiRectTop = value; }
        }
        /// <summary>
        /// 图像内容ROI截取区域的left位置
        /// </summary>
        public int ROIRectLeft
        {
            get { return _roiRectLeft; }
            set { _roiRectLeft = value; }
        }
        /// <summary>
        /// 图像内容ROI截取区域的height大小
        /// </summary>
        public int ROIRectHeight
        {
            get { return _roiRectHeight; }
            set { _roiRectHeight = value; }
        }
        /// <summary>
        /// 图像内容ROI截取区域的width大小
        /// </summary>
        public int ROIRectWidth
        {
            get { return _roiRectWidth; }
            set { _roiRectWidth = value; }
        }
        /// <summary>
        /// 外扩后total image区域位置的top位置
        /// </summary>
        public int MoldTop
        {
            get { return _moldTop; }
            set { _moldTop = value; }
        }
        /// <summary>
        /// 外扩后total image区域位置的left位置
        /// </summary>
        public int MoldLeft
        {
            get { return _moldLeft; }
            set { _moldLeft = value; }
        }
        /// <summary>
        /// 外扩后total image的高度
        /// </summary>
        public int MoldHeight
        {
            get { return _moldHeight; }
            set { _moldHeight = value; }
        }
        /// <summary>
        /// 外扩后total image的宽度
        /// </summary>
        public int MoldWidth
        {
            get { return _moldWidth; }
            set { _moldWidth = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="netImgInputH">预处理后模型要求输入的贴片图像的高度</param>
        /// <param name="netImgInputW">预处理后模型要求输入的贴片图像的宽度</param>
        /// <param name="netImgInputC">预处理后模型要求输入的贴片图像的通道数</param>
        /// <param name="origImgH">原始图像的高度</param>
        /// <param name="origImgW">原始图像的宽度</param>
        /// <param name="roiRectT">图像内容ROI截取区域的top位置</param>
        /// <param name="roiRectL">图像内容ROI截取区域的left位置</param>
        /// <param name="roiRectH">图像内容ROI截取区域的height大小</param>
        /// <param name="roiRectW">图像内容ROI截取区域的width大小</param>
        /// <param name="moldT">外扩后total image区域位置的top位置</param>
        /// <param name="moldL">外扩后total image区域位置的left位置</param>
        /// <param name="moldH">外扩后total image的高度</param>
        /// <param name="moldW">外扩后total image的宽度</param>
        public MoldedImageMetas(int netImgInputH,int netImgInputW, int netImgInputC,
            int origImgH, int origImgW,
            int roiRectT, int roiRectL, int roiRectH,int roiRectW,
            int moldT, int moldL, int moldH, int moldW)
        {
            // All thirteen values are stored as given, with no check that the ROI fits inside the
            // original image or that the mold region covers the ROI.
            _netImgInputHeight = netImgInputH;
            _netImgInputWidth = netImgInputW;
            _netImgInputChannels = netImgInputC;
            _origImgHeight = origImgH; 
            _origImgWidth = origImgW;
            _roiRectTop = roiRectT;
            _roiRectLeft = roiRectL;
            _roiRectHeight = roiRectH;
            _roiRectWidth = roiRectW;
            _moldTop = moldT;
            _moldLeft = moldL;
            _moldHeight = moldH;
            _moldWidth = moldW;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="netImgInputH">预处理后模型要求输入的贴片图像的高度</param>
        /// <param name="netImgInputW">预处理后模型要求输入的贴片图像的宽度</param>
        /// <param name="netImgInputC">预处理后模型要求输入的贴片图像的通道数</param>
        /// <param name="origImgH">原始图像的高度</param>
        /// <param name="origImgW">原始图像的宽度</param>
        /// <param name="roiRectT">图像内容ROI截取区域的top位置</param>
        /// <param name="roiRectL">图像内容ROI截取区域的left位置</param>
        /// <param name="roiRectH">图像内容ROI截取区域的height大小</param>
        /// <param name="roiRectW">图像内容ROI截取区域的width大小</param>
        public MoldedImageMetas(int netImgInputH, int netImgInputW, int netImgInputC,
            int origImgH, int origImgW,
            int roiRectT, int roiRectL, int roiRectH, int roiRectW)
        {
            _netImgInputHeight = netImgInputH;
            _netImgInputWidth = netImgInputW;
            _netImgInputChannels = netImgInputC;
            _origImgHeight = origImgH;
            _origImgWidth = origImgW;
            _roiRectTop = roiRectT;
            _roiRectLeft = roiRectL;
            _roiRectHeight = roiRectH;
            _roiRectWidth = roiRectW;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public MoldedImageMetas()
        {          
        }
    }
}
