/*
 * Wraps one MeasuringLine as a description whose Type is always CarotidIntimaMediaThickness. Only
 * Value is serialized, under the member name CarotidIntimaMediaThickness, while Type comes from
 * the class itself.
 */
using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Carotid内中膜厚度的值。
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionCarotidIntimaMediaThickness))]
    public class DescriptionCarotidIntimaMediaThickness : IDescription<MeasuringLine>
    {
        #region private data members
        private MeasuringLine _value;
        #endregion

        #region Public properties

        /// <summary>
        /// 征象性质类型。
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.CarotidIntimaMediaThickness; }
        }

        /// <summary>
        /// Gets or sets 征象值
        /// </summary>
        [DataMember(Name = "CarotidIntimaMediaThickness")]
        public MeasuringLine Value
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

        public DescriptionCarotidIntimaMediaThickness(MeasuringLine measuringLine)
        {
            // The line is stored as given, so its pixel length is whatever MeasuringLine computed
            // or restored.
            _value = measuringLine;
        }

        #endregion
    }
}
