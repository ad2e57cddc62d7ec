/*
 * Extends the common camera items with red, green and blue exposure times and a trigger count, and
 * binds them to the Do3ThinkCameraPart driver.
 */
using AI.Cameras;
using System;
using System.Xml.Serialization;

namespace AI.Cameras.Entitys
{
    /// <summary>
    /// 度申相机参数列表
    /// </summary>
    public class Do3ThinkCameraParamEntity : CameraParamEntity, ICameraParamEntity
    {
        public Do3ThinkCameraParamEntity()
        {
            // All four set IsNotSave, so CameraSetting skips them and they never appear on the
            // settings page.
            RedExposureTime = new ItemEntity() { Label = "红光曝光时间", Group = "度申相机", Unit = "us", IsNotSave = true };
            GreenExposureTime = new ItemEntity() { Label = "绿光曝光时间", Group = "度申相机", Unit = "us", IsNotSave = true };
            BlueExposureTime = new ItemEntity() { Label = "蓝光曝光时间", Group = "度申相机", Unit = "us", IsNotSave = true };
            // The tip describes this as the number of images returned by a single capture.
            TriggerCount = new ItemEntity() { Label = "触发次数", Group = "度申相机", Unit = "us", IsNotSave = true, Tip = "单次拍照返回图片数量" };
        }

        [XmlElement]
        public ItemEntity RedExposureTime { get; set; }

        [XmlElement]
        public ItemEntity GreenExposureTime { get; set; }

        [XmlElement]
        public ItemEntity BlueExposureTime { get; set; }

        [XmlElement]
        public ItemEntity TriggerCount { get; set; }

        [XmlIgnore]
        public override Type Type => this.GetType();

        [XmlIgnore]
        public override Type CameraEnityType => typeof(Do3ThinkCameraPart);
    }
}
