using System;
using HDFrame.Common;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Report service that also follows the service life cycle and must be disposed. Callers pair
    /// ProgressStart with ProgressEnd around Show, and CancelProgress only asks the running thread
    /// to stop, so ProgressEnd still marks the real end.
    /// </summary>
    public interface IMergedReportService : IService, IDisposable
    {
        /// <summary>
        /// Fortschrittsdialog wird gestartet
        /// </summary>
        event EventHandler ProgressStart;

        /// <summary>
        /// Fortschrittsdialog beendet sich selber weil Thread zu ende ist.
        /// </summary>
        event EventHandler ProgressEnd;

        /// <summary>
        /// Programmspezifische Adresse, wird in den Reports angezeigt
        /// </summary>
        string Address { get; set; }

        /// <summary>
        /// Führt das anzeigen der Berichte aus.
        /// </summary>
        /// <param name="withPreview"></param>
        void Show(bool withPreview);

        /// <summary>
        /// Sendet das SIkgnal an die Thread um sich zu beenden.
        /// </summary>
        void CancelProgress();
    }
}
