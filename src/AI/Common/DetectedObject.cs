using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// A detection result with label, confidence, box, contours and descriptions. Every property is
    /// a data member, so all five are serialized.
    /// </summary>
    [DataContract]
    [KnownType(nameof(GetDescriptionTypes))]
    public class DetectedObject : IDetectedObject
    {
        /// <summary>
        /// Descriptions are held as IDescription, so every description class must be known to
        /// read them back.
        /// </summary>
        private static IEnumerable<Type> GetDescriptionTypes()
        {
            return typeof(IDescription).Assembly.GetTypes()
                .Where(t => typeof(IDescription).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract);
        }

        private int _label;
        private float _confidence;
        /// <summary>
        /// The initializers make the parameterless constructor yield a zero Rect and empty,
        /// non-null arrays. DataContractSerializer does not run initializers, so members missing
        /// from the serialized data stay null or default after deserialization.
        /// </summary>
        private Rect _boundingBox = new Rect(0, 0, 0, 0);
        private Point2D[][] _contours = new Point2D[0][];
        /// <summary>
        /// Each element's concrete type must be resolvable by the serializer. The description
        /// classes declare KnownType for themselves.
        /// </summary>
        private IDescription[] _descriptions = new IDescription[0];

        /// <summary>
        /// Get the label.
        /// </summary>
        [DataMember]
        public int Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }


        /// <summary>
        /// Get the confidence.
        /// </summary>
        [DataMember]
        public float Confidence
        {
            get
            {
                return _confidence;
            }
            set
            {
                _confidence = value;
            }
        }

        /// <summary>
        /// Get the bounding box.
        /// </summary>
        [DataMember]
        public Rect BoundingBox
        {
            get
            {
                return _boundingBox;
            }
            set
            {
                _boundingBox = value;
            }
        }

        /// <summary>
        /// Get the contours.
        /// </summary>
        [DataMember]
        public Point2D[][] Contours
        {
            get
            {
                return _contours;
            }
            // Accepts null as given. Nothing here replaces null with an empty array.
            set
            {
                _contours = value;
            }
        }

        /// <summary>
        /// 获取描述性征象数组。
        /// </summary>
        [DataMember]
        public IDescription[] Descriptions
        {
            get
            {
                return _descriptions;
            }
            set
            {
                _descriptions = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the DetectedObject class.
        /// </summary>
        public DetectedObject()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DetectedObject class without contours and descriptions.
        /// </summary>
        /// <param name="label">The label of the target.</param>
        /// <param name="confidence">The confidence of the target being detected.</param>
        public DetectedObject(int label, float confidence)
        {
            _label = label;
            _confidence = confidence;
            // default(Rect) is the same all-zero rectangle as the field initializer.
            _boundingBox = default(Rect);
            _contours = new Point2D[0][];
            _descriptions = new IDescription[0];
        }

        /// <summary>
        /// Initializes a new instance of the DetectedObject class without contours and descriptions.
        /// </summary>
        /// <param name="label">The label of the target.</param>
        /// <param name="confidence">The confidence of the target being detected.</param>
        /// <param name="boundBox">The bouding box of the target.</param>
        public DetectedObject(int label, float confidence, Rect boundBox)
        {
            _label = label;
            _confidence = confidence;
            _boundingBox = boundBox;
            _contours = new Point2D[0][];
            _descriptions = new IDescription[0];
        }

        /// <summary>
        /// Initializes a new instance of the DetectedObject class without descriptions.
        /// </summary>
        /// <param name="label">The label of the target.</param>
        /// <param name="confidence">The confidence of the target being detected.</param>
        /// <param name="boundBox">The bouding box of the target.</param>
        /// <param name="contours">The contours of the target being detected.</param>
        public DetectedObject(int label, float confidence, Rect boundBox, Point2D[][] contours)
        {
            _label = label;
            _confidence = confidence;
            _boundingBox = boundBox;
            // Stored as passed, so a null argument leaves Contours null, unlike the shorter
            // overloads.
            _contours = contours;
            _descriptions = new IDescription[0];
        }

        /// <summary>
        /// Initializes a new instance of the DetectedObject class.
        /// </summary>
        /// <param name="label">The label of the target.</param>
        /// <param name="confidence">The confidence of the target being detected.</param>
        /// <param name="boundBox">The bouding box of the target.</param>
        /// <param name="contours">The contours of the target being detected.</param>
        /// <param name="descriptions">The descriptions of the target.</param>
        public DetectedObject(int label, float confidence, Rect boundBox, Point2D[][] contours, IDescription[] descriptions)
        {
            _label = label;
            _confidence = confidence;
            _boundingBox = boundBox;
            _contours = contours;
            // Both arrays are stored as passed without copying or null replacement, so the caller
            // and this object share them.
            _descriptions = descriptions;
        }
    }
}
