using HDFrame.Measurement;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Verbindende Metriken
    /// </summary>
    /// <typeparam name="MeasurementType"></typeparam>
    public interface IMeasurementProperty<MeasurementType> : INotifyPropertyChanged where MeasurementType : MeasurementBase, new()
    {
        /// <summary>
        /// Option
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        double this[MeasurementUnit<MeasurementType> unit] { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        string ToString(MeasurementUnit<MeasurementType> unit);
    }
}
