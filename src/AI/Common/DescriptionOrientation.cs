using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the orientation of object.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionOrientation))]
    public class DescriptionOrientation : IDescription<EnumDesOrientationValue>
    {
        #region Data members
        private EnumDesOrientationValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.Orientation; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "Orientation")]
        public EnumDesOrientationValue Value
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
        public DescriptionOrientation(EnumDesOrientationValue value)
        {
            _value = value;
        }
        #endregion
    }
}
