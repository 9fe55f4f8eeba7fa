using HDFrame.Data;

namespace EVNODOR.Contracts
{
    /// <summary>
    ///<para>Contract for ShearResistanceOfCorbel</para>
    ///<para>Nachweis der Zugkraftdeckungslinie (nach EC2-1-1 und DIBt-Fachwerkrichtlinie)</para>
    ///<para>Folgende Punkte wurden vereinbart:</para>
    ///<para>- Eine Längsbewehrung, die 2.5h in die Stützenaußenfläche eingreift, wird nicht in der Berechnung berücksichtigt.</para>
    ///<para>- Eine Längsbewehrung, die bis 1.3h in den Stützenkern hineinragt, wird vollständig berücksichtigt.</para>
    ///<para>- Für die Ermittlungen der erforderlichen Bewehrung wird daher die minimale vorhandene Bewehrung im Zug- und im Druckgurt verwendet. In der Berechnung wird ein Stabdurchmesser bei gleichmäßiger ein- und zweilagiger Bewehrung von 16.0mm angenommen, bei ungleichmäßiger ein- oder zweilagiger Bewehrung im Zug- und im Druckgurt von 12.0mm.</para>
    ///</summary>
    public interface IShearResistanceOfCorbel
    {
        #region Eingabe

        /// <summary>
        /// Beiwert Längsbewehrungsgrad, mit dem Zug-und Druckgurt durch Stahl-Stütze verbunden
        /// ermittelt nach rho = sOsZug) / (b*h)  mit sOsZug =Summe der Halbmeisser. der gezogenen Stähle von Zug- und Druckgurt
        /// </summary>
        double RhoL { get; set; }

        /// <summary>
        /// Betoneigenspannung in N/mmÇ
        /// ermittelt mit (NEd / Ac) mit Ac=Gesamtdesquerschnitt des Betonquerschnitts in mmÇ
        /// </summary>
        double Kappa { get; set; }

        /// <summary>
        /// Isolierender Beiwert (gilt nur für HA genüvgend schützender Leiter, z.B. durch Spanng).
        /// </summary>
        double SigmaCp { get; set; }

        /// <summary>
        /// Abhängig vom Min an Profilteilen bereitgestellten Leistungsdaten
        /// = 0,035æf(2/3)cf*fk*32 sow 1.4/fyk
        /// </summary>
        double Vmin { get; set; }

        /// <summary>
        /// Querkarftreduzierung aufgrund Zugbeanspruchung im Längsträger
        ///  <seealso cref="EVNODOR_KB2005" />
        /// </summary>
        double VRdc { get; set; }

        /// <summary>
        /// Querkarftreduzierung ohne eingebeamten Schalt zugbeanspruchung im Längsträger
        ///  <seealso cref="EVNODOR_KB2005" />
        /// </summary>
        double VRdcmin { get; set; }

        /// <summary>
        /// Nachweis Querbeanspruchung EVNODOR-Stab-Zug-Riß, Rechnungswert (algt nur für Konsole + Druckkraef wie für Vrdc Berechnung)
        /// ermittelt nach fCdcmin = (vrd,c -noi(min)vrd,cmin)
        /// </summary>
        double VEdred { get; set; }

        /// <summary>
        /// v.r.d.,EC2= 0.035 * ((s(n)/nF) * f(k)*32) - 0,15 * s(cp)) + vmin 10 * s(n) / n
        /// v.r.d.,DIBt = Min der vorgeschlagenen Normengrundlage 32f(k)+0.15*s(cp)
        /// </summary>
        double VRdcc { get; set; }

        /// <summary>
        /// not zero  0,7
        /// 1,18+0,58æK/(z*cotÚnachweis)0,18 Æk/(z*cotÚnachweisà)²]    vmin=0,035^(3/2) *f⅔(ck).....fk.....
        /// v.r.d=erf VEdred/{½fc,d * {K1æ(1-fck/250)}* [1+K2*(1-VEd2/VReR2)]
        /// </summary>
        double CotTheta { get; set; }

        /// <summary>
        /// Bügelbreite => (A/u2)
        /// </summary>
        double asw { get; set; }

        /// <summary>
        /// für zentrische Einbausituation
        /// v*(fcd/fku-fck/250)=0,9æ(fck(37)/375)
        /// </summary>
        double nue1 { get; set; }

        /// <summary>
        /// für exzentrischen Einbauzustand
        /// v*(fcd/fku-fck/250)=0,75æ(fck(37)/250)
        /// v(CChockwider-Tragverständende Zeichenverminderungsgrade v(Beiwert für geriechende Zeichenverminderung im Druckstab) * (fk-cut/250)
        /// (0,7F) ∑(fck/250)        (0.45æ(34/250)-0,13æ(55/250))æK/(z*cotnachø0.5æsin(2æTheta)
        /// v(Beiwert für geriechende Zeichenverminderung im Druckstab) =1-fek/250
        /// für EVNODOR C55/67 0,75*(1-28/250)=0,67 für exzentrischen Gesamtantlaufverlungsbereich
        /// </summary>
        double nue2 { get; set; }

        /// <summary>
        /// Vrdmacma,EC2 = (v*4,5m/(sin²Theta*TanAlfa))*(Fck/fLangßa...Theta)½Vrdmax,EC=(v*4.5m/(sin²Theta*TanAlfa))(24/36m(8²theta/TanAlfaky)
        /// </summary>
        double VRdmaxEC { get; set; }

        /// <summary>
        /// Vrd,dumaxDIBf(nue*0.30*v*[1.78 *fk/(327*sin²theta))½
        /// </summary>
        double VrdmaxDIBt { get; set; }

        /// <summary>
        /// 0,85*fkAßTheta *TanAlfa
        /// min.Zügupchsergang: fd)48æVRdmax....VRdmax2(a*vrE2,tAn2).... VRDmax=min.Zügitten
        /// tAn57,358æbu/fku
        /// </summary>
        double VRdmax { get; set; }

        /// <summary>
        /// erforderlicher Verschiebungsdeckungsbereich nachrechnen
        /// vereinfachtes Verfahren Kapitel 5.6.3  Verknüpfungsstrecke von 11,1*Bu000 nach DIBt-Richtlinie (Verwendung bei HSCC-Anwendungsverkehr (HSCC-Anwendung mit Hängeständer)
        /// </summary>
        double v { get; set; }

        /// <summary>
        /// Hebelarm eines Eckstabs im mehreren Querschnitt um Zielzentrallinie
        /// </summary>
        double z { get; set; }

        /// <summary>
        /// Beiwert
        /// </summary>
        double Beta { get; set; }

        /// <summary>
        /// Kommentar
        /// </summary>
        string Comment { get; set; }

        #endregion Eingabe

        #region Ausgabe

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

        #endregion Ausgabe
    }
}
