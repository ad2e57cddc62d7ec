/*
 * Stores a measured number together with its unit and rescales it when the unit changes. Each
 * concrete class fills its own per-instance table of accepted units, each with a factor relative
 * to a base unit of factor 1.0. The constructor rejects any unit outside that table. Setting Unit
 * routes through ConvertUnit, which multiplies by the ratio of the two factors, while setting
 * Value stores the number as-is in the current unit. Because each table holds only one family of
 * units, switching a value to a unit of another family throws.
 */
using System;
using System.Collections.Generic;

namespace AI.Common
{
    /// <summary>
    /// 测量数据基类
    /// </summary>
    public abstract class MeasureValueBase : IMeasureValues
    {
        /// <summary>
        /// 合法转单位换算比率
        /// </summary>
        protected Dictionary<EnumMeasureUnitNames, double> _validUnitConvertRatios = new Dictionary<EnumMeasureUnitNames, double>();
        /// <summary>
        /// 测量值
        /// </summary>
        protected double _value;
        /// <summary>
        /// 测量单位
        /// </summary>
        protected EnumMeasureUnitNames _unit;
        /// <summary>
        /// 测量值
        /// </summary>
        public double Value
        {
            get { return _value; }
            // Stores the number as given, interpreted in the current Unit; no conversion happens
            // here.
            set { _value = value; }
        }
        /// <summary>
        /// 测量单位
        /// </summary>
        public EnumMeasureUnitNames Unit
        {
            get { return _unit; }
            set
            {
                var tColUnitAft = value;
                // Conversion runs before the new unit is stored, so if ConvertUnit throws, both
                // value and unit stay unchanged.
                _value = ConvertUnit(_value, _unit, tColUnitAft);
                _unit = tColUnitAft;
            }
        }
        /// <summary>
        /// 单位转换
        /// </summary>
        /// <param name="value">原始值</param>
        /// <param name="unitBef">转换前单位</param>
        /// <param name="unitAft">转换后单位</param>
        /// <returns>转换后值</returns>
        protected virtual double ConvertUnit(double value,EnumMeasureUnitNames unitBef,EnumMeasureUnitNames unitAft)
        {
            // Each subclass registers only its own family of units, so asking a length value for
            // cm2 fails here.
            if(!_validUnitConvertRatios.ContainsKey(unitBef))
            {
                // Throws instead of returning the value unconverted.
                throw new ArgumentException("unexpected unit name : " + unitBef.ToString());
            }
            if(!_validUnitConvertRatios.ContainsKey(unitAft))
            {
                throw new ArgumentException("unexpected unit name : " + unitAft.ToString());
            }
            // Factors are relative to the base unit, so target divided by source converts
            // directly. For example, 2.5 cm to mm uses 10.0 / 1.0 = 10 and returns 25.
            var tRatio = _validUnitConvertRatios[unitAft] / _validUnitConvertRatios[unitBef];
            return (value * tRatio);
        }
    }

    /// <summary>
    /// 长度
    /// </summary>
    public class LengthMeasureValue : MeasureValueBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="length">长度</param>
        /// <param name="unit">长度单位</param>
        public LengthMeasureValue(double length, EnumMeasureUnitNames unit = EnumMeasureUnitNames.cm)
        {
            // The table is filled before the unit check below, which validates against it. cm is
            // the base unit and mm holds 10 per cm.
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.cm, 1.0);
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.mm, 10.0);

            if (!_validUnitConvertRatios.ContainsKey(unit))
            {
                throw new ArgumentException("unexpected unit name :" + unit.ToString() + "for a length measure value.");
            }

            _value = length;
            _unit = unit;
        }

    }

    /// <summary>
    /// 面积
    /// </summary>
    public class AreaMeasureValue : MeasureValueBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="area">面积</param>
        /// <param name="unit">面积单位</param>
        public AreaMeasureValue(double area, EnumMeasureUnitNames unit = EnumMeasureUnitNames.cm2)
        {
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.cm2, 1.0);
            // 100 mm2 per cm2, so 3 cm2 switched to mm2 becomes 300.
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.mm2, 100.0);

            if (!_validUnitConvertRatios.ContainsKey(unit))
            {
                throw new ArgumentException("unexpected unit name :" + unit.ToString() + "for an area measure value.");
            }

            _value = area;
            _unit = unit;
        }

    }

    /// <summary>
    /// 体积
    /// </summary>
    public class VolumeMeasureValue : MeasureValueBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="volume">体积</param>
        /// <param name="unit">体积单位</param>
        public VolumeMeasureValue(double volume, EnumMeasureUnitNames unit = EnumMeasureUnitNames.cm3)
        {
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.cm3, 1.0);
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.mm3, 1000.0);
            // mL shares factor 1.0 with cm3, so switching between them leaves the number
            // unchanged. 500 mL to L gives 500 × 0.001 / 1.0 = 0.5.
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.mL, 1.0);
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.L, 0.001);

            if (!_validUnitConvertRatios.ContainsKey(unit))
            {
                throw new ArgumentException("unexpected unit name :" + unit.ToString() + "for a volume measure value.");
            }

            _value = volume;
            _unit = unit;
        }

    }

    /// <summary>
    /// 角度
    /// </summary>
    public class AngleMeasureValue : MeasureValueBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="angle">角度</param>
        /// <param name="unit">角度单位</param>
        public AngleMeasureValue(double angle, EnumMeasureUnitNames unit = EnumMeasureUnitNames.degree)
        {
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.degree, 1.0);
            // Radians per degree, so 180 degrees converted to radian yields Math.PI.
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.radian, Math.PI/180);

            if (!_validUnitConvertRatios.ContainsKey(unit))
            {
                throw new ArgumentException("unexpected unit name :" + unit.ToString() + "for an angle measure value.");
            }

            _value = angle;
            _unit = unit;
        }

    }

    /// <summary>
    /// 比率
    /// </summary>
    public class RatioMeasureValue : MeasureValueBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ratio">比率</param>
        /// <param name="unit">比率单位</param>
        public RatioMeasureValue(double ratio, EnumMeasureUnitNames unit = EnumMeasureUnitNames.None)
        {
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.None, 1.0);
            // None is the plain fraction and percent scales it by 100, so 0.25 becomes 25.
            _validUnitConvertRatios.Add(EnumMeasureUnitNames.percent, 100);

            // Units that are valid for other measure types, such as cm, still throw here.
            if (!_validUnitConvertRatios.ContainsKey(unit))
            {
                throw new ArgumentException("unexpected unit name :" + unit.ToString() + "for an ratio measure value.");
            }

            _value = ratio;
            _unit = unit;
        }
    }
}
