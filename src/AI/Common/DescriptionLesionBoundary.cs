using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the boundary of lesion.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionLesionBoundary))]
    public class DescriptionLesionBoundary : IDescription<EnumDesLesionBoundaryValue>
    {
        #region Data members
        private EnumDesLesionBoundaryValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.LesionBoundary; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "LesionBoundary")]
        public EnumDesLesionBoundaryValue Value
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
        public DescriptionLesionBoundary(EnumDesLesionBoundaryValue value)
        {
            _value = value;
        }
        #endregion
    }
}
