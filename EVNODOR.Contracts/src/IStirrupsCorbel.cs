using HDFrame.Data;

namespace EVNODOR.Contracts
{
    ///<summary>
    ///<para>Contract for Stirrupscobel</para>
    ///<para>Dimension der Konsolen-Bewehrung</para>
    ///<para>Bemessung senkrecht zum exzentrischen Anschlussgurt mit Bügel (Punktauswahl A in den DIBt-Fachwerkrichtlinien)</para>

    ///<para>- HI (2in1-B) 35,8kN/HI (2in3-B) 35,8kN ( &lt;100)</para>

    ///<para>- HI (2in1-B) 43,3 kN/HI (2in3-B) 43,3kN (&lt;200)</para>

    ///<para>- HI (2in1-B) 49,4kN/HI (2in3-B) 49.4kN&gt;=250</para>

    ///<para>- HI (2in1-B) 54,7 kN/HI (2in3-B) 54,7-80,8 kN (Zugkraft vorhanden im Bereich vor -bis 300km)</para>

    ///<para>- HI (K 8126d) - Betonkonsole für Schweißflansch - Halbduktel Gewindestab (MFRKO)</para>

    ///<para>- HI (K 8126d/Weich-A-T 15 mm) - 2 Bügel geschlossen A-</para>

    ///<para>HI (K 8126d/Weich-A-T 15 mm) - 1 Bügel offen C-</para>

    ///<para>HI (K 8126d/Weich-AT 15 mm) - 1 Bügel geschlossen B-</para>

    ///<para>- HI (K 8126d/Weich-A-T 15 mm) - 2 Bügel geschlossen A1-</para>

    ///</summary>
    public interface IStirrupsCorbel
    {
        #region Eingabe

        /// <summary>
        /// K1
        /// </summary>
        double K1 { get; set; }

        /// <summary>
        /// K2
        /// </summary>
        double K2 { get; set; }

        // Richtung senkrecht (ein- oder  zweischnittig)
        /// <summary>
        /// Durchmesser für senkrechten Bügel in mm
        /// </summary>
        double Dswv { get; set; }

        // Richtung waagrecht (ein- oder zweischnittig)
        /// <summary>
        /// Durchmesser für horizontalen Bügel in mm
        /// </summary>
        double Dswh { get; set; }

        /// <summary>
        /// Hebelarm für Abstand zum senkrechten Schweißen in mm
        /// </summary>
        int nSwerfH { get; set; }

        /// <summary>
        /// Hebelarm des Abstandes zum waagrechten Schweißen in mm
        /// </summary>
        int nSwerfV { get; set; }

        #endregion Eingabe

        #region Ausgabe

        /// <summary>
        /// Horizontaler Abstand
        /// </summary>
        double Swhor { get; set; }

        /// <summary>
        /// Vertikaler Abstand
        /// </summary>
        double SwVer { get; set; }

        /// <summary>
        /// Fertigungsmaß a gemäß DIBt-Konstr.  Vorsch.
        /// </summary>
        double LswVer_a { get; set; }

        /// <summary>
        /// Unter Stabdurchmesser (Alternative b)
        /// </summary>
        double LswVer_b { get; set; }

        /// <summary>
        /// Unter Stabdurchmesser (mit betrachteten Auskopplungsweg)
        /// </summary>
        double LswVer_b2 { get; set; }

        /// <summary>
        /// Fertigungsmaß (Alternative a)
        /// </summary>
        double LswHor_a { get; set; }

        /// <summary>
        /// Stabdurchmesser (crit. Bereich H-Bügel)
        /// </summary>
        double LswHor_bc { get; set; }

        /// <summary>
        /// Abwicklung
        /// </summary>
        double LswHor_bcolc { get; set; }

        /// <summary>
        /// Fertigungsmaß acol (Alternative colmax)
        /// </summary>
        double LswHor_acol { get; set; }

        /// <summary>
        /// Durchmesser (kritischer Bereich H-Bügel)
        /// </summary>
        double LswHor_bcol { get; set; }

        /// <summary>
        /// Bemessungsbeispiel für H-Bügelbrechnung
        /// </summary>
        string SHName { get; set; }

        /// <summary>
        /// Bemessungsbeispiel für H-Bügelbrechnung
        /// </summary>
        string SHName2 { get; set; }

        /// <summary>
        /// Bemessungsbeispiel für H-Bügelbrechnung
        /// </summary>
        string SHName3 { get; set; }

        /// <summary>
        /// Bemessungsbeispiel für V-Bügelbrechnung
        /// </summary>
        string SVName { get; set; }

        /// <summary>
        /// Bemessungsbeispiel für V-Bügelbrechnung
        /// </summary>
        string SVName2 { get; set; }

        /// <summary>
        /// Beiwert
        /// </summary>
        double Beta { get; set; }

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
        /// Komplett leeren
        /// </summary>
        void Clear();

        /// <summary>
        /// Nachweise ausführen
        /// </summary>
        /// <returns></returns>
        bool Verification();
    }
}
