using System.ComponentModel;
using HDFrame.Data;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Datenklasse für die Muffen-Verbinsdungsdaten
    /// </summary>
    public interface IMuffen_Data : INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// Idententifikation, welche Muffenverbindung verwendet wird
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Außendurchmesser der Muffe
        /// </summary>
        float Durchmesser { get; set; }

        /// <summary>
        /// Schluesselweite bezeichnet die durch zwei parallele Aussenflächen gebildeten Querschnitt einer
        /// mehrwandige Stahlprofil (z.B.:Aussendurchmesser eines runden Hohlbaustahl. Mutter,
        /// Dicke eines Kopfes eines Sechskantstahlprofil ...)
        /// </summary>
        float Schluesselweite { get; set; }

        /// <summary>
        /// Achsabstand der 2 Löcher
        /// </summary>
        float Laenge { set; get; }

        /// <summary>
        /// Muffenbezeichnung
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Maximal mögliche Zugkraft hervorgerufen durch ein
        /// Biegemoment MRdx und Querkraft VRdx
        /// (nach EVNODOR Zustimmung Z-14.4-322 8.6.1.2.1 S.81)
        ///
        /// </summary>
        double MaxZugkraft_N { get; set; }

        /// <summary>
        /// Maximal mögliche Querkraft ohne dem Einfluss des Biegemomentes VRdx
        /// (nach EVNODOR Zustimmung Z-14.4-322 8.6.1.2.1 S.81)
        ///
        /// </summary>
        double MaxQuerkraft_V { get; set; }

        /// <summary>
        /// Maximal mögliche Querkrafttragfähigkeit Vz.Rd
        /// in Abhängigkeit von der Normalkraft (Moment geht 0)
        /// (nach EVNODOR Zustimmung Z-14.4-0322 8.6.1.2.4 S.84)
        ///
        /// </summary>
        double MaxQuerkraftWiderstand_V { get; set; }

        /// <summary>
        /// Zug max.Querkraft VRdM  ohne Moment Md geht mit 2% * VRdM in die Berechnung mit hinein
        /// (nach EVNODOR Zustimmung Z-14.4-322 8.3.3 s73)
        ///
        /// </summary>
        double ZugMaxQuerkraftWiderstand_V { set; get; }

        /// <summary>
        /// Vorhandene Querkraft VRdx in Abhängigkeit von Normalkraft NEd
        /// (nach EVNODOR Zustimmung Z-14.4-322 8.6.1.2.1 S.81)
        ///
        /// </summary>
        double VorhQuerkraft_V { get; set; }

        /// <summary>
        /// Vorhandene Zugkraft MRdx in Abhängigkeit von vorhandener Normalkraft, Moment und Querkraft
        /// (nach EVNODOR Zustimmung Z-14.4-322 8.6.1.2.1 S.81)
        ///
        /// </summary>
        double VorhZugkraft_N { get; set; }

        /// <summary>
        /// Schlankheitsverhältnisse an den Referenzprofilen.
        /// </summary>
        double Lamda { get; }

        /// <summary>
        /// Maximal mögliche Moment MRdx
        /// isnd überdie Schweißnaht übertragbaren Kräfte N*
        /// (nach EVNODOR Zustimmung Z-14.4-322 8.6.1.2.2  S.82)
        ///
        /// </summary>
        double MaxMoment_M { get; set; }

        /// <summary>
        /// Vorhandenes Biegemoment im Querschnitt
        /// </summary>
        double VorhMoment_M { get; }

        /// <summary>
        /// Nachweise
        /// </summary>
        bool NachweisB { get; set; }

        /// <summary>
        /// Nachweis
        /// </summary>
        double Nachweis { get; set; }

        /// <summary>
        /// Statische Höhe
        /// </summary>
        double Zs { get; }

        /// <summary>
        /// Querschnittsfläche der Muffe
        /// </summary>
        double Area { get; }

        /// <summary>
        /// Querschnittswiderstand
        /// Z-14.7-216 Kapitel  3.6.3 (2) S.26
        ///
        /// </summary>
        double Nij_pl_Rd { get; }
        /// <summary>
        /// Moment member of the same cross-section resistance set as Nij_pl_Rd, following the same
        /// "pl_Rd" naming for a plastic design resistance. It has only a getter, like Nij_pl_Rd,
        /// Area, Zs, Rp02 and GammaM2, so the implementation derives it from the sleeve data
        /// instead of storing an input. Callers cannot overwrite it and must not cache it across
        /// changes to Durchmesser, Schluesselweite or Laenge. Compare it with MaxMoment_M and
        /// VorhMoment_M, not with the setter-backed result fields, when tracing a failed check.
        /// </summary>
        double Mij_pl_Rd { get; }
        /// <summary>
        /// Shear member of the same resistance set, again read-only and derived. Keep N, M and V
        /// consistent: all three come from the same cross-section, so a change to the sleeve
        /// geometry changes all of them together. Values that are set from outside, such as
        /// MaxQuerkraft_V and VorhQuerkraft_V, are separate results and are not refreshed through
        /// this getter.
        /// </summary>
        double Vij_pl_Rd { get; }

        /// <summary>
        /// Streckgrenze des Rahmenbaustahls(Standard Rp=340 bis Nenndicke bis 40mm)
        /// </summary>
        double Rp02 { get; }

        /// <summary>
        /// partialer Sicherheitsbeiwert
        /// (Standard Gamma=1,25 für den Festigkeitsnachweis des materials im Grenzzustand der Tragfähigkeit)==>1/0,8
        ///
        /// </summary>
        double GammaM2 { get; }
    }
}
