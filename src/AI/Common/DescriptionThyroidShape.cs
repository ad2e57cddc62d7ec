using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "Shape of ThyroidAndLiver".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionThyroidShape))]
    public class DescriptionThyroidShape : IDescription<EnumDesThyroidShapeValue>
    {
        #region Data members
        private EnumDesThyroidShapeValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.ThyroidShape; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "ThyroidShape")]
        public EnumDesThyroidShapeValue Value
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
        public DescriptionThyroidShape(EnumDesThyroidShapeValue value)
        {
            _value = value;
        }
        #endregion
    }
}
