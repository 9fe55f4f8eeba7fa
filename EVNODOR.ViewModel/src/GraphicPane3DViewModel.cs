/*
 * Backs the 3D graphic pane and its input fields with properties that read and write the current
 * Position's geometry, constructive specification, design loads and HUC data through millimetre or
 * kN unit indexers. Most geometry and specification getters fall back to fixed defaults when
 * Position is null. Most setters first compare with the current model value, ignore differences of
 * 0.001 or less, write the model and raise a notification. ModelPropertyChanged translates model
 * property names into these upper-case names so bindings refresh when the model changes elsewhere,
 * and OnCalculated raises a CALCULATED notification. For beam and slab types the A, AL and AL2
 * setters keep A at least AL plus AL2.
 */
using System;
using System.Collections.Generic;
using HDFrame.Common;
using HDFrame.Data;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;
using EVNODOR.Windows.Commands;
using Telerik.Windows.Controls;
using static HDFrame.Measurement.Linear;
using static HDFrame.Measurement.Lineload;
using static HDFrame.Measurement.Pointload;
using static HDFrame.Measurement.PointMoment;


namespace EVNODOR.ViewModel
{
    /// <summary>
    /// Provides the ViewModel for the Graphic Pane 3D
    /// </summary>
    public sealed class GraphicPane3DViewModel : ViewModelBase, IView, ICalculationCalculatedListener
    {
        /// <summary>
        /// The field values here match the getters' fallback defaults. Setters assign these fields
        /// alongside the model, but the getters read the model, not the fields.
        /// </summary>
        private double Bcol = 400;

        private double Hcol = 400;

        private double Bc = 400;

        private double Hc = 400;

        private double Lc = 400;

        private double evnodor = 150;

        private double lsc = 300;

        private string CorbelType = "M";

        private double aL = 100;

        private double bL = 320;

        private double dL = 10;

        private double ac = 140;

        private double l1col = -1;

        private double l2col = -1;

        private double a = 260;

        private double aL2 = 35;

        private bool isDoubleCorbel;

        private double dCR = 25;

        private double Cnom = 30;

        private string Head = "H";

        private int EVNODORLayer = 1;

        private double dA = 12;

        private double ds = 10;

        private double rc;

        /// <summary>
        /// Unlike the geometry fields, this field and zuggurtPts are what their getters return; the
        /// model only receives the value through the setters.
        /// </summary>
        private int anzDruckStab;

        private List<double> zuggurtPts;

        /// <summary>
        /// Tolerance for the setters' change test: with BCOL at 400, assigning 400.0005 changes
        /// nothing and raises no notification, while 400.002 is written and notified.
        /// </summary>
        private double tol = 0.001;

        /// <summary>
        /// Attaches to the view controller and, so that OnCalculated is called, to the calculation
        /// service, each only when present.
        /// </summary>
        public GraphicPane3DViewModel()
        {
            // attach to view controller service...if it exist.
            ViewController?.Attach(this);
            //subscribe for events from CalculationService
            CalculationService?.attach(this);
        }

        /// <summary>
        /// This constructor attaches to the ambient view controller and to the one obtained from
        /// runtime, but it does not subscribe to CalculationService.
        /// </summary>
        public GraphicPane3DViewModel(IApplicationService runtime)
        {
            // attach to view controller service...if it exist.
            ViewController?.Attach(this);
            // attach to the view controller of the application service...if it exist.
            var viewController = runtime.GetService<EVNODOR.Contracts.IViewController>();
            viewController?.Attach(this);
        }

        public double BCOL
        {
            // The model stores measurements and this property reads them through the mm indexer,
            // so the property works in millimetres.
            get => Position != null ? Position.Geometry.Bcol[mm] : 400;

            set
            {
                // The comparison reads BCOL, which goes to the model, so the test is against the
                // model's current value and not the Bcol field.
                if (Math.Abs(BCOL - value) > tol)
                {
                    Bcol = value;
                    Position.Geometry.Bcol[mm] = Bcol;
                    firePropertyChangedEvent("BCOL");
                }
            }
        }

        public double HCOL
        {
            get => Position != null ? Position.Geometry.Hcol[mm] : 400;

            set
            {
                if (Math.Abs(HCOL - value) > tol)
                {
                    Hcol = value;
                    Position.Geometry.Hcol[mm] = Hcol;
                    firePropertyChangedEvent("HCOL");
                }
            }
        }

        public double LC
        {
            get => Position != null ? Position.Geometry.Lc[mm] : 400;

            set
            {
                if (Math.Abs(LC - value) > tol)
                {
                    Lc = value;
                    Position.Geometry.Lc[mm] = Lc;
                    firePropertyChangedEvent("LC");
                }
            }
        }

        public double HC
        {
            get => Position != null ? Position.Geometry.Hc[mm] : 400;

            set
            {
                if (Math.Abs(HC - value) > tol)
                {
                    Hc = value;
                    Position.Geometry.Hc[mm] = Hc;
                    // For Verwahrkasten, HP follows HC with an extra 10 mm: setting HC to 300 also
                    // writes HP = 310. Only HC is notified here.
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verwahrkasten)
                    {
                        Position.Geometry.HP[mm] = value + 10;
                    }

                    firePropertyChangedEvent("HC");
                }
            }
        }

        public double BC
        {
            get => Position != null ? Position.Geometry.Bc[mm] : 400;

            set
            {
                if (Math.Abs(BC - value) > tol)
                {
                    Bc = value;
                    Position.Geometry.Bc[mm] = Bc;
                    // Same coupling as HC: for Verwahrkasten, BC 250 also writes BP = 260.
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verwahrkasten)
                    {
                        Position.Geometry.BP[mm] = value + 10;
                    }

                    firePropertyChangedEvent("BC");
                }
            }
        }

        public double EVNODOR
        {
            get => Position != null ? Position.Geometry.Evnodor[mm] : 150;

            set
            {
                if (Math.Abs(EVNODOR - value) > tol)
                {
                    evnodor = value;
                    Position.Geometry.Evnodor[mm] = evnodor;
                    firePropertyChangedEvent("EVNODOR");
                }
            }
        }

        public double LSC
        {
            get => Position != null ? Position.Geometry.Lsc[mm] : 300;

            set
            {
                if (Math.Abs(LSC - value) > tol)
                {
                    lsc = value;
                    Position.Geometry.Lsc[mm] = lsc;
                    firePropertyChangedEvent("LSC");
                }
            }
        }

        public string CORBELTYPE
        {
            get => Position != null ? Position.ConstructiveSpec.CorbelType : "M";

            set
            {
                // Strings compare by value, so no tolerance applies; the same exact check guards
                // ISDOUBLECORBEL, HSCHEAD and HSCLAYER.
                if (CORBELTYPE != value)
                {
                    CorbelType = value;
                    Position.ConstructiveSpec.CorbelType = CorbelType;
                    firePropertyChangedEvent("CORBELTYPE");
                }
            }
        }

        public bool ISDOUBLECORBEL
        {
            get => Position != null ? Position.ConstructiveSpec.IsDoubleCorbel : false;

            set
            {
                if (ISDOUBLECORBEL != value)
                {
                    isDoubleCorbel = value;
                    Position.ConstructiveSpec.IsDoubleCorbel = isDoubleCorbel;
                    firePropertyChangedEvent("ISDOUBLECORBEL");
                }
            }
        }

        /// <summary>
        /// Reads Position without a null check, so it needs a loaded Position. The AL, A and AL2
        /// setters consult it only after writing their own value to the model.
        /// </summary>
        public bool IsBeamOrSlap => Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Deckenplatte ||
                                    Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Balken;

        public double AL
        {
            get => Position != null ? Position.Geometry.A_L[mm] : 100;

            set
            {
                if (Math.Abs(AL - value) > tol)
                {
                    aL = value;
                    Position.Geometry.A_L[mm] = aL;
                    firePropertyChangedEvent("AL");
                    // For beams and slabs, AL + AL2 must not exceed A; if the new AL breaks that,
                    // A is raised to exactly AL + AL2. Example: with A 260 and AL2 35, a new AL of
                    // 250 exceeds 225, so A becomes 285 and A is notified.
                    if (IsBeamOrSlap)
                    {
                        if (value > A - AL2)
                        {
                            Position.Geometry.A[mm] = value + AL2;
                            firePropertyChangedEvent("A");
                        }
                    }
                }
            }
        }

        public double BL
        {
            get => Position != null ? Position.Geometry.B_L[mm] : 320;

            set
            {
                if (Math.Abs(BL - value) > tol)
                {
                    bL = value;
                    Position.Geometry.B_L[mm] = bL;
                    firePropertyChangedEvent("BL");
                }
            }
        }

        public double DL
        {
            get => Position != null ? Position.Geometry.D_L[mm] : 10;

            set
            {
                if (Math.Abs(DL - value) > tol)
                {
                    dL = value;
                    Position.Geometry.D_L[mm] = dL;
                    firePropertyChangedEvent("DL");
                }
            }
        }

        public double AC
        {
            get => Position != null ? Position.Geometry.Ac[mm] : 140;

            set
            {
                if (Math.Abs(AC - value) > tol)
                {
                    ac = value;
                    Position.Geometry.Ac[mm] = ac;
                    firePropertyChangedEvent("AC");
                }
            }
        }

        public double L1COL
        {
            // Unlike most neighbouring geometry getters there is no fallback here, so reading
            // L1COL or L2COL needs a Position.
            get => Position.Geometry.L1col[mm];

            set
            {
                if (Math.Abs(L1COL - value) > tol)
                {
                    l1col = value;
                    Position.Geometry.L1col[mm] = l1col;
                    firePropertyChangedEvent("L1COL");
                }
            }
        }

        public double L2COL
        {
            get => Position.Geometry.L2col[mm];

            set
            {
                if (Math.Abs(L2COL - value) > tol)
                {
                    l2col = value;
                    Position.Geometry.L2col[mm] = l2col;
                    firePropertyChangedEvent("L2COL");
                }
            }
        }

        public double CNOM
        {
            get => Position != null ? Position.ConstructiveSpec.Cnom[mm] : 30;

            set
            {
                if (Math.Abs(CNOM - value) > tol)
                {
                    Cnom = value;
                    Position.ConstructiveSpec.Cnom[mm] = Cnom;
                    firePropertyChangedEvent("CNOM");
                }
            }
        }

        public double DCR
        {
            get => Position != null ? Position.ConstructiveSpec.ColReDs[mm] : 25;

            set
            {
                if (Math.Abs(DCR - value) > tol)
                {
                    dCR = value;
                    Position.ConstructiveSpec.ColReDs[mm] = dCR;
                    firePropertyChangedEvent("DCR");
                }
            }
        }

        public double DA
        {
            get => Position != null ? Position.ConstructiveSpec.DAnker[mm] : 12;

            set
            {
                if (Math.Abs(DA - value) > tol)
                {
                    dA = value;
                    Position.ConstructiveSpec.DAnker[mm] = dA;
                    firePropertyChangedEvent("DA");
                }
            }
        }

        public double DSW
        {
            get => Position != null ? Position.ConstructiveSpec.Dsw[mm] : 10;

            set
            {
                if (Math.Abs(DSW - value) > tol)
                {
                    ds = value;
                    Position.ConstructiveSpec.Dsw[mm] = ds;
                    firePropertyChangedEvent("DSW");
                }
            }
        }

        public string HSCHEAD
        {
            // The fallback without a Position is "V".
            get => Position != null ? Position.ConstructiveSpec.Head : "V";

            set
            {
                if (HSCHEAD != value)
                {
                    Head = value;
                    Position.ConstructiveSpec.Head = Head;
                    firePropertyChangedEvent("HSCHEAD");
                }
            }
        }

        public int HSCLAYER
        {
            get => Position != null ? Position.ConstructiveSpec.EVNODORLayer : 1;

            set
            {
                if (HSCLAYER != value)
                {
                    EVNODORLayer = value;
                    Position.ConstructiveSpec.EVNODORLayer = EVNODORLayer;
                    firePropertyChangedEvent("HSCLAYER");
                }
            }
        }

        /// <summary>
        /// Derived from the model's anchor diameter through DA. The steps
        /// are dA &lt;= 12 -&gt; 16.5, &lt;= 16 -&gt; 22.5, &lt;= 20 -&gt; 28.5, otherwise 36.
        /// </summary>
        public double L3
        {
            get
            {
                // The boundaries are inclusive: DA of exactly 16 gives 22.5, and 16.1 moves to the
                // next step, 28.5.
                var dA = DA;
                if (dA <= 12)
                {
                    return 16.5;
                }

                if (dA <= 16)
                {
                    return 22.5;
                }

                if (dA <= 20)
                {
                    return 28.5;
                }

                return 36;
            }
        }

        /// <summary>
        /// Also derived through DA: 10 up to dA = 20, then 9.
        /// </summary>
        public double H
        {
            get
            {
                var dA = DA;
                if (dA <= 12)
                {
                    return 10;
                }

                if (dA <= 16)
                {
                    return 10;
                }

                if (dA <= 20)
                {
                    return 10;
                }

                return 9;
            }
        }

        public double PD
        {
            // Design loads have no null fallback. PD is read in kN per metre, the forces below in
            // kN and MED in kNm, each through its unit indexer.
            get => Position.DesignLoad.Pd[kN_m];

            set
            {
                if (Math.Abs(PD - value) > tol)
                {
                    Position.DesignLoad.Pd[kN_m] = value;
                    firePropertyChangedEvent("PD");
                }
            }
        }

        public double FED
        {
            get => Position.DesignLoad.Fed[kN];

            set
            {
                if (Math.Abs(FED - value) > tol)
                {
                    Position.DesignLoad.Fed[kN] = value;
                    firePropertyChangedEvent("FED");
                }
            }
        }

        public double HED
        {
            get => Position.DesignLoad.Hed[kN];

            set
            {
                if (Math.Abs(HED - value) > tol)
                {
                    Position.DesignLoad.Hed[kN] = value;
                    firePropertyChangedEvent("HED");
                }
            }
        }

        public double NED
        {
            get => Position.DesignLoad.Ned[kN];

            set
            {
                if (Math.Abs(NED - value) > tol)
                {
                    Position.DesignLoad.Ned[kN] = value;
                    firePropertyChangedEvent("NED");
                }
            }
        }

        public double VED
        {
            get => Position.DesignLoad.Ved[kN];

            set
            {
                if (Math.Abs(VED - value) > tol)
                {
                    Position.DesignLoad.Ved[kN] = value;
                    firePropertyChangedEvent("VED");
                }
            }
        }

        public double MED
        {
            get => Position.DesignLoad.Med[kNm];

            set
            {
                if (Math.Abs(MED - value) > tol)
                {
                    Position.DesignLoad.Med[kNm] = value;
                    firePropertyChangedEvent("MED");
                }
            }
        }

        public double A
        {
            get => Position != null ? Position.Geometry.A[mm] : 260;

            set
            {
                if (Math.Abs(A - value) > tol)
                {
                    a = value;
                    Position.Geometry.A[mm] = a;
                    firePropertyChangedEvent("A");
                    // Shrinking A below AL + AL2 for a beam or slab lowers AL and keeps AL2: with
                    // AL 100 and AL2 35, setting A to 120 gives AL = 85.
                    if (IsBeamOrSlap)
                    {
                        if (value < AL + AL2)
                        {
                            Position.Geometry.A_L[mm] = value - AL2;
                            firePropertyChangedEvent("AL");
                        }
                    }
                }
            }
        }

        public double AL2
        {
            get => Position != null ? Position.Geometry.A_L2[mm] : 35;

            set
            {
                if (Math.Abs(AL2 - value) > tol)
                {
                    aL2 = value;
                    Position.Geometry.A_L2[mm] = aL2;
                    firePropertyChangedEvent("AL2");
                    // Growing AL2 beyond A − AL raises A to AL + AL2: with A 260 and AL 100,
                    // setting AL2 to 180 exceeds 160, so A becomes 280.
                    if (IsBeamOrSlap)
                    {
                        if (value > A - AL)
                        {
                            Position.Geometry.A[mm] = value + AL;
                            firePropertyChangedEvent("A");
                        }
                    }
                }
            }
        }

        public double RC
        {
            // Without HUC data the value falls back to half the difference between BCOL and BC.
            // Example: 400 and 300 give 50; with no Position both fall back to 400 and RC is 0.
            get => Position?.HUC != null ? Position.HUC.R1[mm] : (BCOL - BC) / 2;

            set
            {
                if (Math.Abs(RC - value) > tol)
                {
                    rc = value;
                    Position.HUC.R1[mm] = rc;
                    firePropertyChangedEvent("RC");
                }
            }
        }

        public bool ISFPMITTIG
        {
            // The fallback true applies when there is no Position or no HUC data.
            get => Position?.HUC != null ? Position.HUC.IsFPMittig : true;

            set
            {
                if (ISFPMITTIG != value)
                {
                    Position.HUC.IsFPMittig = value;
                    firePropertyChangedEvent("ISFPMITTIG");
                }
            }
        }

        public string Apply_label => MenuResource.ToolTipApply;

        public string Calculate_label => MenuResource.ToolTipCalculate;

        /// <summary>
        /// Computed on every read by asking the calculation command's CanExecute.
        /// ModelPropertyChanged raises CalcEnabled after results are cleared or message lists
        /// change, so bindings query it again.
        /// </summary>
        public bool CalcEnabled => CommandProvider.cmdCalculation.CanExecute(EventArgs.Empty);

        public int AnzDruckStab
        {
            get => anzDruckStab;
            set
            {
                anzDruckStab = value;

                // Reads the HSCB data, sets the count and assigns the object back to
                // ResultsHSCB.HSCB, so the result object's setter receives the change. There is no
                // equality check, so every assignment notifies.
                IHSCB_Data hSCB_Data = Position.ResultsHSCB.HSCB;
                hSCB_Data.AnzahlDruckgurt = value;
                Position.ResultsHSCB.HSCB = hSCB_Data;

                firePropertyChangedEvent("AnzDruckStab");
            }
        }

        public List<double> ZuggurtPts
        {
            get => zuggurtPts;
            set
            {
                zuggurtPts = value;

                // Same read, modify and assign-back sequence as AnzDruckStab, here for the point
                // list.
                IHSCB_Data hSCB_Data = Position.ResultsHSCB.HSCB;
                hSCB_Data.ZuggurtPts = value;
                Position.ResultsHSCB.HSCB = hSCB_Data;

                firePropertyChangedEvent("ZuggurtPts");
            }
        }

        /// <summary>
        /// Not backed by the model; it keeps its own value, starting at 25.
        /// </summary>
        public double Tj { get; set; } = 25;

        public void OnCalculated(object sender, IResults result)
        {
            // CALCULATED matches no property here; PropertyChanged handlers receive it once after
            // each calculation this instance is subscribed to.
            firePropertyChangedEvent("CALCULATED");
        }

        public void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each model name of the form Section.Member is mapped to the upper-case name this
            // view model uses. Names without a case raise nothing.
            switch (e.PropertyName)
            {
                // IModel is forwarded under the same name.
                case "IModel":
                    firePropertyChangedEvent("IModel");
                    break;
                case "ConstructiveSpec.Head":
                    firePropertyChangedEvent("HSCHEAD");
                    break;
                case "ConstructiveSpec.IsDoubleCorbel":
                    firePropertyChangedEvent("ISDOUBLECORBEL");
                    break;
                case "ConstructiveSpec.CorbelType":
                    firePropertyChangedEvent("CORBELTYPE");
                    break;
                case "ConstructiveSpec.Cnom":
                    firePropertyChangedEvent("CNOM");
                    break;
                // L3 and H are derived from DA, so an anchor diameter change refreshes all three.
                case "ConstructiveSpec.DAnker":
                    firePropertyChangedEvent("DA");
                    firePropertyChangedEvent("L3");
                    firePropertyChangedEvent("H");
                    break;
                case "ConstructiveSpec.UseElastomerlager":
                    firePropertyChangedEvent("USEELASTOMERLAGER");
                    break;
                case "Geometry.Ac":
                    firePropertyChangedEvent("AC");
                    break;
                case "Geometry.Bcol":
                    firePropertyChangedEvent("BCOL");
                    break;
                case "Geometry.Hcol":
                    firePropertyChangedEvent("HCOL");
                    break;
                case "Geometry.L1col":
                    firePropertyChangedEvent("L1COL");
                    break;
                case "Geometry.L2col":
                    firePropertyChangedEvent("L2COL");
                    break;
                case "Geometry.Bc":
                    firePropertyChangedEvent("BC");
                    break;
                case "Geometry.Hc":
                    firePropertyChangedEvent("HC");
                    break;
                case "Geometry.E1":
                    firePropertyChangedEvent("E1");
                    break;
                case "Geometry.E2":
                    firePropertyChangedEvent("E2");
                    break;
                case "Geometry.Lc":
                    firePropertyChangedEvent("LC");
                    break;
                case "Geometry.BP":
                    firePropertyChangedEvent("BP");
                    break;
                case "Geometry.HP":
                    firePropertyChangedEvent("HP");
                    break;
                case "Geometry.TP":
                    firePropertyChangedEvent("TP");
                    break;
                case "Geometry.Evnodor":
                    firePropertyChangedEvent("EVNODOR");
                    break;
                case "Geometry.Lsc":
                    firePropertyChangedEvent("LSC");
                    break;
                case "Geometry.A_L":
                    firePropertyChangedEvent("AL");
                    break;
                case "Geometry.B_L":
                    firePropertyChangedEvent("BL");
                    break;
                case "Geometry.D_L":
                    firePropertyChangedEvent("DL");
                    break;
                case "Geometry.A":
                    firePropertyChangedEvent("A");
                    break;
                case "Geometry.A_L2":
                    firePropertyChangedEvent("AL2");
                    break;
                case "Geometry.Tj":
                    firePropertyChangedEvent("TJ");
                    break;
                case "Geometry.Rj":
                    firePropertyChangedEvent("RJ");
                    break;
                case "Geometry.Uj":
                    firePropertyChangedEvent("UJ");
                    break;
                case "ConstructiveSpec.ColReDs":
                    firePropertyChangedEvent("DCR");
                    break;
                case "ConstructiveSpec.ColReCount1":
                    firePropertyChangedEvent("COLRECOUNT1");
                    break;
                case "ConstructiveSpec.ColReCount2":
                    firePropertyChangedEvent("COLRECOUNT2");
                    break;
                case "ConstructiveSpec.Dsw":
                    firePropertyChangedEvent("DSW");
                    break;
                case "ConstructiveSpec.Sw":
                    firePropertyChangedEvent("SW");
                    break;
                case "DesignLoad.Pd":
                    firePropertyChangedEvent("PD");
                    break;
                // FGk, FQk and Fed all refresh FED, just as HGk, HQk and Hed refresh HED, because
                // only the design value is exposed here.
                case "DesignLoad.FGk":
                case "DesignLoad.FQk":
                case "DesignLoad.Fed":
                    firePropertyChangedEvent("FED");
                    break;
                case "DesignLoad.HGk":
                case "DesignLoad.HQk":
                case "DesignLoad.Hed":
                    firePropertyChangedEvent("HED");
                    break;
                case "DesignLoad.Ned":
                    firePropertyChangedEvent("NED");
                    break;
                case "DesignLoad.Ved":
                    firePropertyChangedEvent("VED");
                    break;
                case "DesignLoad.Med":
                    firePropertyChangedEvent("MED");
                    break;
                case "ConstructiveSpec.ApplicationTyp":
                    firePropertyChangedEvent("APPLICATIONTYP");
                    break;
                case "HUC.DstvTyp":
                    firePropertyChangedEvent("DSTVTYP");
                    break;
                case "HUC.R1":
                    firePropertyChangedEvent("RC");
                    break;
                case "HUC.IsFPMittig":
                    firePropertyChangedEvent("ISFPMITTIG");
                    break;
                // Clearing any of the three result sets refreshes RESULTS and makes bindings query
                // CalcEnabled again.
                case "Results.Cleared":
                case "ResultsHSCB.Cleared":
                case "ResultsHSCC.Cleared":
                    firePropertyChangedEvent("RESULTS");
                    firePropertyChangedEvent("CalcEnabled");
                    break;
                case "SELECTEDRESULTITEM":
                    firePropertyChangedEvent("SELECTEDRESULTITEM");
                    break;
                // Focus names are forwarded unchanged to this view model's listeners.
                case "FOCUSED_HCOL":
                case "FOCUSED_BCOL":
                case "FOCUSED_BC":
                case "FOCUSED_HC":
                case "FOCUSED_LC":
                case "FOCUSED_EVNODOR":
                case "FOCUSED_LSC":
                case "FOCUSED_AC":
                case "FOCUSED_AL":
                case "FOCUSED_BL":
                case "FOCUSED_DL":
                case "FOCUSED_L1COL":
                case "FOCUSED_L2COL":
                case "FOCUSED_A":
                case "FOCUSED_AL2":
                case "FOCUSED_RC":
                    firePropertyChangedEvent(e.PropertyName);
                    break;
                // Message list changes only query CalcEnabled again and raise nothing else.
                case "Results.MessageList":
                case "ResultsHSCB.MessageList":
                case "ResultsHSCC.MessageList":
                    firePropertyChangedEvent("CalcEnabled");
                    break;
            }
        }

        #region overrides

        /// <summary>
        /// Empty: loading and unloading do no work, so registrations made in the constructor stay
        /// in place.
        /// </summary>
        protected internal override void OnLoaded()
        {
        }

        protected internal override void OnUnLoaded()
        {
        }

        #endregion
    }
}
