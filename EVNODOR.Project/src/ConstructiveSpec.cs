/*
 * Holds the constructive input for one corbel (concrete grade, cover, loop and stirrup dimensions,
 * exposure class, application type and several switches) and reports each change through
 * firePropertyChanged with old and new values. Lengths and the bearing pressure live in
 * measurement objects. The setters hook each object's own PropertyChanged event to
 * OnPropertyChanged, so edits made inside those objects also surface from this spec. The same
 * state is persisted two ways: binary serialization through GetObjectData and the matching
 * protected constructor, and an XML text written by GetXMLValues and read back by SetXMLValues.
 * Equals compares specs by that XML text, and MinCvBst derives a cover in millimetres from the
 * exposure class, bar diameters and ReducedDeltaCdev.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Xml;

using HDFrame;
using HDFrame.Data;
using HDFrame.Measurement;

using EVNODOR.Contracts;

namespace EVNODOR.Project
{
    /// <summary>
    /// Because it is marked serializable and implements ISerializable, the formatter uses
    /// GetObjectData and the protected constructor below instead of copying fields, so the two must
    /// keep the same keys and types.
    /// </summary>
    [Serializable]
    class ConstructiveSpec : 
        NotifyPropertyChanged,
        IConstructiveSpec,
        IDataXMLValues,
        ISerializable
    {
        /// <summary>
        /// Builds a spec with default values. Each property is assigned through its setter, so the
        /// measurement objects are created and hooked before their millimetre values are filled in
        /// at the end.
        /// </summary>
        public ConstructiveSpec()
            : base()
        {
            // Equal to the field initializer of concrete, so this assignment passes the setter's
            // equality check without raising a change.
            Concrete = "C30/37";
            // Each measurement object is created with the name of the property that holds it; its
            // numeric value is set further down in an explicit unit.
            Cnom = new MeasurementProperty<Linear>("Cnom");
            ColReCount1 = 2;
            ColReCount2 = 2;
            ColReDs = new MeasurementProperty<Linear>("ColReDs");
            CorbelType = "M";
            DAnker = new MeasurementProperty<Linear>("DAnker");
            Dsw = new MeasurementProperty<Linear>("Dsw");
            Sw = new MeasurementProperty<Linear>("Sw");

            SwShear = new MeasurementProperty<Linear>("SwShear");
            Head = "V";
            EVNODORLayer = 1;
            IsDoubleCorbel = false;
            Wk = 0.4;            
            // BondCondition and ReducedDeltaCdev start at 0; MinCvBst reacts only when
            // ReducedDeltaCdev equals 1.
            BondCondition = 0;
            // With XC3 and the other defaults below, MinCvBst yields 35 mm.
            Expositionsklasse = EExposureClass.XC3_Structure_outdoor_protected_from_rain;
            ApplicationTyp = EApplicationTyp.Normal;
            FormworkAccessories = EFormworkAccessories.None;
            ReducedDeltaCdev = 0;
            IsObstructedBearing = true;
            SeparateCorbelStirrup = true;

            UseElastomerlager = true;
            EVNODORProvNum = 2;
            MaxBearingPressure = new MeasurementProperty<Distributedload>("MaxBearingPressure");
          

            // These numbers are millimetres because the Linear.mm indexer is used;
            // MaxBearingPressure below is given in N/mm² the same way.
            Cnom[Linear.mm] = 35;
            ColReDs[Linear.mm] = 25;
            DAnker[Linear.mm] = 20;
            Dsw[Linear.mm] = 10;
            Sw[Linear.mm] = 300;
            SwShear[Linear.mm] = 100;
            MaxBearingPressure[Distributedload.N_mm2] = 17;
            ScrewClass = "8.8";
        }

        /// <summary>
        /// Rebuilds an instance from binary serialization data. Every key must be present:
        /// SerializationInfo.GetValue and GetString throw SerializationException for a name that is
        /// not there, so data lacking any one of these keys fails to load.
        /// </summary>
        protected ConstructiveSpec(
            SerializationInfo info,
            StreamingContext context)
            : base()
        {
            // Values are assigned through the setters, so each restored measurement object is
            // hooked to OnPropertyChanged just as in the default constructor, and change
            // forwarding keeps working after deserialization.
            Concrete = info.GetString("Concrete");
            Cnom = (IMeasurementProperty<Linear>)info.GetValue("Cnom", typeof(IMeasurementProperty<Linear>));
            ColReCount1 = (int)info.GetValue("ColReCount1", typeof(int));
            ColReCount2 = (int)info.GetValue("ColReCount2", typeof(int));
            ColReDs = (IMeasurementProperty<Linear>)info.GetValue("ColReDs", typeof(IMeasurementProperty<Linear>));
            CorbelType = info.GetString("CorbelType");
            DAnker = (IMeasurementProperty<Linear>)info.GetValue("DAnker", typeof(IMeasurementProperty<Linear>));
            Dsw = (IMeasurementProperty<Linear>)info.GetValue("Dsw", typeof(IMeasurementProperty<Linear>));
            Sw = (IMeasurementProperty<Linear>)info.GetValue("Sw", typeof(IMeasurementProperty<Linear>));
            SwShear = (IMeasurementProperty<Linear>)info.GetValue("SwShear", typeof(IMeasurementProperty<Linear>));
            Head = info.GetString("Head");
            EVNODORLayer = (int)info.GetValue("EVNODORLayer",typeof(int));
            IsDoubleCorbel = (bool)info.GetValue("IsDoubleCorbel",typeof(bool));
            Wk = (double)info.GetValue("Wk",typeof(double));
            Expositionsklasse = (EExposureClass)info.GetValue("Expositionsklasse",typeof(EExposureClass));
            BondCondition = (int)info.GetValue("BondCondition",typeof(int));
            ApplicationTyp = (EApplicationTyp)info.GetValue("ApplicationTyp",typeof(EApplicationTyp));
            FormworkAccessories = (EFormworkAccessories)info.GetValue("FormworkAccessories",typeof(EFormworkAccessories));
            ReducedDeltaCdev = (int)info.GetValue("ReducedDeltaCdev",typeof(int));
            IsObstructedBearing = (bool)info.GetValue("IsObstructedBearing",typeof(bool));
            SeparateCorbelStirrup = (bool)info.GetValue("SeparateCorbelStirrup",typeof(bool));
            UseElastomerlager = (bool)info.GetValue("UseElastomerlager",typeof(bool));
            EVNODORProvNum = (int)info.GetValue("EVNODORProvNum",typeof(int));
            MaxBearingPressure = (IMeasurementProperty<Distributedload>)info.GetValue("MaxBearingPressure",typeof(IMeasurementProperty<Distributedload>));
            ScrewClass = info.GetString("ScrewClass");           
        }

        #region ---properties

        /// <summary>
        /// Applikationstyp für größere Kopfplatten
        /// </summary>
        public EApplicationTyp ApplicationTyp
        {
            get { return applicationtyp; }
            set
            {
                // Only a real change fires; assigning the current value again is silent.
                if (ApplicationTyp != value)
                {
                    EApplicationTyp oldValue = ApplicationTyp;
                    EApplicationTyp newValue = value;
                    applicationtyp = newValue;

                    // Listeners receive both the old and the new value, so they need not read this
                    // object again to see what changed.
                    firePropertyChanged("ApplicationTyp", oldValue, newValue);

                }
            }
        }

        private EApplicationTyp applicationtyp;

        /// <summary>
        /// Expositionsklasse der Konsole
        /// </summary>
        public EExposureClass Expositionsklasse
        {
            get
            {
                return expositionsklasse;
            } // get.
            set
            {
                // Object.Equals boxes both enum values and compares them by value, giving the same
                // result as a direct comparison.
                if (!Object.Equals(Expositionsklasse, value))
                {
                    EExposureClass oldValue = Expositionsklasse;
                    EExposureClass newValue = value;
                    expositionsklasse = newValue;

                    firePropertyChanged("Expositionsklasse", oldValue, newValue);
                } // if.
            } // set.
        }

        private EExposureClass expositionsklasse;

        /// <summary>
        /// Zusätzliche Schalungsausbildungen
        /// </summary>
        public EFormworkAccessories FormworkAccessories
        {
            get
            {
                return formworkaccessories;
            } // get.
            set
            {
                if (FormworkAccessories != value)
                {
                    EFormworkAccessories oldValue = FormworkAccessories;
                    EFormworkAccessories newValue = value;
                    formworkaccessories = newValue;

                    firePropertyChanged("FormworkAccessories", oldValue, newValue);
                } // if.
            } // set.
        }

        private EFormworkAccessories formworkaccessories;

        /// <summary>
        /// Betongüte der EVNODOR-Konsole
        /// </summary>
        public string Concrete
        {
            get
            {
                return concrete;
            } // get.
            set
            {
                // string.Equals compares ordinally and treats two nulls as equal, so setting null
                // over null fires nothing.
                if (!string.Equals(Concrete, value))
                {
                    string oldValue = Concrete;
                    string newValue = value;
                    concrete = newValue;

                    firePropertyChanged("Concrete", oldValue, newValue);
                } // if.
            } // set.
        }

        /// <summary>
        /// This initializer is later overwritten by the default constructor, the deserialization
        /// constructor or SetXMLValues.
        /// </summary>
        private string concrete = "C30/37";

        /// <summary>
        /// Nennbetondeckung in Längsachse
        /// </summary>
        public IMeasurementProperty<Linear> Cnom
        {
            get
            {
                return cnom;
            } // get.
            set
            {
                // The comparison is by reference on the interface, so a different measurement
                // object holding the same length still counts as a change and fires.
                if (value != cnom)
                {
                    IMeasurementProperty<Linear> oldValue = cnom;
                    IMeasurementProperty<Linear> newValue = value;
                    // The old object is unhooked before the field is replaced, because Cnom reads
                    // the field; after the assignment the same getter returns the new object,
                    // which is hooked instead. Without the unhook, edits to a discarded object
                    // would still be forwarded as changes of this spec.
                    if (Cnom != null)
                        Cnom.PropertyChanged -= OnPropertyChanged;
                    cnom = newValue;
                    // Null is accepted and leaves nothing hooked, but GetXMLValues, SetXMLValues
                    // and MinCvBst all index Cnom and need it non-null.
                    if (Cnom != null)
                        Cnom.PropertyChanged += OnPropertyChanged;

                    // Fires under the name Cnom, whereas edits inside the object reach listeners
                    // through OnPropertyChanged under the inner event's own name.
                    firePropertyChanged("Cnom", oldValue, newValue);
                } // if.
            } // set.
        }

        /// <summary>
        /// Null until the constructor assigns a measurement object.
        /// </summary>
        private IMeasurementProperty<Linear> cnom = null;

        /// <summary>
        /// Anzahl Schlaufen 1. System. (e.g. Axis 0)
        /// </summary>
        public int ColReCount1
        {
            get
            {
                return colrecount1;
            } // get.
            set
            {
                // No range check: zero or negative counts are stored and reported like any other
                // value.
                if (value != colrecount1)
                {
                    int oldValue = colrecount1;
                    int newValue = value;
                    colrecount1 = newValue;

                    firePropertyChanged("ColReCount1", oldValue, newValue);
                } // if.
            } // set.
        }

        private int colrecount1;

        /// <summary>
        /// Anzahl Schlaufen 2. System. (e.g. Axis 1)
        /// </summary>
        public int ColReCount2
        {
            get
            {
                return colrecount2;
            } // get.
            set
            {
                if (value != colrecount2)
                {
                    int oldValue = colrecount2;
                    int newValue = value;
                    colrecount2 = newValue;

                    firePropertyChanged("ColReCount2", oldValue, newValue);
                } // if.
            } // set.
        }

        private int colrecount2;

        /// <summary>
        /// Abstand Schlaufenschwerpunkt bis Schlaufenschwerpunkt
        /// </summary>
        public IMeasurementProperty<Linear> ColReDs
        {
            get
            {
                return colreds;
            } // get.
            set
            {
                if (value != colreds)
                {
                    IMeasurementProperty<Linear> oldValue = colreds;
                    IMeasurementProperty<Linear> newValue = value;
                    // Same unhook, replace, hook order as Cnom. ColReDs is also the bar diameter
                    // MinCvBst uses when ApplicationTyp is neither AnchorProvided nor MixProvided.
                    if (ColReDs != null)
                        ColReDs.PropertyChanged -= OnPropertyChanged;
                    colreds = newValue;
                    if (ColReDs != null)
                        ColReDs.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("ColReDs", oldValue, newValue);
                } // if.
            } // set.
        }

        private IMeasurementProperty<Linear> colreds = null;

        /// <summary>
        /// Betonierter Vorgesetzter (L) oder Monolitische EVNODOR-Konsole (M)
        /// </summary>
        public string CorbelType
        {
            get
            {
                return corbeltype;
            } // get.
            set
            {
                // The string != operator compares contents. The constructor uses M and
                // SetXMLValues falls back to M, but no other value is rejected.
                if (value != corbeltype)
                {
                    string oldValue = corbeltype;
                    string newValue = value;
                    corbeltype = newValue;

                    firePropertyChanged("CorbelType", oldValue, newValue);
                } // if.
            } // set.
        }

        private string corbeltype;

        /// <summary>
        /// Ankerdurchmesser
        /// </summary>
        public IMeasurementProperty<Linear> DAnker
        {
            get
            {
                return dAnker;
            } // get.
            set
            {
                if (value != dAnker)
                {
                    IMeasurementProperty<Linear> oldValue = dAnker;
                    IMeasurementProperty<Linear> newValue = value;
                    // DAnker replaces ColReDs as the diameter in MinCvBst for the AnchorProvided
                    // and MixProvided application types.
                    if (DAnker != null)
                        DAnker.PropertyChanged -= OnPropertyChanged;
                    dAnker = newValue;
                    if (DAnker != null)
                        DAnker.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("DAnker", oldValue, newValue);
                } // if.
            } // set.
        }

        private IMeasurementProperty<Linear> dAnker = null;

        /// <summary>
        /// Schlaufendurchmesser
        /// </summary>
        public IMeasurementProperty<Linear> Dsw
        {
            get
            {
                return dsw;
            } // get.
            set
            {
                if (value != dsw)
                {
                    IMeasurementProperty<Linear> oldValue = dsw;
                    IMeasurementProperty<Linear> newValue = value;
                    // Dsw enters MinCvBst twice: as the stirrup diameter and as the amount
                    // subtracted from the longitudinal cover.
                    if (Dsw != null)
                        Dsw.PropertyChanged -= OnPropertyChanged;
                    dsw = newValue;
                    if (Dsw != null)
                        Dsw.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("Dsw", oldValue, newValue);
                } // if.
            } // set.
        }

        private IMeasurementProperty<Linear> dsw = null;

        /// <summary>
        /// Länge einer Schlaufenreihe
        /// </summary>
        public IMeasurementProperty<Linear> Sw
        {
            get
            {
                return sw;
            } // get.
            set
            {
                if (value != sw)
                {
                    IMeasurementProperty<Linear> oldValue = sw;
                    IMeasurementProperty<Linear> newValue = value;
                    // Same unhook, replace, hook sequence as Cnom, so only the current Sw object
                    // is forwarded.
                    if (Sw != null)
                        Sw.PropertyChanged -= OnPropertyChanged;
                    sw = newValue;
                    if (Sw != null)
                        Sw.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("Sw", oldValue, newValue);
                } // if.
            } // set.
        }

        private IMeasurementProperty<Linear> sw = null;

        /// <summary>
        /// Länge der Bügelreihe
        /// </summary>
        public IMeasurementProperty<Linear> SwShear
        {
            get
            {
                return swshear;
            } // get.
            set
            {
                if (value != swshear)
                {
                    IMeasurementProperty<Linear> oldValue = swshear;
                    IMeasurementProperty<Linear> newValue = value;
                    // Same unhook, replace, hook sequence as Cnom; SwShear is persisted in
                    // millimetres like the other lengths.
                    if (SwShear != null)
                        SwShear.PropertyChanged -= OnPropertyChanged;
                    swshear = newValue;
                    if (SwShear != null)
                        SwShear.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("SwShear", oldValue, newValue);
                } // if.
            } // set.
        }

        private IMeasurementProperty<Linear> swshear = null;

        /// <summary>
        /// Kopfplattklasse V, AL oder AQ
        /// </summary>
        public string Head
        {
            get
            {
                return head;
            } // get.
            set
            {
                // Any string is accepted; the constructor starts with V and the XML loader falls
                // back to V.
                if (value != head)
                {
                    string oldValue = head;
                    string newValue = value;
                    head = newValue;

                    firePropertyChanged("Head", oldValue, newValue);
                } // if.
            } // set.
        }

        private string head;

        /// <summary>
        /// EVNODOR-Bewehrungslage
        /// </summary>
        public int EVNODORLayer
        {
            get
            {
                return hsclayer;
            } // get.
            set
            {
                // Backed by the field hsclayer, while serialization and XML both use the key
                // EVNODORLayer.
                if (value != hsclayer)
                {
                    int oldValue = hsclayer;
                    int newValue = value;
                    hsclayer = newValue;

                    firePropertyChanged("EVNODORLayer", oldValue, newValue);
                } // if.
            } // set.
        }

        private int hsclayer;

        /// <summary>
        /// Auswahl der Schlaufenreihenanordnung
        /// </summary>
        public bool IsDoubleCorbel
        {
            get
            {
                return isDoubleCorbel;
            } // get.
            set
            {
                if (value != isDoubleCorbel)
                {
                    bool oldValue = isDoubleCorbel;
                    bool newValue = value;
                    isDoubleCorbel = newValue;

                    firePropertyChanged("IsDoubleCorbel", oldValue, newValue);
                } // if.
            } // set.
        }

        private bool isDoubleCorbel;

        /// <summary>
        /// Maximale Rissbreite
        /// </summary>
        public double Wk
        {
            get
            {
                return wk;
            } // get.
            set
            {
                // Exact double comparison, so values differing only in late decimals still count
                // as a change, although GetXMLValues keeps at most two decimals of Wk.
                if (value != wk)
                {
                    double oldValue = wk;
                    double newValue = value;
                    wk = newValue;

                    firePropertyChanged("Wk", oldValue, newValue);
                } // if.
            } // set.
        }

        private double wk;

        /// <summary>
        /// Verbund ungünstig
        /// </summary>
        public int BondCondition
        {
            get { return bondcondition; }
            set
            {
                // Compared through the getter rather than the field; both read bondcondition, so
                // the result is the same.
                if (value != BondCondition)
                {
                    int oldValue = BondCondition;
                    int newValue = value;
                    bondcondition = newValue;

                    firePropertyChanged("BondCondition", oldValue, newValue);
                }
            }
        }

        private int bondcondition;

        /// <summary>
        /// Cdeltareduziert
        /// </summary>
        public int ReducedDeltaCdev
        {
            get { return reduceddeltacdev; }
            set
            {
                // Stored as an int, but MinCvBst treats only the value 1 specially; any other
                // value leaves its addition unchanged.
                if (value != ReducedDeltaCdev)
                {
                    int oldValue = ReducedDeltaCdev;
                    int newValue = value;
                    reduceddeltacdev = newValue;

                    firePropertyChanged("ReducedDeltaCdev", oldValue, newValue);
                }
            }
        }

        private int reduceddeltacdev;

        /// <summary>
        /// Elastomerlager anwenden
        /// </summary>
        public bool UseElastomerlager
        {
            get { return useelastomerlager; }
            set
            {
                if (value != UseElastomerlager)
                {
                    bool oldValue = UseElastomerlager;
                    bool newValue = value;
                    useelastomerlager = newValue;

                    firePropertyChanged("UseElastomerlager", oldValue, newValue);
                }
            }
        }

        private bool useelastomerlager;

        /// <summary>
        /// Verdeckte Lagerung
        /// </summary>
        public bool IsObstructedBearing
        {
            get { return isobstructedbearing; }
            set
            {
                if (value != IsObstructedBearing)
                {
                    bool oldValue = IsObstructedBearing;
                    bool newValue = value;
                    isobstructedbearing = newValue;

                    firePropertyChanged("IsObstructedBearing", oldValue, newValue);
                }
            }
        }

        private bool isobstructedbearing;

        /// <summary>
        /// Separate Vorgesetzt, Bügel-Bewehrung
        /// </summary>
        public bool SeparateCorbelStirrup
        {
            get { return separatecorbelstirrup; }
            set
            {
                if (value != SeparateCorbelStirrup)
                {
                    bool oldValue = SeparateCorbelStirrup;
                    bool newValue = value;
                    separatecorbelstirrup = newValue;

                    firePropertyChanged("SeparateCorbelStirrup", oldValue, newValue);
                }
            }
        }

        private bool separatecorbelstirrup;

        /// <summary>
        ///  Anzahl Bauteilebenen für Normalkraft und Bügelbewehrung
        /// </summary>
        public int EVNODORProvNum
        {
            get { return hscprovnum; }
            set
            {
                // Backed by hscprovnum and persisted under the key EVNODORProvNum.
                if (value != EVNODORProvNum)
                {
                    int oldValue = EVNODORProvNum;
                    int newValue = value;
                    hscprovnum = newValue;

                    firePropertyChanged("EVNODORProvNum", oldValue, newValue);
                }
            }
        }

        private int hscprovnum;
        
        /// <summary>
        /// Mittlere Auflagerspannung
        /// </summary>
        public IMeasurementProperty<Distributedload> MaxBearingPressure
        {
            get
            {
                return maxbearingpressure;
            } // get.
            set
            {
                if (value != maxbearingpressure)
                {
                    IMeasurementProperty<Distributedload> oldValue = maxbearingpressure;
                    IMeasurementProperty<Distributedload> newValue = value;
                    // Same unhook, replace, hook order as the length properties. This object holds
                    // a Distributedload, which GetXMLValues and SetXMLValues read and write in
                    // N/mm².
                    if (MaxBearingPressure != null)
                        MaxBearingPressure.PropertyChanged -= OnPropertyChanged;
                    maxbearingpressure = newValue;
                    if (MaxBearingPressure != null)
                        MaxBearingPressure.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("MaxBearingPressure", oldValue, newValue);
                } // if.
            } // set.
        }

        /// <summary>
        /// Has no initializer, so it is null until the constructor or deserialization assigns it.
        /// </summary>
        private IMeasurementProperty<Distributedload> maxbearingpressure;

        /// <summary>
        /// Schraubenklasse
        /// </summary>
        public string ScrewClass
        {
            get
            {
                return screwclass;
            } // get.
            set
            {
                if (value != screwclass)
                {
                    string oldValue = screwclass;
                    string newValue = value;
                    screwclass = newValue;

                    firePropertyChanged("ScrewClass", oldValue, newValue);
                } // if.
            } // set.
        }

        private string screwclass;

        #endregion


        #region ---implementation of ISerializable

        /// <summary>
        /// Writes every property under the key the deserialization constructor reads; a key added
        /// here must also be read there, and the reverse. Measurement objects are added as whole
        /// objects, so their own types must be serializable for the formatter to store them.
        /// </summary>
        public void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            // Records the runtime type, so an instance of a derived class is recreated as that
            // type instead of ConstructiveSpec.
            info.SetType(GetType());
            info.AddValue("Concrete", Concrete);
            info.AddValue("Cnom", Cnom);
            info.AddValue("ColReCount1", ColReCount1);
            info.AddValue("ColReCount2", ColReCount2);
            info.AddValue("ColReDs", ColReDs);
            info.AddValue("CorbelType", CorbelType);
            info.AddValue("DAnker", DAnker);
            info.AddValue("Dsw", Dsw);
            info.AddValue("Sw", Sw);
            info.AddValue("SwShear", SwShear);
            info.AddValue("Head", Head);
            info.AddValue("EVNODORLayer", EVNODORLayer);
            info.AddValue("IsDoubleCorbel", IsDoubleCorbel);
            info.AddValue("Wk",Wk);
            info.AddValue("Expositionsklasse",Expositionsklasse);
            info.AddValue("BondCondition",BondCondition);
            info.AddValue("ApplicationTyp",ApplicationTyp);
            info.AddValue("FormworkAccessories",FormworkAccessories);
            info.AddValue("ReducedDeltaCdev",ReducedDeltaCdev);
            info.AddValue("IsObstructedBearing",IsObstructedBearing);
            info.AddValue("SeparateCorbelStirrup",SeparateCorbelStirrup);
            info.AddValue("UseElastomerlager",UseElastomerlager);
            info.AddValue("EVNODORProvNum",EVNODORProvNum);
            info.AddValue("MaxBearingPressure",MaxBearingPressure);
            info.AddValue("ScrewClass", ScrewClass);
        }

        #endregion


        #region ---implementation of IXMLSaveValue

        /// <summary>
        /// Builds the XML text by concatenating one element per property inside a ConstructiveSpec
        /// root, in the order SetXMLValues reads them. Fields are read directly, and every
        /// measurement field must be non-null because each is indexed for its value.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<ConstructiveSpec>");

            sb.Append(XML.ValueString("Concrete", concrete));
            // Lengths are written in millimetres with the format 0.##, which keeps at most two
            // decimals and drops trailing zeros: 35 becomes 35 and 12.346 becomes 12.35. The
            // current culture chooses the decimal separator.
            sb.Append(XML.ValueString("Cnom", cnom[Linear.mm].ToString("0.##")));
            sb.Append(XML.ValueString("ColReCount1", colrecount1.ToString()));
            sb.Append(XML.ValueString("ColReCount2", colrecount2.ToString()));
            sb.Append(XML.ValueString("ColReDs", colreds[Linear.mm].ToString("0.##")));
            sb.Append(XML.ValueString("CorbelType", corbeltype));
            sb.Append(XML.ValueString("DAnker", dAnker[Linear.mm].ToString("0.##")));
            sb.Append(XML.ValueString("Dsw", dsw[Linear.mm].ToString("0.##")));
            sb.Append(XML.ValueString("Sw", sw[Linear.mm].ToString("0.##")));
            sb.Append(XML.ValueString("SwShear", swshear[Linear.mm].ToString("0.##")));
            sb.Append(XML.ValueString("Head", head));
            sb.Append(XML.ValueString("EVNODORLayer", hsclayer.ToString()));
            // bool.ToString writes True or False.
            sb.Append(XML.ValueString("IsDoubleCorbel", isDoubleCorbel.ToString()));
            sb.Append(XML.ValueString("Wk", wk.ToString("0.##")));
            // Enums are written by member name, which SetXMLValues turns back into the enum with
            // XML.ParseEnum.
            sb.Append(XML.ValueString("Expositionsklasse",expositionsklasse.ToString()));
            sb.Append(XML.ValueString("BondCondition",bondcondition.ToString()));
            sb.Append(XML.ValueString("ApplicationTyp",applicationtyp.ToString()));
            sb.Append(XML.ValueString("FormworkAccessories",formworkaccessories.ToString()));
            sb.Append(XML.ValueString("ReducedDeltaCdev",reduceddeltacdev.ToString()));
            sb.Append(XML.ValueString("IsObstructedBearing",isobstructedbearing.ToString()));
            sb.Append(XML.ValueString("SeparateCorbelStirrup",separatecorbelstirrup.ToString()));
            sb.Append(XML.ValueString("UseElastomerlager",useelastomerlager.ToString()));
            sb.Append(XML.ValueString("EVNODORProvNum",hscprovnum.ToString()));
            // Bearing pressure is written in N/mm², the same unit SetXMLValues assigns it in.
            sb.Append(XML.ValueString("MaxBearingPressure",maxbearingpressure[Distributedload.N_mm2].ToString("0.##")));
            // Uses the property getter where the other lines use fields; both return screwclass.
            sb.Append(XML.ValueString("ScrewClass",ScrewClass));

            sb.Append("</ConstructiveSpec>");

            return sb.ToString();
        }

        /// <summary>
        /// Restores the state from an XML node that contains a ConstructiveSpec child. Values go
        /// straight into the fields, so none of the scalar setters run and they raise no change
        /// events. The measurement objects are updated in place through their unit indexers, so
        /// they must already exist, as they do after the default constructor.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            // A null node, or one without a ConstructiveSpec child, leaves every current value
            // untouched.
            if (xmlNode == null) return;
            // Looks for a child element named ConstructiveSpec, so the caller passes the parent of
            // the element GetXMLValues produces.
            xmlNode = xmlNode.SelectSingleNode("ConstructiveSpec");
            if (xmlNode == null) return;

            // Each call reads the value attribute of the named child, with the third argument
            // given as the default. Several defaults here differ from the constructor's: Concrete
            // C20/25 versus C30/37, Cnom 30 versus 35, DAnker 12 versus 20, SwShear 50 versus 100,
            // Expositionsklasse XC2 versus XC3 and MaxBearingPressure 11.33 versus 17.
            concrete = XML.GetAttributes<string>(
                xmlNode.SelectSingleNode("Concrete"), "value", "C20/25");

            // Writes into the existing cnom object rather than replacing it, so the hook set up by
            // the setter stays in place.
            cnom[Linear.mm] = XML.GetAttributes<double>(
                xmlNode.SelectSingleNode("Cnom"), "value", 30);

            colrecount1 = XML.GetAttributes<int>(
                xmlNode.SelectSingleNode("ColReCount1"), "value", 2);

            colrecount2 = XML.GetAttributes<int>(xmlNode.SelectSingleNode("ColReCount2"), "value", 2);

            colreds[Linear.mm] = XML.GetAttributes<double>(
                xmlNode.SelectSingleNode("ColReDs"), "value", 25);

            corbeltype = XML.GetAttributes<string>(xmlNode.SelectSingleNode("CorbelType"), "value", "M");

            dAnker[Linear.mm] = XML.GetAttributes<double>(
                xmlNode.SelectSingleNode("DAnker"), "value", 12);

            dsw[Linear.mm] = XML.GetAttributes<double>(
                xmlNode.SelectSingleNode("Dsw"), "value", 10);

            sw[Linear.mm] = XML.GetAttributes<double>(
                xmlNode.SelectSingleNode("Sw"), "value", 300);

            swshear[Linear.mm] = XML.GetAttributes<double>(
                xmlNode.SelectSingleNode("SwShear"), "value", 50);

            head = XML.GetAttributes<string>(
                xmlNode.SelectSingleNode("Head"), "value", "V");

            hsclayer = XML.GetAttributes<int>(
                xmlNode.SelectSingleNode("EVNODORLayer"), "value", 1);

            isDoubleCorbel = XML.GetAttributes<bool>(xmlNode.SelectSingleNode("IsDoubleCorbel"), "value", false);

            wk = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Wk"), "value", 0.4);
            // Enum members are parsed by name with XML.ParseEnum, the counterpart of the enum
            // ToString calls in GetXMLValues.
            expositionsklasse = XML.ParseEnum<EExposureClass>(xmlNode.SelectSingleNode("Expositionsklasse"), "value", EExposureClass.XC2_Structure_in_humid_conditions);
            bondcondition = XML.GetAttributes<int>(xmlNode.SelectSingleNode("BondCondition"), "value", 0);
            applicationtyp = XML.ParseEnum<EApplicationTyp>(xmlNode.SelectSingleNode("ApplicationTyp"), "value", EApplicationTyp.Normal);
            formworkaccessories = XML.ParseEnum<EFormworkAccessories>(xmlNode.SelectSingleNode("FormworkAccessories"),"value",EFormworkAccessories.None);
            reduceddeltacdev = XML.GetAttributes<int>(xmlNode.SelectSingleNode("ReducedDeltaCdev"),"value",0);
            isobstructedbearing = XML.GetAttributes<bool>(xmlNode.SelectSingleNode("IsObstructedBearing"),"value",true);
            separatecorbelstirrup = XML.GetAttributes<bool>(xmlNode.SelectSingleNode("SeparateCorbelStirrup"),"value",true);
            useelastomerlager = XML.GetAttributes<bool>(xmlNode.SelectSingleNode("UseElastomerlager"),"value",true);
            hscprovnum = XML.GetAttributes<int>(xmlNode.SelectSingleNode("EVNODORProvNum"), "value", 2);
            // Read in N/mm², the unit GetXMLValues writes it in.
            maxbearingpressure[Distributedload.N_mm2] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("MaxBearingPressure"),"value",11.33);
            screwclass = XML.GetAttributes<string>(xmlNode.SelectSingleNode("ScrewClass"), "value", "8.8");           
        }

        /// <summary>
        /// The MinCv,bst in mm.
        /// </summary>
        public double MinCvBst
        {
            // Derives a cover in millimetres from the exposure class, ReducedDeltaCdev, the
            // relevant bar diameter and Dsw. With the constructor defaults: XC3 gives Cvmin 20 and
            // Cvadd 15, and ds is ColReDs 25. Since cminLong 25 exceeds 20, cnom is 35. Then
            // cminStirrup is max(10, 20) = 20, which is not above Cvmin, so cnomStirrup is 20 + 15
            // = 35. The result is max(35, 35 - 10) = 35.
            get
            {
                double Cvmin = 10.0;
                double Cvadd = 10.0;

                switch (Expositionsklasse)
                {
                    // X0 skips the calculation and returns the stored Cnom value unchanged.
                    case EExposureClass.X0_For_Concrete_Structures_Without_Reinforcement:
                        return Cnom[Linear.mm];
                    case EExposureClass.X1_Structure_indoor_with_low_humidity:
                    case EExposureClass.XC2_Structure_in_humid_conditions:
                        Cvmin = 10.0; Cvadd = 10.0;
                        break;
                    case EExposureClass.XC3_Structure_outdoor_protected_from_rain:
                    case EExposureClass.XC4_Structure_outdoor_unprotected_exposure_to_dryingwetting:
                        Cvmin = 20.0; Cvadd = 15.0;
                        break;
                    case EExposureClass.XC5_Structurs_exposed_to_industrial_atmosphere:
                        Cvmin = 25.0; Cvadd = 15.0;
                        break;
                    // Every class not listed above takes the largest pair, 40 and 15.
                    default:
                        Cvmin = 40.0; Cvadd = 15.0;
                        break;
                }

                // Only the value 1 lowers the addition by 5: with the defaults Cvadd becomes 10,
                // cnomStirrup 30 and the result max(30, 25) = 30.
                if (ReducedDeltaCdev == 1)
                    Cvadd -= 5;

                // Fixed addition used instead of Cvadd whenever a diameter exceeds Cvmin.
                double cdev = 10.0;
                double ds = ColReDs[Linear.mm];
                // For these two application types the anchor diameter DAnker replaces the loop
                // diameter ColReDs.
                if (ApplicationTyp == EApplicationTyp.AnchorProvided || ApplicationTyp == EApplicationTyp.MixProvided)
                    ds = DAnker[Linear.mm];

                double cminLong = Math.Max(ds, Cvmin);
                // When ds is at most Cvmin, cminLong equals Cvmin and the strict comparison takes
                // the Cvadd branch; only a larger ds switches to cdev. With Cvmin 20 and Cvadd 15,
                // ds 20 gives 35 while ds 22 gives 32. The local cnom hides the field of that name
                // and leaves Cnom untouched.
                double cnom = cminLong > Cvmin ? cminLong + cdev : cminLong + Cvadd;
                double cminStirrup = Math.Max(Dsw[Linear.mm], Cvmin);
                // The stirrup diameter follows the same rule through cminStirrup.
                double cnomStirrup = cminStirrup > Cvmin ? cminStirrup + cdev : cminStirrup + Cvadd;
                // The longitudinal value is reduced by Dsw before the comparison, and the larger
                // of the two is returned.
                return Math.Max(cnomStirrup, cnom - Dsw[Linear.mm]);
            }
        }
        #endregion


        #region IEquals
        
        /// <summary>
        /// Two specs are equal when their XML texts match exactly. Because lengths, Wk and pressure
        /// are rounded to two decimals there, 35.001 and 35 compare equal. A null argument gives
        /// false, and both specs need non-null measurement objects.
        /// </summary>
        public bool Equals(IConstructiveSpec obj)
        {
            return obj != null && string.Equals(GetXMLValues(), obj.GetXMLValues()) ? true : false;
        }

        #endregion

        /// <summary>
        /// DebuggerStepThrough keeps the debugger from stepping into this forwarding handler.
        /// </summary>
        [DebuggerStepThrough]
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises a change from a hooked measurement object under that object's own property
            // name and passes the original event arguments along.
            firePropertyChanged(e.PropertyName, e);
        }

    } // public class ConstructiveSpec.
} // namespace EVNODOR.Project.
