using System.Runtime.InteropServices;

namespace AI.Common
{
    /// <summary>
    /// Pre-processing settings handed to ImageProcessUtilsLib; the type fields hold the values of
    /// EnumMeanValueType, EnumScaleValueType, EnumNormalizationType and EnumAxisOrder.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StructExtractInfo
    {
        public int meanValueType;
        public float meanR;
        public float meanG;
        public float meanB;
        public int scaleValueType;
        public float scaleR;
        public float scaleG;
        public float scaleB;
        public int normalizationType;
        public bool reverseInputChannels;
        public int axisOrder;
    }
}
