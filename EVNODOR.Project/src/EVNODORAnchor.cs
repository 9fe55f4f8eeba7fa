/*
 * Holds one anchor's type, material, thread, length, a set of dimension values and six
 * string-keyed tables of minimum sizes, and saves and restores them in two ways. Each scalar
 * property setter stores a new value only when it differs from the current one, then calls
 * firePropertyChanged with the property name and the old and new values. Runtime serialization
 * goes through GetObjectData and the protected constructor, which reads the same keys back through
 * the setters. A text form is built by GetXMLValues and parsed by SetXMLValues, which writes
 * fields directly. Equals compares two anchors by that text, so whatever the text form rounds away
 * is ignored in comparison.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HDFrame;
using HDFrame.Data;
using EVNODOR.Contracts;
using System.Runtime.Serialization;

using System.Xml;

namespace EVNODOR.Project
{
    /// <summary>
    /// Because the class implements ISerializable, the runtime serializer calls GetObjectData and
    /// the protected constructor instead of copying fields itself; the [Serializable] attribute is
    /// still required for the type to be accepted at all.
    /// </summary>
    [Serializable]
    class EVNODORAnchor : NotifyPropertyChanged, IHSCAnchor, ISerializable
    {
        /// <summary>
        /// Leaves every value at its field initializer: type EVNODOR_HD, Thread 20, Material
        /// "B500B", every other number 0, and six empty dictionaries.
        /// </summary>
        public EVNODORAnchor() { }

        #region Public Property

        /*** 속성 정보 ***/
        private EAnchorType anchorType = EAnchorType.EVNODOR_HD;


        /// <summary>
        /// Picks the prefix that Name builds on; the setter returns without notifying when the new
        /// type equals the current one.
        /// </summary>
        public EAnchorType AnchorType
        {
            get { return anchorType; }
            set
            {
                if (value != AnchorType)
                {
                    EAnchorType old = AnchorType;
                    EAnchorType _new = value;
                    anchorType = _new;
                    firePropertyChanged("AnchorType", old, _new);
                }
            }
        }
        public string Name
        {
            get
            {
                string s = "";
                // Each of the seven listed types maps to a fixed prefix. Any other type returns ""
                // at once, so the Thread and Length parts are not appended either.
                switch (anchorType)
                {
                    case EAnchorType.EVNODOR_HD: s += "EVNODOR-HD"; break;
                    case EAnchorType.EVNODOR_SD: s += "EVNODOR-SD"; break;
                    case EAnchorType.EVNODOR_H: s += "EVNODOR-H"; break;
                    case EAnchorType.EVNODOR_A: s += "EVNODOR-A"; break;
                    case EAnchorType.EVNODOR_S: s += "EVNODOR-S"; break;
                    case EAnchorType.EVNODOR_H_G: s += "EVNODOR-H-G"; break;
                    case EAnchorType.HBS_05_SG: s += "HBS-05-SG"; break;
                    default: return "";
                }

                // Both parts use format "#", so a zero Thread or Length gives an empty part. With
                // Thread 20 and Length 0 the result is "EVNODOR-HD-20/". Values are rounded, so a
                // Length of 125.6 shows as 126.
                s = s + "-" + Thread.ToString("#");
                s = s + "/" + Length.ToString("#");

                return s;
            }
        }
        /// <summary>
        /// Thread diameter as a number; both Name and GetXMLValues print it with format "#", so
        /// only the rounded whole number appears in text.
        /// </summary>
        private double thread = 20; //EVNODOR Anchor 나사직경
        public double Thread
        {
            get
            {
                return thread;
            }
            set
            {
                // Unlike the other numeric setters, this one uses object.Equals, under which NaN
                // equals NaN; assigning NaN twice therefore notifies once here, whereas a != check
                // notifies on every assignment because NaN != NaN is true.
                if (!object.Equals(Thread, value))
                {
                    double old = Thread;
                    double _new = value;
                    thread = _new;
                    firePropertyChanged("Thread", old, _new);
                }
            }
        }

        /// <summary>
        /// SetXMLValues falls back to this same string when the Material element is absent.
        /// </summary>
        private string material = "B500B"; 
        public string Material
        {
            get
            {
                return material;
            }
            set
            {
                // string.Equals on two strings compares ordinally and accepts null on either side,
                // so assigning null over null raises no notification.
                if (!string.Equals(Material, value))
                {
                    string old = Material;
                    string _new = value;
                    material = _new;
                    firePropertyChanged("Material", old, _new);
                }
            }
        }


        /// <summary>
        /// Zero by default; under format "#" a zero length prints as nothing in Name, while
        /// GetXMLValues writes it with one decimal as 0.0.
        /// </summary>
        private double length = 0; //EVNODOR Anchor 길이
        public double Length
        {
            get
            {
                return length;
            }
            set
            {
                if (value != length)
                {
                    double old = length;
                    double _new = value;
                    length = _new;
                    firePropertyChanged("Length", old, _new);
                }
            }
        }

        /// <summary>
        /// This and the following numeric properties share one pattern: a plain field with a unit
        /// note and a setter that compares with != before notifying. The name passed to
        /// firePropertyChanged is a string literal, so renaming a property means updating that
        /// literal and the matching serialization and XML keys as well.
        /// </summary>
        private double akn = 0; //[nat]
        public double Akn
        {
            get
            {
                return akn;
            }
            set
            {
                if (value != akn)
                {
                    double old = akn;
                    double _new = value;
                    akn = _new;
                    firePropertyChanged("Akn", old, _new);
                }
            }
        }

        /// <summary>
        /// Written to XML with one decimal, like every other dimension below, so 12.34 is stored as
        /// 12.3.
        /// </summary>
        private double gEVNODOR = 0; //[mm]
        public double G_EVNODOR
        {
            get
            {
                return gEVNODOR;
            }
            set
            {
                if (value != gEVNODOR)
                {
                    double old = gEVNODOR;
                    double _new = value;
                    gEVNODOR = _new;
                    firePropertyChanged("G_EVNODOR", old, _new);
                }
            }
        }

        private double fEVNODOR = 0; //[mm]
        public double F_EVNODOR
        {
            get
            {
                return fEVNODOR;
            }
            set
            {
                if (value != fEVNODOR)
                {
                    double old = fEVNODOR;
                    double _new = value;
                    fEVNODOR = _new;
                    firePropertyChanged("F_EVNODOR", old, _new);
                }
            }
        }

        private double hEVNODOR = 0; // [mm]
        public double H_EVNODOR
        {
            get
            {
                return hEVNODOR;
            }
            set
            {
                if (value != hEVNODOR)
                {
                    double old = hEVNODOR;
                    double _new = value;
                    hEVNODOR = _new;
                    firePropertyChanged("H_EVNODOR", old, _new);
                }
            }
        }
        private double cEVNODOR = 0; // [mm]
        public double C_EVNODOR
        {
            get
            {
                return cEVNODOR;
            }
            set
            {
                if (value != cEVNODOR)
                {
                    double old = cEVNODOR;
                    double _new = value;
                    cEVNODOR = _new;
                    firePropertyChanged("C_EVNODOR", old, _new);
                }
            }
        }
        private double eEVNODOR = 0; //[mm]
        public double E_EVNODOR
        {
            get
            {
                return eEVNODOR;
            }
            set
            {
                if (value != eEVNODOR)
                {
                    double old = eEVNODOR;
                    double _new = value;
                    eEVNODOR = _new;
                    firePropertyChanged("E_EVNODOR", old, _new);
                }
            }
        }
        private double aEVNODOR = 0; //[mm]
        public double A_EVNODOR
        {
            get
            {
                return aEVNODOR;
            }
            set
            {
                if (value != aEVNODOR)
                {
                    double old = aEVNODOR;
                    double _new = value;
                    aEVNODOR = _new;
                    firePropertyChanged("A_EVNODOR", old, _new);
                }
            }
        }
        private double dswv = 0; //[mm]
        public double Dswv
        {
            get
            {
                return dswv;
            }
            set
            {
                if (value != dswv)
                {
                    double old = dswv;
                    double _new = value;
                    dswv = _new;
                    firePropertyChanged("Dswv", old, _new);
                }
            }
        }
        private double l3 = 0; //[mm]
        public double L3
        {
            get
            {
                return l3;
            }
            set
            {
                if (value != l3)
                {
                    double old = l3;
                    double _new = value;
                    l3 = _new;
                    firePropertyChanged("L3", old, _new);
                }
            }
        }
        /// <summary>
        /// GetObjectData, the serialization constructor and the XML methods all handle HzubK,
        /// HzubM, HzubN in that order, not in declaration order; since lookups are by key, the
        /// order only affects the text that Equals compares.
        /// </summary>
        private double hzubK = 0; //[mm]
        public double HzubK
        {
            get
            {
                return hzubK;
            }
            set
            {
                if (value != hzubK)
                {
                    double old = hzubK;
                    double _new = value;
                    hzubK = _new;
                    firePropertyChanged("HzubK", old, _new);
                }
            }
        }

        private double hzubN = 0; //[mm]
        public double HzubN
        {
            get
            {
                return hzubN;
            }
            set
            {
                if (value != hzubN)
                {
                    double old = hzubN;
                    double _new = value;
                    hzubN = _new;
                    firePropertyChanged("HzubN", old, _new);
                }
            }
        }
        private double hzubM = 0; //[mm]
        public double HzubM
        {
            get
            {
                return hzubM;
            }
            set
            {
                if (value != hzubM)
                {
                    double old = hzubM;
                    double _new = value;
                    hzubM = _new;
                    firePropertyChanged("HzubM", old, _new);
                }
            }
        }

        private double dswcol = 0; //[mm]
        public double Dswcol
        {
            get
            {
                return dswcol;
            }
            set
            {
                if (value != dswcol)
                {
                    double old = dswcol;
                    double _new = value;
                    dswcol = _new;
                    firePropertyChanged("Dswcol", old, _new);
                }
            }
        }

        private double dsLcol = 0; //[mm]
        public double DsLcol
        {
            get
            {
                return dsLcol;
            }
            set
            {
                if (value != dsLcol)
                {
                    double old = dsLcol;
                    double _new = value;
                    dsLcol = _new;
                    firePropertyChanged("DsLcol", old, _new);
                }
            }
        }

        private double tm = 0; //[mm]
        public double Tm
        {
            get
            {
                return tm;
            }
            set
            {
                if (value != tm)
                {
                    double old = tm;
                    double _new = value;
                    tm = _new;
                    firePropertyChanged("Tm", old, _new);
                }
            }
        }

        private double lm = 0; //[mm]
        public double Lm
        {
            get
            {
                return lm;
            }
            set
            {
                if (value != lm)
                {
                    double old = lm;
                    double _new = value;
                    lm = _new;
                    firePropertyChanged("Lm", old, _new);
                }
            }
        }
        #region Dictionaries
        // 콘크리트
        private Dictionary<string, double> minBcDict = new Dictionary<string, double>(); // [mm]
        /// <summary>
        /// The getter hands out the live dictionary, so callers can add or change entries without
        /// any notification. The setter compares by reference and notifies only when a different
        /// dictionary instance is assigned, even if its contents are identical.
        /// </summary>
        public Dictionary<string, double> MinBcDict
        {
            get
            {
                return minBcDict;
            }
            set
            {
                if (value != minBcDict)
                {
                    System.Collections.Generic.Dictionary<string, double> old = minBcDict;
                    System.Collections.Generic.Dictionary<string, double> _new = value;
                    minBcDict = _new;
                    firePropertyChanged("MinBcDict", old, _new);
                }
            }
        }
        private Dictionary<string, double> minLcDict = new Dictionary<string, double>(); // [mm]
        /// <summary>
        /// Same reference-compared setter as MinBcDict; this table goes under the MinLc group in
        /// the text form.
        /// </summary>
        public Dictionary<string, double> MinLcDict
        {
            get
            {
                return minLcDict;
            }
            set
            {
                if (value != minLcDict)
                {
                    Dictionary<string, double> old = minLcDict;
                    Dictionary<string, double> _new = value;
                    minLcDict = _new;
                    firePropertyChanged("MinLcDict", old, _new);
                }
            }
        }
        // Column
        private Dictionary<string, double> minBcolDict = new Dictionary<string, double>(); // [mm]
        /// <summary>
        /// Column tables, written under MinBcol and MinHcol; keys follow the same '/' to '-'
        /// conversion as the concrete tables.
        /// </summary>
        public Dictionary<string, double> MinBcolDict
        {
            get
            {
                return minBcolDict;
            }
            set
            {
                if (value != minBcolDict)
                {
                    Dictionary<string, double> old = minBcolDict;
                    Dictionary<string, double> _new = value;
                    minBcolDict = _new;
                    firePropertyChanged("MinBcolDict", old, _new);
                }
            }
        }
        private Dictionary<string, double> minHcolDict = new Dictionary<string, double>(); //[mm]
        public Dictionary<string, double> MinHcolDict
        {
            get
            {
                return minHcolDict;
            }
            set
            {
                if (value != minHcolDict)
                {
                    Dictionary<string, double> old = minHcolDict;
                    Dictionary<string, double> _new = value;
                    minHcolDict = _new;
                    firePropertyChanged("MinHcolDict", old, _new);
                }
            }
        }
        //Beam
        private Dictionary<string, double> minBcbeamDict = new Dictionary<string, double>(); //[mm]
        /// <summary>
        /// Beam tables, written under MinBcbeam and MinHcbeam.
        /// </summary>
        public Dictionary<string, double> MinBcbeamDict
        {
            get
            {
                return minBcbeamDict;
            }
            set
            {
                if (value != minBcbeamDict)
                {
                    Dictionary<string, double> old = minBcbeamDict;
                    Dictionary<string, double> _new = value;
                    minBcbeamDict = _new;
                    firePropertyChanged("MinBcbeamDict", old, _new);
                }
            }
        }
        private Dictionary<string, double> minHcbeamDict = new Dictionary<string, double>(); //[mm]
        public Dictionary<string, double> MinHcbeamDict
        {
            get
            {
                return minHcbeamDict;
            }
            set
            {
                if (value != minHcbeamDict)
                {
                    Dictionary<string, double> old = minHcbeamDict;
                    Dictionary<string, double> _new = value;
                    minHcbeamDict = _new;
                    firePropertyChanged("MinHcbeamDict", old, _new);
                }
            }
        }
        #endregion
        #endregion

        #region class serialize 대응 code
        //class serialize 대응 code
        protected EVNODORAnchor(SerializationInfo info, StreamingContext context)
        {
            // Every value is assigned through its public setter, so each one that differs from its
            // initializer triggers firePropertyChanged while the object is still being built.
            // GetValue looks keys up by name, so the read order need not match GetObjectData, but
            // a key missing from the stream makes GetValue throw a SerializationException.
            AnchorType = (EAnchorType)info.GetValue("AnchorType", typeof(EAnchorType));
            Thread = (double)info.GetValue("Thread", typeof(double));
            Material = (string)info.GetValue("Material", typeof(string));
            Akn = (double)info.GetValue("Akn", typeof(double));            
            G_EVNODOR = (double)info.GetValue("G_EVNODOR", typeof(double));
            F_EVNODOR = (double)info.GetValue("F_EVNODOR", typeof(double));
            H_EVNODOR = (double)info.GetValue("H_EVNODOR", typeof(double));
            C_EVNODOR = (double)info.GetValue("C_EVNODOR", typeof(double));
            E_EVNODOR = (double)info.GetValue("E_EVNODOR", typeof(double));
            A_EVNODOR = (double)info.GetValue("A_EVNODOR", typeof(double));
            Dswv = (double)info.GetValue("Dswv", typeof(double));
            L3 = (double)info.GetValue("L3", typeof(double));
            HzubK = (double)info.GetValue("HzubK", typeof(double));
            HzubM = (double)info.GetValue("HzubM", typeof(double));
            HzubN = (double)info.GetValue("HzubN", typeof(double));
            Dswcol = (double)info.GetValue("Dswcol", typeof(double));
            DsLcol = (double)info.GetValue("DsLcol", typeof(double));
            Tm = (double)info.GetValue("Tm", typeof(double));
            Lm = (double)info.GetValue("Lm", typeof(double));
            // The stored dictionaries replace the empty ones created by the field initializers;
            // each setter sees a different instance and notifies.
            MinBcDict = (Dictionary<string, double>)info.GetValue("MinBcDict", typeof(Dictionary<string, double>));
            MinLcDict = (Dictionary<string, double>)info.GetValue("MinLcDict", typeof(Dictionary<string, double>));
            MinBcolDict = (Dictionary<string, double>)info.GetValue("MinBcolDict", typeof(Dictionary<string, double>));
            MinHcolDict = (Dictionary<string, double>)info.GetValue("MinHcolDict", typeof(Dictionary<string, double>));
            MinBcbeamDict = (Dictionary<string, double>)info.GetValue("MinBcbeamDict", typeof(Dictionary<string, double>));
            MinHcbeamDict = (Dictionary<string, double>)info.GetValue("MinHcbeamDict", typeof(Dictionary<string, double>));
            Length = (double)info.GetValue("Length", typeof(double));
        }

        /// <summary>
        /// Writes the private fields rather than the properties; every key added here must be read
        /// back under the same name by the protected constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType records the runtime type, so an instance of a derived class is restored as
            // that derived class, which then needs its own constructor taking SerializationInfo
            // and StreamingContext.
            info.SetType(this.GetType());
            info.AddValue("AnchorType", anchorType);
            info.AddValue("Thread", thread);
            info.AddValue("Material", material);
            info.AddValue("Akn", akn);            
            info.AddValue("G_EVNODOR", gEVNODOR);
            info.AddValue("F_EVNODOR", fEVNODOR);
            info.AddValue("H_EVNODOR", hEVNODOR);
            info.AddValue("C_EVNODOR", cEVNODOR);
            info.AddValue("E_EVNODOR", eEVNODOR);
            info.AddValue("A_EVNODOR", aEVNODOR);
            info.AddValue("Dswv", dswv);
            info.AddValue("L3", l3);
            info.AddValue("HzubK", hzubK);
            info.AddValue("HzubM", hzubM);
            info.AddValue("HzubN", hzubN);
            info.AddValue("Dswcol", dswcol);
            info.AddValue("DsLcol", dsLcol);
            info.AddValue("Tm", tm);
            info.AddValue("Lm", lm);
            info.AddValue("MinBcDict", minBcDict);
            info.AddValue("MinLcDict", minLcDict);
            info.AddValue("MinBcolDict", minBcolDict);
            info.AddValue("MinHcolDict", minHcolDict);
            info.AddValue("MinBcbeamDict", minBcbeamDict);
            info.AddValue("MinHcbeamDict", minHcbeamDict);
            info.AddValue("Length", length);
        }
        #endregion

        #region ISerialize 구현부
        /// <summary>
        /// Builds a single EVNODORAnchor element as a string by plain appends, with no XML writer.
        /// SetXMLValues reads elements back by name, so the append order here matters only for the
        /// exact string that Equals compares.
        /// </summary>
        public string GetXMLValues()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("<EVNODORAnchor>");
            builder.Append(HDFrame.XML.ValueString("AnchorType", anchorType.ToString()));
            // Thread uses "#": 20 gives "20", 12.6 gives "13", and 0 gives an empty string.
            builder.Append(HDFrame.XML.ValueString("Thread", thread.ToString("#")));
            builder.Append(HDFrame.XML.ValueString("Material", material));
            // This and the other dimensions keep one decimal, so 1.04 is written as "1.0" and the
            // extra digits are lost on a round trip. ToString without a culture argument uses the
            // current culture, so the decimal separator follows the machine's settings.
            builder.Append(HDFrame.XML.ValueString("Akn", akn.ToString("0.0")));            
            builder.Append(HDFrame.XML.ValueString("G_EVNODOR", gEVNODOR.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("F_EVNODOR", fEVNODOR.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("H_EVNODOR", hEVNODOR.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("C_EVNODOR", cEVNODOR.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("E_EVNODOR", eEVNODOR.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("A_EVNODOR", aEVNODOR.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("Dswv", dswv.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("L3", l3.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("HzubK", hzubK.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("HzubM", hzubM.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("HzubN", hzubN.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("Dswcol", dswcol.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("DsLcol", dsLcol.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("Tm", tm.ToString("0.0")));
            builder.Append(HDFrame.XML.ValueString("Lm", lm.ToString("0.0")));

            // Each group's opening and closing tags are written even when its dictionary is empty,
            // and an empty group reads back as no entries.
            builder.Append("<MinBc>"); // 콘크리트
            foreach (var item in minBcDict)
            {
                // Each dictionary key becomes an element name with '/' changed to '-': key
                // "C20/25" is written as element C20-25, and SetXMLValues turns '-' back into '/'.
                // A key that already contained '-' therefore comes back with '/' in its place.
                builder.Append(HDFrame.XML.ValueString(item.Key.Replace('/', '-'), item.Value.ToString("0.0")));
            }
            builder.Append("</MinBc>");
            builder.Append("<MinLc>"); // 콘크리트
            foreach (var item in minLcDict)
            {
                builder.Append(HDFrame.XML.ValueString(item.Key.Replace('/', '-'), item.Value.ToString("0.0")));
            }
            builder.Append("</MinLc>");
            builder.Append("<MinBcol>"); // 칼럼 Bc
            foreach (var item in minBcolDict)
            {
                builder.Append(HDFrame.XML.ValueString(item.Key.Replace('/', '-'), item.Value.ToString("0.0")));
            }
            builder.Append("</MinBcol>");
            builder.Append("<MinHcol>"); // 칼럼 Hc
            foreach (var item in minHcolDict)
            {
                builder.Append(HDFrame.XML.ValueString(item.Key.Replace('/', '-'), item.Value.ToString("0.0")));
            }
            builder.Append("</MinHcol>");
            builder.Append("<MinBcbeam>"); // 보 Bc
            // Reads through the MinBcbeamDict property rather than the field; the getter returns
            // the same instance, so the output is the same.
            foreach (var item in MinBcbeamDict)
            {
                builder.Append(HDFrame.XML.ValueString(item.Key.Replace('/', '-'), item.Value.ToString("0.0")));
            }
            builder.Append("</MinBcbeam>");
            builder.Append("<MinHcbeam>"); // 보 Hc
            foreach (var item in MinHcbeamDict)
            {
                builder.Append(HDFrame.XML.ValueString(item.Key.Replace('/', '-'), item.Value.ToString("0.0")));
            }
            builder.Append("</MinHcbeam>");
            // Length follows the dictionary groups; SetXMLValues looks it up by name, so this
            // position does not affect reading.
            builder.Append(HDFrame.XML.ValueString("Length", length.ToString("0.0")));

            builder.Append("</EVNODORAnchor>");

            return builder.ToString();
        }

        /// <summary>
        /// Takes the parent of the EVNODORAnchor element, because it first selects a child by that
        /// name. Given the EVNODORAnchor element itself, it finds no such child and returns with
        /// nothing changed.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;

            xmlNode = xmlNode.SelectSingleNode("EVNODORAnchor");
            if (xmlNode == null) return;
            
            // A missing or unparseable AnchorType falls back to EVNODOR_HD, which matches the field
            // initializer.
            anchorType = HDFrame.XML.ParseEnum<EAnchorType>(xmlNode.SelectSingleNode("AnchorType"), "value", EAnchorType.EVNODOR_HD);

            // Fields are set directly, so unlike the serialization constructor this raises no
            // change notifications. A missing Thread element gives 12.0, while a newly constructed
            // instance starts at 20.
            thread = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Thread"), "value", 12.0);
            material = XML.GetAttributes<string>(xmlNode.SelectSingleNode("Material"), "value", "B500B");
            // This and the other dimensions default to 0.0 when their element is missing.
            akn = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Akn"), "value", 0.0);            
            gEVNODOR = XML.GetAttributes<double>(xmlNode.SelectSingleNode("G_EVNODOR"), "value", 0.0);
            fEVNODOR = XML.GetAttributes<double>(xmlNode.SelectSingleNode("F_EVNODOR"), "value", 0.0);
            hEVNODOR = XML.GetAttributes<double>(xmlNode.SelectSingleNode("H_EVNODOR"), "value", 0.0);
            cEVNODOR = XML.GetAttributes<double>(xmlNode.SelectSingleNode("C_EVNODOR"), "value", 0.0);
            eEVNODOR = XML.GetAttributes<double>(xmlNode.SelectSingleNode("E_EVNODOR"), "value", 0.0);
            aEVNODOR = XML.GetAttributes<double>(xmlNode.SelectSingleNode("A_EVNODOR"), "value", 0.0);
            dswv = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Dswv"), "value", 0.0);
            l3 = XML.GetAttributes<double>(xmlNode.SelectSingleNode("L3"), "value", 0.0);
            hzubK = XML.GetAttributes<double>(xmlNode.SelectSingleNode("HzubK"), "value", 0.0);
            hzubM = XML.GetAttributes<double>(xmlNode.SelectSingleNode("HzubM"), "value", 0.0);
            hzubN = XML.GetAttributes<double>(xmlNode.SelectSingleNode("HzubN"), "value", 0.0);
            dswcol = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Dswcol"), "value", 0.0);
            dsLcol = XML.GetAttributes<double>(xmlNode.SelectSingleNode("DsLcol"), "value", 0.0);
            tm = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Tm"), "value", 0.0);
            lm = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Lm"), "value", 0.0);

            // Concrete
            XmlNode minBcNode = xmlNode.SelectSingleNode("MinBc");
            // minBcNode?.ChildNodes.Count is an int? that is null when the MinBc element is
            // absent; i < null evaluates to false, so the loop runs zero times instead of
            // throwing.
            for (int i = 0; i < minBcNode?.ChildNodes.Count; i++)
            {
                // 콘크리트
                minBcDict.Add(minBcNode.ChildNodes[i].Name.Replace('-', '/'), XML.GetAttributes<double>(minBcNode.ChildNodes[i], "value", 0.0));
            }
            XmlNode minLcNode = xmlNode.SelectSingleNode("MinLc");
            for (int i = 0; i < minLcNode?.ChildNodes.Count; i++)
            {
                // 콘크리트
                minLcDict.Add(minLcNode.ChildNodes[i].Name.Replace('-', '/'), XML.GetAttributes<double>(minLcNode.ChildNodes[i], "value", 0.0));
            }
            XmlNode minBcolNode = xmlNode.SelectSingleNode("MinBcol");
            // Same pattern as the concrete groups; each of the remaining four groups is optional
            // and skipped when its element is missing.
            for (int i = 0; i < minBcolNode?.ChildNodes.Count; i++)
            {
                // Column
                minBcolDict.Add(minBcolNode.ChildNodes[i].Name.Replace('-', '/'), XML.GetAttributes<double>(minBcolNode.ChildNodes[i], "value", 0.0));
            }
            XmlNode minHcolNode = xmlNode.SelectSingleNode("MinHcol");
            for (int i = 0; i < minHcolNode?.ChildNodes.Count; i++)
            {
                // Column
                minHcolDict.Add(minHcolNode.ChildNodes[i].Name.Replace('-', '/'), XML.GetAttributes<double>(minHcolNode.ChildNodes[i], "value", 0.0));
            }
            XmlNode minBcbeamNode = xmlNode.SelectSingleNode("MinBcbeam");
            for (int i = 0; i < minBcbeamNode?.ChildNodes.Count; i++)
            {
                // Beam
                minBcbeamDict.Add(minBcbeamNode.ChildNodes[i].Name.Replace('-', '/'), XML.GetAttributes<double>(minBcbeamNode.ChildNodes[i], "value", 0.0));
            }
            XmlNode minHcbeamNode = xmlNode.SelectSingleNode("MinHcbeam");
            for (int i = 0; i < minHcbeamNode?.ChildNodes.Count; i++)
            {
                // Beam
                minHcbeamDict.Add(minHcbeamNode.ChildNodes[i].Name.Replace('-', '/'), XML.GetAttributes<double>(minHcbeamNode.ChildNodes[i], "value", 0.0));
            }

            // Read by name, so its place after the dictionary groups in the text does not matter;
            // a missing element gives 0.0.
            length = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Length"), "value", 0.0);
        }

        /// <summary>
        /// Compares the complete text forms, so values that format the same are equal: Akn 1.04 and
        /// 1.01 both write "1.0", and Thread 19.6 and 20.4 both write "20". Dictionary entries are
        /// written in enumeration order, so identical entries that enumerate in a different order
        /// compare unequal. This overload takes IHSCAnchor and leaves object.Equals and GetHashCode
        /// unchanged.
        /// </summary>
        public bool Equals(IHSCAnchor obj)
        {
            if (obj == null)
                return false;

            // Both sides rebuild their full text on every call, so the cost grows with the sizes
            // of the six dictionaries.
            return string.Equals(this.GetXMLValues(), obj.GetXMLValues());
        }

        /// <summary>
        /// Has the shape of a PropertyChangedEventHandler: it raises the incoming property name and
        /// event args again through firePropertyChanged and ignores the sender. DebuggerStepThrough
        /// makes the debugger step over its body.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            firePropertyChanged(e.PropertyName, e);
        }

        #endregion ISerialize 구현부
    }
}
