/*
 * Carries the dimensions, product data, input values and check result for one threaded coupler
 * connection, and persists them in two ways. Formatter serialization goes through ISerializable:
 * GetObjectData writes every property under a named key, and the protected constructor reads the
 * same keys back, so both key lists must change together. The XML path in GetXMLValues and
 * SetXMLValues covers only a subset: diameter, type, material, finish, factor, check result, two
 * stirrup values, the counts and the two chord point lists. When loading, it leaves all other
 * properties untouched. Each constructor provides the two point lists, either as new lists or as
 * taken from the stream.
 */
using HDFrame;
using EVNODOR.Contracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace EVNODOR.Project
{
    /// <summary>
    /// Because the class implements ISerializable, the formatter calls GetObjectData and the
    /// protected constructor instead of copying fields on its own.
    /// </summary>
    [Serializable]
    public class CHSCB_Data : NotifyPropertyChanged, EVNODOR.Contracts.IHSCB_Data, ISerializable
    {
        private int myDurchmesser;
        private float myMuffenlaenge;
        private float mySchluesselweite;

        private float myMinX4ds;

        private float myMinX10ds;
        private float myMinRandabstand10ds;

        private float myMinX15ds;
        private float myMinRandabstand15ds;

        /// <summary>
        /// Type starts as Standard, and SetXMLValues uses the same value as its default when
        /// reading the Type element.
        /// </summary>
        private EVNODOR.Contracts.EHSCBType myType = EVNODOR.Contracts.EHSCBType.Standard;
        private string myMaterial = "";
        private string myFinish = "";
        /// <summary>
        /// Alpha1 starts at 1.0 in a new instance, while the default that SetXMLValues passes for
        /// the Alpha1 element is 0.
        /// </summary>
        private float myAlpha1 = 1.0f;
        //Mit dem Abminderungsbeiwert as lässt sich der Abstand der Bügelbewehrung zum Rand berücksichtigen
        //Tabelle 2-9 sagt aber wohl der einfachheit halber at=1.0 im Falle der minimalen randabstände
        //Tabelle 3.1 listet keinen randabstand bis durchmesser 24, es wird also auch dort von at=1.0 angenommen.
        //Spaltrisse müssen dennoch mit berücksichtig werden
        private string myZuggurtbezeichnung = "";
        private string myDruckgurtbezeichnung = "";


        private double myMaxZugkraft_Frd;
        private bool myNachweis;
        private float myRandabstandBeton;
        private float myAchsAbstand;
        private float myRandabstand;
        private float myLochdurchmesser;
        private float myXb;

        private float mydsw2;
        private float mydsledge;
        private float mydslbetween;
        private float myBuegelDiameter;
        private float myBuegelQuerschnitt;

        private int myAnzahlZuggurt;
        private int myAnzahlDruckgurt;

        private float myLaengsbewehrung;

        private float myBColMin;
        private float myHColMin;
        private float myMinBarLength;

        private float myFussbreite;
        private float myFusshoehe;

        /// <summary>
        /// Tension-chord points are held as doubles and compression-chord points as ints. In XML,
        /// each entry becomes its own element with the list's name.
        /// </summary>
        List<double> myZuggurtPts;
        List<int> myDruckgurtPts;

        private float myMaxEinschraubtief;
        private float myMinEinschraubtief;
        private float myMaxFpr;
        private float myEckMassMinE;
        private float myNennMassS;
        private string myGewinde="";
        private string myFIItemNo="";
        private float myDiscT;
        /// <summary>
        /// Creates empty point lists, so SetXMLValues can append to them directly and GetXMLValues
        /// can iterate them right after construction.
        /// </summary>
        public CHSCB_Data()
        {
            this.myZuggurtPts = new List<double>();
            this.myDruckgurtPts = new List<int>();
        }
        /// <summary>
        /// Copies each value from another IHSCB_Data through the property setters.
        /// Zuggurtbezeichnung and Druckgurtbezeichnung are not read from the source and stay empty.
        /// Passing null throws NullReferenceException on the first read.
        /// </summary>
        public CHSCB_Data(EVNODOR.Contracts.IHSCB_Data data)
        {
            this.Durchmesser = data.Durchmesser;
            this.Muffenlaenge = data.Muffenlaenge;
            this.MuffenSchluesselweite = data.MuffenSchluesselweite;

            this.MinX4ds = data.MinX4ds;

            this.MinX10ds = data.MinX10ds;
            this.MinRandabstand10ds = data.MinRandabstand10ds;

            this.MinX15ds = data.MinX15ds;
            this.MinRandabstand15ds = data.MinRandabstand15ds;

            this.Type = data.Type;
            this.Material = data.Material;
            this.Finish = data.Finish;
            this.Alpha1 = data.Alpha1;

            this.MaxZugkraft_Frd = data.MaxZugkraft_Frd;
            this.Nachweis = data.Nachweis;

            this.RandabstandBeton = data.RandabstandBeton;
            this.AchsAbstand = data.AchsAbstand;
            this.Randabstand = data.Randabstand;
            this.Lochdurchmesser = data.Lochdurchmesser;
            this.Xb = data.Xb;
            this.Dsw2 = data.Dsw2;
            this.DslEdge = data.DslEdge;
            this.DslBetween = data.DslBetween;
            this.BuegelDiameter = data.BuegelDiameter;
            this.BuegelQuerschnitt = data.BuegelQuerschnitt;
            this.AnzahlZuggurt = data.AnzahlZuggurt;
            this.AnzahlDruckgurt = data.AnzahlDruckgurt;

            this.Laengsbewehrung = data.Laengsbewehrung;

            this.BColMin = data.BColMin;
            this.HColMin = data.HColMin;
            this.MinBarLength = data.MinBarLength;

            this.Fussbreite = data.Fussbreite;
            this.Fusshoehe = data.Fusshoehe;

            this.MaxEinschraubtief = data.MaxEinschraubtief;
            this.MinEinschraubtief = data.MinEinschraubtief;
            this.MaxFpr = data.MaxFpr;
            this.EckMassMinE = data.EckMassMinE;
            this.NennMassS = data.NennMassS;
            this.Gewinde = data.Gewinde;
            this.FIItemNo = data.FIItemNo;

            this.DiscT = data.DiscT;
            // The points go into new lists, and their elements are value types, so later changes
            // to either object's lists do not affect the other. A null list on the source makes
            // AddRange throw ArgumentNullException.
            this.myZuggurtPts = new List<double>();
            this.myZuggurtPts.AddRange(data.ZuggurtPts);
            this.myDruckgurtPts = new List<int>();
            this.myDruckgurtPts.AddRange(data.DruckgurtPts);
        }

        /// <summary>
        /// Reads back each key written by GetObjectData, using the same names. If a key is renamed
        /// on one side only, GetValue throws SerializationException for that key and the object
        /// cannot be loaded.
        /// </summary>
        protected CHSCB_Data(SerializationInfo info, StreamingContext context)
        {
            Durchmesser = (int)info.GetValue("Durchmesser", typeof(int));
            Muffenlaenge = (float)info.GetValue("Muffenlaenge", typeof(float));
            MuffenSchluesselweite = (float)info.GetValue("MuffenSchluesselweite", typeof(float));

            MinX4ds = (float)info.GetValue("MinX4ds", typeof(float));

            MinX10ds = (float)info.GetValue("MinX10ds", typeof(float));
            MinRandabstand10ds = (float)info.GetValue("MinRandabstand10ds", typeof(float));

            MinX15ds = (float)info.GetValue("MinX15ds", typeof(float));
            MinRandabstand15ds = (float)info.GetValue("MinRandabstand15ds", typeof(float));

            Type = (EHSCBType)info.GetValue("Type", typeof(EHSCBType));
            Material = info.GetString("Material");
            Finish = info.GetString("Finish");
            Alpha1 = (float)info.GetValue("Alpha1", typeof(float));

            Zuggurtbezeichnung = info.GetString("Zuggurtbezeichnung");
            Druckgurtbezeichnung = info.GetString("Druckgurtbezeichnung");

            MaxZugkraft_Frd = (float)info.GetValue("MaxZugkraft_Frd", typeof(float));
            Nachweis = (bool)info.GetValue("Nachweis", typeof(bool));

            RandabstandBeton = (float)info.GetValue("RandabstandBeton", typeof(float));
            AchsAbstand = (float)info.GetValue("AchsAbstand", typeof(float));
            Randabstand = (float)info.GetValue("Randabstand", typeof(float));
            Lochdurchmesser = (float)info.GetValue("Lochdurchmesser", typeof(float));
            Xb = (float)info.GetValue("Xb", typeof(float));
            Dsw2 = (float)info.GetValue("Dsw2", typeof(float));
            DslEdge = (float)info.GetValue("DslEdge", typeof(float));
            DslBetween = (float)info.GetValue("DslBetween", typeof(float));
            BuegelDiameter = (float)info.GetValue("BuegelDiameter", typeof(float));
            BuegelQuerschnitt = (float)info.GetValue("BuegelQuerschnitt", typeof(float));
            AnzahlZuggurt = (int)info.GetValue("AnzahlZuggurt", typeof(int));
            AnzahlDruckgurt = (int)info.GetValue("AnzahlDruckgurt", typeof(int));

            Laengsbewehrung = (float)info.GetValue("Laengsbewehrung", typeof(float));

            BColMin = (float)info.GetValue("BColMin", typeof(float));
            HColMin = (float)info.GetValue("HColMin", typeof(float));
            MinBarLength = (float)info.GetValue("MinBarLength", typeof(float));

            Fussbreite = (float)info.GetValue("Fussbreite", typeof(float));
            Fusshoehe = (float)info.GetValue("Fusshoehe", typeof(float));

            MaxEinschraubtief = (float)info.GetValue("MaxEinschraubtief", typeof(float));
            MinEinschraubtief = (float)info.GetValue("MinEinschraubtief", typeof(float));
            MaxFpr = (float)info.GetValue("MaxFpr", typeof(float));
            EckMassMinE = (float)info.GetValue("EckMassMinE", typeof(float));
            NennMassS = (float)info.GetValue("NennMassS", typeof(float));
            Gewinde = info.GetString("Gewinde");
            FIItemNo = info.GetString("FIItemNo");

            DiscT = (float)info.GetValue("DiscT", typeof(float));

            // The lists are taken as deserialized objects rather than rebuilt. An object stored
            // with a list set to null therefore comes back with that list null.
            myZuggurtPts = (List<double>)info.GetValue("ZuggurtPts", typeof(List<double>));
            myDruckgurtPts = (List<int>)info.GetValue("DruckgurtPts", typeof(List<int>));

        }
        //non-functional properties come from reinforcement
        public int Durchmesser { get => myDurchmesser; set => myDurchmesser = value; } //H25 aus Bewehrung
        /// <summary>
        /// The coupler's own dimensions and the MinX and MinRandabstand values are kept by the
        /// formatter path but are not written by GetXMLValues.
        /// </summary>
        public float Muffenlaenge { get => myMuffenlaenge; set => myMuffenlaenge = value; }
        public float MuffenSchluesselweite { get => mySchluesselweite; set => mySchluesselweite = value; }
        public float MinX4ds { get => myMinX4ds; set => myMinX4ds = value; }

        public float MinX10ds { get => myMinX10ds; set => myMinX10ds = value; }
        public float MinRandabstand10ds { get => myMinRandabstand10ds; set => myMinRandabstand10ds = value; }

        public float MinX15ds { get => myMinX15ds; set => myMinX15ds = value; }
        public float MinRandabstand15ds { get => myMinRandabstand15ds; set => myMinRandabstand15ds = value; }
        //functional properties come from beam solver and given by user
        public EHSCBType Type { get => myType; set => myType = value; }
        public string Material { get => myMaterial; set => myMaterial = value; }
        public string Finish { get => myFinish; set => myFinish = value; }
        public float Alpha1 { get => myAlpha1; set => myAlpha1 = value; }
        public double MaxZugkraft_Frd { get => myMaxZugkraft_Frd; set => myMaxZugkraft_Frd = value; } //2.c.
        public bool Nachweis { get => myNachweis; set => myNachweis = value; } //2.g.
        /// <summary>
        /// The chord designations are kept only by the formatter path. Neither the copy constructor
        /// nor the XML methods carry them.
        /// </summary>
        public string Zuggurtbezeichnung { get => myZuggurtbezeichnung; set => myZuggurtbezeichnung = value; }
        public string Druckgurtbezeichnung { get => myDruckgurtbezeichnung; set => myDruckgurtbezeichnung = value; }
        #region Eingangswerte Liste für Kalkulation
        public float RandabstandBeton { get => myRandabstandBeton; set => myRandabstandBeton = value; } //2.a.
        public float AchsAbstand { get => myAchsAbstand; set => myAchsAbstand = value; } //2.a.
        public float Randabstand { get => myRandabstand; set => myRandabstand = value; }   //2.a.
        public float Lochdurchmesser { get => myLochdurchmesser; set => myLochdurchmesser = value; } //2.b.
        public float Xb { get => myXb; set => myXb = value; } //2.b.
        public float Dsw2 { get => mydsw2; set => mydsw2 = value; } //2.b.
        public float DslEdge { get => mydsledge; set => mydsledge = value; } //2.c.
        public float DslBetween { get => mydslbetween; set => mydslbetween = value; } //2.c.
        public float BuegelDiameter { get => myBuegelDiameter; set => myBuegelDiameter = value; } //2.c.
        public float BuegelQuerschnitt { get => myBuegelQuerschnitt; set => myBuegelQuerschnitt = value; } //2.d.
        public int AnzahlZuggurt { get => myAnzahlZuggurt; set => myAnzahlZuggurt = value; } //2.d.
        public int AnzahlDruckgurt { get => myAnzahlDruckgurt; set => myAnzahlDruckgurt = value; } //2.d.
        public float Laengsbewehrung { get => myLaengsbewehrung; set => myLaengsbewehrung = value; } //2.d.
        public float BColMin { get => myBColMin; set => myBColMin = value; } //2.d.
        public float HColMin { get => myHColMin; set => myHColMin = value; } //2.d.
        public List<double> ZuggurtPts { get => myZuggurtPts; set => myZuggurtPts = value; } //2.d.
        public List<int> DruckgurtPts { get => myDruckgurtPts; set => myDruckgurtPts = value; } //2.d.
        public float MinBarLength { get => myMinBarLength; set => myMinBarLength = value; }
        public float Fussbreite { get => myFussbreite; set => myFussbreite = value; }
        public float Fusshoehe { get => myFusshoehe; set => myFusshoehe = value; }
        #endregion

        //ergänzende Infos aus dem Produktblatt
        public float MaxEinschraubtief { get => myMaxEinschraubtief; set => myMaxEinschraubtief = value; }
        /// <summary>
        /// Like the rest of this product-sheet group, these values are stored only by the formatter
        /// path; GetXMLValues does not write them.
        /// </summary>
        public float MinEinschraubtief { get => myMinEinschraubtief; set => myMinEinschraubtief = value; }
        public float MaxFpr { get => myMaxFpr; set => myMaxFpr = value; }
        public float EckMassMinE { get => myEckMassMinE; set => myEckMassMinE = value; }
        public float NennMassS { get => myNennMassS; set => myNennMassS = value; }
        public string Gewinde { get => myGewinde; set => myGewinde = value; }
        public string FIItemNo { get => myFIItemNo; set => myFIItemNo = value; }
        public float DiscT { get => myDiscT; set => myDiscT = value; }

        /// <summary>
        /// Writes every property under a key equal to its name, which is the set the protected
        /// constructor reads. SetType(GetType()) records the runtime type, so the formatter
        /// recreates a derived class as itself, which needs that class's own serialization
        /// constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(this.GetType());
            info.AddValue("Durchmesser", Durchmesser);
            info.AddValue("Muffenlaenge", Muffenlaenge);
            info.AddValue("MuffenSchluesselweite", MuffenSchluesselweite);

            info.AddValue("MinX4ds", MinX4ds);

            info.AddValue("MinX10ds", MinX10ds);
            info.AddValue("MinRandabstand10ds", MinRandabstand10ds);

            info.AddValue("MinX15ds", MinX15ds);
            info.AddValue("MinRandabstand15ds", MinRandabstand15ds);

            info.AddValue("Type", Type);
            info.AddValue("Material", Material);
            info.AddValue("Finish", Finish);
            info.AddValue("Alpha1", Alpha1);

            info.AddValue("Zuggurtbezeichnung", Zuggurtbezeichnung);
            info.AddValue("Druckgurtbezeichnung", Druckgurtbezeichnung);

            info.AddValue("MaxZugkraft_Frd", MaxZugkraft_Frd);
            info.AddValue("Nachweis", Nachweis);
            info.AddValue("RandabstandBeton", RandabstandBeton);
            info.AddValue("AchsAbstand", AchsAbstand);
            info.AddValue("Randabstand", Randabstand);
            info.AddValue("Lochdurchmesser", Lochdurchmesser);
            info.AddValue("Xb", Xb);
            info.AddValue("Dsw2", Dsw2);
            info.AddValue("DslEdge", DslEdge);
            info.AddValue("DslBetween", DslBetween);
            info.AddValue("BuegelDiameter", BuegelDiameter);
            info.AddValue("BuegelQuerschnitt", BuegelQuerschnitt);
            info.AddValue("AnzahlZuggurt", AnzahlZuggurt);
            info.AddValue("AnzahlDruckgurt", AnzahlDruckgurt);
            info.AddValue("Laengsbewehrung", Laengsbewehrung);
            info.AddValue("BColMin", BColMin);
            info.AddValue("HColMin", HColMin);
            info.AddValue("MinBarLength", MinBarLength);

            info.AddValue("Fussbreite", Fussbreite);
            info.AddValue("Fusshoehe", Fusshoehe);

            info.AddValue("MaxEinschraubtief", MaxEinschraubtief);
            info.AddValue("MinEinschraubtief", MinEinschraubtief);
            info.AddValue("MaxFpr", MaxFpr);
            info.AddValue("EckMassMinE", EckMassMinE);
            info.AddValue("NennMassS", NennMassS);
            info.AddValue("Gewinde", Gewinde);
            info.AddValue("FIItemNo", FIItemNo);
            
            info.AddValue("DiscT", DiscT);
            // The lists are added as whole objects, and the formatter stores them together with
            // their elements.
            info.AddValue("ZuggurtPts", ZuggurtPts);
            info.AddValue("DruckgurtPts", DruckgurtPts);
        }
        /// <summary>
        /// Builds the HSCB_Data element text by appending one XML.ValueString per value. The
        /// element names must match the names SetXMLValues looks up, including MaxZugkraftFrd
        /// without an underscore and the lower-case dsw2 and dslbetween.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<HSCB_Data>");
            sb.Append(XML.ValueString("Durchmesser", Durchmesser.ToString()));
            sb.Append(XML.ValueString("Type", Type.ToString()));
            sb.Append(XML.ValueString("Material", Material));
            sb.Append(XML.ValueString("Finish", Finish));
            // Format "F" uses the current culture's default number of decimals, while "F2" fixes
            // two decimals. For example, 1234.567 is written as 1234.57 in a culture with a period
            // separator.
            sb.Append(XML.ValueString("Alpha1", Alpha1.ToString("F")));
            sb.Append(XML.ValueString("MaxZugkraftFrd", MaxZugkraft_Frd.ToString("F2")));
            sb.Append(XML.ValueString("Nachweis", Nachweis.ToString()));
            // The "#" format drops all decimals after rounding, so a Dsw2 of 6.4 is written as 6,
            // and a value of 0 gives an empty string.
            sb.Append(XML.ValueString("dsw2", Dsw2.ToString("#")));
            sb.Append(XML.ValueString("dslbetween", DslBetween.ToString("#")));
            sb.Append(XML.ValueString("AnzahlZuggurt", AnzahlZuggurt.ToString()));
            sb.Append(XML.ValueString("AnzahlDruckgurt", AnzahlDruckgurt.ToString()));
            // Each list entry becomes its own ZuggurtPts element, in list order. Invariant culture
            // keeps a value such as 12.5 written as 12.5 whatever the current culture's decimal
            // separator is.
            foreach (double value in ZuggurtPts) sb.Append(XML.ValueString("ZuggurtPts", value.ToString(CultureInfo.InvariantCulture)));
            // Each compression-chord entry likewise becomes a separate DruckgurtPts element, in
            // list order.
            foreach (int value in DruckgurtPts) sb.Append(XML.ValueString("DruckgurtPts", value.ToString()));
            sb.Append("</HSCB_Data>");

            return sb.ToString();
        }
        /// <summary>
        /// Expects the parent of the HSCB_Data element, not the element itself. It selects the
        /// child named HSCB_Data and returns without any change if either node is missing. The
        /// values are written straight into the backing fields, and the third argument of each XML
        /// call is the default passed for that entry.
        /// </summary>
        public void SetXMLValues(System.Xml.XmlNode xmlNode)
        {
            //check if node exists
            if (xmlNode == null) return;
            xmlNode = xmlNode.SelectSingleNode("HSCB_Data");
            if (xmlNode == null) return;

            //read HSCB_Data values
            myDurchmesser  = XML.GetAttributes<int>(xmlNode.SelectSingleNode("Durchmesser"), "value", 0);
            myType = XML.ParseEnum<EHSCBType>(xmlNode.SelectSingleNode("Type"), "value", EHSCBType.Standard);
            myMaterial = XML.GetAttributes<string>(xmlNode.SelectSingleNode("Material"), "value", "");
            myFinish = XML.GetAttributes<string>(xmlNode.SelectSingleNode("Finish"), "value", "");
            myAlpha1 = XML.GetAttributes<float>(xmlNode.SelectSingleNode("Alpha1"), "value", 0f);
            // The value is written with two decimals, so a stored 123.456 is read back as 123.46.
            myMaxZugkraft_Frd = XML.GetAttributes<float>(xmlNode.SelectSingleNode("MaxZugkraftFrd"), "value", 0);
            myNachweis = XML.GetAttributes<bool>(xmlNode.SelectSingleNode("Nachweis"), "value", false);
            // The defaults 6 and 10 for dsw2 and dslbetween are the only nonzero numeric defaults
            // among these scalar reads.
            mydsw2 = XML.GetAttributes<float>(xmlNode.SelectSingleNode("dsw2"), "value", 6);
            mydslbetween = XML.GetAttributes<float>(xmlNode.SelectSingleNode("dslbetween"), "value", 10);
            myAnzahlZuggurt = XML.GetAttributes<int>(xmlNode.SelectSingleNode("AnzahlZuggurt"), "value", 0);
            myAnzahlDruckgurt = XML.GetAttributes<int>(xmlNode.SelectSingleNode("AnzahlDruckgurt"), "value", 0);
            // Points are appended to the existing lists, which are not cleared first. Loading into
            // a fresh instance gives exactly the stored points. Loading into an instance that
            // already has points keeps the old points ahead of the new ones.
            var nodes = xmlNode.SelectNodes("ZuggurtPts");
            // With no ZuggurtPts elements, no tension-chord points are added and DruckgurtPts is still read.
            if (nodes != null)
                for (int i = 0; i < nodes.Count; i++) myZuggurtPts.Add(XML.GetAttributes<double>(nodes[i], "value", 0));
            nodes = xmlNode.SelectNodes("DruckgurtPts");
            // With no DruckgurtPts elements the method returns here, leaving that list as it was.
            if (nodes == null || nodes.Count == 0) return;
            // The default for a compression-chord entry is 1, while tension-chord entries use 0.
            for (int i = 0; i < nodes.Count; i++) myDruckgurtPts.Add(XML.GetAttributes<int>(nodes[i], "value", 1));
        }
    }
}
