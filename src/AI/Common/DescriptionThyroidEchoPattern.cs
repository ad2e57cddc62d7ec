using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "Thyroid echo pattern".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionThyroidEchoPattern))]
    public class DescriptionThyroidEchoPattern : IDescription<EnumDesThyroidEchoPatternValue>
    {
        #region Data members
        private EnumDesThyroidEchoPatternValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.ThyroidEchoPattern; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "ThyroidEchoPattern")]
        public EnumDesThyroidEchoPatternValue Value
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
        public DescriptionThyroidEchoPattern(EnumDesThyroidEchoPatternValue value)
        {
            _value = value;
        }
        #endregion
    }
}
