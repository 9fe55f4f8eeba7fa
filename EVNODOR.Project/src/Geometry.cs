/*
 * Holds a set of named linear dimensions, each a measurement object read and written through its
 * Linear.mm indexer, plus an image path, and reports changes to any of them. Each dimension lives
 * in a private backing property. The public property of the same name swaps the object, moves the
 * PropertyChanged subscription from the old object to the new one, and raises its own change
 * event. OnPropertyChanged forwards changes raised inside a measurement. Values leave and return
 * by binary serialization (GetObjectData and the protected constructor share key names) and by an
 * XML fragment (GetXMLValues and SetXMLValues share element names but leave out ImagePath); Equals
 * compares XML text.
 */
using HDFrame;
using EVNODOR.Contracts;
using HDFrame.Data;
using HDFrame.Measurement;
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.ComponentModel;

namespace  EVNODOR.Project
{
    /// <summary>
    /// Which members are stored and restored is decided by the custom GetObjectData and the
    /// protected constructor below, not by the field list.
    /// </summary>
    [Serializable]
    class Geometry : NotifyPropertyChanged, IGeometry
    {
        /// <summary>
        /// The lower-case private auto-properties are the backing stores of the public properties
        /// further down; each starts null and receives its object in a constructor. GetXMLValues
        /// and SetXMLValues read and write these directly, so every one must be non-null when they
        /// run.
        /// </summary>
        IMeasurementProperty<Linear> tj { get; set; } = null; // mm 기둥 상부 frame depth
        IMeasurementProperty<Linear> rj { get; set; } = null; // mm 스토퍼 간격
        IMeasurementProperty<Linear> uj { get; set; } = null; // mm finger end와 스토퍼 간격 (브라켓이 없을 때)

        IMeasurementProperty<Linear> bcol   { get; set; } = null;   //기둥폭
        IMeasurementProperty<Linear> hcol   { get; set; } = null;   //기둥높이
        IMeasurementProperty<Linear> l1col   { get; set; } = null;   //Y=0 지점에서 가까운 기둥 선단부에서 첫번째 로봇이 지나갈 수 있는 단면의 길이(좌우 구분 없음)
        IMeasurementProperty<Linear> l2col   { get; set; } = null;   //Y=0 지점에서 가까운 기둥 선단부에서 두번째 로봇이 지나갈 수 있는 단면의 길이(좌우 구분 없음)

        IMeasurementProperty<Linear> bc { get; set; } = null;   //elevation frame 폭
        IMeasurementProperty<Linear> lc { get; set; } = null;   //elevation 길이
        IMeasurementProperty<Linear> hc { get; set; } = null;   //elevation 높이
        IMeasurementProperty<Linear> ac { get; set; } = null;   //elevation 상부 flange 두께
        IMeasurementProperty<Linear> lsc { get; set; } = null;  //elevation stiffner 길이
        IMeasurementProperty<Linear> evnodor { get; set; } = null;  //elevation stiffner 높이

        IMeasurementProperty<Linear> d_l { get; set; } = null;  //diaphram 길이 한쪽
        IMeasurementProperty<Linear> a_l { get; set; } = null;  //첫번째 robot 길이
        IMeasurementProperty<Linear> b_l { get; set; } = null;  //첫번째 robot 폭

        IMeasurementProperty<Linear> a { get; set; } = null;        //교각/교대 폭
        IMeasurementProperty<Linear> a_l2 { get; set; } = null;     //두번째 robot 길이

        IMeasurementProperty<Linear> bp { get; set; } = null;   //교대 앞판 폭
        IMeasurementProperty<Linear> hp { get; set; } = null;   //교대 앞판 높이
        IMeasurementProperty<Linear> tp { get; set; } = null;   //교대 앞판 두께

        IMeasurementProperty<Linear> tc { get; set; } = null;   //교각 플랜지 두께
        IMeasurementProperty<Linear> deltat { get; set; } = null;   //clearance
        /// <summary>
        /// Starts null; the default constructor replaces it with an empty string and the
        /// serialization constructor with the stored string.
        /// </summary>
        string imagepath = null;

        /// <summary>
        /// Creates every measurement object through its public property so each gets its change
        /// subscription, then fills in defaults. The objects must exist before the indexer
        /// assignments below, which write into them rather than replacing them.
        /// </summary>
        public Geometry()
        {
            // The string given to each object matches the key used for the same value in
            // GetObjectData, in the serialization constructor and in the XML element names.
            Ac         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Ac");
            A_L        = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("A_L");
            Bc         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Bc");
            Bcol       = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Bcol");
            B_L        = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("B_L");
            D_L        = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("D_L");
            Hc         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Hc");
            Hcol       = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Hcol");
            Evnodor        = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Evnodor");
            Lc         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Lc");
            Lsc        = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Lsc");
            L1col      = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("L1col");
            L2col      = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("L2col");     
            Tj         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Tj");
            Rj         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Rj");
            Uj         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("Uj");
            A          = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("A");
            A_L2       = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("A_L2");
            BP         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("BP");
            HP         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("HP");
            TP         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("TP");
            TC         = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("TC");
            DeltaT     = new EVNODOR.Project.MeasurementProperty<HDFrame.Measurement.Linear>("DeltaT");

            // Goes through the setter: the empty string differs from the initial null, so one
            // ImagePath change is raised here.
            this.ImagePath = "";

            Bcol[Linear.mm] = 400;
            Hcol[Linear.mm] = 400;

            Bc[Linear.mm] = 400;
            Hc[Linear.mm] = 400;
            Lc[Linear.mm] = 400;
            // Evnodor and Lsc start at 0 in a new object, although the XML fallback for them is
            // non-zero.
            Evnodor[Linear.mm] = 0;
            Lsc[Linear.mm] = 0;
            Ac[Linear.mm] = 200;

            A_L[Linear.mm] = 200;

            // Derived once from Bc: 400 - 80 = 320, the same number SetXMLValues falls back to.
            // Nothing recomputes it later, so a later change to Bc leaves B_L as it is.
            B_L[Linear.mm] = Bc[Linear.mm] - 80;
            D_L[Linear.mm] = 10;
            A[Linear.mm] = 260;

            A_L2[Linear.mm] = 35;

            // Both start at -1, which SetXMLValues also uses as the fallback for these two.
            L1col[Linear.mm] = -1;
            L2col[Linear.mm] = -1;

            Tj[Linear.mm] = 25;
            Rj[Linear.mm] = 10;
            Uj[Linear.mm] = 20;

            BP[Linear.mm] = 310;
            HP[Linear.mm] = 260;
            TP[Linear.mm] = 3;

            TC[Linear.mm] = 20;
            DeltaT[Linear.mm] = 3;
        }
        /// <summary>
        /// Rebuilds an instance from the keys written by GetObjectData. Each value goes through its
        /// public setter, so the restored measurement objects get their subscriptions just as in
        /// the default constructor. SerializationInfo.GetValue throws SerializationException when a
        /// key is absent, so stored data must contain every name read here.
        /// </summary>
        protected Geometry(SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo looks values up by name, so the order of these reads does not have
            // to follow the order of the writes; only the names and types must match.
            this.Ac = (IMeasurementProperty<Linear>)info.GetValue("Ac", typeof(IMeasurementProperty<Linear>));
            this.A_L = (IMeasurementProperty<Linear>)info.GetValue("A_L", typeof(IMeasurementProperty<Linear>));
            this.Bc = (IMeasurementProperty<Linear>)info.GetValue("Bc", typeof(IMeasurementProperty<Linear>));
            this.Bcol = (IMeasurementProperty<Linear>)info.GetValue("Bcol", typeof(IMeasurementProperty<Linear>));
            this.B_L = (IMeasurementProperty<Linear>)info.GetValue("B_L", typeof(IMeasurementProperty<Linear>));
            this.D_L = (IMeasurementProperty<Linear>)info.GetValue("D_L", typeof(IMeasurementProperty<Linear>));
            this.Hc = (IMeasurementProperty<Linear>)info.GetValue("Hc", typeof(IMeasurementProperty<Linear>));
            this.Hcol = (IMeasurementProperty<Linear>)info.GetValue("Hcol", typeof(IMeasurementProperty<Linear>));
            this.Evnodor = (IMeasurementProperty<Linear>)info.GetValue("Evnodor", typeof(IMeasurementProperty<Linear>));
            this.Lc = (IMeasurementProperty<Linear>)info.GetValue("Lc", typeof(IMeasurementProperty<Linear>));
            this.Lsc = (IMeasurementProperty<Linear>)info.GetValue("Lsc", typeof(IMeasurementProperty<Linear>));

            this.L1col = (IMeasurementProperty<Linear>)info.GetValue("L1col", typeof(IMeasurementProperty<Linear>));
            this.L2col = (IMeasurementProperty<Linear>)info.GetValue("L2col", typeof(IMeasurementProperty<Linear>));
  
            this.Tj = (IMeasurementProperty<Linear>)info.GetValue("Tj", typeof(IMeasurementProperty<Linear>));
            this.Rj = (IMeasurementProperty<Linear>)info.GetValue("Rj", typeof(IMeasurementProperty<Linear>));
            this.Uj = (IMeasurementProperty<Linear>)info.GetValue("Uj", typeof(IMeasurementProperty<Linear>));
            this.A = (IMeasurementProperty<Linear>)info.GetValue("A", typeof(IMeasurementProperty<Linear>));
            this.A_L2 = (IMeasurementProperty<Linear>)info.GetValue("A_L2", typeof(IMeasurementProperty<Linear>));

            this.BP = (IMeasurementProperty<Linear>)info.GetValue("BP", typeof(IMeasurementProperty<Linear>));
            this.HP = (IMeasurementProperty<Linear>)info.GetValue("HP", typeof(IMeasurementProperty<Linear>));
            this.TP = (IMeasurementProperty<Linear>)info.GetValue("TP", typeof(IMeasurementProperty<Linear>));

            this.TC = (IMeasurementProperty<Linear>)info.GetValue("TC", typeof(IMeasurementProperty<Linear>));
            this.DeltaT = (IMeasurementProperty<Linear>)info.GetValue("DeltaT", typeof(IMeasurementProperty<Linear>));
            // Read with GetString because it was stored as a plain string rather than as a
            // measurement object.
            this.ImagePath = info.GetString("ImagePath");
        }


        /// <summary>
        /// Every measurement property below follows this same pattern; the comments here explain it
        /// once.
        /// </summary>
        public IMeasurementProperty<Linear> Ac
        {
            get => ac;
            set
            {
                // Reference comparison: assigning the same object again does nothing, which keeps
                // the handler from being attached twice. A different object holding equal values
                // still counts as a change.
                if (!ReferenceEquals(value, ac)) {
                    var oldValue = ac;
                    var newValue = value;
            
                    // Order matters: the getter still returns the old object here, so the handler
                    // is removed from it before the backing store is replaced, and the check after
                    // the assignment attaches it to the new object. Reversed, the old object would
                    // keep raising events into this instance. Assigning null only detaches.
                    if (Ac != null) Ac.PropertyChanged -= OnPropertyChanged;
                    ac = newValue;
                    if (Ac != null) Ac.PropertyChanged += OnPropertyChanged;

                    // Raised after the swap and carrying both objects, so a listener that reads Ac
                    // while handling it already sees the new object.
                    firePropertyChanged(nameof(Ac), oldValue, newValue);
                }
            }
        }


        public IMeasurementProperty<Linear> A_L
        {
            get => a_l;
            set
            {
                if (!ReferenceEquals(value, a_l)) {
                    var oldValue = a_l;
                    var newValue = value;
            
                    if (A_L != null) A_L.PropertyChanged -= OnPropertyChanged;
                    a_l = newValue;
                    if (A_L != null) A_L.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(A_L), oldValue, newValue);
                }
            }
        }


        /// <summary>
        /// Replacing or changing Bc does not update B_L, which the default constructor derived from
        /// Bc only once.
        /// </summary>
        public IMeasurementProperty<Linear> Bc
        {
            get => bc;
            set
            {
                if (!ReferenceEquals(value, bc)) {
                    var oldValue = bc;
                    var newValue = value;
            
                    if (Bc != null) Bc.PropertyChanged -= OnPropertyChanged;
                    bc = newValue;
                    if (Bc != null) Bc.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Bc), oldValue, newValue);
                }
            }
        }


        public IMeasurementProperty<Linear> Bcol
        {
            get => bcol;
            set
            {
                if (!ReferenceEquals(value, bcol)) {
                    var oldValue = bcol;
                    var newValue = value;
            
                    if (Bcol != null) Bcol.PropertyChanged -= OnPropertyChanged;
                    bcol = newValue;
                    if (Bcol != null) Bcol.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Bcol), oldValue, newValue);
                }
            }
        }


        public IMeasurementProperty<Linear> B_L
        {
            get => b_l;
            set
            {
                if (!ReferenceEquals(value, b_l)) {
                    var oldValue = b_l;
                    var newValue = value;
            
                    if (B_L != null) B_L.PropertyChanged -= OnPropertyChanged;
                    b_l = newValue;
                    if (B_L != null) B_L.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(B_L), oldValue, newValue);
                }
            }
        }


        public IMeasurementProperty<Linear> D_L
        {
            get => d_l;
            set
            {
                if (!ReferenceEquals(value, d_l)) {
                    var oldValue = d_l;
                    var newValue = value;
            
                    if (D_L != null) D_L.PropertyChanged -= OnPropertyChanged;
                    d_l = newValue;
                    if (D_L != null) D_L.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(D_L), oldValue, newValue);
                }
            }
        }


        /// <summary>
        /// Hc is the divisor in IsShortCorbel, so replacing it with null makes that property throw.
        /// </summary>
        public IMeasurementProperty<Linear> Hc
        {
            get => hc;
            set
            {
                if (!ReferenceEquals(value, hc)) {
                    var oldValue = hc;
                    var newValue = value;
            
                    if (Hc != null) Hc.PropertyChanged -= OnPropertyChanged;
                    hc = newValue;
                    if (Hc != null) Hc.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Hc), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> Hcol
        {
            get => hcol;
            set
            {
                if (!ReferenceEquals(value, hcol)) {
                    var oldValue = hcol;
                    var newValue = value;
            
                    if (Hcol != null) Hcol.PropertyChanged -= OnPropertyChanged;
                    hcol = newValue;
                    if (Hcol != null) Hcol.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Hcol), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> Evnodor
        {
            get => evnodor;
            set
            {
                if (!ReferenceEquals(value, evnodor)) {
                    var oldValue = evnodor;
                    var newValue = value;
            
                    if (Evnodor != null) Evnodor.PropertyChanged -= OnPropertyChanged;
                    evnodor = newValue;
                    if (Evnodor != null) Evnodor.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Evnodor), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> Lc
        {
            get => lc;
            set
            {
                if (!ReferenceEquals(value, lc)) {
                    var oldValue = lc;
                    var newValue = value;
            
                    if (Lc != null) Lc.PropertyChanged -= OnPropertyChanged;
                    lc = newValue;
                    if (Lc != null) Lc.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Lc), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> Lsc
        {
            get => lsc;
            set
            {
                if (!ReferenceEquals(value, lsc)) {
                    var oldValue = lsc;
                    var newValue = value;
            
                    if (Lsc != null) Lsc.PropertyChanged -= OnPropertyChanged;
                    lsc = newValue;
                    if (Lsc != null) Lsc.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Lsc), oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// L1col and L2col use -1 both as the constructor default and as the XML fallback, so
        /// either path leaves the same starting value.
        /// </summary>
        public IMeasurementProperty<Linear> L1col
        {
            get => l1col;
            set
            {
                if (!ReferenceEquals(value, l1col)) {
                    var oldValue = l1col;
                    var newValue = value;
            
                    if (L1col != null) L1col.PropertyChanged -= OnPropertyChanged;
                    l1col = newValue;
                    if (L1col != null) L1col.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(L1col), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> L2col
        {
            get => l2col;
            set
            {
                if (!ReferenceEquals(value, l2col)) {
                    var oldValue = l2col;
                    var newValue = value;
            
                    if (L2col != null) L2col.PropertyChanged -= OnPropertyChanged;
                    l2col = newValue;
                    if (L2col != null) L2col.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(L2col), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> Tj
        {
            get => tj;
            set
            {
                if (!ReferenceEquals(value, tj)) {
                    var oldValue = tj;
                    var newValue = value;
            
                    if (Tj != null) Tj.PropertyChanged -= OnPropertyChanged;
                    tj = newValue;
                    if (Tj != null) Tj.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Tj), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> Rj
        {
            get => rj;
            set
            {
                if (!ReferenceEquals(value, rj)) {
                    var oldValue = rj;
                    var newValue = value;
            
                    if (Rj != null) Rj.PropertyChanged -= OnPropertyChanged;
                    rj = newValue;
                    if (Rj != null) Rj.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Rj), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> Uj
        {
            get => uj;
            set
            {
                if (!ReferenceEquals(value, uj)) {
                    var oldValue = uj;
                    var newValue = value;
            
                    if (Uj != null) Uj.PropertyChanged -= OnPropertyChanged;
                    uj = newValue;
                    if (Uj != null) Uj.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(Uj), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> A
        {
            get => a;
            set
            {
                if (!ReferenceEquals(value, a)) {
                    var oldValue = a;
                    var newValue = value;
            
                    if (A != null) A.PropertyChanged -= OnPropertyChanged;
                    a = newValue;
                    if (A != null) A.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(A), oldValue, newValue);
                }
            }
        }
        public IMeasurementProperty<Linear> A_L2
        {
            get => a_l2;
            set
            {
                if (!ReferenceEquals(value, a_l2)) {
                    var oldValue = a_l2;
                    var newValue = value;
            
                    if (A_L2 != null) A_L2.PropertyChanged -= OnPropertyChanged;
                    a_l2 = newValue;
                    if (A_L2 != null) A_L2.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(A_L2), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> BP
        {
            get => bp;
            set
            {
                if (!ReferenceEquals(value, bp)) {
                    var oldValue = bp;
                    var newValue = value;
            
                    if (BP != null) BP.PropertyChanged -= OnPropertyChanged;
                    bp = newValue;
                    if (BP != null) BP.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(BP), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> HP
        {
            get => hp;
            set
            {
                if (!ReferenceEquals(value, hp)) {
                    var oldValue = hp;
                    var newValue = value;
            
                    if (HP != null) HP.PropertyChanged -= OnPropertyChanged;
                    hp = newValue;
                    if (HP != null) HP.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(HP), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> TP
        {
            get => tp;
            set
            {
                if (!ReferenceEquals(value, tp)) {
                    var oldValue = tp;
                    var newValue = value;
            
                    if (TP != null) TP.PropertyChanged -= OnPropertyChanged;
                    tp = newValue;
                    if (TP != null) TP.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(TP), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> TC
        {
            get => tc;
            set
            {
                if (!ReferenceEquals(value, tc)) {
                    var oldValue = tc;
                    var newValue = value;
            
                    if (TC != null) TC.PropertyChanged -= OnPropertyChanged;
                    tc = newValue;
                    if (TC != null) TC.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(TC), oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> DeltaT
        {
            get => deltat;
            set
            {
                if (!ReferenceEquals(value, deltat)) {
                    var oldValue = deltat;
                    var newValue = value;
            
                    if (DeltaT != null) DeltaT.PropertyChanged -= OnPropertyChanged;
                    deltat = newValue;
                    if (DeltaT != null) DeltaT.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged(nameof(DeltaT), oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Unlike the measurement properties, this compares by string value, so setting the same
        /// text again raises nothing. It is written by GetObjectData but not by GetXMLValues, so it
        /// plays no part in Equals.
        /// </summary>
        public string ImagePath
        {
            get { return imagepath; }
            set
            {
                if (value != imagepath)
                {
                    string oldValue = imagepath;

                    imagepath = value;

                    firePropertyChanged(nameof(ImagePath), oldValue, value);
                }
            }

        }

        /// <summary>
        /// Computed on every read from the current Ac and Hc in mm; both must be non-null. With the
        /// constructor defaults 200 / 400 = 0.5, which meets the &lt;= 0.5 bound, so a new object
        /// reports true. With the XML fallbacks 140 / 400 = 0.35, also true.
        /// </summary>
        public bool IsShortCorbel
        {
            get
            {
                return Ac[Linear.mm] / Hc[Linear.mm] <= 0.5 ? true : false;
            }
        }

        /// <summary>
        /// Writes every measurement object and ImagePath under the names the protected constructor
        /// reads. Adding a value means adding it to both places under the same key.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Records the runtime type, so a derived instance is rebuilt as that type through its
            // own serialization constructor.
            info.SetType(this.GetType());

            info.AddValue("Ac", this.Ac);
            info.AddValue("A_L", this.A_L);
            info.AddValue("Bc", this.Bc);
            info.AddValue("Bcol", this.Bcol);
            info.AddValue("B_L", this.B_L);
            info.AddValue("D_L", this.D_L);
            info.AddValue("Hc", this.Hc);
            info.AddValue("Hcol", this.Hcol);
            info.AddValue("Evnodor", this.Evnodor);
            info.AddValue("Lc", this.Lc);
            info.AddValue("Lsc", this.Lsc);
            info.AddValue("L1col", this.L1col);
            info.AddValue("L2col", this.L2col);

            info.AddValue("Tj", this.Tj);
            info.AddValue("Rj", this.Rj);
            info.AddValue("Uj", this.Uj);

            info.AddValue("A", this.A);
            info.AddValue("A_L2", this.A_L2);

            info.AddValue("BP", this.BP);
            info.AddValue("HP", this.HP);
            info.AddValue("TP", this.TP);

            info.AddValue("TC", this.TC);
            info.AddValue("DeltaT", this.DeltaT);
            info.AddValue("ImagePath", this.ImagePath);
        }
        /// <summary>
        /// Builds a Geometry element holding one child per measurement in a fixed order, each value
        /// read in mm and formatted with "0.##". At most two decimals survive, so 12.3456 becomes
        /// "12.35" and 400 becomes "400". The backing stores are read directly, so a null assigned
        /// through a setter fails here. ImagePath is not written.
        /// </summary>
        public string GetXMLValues()
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append(@"<Geometry>");

            str.Append(XML.ValueString(@"Ac", ac[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"A_L", a_l[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"Bc", bc[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"Bcol", bcol[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"B_L", b_l[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"D_L", d_l[Linear.mm].ToString(@"0.##")));

            str.Append(XML.ValueString(@"Hc", hc[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"Hcol", hcol[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"Evnodor", evnodor[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"Lc", lc[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"Lsc", lsc[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"L1col", l1col[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"L2col", l2col[Linear.mm].ToString(@"0.##")));

            str.Append(XML.ValueString(@"Tj", tj[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"Rj", rj[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"Uj", uj[Linear.mm].ToString(@"0.##")));

            str.Append(XML.ValueString(@"A", a[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"A_L2", a_l2[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"BP", bp[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"HP", hp[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"TP", tp[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"TC", tc[Linear.mm].ToString(@"0.##")));
            str.Append(XML.ValueString(@"DeltaT", deltat[Linear.mm].ToString(@"0.##")));

            str.Append(@"</Geometry>");

            return str.ToString();
        }
        /// <summary>
        /// Expects the node that contains the Geometry element, not that element itself, and
        /// returns without change if either is missing. It writes through the indexers of the
        /// existing measurement objects instead of the public setters, so those objects and their
        /// subscriptions stay in place; the backing stores must already be non-null.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            // Looks only for a direct child named Geometry.
            xmlNode = xmlNode.SelectSingleNode(@"Geometry");
            if (xmlNode == null) return;

            // The third argument is the value used when the element or its value attribute is
            // absent. Several of these fallbacks differ from the constructor defaults: Ac 140 vs
            // 200, Evnodor 150 vs 0, Lsc 300 vs 0, Tj, Rj and Uj 0 vs 25, 10 and 20, BP 300 vs
            // 310, HP 250 vs 260. A partial file therefore does not reproduce a freshly
            // constructed object.
            ac[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Ac"), @"value", 140.0);
            // Element names match those GetXMLValues writes, so its output, once wrapped in a
            // parent node, restores every value as rounded to two decimals.
            a_l[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"A_L"), @"value", 200.0);
            bc[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Bc"), @"value", 400.0);
            bcol[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Bcol"), @"value", 400.0);
            // The fallback 320 equals the constructor's Bc - 80 with Bc at 400, but it is a fixed
            // number and does not follow the Bc just read.
            b_l[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"B_L"), @"value", 320.0);
            d_l[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"D_L"), @"value", 10.0);

            hc[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Hc"), @"value", 400.0);
            hcol[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Hcol"), @"value", 400.0);
            evnodor[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Evnodor"), @"value", 150.0);
            lc[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Lc"), @"value", 400.0);
            lsc[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Lsc"), @"value", 300.0);
            l1col[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"L1col"), @"value", -1.0);
            l2col[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"L2col"), @"value", -1.0);
            
            tj[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Tj"), @"value", 0.0);
            rj[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Rj"), @"value", 0.0);
            uj[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"Uj"), @"value", 0.0);

            a[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"A"), @"value", 260.0);
            a_l2[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"A_L2"), @"value", 35.0);
            bp[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"BP"), @"value", 300.0);
            hp[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"HP"), @"value", 250.0);
            tp[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"TP"), @"value", 3.0);

            tc[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"TC"), @"value", 20.0);
            deltat[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode(@"DeltaT"), @"value", 3.0);

        }
        /// <summary>
        /// Two geometries count as equal when their XML text matches. Values that agree after
        /// rounding to two decimals therefore compare equal (10.001 and 10.004 both give "10"), and
        /// ImagePath is ignored. The argument must also implement IDataXMLValues, because the
        /// explicit cast throws InvalidCastException otherwise.
        /// </summary>
        public bool Equals(IGeometry obj)
        {
            // A null argument gives false before any XML is built.
            if (obj == null) return false;
            return string.Equals(GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues());
        }
        /// <summary>
        /// Attached to every measurement object by the property setters. It passes the event on
        /// under the name and arguments the measurement reported, not under the Geometry property
        /// name such as Ac.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged(e.PropertyName, e);
        }
    }
}
