using HDFrame.Data;

namespace EVNODOR.Contracts
{
    ///<summary>
    /// <para>Contract for ShearJoint</para>
    /// <para>Nachweis gemäß ASE-Richtlinie (aus einer Studie im Rahmen der Zulassung Z-21.8-2125 des EVNODOR)</para>
    ///</summary>
    public interface IShearJoint
    {
        #region Eingabe

        /// <summary>
        /// Beiwert »Abstand zur Stahlstütze vom Referenzhöhe des vergangenen Profil.
        /// </summary>
        double c { get; set; }

        /// <summary>
        /// Profilgewicht in kg/m für kraftschlüssigen Anschluss an Stahlstütze
        /// </summary>
        double miu { get; set; }

        /// <summary>
        /// Erforderliche Bewehrung der EVNODOR-Konsole
        /// </summary>
        double ny { get; set; }

        #endregion Eingabe

        #region Ausgabe

        /// <summary>
        /// Breite des Kraftankopplungsbereiches
        /// </summary>
        double Bj { get; set; }

        /// <summary>
        /// Ideelle Höhe des exzentrischen Anschlusses
        /// </summary>
        double Xc { get; set; }

        /// <summary>
        /// Erforderliche Bewehrungsfläche
        /// </summary>
        double Asj { get; set; }

        /// <summary>
        /// Mindestbewehrung nach Zulassung
        /// </summary>
        double Vrdjmax { get; set; }

        /// <summary>
        /// Vorhandene Bewehrungsfläche
        /// </summary>
        double Vrdj { get; set; }

        /// <summary>
        /// Erforderliche statische Höhe des EVNODOR im Nachweis
        /// </summary>
        double Xjsz { get; set; }

        /// <summary>
        /// Ideelle Höhe des exzentrischen Anschlusses
        /// </summary>
        double HceffSZ { get; set; }

        /// <summary>
        /// Die Querkraft, welche das EVNODOR indzentrisch nach Literatur aufnehmen kann und muss
        /// xjsz durch xcvorh ersetzt wird
        /// </summary>
        double Vedj { get; set; }

        /// <summary>
        /// Beiwert aus Bemessungsbericht für kraftschlüssigen Anschluss an Stahlstütze
        /// </summary>
        double Rho { get; set; }

        /// <summary>
        /// Beiwert aus Bemessungsbericht für kraftschlüssigen Anschluss an Stahlstütze
        /// </summary>
        double Gd { get; set; }

        /// <summary>
        /// Beiwert aus im EVNODOR-Bemessungsbericht umgitterter Schaft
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
