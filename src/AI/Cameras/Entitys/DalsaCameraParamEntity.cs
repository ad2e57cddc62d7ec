using AI.Cameras;
using System;
using System.Xml.Serialization;

namespace AI.Cameras.Entitys
{
    /// <summary>
    /// Type returns the runtime type. CreateCamera lists serial numbers through DALSA.
    /// </summary>
    public class DalsaCameraParamEntity : CameraParamEntity, ICameraParamEntity
    {
 
        [XmlIgnore]
        public override Type Type => this.GetType();

        [XmlIgnore]
        public override Type CameraEnityType => typeof(DALSA);

    }
}
