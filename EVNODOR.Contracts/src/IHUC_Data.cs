using System;
using System.ComponentModel;
using HDFrame.Data;
using HDFrame.Measurement;

namespace EVNODOR.Contracts
{
    ///<summary>
    ///<para>Contract for HalfUpperConnectionData</para>
    ///</summary>
    public interface IHUC_Data : INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// Innerer Auflagerabstand
        /// </summary>
        IMeasurementProperty<Linear> R1 { get; set; }

        /// <summary>
        /// Ist ein Futr-Projekt mit mittigem Flansch.
        /// </summary>
        bool IsFPMittig { get; set; }

        /// <summary>
        /// Erste Schraubenreihe
        /// </summary>
        IMeasurementProperty<Linear> Y0 { get; set; }

        /// <summary>
        /// Erste Muffe vom Anfang
        /// </summary>
        IMeasurementProperty<Linear> Y1 { get; set; }

        /// <summary>
        /// Direkter Abstand vom Profilanfang zum Auflager
        /// </summary>
        IMeasurementProperty<Linear> U0 { get; set; }

        /// <summary>
        /// Muffen die an der Pfette angeschweißt werden.
        /// </summary>
        string CPSleeve { get; set; }

        /// <summary>
        /// C-Klasse der Verschraubung.
        /// <remarks>4.6 oder 8.8</remarks>
        /// </summary>
        string ScrewClass { get; set; }

        /// <summary>
        /// Bezeichnung des Materials
        /// </summary>
        string Material { get; set; }

        /// <summary>
        /// Ist die EVNODOR-Verankerung an einem Reibungsfreien Futr-Projekt?
        /// </summary>
        bool FrictionInclude { get; set; }

        /// <summary>
        /// DSTV Schnittstellentyp für Stahlverbindungsdaten.
        /// </summary>
        EDSTVTyp DstvTyp { get; set; }

        /// <summary>
        /// Pfetten-Reihe
        /// </summary>
        string ProfilReihe { get; set; }

        /// <summary>
        /// Pfetten-Höhe
        /// </summary>
        int ProfilHeight { get; set; }

        /// <summary>
        /// DSTV Schraubenbezeichner.
        /// </summary>
        string DstvBez { get; }

        /// <summary>
        /// Anzahl der Schraubenreihen.
        /// </summary>
        int ScrewRow { get; set; }

        /// <summary>
        /// Anzahl der Schrauben / Reihe.
        /// </summary>
        int ScrewCol { get; set; }

        /// <summary>
        /// Die Schraubengröße in mm
        /// </summary>
        int ScrewM { get; set; }

        /// <summary>
        /// Die Unterlegscheibengröße in mm
        /// </summary>
        int ScrewW { get; set; }

        /// <summary>
        /// Zugspannungswiderstand des Futr-Projektes für die Verankerung.
        /// </summary>
        double ZugfestigkeitFP { get; set; }

        /// <summary>
        /// Maximale mögliche Querschnittsfläche.
        /// </summary>
        double MaxAc { get; set; }

        /// <summary>
        /// Überprüfung des maximal möglichen Lochdurchmessers.
        /// </summary>
        bool CheckMaxHoleDist { get; set; }

        /// <summary>
        /// IEquatable
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool Equals(IHUC_Data obj);
    }

}
