using HDFrame.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Basisklasse für <see cref="IResults"/>
    /// </summary>
    public interface IResultsBase : INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// Liste, welche Fehlermeldungen bzw. Meldungen es gibt.
        /// </summary>
        IList<IValidationMessage> MessageList {get;set;}

        /// <summary>
        /// Ergebnisse löschen
        /// </summary>
        void Clear();

        /// <summary>
        /// Zufügen einer Meldung.
        /// </summary>
        /// <param name="type">Art <see cref="EValidationMessageType"/></param>
        /// <param name="id">Validierungs-ID <see cref="EValidationMessageID" /></param>
        /// <param name="messageString">Anzuseigender Meldungstext, Kann gelokalisiert zur Anzeige kommen</param>
        void AddMsg(EValidationMessageType type, EValidationMessageID id, string messageString);

        /// <summary>
        /// Entfernen einer Meldung
        /// </summary>
        /// <param name="type">Art <see cref="EValidationMessageType"/></param>
        /// <param name="id">Meldungs-ID, Achtung!! Zur Verbesserung schnelleren Erkennung der Meldung <see cref="EValidationMessageID" />!!</param>
        /// <param name="messageString">Zu entfernende Meldung in Textform</param>
        void RemoveMsg(EValidationMessageType type, EValidationMessageID id, string messageString);

        /// <summary>
        /// Gibt zurück ob ein Nachweis fehlgeschlagen ist.
        /// </summary>
        bool IsFailed { get; }

        /// <summary>
        /// Inputready.
        /// </summary>
        bool IsInputValid { get; }

        /// <summary>
        /// Lösungname
        /// </summary>
        string SolutionName { get; }
    }
}
