/*
 * Describes one camera's settings as ItemEntity values, each carrying its own label, group, unit,
 * tip and optional choice list. CameraSetting builds its editor from these by reflection, and
 * XmlSerializer stores them inside CameraConfigEntity. Each driver subclass overrides Type and
 * CameraEnityType and may add ItemEntity properties of its own, which the editor shows unless they
 * are marked IsNotSave. Copy moves all writable properties from another entity by reflection.
 */
using AI.Languages.Properties;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AI.Cameras.Entitys
{
    /// <summary>
    /// Setting creates instances through Activator.CreateInstance, so every subclass needs a public
    /// parameterless constructor.
    /// </summary>
    public class CameraParamEntity
    {
        /// <summary>
        /// Every ItemEntity property is created here. CreateCamera writes CameraName.Value and
        /// CameraIndex.Value right after construction, and CameraSetting skips any property left
        /// null.
        /// </summary>
        public CameraParamEntity()
        {
            // The Group string decides which box an item lands in on the settings page; items with
            // an equal Group share one box.
            CameraName = new ItemEntity() { Label = CameraLabels.相机名称, Group = CameraLabels.相机 };
            CameraIndex = new ItemEntity() { Label = CameraLabels.相机序号, Group = CameraLabels.相机, Tip = "返回图片顺序" };
            TokTime = new ItemEntity() { Label = CameraLabels.拍照超时, Group = CameraLabels.采集, Tip = "从触发拍照到相机返回图片的最大时常" };

            Gamma = new ItemEntity() { Label = CameraLabels.伽马, Group = CameraLabels.通用参数, Tip = "" };
            DarkField = new ItemEntity() { Label = CameraLabels.暗场, Group = CameraLabels.通用参数 };

            TRGSource = new ItemEntity() { Label = CameraLabels.触发源, Group = CameraLabels.采集 };
            // The choices are the CameraTrgMode member names ordered by their numeric values, so
            // adding an enum member extends the list without changing this line.
            TRGMode = new ItemEntity() { Label = CameraLabels.触发模式, Group = CameraLabels.采集, ValueList = System.Enum.GetNames(typeof(CameraTrgMode)) };

            // CreateCamera fills the ValueList when enumeration succeeds, which turns this item
            // into a drop-down.
            SerialNumber = new ItemEntity() { Label = CameraLabels.识别号, Group = CameraLabels.相机, Tip = "相机识别号：序列号，名称，等" };

            // These three share the white-balance group and are told apart only by the literal
            // labels R, G and B.
            WhiteBalanceR = new ItemEntity() { Label = "R", Group = CameraLabels.白平衡 };
            WhiteBalanceG = new ItemEntity() { Label = "G", Group = CameraLabels.白平衡 };
            WhiteBalanceB = new ItemEntity() { Label = "B", Group = CameraLabels.白平衡 };
            // Unit is carried as text beside the value and nothing here converts it: a PixelSize
            // of 0.005 reads as 0.005 mm per pixel, so a 2000-pixel image width spans 10 mm.
            PixelSize = new ItemEntity() { Label = CameraLabels.像素尺寸, Group = CameraLabels.图像参数, Unit = "mm/pixel" };
            ImageHeight = new ItemEntity() { Label = CameraLabels.图片高, Group = CameraLabels.图像参数, Unit = "pixel" };
            ImageWidth = new ItemEntity() { Label = CameraLabels.图片宽, Group = CameraLabels.图像参数, Unit = "pixel" };

            // Microseconds, so a value of 10000 means 10 ms.
            ExposureTime = new ItemEntity() { Label = CameraLabels.曝光时间, Group = CameraLabels.采集, Unit = "us" };

            ReConnectionTimes = new ItemEntity() { Label = CameraLabels.重连次数, Group = CameraLabels.通用参数, Unit = "us" };
            ReconnectionDelay = new ItemEntity() { Label = CameraLabels.重连间隔时间, Group = CameraLabels.通用参数, Unit = "us" };

            Fps = new ItemEntity() { Label = CameraLabels.帧率, Group = CameraLabels.通用参数 };
        }

        /// <summary>
        /// 相机名称
        /// </summary>
        [XmlElement]
        public ItemEntity CameraName { get; set; }

        /// <summary>
        /// 相机序号
        /// </summary>
        [XmlElement]
        public ItemEntity CameraIndex { get; set; }

        #region 相机通用
        /// <summary>
        /// 拍照延时
        /// </summary>
        [Category("相机通用")]
        [Description("拍照延时时间，单位为毫秒，会计入拍照时间，默认为0")]
        [DisplayName("拍照延时")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity TokTime { get; set; }

        /// <summary>
        /// 伽马
        /// </summary>
        [Category("相机通用")]
        [Description("伽马")]
        [DisplayName("伽马")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity Gamma { get; set; }

        /// <summary>
        /// 暗场
        /// </summary>
        [Category("相机通用")]
        [Description("暗场")]
        [DisplayName("暗场")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity DarkField { get; set; }

        /// <summary>
        /// 触发源	
        /// </summary>
        [Category("相机通用")]
        [Description("相机触发源")]
        [DisplayName("相机触发源")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity TRGSource { get; set; }

        /// <summary>
        /// 触发模式
        /// </summary>
        [Category("相机通用")]
        [Description("相机触发模式")]
        [DisplayName("相机触发模式")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity TRGMode { get; set; }

        /// <summary>
        /// 相机识别码
        /// </summary>
        [Category("相机通用")]
        [Description("相机识别码")]
        [DisplayName("相机序列号,ID号,识别码或者名称")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity SerialNumber { get; set; }

        [Category("相机通用")]
        [Description("白平衡R")]
        [DisplayName("白平衡R")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity WhiteBalanceR { get; set; }

        [Category("相机通用")]
        [Description("白平衡G")]
        [DisplayName("白平衡G")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity WhiteBalanceG { get; set; }

        [Category("相机通用")]
        [Description("白平衡B")]
        [DisplayName("白平衡B")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity WhiteBalanceB { get; set; }

        [Category("相机通用")]
        [Description("像素尺寸")]
        [DisplayName("像素尺寸")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity PixelSize { get; set; }

        [Category("相机通用")]
        [Description("图像高")]
        [DisplayName("图像高")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity ImageHeight { get; set; }

        [Category("相机通用")]
        [Description("图像宽")]
        [DisplayName("图像宽")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity ImageWidth { get; set; }

        /// <summary>
        /// 曝光时长
        /// </summary>
        [Category("相机通用")]
        [Description("曝光时长")]
        [DisplayName("曝光时长")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity ExposureTime { get; set; }

        /// <summary>
        /// 帧率
        /// </summary>
        [Category("相机通用")]
        [Description("帧率")]
        [DisplayName("帧率")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity Fps { get; set; }

        /// <summary>
        /// 重连次数
        /// </summary>
        [Category("相机通用")]
        [Description("重连次数")]
        [DisplayName("重连次数")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity ReConnectionTimes { get; set; }


        /// <summary>
        /// 重连间隔时间 (毫秒)
        /// </summary>
        [Category("相机通用")]
        [Description("重连延迟")]
        [DisplayName("重连延迟（毫秒）")]
        [Browsable(true)]
        [XmlElement]
        public ItemEntity ReconnectionDelay { get; set; }
        #endregion

        /// <summary>
        /// Walks the properties of entity's runtime type and gives each settable one the same value
        /// object, so afterwards both entities share their ItemEntity instances and an edit through
        /// either shows in both. Properties declared on entity's subclass are also set on this, so
        /// this must be of that type or derive from it.
        /// </summary>
        public void Copy(CameraParamEntity entity)
        {
            foreach (var prop in entity.GetType().GetProperties())
            {
                // Get-only properties such as Type and CameraEnityType have no setter and are
                // skipped.
                if (!prop.CanWrite) continue;
                prop.SetValue(this, prop.GetValue(entity));
            }
        }

        /// <summary>
        /// Null on the base class because nothing assigns it. AddCamera reads Type.FullName, so any
        /// entity added there must be a subclass that overrides it.
        /// </summary>
        [XmlIgnore]
        public virtual Type Type { get; }

        /// <summary>
        /// The driver class that CreateCamera instantiates to list serial numbers. It must derive
        /// from CameraBase, or the list is not filled.
        /// </summary>
        [XmlIgnore]
        public virtual Type CameraEnityType { get; }
    }

}
