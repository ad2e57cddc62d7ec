using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "EchogenicFoci".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionThyroidEchogenicFoci))]
    public class DescriptionThyroidEchogenicFoci : IDescription<EnumDesThyroidEchogenicFociValue>
    {
        #region Data members
        private EnumDesThyroidEchogenicFociValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.ThyroidEchogenicFoci; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "ThyroidEchogenicFoci")]
        public EnumDesThyroidEchogenicFociValue Value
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

        #endregion

        #region Monstruction function
        public DescriptionThyroidEchogenicFoci(EnumDesThyroidEchogenicFociValue value)
        {
            _value = value;
        }
        #endregion
    }
}
