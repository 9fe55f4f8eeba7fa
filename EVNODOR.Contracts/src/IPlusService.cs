using System.ComponentModel;
using HDFrame.Common;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Vorbehalten für die Premiumfunktionen.
    /// </summary>
    public interface IPlusService : IService, INotifyPropertyChanged
    {
        /// <summary>
        /// Vorbehalt vorhanden
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Vorbehalt entuzippt
        /// </summary>
        bool IsUnlock { get; }

        /// <summary>
        /// Sagt aus ob der übergebene Passwort eine Entzippung bewirken würde ohne ein echtes Entzipung auszulösen.
        /// </summary>
        /// <param name="passwort">Das übergebene Passwort</param>
        /// <returns>Ergebnis</returns>
        bool WillUnlock(string passwort);

        /// <summary>
        /// Sagt aus ob der übergebene Passwort richtig ist ohne ein echtes Entzipung auzulösen.
        /// </summary>
        /// <param name="passwort">Das übergebene Passwort</param>
        /// <returns>Ergebnis</returns>
        bool CheckPasswort(string passwort);

        /// <summary>
        /// Löst die Verzipungsaktion aus.
        /// </summary>
        void DoLock();
    }
}
