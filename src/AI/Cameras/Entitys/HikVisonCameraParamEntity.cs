/*
 * Parameter entity for HikvisionCameraPart. Its ItemEntity settings carry System.ComponentModel
 * attributes that give a property grid their category, description and display name. The
 * constructor creates the continuous-run and interpolation switches, the HSV gain items and the
 * ROI items, using CameraLabels resources for groups and labels.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using AI.Languages.Properties;


namespace AI.Cameras.Entitys
{
    [DisplayName("海康相机")]
    public class HikVisonCameraParamEntity : CameraParamEntity, ICameraParamEntity
    {
        public HikVisonCameraParamEntity()
        {
            // Each entry has the form "shown name=stored value", and assigning Maps splits the
            // entries into ValueList and a lookup table. For example, a Value of CameraLabels.是
            // maps to "true", so ToBool returns true.
            var maps = new string[] { $"{CameraLabels.是}=true", $"{CameraLabels.否}=flase" };
            IsAutoContinue = new ItemEntity() { Group = CameraLabels.海康相机, Label = CameraLabels.是否连续运行, Value = CameraLabels.否, Maps = maps ,IsNotSave = true};
            IsBestFrame = new ItemEntity() { Group = CameraLabels.海康相机, Label = CameraLabels.相机插值最优, Value = CameraLabels.否, Maps = maps,  IsNotSave = true };
            HValue = new ItemEntity() { Group = CameraLabels.白平衡, Label = CameraLabels.H增益, Value = "1"};
            SValue = new ItemEntity() { Group = CameraLabels.白平衡, Label = CameraLabels.S增益, Value = "1" };
            VValue = new ItemEntity() { Group = CameraLabels.白平衡, Label = CameraLabels.V增益, Value = "1" };
            // The ROI items get only a group and IsNotSave, leaving Label and Value null; a null
            // Value reads as 0 through ToInt, because Convert.ToInt32 turns a null string into 0.
            RoiHeight = new ItemEntity() { Group = CameraLabels.海康相机,  IsNotSave=true};
            RoiOffsetX = new ItemEntity() { Group = CameraLabels.海康相机, IsNotSave=true};
            RoiOffsetY= new ItemEntity() { Group = CameraLabels.海康相机, IsNotSave = true };
            RoiWidth = new ItemEntity() { Group = CameraLabels.海康相机, IsNotSave = true };
        }


        [Category("海康相机专用"), Description("离线独图时下重新点开始是否下一片图连续，否则为重新开始读图"), DisplayName("离线读图是否继续"), Browsable(true)]
        public ItemEntity IsAutoContinue { get; set; }

        [Category("海康相机专用"), Description("相机插值最优，bayer格式下优化插值方式，RGB格式下无效，默认关闭"), DisplayName("相机插值最优"), Browsable(true)]
        public ItemEntity IsBestFrame { get; set; }

        [Category("海康相机专用"), Description("ROI图像宽度，为0则默认相机图像尺寸,只有长与宽均不为0时生效"), DisplayName("ROI图像宽度"), Browsable(true)]
        public ItemEntity RoiWidth { get; set; }
        [Category("海康相机专用"), Description("ROI图像高度，为0则默认相机图像尺寸,只有长与宽均不为0时生效"), DisplayName("ROI图像宽度"), Browsable(true)]
        public ItemEntity RoiHeight { get; set; }
        [Category("海康相机专用"), Description("ROI图像起始X坐标，为0则默认相机起始坐标"), DisplayName("ROI图像起始X坐标"), Browsable(true)]
        public ItemEntity RoiOffsetX { get; set; }
        [Category("海康相机专用"), Description("ROI图像宽度，为0则默认相机起始坐标"), DisplayName("ROI图像起始Y坐标"), Browsable(true)]
        public ItemEntity RoiOffsetY { get; set; }


        //白平衡调整
        [Category("海康相机专用"), Description("相机H值增益"), DisplayName("相机H值增益"), Browsable(true)]
        public ItemEntity HValue { get; set; }

        [Category("海康相机专用"), Description("相机S值增益"), DisplayName("相机S值增益"), Browsable(true)]
        public ItemEntity SValue { get; set; }
        [Category("海康相机专用"), Description("相机V值增益"), DisplayName("相机V值增益"), Browsable(true)]
        public ItemEntity VValue { get; set; }

        /// <summary>
        /// Temperature, HeartBeatTime, ScpacketSize and Scpd are not created in the constructor, so
        /// they stay null unless assigned or deserialized.
        /// </summary>
        [Category("海康相机专用"), Description("相机温度预警,单位为度"), DisplayName("相机温度预警"), Browsable(true)]
        public ItemEntity Temperature { get; set; }

        [Category("海康相机专用"), Description("相机心跳时间（或者相机重连时间）,单位为毫秒"), DisplayName("相机心跳时间"), Browsable(true)]
        public ItemEntity HeartBeatTime { get; set; }

        [Category("海康相机专用"), Description("相机数据包大小"), DisplayName("数据包大小"), Browsable(true)]
        public ItemEntity ScpacketSize { get; set; }

        [Category("海康相机专用"), Description("相机数据包发送延迟"), DisplayName("数据包发送延迟"), Browsable(true)]
        public ItemEntity Scpd { get; set; }

        /// <summary>
        /// Both type properties are computed and marked XmlIgnore, so the serializer skips them.
        /// </summary>
        [XmlIgnore]
        public override System.Type Type => this.GetType();
      
        [XmlIgnore]
        public override Type CameraEnityType => typeof(HikvisionCameraPart);
    }
}
