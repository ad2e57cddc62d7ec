using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "Margin".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionThyroidMargin))]
    public class DescriptionThyroidMargin : IDescription<EnumDesThyroidMarginValue>
    {
        #region Data members
        private EnumDesThyroidMarginValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.ThyroidMargin; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "ThyroidMargin")]
        public EnumDesThyroidMarginValue Value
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
        public DescriptionThyroidMargin(EnumDesThyroidMarginValue value)
        {
            _value = value;
        }
        #endregion
    }
}
