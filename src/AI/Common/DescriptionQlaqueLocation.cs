using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "Location".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionQlaqueLocation))]
    public class DescriptionQlaqueLocation : IDescription<EnumDesQlaqueLocationValue>
    {
        #region Data members
        private EnumDesQlaqueLocationValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.QlaqueLocation; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "QlaqueLocation")]
        public EnumDesQlaqueLocationValue Value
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
        public DescriptionQlaqueLocation(EnumDesQlaqueLocationValue value)
        {
            _value = value;
        }
        #endregion
    }
}
