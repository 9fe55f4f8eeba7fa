using System.ComponentModel;
using HDFrame.Data;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface für die Stempelung,
    /// dient zur Kennzeichnung,
    /// an welchem System und mit welcher Version das Projekte gerechnet wurde.
    /// </summary>
    public interface IStamp : INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// Versionsnummer (nicht nur von Pfetten&gt;HD)
        /// </summary>
        string VersionNo { get; set; }

        /// <summary>
        /// Zeitsignatur
        /// </summary>
        string TS { get; set; }

        /// <summary>
        /// Nutzeridentifikation
        /// </summary>
        string UID { get; set; }

        /// <summary>
        /// Betriebssystem
        /// </summary>
        string OS { get; set; }

        /// <summary>
        /// Objektgleichheit
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool Equals(IStamp obj);
    }
}
