using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the shape of object.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionShape))]
    public class DescriptionShape : IDescription<EnumDesShapeValue>
    {
        #region Data members
        private EnumDesShapeValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.Shape; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "Shape")]
        public EnumDesShapeValue Value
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
        public DescriptionShape(EnumDesShapeValue value)
        {
            _value = value;
        }
        #endregion
    }
}
