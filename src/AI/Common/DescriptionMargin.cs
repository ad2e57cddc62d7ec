using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Margin description.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionMargin))]
    public class DescriptionMargin : IDescription<EnumDesMarginValue>
    {
        #region Data members
        private EnumDesMarginValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.Margin; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "Margin")]
        public EnumDesMarginValue Value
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

        #region Constructor

        /// <summary>
        /// Constructor of class DescriptionMargin.
        /// </summary>
        /// <param name="value">The margin value.</param>
        public DescriptionMargin(EnumDesMarginValue value)
        {
            _value = value;
        }

        #endregion
    }
}
