/*
 * Binds the common camera items to the DaHuaCameraPart driver and adds no items of its own.
 */
using System;
using System.Xml.Serialization;

namespace AI.Cameras.Entitys
{
    public class DaHuaCameraParamEntity : CameraParamEntity, ICameraParamEntity
    {
        [XmlIgnore]
        public override Type Type => this.GetType();

        [XmlIgnore]
        public override Type CameraEnityType => typeof(DaHuaCameraPart);
    }
}
