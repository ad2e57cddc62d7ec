/*
 * Groups measurement lines into a geometry array that callers read through Geometries. The
 * abstract base only exposes that array. TransverseLongitudinalDiameter holds two Line fields and
 * copies them into a two-slot array: transverse at index 0, longitudinal at index 1. It refreshes
 * the array in its constructor and whenever either property receives a line that compares unequal.
 */
namespace AI.Common
{
    /// <summary>
    /// 测量项可视标记基类
    /// </summary>
    public abstract class MeasureMarkBase : IMeasureMarks
    {
        /// <summary>
        /// 测量项可视标记组
        /// </summary>
        protected IGeometry[] _geometries;
        /// <summary>
        /// 测量项可视标记组
        /// </summary>
        public IGeometry[] Geometries
        {
            // Returns the array itself, not a copy, so a reference taken earlier sees later slot
            // updates. It stays null until a derived constructor assigns it.
            get { return _geometries; }
        }
    }

    /// <summary>
    /// 横径+纵径测量标记
    /// </summary>
    public class TransverseLongitudinalDiameter : MeasureMarkBase
    {
        /// <summary>
        /// 横径测量项可视标记
        /// </summary>
        private Line _transverseDiameter;
        /// <summary>
        /// 纵径测量项可视标记
        /// </summary>
        private Line _longitudinalDiameter;
        /// <summary>
        /// 横径测量项可视标记
        /// </summary>
        public Line TransverseDiameter
        {
            get { return _transverseDiameter; }
            set
            {
                // Only a value unequal by != triggers a refresh; assigning the same line again
                // leaves the array untouched.
                if (_transverseDiameter != value)
                {
                    _transverseDiameter = value;
                    OnValueChange();
                }
            }
        }
        /// <summary>
        /// 纵径测量项可视标记
        /// </summary>
        public Line LongitudinalDiameter
        {
            get { return _longitudinalDiameter; }
            set
            {
                if (_longitudinalDiameter != value)
                {
                    _longitudinalDiameter = value;
                    OnValueChange();
                }
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="transverseDiameter">横径测量线段</param>
        /// <param name="longitudinalDiameter">纵径测量线段</param>
        public TransverseLongitudinalDiameter(Line transverseDiameter,Line longitudinalDiameter)
        {
            _transverseDiameter = transverseDiameter;
            _longitudinalDiameter = longitudinalDiameter;
            // The array must exist before OnValueChange writes into it, otherwise that call would
            // throw a NullReferenceException.
            _geometries = new IGeometry[2];
            OnValueChange();
        }
        /// <summary>
        /// 值改变
        /// </summary>
        private void OnValueChange()
        {
            _geometries[0] = _transverseDiameter;
            _geometries[1] = _longitudinalDiameter;
        }

    }
}
