using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "Calcifications".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionCalcifications))]
    public class DescriptionCalcifications : IDescription<EnumCalcificationsValue>
    {
        #region Data members
        private EnumCalcificationsValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.Calcifications; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "Calcifications")]
        public EnumCalcificationsValue Value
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
        public DescriptionCalcifications(EnumCalcificationsValue value)
        {
            _value = value;
        }
        #endregion
    }
}
