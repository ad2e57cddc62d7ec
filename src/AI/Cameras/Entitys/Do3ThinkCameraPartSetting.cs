/*
 * Parameter entity for Do3ThinkCameraPart, holding three exposure-time items and a trigger count
 * as XML elements. Each item is created with a preset group, label and unit, and with IsNotSave
 * true, which ItemEntity documents as not to be saved.
 */
using System;
using System.Xml.Serialization;

namespace AI.Cameras.Entitys
{
    public class Do3ThinkCameraPartSetting : CameraParamEntity, ICameraParamEntity
    {
        public Do3ThinkCameraPartSetting()
        {
            RedExposureTime = new ItemEntity() { Label = "红光曝光时间", Group = "度申相机", Unit = "us",IsNotSave = true };
            GreenExposureTime = new ItemEntity() { Label = "绿光曝光时间", Group = "度申相机", Unit = "us",IsNotSave =true };
            BlueExposureTime = new ItemEntity() { Label = "蓝光曝光时间", Group = "度申相机", Unit = "us",IsNotSave=true };
            TriggerCount= new ItemEntity() { Label = "触发次数", Group = "度申相机", Unit = "us",IsNotSave=true,Tip="单次拍照返回图片数量" };
        }

        [XmlElement]
        public ItemEntity RedExposureTime { get; set; }
        [XmlElement]
        public ItemEntity GreenExposureTime { get; set; }
        [XmlElement]
        public ItemEntity BlueExposureTime { get; set; }
        [XmlElement]
        public ItemEntity TriggerCount { get; set; }

        /// <summary>
        /// XmlIgnore keeps this computed runtime type out of the serialized XML.
        /// </summary>
        [XmlIgnore]
        public override System.Type Type => this.GetType();

        public override Type CameraEnityType => typeof(Do3ThinkCameraPart);
    }
}
