using HDFrame.Data;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Ergebnisklasse für <see cref="UserSelection"/> = HSCB
    /// </summary>
    public interface IResultsHSCB : IResultsBase, INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// Datenklasse für Zugfall, Profile > HD <see cref="EVNODOR_Data"/>
        /// </summary>
        IHSCB_Data HSCB { get; set; }

        /// <summary>
        /// Ergebnisse der Muffenprüfung
        /// </summary>
        IMuffen_Data MuffenData { get; set; }

        /// <summary>
        /// Ergebnisse des Stahldibt-Bolzendibts (Einzelbolzen) <see cref="IBolt_Data"/>
        /// </summary>
        IBolt_Data BoltData { get; set; }

        /// <summary>
        /// <see cref="ICalculatedParameter"/>
        /// </summary>
        ICalculatedParameter VCALPAR { get; set; }

        /// <summary>
        /// HUC-Nachweisdaten <see cref="IProofOfHSCBValues"/>
        /// </summary>
        IProofOfHSCBValues VProofValues { get; set; }

        /// <summary>
        /// Berechnete Dimensionen <see cref="IDSTVDimension"/>
        /// </summary>
        IDSTVDimension DSTV { get; set; }

        /// <summary>
        /// U-Bügeldimensionen <see cref="IUStirrupDimension"/>
        /// </summary>
        IUStirrupDimension VUSD { get; set; }

        /// <summary>
        /// Zuggurtbezeichungen
        /// </summary>
        string Zuggurtbezeichnung { get; }

        /// <summary>
        /// Zuggurtbezeichungen
        /// </summary>
        string Druckgurtbezeichnung { get; }

        /// <summary>
        /// EqualsFunktion
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool Equals(IResultsHSCB obj);
    }
}
