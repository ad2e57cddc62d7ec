/*
 * Parameter entity for IKapBoardCameraPart, holding three exposure times and a trigger count as
 * XML elements. Each item is created with a preset group, label and unit, and with IsNotSave true;
 * IKapBoardCameraPart itself reads TRGMode, CameraName, CameraIndex and SerialNumber from its
 * setting.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AI.Cameras.Entitys
{
    [DisplayName("埃科相机")]
    public class IKapBoardCameraParamEntity : CameraParamEntity, ICameraParamEntity
    {
        public IKapBoardCameraParamEntity()
        {
            RedExposureTime = new ItemEntity() { Label = "红光曝光时间", Group = "埃科相机", Unit = "us", IsNotSave = true };
            GreenExposureTime = new ItemEntity() { Label = "绿光曝光时间", Group = "埃科相机", Unit = "us", IsNotSave = true };
            BlueExposureTime = new ItemEntity() { Label = "蓝光曝光时间", Group = "埃科相机", Unit = "us", IsNotSave = true };
            TriggerCount = new ItemEntity() { Label = "触发次数", Group = "埃科相机", Unit = "us", IsNotSave = true, Tip = "单次拍照返回图片数量" };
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
        public override System.Type Type => this.GetType();

        /// <summary>
        /// IKapBoardCameraPart.SetParam keeps entities of this type and replaces any other non-null
        /// entity with a new default instance.
        /// </summary>
        [XmlIgnore]
        public override Type CameraEnityType => typeof(CamerasPart.IKapBoardCameraPart);
    }
}
