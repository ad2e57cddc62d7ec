using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Describes the various value of "EchoTexture".
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionLiverEchoTexture))]
    public class DescriptionLiverEchoTexture : IDescription<EnumDesLiverEchoTextureValue>
    {
        #region Data members
        private EnumDesLiverEchoTextureValue _value;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        public EnumDescriptionType Type
        {
            get { return EnumDescriptionType.LiverEchoTexture; }
        }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        [DataMember(Name = "LiverEchotexture")]
        public EnumDesLiverEchoTextureValue Value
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
        public DescriptionLiverEchoTexture(EnumDesLiverEchoTextureValue value)
        {
            _value = value;
        }
        #endregion
    }
}
