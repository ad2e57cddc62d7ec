using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    #region Description class declaration for numeric type, e.g. float/int/double

    /// <summary>
    /// <para>Describes the "Rate of stenosis" of carotid.</para>
    /// <para>Beware! "A type description class" MUST support XML serialization and deserialization, i.e. annotates the targited class with [DataContract]
    /// and its properties with [DataMember].</para>
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionCarotidRateOfStenosis))]
    public class DescriptionCarotidRateOfStenosis : IDescription<float>
    {
        /// <summary>
        /// Stored exactly as passed. The code applies no range check and no unit conversion.
        /// </summary>
        private float _value;

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.CarotidRateOfStenosis; }
        }

        /// <summary>
        /// "CarotidRateOfStenosis" is the serialized name. Changing it breaks compatibility with
        /// stored or exchanged data.
        /// </summary>
        [DataMember(Name = "CarotidRateOfStenosis")]
        public float Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public DescriptionCarotidRateOfStenosis(float value)
        {
            _value = value;
        }
    }
    #endregion
}
