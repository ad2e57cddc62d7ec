/*
 * Holds two measured diameters of a lesion as endpoint pairs with integer pixel lengths, and wraps
 * them as a description value. LesionSize takes the horizontal and vertical endpoints in its
 * constructor and computes both lengths there. DescriptionLesionSize holds one LesionSize, reports
 * the LesionSize type and is serialized under the member name LesionSize.
 */
using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// Holds two measuring lines, each given by two endpoints, plus their pixel lengths. The
    /// lengths are data members too, because deserialization runs no constructor.
    /// </summary>
    [DataContract]
    public class LesionSize
    {
        private Point2D _hPoint1;
        private Point2D _hPoint2;
        private Point2D _vPoint1;
        private Point2D _vPoint2;
        [DataMember]
        private int _hLen;
        [DataMember]
        private int _vLen;

        /// <summary>
        /// 横向最大径线端点一
        /// </summary>
        [DataMember]
        public Point2D HorizontalPoint1
        {
            get
            {
                return _hPoint1;
            }
            set
            {
                _hPoint1 = value;
            }
        }

        /// <summary>
        /// 横向最大径线端点二
        /// </summary>
        [DataMember]
        public Point2D HorizontalPoint2
        {
            get
            {
                return _hPoint2;
            }
            set
            {
                _hPoint2 = value;
            }
        }

        /// <summary>
        /// Returns the length fixed at construction or restored on deserialization; replacing
        /// HorizontalPoint1 or HorizontalPoint2 later leaves it unchanged.
        /// </summary>
        public int HorizontalLengthInPixel
        {
            get
            {
                return _hLen;
            }
        }

        /// <summary>
        /// 纵向最大径线端点一
        /// </summary>
        [DataMember]
        public Point2D VerticalPoint1
        {
            get
            {
                return _vPoint1;
            }
            set
            {
                _vPoint1 = value;
            }
        }

        /// <summary>
        /// 纵向最大径线端点二
        /// </summary>
        [DataMember]
        public Point2D VerticalPoint2
        {
            get
            {
                return _vPoint2;
            }
            set
            {
                _vPoint2 = value;
            }
        }

        /// <summary>
        /// Likewise fixed at construction; the vertical point setters don't update it.
        /// </summary>
        public int VerticalLengthInPixel
        {
            get
            {
                return _vLen;
            }
        }

        public LesionSize(Point2D horizontalP1, Point2D horizontalP2, Point2D verticalP1, Point2D verticalP2)
        {
            _hPoint1 = horizontalP1;
            _hPoint2 = horizontalP2;
            // Euclidean distance between the endpoints, truncated to int: (10,20) and (16,28) give
            // sqrt(36 + 64) = 10, and (0,0) and (1,1) give about 1.41, stored as 1.
            _hLen = (int)Math.Sqrt(Math.Pow(_hPoint2.X - _hPoint1.X, 2) + Math.Pow(_hPoint2.Y - _hPoint1.Y, 2));

            _vPoint1 = verticalP1;
            _vPoint2 = verticalP2;
            // Computed the same way from its own pair, independently of the horizontal one;
            // nothing checks that either line is actually horizontal or vertical.
            _vLen = (int)Math.Sqrt(Math.Pow(_vPoint2.X - _vPoint1.X, 2) + Math.Pow(_vPoint2.Y - _vPoint1.Y, 2));
        }
    }

    /// <summary>
    /// Describes the (Size)的值。
    /// </summary>
    [DataContract]
    [KnownType(typeof(DescriptionLesionSize))]
    public class DescriptionLesionSize : IDescription<LesionSize>
    {
        #region private data members
        private LesionSize _value;
        #endregion

        #region Public properties

        /// <summary>
        /// 征象性质类型。
        /// </summary>
        public EnumDescriptionType Type
        {
            // Fixed by the class and without a data member, so only Value is written out.
            get { return EnumDescriptionType.LesionSize; }
        }

        /// <summary>
        /// Gets or sets 征象值
        /// </summary>
        [DataMember(Name = "LesionSize")]
        public LesionSize Value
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

        public DescriptionLesionSize(LesionSize size)
        {
            _value = size;
        }

        #endregion
    }
}
