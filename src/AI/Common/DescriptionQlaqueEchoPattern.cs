using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "Echo pattern".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionQlaqueEchoPattern))]
    public class DescriptionQlaqueEchoPattern : IDescription<EnumDesQlaqueEchoPatternValue>
    {
        #region Data members
        private EnumDesQlaqueEchoPatternValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.QlaqueEchoPattern; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "QlaqueEchoPattern")]
        public EnumDesQlaqueEchoPatternValue Value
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
        public DescriptionQlaqueEchoPattern(EnumDesQlaqueEchoPatternValue value)
        {
            _value = value;
        }
        #endregion
    }
}
