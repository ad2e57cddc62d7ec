/*
 * Carries the settings a YOLO post-processing step receives: box and class counts, input size,
 * batch size, score thresholds, and the switches and thresholds for filtering and merging boxes
 * within and across classes. The single constructor stores each argument in its field without
 * checks. The object is read-only afterward, because every property has only a getter.
 */
using AI.Common.Tools;

namespace AI.Common
{
    /// <summary>
    /// YOLO 后处理, 类型传递过来的一系列参数.
    /// </summary>
    public class YoloMetas
    {
        /// <summary>
        /// Property names differ from the constructor's parameter names: AllBoxesNums comes from
        /// allBoxNum and ClassesNums from classNum.
        /// </summary>
        public int AllBoxesNums { get { return this._allBoxesNums; } }
        public int ClassesNums { get { return this._classesNums; } }
        public int BatchSize { get { return this._batchSize; } }
        public int MaxDet { get { return this._maxDet; } }
        public int ErrorMsgMaxLen { get { return this._errorMsgMaxLen; } }
        public int ModelInputWidth { get { return this._modelInputWidth; } }
        public int ModelInputHeight { get { return this._modelInputHeight; } }
        public float BoxConfThres { get { return this._boxConfThres; } }
        public float ClsConfThres { get { return this._clsConfThres; } }
        public float MinBoxRatio { get { return this._minBoxRatio; } }
        /// <summary>
        /// PostProcessTopk and its field _postProcessTopK differ only in letter case.
        /// </summary>
        public int PostProcessTopk { get { return this._postProcessTopK; } }
        /// <summary>
        /// Same-class filters come in pairs, EnableIouFilt with IouFltth and EnableIosFilt with
        /// IosFltth; each flag and its threshold are set independently, so a threshold is kept even
        /// while its flag is false.
        /// </summary>
        public bool EnableIouFilt { get { return this._enableIouFilt; } }
        public bool EnableIosFilt { get { return this._enableIosFilt; } }
        public float IouFltth { get { return this._iouFltth; } }
        public float IosFltth { get { return this._iosFltth; } }
        /// <summary>
        /// EnableUnion goes with the three union thresholds UnionIouTh, UnionIosTh and UnionUoBth;
        /// UnionIosTh is filled from the constructor argument named unionIosFilt.
        /// </summary>
        public bool EnableUnion { get { return this._enableUnion; } }
        public float UnionIouTh { get { return this._unionIouTh; } }
        public float UnionIosTh { get { return this._unionIosTh; } }
        public float UnionUoBth { get { return this._unionUoBTh; } }
        /// <summary>
        /// The DiffCls members mirror the same-class filter pairs for boxes of different classes
        /// and are set from their own arguments.
        /// </summary>
        public bool EnableIouFiltDiffCls { get { return this._enableIouFiltDiffCls; } }
        public bool EnableIosFiltDiffCls { get { return this._enableIosFiltDiffCls; } }
        public float IouFltthDiffCls { get { return this._iouFltthDiffCls; } }
        public float IosFltthDiffCls { get { return this._iosFltthDiffCls; } }

        // 参数
        private int _allBoxesNums;
        private int _classesNums;
        private int _modelInputWidth;
        private int _modelInputHeight;

        private bool _enableIosFilt;

        private bool _enableUnion;

        private bool _enableIosFiltDiffCls;
        #region default settings
        private int _batchSize = 1;
        private int _maxDet = 5;
        private int _errorMsgMaxLen = 256;
        private float _boxConfThres = 0.6f;
        private float _clsConfThres = 0.3f;
        private float _minBoxRatio = 0.001f;
        #region post processing related
        private int _postProcessTopK = 5;
        private bool _enableIouFilt = true;
        private float _iouFltth = 0.3f;
        private float _iosFltth = 0.3f;
        private float _unionIouTh = 1;
        private float _unionIosTh = 1;
        private float _unionUoBTh = 1;
        private bool _enableIouFiltDiffCls = true;
        private float _iouFltthDiffCls = 0.3f;
        private float _iosFltthDiffCls = 0.3f;
        #endregion post processing related
        #endregion default settings
        /// <summary>
        /// 构造函数，默认提供给外部构建函数需要用到的参数.
        /// </summary>
        /// <param name="allBoxNum">通过模型推理，一共抽取的边框个数.</param>
        /// <param name="classNum">通过模型推理，一共识别出来的类别总数.</param>
        /// <param name="batchSize">batch size</param>
        /// <param name="maxDet">每张图片最多检出多少个框</param>
        /// <param name="errorMsgMaxLen">errorMsg的最大长度</param>
        /// <param name="modelInputWidth">模型输入的宽度</param>
        /// <param name="modelInputHeight">模型输入的高度</param> 
        /// <param name="boxConfThres">所有box分数筛选阈值</param>
        /// <param name="clsConfThres">类别分数筛选阈值</param>
        /// <param name="minBoxRatio">最小边框比例</param> 
        /// <param name="postProcessTopK">后处理保留的检出框的个数</param>
        /// <param name="enableIouFilt">是否打开IOU筛选功能</param>
        /// <param name="enableIosFilt">是否打开IOS筛选功能</param>
        /// <param name="iouFltth">IOU筛选阈值</param>
        /// <param name="iosFltth">IOS筛选阈值</param> 
        /// <param name="enableUnion">是否打开IOU/IOS/UOB合并功能</param>
        /// <param name="unionIouTh">IOU合并阈值</param>
        /// <param name="unionIosFilt">IOS合并阈值</param>
        /// <param name="unionUoBTh">UOB合并阈值</param>
        /// <param name="enableIouFiltDiffCls">是否启用类间IOU筛选</param>
        /// <param name="enableIosFiltDiffCls">是否启用类间IOS筛选</param>
        /// <param name="iouFltthDiffCls">类间IOU筛选阈值</param>
        /// <param name="iosFltthDiffCls">类间IOS筛选阈值</param> 
        public YoloMetas(int allBoxNum, int classNum, int batchSize, int maxDet, int errorMsgMaxLen,
            int modelInputWidth, int modelInputHeight, float boxConfThres, float clsConfThres, float minBoxRatio,
            int postProcessTopK, bool enableIouFilt, bool enableIosFilt, float iouFltth, float iosFltth,
            bool enableUnion, float unionIouTh, float unionIosFilt, float unionUoBTh,
            bool enableIouFiltDiffCls, bool enableIosFiltDiffCls, float iouFltthDiffCls, float iosFltthDiffCls)
        {
            // Values are taken as passed with no range check, so a negative maxDet or a threshold
            // above 1 is stored unchanged.
            this._allBoxesNums = allBoxNum;
            this._classesNums = classNum;
            this._batchSize = batchSize;
            this._maxDet = maxDet;
            this._errorMsgMaxLen = errorMsgMaxLen;
            this._modelInputWidth = modelInputWidth;
            this._modelInputHeight = modelInputHeight;

            this._boxConfThres = boxConfThres;
            this._clsConfThres = clsConfThres;
            this._minBoxRatio = minBoxRatio;

            this._postProcessTopK = postProcessTopK;
            this._enableIouFilt = enableIouFilt;
            this._enableIosFilt = enableIosFilt;
            this._iouFltth = iouFltth;
            this._iosFltth = iosFltth;
            this._enableUnion = enableUnion;
            this._unionIouTh = unionIouTh;
            this._unionIosTh = unionIosFilt;
            this._unionUoBTh = unionUoBTh;
            this._enableIouFiltDiffCls = enableIouFiltDiffCls;
            this._enableIosFiltDiffCls = enableIosFiltDiffCls;
            this._iouFltthDiffCls = iouFltthDiffCls;
            this._iosFltthDiffCls = iosFltthDiffCls;
        }
        
    }
}
