/*
 * Describes one measured line segment and wraps it as a description value. MeasuringLine stores
 * two endpoints and fixes its pixel length once, in the constructor.
 * DescriptionCarotidInnerDiameter holds one MeasuringLine, reports the CarotidInnerDiameter type,
 * and is serialized under the member name CarotidInnerDiameter.
 */
using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// A single line given by two endpoints. The pixel length is a data member too, because
    /// deserialization runs no constructor.
    /// </summary>
    [DataContract]
    public class MeasuringLine
    {
        private Point2D _startPoint;
        private Point2D _endPoint;
        [DataMember]
        private int _Len;

        /// <summary>
        /// 测量径线起点
        /// </summary>
        [DataMember]
        public Point2D StartPoint
        {
            get
            {
                return _startPoint;
            }
            set
            {
                _startPoint = value;
            }
        }

        /// <summary>
        /// 测量径线终点
        /// </summary>
        [DataMember]
        public Point2D EndPoint
        {
            get
            {
                return _endPoint;
            }
            set
            {
                _endPoint = value;
            }
        }

        /// <summary>
        /// Returns the length computed in the constructor or restored on deserialization; changing
        /// StartPoint or EndPoint later doesn't update it.
        /// </summary>
        public int MeasuringLineLengthInPixel
        {
            get
            {
                return _Len;
            }
        }

        public MeasuringLine(Point2D startP, Point2D endP)
        {
            _startPoint = startP;
            _endPoint = endP;
            // Euclidean distance truncated to int: (0,0) to (3,4) gives 5, and (0,0) to (2,3)
            // gives about 3.61, stored as 3.
            _Len = (int)Math.Sqrt(Math.Pow(_startPoint.X - _endPoint.X, 2) + Math.Pow(_startPoint.Y - _endPoint.Y, 2));
        }



    }

    /// <summary>
    /// Carotid内径的值。
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionCarotidInnerDiameter))]
    public class DescriptionCarotidInnerDiameter : IDescription<MeasuringLine>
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
            // Type has no data member, so it isn't written out; the class alone fixes it.
            get { return EnumDescriptionType.CarotidInnerDiameter; }
        }

        /// <summary>
        /// Gets or sets 征象值
        /// </summary>
        [DataMember(Name = "CarotidInnerDiameter")]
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

        public DescriptionCarotidInnerDiameter(MeasuringLine measuringLine)
        {
            _value = measuringLine;
        }

        #endregion
    }
}
