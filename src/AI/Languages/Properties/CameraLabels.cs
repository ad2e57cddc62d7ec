/*
 * Static camera-setting labels whose getters each return a string literal equal to the property's
 * own name, so code refers to a label by identifier and the text shown is that same identifier.
 * Nothing is looked up by culture; changing the displayed text means changing the literal.
 */
namespace AI.Languages.Properties
{
    /// <summary>
    /// Labels of the camera settings (Chinese text, the same as each label's name).
    /// </summary>
    public static class CameraLabels
    {
        /// <summary>
        /// Every get yields the same interned literal; there is no backing field or state.
        /// </summary>
        public static string 相机名称 => "相机名称";
        public static string 相机 => "相机";
        public static string 相机序号 => "相机序号";
        public static string 拍照超时 => "拍照超时";
        public static string 采集 => "采集";
        public static string 伽马 => "伽马";
        public static string 通用参数 => "通用参数";
        public static string 暗场 => "暗场";
        public static string 触发源 => "触发源";
        public static string 触发模式 => "触发模式";
        public static string 识别号 => "识别号";
        public static string 白平衡 => "白平衡";
        public static string 像素尺寸 => "像素尺寸";
        public static string 图像参数 => "图像参数";
        public static string 图片高 => "图片高";
        public static string 图片宽 => "图片宽";
        public static string 曝光时间 => "曝光时间";
        public static string 重连次数 => "重连次数";
        public static string 重连间隔时间 => "重连间隔时间";
        public static string 帧率 => "帧率";
        public static string 是 => "是";
        public static string 否 => "否";
        public static string 海康相机 => "海康相机";
        public static string 是否连续运行 => "是否连续运行";
        public static string 相机插值最优 => "相机插值最优";
        public static string H增益 => "H增益";
        public static string S增益 => "S增益";
        public static string V增益 => "V增益";
    }
}
