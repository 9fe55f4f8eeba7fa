/*
 * Holds one design position as a set of child data objects: general data, stamp, geometry, design
 * load, constructive spec, anchor, HUC data and three result sets. From these it computes bond
 * strength, edge distances, covers and a wall flag anew on each read. Each child setter except the
 * stamp's moves the child's PropertyChanged to a handler that re-raises it with the child's name
 * as a prefix, so a listener on the position sees nested changes as "Child.Property". The XML pair
 * and the binary serialization pair each write and read the children in a fixed order. The
 * computed getters read ConstructiveSpec, Geometry, EVNODORAnchor and DesignLoad, so these must be
 * set before the getters are used.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using HDFrame;
using HDFrame.Data;
using HDFrame.Measurement;
using EVNODOR.Contracts;

namespace EVNODOR.Project
{
  /// <summary>
  /// Binary serialization goes through GetObjectData and the protected constructor, which must use
  /// the same keys. The PropertyChanged event is excluded from serialization, so subscribers are
  /// not carried along.
  /// </summary>
  [Serializable]
  internal class Position : StructurePosition, IPosition
  {
    #region Constructor

    /// <summary>
    /// Every child is assigned through its property setter, so each one except the stamp is
    /// subscribed at once. No listener exists yet, so the change events raised here reach nobody.
    /// </summary>
    public Position()
    {
      Common = new Common();
      Stampel = new Stamp();
      Geometry = new Geometry();
      DesignLoad = new DesignLoad();
      ConstructiveSpec = new ConstructiveSpec();
      EVNODORAnchor = new EVNODORAnchor();
      HUC = new CHUC_Data();
      Results = new Results();
      ResultsHSCC = new ResultsHSCC();
      ResultsHSCB = new ResultsHSCB();
    }


    /// <summary>
    /// Reads the keys that GetObjectData writes, including "Stamp" for Stampel, and assigns through
    /// the setters so the child subscriptions are rebuilt. SerializationInfo throws when a key is
    /// absent, so a new key must be added on both sides.
    /// </summary>
    protected Position(SerializationInfo info, StreamingContext context) : base()
    {
      Name = info.GetString("Name");
      Common = (ICommon)info.GetValue("Common", typeof(ICommon));
      Stampel = (IStamp)info.GetValue("Stamp", typeof(IStamp));
      Geometry = (IGeometry)info.GetValue("Geometry", typeof(IGeometry));
      DesignLoad = (IDesignLoad)info.GetValue("DesignLoad", typeof(IDesignLoad));
      ConstructiveSpec = (IConstructiveSpec)info.GetValue("ConstructiveSpec", typeof(IConstructiveSpec));
      EVNODORAnchor = (IHSCAnchor)info.GetValue("EVNODORAnchor", typeof(IHSCAnchor));
      HUC = (IHUC_Data)info.GetValue("HUC", typeof(IHUC_Data));
      Results = (IResults)info.GetValue("Results", typeof(IResults));
      ResultsHSCC = (IResultsHSCC)info.GetValue("ResultsHSCC", typeof(IResultsHSCC));
      ResultsHSCB = (IResultsHSCB)info.GetValue("ResultsHSCB", typeof(IResultsHSCB));
      UserSelection = (string)info.GetValue("UserSelection", typeof(string));
      IsCW2Verify = (bool)info.GetValue("IsCW2Verify", typeof(bool));
    }

    #endregion

    #region Properties

    /// <summary>
    /// The backing fields stay null until a setter runs, huc included, since it has no initializer;
    /// userselection starts empty.
    /// </summary>
    ICommon common = null;
    IGeometry geometry = null;
    IDesignLoad designload = null;
    IConstructiveSpec constructivespec = null;
    IResults results = null;
    IHSCAnchor hscanchor=null;
    IHUC_Data huc;
    string userselection = "";
    bool iscw2verify = false;
    IResultsHSCC resultsHSCC = null;
    IResultsHSCB resultsHSCB = null;
    IStamp stampel = null;

    /// <summary>
    /// Bond strength computed from the concrete class and the bond condition. Example with fck = 30
    /// and BondCondition not 1: ftk = 0.3 · 30^(2/3) ≈ 2.897, ftd ≈ 2.028, fbd = 2.25 · 2.028 / 1.5
    /// ≈ 3.041. With BondCondition = 1 the result is ≈ 2.129.
    /// </summary>
    public double Fbd
    {
      get
      {
        // fck is parsed from the two characters at index 1 of the Concrete string; a shorter or
        // non-numeric string makes Substring or Parse throw.
        string concrete = ConstructiveSpec.Concrete;
        double fck = double.Parse(concrete.Substring(1, 2));
        double ftk = 0.3 * Math.Pow(fck, 0.6666666666666666);
        // Above fck 50 the power law is replaced by a log law on fck + 8, e.g. fck = 60 gives 2.12
        // · ln(7.8) ≈ 4.35.
        if (fck > 50d) ftk = 2.12 * Math.Log(1 + ((fck + 8d) / 10d));
        double ftd = ftk * 0.7;
        double eta1 = 1.0, eta2 = 1.0;
        // Only BondCondition 1 lowers eta1 to 0.7; eta2 is fixed at 1.0.
        if (ConstructiveSpec.BondCondition == 1) eta1 = 0.7;
        double gammaC = 1.5;
        double fbd = 2.25d * eta1 * eta2 * ftd / gammaC;
        fbd = Math.Round(fbd, 3);

        return fbd;
      }
    }

    /// <summary>
    /// Minimum edge distance in mm. It is built on CvEVNODORMinOK, so every cover rule there also moves
    /// this value.
    /// </summary>
    public double UeMin
    {
      get
      {
        double e = EVNODORAnchor.E_EVNODOR;
        double f = EVNODORAnchor.F_EVNODOR;
        double g = EVNODORAnchor.G_EVNODOR;
        double h = EVNODORAnchor.H_EVNODOR;
        // The head width is chosen as dAppHead in the cover getters: "V" takes G, the head width
        // parallel to the application direction, which CvEVNODORMinOK also uses.
        double dAppHead = ConstructiveSpec.Head == "V" ? g : f;
        double thread = EVNODORAnchor.Thread;
        // The gap e between layers counts only for a wall whose corbel type is not "M"; every
        // other case stacks the heads with no gap.
        if ((ConstructiveSpec.ApplicationTyp == EApplicationTyp.Wall && ConstructiveSpec.CorbelType == "M")
            || ConstructiveSpec.ApplicationTyp != EApplicationTyp.Wall) e = 0d;

        // The parallel cover is reduced by half the excess of head width over thread. Example:
        // CvEVNODORMinOK = 45, dAppHead = 40, thread = 20 gives cvMin = 35.
        double cvMin = CvEVNODORMinOK - (dAppHead - thread) / 2d;
        int layer = ConstructiveSpec.EVNODORLayer;
        // b1 is the cover plus half the stack of layer heads and gaps. Example with layer = 2,
        // dAppHead = 40, e = 10 and cvMin = 30: b1 = 30 + 0.5 · (80 + 10) = 75.
        double b1 = cvMin + 0.5 * ((layer* dAppHead) + ((layer - 1)*e));
        // Application types other than Wall, Corbel and Haunch leave this at 0.
        double ueMin = 0d;

        if (ConstructiveSpec.ApplicationTyp == EApplicationTyp.Wall)
        {
          double aL = Geometry.A_L[Linear.mm];
          // A wall takes the larger of half the cover plus H, and half of b1 plus H less half of
          // A_L.
          ueMin = Math.Max((cvMin / 2d) + h, (b1 / 2d) + h - (aL / 2d));
        }
        else if (ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel ||
                 ConstructiveSpec.ApplicationTyp == EApplicationTyp.Haunch)
        {
          double dMin = ConstructiveSpec.MinCvBst;
          // With XForCalculation the nominal cover Cnom replaces MinCvBst, matching the Cnom
          // branch of the cover getters.
          if (ConstructiveSpec.Expositionsklasse == EExposureClass.XForCalculation)
            dMin = ConstructiveSpec.Cnom[Linear.mm];
          double ved = DesignLoad.Ved[Pointload.N];
          // fcd is taken from the results field rather than computed here, so for a corbel or
          // haunch Results and its VCALPAR must already be filled.
          double fcd = results.VCALPAR.fcd;
          double l = Geometry.B_L[Linear.mm];
          double sigmaRd = ved / (fcd * l);

          if (ConstructiveSpec.UseElastomerlager == true)
          {
            ueMin = Math.Max(EVNODORAnchor.H_EVNODOR + (dMin / 2d),
              EVNODORAnchor.H_EVNODOR + (b1 / 2d) - (sigmaRd / 2d));
          }
          else
          {
            // Without an elastomer bearing the stress is taken over Bc with twice the load, and
            // two thirds of it is subtracted. Example: ved = 170000 N, fcd = 17, Bc = 200 gives
            // sigmaRd = 100 and a deduction of ≈ 66.7.
            sigmaRd = 2 * ved / (fcd * Geometry.Bc[Linear.mm]);
            ueMin = Math.Max(EVNODORAnchor.H_EVNODOR + (dMin / 2d),
              EVNODORAnchor.H_EVNODOR + (b1 / 2d) - ((2 * sigmaRd) / 3));
          }
        }

        return ueMin;
      }
    }

    /// <summary>
    /// Available edge distance in mm from geometry and load; UeMin is the required counterpart.
    /// Types other than Wall, Corbel and Haunch return 0.
    /// </summary>
    public double Ue
    {
      get
      {
        double dMin = ConstructiveSpec.MinCvBst;
        if (ConstructiveSpec.Expositionsklasse == EExposureClass.XForCalculation)
          dMin = ConstructiveSpec.Cnom[Linear.mm];
        double lc = Geometry.Lc[Linear.mm];
        double aL = Geometry.A_L[Linear.mm];
        double ac = Geometry.Ac[Linear.mm];
        // b1 is the free length Lc less Ac and half of A_L; only the wall branch uses it.
        double b1 = lc - ac - (aL / 2d);
        double ue = 0d;
        if (ConstructiveSpec.ApplicationTyp == EApplicationTyp.Wall) ue = b1 - dMin;
        else if (ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel ||
                 ConstructiveSpec.ApplicationTyp == EApplicationTyp.Haunch)
        {
          double a = Geometry.A[Linear.mm];
          double a2 = Geometry.A_L2[Linear.mm];
          double ved = DesignLoad.Ved[Pointload.N];
          // With an elastomer bearing the load plays no part; A_L and A_L2 are subtracted from A
          // along with the cover.
          if (ConstructiveSpec.UseElastomerlager) ue = a - dMin - aL - a2;
          else
          {
            string concrete = ConstructiveSpec.Concrete;
            double fck = double.Parse(concrete.Substring(1, 2));
            double alpha = 0.85d;
            double gammaC = 1.5;
            // Here fcd is computed locally as 0.85 · fck / 1.5, e.g. fck = 30 gives 17. With ved =
            // 170000 N and Bc = 200, sigmaRd = 50, which is subtracted from A together with the
            // cover.
            double fcd = (alpha * fck) / gammaC;
            double sigmaRd = ved / (fcd * Geometry.Bc[Linear.mm]);
            ue = a - dMin - sigmaRd;
          }
        }

        return ue;
      }
    }

    /// <summary>
    /// Minimum cover in mm across the head, perpendicular to the application direction. The
    /// exposure-class table must stay the same as the one in CvEVNODORMinOK.
    /// </summary>
    public double CvEVNODORMinSK
    {
      get
      {
        #region prepare variables

        double c = EVNODORAnchor.C_EVNODOR;
        double f = EVNODORAnchor.F_EVNODOR;
        double g = EVNODORAnchor.G_EVNODOR;
        double K = EVNODORAnchor.Thread;
        double dHead =
          ConstructiveSpec.Head == "V" ? f : g; // dHead = vertical accesibility
        double dAppHead = ConstructiveSpec.Head == "V" ? g : f; // dAppHead = EVNODOR head parallel to application direction
        double bCol = Geometry.Bcol[Linear.mm];
        double bSW = ConstructiveSpec.Dsw[Linear.mm];
        double colRe = ConstructiveSpec.ColReDs[Linear.mm];
        double ws = Geometry.Bc[Linear.mm];

        #endregion prepare variables

        // These defaults are used only for XForCalculation, whose result is later replaced by the
        // Cnom-based value, so they never reach the return value.
        double dMin = 10d;
        double dDeltaMin = 10d;

        switch (ConstructiveSpec.Expositionsklasse)
        {
          case EExposureClass.XForCalculation:
            break;
          case EExposureClass.XC1:
          case EExposureClass.XC2:
            dMin = 10d;
            dDeltaMin = 10d;
            break;
          case EExposureClass.XC3:
          case EExposureClass.XC4:
            dMin = 20d;
            dDeltaMin = 15d;
            break;
          case EExposureClass.XD1:
            dMin = 25d;
            dDeltaMin = 15d;
            break;
          default:
            dMin = 40d;
            dDeltaMin = 15d;
            break;
        }

        // A ReducedDeltaCdev of 1 takes 5 mm off the deviation allowance, e.g. XC3 goes from 15 to
        // 10; any other value keeps it.
        if (ConstructiveSpec.ReducedDeltaCdev == 1)
          dDeltaMin -= 5d; // 5mm reduction

        double cMinBST = ConstructiveSpec.MinCvBst;
        // The larger of C and the exposure cover plus half the head excess over the thread.
        // Example: XC3 with reduction, dHead = 40, K = 20 gives 20 + 10 + 10 = 40, unless C is
        // larger.
        double resCVHSCSK = Math.Max(c, dMin + dDeltaMin + ((dHead - K) / 2d));
        // For a wall or column the cover must also reach MinCvBst plus Dsw, and ColReDs is added
        // too when Bcol is not wider than Bc plus 2 · ColReDs. Example: Bcol = 300, Bc = 200,
        // ColReDs = 40 gives 280 < 300, so ColReDs is not added.
        if (ConstructiveSpec.ApplicationTyp == EApplicationTyp.Wall || ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column) resCVHSCSK = (bCol > ws + 2d * colRe) ? Math.Max(resCVHSCSK, cMinBST + bSW) : Math.Max(resCVHSCSK, cMinBST + bSW + colRe);
        double cnomEVNODOR = ConstructiveSpec.Cnom[Linear.mm];

        // The Cnom variant ignores the exposure table and starts from the nominal cover.
        double resCVHSCSKDU = Math.Max(c, cnomEVNODOR + ((dHead - K) / 2d));
        if (ConstructiveSpec.ApplicationTyp == EApplicationTyp.Wall || ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column) resCVHSCSKDU = (bCol > ws + 2d * colRe) ? Math.Max(resCVHSCSKDU, cnomEVNODOR + bSW) : Math.Max(resCVHSCSKDU, cnomEVNODOR + bSW + colRe);

        double returnedValue = resCVHSCSK;
        if (ConstructiveSpec.Expositionsklasse == EExposureClass.XForCalculation) returnedValue = resCVHSCSKDU;
        // Tm is added after the exposure branch is chosen, so it applies to both the table value
        // and the Cnom value for a wall whose corbel type is not "M".
        if (ConstructiveSpec.ApplicationTyp == EApplicationTyp.Wall &&
            ConstructiveSpec.CorbelType != "M") returnedValue += EVNODORAnchor.Tm;

        return returnedValue;
      }
    }

    /// <summary>
    /// Minimum cover in mm parallel to the application direction, using dAppHead. Unlike the SK
    /// variant, the MinCvBst plus Dsw floor applies to every application type, and neither C nor Tm
    /// is involved. UeMin builds on this value.
    /// </summary>
    public double CvEVNODORMinOK
    {
      get
      {
        double c = EVNODORAnchor.C_EVNODOR;
        double f = EVNODORAnchor.F_EVNODOR;
        double g = EVNODORAnchor.G_EVNODOR;
        double k = EVNODORAnchor.Thread;
        double dHead =
          ConstructiveSpec.Head == "V" ? f : g; // dHead = vertical accesibility
        double dAppHead = ConstructiveSpec.Head == "V" ? g : f; // dAppHead = EVNODOR head parallel to application direction
        double bCol = Geometry.Bcol[Linear.mm];
        double bSW = ConstructiveSpec.Dsw[Linear.mm];
        double colRe = ConstructiveSpec.ColReDs[Linear.mm];
        double ws = Geometry.Bc[Linear.mm];

        #region prepare variables

        double dMin = 10d;
        double dDeltaMin = 10d;

        switch (ConstructiveSpec.Expositionsklasse)
        {
          case EExposureClass.XForCalculation:
            break;
          case EExposureClass.XC1:
          case EExposureClass.XC2:
            dMin = 10d;
            dDeltaMin = 10d;
            break;
          case EExposureClass.XC3:
          case EExposureClass.XC4:
            dMin = 20d;
            dDeltaMin = 15d;
            break;
          case EExposureClass.XD1:
            dMin = 25d;
            dDeltaMin = 15d;
            break;
          default:
            dMin = 40d;
            dDeltaMin = 15d;
            break;
        }

        if (ConstructiveSpec.ReducedDeltaCdev == 1)
          dDeltaMin -= 5d; // 5mm reduction

        #endregion prepare variables

        double cMinBST = ConstructiveSpec.MinCvBst;
        // Example: XC1 without reduction, dAppHead = 40, k = 20 gives 20 + 10 = 30. Against
        // MinCvBst 25 plus Dsw 10 = 35, the result is 35.
        double resCVHSCOK = Math.Max((dMin + dDeltaMin) + ((dAppHead - k) / 2d), cMinBST + bSW);

        double cnomEVNODOR = ConstructiveSpec.Cnom[Linear.mm];
        // Cnom is added once, plus whichever is larger: half the head excess over the thread or
        // Dsw.
        double resCVHSCOKDU = Math.Max(cnomEVNODOR + ((dAppHead - k) / 2d), cnomEVNODOR + bSW);

        double returnedValue = resCVHSCOK;
        if (ConstructiveSpec.Expositionsklasse == EExposureClass.XForCalculation) returnedValue = resCVHSCOKDU;

        return returnedValue;
      }
    }

    /// <summary>
    /// True only for a single wall, when L1col lies in 0 to 200 mm inclusive or Hcol is below the
    /// minimum listed for the concrete class. Every other application type gives false.
    /// </summary>
    public bool USE_HSCBG
    {
      get
      {
        if (ConstructiveSpec.ApplicationTyp == EApplicationTyp.Wall && !ConstructiveSpec.IsDoubleCorbel)
        {
          // A negative L1col skips this test and falls through to the height check.
          if (Geometry.L1col[Linear.mm] >= 0 && Geometry.L1col[Linear.mm] <= 200) return true;
          // The table is looked up with the full Concrete string as the key.
          if (Geometry.Hcol[Linear.mm] < EVNODORAnchor.MinHcolDict[ConstructiveSpec.Concrete]) return true;
          else return false;
        }

        return false;
      }
    }

    public bool IsCW2Verify
    {
      get { return iscw2verify; }
      // Raises the event with old and new values only when the value actually changes.
      set
      {
        if (!IsCW2Verify.Equals(value))
        {
          bool old = IsCW2Verify;
          this.iscw2verify = value;
          firePropertyChanged(nameof(IsCW2Verify), old, value);
          
        }
      }
    }

    public string UserSelection
    {
      get
      {
        // A null field reads as an empty string, so callers never see null.
        return userselection != null ? userselection : "";
      }

      set
      {
        // A null value is ignored, and an unchanged value raises nothing.
        if (!string.Equals(UserSelection, value) && value != null)
        {
          string old = UserSelection;
          this.userselection = value;
          firePropertyChanged(nameof(UserSelection), old, value);
         
        }
      }
    }

    /// <summary>
    /// Stored in the base Text; the change event carries only the name, not old and new values.
    /// </summary>
    public string Name
    {
      get
      {
        return Text;
      }
      set
      {
        if (!string.Equals(Name, value))
        {
          var old = Name;
          Text = value;
          firePropertyChanged(nameof(Name));
        }
      }
    }

    public IHSCAnchor EVNODORAnchor
    {
      [DebuggerStepThrough]
      get
      {
        return this.hscanchor;
      }
      // The setter swaps by reference, so a distinct but equal object still replaces the old one.
      // The handler is removed from the old child before assignment and added to the new one after
      // it; doing it the other way round would leave the old child wired or the new one unwired.
      // Null is accepted and leaves nothing subscribed. The other child setters below follow the
      // same order.
      set
      {
        if (!ReferenceEquals(value, this.EVNODORAnchor))
        {
          IHSCAnchor old = this.EVNODORAnchor;
          IHSCAnchor newValue = value;
          if (this.EVNODORAnchor != null) this.EVNODORAnchor.PropertyChanged -= OnEVNODORAnchorChanged;
          this.hscanchor = newValue;
          if (this.EVNODORAnchor != null) this.EVNODORAnchor.PropertyChanged += OnEVNODORAnchorChanged;
          firePropertyChanged(nameof(EVNODORAnchor), old, value);

        }
      }
    }

    public ICommon Common
    {
      [DebuggerStepThrough]
      get
      {
        return this.common;
      }
      set
      {
        if (!ReferenceEquals(value, this.Common))
        {
          ICommon old = this.Common;
          ICommon newValue = value;
          if (this.Common != null) this.Common.PropertyChanged -= OnCommonChanged;
          this.common = newValue;
          if (this.Common != null) this.Common.PropertyChanged += OnCommonChanged;
          firePropertyChanged(nameof(Common), old, value);

        }
      }
    }

    public IGeometry Geometry
    {
      [DebuggerStepThrough]
      get
      {
        return this.geometry;
      }
      set
      {
        if (!ReferenceEquals(value, this.Geometry))
        {
          IGeometry old = this.Geometry;
          IGeometry newValue = value;
          if (this.Geometry != null) this.Geometry.PropertyChanged -= OnGeometryChanged;
          this.geometry = newValue;
          if (this.Geometry != null) this.Geometry.PropertyChanged += OnGeometryChanged;
          firePropertyChanged(nameof(Geometry), old, value);

        }
      }
    }

    public IDesignLoad DesignLoad
    {
      [DebuggerStepThrough]
      get
      {
        return this.designload;
      }
      set
      {
        if (!ReferenceEquals(value, this.DesignLoad))
        {
          IDesignLoad old = this.DesignLoad;
          IDesignLoad newValue = value;
          if (this.DesignLoad != null) this.DesignLoad.PropertyChanged -= OnDesignLoadChanged;
          this.designload = newValue;
          if (this.DesignLoad != null) this.DesignLoad.PropertyChanged += OnDesignLoadChanged;
          firePropertyChanged(nameof(DesignLoad), old, value);

        }
      }
    }

    public IConstructiveSpec ConstructiveSpec
    {
      [DebuggerStepThrough]
      get
      {
        return this.constructivespec;
      }
      set
      {
        if (!ReferenceEquals(value, this.ConstructiveSpec))
        {
          IConstructiveSpec old = this.ConstructiveSpec;
          IConstructiveSpec newValue = value;
          if (this.ConstructiveSpec != null) this.ConstructiveSpec.PropertyChanged -= OnConstructiveSpecChanged;
          this.constructivespec = newValue;
          if (this.ConstructiveSpec != null) this.ConstructiveSpec.PropertyChanged += OnConstructiveSpecChanged;
          firePropertyChanged(nameof(ConstructiveSpec), old, value);
         
        }
      }
    }

    public IResults Results
    {
      [DebuggerStepThrough]
      get
      {
        return this.results;
      }
      set
      {
        if (!ReferenceEquals(value, this.Results))
        {
          IResults old = this.results;
          IResults newValue = value;
          if (this.Results != null) this.Results.PropertyChanged -= OnResultsChanged;
          this.results = newValue;
          if (this.Results != null) this.Results.PropertyChanged += OnResultsChanged;
          firePropertyChanged(nameof(Results), old, value);
          
        }
      }
    }

    public IHUC_Data HUC
    {
      [DebuggerStepThrough]
      get
      {
        return this.huc;
      }
      set
      {
        // Same swap as the other child setters, written with an early return when the reference is
        // unchanged.
        if (ReferenceEquals(value, HUC))
          return;
        var old = HUC;
        var newValue = value;
        if (HUC != null)
          HUC.PropertyChanged -= OnHUCChanged;
        huc = newValue;
        if (HUC != null)
          HUC.PropertyChanged += OnHUCChanged;
        firePropertyChanged(nameof(HUC), old, value);
      }
    }

    public IResultsHSCC ResultsHSCC
    {
      get
      {
        return this.resultsHSCC;
      }
      set
      {
        if (!ReferenceEquals(value, this.ResultsHSCC))
        {
          IResultsHSCC old = this.resultsHSCC;
          IResultsHSCC newValue = value;
          if (this.ResultsHSCC != null) this.ResultsHSCC.PropertyChanged -= OnResultsHSCCChanged;
          this.resultsHSCC = newValue;
          if (this.ResultsHSCC != null) this.ResultsHSCC.PropertyChanged += OnResultsHSCCChanged;
          firePropertyChanged(nameof(ResultsHSCC), old, value);
        }
      }
    }

    public IResultsHSCB ResultsHSCB
    {
      get
      {
        return this.resultsHSCB;
      }
      set
      {
        if (!ReferenceEquals(value, this.ResultsHSCB))
        {
          IResultsHSCB old = this.resultsHSCB;
          IResultsHSCB newValue = value;
          if (this.ResultsHSCB != null) this.ResultsHSCB.PropertyChanged -= OnResultsHSCBChanged;
          this.resultsHSCB = newValue;
          if (this.ResultsHSCB != null) this.ResultsHSCB.PropertyChanged += OnResultsHSCBChanged;
          firePropertyChanged(nameof(ResultsHSCB), old, value);

        }
      }
    }

    public IStamp Stampel
    {
      [DebuggerStepThrough]
      get
      {
        return this.stampel;
      }
      // This setter subscribes to nothing, so changes inside the stamp are not re-raised by the
      // position.
      set
      {
        if (!ReferenceEquals(value, this.Stampel))
        {
          IStamp old = this.Stampel;
          IStamp newStamp = value;
          this.stampel = newStamp;
          firePropertyChanged(nameof(Stampel), old, value);
        }
      }
    }

    #endregion

    #region Methods

    #region ICloneable

    /// <summary>
    /// Excluded from serialization so that listeners are neither serialized nor restored.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Hides the base Clone with a typed result; the as cast gives null if the base clone is not an
    /// IPosition.
    /// </summary>
    public new IPosition Clone()
    {
      return base.Clone() as IPosition;
    }

    object ICloneable.Clone()
    {
      return base.Clone();
    }
    #endregion

    /// <summary>
    /// Children are appended in the order that SetXMLValues reads them, and EVNODORAnchor is not
    /// written. HUC data is written only for application types placed after Haunch in the enum.
    /// </summary>
    public override string GetXMLValues()
    {
      var sb = new StringBuilder();

      sb.Append(((IDataXMLValues)Common).GetXMLValues());
      sb.Append(((IDataXMLValues)Stampel).GetXMLValues());
      sb.Append(((IDataXMLValues)geometry).GetXMLValues());
      sb.Append(((IDataXMLValues)constructivespec).GetXMLValues());
      sb.Append(((IDataXMLValues)designload).GetXMLValues());
      if (constructivespec.ApplicationTyp > EApplicationTyp.Haunch) sb.Append(((IDataXMLValues)huc).GetXMLValues()); //Clear to remove old project files with integrated HUC data
      sb.Append(((IDataXMLValues)results).GetXMLValues());
      sb.Append(((IDataXMLValues)resultsHSCB).GetXMLValues());
      sb.Append(((IDataXMLValues)resultsHSCC).GetXMLValues());
      // The filled and empty circle markers are stored as '+' and '_'. This runs only when the
      // filled marker is present, and it rewrites only the output, not the field itself.
      string storedSelection = userselection;
      if (storedSelection.Contains('⬤'))
      {
        storedSelection = storedSelection.Replace('⬤', '+');
        storedSelection = storedSelection.Replace('⭘', '_');
      }
      sb.Append(XML.ValueString(nameof(UserSelection), storedSelection));
      sb.Append(XML.ValueString(nameof(IsCW2Verify), iscw2verify.ToString()));

      return sb.ToString();
    }

    /// <summary>
    /// A null node returns at once and leaves every value as it was.
    /// </summary>
    public override void SetXMLValues(XmlNode xmlNode)
    {
      if (xmlNode == null) return;
      ((IDataXMLValues)common).SetXMLValues(xmlNode);
      ((IDataXMLValues)stampel).SetXMLValues(xmlNode);
      ((IDataXMLValues)geometry).SetXMLValues(xmlNode);
      ((IDataXMLValues)constructivespec).SetXMLValues(xmlNode);
      ((IDataXMLValues)designload).SetXMLValues(xmlNode);
      // The check reads ApplicationTyp after constructivespec was loaded on the line above, so the
      // stored application type decides whether HUC data is read, just as when it was written.
      if (constructivespec.ApplicationTyp > EApplicationTyp.Haunch)//Clear to remove old project files with integrated HUC data
        ((IDataXMLValues)huc).SetXMLValues(xmlNode);
      ((IDataXMLValues)results).SetXMLValues(xmlNode);
      ((IDataXMLValues)resultsHSCB).SetXMLValues(xmlNode);
      ((IDataXMLValues)resultsHSCC).SetXMLValues(xmlNode);
      // Written to the fields directly, so no change events fire. A missing node falls back to an
      // empty string, and to false for IsCW2Verify.
      userselection = XML.GetAttributes<string>(xmlNode.SelectSingleNode(nameof(UserSelection)), "value", "");
      // '+' and '_' are turned back into circle markers only when the text contains "HSCC"; any
      // other text keeps them as stored.
      if (userselection.Contains("HSCC"))
      {
        userselection = userselection.Replace('+', '⬤');
        userselection = userselection.Replace('_', '⭘');
      }
      iscw2verify = XML.GetAttributes<bool>(xmlNode.SelectSingleNode(nameof(IsCW2Verify)), "value", false);
    }

    // custom serialization for older EVNODOR versions open the project
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Records the runtime type, so deserialization constructs this class through the protected
      // constructor.
      info.SetType(this.GetType());
      info.AddValue("Name", Name);
      info.AddValue("Common", Common);
      info.AddValue("Stamp", Stampel);
      info.AddValue("Geometry", Geometry);
      info.AddValue("ConstructiveSpec", ConstructiveSpec);
      info.AddValue("DesignLoad", DesignLoad);
      info.AddValue("EVNODORAnchor", EVNODORAnchor);
      info.AddValue("HUC", HUC);
      info.AddValue("Results", Results);
      info.AddValue("ResultsHSCC", ResultsHSCC);
      info.AddValue("ResultsHSCB", ResultsHSCB);
      info.AddValue("UserSelection", UserSelection);
      info.AddValue("IsCW2Verify", IsCW2Verify);
    }

    #endregion

    #region ''--' FirePropertyChanged '--------------------------------------------------------- 
    /// <summary>
    /// Plain notification with only the property name, used by Name.
    /// </summary>
    protected virtual void firePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Generic arguments carry the old and new values alongside the name.
    /// </summary>
    protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
    {
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
    }

    protected virtual void firePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
    {
      if (PropertyChanged != null) PropertyChanged(sender, args);
    }

    /// <summary>
    /// Used by the child handlers to re-raise under a prefixed name. Plain arguments are rebuilt
    /// with the new name. Generic arguments are copied through their Clone(string) method found by
    /// reflection, which keeps the old and new values under the new name.
    /// </summary>
    protected virtual void firePropertyChanged(string propertyName, System.ComponentModel.PropertyChangedEventArgs args)
    {
      if (PropertyChanged == null) return;
      if (!args.GetType().IsGenericType)
        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
      else
      {
        var methodcall = args.GetType().GetMethod("Clone", new Type[] { typeof(string) });
        var eobj = (System.ComponentModel.PropertyChangedEventArgs)methodcall.Invoke(args, new object[] { propertyName });
        if (PropertyChanged != null) PropertyChanged(this, eobj);
      }
    }
    #endregion

    #region 'Handler externe PropertyChanged'

    [DebuggerStepThrough]
    void OnCommonChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      firePropertyChanged(nameof(Common) + '.' + e.PropertyName, e);
    }

    [DebuggerStepThrough]
    void OnEVNODORAnchorChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      firePropertyChanged(nameof(EVNODORAnchor) + '.' + e.PropertyName, e);
    }

    [DebuggerStepThrough]
    void OnHUCChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      firePropertyChanged(nameof(HUC) + '.' + e.PropertyName, e);
    }

    [DebuggerStepThrough]
    void OnGeometryChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      firePropertyChanged(nameof(Geometry) + '.' + e.PropertyName, e);
    }

    [DebuggerStepThrough]
    void OnDesignLoadChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      firePropertyChanged(nameof(DesignLoad) + '.' + e.PropertyName, e);
    }

    [DebuggerStepThrough]
    void OnConstructiveSpecChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // A change of "Concrete" in the spec reaches listeners as "ConstructiveSpec.Concrete"; the
      // other handlers prefix in the same way.
      firePropertyChanged(nameof(ConstructiveSpec) + '.' + e.PropertyName, e);
    }

    [DebuggerStepThrough]
    void OnResultsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      firePropertyChanged(nameof(Results) + '.' + e.PropertyName, e);
    }

    [DebuggerStepThrough]
    void OnResultsHSCBChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      firePropertyChanged(nameof(ResultsHSCB) + '.' + e.PropertyName, e);
    }
    [DebuggerStepThrough]
    void OnResultsHSCCChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      firePropertyChanged(nameof(ResultsHSCC) + '.' + e.PropertyName, e);
    }
    #endregion

    #region IEquatable
    /// <summary>
    /// Every child is compared by its own Equals, so all of them must be non-null here. EVNODORAnchor
    /// is not part of the comparison.
    /// </summary>
    public bool Equals(IPosition position)
    {
      // Name is compared with string.Equals, which is ordinal. UserSelection is compared through
      // its getter, so a null field and an empty string count as equal.
      return position != null
             && Name.Equals(position.Name)
             && Common.Equals(position.Common)
             && Stampel.Equals(position.Stampel)
             && Geometry.Equals(position.Geometry)
             && ConstructiveSpec.Equals(position.ConstructiveSpec)
             && DesignLoad.Equals(position.DesignLoad)
             && HUC.Equals(position.HUC)
             && Results.Equals(position.Results)
             && ResultsHSCC.Equals(position.ResultsHSCC)
             && ResultsHSCB.Equals(position.ResultsHSCB)
             && UserSelection == position.UserSelection
             && IsCW2Verify == position.IsCW2Verify;
    }


    #endregion
  }
}
