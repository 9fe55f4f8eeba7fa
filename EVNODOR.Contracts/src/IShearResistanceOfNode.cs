using HDFrame.Data;

namespace EVNODOR.Contracts
{
    ///<summary>
    /// Contract for ShearResistanceOfNode
    /// Nachweis maximale Biegedruckspannung Beton im Knotenbereich
    ///</summary>
    public interface IShearResistanceOfNode
    {
        #region Eingabe

        /// <summary>
        /// Örtliche Normalkraft in der Betonstütze (stat. System)
        /// </summary>
        double Zed { get; set; }

        /// <summary>
        /// Vorhandene Horizontalkraft im Knoten
        /// </summary>
        double Vjh { get; set; }

        #endregion Eingabe

        #region Ausgabe

        /// <summary>
        /// Bemessungswert Tragfähigkeit Knoten
        /// </summary>
        double Vjrd { get; set; }

        /// <summary>
        /// Höchstwert des Widerstands im abgeflachten Druckbereich (Betondruck) bemessungswert
        /// </summary>
        double Vjrdmax { get; set; }

        /// <summary>
        /// BERCON=0.75 * nu * Fcd * Bc u. Hc (Randdruck Beton in Knotenbereich)
        /// Umnutzung HSCC ==Anschluss Betingungen im Knoten
        /// </summary>
        double Vjcd { get; set; }

        /// <summary>
        /// Effektivbewehrung
        /// </summary>
        double Asjeff { get; set; }

        /// <summary>
        /// Abflachen=Abflachen ohne Bewehrung)
        /// </summary>
        double Beff { get; set; }

        /// <summary>
        /// Faktor Knoten allgemein
        /// </summary>
        double Rho { get; set; }

        /// <summary>
        /// Faktorcolumn-beam unrestrained
        /// </summary>
        double GammaN { get; set; }

        /// <summary>
        /// product imaginarily steel plate anchorages central-exc.
        /// </summary>
        double GammaN1 { get; set; }

        /// <summary>
        /// Einarbeitung Bautextilingstudie
        /// </summary>
        double GammaN2 { get; set; }

        /// <summary>
        /// Vorhandene Druckkraft in der Stütze
        /// </summary>
        double Nedcol { get; set; }

        /// <summary>
        /// Bau field
        /// Anzahl der Stahleinbauwinkel in der Stütze
        /// </summary>
        int nSwcolKS { get; set; }

        /// <summary>
        /// Bemessungswert für Beta
        /// </summary>
        double Beta { get; set; }

        /// <summary>
        /// Kommentar
        /// </summary>
        string Comment { get; set; }

        #endregion Ausgabe

        #region Methoden

        /// <summary>
        /// Gibt zurück ob ein Nachweis fehlgeschlagen ist.
        /// </summary>
        bool IsFailed { get; }

        /// <summary>
        /// Komplett leeren
        /// </summary>
        void Clear();

        /// <summary>
        /// Nachweise ausführen
        /// </summary>
        /// <returns></returns>
        bool Verification();
        #endregion Methoden
    }
}
