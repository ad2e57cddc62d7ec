/*
 * Models the region of an ultrasound image that holds scan data, for linear and convex probes, as
 * both scalar scan parameters and a geometry shape kept in sync. Setting a scalar property
 * validates it and, if the value changed, calls OnValueChange. Each subclass overrides
 * OnValueChange to rebuild _geometry from the fields. Setting Geometry goes the other way:
 * OnGeometryChange copies the shape's values back into the fields without firing OnValueChange.
 * GetRegionContour exposes the current shape's contour.
 */
using AI.Common.Tools;
using System;

namespace AI.Common
{
    public abstract class UltrasoundImageRegionBase : IUltrasoundImageRegion
    {
        #region Members
        /// <summary>
        /// Shared by both subclasses. The base class never builds _geometry itself, so it stays
        /// null until a subclass sets it.
        /// </summary>
        protected int _centerDepthInPixel;
        protected int _depthSpanInPixel;
        protected IGeometry _geometry;
        #endregion

        #region Properties
        public int CenterDepthInPixel
        {
            get => _centerDepthInPixel;
            set
            {
                // Zero passes. A negative throws before any state changes, and an unchanged value
                // skips the rebuild.
                if (value < 0)
                {
                    throw new ArgumentException("_centerDepthInPixel", "CenterDepthInPixel should be greater than 0.");
                }
                if (_centerDepthInPixel != value)
                {
                    _centerDepthInPixel = value;
                    OnValueChange();
                }
            }
        }

        public int DepthSpanInPixel
        {
            get => _depthSpanInPixel;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("_depthSpanInPixel", "DepthSpanInPixel should be greater than 0.");
                }
                if (_depthSpanInPixel != value)
                {
                    _depthSpanInPixel = value;
                    OnValueChange();
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hook for rebuilding _geometry after a scalar changes; the base version does nothing.
        /// </summary>
        protected virtual void OnValueChange()
        {
        }

        public virtual ContourPoints GetRegionContour()
        {
            // Returns null when no geometry has been built.
            return _geometry?.Contour;
        }
        #endregion
    }

    public class LinearArrayUltrasoundImageRegion : UltrasoundImageRegionBase
    {
        #region Members
        /// <summary>
        /// A steer near zero, as judged by MathHelper.AlmostEqual, makes the region a Rectangle;
        /// any other value makes a Parallelogram slanted by this value.
        /// </summary>
        private double _steer;

        private int _beamPositionInPixel;
        private int _widthSpanInPixel;
        #endregion

        #region Properties
        public int BeamPositionInPixel
        {
            get => _beamPositionInPixel;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("_beamPositionInPixel", "BeamPositionInPixel should be greater than 0 for a LinearArrayUltrasoundImageRegion.");
                }
                if (_beamPositionInPixel != value)
                {
                    _beamPositionInPixel = value;
                    OnValueChange();
                }
            }
        }

        public int WidthSpanInPixel
        {
            get => _widthSpanInPixel;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("_scanMaxWidthInPixel", "ScanMaxWidthInPixel should be greater than 0 for a LinearArrayUltrasoundImageRegion.");
                }
                if (_widthSpanInPixel != value)
                {
                    _widthSpanInPixel = value;
                    OnValueChange();
                }
            }
        }

        public double Steer
        {
            get => _steer;
            set
            {
                // Compared with AlmostEqual so tiny floating-point differences do not rebuild the
                // geometry.
                if (!MathHelper.AlmostEqual(_steer, value))
                {
                    _steer = value;
                    OnValueChange();
                }
            }
        }

        public IGeometry Geometry
        {
            get => _geometry;
            set
            {
                // The check is on the exact runtime type, so subclasses of Rectangle or
                // Parallelogram are rejected. A null value throws NullReferenceException here.
                var type = value.GetType();
                if (type != typeof(Rectangle) && type != typeof(Parallelogram))
                {
                    throw new ArgumentException("_geometry", "Geometry Type should be Rectangle or Parallelogram.");
                }
                // This is a reference comparison: assigning the same instance does nothing, while
                // an equal but new shape still triggers OnGeometryChange.
                if (_geometry != value)
                {
                    _geometry = value;
                    OnGeometryChange();
                }
            }
        }
        #endregion

        #region Constructors
        public LinearArrayUltrasoundImageRegion(int centerDepthInPixel, int depthSpanInPixel, int widthSpanInPixel, int beamPositionInPixel, double steer = 0d)
        {
            // Fields are set directly rather than through the setters, so the geometry is built
            // once after all are in place instead of once per value.
            _centerDepthInPixel = centerDepthInPixel;
            _depthSpanInPixel = depthSpanInPixel;
            _widthSpanInPixel = widthSpanInPixel;
            _beamPositionInPixel = beamPositionInPixel;
            _steer = steer;

            OnValueChange();
        }
        #endregion

        #region Methods
        protected override void OnValueChange()
        {
            if (MathHelper.AlmostEqual(_steer, 0d))
            {
                // The beam position and center depth form the shape's center point;
                // OnGeometryChange reads them back from Center.
                _geometry = new Rectangle(new Point2D(_beamPositionInPixel, _centerDepthInPixel), _widthSpanInPixel, _depthSpanInPixel);
            }
            else
            {
                // Steer is narrowed to float for the shape.
                _geometry = new Parallelogram(new Point2D(_beamPositionInPixel, _centerDepthInPixel), _widthSpanInPixel, _depthSpanInPixel, (float)_steer);
            }
        }

        protected void OnGeometryChange()
        {
            // Only fields are written here, not properties, so OnValueChange does not run and the
            // assigned shape is kept as it is. Sizes are cast to int, truncating any fraction, so
            // a width of 99.7 becomes 99.
            if (_geometry.GetType() == typeof(Rectangle))
            {
                var rectangle = (Rectangle)_geometry;
                _beamPositionInPixel = rectangle.Center.X;
                _centerDepthInPixel = rectangle.Center.Y;
                _widthSpanInPixel = (int)rectangle.Width;
                _depthSpanInPixel = (int)rectangle.Height;
                _steer = 0;
            }
            if (_geometry.GetType() == typeof(Parallelogram))
            {
                var parallelogram = (Parallelogram)_geometry;
                _beamPositionInPixel = parallelogram.Center.X;
                _centerDepthInPixel = parallelogram.Center.Y;
                _widthSpanInPixel = (int)parallelogram.HorizontalSideLength;
                _depthSpanInPixel = (int)parallelogram.SlantSideLength;
                // Angle becomes the steer. If it is near zero, the next scalar change rebuilds
                // this region as a Rectangle.
                _steer = parallelogram.Angle;
            }
        }
        #endregion
    }

    public class ConvexArrayUltrasoundImageRegion : UltrasoundImageRegionBase
    {
        #region Members
        /// <summary>
        /// Distance in pixels used with ScanMaxWidth to place the fan center; see OnValueChange.
        /// </summary>
        private int _originToProbeSurfaceInPixel;
        private int _imageWidthInPixel;
        /// <summary>
        /// Angles are in degrees, as DegreeToRadian in OnValueChange shows. BeamPosition is an
        /// offset from 270 degrees.
        /// </summary>
        private double _beamPosition;
        private double _scanMaxWidth;
        private double _widthSpan;
        #endregion

        #region Properties
        public double BeamPosition
        {
            get => _beamPosition;
            set
            {
                // Bounds are inclusive: -90 and 90 are accepted.
                if (value < -90 || value > 90)
                {
                    throw new ArgumentException("_beamPosition", "BeamPosition should be greater than -90 and less than 90 for a ConvexArrayUltrasoundImageRegion.");
                }
                if (!MathHelper.AlmostEqual(_beamPosition, value))
                {
                    _beamPosition = value;
                    OnValueChange();
                }
            }
        }

        public double ScanMaxWidth
        {
            get => _scanMaxWidth;
            set
            {
                if (value < 0 || value > 180)
                {
                    throw new ArgumentException("_scanMaxWidth", "ScanMaxWidth should be greater than 0 and less than 180 for a ConvexArrayUltrasoundImageRegion.");
                }
                if (!MathHelper.AlmostEqual(_scanMaxWidth, value))
                {
                    _scanMaxWidth = value;
                    OnValueChange();
                }
            }
        }

        public double WidthSpan
        {
            get => _widthSpan;
            set
            {
                if (value < 0 || value > 180)
                {
                    throw new ArgumentException("_widthSpan", "WidthSpan should be greater than 0 and less than 180 for a ConvexArrayUltrasoundImageRegion.");
                }
                if (!MathHelper.AlmostEqual(_widthSpan, value))
                {
                    _widthSpan = value;
                    OnValueChange();
                }
            }
        }

        public int OriginToProbeSurfaceInPixel
        {
            get => _originToProbeSurfaceInPixel;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("_originToProbeSurfaceInPixel", "OriginToProbeSurfaceInPixel should be greater than 0 for a ConvexArrayUltrasoundImageRegion.");
                }
                if (_originToProbeSurfaceInPixel != value)
                {
                    _originToProbeSurfaceInPixel = value;
                    OnValueChange();
                }
            }
        }

        public int ImageWidthInPixel
        {
            get => _imageWidthInPixel;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("_imageWidthInPixel", "ImageWidthInPixel should be greater than 0 for a ConvexArrayUltrasoundImageRegion.");
                }
                if (_imageWidthInPixel != value)
                {
                    _imageWidthInPixel = value;
                    OnValueChange();
                }
            }
        }

        public IGeometry Geometry
        {
            get => _geometry;
            set
            {
                if (value.GetType() != typeof(Sector))
                {
                    throw new ArgumentException("_geometry", "Geometry Type should be Sector.");
                }
                if (_geometry != value)
                {
                    _geometry = value;
                    OnGeometryChange();
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Uses the same single-rebuild pattern as the linear constructor. beamPosition defaults to
        /// 0, which centers the fan on 270 degrees.
        /// </summary>
        public ConvexArrayUltrasoundImageRegion(int originToProbeSurfaceInPixel, int imageWidthInPixel, int centerDepthInPixel,
                                                int depthSpanInPixel, double scanMaxWidth, double widthSpan, double beamPosition = 0d)
        {
            _originToProbeSurfaceInPixel = originToProbeSurfaceInPixel;
            _imageWidthInPixel = imageWidthInPixel;
            _centerDepthInPixel = centerDepthInPixel;
            _depthSpanInPixel = depthSpanInPixel;
            _scanMaxWidth = scanMaxWidth;
            _widthSpan = widthSpan;
            _beamPosition = beamPosition;

            OnValueChange();
        }
        #endregion

        #region Methods
        protected override void OnValueChange()
        {
            // A beam position of 0 centers the fan on 270 degrees. Example: BeamPosition 0 and
            // ScanMaxWidth 60 give a fan starting at 240 and spanning 60, so it ends at 300.
            var startAngle = _beamPosition + 270;
            var angleSpan = _scanMaxWidth;
            var fanStartAngle = startAngle - angleSpan / 2;
            var fanRadiusSpan = _depthSpanInPixel;
            // Depth runs along the radius, centered on CenterDepthInPixel: center 300 and span 200
            // give radii 200 to 400. An odd span loses half a pixel to integer division.
            var fanStartRadius = _centerDepthInPixel - _depthSpanInPixel / 2;
            var fanCenterX = _imageWidthInPixel / 2;
            // With ScanMaxWidth 60 and OriginToProbeSurfaceInPixel 100, cos 30 degrees gives
            // -86.6, which truncates to -86, so the fan center lies at negative Y.
            var fanCenterY = (int)(-Math.Cos(MathHelper.DegreeToRadian(_scanMaxWidth / 2.0)) * _originToProbeSurfaceInPixel);
            var fanCenter = new Point2D(fanCenterX, fanCenterY);
            _geometry = new Sector(fanCenter, (float)fanStartAngle, (float)angleSpan, fanStartRadius, fanRadiusSpan);
        }

        protected void OnGeometryChange()
        {
            // The cast relies on the setter's Sector check having passed.
            var sector = (Sector)_geometry;
            _scanMaxWidth = sector.AngleSpan;
            var startAngle = sector.StartAngle + _scanMaxWidth / 2;
            // Inverse of OnValueChange: StartAngle 240 with AngleSpan 60 gives 270, so
            // BeamPosition becomes 0.
            _beamPosition = startAngle - 270;
            _depthSpanInPixel = (int)sector.RadiusSpan;
            // Only angles and depths are read back. The sector's center is not, so
            // OriginToProbeSurfaceInPixel and ImageWidthInPixel keep their old values, and
            // WidthSpan is untouched.
            _centerDepthInPixel = (int)sector.StartRadius + _depthSpanInPixel / 2;
        }
        #endregion
    }
}
