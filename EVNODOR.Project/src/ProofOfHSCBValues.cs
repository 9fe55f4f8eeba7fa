/*
 * Holds the numeric results of one connection check and reduces the ratio values to a single pass
 * or fail flag in IsFailed. Clear resets the results before a new calculation. GetXMLValues writes
 * a fixed subset of them as one HSCBCALVAL element, and SetXMLValues reads that same subset back
 * by element name. Values outside that subset are never written or read, so after a load they keep
 * whatever this object held before.
 */
using HDFrame.Data;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using System.Text;
using System.Xml;

namespace EVNODOR.Project
{
    [System.Serializable()]
    public class ProofOfHSCBValues : IProofOfHSCBValues, IDataXMLValues
    {
        #region Public properties
        /// <summary>
        /// Every value is a plain auto-property with no range check and no change notification, so
        /// negatives, zero and NaN are stored exactly as given.
        /// </summary>
        public double ReqVerankerungslaengeSH { get; set; }
        public double ReqVerankerungslaengeS { get; set; }
        public double ReqVerankerungslaengeSBX { get; set; }
        public double ReqVerankerungslaengeSBY { get; set; }
        public double Biegrollendurchmesser { get; set; }
        public double TatStablaenge { get; set; }
        public double TatStablaengeSH { get; set; }
        public double TatStablaengeS { get; set; }
        public double TatStablaengeSBX { get; set; }
        public double TatStablaengeSBY { get; set; }
        public double Zuggurtkraft_Zed { get; set; }
        public double Druckgurtkraft_Ded { get; set; }
        public double Druckgurtkraft_Zed { get; set; }
        public double VorhZugkraft_N { get; set; }
        public double VorhQuerkraft_V { get; set; }
        public double Querkraft_Vfredinf { get; set; }
        public double Querkraft_Vfredsup { get; set; }
        public double Reibungsanteil_Vfredinf { get; set; }
        public double Reibungsanteil_Vfredsup { get; set; }
        public double MinA11 { get; set; }
        public double ReqColumnBreite { get; set; }
        public double ReqColumnTiefe { get; set; }
        public double LokalerBetonausbruch_Vrd { get; set; }
        public double LokalerBetonausbruch_Beta { get; set; }
        public double Betonkantenbruch_Ved { get; set; }
        public double Betonkantenbruch_Vrd { get; set; }
        public double Betonkantenbruch_Beta { get; set; }
        public double PrimSpaltzug_Zed { get; set; }
        public double PrimSpaltzugZug_Asw { get; set; }
        public double PrimSpaltzugDruck_Asw { get; set; }
        public double SecSpaltzugZug_Zed { get; set; }
        public double SecSpaltzugZug_Asw { get; set; }
        public double SecSpaltzugDruck_Zed { get; set; }
        public double SecSpaltzugDruck_Asw { get; set; }
        /// <summary>
        /// None of the bolt-distance sums or maxima is part of the XML block.
        /// </summary>
        public double SummeSchraubenabstand_SaijZug { get; set; }
        public double SummeSchraubenabstand_SaijDruck { get; set; }
        public double MaxSchraubenabstand_aijMaxZug { get; set; }
        public double MaxSchraubenabstand_aijMaxDruck { get; set; }
        public double SpaltzugZug_Dsw { get; set; }
        /// <summary>
        /// These counts and AnzahlReihen are ints; SetXMLValues reads them with 1 as the default
        /// argument, while Clear sets them to 0.
        /// </summary>
        public int PrimSpaltzugZug_Nsw { get; set; }
        public int PrimSpaltzugDruck_Nsw { get; set; }

        public int SecSpaltzugZug_Nsw { get; set; }
        public int SecSpaltzugDruck_Nsw { get; set; }
        public double Spaltzug_Ds2 { get; set; }
        public double Stirrup_B { get; set; }
        public double Stirrup_H { get; set; }
        public int AnzahlReihen { get; set; }
        /// <summary>
        /// FbRd and BpRd are written to and read from XML, but E1, E2, P1 and P2 between them are
        /// not.
        /// </summary>
        public double FbRd { get; set; }
        public double E1 { get; set; }
        public double E2 { get; set; }
        public double P1 { get; set; }
        public double P2 { get; set; }
        public double Lochleibung_Beta { get; set; }
        public double BpRd { get; set; }
        public double Durchstanz_Beta { get; set; }
        public int AnzahlLaengsEdge { get; set; }
        public int AnzahlLaengsBetween { get; set; }
        public bool MuffenstaebeUntenAenderbar { get; set; }
        /// <summary>
        /// No value from here to Comment, MuffenstaebeUntenAenderbar included, is part of the XML
        /// block.
        /// </summary>
        public double Ausmitte_Ea { get; set; }
        public double StatischeHoehe_Z { get; set; }
        public double Randabstand_Zs1 { get; set; }
        public double Randabstand_Zs2 { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// True when Beta (set above 1 where a catalogue limit is exceeded) or any of the four
        /// utilisation ratios exceeds 1.0; a ratio of exactly 1.0 still passes. The other ratios
        /// and the forces are not considered. After Clear all ratios are 0, so a cleared object
        /// reports not failed.
        /// </summary>
        public bool IsFailed
        {
            get
            {
                // Example: with Beta 0.8, LokalerBetonausbruch_Beta 0.95 and Betonkantenbruch_Beta
                // 1.02, the third test is false and the getter returns true even though the others
                // pass. A NaN in any of the five also returns true, because a comparison with NaN
                // is always false.
                if (Beta <= 1.0 &&
                    LokalerBetonausbruch_Beta <= 1.0 &&
                    Betonkantenbruch_Beta <= 1.0 &&
                    Durchstanz_Beta <= 1.0 &&
                    Lochleibung_Beta <= 1.0)
                    return false;
                else
                    return true;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Counts are set to 0 here, whereas a load from a block that lacks them passes 1 as the
        /// default for the same counts. Comment becomes an empty string, not null.
        /// </summary>
        public void Clear()
        {
            ReqVerankerungslaengeSH = 0.0;
            ReqVerankerungslaengeS = 0.0;
            ReqVerankerungslaengeSBX = 0.0;
            ReqVerankerungslaengeSBY = 0.0;
            Biegrollendurchmesser = 0.0;
            TatStablaenge = 0.0;
            TatStablaengeSH = 0.0;
            TatStablaengeS = 0.0;
            TatStablaengeSBX = 0.0;
            TatStablaengeSBY = 0.0;
            Zuggurtkraft_Zed = 0.0;
            Druckgurtkraft_Ded = 0.0;
            Druckgurtkraft_Zed = 0.0;
            VorhZugkraft_N = 0.0;
            VorhQuerkraft_V = 0.0;
            Querkraft_Vfredinf = 0.0;
            Querkraft_Vfredsup = 0.0;
            MinA11 = 0.0;
            Reibungsanteil_Vfredinf = 0.0;
            Reibungsanteil_Vfredsup = 0.0;
            LokalerBetonausbruch_Vrd = 0.0;
            LokalerBetonausbruch_Beta = 0.0;
            Betonkantenbruch_Ved = 0.0;
            Betonkantenbruch_Vrd = 0.0;
            Betonkantenbruch_Beta = 0.0;
            PrimSpaltzug_Zed = 0.0;
            PrimSpaltzugZug_Asw = 0.0;
            PrimSpaltzugDruck_Asw = 0.0;
            SecSpaltzugZug_Zed = 0.0;
            SecSpaltzugZug_Asw = 0.0;
            SecSpaltzugDruck_Zed = 0.0;
            SecSpaltzugDruck_Asw = 0.0;
            SummeSchraubenabstand_SaijZug = 0.0;
            SummeSchraubenabstand_SaijDruck = 0.0;
            MaxSchraubenabstand_aijMaxZug = 0.0;
            MaxSchraubenabstand_aijMaxDruck = 0.0;
            SpaltzugZug_Dsw = 0.0;
            PrimSpaltzugZug_Nsw = 0;
            PrimSpaltzugDruck_Nsw = 0;
            SecSpaltzugZug_Nsw = 0;
            SecSpaltzugDruck_Nsw = 0;
            AnzahlLaengsEdge = 0;
            AnzahlLaengsBetween = 0;
            AnzahlReihen = 0;
            FbRd = 0.0;
            E1 = 0.0;
            E2 = 0.0;
            P1 = 0.0;
            P2 = 0.0;
            Lochleibung_Beta = 0.0;
            BpRd = 0.0;
            Durchstanz_Beta = 0.0;
            Ausmitte_Ea = 0.0;
            StatischeHoehe_Z = 0.0;
            Randabstand_Zs1 = 0.0;
            Randabstand_Zs2 = 0.0;
            Beta = 0.0;
            Comment = "";
        }
        #endregion

        #region IDataXMLValues Member
        /// <summary>
        /// Builds the XML by plain string appending: one HSCBCALVAL element with one child per
        /// value, each made by HDFrame.XML.ValueString. The values are formatted with the current
        /// culture's number format. Lengths and forces keep one decimal, so a TatStablaenge of
        /// 1234.56 is written as 1234.6 and that precision is lost on a save.
        /// </summary>
        public string GetXMLValues()
        {
            var sb = new StringBuilder();

            // The element names written here are exactly the ones SetXMLValues looks up, so
            // renaming one on either side means the load no longer finds that value.
            sb.Append("<HSCBCALVAL>");
            sb.Append(HDFrame.XML.ValueString("TatStablaenge", TatStablaenge.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("TatStablaengeSH", TatStablaengeSH.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("TatStablaengeS", TatStablaengeS.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("TatStablaengeSBX", TatStablaengeSBX.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("TatStablaengeSBY", TatStablaengeSBY.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("PrimSpaltzugZug_Nsw", PrimSpaltzugZug_Nsw.ToString()));
            sb.Append(HDFrame.XML.ValueString("PrimSpaltzugDruck_Nsw", PrimSpaltzugDruck_Nsw.ToString()));
            sb.Append(HDFrame.XML.ValueString("SecSpaltzugZug_Nsw", SecSpaltzugZug_Nsw.ToString()));
            sb.Append(HDFrame.XML.ValueString("SecSpaltzugDruck_Nsw", SecSpaltzugDruck_Nsw.ToString()));
            // SpaltzugZug_Dsw uses the default ToString, so unlike the forces around it, it keeps
            // all its digits.
            sb.Append(HDFrame.XML.ValueString("SpaltzugZug_Dsw", SpaltzugZug_Dsw.ToString()));
            sb.Append(HDFrame.XML.ValueString("AnzahlReihen", AnzahlReihen.ToString()));
            sb.Append(HDFrame.XML.ValueString("Zuggurtkraft_Zed", Zuggurtkraft_Zed.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("Druckgurtkraft_Ded", Druckgurtkraft_Ded.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("Druckgurtkraft_Zed", Druckgurtkraft_Zed.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("VorhZugkraft_N", VorhZugkraft_N.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("VorhQuerkraft_V", VorhQuerkraft_V.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("Querkraft_Vfredinf", Querkraft_Vfredinf.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("Querkraft_Vfredsup", Querkraft_Vfredsup.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("AnzahlLaengsEdge", AnzahlLaengsEdge.ToString()));
            sb.Append(HDFrame.XML.ValueString("AnzahlLaengsBetween", AnzahlLaengsBetween.ToString()));
            // From here on two decimals are used, so a ratio of 0.876 is written as 0.88.
            sb.Append(HDFrame.XML.ValueString("LokalerBetonausbruch_Vrd", LokalerBetonausbruch_Vrd.ToString("0.00")));
            sb.Append(HDFrame.XML.ValueString("LokalerBetonausbruch_Beta", LokalerBetonausbruch_Beta.ToString("0.00")));
            sb.Append(HDFrame.XML.ValueString("Betonkantenbruch_Ved", Betonkantenbruch_Ved.ToString("0.00")));
            sb.Append(HDFrame.XML.ValueString("Betonkantenbruch_Vrd", Betonkantenbruch_Vrd.ToString("0.00")));
            sb.Append(HDFrame.XML.ValueString("Betonkantenbruch_Beta", Betonkantenbruch_Beta.ToString("0.00")));
            sb.Append(HDFrame.XML.ValueString("FbRd", FbRd.ToString("0.00")));
            sb.Append(HDFrame.XML.ValueString("Lochleibung_Beta", Lochleibung_Beta.ToString("0.00")));
            sb.Append(HDFrame.XML.ValueString("BpRd", BpRd.ToString("0.00")));
            sb.Append(HDFrame.XML.ValueString("Durchstanz_Beta", Durchstanz_Beta.ToString("0.00")));

            sb.Append("</HSCBCALVAL>");
            return sb.ToString();
        }

        /// <summary>
        /// Expects the node that contains the HSCBCALVAL element, not that element itself, because
        /// the lookup below searches the given node's children. A null node or a missing block
        /// returns early and leaves every property unchanged.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;

            xmlNode = xmlNode.SelectSingleNode("HSCBCALVAL");
            if (xmlNode == null)
                return;

            // Each child is found by its element name, so the order of the elements in the file
            // does not matter. The third argument is the default handed to
            // HDFrame.XML.GetAttributes: 0.0 for the lengths and forces.
            TatStablaenge = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("TatStablaenge"), "value", 0.0);
            TatStablaengeSH = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("TatStablaengeSH"), "value", 0.0);
            TatStablaengeS = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("TatStablaengeS"), "value", 0.0);
            TatStablaengeSBX = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("TatStablaengeSBX"), "value", 0.0);
            TatStablaengeSBY = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("TatStablaengeSBY"), "value", 0.0);
            // The four bar counts pass 1 as their default here, unlike the 0 that Clear gives
            // them.
            PrimSpaltzugZug_Nsw = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("PrimSpaltzugZug_Nsw"), "value", 1);
            PrimSpaltzugDruck_Nsw = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("PrimSpaltzugDruck_Nsw"), "value", 1);
            SecSpaltzugZug_Nsw = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("SecSpaltzugZug_Nsw"), "value", 1);
            SecSpaltzugDruck_Nsw = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("SecSpaltzugDruck_Nsw"), "value", 1);
            // SpaltzugZug_Dsw passes 10 and AnzahlReihen 1 as the default, while AnzahlLaengsEdge
            // and AnzahlLaengsBetween below pass 0.
            SpaltzugZug_Dsw = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("SpaltzugZug_Dsw"), "value", 10);
            AnzahlReihen = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("AnzahlReihen"), "value", 1);
            Zuggurtkraft_Zed = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Zuggurtkraft_Zed"), "value", 0.0);
            Druckgurtkraft_Ded = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Druckgurtkraft_Ded"), "value", 0.0);
            Druckgurtkraft_Zed = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Druckgurtkraft_Zed"), "value", 0.0);
            VorhZugkraft_N = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("VorhZugkraft_N"), "value", 0.0);
            VorhQuerkraft_V = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("VorhQuerkraft_V"), "value", 0.0);
            Querkraft_Vfredinf = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Querkraft_Vfredinf"), "value", 0.0);
            Querkraft_Vfredsup = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Querkraft_Vfredsup"), "value", 0.0);
            AnzahlLaengsEdge = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("AnzahlLaengsEdge"), "value", 0);
            AnzahlLaengsBetween = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("AnzahlLaengsBetween"), "value", 0);
            LokalerBetonausbruch_Vrd = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("LokalerBetonausbruch_Vrd"), "value", 0.0);
            // Four of the ratios loaded here feed IsFailed. Beta is not among the loaded values,
            // so after a load the test still uses whatever Beta the object held before.
            LokalerBetonausbruch_Beta = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("LokalerBetonausbruch_Beta"), "value", 0.0);
            Betonkantenbruch_Ved = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Betonkantenbruch_Ved"), "value", 0.0);
            Betonkantenbruch_Vrd = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Betonkantenbruch_Vrd"), "value", 0.0);
            Betonkantenbruch_Beta = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Betonkantenbruch_Beta"), "value", 0.0);
            FbRd = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("FbRd"), "value", 0.0);
            Lochleibung_Beta = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Lochleibung_Beta"), "value", 0.0);
            BpRd = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("BpRd"), "value", 0.0);
            Durchstanz_Beta = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("Durchstanz_Beta"), "value", 0.0);
        }
        #endregion
    }
}
