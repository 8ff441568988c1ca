using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorlatro.DataUnit
{
    /// <summary>
    /// 计量单位 / A unit sign, the quantity it measures, and how it maps onto that quantity's
    /// reference scale: reference = (value + offset) * factor.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// The signs the mud logging settings use, and for each quantity the common oilfield
        /// alternative a site may choose instead.
        /// </summary>
        private static readonly Dictionary<string, Unit> _UNITS = new[]
        {
            new Unit("m", "length", 1m), new Unit("ft", "length", 0.3048m),
            new Unit("min/ft", "time per length", 1m), new Unit("min/m", "time per length", 0.3048m),
            new Unit("r/min", "rotary speed", 1m), new Unit("rpm", "rotary speed", 1m),
            new Unit("spm", "stroke rate", 1m), new Unit("stk/min", "stroke rate", 1m),
            new Unit("kN", "force", 1m), new Unit("kn", "force", 1m), new Unit("klbf", "force", 4.4482216152605m),
            new Unit("kN.m", "torque", 1m), new Unit("ft.lbf", "torque", 0.0013558179483314004m),
            new Unit("MPa", "pressure", 1m), new Unit("psi", "pressure", 0.006894757293168361m),
            new Unit("m^3", "volume", 1m), new Unit("bbl", "volume", 0.158987294928m),
            new Unit("℉", "temperature", 1m, -32m), new Unit("℃", "temperature", 1.8m),
            new Unit("mS/cm", "conductivity", 1m), new Unit("S/m", "conductivity", 10m),
            new Unit("g/cm^3", "density", 1m), new Unit("lb/gal", "density", 0.119826427316897m),
            new Unit("L/s", "flow rate", 1m), new Unit("gal/min", "flow rate", 0.0630901964m),
            new Unit("ppm", "fraction", 1m), new Unit("%", "fraction", 10000m),
        }.ToDictionary(u => u._sign);

        private readonly string _sign;
        private readonly string _quantity;
        private readonly decimal _factor;
        private readonly decimal _offset;

        private Unit(string sign, string quantity, decimal factor, decimal offset = 0m)
        {
            _sign = sign;
            _quantity = quantity;
            _factor = factor;
            _offset = offset;
        }

        /// <summary>
        /// 解析单位符号 / The unit of a sign; an unknown sign is a FormatException.
        /// </summary>
        public static Unit Parse(string sign)
            => sign != null && _UNITS.TryGetValue(sign.Trim(), out var unit) ? unit : throw new FormatException($"未知的单位: {sign}");

        /// <summary>
        /// 单位换算 / Converts value from one unit to another of the same quantity, e.g. 1 S/m = 10 mS/cm.
        /// </summary>
        public static decimal Convert(Unit from, Unit to, decimal value)
        {
            if (from._quantity != to._quantity)
                throw new InvalidOperationException($"无法换算: {from._sign} ({from._quantity}) -> {to._sign} ({to._quantity})");
            return (value + from._offset) * from._factor / to._factor - to._offset;
        }
    }
}
