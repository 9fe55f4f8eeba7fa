using HDFrame.Data;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Ergebnisklasse für <see cref="UserSelection"/> = HSCC
    /// </summary>
    public interface IResultsHSCC : IResultsBase, INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// Datenklasse für Druckfall, Profile > HD <see cref="IHSCC_Data"/>
        /// </summary>
        IHSCC_Data HSCC { get; set; }

        /// <summary>
        /// Datenklasse für Zugfall, Profile > HD <see cref="IHSCB_Data"/>
        /// </summary>
        IHSCB_Data HSCB { get; set; }

        /// <summary>
        /// Ergebnisse der Muffenprüfung
        /// </summary>
        IMuffen_Data MuffenData { get; set; }

        /// <summary>
        /// <see cref="ICalculatedParameter"/>
        /// </summary>
        ICalculatedParameter VCALPAR { get; set; }

        /// <summary>
        /// Datenklasse für Zugfall, Profile > HD <see cref="IProofOfHSCBValues"/>
        /// </summary>
        IProofOfHSCBValues VHSCBPFVAL { get; set; }

        /// <summary>
        /// Datenklasse für Zugfall, Profile > HD <see cref="IUStirrupDimension"/>
        /// </summary>
        IUStirrupDimension VUSD { get; set; }

        /// <summary>
        /// Bezeichnung für Zuggurt
        /// </summary>
        string Zuggurtbezeichnung { get; }

        /// <summary>
        /// Bezeichung für Druckgurt
        /// </summary>
        string Druckgurtbezeichnung { get; }

        /// <summary>
        /// Querkraft
        /// </summary>
        double VRd { get; set; }

        /// <summary>
        /// Objektgleichheit
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool Equals(IResultsHSCC obj);
    }
}
