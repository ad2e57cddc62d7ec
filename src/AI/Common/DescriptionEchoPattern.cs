/*
 * Wraps one EnumDesEchoPatternValue as a description of type EchoPattern. The value is serialized
 * under the member name EchoPattern, while Type has no data member and is fixed by the class.
 */
using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Echo pattern description.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionEchoPattern))]
    public class DescriptionEchoPattern : IDescription<EnumDesEchoPatternValue>
    {
        #region Data members
        private EnumDesEchoPatternValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            // A constant, so reassigning Value never changes which kind of description this is.
            get { return EnumDescriptionType.EchoPattern; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "EchoPattern")]
        public EnumDesEchoPatternValue Value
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
        public DescriptionEchoPattern(EnumDesEchoPatternValue value)
        {
            _value = value;
        }
        #endregion
    }
}
