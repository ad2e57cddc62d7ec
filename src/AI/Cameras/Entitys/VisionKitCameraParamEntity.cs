/*
 * Parameter entity for VisionKitCameraPart with no settings of its own, only the two type
 * properties.
 */
using System;
using System.Xml.Serialization;

namespace AI.Cameras.Entitys
{
    public class VisionKitCameraParamEntity : CameraParamEntity, ICameraParamEntity
    {
        [XmlIgnore]
        public override Type Type => this.GetType();

        [XmlIgnore]
        public override Type CameraEnityType => typeof(VisionKitCameraPart);
    }
}
