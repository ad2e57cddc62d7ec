using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "LiverBoundary".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionLiverBoundary))]
    public class DescriptionLiverBoundary : IDescription<EnumDesLiverBoundaryValue>
    {
        #region Data members
        private EnumDesLiverBoundaryValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.LiverBoundary; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "LiverBoundary")]
        public EnumDesLiverBoundaryValue Value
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
        public DescriptionLiverBoundary(EnumDesLiverBoundaryValue value)
        {
            _value = value;
        }
        #endregion
    }
}
