namespace EVNODOR.Contracts
{
    /// <summary>
    /// Contract for Reinforcement
    /// </summary>
    public interface IHSCReinforcement
    {
        #region Eingabe

        /// <summary>
        /// Beiwert Eckverankerung
        /// </summary>
        double Fed { get; set; }

        /// <summary>
        /// Höhe der Ersatzkraft H
        /// </summary>
        double Hed { get; set; }

        /// <summary>
        /// Maximale Querkrafttragfähigkeit
        /// </summary>
        double VRdmax { get; set; }

        /// <summary>
        /// Biegmoment im Querschnitt
        /// </summary>
        double Zed { get; set; }

        /// <summary>
        /// Randabstand Stab EVNODOR-Lage 1
        /// </summary>
        double z0 { get; set; }

        /// <summary>
        /// Anzahl der Lagen
        /// </summary>
        int nLayer { get; set; }

        #endregion Eingabe

        #region Ausgabe

        /// <summary>
        /// Erforderliche Bewehrung
        /// </summary>
        double AsHSCerf { get; set; }

        /// <summary>
        /// Statische Höhe
        /// </summary>
        double Zs1 { get; set; }

        /// <summary>
        /// Biegerollendurchmesser nach Zulassung
        /// </summary>
        double Wc { get; set; }

        /// <summary>
        /// Mindestbewehrung nach Zulassung
        /// </summary>
        double AsHSCmin { get; set; }

        /// <summary>
        /// Maximalbewehrung nach Zulassung
        /// </summary>
        double AsHSCmax { get; set; }

        /// <summary>
        /// Stückzahl HSCs für erforderliche Bewehrung
        /// </summary>
        int nHSCerf { get; set; }

        /// <summary>
        /// Vorhandene Bewehrung
        /// </summary>
        double AsHSCvorh { get; set; }

        /// <summary>
        /// Stückzahl HSCs für vorhandene Bewehrung
        /// </summary>
        int nHSCvorh { get; set; }

        /// <summary>
        /// Stablänge für exzentrische Einbausituation
        /// </summary>
        double L_EVNODOR { get; set; }

        /// <summary>
        /// Stablänge für zentrische Einbausituation
        /// </summary>
        double L_EVNODOR_2 { get; set; }

        /// <summary>
        /// Achsabstand unten
        /// </summary>
        double DA { get; set; }

        /// <summary>
        /// Kopfform
        /// </summary>
        string EVNODORHead { get; set; }

        /// <summary>
        /// HSCs Stahlsorte 1
        /// </summary>
        string EVNODORType { get; set; }

        /// <summary>
        /// HSCs Stahlsorte 2
        /// </summary>
        string EVNODORType2 { get; set; }

        /// <summary>
        /// Untere Blechdicke der HSCs
        /// </summary>
        double Hzub { get; set; }

        /// <summary>
        /// Zubehörkonsolen
        /// </summary>
        EFormworkAccessories FormworkAccessories { get; set; }

        /// <summary>
        /// Abstand der Schrauben der Zubehörkonsole in z-Richtung
        /// </summary>
        double Sw0 { get; set; }

        /// <summary>
        /// Anzahl der Zeilen auf der die Schrauben angebracht werden.
        /// </summary>
        int nSw0 { get; set; }

        /// <summary>
        /// Temporäre EVNODOR-Bügel Geometrische Größe
        /// </summary>
        double XHSCBG { get; set; }

        /// <summary>
        /// Temporäre EVNODOR-Bügel Geometrische Größe
        /// </summary>
        double YHSCBG { get; set; }

        /// <summary>
        /// Beta
        /// </summary>
        double Beta { get; set; }

        /// <summary>
        /// Ac,z,0
        /// </summary>
        double Ac_z0 { get; set; }

        /// <summary>
        /// Minimale Einbaubreite
        /// </summary>
        double BL_min { get; set; }

        /// <summary>
        /// Maximale mögliche Einbaubreite
        /// </summary>
        double BL_vorh { get; set; }

        /// <summary>
        /// Kommentar
        /// </summary>
        string Comment { get; set; }

        #endregion Ausgabe

        /// <summary>
        /// Gibt zurück ob ein Nachweis fehlgeschlagen ist.
        /// </summary>
        bool IsFailed { get; }

        /// <summary>
        /// Ergebnisse löschen
        /// </summary>
        void Clear();

        /// <summary>
        /// Nachweise ausführen
        /// </summary>
        /// <returns></returns>
        bool Verification();
    }
}
