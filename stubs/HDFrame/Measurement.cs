// Stand-in for the vendor's HDFrame framework (measurement units), written from its callers.
// Each measurement keeps its value in a base unit and converts on every read and write.
using System;
using System.Globalization;

namespace HDFrame.Measurement
{
    /// <summary>Base of every measurement type.</summary>
    [Serializable]
    public abstract class MeasurementBase
    {
        /// <summary>The value in the base unit of the measurement.</summary>
        protected double BaseValue;
    }

    /// <summary>A unit of the measurement T: its symbol and its factor to the base unit.</summary>
    [Serializable]
    public class MeasurementUnit<T> where T : MeasurementBase
    {
        public MeasurementUnit(string symbol, double factor)
        {
            Symbol = symbol;
            Factor = factor;
        }

        public string Symbol { get; }

        /// <summary>How many base units one of this unit is.</summary>
        public double Factor { get; }

        public override string ToString() => Symbol;
    }

    /// <summary>A measurement whose value is read and written in any of its units.</summary>
    [Serializable]
    public abstract class MeasurementBase<T, U> : MeasurementBase where T : MeasurementBase where U : MeasurementUnit<T>
    {
        public double this[MeasurementUnit<T> unit]
        {
            get { return BaseValue / unit.Factor; }
            set { BaseValue = value * unit.Factor; }
        }

        public string ToString(MeasurementUnit<T> unit)
        {
            return this[unit].ToString(CultureInfo.CurrentCulture) + " " + unit.Symbol;
        }
    }

    /// <summary>Length; base unit mm.</summary>
    [Serializable]
    public class Linear : MeasurementBase<Linear, MeasurementUnit<Linear>>
    {
        public static readonly MeasurementUnit<Linear> mm = new MeasurementUnit<Linear>("mm", 1);
        public static readonly MeasurementUnit<Linear> cm = new MeasurementUnit<Linear>("cm", 10);
        public static readonly MeasurementUnit<Linear> m = new MeasurementUnit<Linear>("m", 1000);
    }

    /// <summary>Point load; base unit N.</summary>
    [Serializable]
    public class Pointload : MeasurementBase<Pointload, MeasurementUnit<Pointload>>
    {
        public static readonly MeasurementUnit<Pointload> N = new MeasurementUnit<Pointload>("N", 1);
        public static readonly MeasurementUnit<Pointload> kN = new MeasurementUnit<Pointload>("kN", 1000);
    }

    /// <summary>Moment; base unit Nmm.</summary>
    [Serializable]
    public class PointMoment : MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>
    {
        public static readonly MeasurementUnit<PointMoment> kNm = new MeasurementUnit<PointMoment>("kNm", 1000000);
        public static readonly MeasurementUnit<PointMoment> kNmm = new MeasurementUnit<PointMoment>("kNmm", 1000);
    }

    /// <summary>Line load; base unit N/mm.</summary>
    [Serializable]
    public class Lineload : MeasurementBase<Lineload, MeasurementUnit<Lineload>>
    {
        public static readonly MeasurementUnit<Lineload> N_mm = new MeasurementUnit<Lineload>("N/mm", 1);
        public static readonly MeasurementUnit<Lineload> kN_m = new MeasurementUnit<Lineload>("kN/m", 1);
    }

    /// <summary>Distributed load (stress); base unit N/mm².</summary>
    [Serializable]
    public class Distributedload : MeasurementBase<Distributedload, MeasurementUnit<Distributedload>>
    {
        public static readonly MeasurementUnit<Distributedload> N_mm2 = new MeasurementUnit<Distributedload>("N/mm²", 1);
    }
}
