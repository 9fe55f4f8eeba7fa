/*
 * A design load set with the factors GammaG and GammaQ and get-only measurement properties for the
 * point loads Fed, Hed, Ned and Ved, the line load Pd and the moment Med.
 */
using System.ComponentModel;
using HDFrame.Data;
using HDFrame.Measurement;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface to define the design load parameters
    /// </summary>
    public interface IDesignLoad : INotifyPropertyChanged, IDataXMLValues
    {
        double GammaG { get; set; }
        double GammaQ { get; set; }
        IMeasurementProperty<Pointload> Fed { get; }
        IMeasurementProperty<Pointload> Hed { get; }
        IMeasurementProperty<Pointload> Ned { get; }
        IMeasurementProperty<Pointload> Ved { get; }
        IMeasurementProperty<Lineload> Pd { get; }
        IMeasurementProperty<PointMoment> Med { get; }
        bool Equals(IDesignLoad obj);
    }
}
