using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "Shape of Liver".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionLiverShape))]
    public class DescriptionLiverShape : IDescription<EnumDesLiverShapeValue>
    {
        #region Data members
        private EnumDesLiverShapeValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.LiverShape; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "LiverShape")]
        public EnumDesLiverShapeValue Value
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
        public DescriptionLiverShape(EnumDesLiverShapeValue value)
        {
            _value = value;
        }
        #endregion
    }
}
