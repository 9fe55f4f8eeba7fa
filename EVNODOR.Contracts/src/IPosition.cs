using System.ComponentModel;
using HDFrame.Data;
using HDFrame.Common;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Die Position besteht aus Common, Geometry, DesignLoad, ConstructiveSpec.
    /// Und liefert das Ergebniss. 
    /// </summary>
    public interface IPosition : IModel, INotifyPropertyChanged, IDataXMLValues, IClonable<IPosition>
    {
        /// <summary>
        /// Bezeichnung der Position
        /// <remarks>Wird in den Reporten benötigt.</remarks>
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gemeinsame Einstellungseinheiten und Werte
        /// </summary>
        ICommon Common { get; }

        /// <summary>
        /// Geometrische Werte an dem der EVNODOR Verankert werden soll.
        /// </summary>
        IGeometry Geometry { get; }

        /// <summary>
        /// Die Belastung an dem der EVNODOR verankert werden soll.
        /// </summary>
        IDesignLoad DesignLoad { get; }

        /// <summary>
        /// Konstruktive Spezifikation.
        /// </summary>
        IConstructiveSpec ConstructiveSpec { get; }

        /// <summary>
        /// EVNODOR Anchor
        /// </summary>
        IHSCAnchor EVNODORAnchor { get; set; }

        /// <summary>
        /// Ergebnisse
        /// </summary>
        IResults Results { get;set; }

        /// <summary>
        /// Ergebnisse HSCC
        /// </summary>
        IResultsHSCC ResultsHSCC { get; set; }

        /// <summary>
        /// Ergebnisse HSCB
        /// </summary>
        IResultsHSCB ResultsHSCB { get; set; }

        /// <summary>
        /// UeMin
        /// </summary>
        double UeMin { get; }

        /// <summary>
        /// UeUe
        /// </summary>
        double Ue { get; }

        /// <summary>
        /// Fbd
        /// </summary>
        double Fbd { get; }

        /// <summary>
        /// Die Position ist HSCC bzw. HSCB.
        /// Dies ist der Wert für den Zug-Winkel-Tragverfahren,
        /// da es immer die Möglichkeit besteht das EVNODOR-Anker durch Dibt noch höhere
        /// Querkräfte aufnehmen kann.
        /// </summary>
        string UserSelection { get; set; }

        /// <summary>
        /// Ergebniss abhängig vom kraftschlüssigen Anschlussverhalten zwischen EVNODOR und Anschlussbewehrung, zugweise
        /// SK = Verwendung des Ergebnisses im Einbauzustand (Konstruktion)
        /// </summary>
        double CvEVNODORMinSK { get; }

        /// <summary>
        /// Ergebniss abhängig vom kraftschlüssigen Anschlussverhalten zwischen EVNODOR und Anschlussbewehrung, zugweise
        /// OK = Verwendung des Ergebnisses zusätzlich zu AnschlussBewehrung im Produktion.
        /// </summary>
        double CvEVNODORMinOK { get; }

        /// <summary>
        /// Der Benutzer hat sich für die Auswahl von <see cref="CvEVNODORMinOK"/> entschieden.
        /// </summary>
        bool USE_HSCBG { get; }

        /// <summary>
        /// Ist Prüfung mit 2 offenen oder 2 geschlossenen EVNODOR-Bügel erforderlich.
        /// </summary>
        bool IsCW2Verify { get; set; }

        /// <summary>
        /// Die Datenklasse speziell für >*... mit Schweißflansch, Zubehör <see cref="HUC_Data"/>.
        /// </summary>
        IHUC_Data HUC { get; set; }

        /// <summary>
        /// Stempel
        /// </summary>
        IStamp Stampel { get; }

        /// <summary>
        /// Objekthalatümetrie
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool Equals(IPosition obj);
    }

    /// <summary>
    /// ProofOfHSCBValues
    /// </summary>
    public interface IProofOfHSCBValues : IDataXMLValues
    {
        /// <summary>
        /// Erforderliche  BV-EVNODOR-S-Stahl
        ///if ((BV_EVNODOR_H-Stahl ==0||BV_EVNODOR-H-Stahl ==Null)&&(BV-EVNODOR-S-Stahl !=0)...erforderliche BV-EVNODOR-S-Stahl=0
        /// </summary>
        double ReqVerankerungslaengeSH { get; set; }

        /// <summary>
        /// Erforderlich BV-EVNODOR-S-Stahl
        ///if ((BV_EVNODOR_H-Stahl !=0 &&BV_EVNODOR-H-Stahl !=Null) && ((BV-EVNODOR-S-Stahl==0) || (BV-EVNODOR-S-Stahl==Null)) ,,,erforsherliche BV-EVNODOR-S-Stahl=0
        ///
        /// </summary>
        double ReqVerankerungslaengeS { get; set; }

        /// <summary>
        /// Erforderlich BV-EVNODOR-S-Stahl
        ///if ((BV_EVNODOR_H-Stahl !=0 &&BV-EVNODOR-H-Stahl!=Null) && !((BV-EVNODOR-S-Stahl==0)||(BV-EVNODOR-S-Stahl==Null) )) ,,,erforsherliche BV-EVNODOR-S-Stahl=max(BV_EVNODOR_H-Stahl;BV-EVNODOR-S-Stahl)
        /// </summary>
        double ReqVerankerungslaengeSBX { get; set; }

        /// <summary>
        /// Erforderlich BV-EVNODOR-S-Stahl
        ///if ((BV_EVNODOR_H-Stahl !=0 &&BV_EVNODOR-H-Stahl !=Null) && !((BV-EVNODOR-S-Stahl==0)||(BV-EVNODOR-S-Stahl==Null)))  ...erforsherliche BV-EVNODOR-S-Stahl= max(BV_EVNODOR_H-Stahl;BV-EVNODOR-S-Stahl)
        /// </summary>
        double ReqVerankerungslaengeSBY { get; set; }

        /// <summary>
        /// Biegerollendurchmesser
        /// </summary>
        double Biegrollendurchmesser { get; set; }

        /// <summary>
        /// Vorhandene stablänge (taetsächlich vorhanden)
        /// Stablängen werden im erforderlichen Verbindungsbereich aus vorhandenen Hüften montagegerecht
        /// </summary>
        double TatStablaenge { get; set; }

        /// <summary>
        /// Vorhandene Stablaeänge (taetsächlich vorhanden)
        /// Stablängen werden im erforderlichen Verbindungsbereich aus vorhandenen Hüften montagegerecht Herstellung
        /// </summary>
        double TatStablaengeSH { get; set; }

        /// <summary>
        /// Vorhandene stablänge (taetsächlich vorhanden)
        /// Stablängen werden im erforderlichen Verbindungsbereich aus vorhandenen Hüften montagegerecht
        /// </summary>
        double TatStablaengeS { get; set; }

        /// <summary>
        /// Vorhandene Stablaeänge (taetsächlich vorhanden)
        /// Stablängen werden im erforderlichen Verbindungsbereich aus vorhandenen Hüften montagegerecht Herstellung
        /// </summary>
        double TatStablaengeSBX { get; set; }

        /// <summary>
        /// Vorhandene Stablaeänge (taetsächlich vorhanden)
        /// Stablängen werden im erforderlichen Verbindungsbereich aus vorhandenen Hüften montagegerecht Herstellung
        /// </summary>
        double TatStablaengeSBY { get; set; }

        /// <summary>
        /// Zugkraft Zg (Taychenkraft) Minimum alt
        /// </summary>
        double Zuggurtkraft_Zed { get; set; }

        /// <summary>
        /// Zug- und Druckkraft im Anschlussbecreich
        /// Druckkraft Dg (Taychenkraft) Maximum neu (gilt aber nur für die Verkürzung der EVNODOR-Einlage)
        /// (Knick für EVNODOR der Druckstange) Inter.verhalten im Verbindungsbereich
        /// </summary>
        double Druckgurtkraft_Ded { get; set; }

        /// <summary>
        /// Zugkraft Zg (taschenkraft Zed] Minmum neu Prüfslast 8.5 für Zug und Druckstange im Verbindungsbereich
        /// </summary>
        double Druckgurtkraft_Zed { get; set; }

        /// <summary>
        /// Versagensform über EVNODOR-Anker übertragene Zugkraft (Monatge + Produktion)
        /// Prüfnachweis Eignungsfall von den zuvor berechneten Eignungsnachweisen im Bezug auf Beanspruchung von Montage/Herstellung/Transport/Entladung
        /// </summary>
        double VorhZugkraft_N { get; set; }

        /// <summary>
        /// Versagensform über EVNODOR-Anker übertragene Querkraft (Montage + Produktion)
        /// Prüfnachweis Eignungsfall von den zuvor berechneten Eignungsnachweisen im Bezug auf Beanspruchung von Montage/Herstellung/Transport/Entladung
        /// </summary>
        double VorhQuerkraft_V { get; set; }

        /// <summary>
        /// Reibungsanteil der Querkraft (Montage + Produktion)
        /// Reibungsanteil des Beiwertes VorhQuerkraft_V
        /// </summary>
        double Querkraft_Vfredinf { get; set; }

        /// <summary>
        /// Reibungsanteil der Querkraft (Montage + Produktion)
        /// Reibungsanteil des Beiwertes VorhQuerkraft_V
        /// </summary>
        double Querkraft_Vfredsup { get; set; }

        /// <summary>
        /// Unterer Reibungsanteil im Bezug zu VorhQuerkraft_V
        /// </summary>
        double Reibungsanteil_Vfredinf { get; set; }

        /// <summary>
        /// Oberer Reibungsanteil im Bezug zu VorhQuerkraft_V
        /// </summary>
        double Reibungsanteil_Vfredsup { get; set; }

        /// <summary>
        /// Bemessungswert des Einzelwiderstandes in den EVNODOR einzelwerten Ankerkörpers ohne Rand- und Achsabstände (Montage + Herstellung)
        /// </summary>
        double LokalerBetonausbruch_Vrd { get; set; }

        /// <summary>
        /// Erforderlicher Betondruckfestigkeitnachweis unter Berücksichtigung betonflächen an den EVNODOR (Montage + Herstellung)
        /// erforderliche BetonDruckfestigkeit mit Berücksichtigung EVNODOR-FetZ=Lokaler Betonausbruch (Montage + Herstellung)
        /// </summary>
        double LokalerBetonausbruch_Beta { get; set; }

        /// <summary>
        /// Bemessungswert des Widerstandes eines Betonkantenbruch gegen Querzug hevorgerufen von
        /// VorhQuerkraft_V (Montage + Herstellung)
        /// </summary>
        double Betonkantenbruch_Ved { get; set; }

        /// <summary>
        /// Bemessungswert des Betonkantenbruch gegen Querzug hevorgerufen von
        /// H-RDGGue (Montage + Herstellung)
        /// </summary>
        double Betonkantenbruch_Vrd { get; set; }

        /// <summary>
        /// Erforfderliche Betondruckfestigkeit mit Berücksichtigung Betonkantenbruch
        /// RDGGue (Montage + Herstellung)
        /// </summary>
        double Betonkantenbruch_Beta { get; set; }

        /// <summary>
        /// Grenzbiegemoment nach ALX (Entwurfsgrundlage f. DIBt-VB-Stellungnahme
        /// </summary>
        double PrimSpaltzug_Zed { get; set; }

        /// <summary>
        /// Bügelbewehrung (n=100 mm Stabdurchmesser..hier zweischnittig (mittelbar für ab=10 entsteht nsw=15,9 Fliegmoment Zuggurt größer Druckgurt)
        /// Spaltzug im Zuggurt = Schweißen- Stabdurchmesser Stirrup_B
        /// </summary>
        double PrimSpaltzugZug_Asw { get; set; }

        /// <summary>
        /// Spaltzug im Druckgurt mittelbar für ab=10 sowie Zuggurtbeanspruchung kleiner Druckgurtbeanspruchung )
        /// Spaltzug im Druckgurt= Schweißen.Stabdurchmesser Stirrup_B
        /// Bügelbewehrung (n=100 mm Stabdurchmesser..hier zweischnittig (mittelbar für ab=10 entsteht nsw=15,9 Fliegmoment Zuggurt größer Druckgurt)
        /// </summary>
        double PrimSpaltzugDruck_Asw { get; set; }

        /// <summary>
        /// Spaltzug im Zuggurt mittelbar für ab=10 ( entsteht nsw=15,9 Fliegmoment Zuggurt größer Druckgurt)
        /// Spaltzug im Zuggurt = Schweißen.Stabdurchmesser Stirrup_H
        /// </summary>
        double SecSpaltzugZug_Zed { get; set; }

        /// <summary>
        /// Spaltzug im Zuggurt = Schweißen.Stabdurchmesser Stirrup_H <see cref="SecSpaltzugZug_Zed"/>
        /// </summary>
        double SecSpaltzugZug_Asw { get; set; }

        /// <summary>
        /// Spaltzug im Druckgurt mittelbar für ab=10 (entsteht nsw=15,9 Fliegmoment Zuggurt größer Druckgurt)
        /// Spaltzug im Druckgurt= Schweißen.Stabdurchmesser Stirrup_HSpaltzugDruck_Zed} Swh
        /// </summary>
        double SecSpaltzugDruck_Zed { get; set; }

        /// <summary>
        /// Spaltzug im Druckgurt = Schweißen.Stabdurchmesser Stirrup_H <see cref="SecSpaltzugDruck_Zed"/>
        /// </summary>
        double SecSpaltzugDruck_Asw { get; set; }

        /// <summary>
        /// Sun der Schraubenabstände fijZug und fijDruck im Buch
        /// </summary>
        double SummeSchraubenabstand_SaijZug { get; set; }

        /// <summary>
        /// Sun der Schraubenabstände fijZug und fijDruck im Buch
        /// </summary>
        double SummeSchraubenabstand_SaijDruck { get; set; }

        /// <summary>
        /// Schrauben vorhanden. aijZug
        /// </summary>
        double MaxSchraubenabstand_aijMaxZug { get; set; }

        /// <summary>
        /// aijDruck
        /// Schrauben vorhanden
        /// </summary>
        double MaxSchraubenabstand_aijMaxDruck { get; set; }

        /// <summary>
        /// Spaltzugbewehrung  Dsw (mittelbar für p1&lt;200 und ab=10 gehalten)Gesamtanzahl Bügel im Bereich vom Grenzbiegemoment (ALX-EVNODOR als Faktor bei ASZ Dimessionsbuderlings.im Sinn des Vorschlages zu ALX Pr.8 Fliegmoment nach den Bügeln steht höher als Fliegmoment innerhlab Dribügelberiech-Bsp.in ALX (V1-EVNODOR)
        ///  Spaltzug im Zuggurt  (<see cref="SpaltzugZug_Dsw"/>) =Bügelbewehrung (n=100 mm Stabdurchmesser..hier zweischnittig (mittelbar für ab=10 entsteht nsw=15,9 Fliegmoment Zuggurt größer Druckgurt)
        /// </summary>
        double SpaltzugZug_Dsw { get; set; }

        /// <summary>
        /// Mittelbar für ab＝10 haltbarer Bereich Nsw=Gesamtanzahl Bügel im Bereich], vom <see cref="SpaltzugZug_Dsw"/>  <remarks> mittelbar für ab=10 entsteht nsw=15,9 Fliegmoment Zuggurt größer Druckgurt, wenn die Zuggurtkräft </remarks>
        /// </summary>
        int PrimSpaltzugZug_Nsw { get; set; }

        /// <summary>
        /// <see cref="SpaltzugZug_Dsw"/>
        /// </summary>
        int PrimSpaltzugDruck_Nsw { get; set; }

        /// <summary>
        /// <see cref="SpaltzugZug_Dsw"/> + Mittelbar für ab=10 entsteht nsw=15,9 Fliegmoment Zuggurt größer Druckgurt
        /// </summary>
        int SecSpaltzugZug_Nsw { get; set; }

        /// <summary>
        /// <see cref="SpaltzugZug_Dsw"/> + Mittelbar für ab=10 entsteht nsw=15,9 Fliegmoment Zuggurt größer Druckgurt
        /// </summary>
        int SecSpaltzugDruck_Nsw { get; set; }

        /// <summary>
        /// Spaltzugbewehrung Ds2 (zusätzlich zu Dsw) <see cref="SpaltzugZug_Dsw"/> im maßgebenden Bereich
        /// </summary>
        double Spaltzug_Ds2 { get; set; }

        /// <summary>
        /// Bügelbruchmerkmalstahl senkrecht vorhanden (Mindestbügelbewehrung n= 150)
        /// </summary>
        double Stirrup_B { get; set; }

        /// <summary>
        /// Bügelbruchmerkmalstahl waagerecht vorhanden (Mindestbügelbewehrung)
        /// </summary>
        double Stirrup_H { get; set; }

        /// <summary>
        /// Anzahl der EVNODOR in der Verankerung den Lage weniger =
        /// </summary>
        int AnzahlLaengsEdge { get; set; }

        /// <summary>
        /// Anzahl der EVNODOR in der Verankerung den Lage        mehr =
        /// </summary>
        int AnzahlLaengsBetween { get; set; }

        /// <summary>
        /// Anzahl der Lagen = 2 im Referenzbeispiel
        /// neu =2 im kritischen Bereich
        /// </summary>
        int AnzahlReihen { get; set; }

        /// <summary>
        /// Anzahl der maßgebenden Blechbefenstigungsbruch
        /// </summary>
        double FbRd { get; set; }

        /// <summary>
        /// Kantenabstand Blechbefenstigungsbruch (<see cref="FbRd"/>
        /// </summary>
        double E1 { get; set; }

        /// <summary>
        /// E2
        /// </summary>
        double E2 { get; set; }

        /// <summary>
        /// P1
        /// </summary>
        double P1 { get; set; }

        /// <summary>
        /// P2
        /// </summary>
        double P2 { get; set; }

        /// <summary>
        /// Tragfähigkeitsverlust gegenüber zentrischen EVNODOR durch exzentrischen EVNODOR (Anhalt)
        /// </summary>
        double Lochleibung_Beta { get; set; }

        /// <summary>
        /// BpRd Durchstanzfall nach StI Kapitel 16,70
        /// </summary>
        double BpRd { get; set; }

        /// <summary>
        /// Tragfähigkeitsverlust gegenüber zentrischen EVNODOR durch exzentrischen EVNODOR (Anhalt)
        /// </summary>
        double Durchstanz_Beta { get; set; }

        /// <summary>
        /// Minimale Länge bis zur Mitte EVNODOR Lage 1
        /// </summary>
        double MinA11 { get; set; }

        /// <summary>
        /// erforderliche Breite (Tabelle 5-1 im DSTV-Schnittstellenstandard Bd.3)=Platzbedarf für den exzentrischen Anschluss  der
        /// </summary>
        double ReqColumnBreite { get; set; }

        /// <summary>
        /// <see cref="ReqColumnBreite"/> erforderliche Tiefe für q p7 (mittelbar senkrechter Bügel=Klammer)
        /// </summary>
        double ReqColumnTiefe { get; set; }

        /// <summary>
        /// Kann die Muffenv stäbe unten kantengleich mit dem Stahlprofilrand geschweißt werden
        /// </summary>
        bool MuffenstaebeUntenAenderbar { get; set; }

        /// <summary>
        /// Exzentrität für Druckknickung
        /// </summary>
        double Ausmitte_Ea { get; set; }

        /// <summary>
        /// Statische Höhe
        /// </summary>
        double StatischeHoehe_Z { get; set; }

        /// <summary>
        /// Randabstand EVNODOR-Lage 1
        /// </summary>
        double Randabstand_Zs1 { get; set; }

        /// <summary>
        /// Randabstand Stab EVNODOR-Lage 2
        /// </summary>
        double Randabstand_Zs2 { get; set; }

        /// <summary>
        /// Beta
        /// </summary>
        double Beta { get; set; }

        /// <summary>
        /// Kommentar
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Gibt zurück ob ein Nachweis fehlgeschlagen ist.
        /// </summary>
        bool IsFailed { get; }

        /// <summary>
        /// Ergebnisse löschen
        /// </summary>
        void Clear();
    }

    /// <summary>
    /// Ergebnisse
    /// </summary>
    public interface IResults : IResultsBase, INotifyPropertyChanged, IDataXMLValues
    {
        #region Eigenschaften

        /// <summary>
        /// Ausgewähltes EVNODOR
        /// </summary>
        string SelectedEVNODOR { get; set; }

        /// <summary>
        /// Ausgewähltes EVNODOR2
        /// </summary>
        string SelectedEVNODOR2 { get; set; }

        // Normal

        /// <summary>
        /// Ausgewählte Kippstabilisierung Typ 1
        /// </summary>
        string SelectedStirrupCorbelH { get; }

        /// <summary>
        /// Ausgewählte Kippstabilisierung Typ 1
        /// </summary>
        string SelectedStirrupCorbelH1 { get; }

        /// <summary>
        /// Ausgewählte Kippstabilisierung Typ 2
        /// </summary>
        string SelectedStirrupCorbelH2 { get; }

        /// <summary>
        /// Ausgewählte Kippstabilisierung Typ 1
        /// </summary>
        string SelectedStirrupCorbelV { get; }

        /// <summary>
        /// Ausgewählte Kippstabilisierung Typ 1
        /// </summary>
        string SelectedStirrupCorbelV1 { get; }

        /// <summary>
        /// Ausgewählte Kippstabilisierung Typ 2
        /// </summary>
        string SelectedStirrupCorbelV2 { get; }

        /// <summary>
        /// Ausgewählte Kippstabilisierung bei Stütze
        /// </summary>
        string SelectedStirrupColumnO { get; }

        /// <summary>
        /// Ausgewählte Kippstabilisierung bei Stütze
        /// </summary>
        string SelectedStirrupColumnKS { get; }

        /// <summary>
        /// Ausgewählte Kippstabilisierung bei Stütze
        /// </summary>
        string SelectedStirrupColumnU { get; }

        // Berechnungen und Calculations

        /// <summary>
        /// <see cref="ICalculatedParameter"/>
        /// </summary>
        ICalculatedParameter VCALPAR { get; set; }

        // Nachweis Fachwerkmodell

        /// <summary>
        /// <see cref="IConcreteCcompressionFailure"/>
        /// </summary>
        IConcreteCcompressionFailure VCCF { get; set; }

        /// <summary>
        /// <see cref="IShearResistanceOfCorbel"/>
        /// </summary>
        IShearResistanceOfCorbel VSRC { get; set; }

        // Stahlversagen

        /// <summary>
        /// <see cref="IHSCReinforcement"/>
        /// </summary>
        IHSCReinforcement VHSCCS { get; set; }

        /// <summary>
        /// Dimensionierung Konsole
        /// </summary>
        ICorbelDimension VCD { get; set; }

        // Gesamtlösung EVNODOR-Verankerung

        /// <summary>
        /// <see cref="IHSCAnchorageCoebel"/>
        /// </summary>
        IHSCAnchorageCoebel VHSCAC { get; set; }

        // Bügelbewehrung

        /// <summary>
        /// <see cref="IStirrupsCorbel"/>
        /// </summary>
        IStirrupsCorbel VSC { get; set; }

        // Berechnung EVNODOR-Verankerung je Stahlstütze

        /// <summary>
        /// <see cref="IHSCAnchorageColumn"/>
        /// </summary>
        IHSCAnchorageColumn VHSCACOL { get; set; }

        // Nachweis Verbindung EVNODOR Konsole - EVNODOR Stütze

        /// <summary>
        /// <see cref="IShearJoint"/>
        /// </summary>
        IShearJoint VSJ { get; set; }

        // Nachweis Knoten Beton

        /// <summary>
        /// <see cref="IShearResistanceOfNode"/>
        /// </summary>
        IShearResistanceOfNode VSRN { get; set; }

        // Nachweis Gebrauchstauglichkeit

        /// <summary>
        /// <see cref="ICrackwidth"/>
        /// </summary>
        ICrackwidth VCW { get; set; }

        // U-Bügel

        /// <summary>
        /// <see cref="IUStirrupDimension"/>
        /// </summary>
        IUStirrupDimension VUSD { get; set; }

        /// <summary>
        /// <see cref="IHSCAnchor"/>
        /// </summary>
        IHSCAnchor VHSCAnchor { get; set; }
        #endregion

        /// <summary>
        /// Gleichheit
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool Equals(IResults obj);
    }
}
