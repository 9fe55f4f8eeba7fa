/*
 * Provides the shared design checks for a column connection as an abstract calculation that reads
 * the current position from the view controller's model and fills result objects handed in by the
 * caller. InitServices must run before anything else, because Position, and through it every
 * check, resolves geometry and specifications via the view controller it stores.
 * CalculateModelParameter derives material strengths and concrete cover into an
 * ICalculatedParameter. The Nachweis methods and the bearing, punching, concrete and reinforcement
 * calculations then read that parameter, write their values into IProofOfHSCBValues and store
 * their verdicts on IHSCB_Data. Listeners subscribe through attach and detach, and the protected
 * fire methods raise the matching events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel;

using EVNODOR.Contracts;
using IViewController = EVNODOR.Contracts.IViewController;
using HDFrame.Common;
using HDFrame.Services;
using HDFrame.Measurement;

namespace EVNODOR.Calculation
{
    /// <summary>
    /// Derived classes implement Start and drive the background worker, the busy, cleared and
    /// canceled flags and the protected events declared here.
    /// </summary>
    abstract class CalculationBase : ICalculationBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Signature of calculatedEvent handlers; fireCalculated below always passes null as the
        /// result.
        /// </summary>
        protected delegate void CalculatedEventHandler(object sender, IResults result);
        protected event CalculatedEventHandler calculatedEvent;
        protected event EventHandler startedEvent;
        protected event EventHandler clearedEvent;
        protected event ProgressChangedEventHandler progressChangedEvent;
        public event PropertyChangedEventHandler PropertyChanged;

        protected IFactoryService factoryService;
        protected IViewController viewController;
        protected IPlusService plus;
        protected BackgroundWorker backgroundWorker;
        protected IApplicationService applicationService;
        /// <summary>
        /// Registered listeners; attach and detach consult it so each client is subscribed at most
        /// once.
        /// </summary>
        protected List<ICalculationServiceListener> calculationServiceListenerList = new List<ICalculationServiceListener>();
        protected bool isBusy = false;
        /// <summary>
        /// Set by Clear so that clearing and clearedEvent happen only once while the flag stays
        /// true.
        /// </summary>
        protected bool isCleared = false;
        /// <summary>
        /// Set by Cancel so that cancellation is requested only once for a running worker.
        /// </summary>
        protected bool isCanceled = false;
        // Global getroffene Annahmen:
        protected double gammaC = 1.5;              // Nach SIA 262 
        /// <summary>
        /// Read only by GetReqVerankerungslaengeSBY when comparing bar diameters.
        /// </summary>
        private const double TOLERANCE = 1e-3;      // Toleranzwert für float/double-Vergleich
        /// <summary>
        /// Partial factor dividing the characteristic yield strength: 500 / 1.15 gives fyd ≈
        /// 434.78, which then scales anchorage lengths and required reinforcement areas.
        /// </summary>
        protected double gammaS = 1.15;             // Nach SIA 262 
        protected CalculationBase()
        {
            // Both flags are required: BackgroundWorker throws InvalidOperationException from
            // CancelAsync or ReportProgress when the matching support flag is off, and Cancel
            // calls both.
            backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        }
        public abstract void Start();
        /// <summary>
        /// Stores the application service and resolves the view controller, factory and plus
        /// services from it; any failure is traced and rethrown with throw, so the caller gets the
        /// original exception and stack.
        /// </summary>
        public void InitServices(IApplicationService appService)
        {
            try
            {
                applicationService = appService;
                viewController = applicationService.GetService<IViewController>();
                factoryService = applicationService.GetService<IFactoryService>();
                plus = applicationService.GetService<IPlusService>();
            }
            catch (Exception e)
            {
                Trace.WriteLine("Unexpected Exception in InitServices: " + e.Message);
                throw;
            }
        }
        /// <summary>
        /// Evaluated anew on every access: it casts the view controller to IController and returns
        /// null when the model is not an IPosition, and it throws if InitServices has not run and
        /// viewController is still null.
        /// </summary>
        public IPosition Position
        {
            get
            {
                return ((IController)viewController).Model as IPosition;
            }
        }

        /// <summary>
        /// Reports false when no plus service was resolved, otherwise the service's own Enabled
        /// flag.
        /// </summary>
        public bool IsPlusVersionEnabled
        {
            get
            {
                if (plus is not null)
                    return plus.Enabled;
                return false;
            }
        }
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
        }
        // Wurde die Berechnung erfolgreich nachgewiesen werden
        public virtual bool IsSuccessful
        {
            // Returns false unless a derived class overrides it.
            get
            {
                return false;
            }
        }
        #region methods invoking event
        /// <summary>
        /// Each fire method checks for subscribers first, because invoking an event with no
        /// handlers would throw a NullReferenceException.
        /// </summary>
        protected void fireProgressChanged(ProgressChangedEventArgs e)
        {
            if (progressChangedEvent is not null)
                progressChangedEvent(this, e);
        }
        protected void fireCleared()
        {
            if (clearedEvent is not null)
                clearedEvent(this, EventArgs.Empty);
        }
        protected void fireStarted()
        {
            if (startedEvent is not null)
                startedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribers receive null as the IResults argument.
        /// </summary>
        protected void fireCalculated()
        {
            if (calculatedEvent is not null)
                calculatedEvent(this, null);
        }
        /// <summary>
        /// Virtual so a derived class can change how property changes are raised; the event args
        /// carry both the old and the new value.
        /// </summary>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            if (PropertyChanged is not null)
                PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }
        #endregion methods invoking event

        /// <summary>
        /// Acts only while the worker is running and no cancel was requested yet; ReportProgress(0)
        /// sends progress back to zero to the worker's ProgressChanged subscribers.
        /// </summary>
        public void Cancel()
        {
            if ((backgroundWorker.IsBusy) && (!isCanceled))
            {
                backgroundWorker.CancelAsync();
                backgroundWorker.ReportProgress(0);
                isCanceled = true;
            }
        }
        /// <summary>
        /// Empties the three result collections of the current position, skipping any that are
        /// null, and then notifies cleared listeners.
        /// </summary>
        public void Clear()
        {
            if (!isCleared)
            {
                isCleared = true;
                if (Position is not null)
                {
                    Position.Results?.Clear();
                    Position.ResultsHSCC?.Clear();
                    Position.ResultsHSCB?.Clear();
                }
                fireCleared();
            }
        }
        /// <summary>
        /// The position argument is not read; Start works on Position. A failure is rethrown as a
        /// plain Exception carrying the caught exception's message and its inner exception.
        /// </summary>
        public void Calculate(IPosition position)
        {
            try
            {
                Start();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
        //------------------------ calculation methods -----------------------

        protected void CalculateModelParameter(ICalculatedParameter VCALPAR)
        {
            // Characters two and three of the concrete class string are parsed as fck, so a string
            // shorter than three characters or with non-digits there makes Double.Parse throw.
            String concrete = Position.ConstructiveSpec.Concrete;
            // Example: if those two characters are "30", fck = 30 and fctm = 0.3 * 30^(2/3) ≈
            // 2.897.
            Double fck = Double.Parse(concrete.Substring(1, 2));                                                    // Charakteristische Betonquadrzylinderdruckfestigkeit (N/mm2) nach SIA 262 - 2.3.1.2
                                                                                                                    //------------------------------------------------------------------------------------------------------------------

            Double fctm = 0.3 * Math.Pow(fck, 2.0 / 3.0);
            // Above 50 the logarithmic formula replaces the power law; fck = 60 gives 2.12 * ln(1
            // + 6.8) ≈ 4.355.
            if (fck > 50.0)
                fctm = 2.12 * Math.Log(1.0 + (fck + 8) / 10);                           // Charakteristischer Mittelwert der Betonzugfestigkeit (N/mm2) nach SIA 262 - 2.3.1.4
            // For fck = 30 this is 0.7 * 2.897 ≈ 2.028.
            Double fctk005 = 0.7 * fctm;                                                                            // 5 %-Quantilwert des axialen Zugfestigkeit

            // The yield strength is fixed here and does not depend on the position.
            Double fyk = 500.0;                                                                                     // Streckgrenze (N/mm2)                BSt 500 S (B), Für fss-Varianten gemäss BBR Al. 3.151 Ausgabe 1.11.2012 fk,s ≥ 300 N/mm² und mit der neuen Anpassung wird auch SD abgedeckt
            // Both diameters are read in millimetres and feed only the cover calculation further
            // down.
            double ds = Position.ConstructiveSpec.Dsw[Linear.mm];
            double dcol = Position.ConstructiveSpec.ColReDs[Linear.mm];

            Double alphadash = 0.85;                                                // Kriterien  0.70–0.85 - CH: 0.85 [SIA 262, 2013: Ziffer 4.2.1.2]
            // For fck = 30: 0.85 * 30 / 1.5 = 17.
            Double fd = alphadash * fck / gammaC;                                                                   // Bemessungswert der Betondruckfestigkeit

            // For fck = 30: 2.028 / 1.8 ≈ 1.127.
            Double fctd = fctk005 / 1.8;                                                                            // Bemessungswert der Betonzugfestigkeit

            Double alpha1 = 1, alpha2 = 1;
            // Only the downward bond condition lowers alpha1 to 0.7; every other value keeps 1.
            if (Position.ConstructiveSpec.BondCondition == (int)EBondCondition.Downward)
            {
                alpha1 = 0.7;
            }
            // For fck = 30 and alpha1 = 1: 2.25 * 2.028 / 1.5 ≈ 3.0414; with alpha1 = 0.7 it drops
            // to about 2.129.
            Double fbd = 2.25 * alpha1 * alpha2 * fctk005 / gammaC;                                                 // Bemessungswert der Verbundspannung (N/mm2)
            // Every later use of fbd, such as the anchorage lengths, works with three decimals:
            // 3.0414 becomes 3.041.
            fbd = Math.Round(fbd, 3);
            // 500 / 1.15 ≈ 434.78.
            Double fyd = fyk / gammaS;                                                                              // Bemessungswert der Stahlstreckgrenze

            //----------------------------Document Seite 6 PDF-----------------------------------------------------       
            double cmindur, delta_cdev;
            // Picks the minimum cover and its allowance by exposure class; any class not listed
            // falls to the default of 40 and 15.
            switch (Position.ConstructiveSpec.Expositionsklasse)
            {
                case EExposureClass.XC2:
                case EExposureClass.XC3:
                    cmindur = 10; delta_cdev = 10;
                    break;
                case EExposureClass.XC4:
                case EExposureClass.XD3:
                    cmindur = 20; delta_cdev = 15;
                    break;
                case EExposureClass.XF1:
                    cmindur = 25; delta_cdev = 15;
                    break;
                default:
                    cmindur = 40; delta_cdev = 15;
                    break;
            }
            // A reduced allowance subtracts 5, e.g. 10 becomes 5 and 15 becomes 10.
            if (Position.ConstructiveSpec.ReducedDeltaCdev == 1)
                delta_cdev -= 5;

            double delta_cdur_stirps = 10;
            // Example with XC2, dcol = 12 and ds = 10: c1 = 12 exceeds 10, so c2 = 22; c3 = 10
            // does not, so c4 = 20; c5 = max(20, 22 - 10) = 20.
            double c1 = Math.Max(dcol, cmindur);
            double c2 = c1 > cmindur ? c1 + delta_cdur_stirps : c1 + delta_cdev;
            double c3 = Math.Max(ds, cmindur);
            double c4 = c3 > cmindur ? c3 + delta_cdur_stirps : c3 + delta_cdev;
            double c5 = Math.Max(c4, c2 - ds);
            double cvbst = c5;

            double cnom = Position.ConstructiveSpec.Cnom[Linear.mm];
            // The enum member with value 0 bypasses the derived cover and takes the nominal cover
            // from the specification.
            if (Position.ConstructiveSpec.Expositionsklasse == 0)                        // Korrosionsart unbewehrt 
            {
                cvbst = cnom;
            }

            // With a null parameter everything above is computed but nothing is stored.
            if (VCALPAR is null)
                return;

            VCALPAR.fck = fck;
            VCALPAR.fctm = fctm;
            VCALPAR.fctk005 = fctk005;
            VCALPAR.fcd = fd;
            VCALPAR.fctd = fctd;
            VCALPAR.fbd = fbd;
            VCALPAR.fyk = fyk;
            VCALPAR.fyd = fyd;
            VCALPAR.Cmindur = cmindur;
            VCALPAR.deltaCdev = delta_cdev;
            VCALPAR.CvBst = cvbst;
        }
        /// <summary>
        /// The verdict holds only if all four ratios are at most 1: minimum column width, required
        /// column depth, minimum bar length against the available bar length, and required column
        /// width. A zero denominator yields infinity or NaN, and both fail the comparison.
        /// </summary>
        protected void NachweisSH(ICalculatedParameter VCALPAR, IHSCB_Data hscb, double dTP, IProofOfHSCBValues VProofValues)
        {
            bool[] pruefresultat = new bool[4];
            double Bcol = Position.Geometry.Bcol[Linear.mm], Hcol = Position.Geometry.Hcol[Linear.mm];
            // The available length is floored to whole millimetres, e.g. 250.7 becomes 250.
            double MaxStablaenge = Math.Floor(GetMaxStablaenge(VCALPAR, dTP));
            VProofValues.TatStablaengeSH = MaxStablaenge;
            pruefresultat[0] = hscb.BColMin / Bcol <= 1;
            pruefresultat[1] = VProofValues.ReqColumnTiefe / Hcol <= 1;
            pruefresultat[2] = hscb.MinBarLength / MaxStablaenge <= 1;
            pruefresultat[3] = VProofValues.ReqColumnBreite / Bcol <= 1;

            // The anchorage length is computed after the checks and does not enter the verdict.
            VProofValues.ReqVerankerungslaengeS = GetReqVerankerungslaengeS(VCALPAR, hscb, VProofValues);
            hscb.Nachweis = pruefresultat[0] & pruefresultat[1] & pruefresultat[2] & pruefresultat[3];
            // A failed check resets the type to none instead of keeping a previous type.
            hscb.Type = hscb.Nachweis ? EHSCBType.SH : EHSCBType.none;
        }
        /// <summary>
        /// Like NachweisSH, but the available bar length spans the column depth less both sides,
        /// and the depth check always passes.
        /// </summary>
        protected void NachweisSD(ICalculatedParameter VCALPAR, IHSCB_Data hscb, double dTP, IProofOfHSCBValues VProofValues)
        {
            bool[] pruefresultat = new bool[4];
            double Bcol = Position.Geometry.Bcol[Linear.mm], Hcol = Position.Geometry.Hcol[Linear.mm];
            double deltaT = Position.Geometry.DeltaT[Linear.mm];
            // Example: Hcol = 300, deltaT = 20 and dTP = 10 give 300 - 2 * 30 = 240.
            double TatStablaenge = Hcol - 2 * (deltaT + dTP);
            VProofValues.TatStablaenge = TatStablaenge;
            pruefresultat[0] = hscb.BColMin / Bcol <= 1;
            pruefresultat[1] = true;
            // Listed diameters overwrite MinBarLength on the shared hscb object; 13, 15 and
            // unlisted diameters keep the value it already had. With d = 16 and 240 available, 215
            // / 240 passes.
            switch (hscb.Durchmesser)
            {
                case 12: hscb.MinBarLength = 205; break;
                case 13: break;
                case 14: hscb.MinBarLength = 210; break;
                case 15: break;
                case 16: hscb.MinBarLength = 215; break;
                case 20: hscb.MinBarLength = 230; break;
                case 25: hscb.MinBarLength = 275; break;
            }
            pruefresultat[2] = hscb.MinBarLength / TatStablaenge <= 1;
            pruefresultat[3] = VProofValues.ReqColumnBreite / Bcol <= 1;

            hscb.Nachweis = pruefresultat[0] & pruefresultat[1] & pruefresultat[2] & pruefresultat[3];
            hscb.Type = hscb.Nachweis ? EHSCBType.SD : EHSCBType.none;
        }
        /// <summary>
        /// The actual bar length is the required anchorage plus the sleeve length, rounded up, and
        /// it must fit within the unrounded maximum bar length.
        /// </summary>
        protected void NachweisS(ICalculatedParameter VCALPAR, IHSCB_Data hscb, double dTP, IProofOfHSCBValues VProofValues)
        {
            bool[] pruefresultat = new bool[2];
            double Bcol = Position.Geometry.Bcol[Linear.mm];
            double MaxStablaenge = GetMaxStablaenge(VCALPAR, dTP);
            VProofValues.ReqVerankerungslaengeS = GetReqVerankerungslaengeS(VCALPAR, hscb, VProofValues);
            // Example: anchorage 174.4 plus sleeve length 40 gives ceil(214.4) = 215.
            VProofValues.TatStablaengeS = Math.Ceiling(VProofValues.ReqVerankerungslaengeS + hscb.Muffenlaenge);
            pruefresultat[0] = VProofValues.TatStablaengeS / (MaxStablaenge) <= 1;
            pruefresultat[1] = VProofValues.ReqColumnBreite / Bcol <= 1;

            hscb.Nachweis = pruefresultat[0] & pruefresultat[1];
            hscb.Type = hscb.Nachweis ? EHSCBType.S : EHSCBType.none;
        }
        /// <summary>
        /// dBr is the bending roll diameter as a multiple of d, 15 by default; it selects anchorage
        /// factors and the minimum dimensions that are checked.
        /// </summary>
        protected void NachweisSB(ICalculatedParameter VCALPAR, IHSCB_Data hscb, double dTP, IProofOfHSCBValues VProofValues, int dBr = 15)
        {
            // The last check starts true, so it only counts when an L2 column length is given
            // further down.
            bool[] pruefresultat = new bool[6] { false, false, false, false, false, true };
            int d = hscb.Durchmesser;
            double Bcol = Position.Geometry.Bcol[Linear.mm], Hcol = Position.Geometry.Hcol[Linear.mm];
            // MaxStablaenge
            double MaxStablaenge = GetMaxStablaenge(VCALPAR, dTP);

            double ds = Position.ConstructiveSpec.Dsw[Linear.mm];
            // The horizontal leg loses one stirrup diameter from the maximum bar length.
            double MaxStablaengeX = MaxStablaenge - ds;

            // Roll multiples 4 and 7 reduce the anchorage with a factor of 0.7; all others use the
            // full anchorage.
            double ReqVerankerungslaengeSmin = dBr switch
            {
                4 or 7 => GetReqVerankerungslaengeS(VCALPAR, hscb, VProofValues, 0.7),
                _ => GetReqVerankerungslaengeS(VCALPAR, hscb, VProofValues)
            };

            double ReqVerankerungslaengeS = ReqVerankerungslaengeSmin;

            // This local alpha1 is separate from the one in CalculateModelParameter: 1.4 below d =
            // 16, otherwise 2.
            double alpha1 = d < 16 ? 1.4 : 2;
            // Example d = 12, fyd = 434.78, fbd = 3.041: 0.3 * 1.4 * 3 * 142.97 ≈ 180.1 beats 15 *
            // 12 = 180, and the next line then raises it to 200.
            double SBYlengthAdd = Math.Max(0.3 * alpha1 * (d / 4.0) * (VCALPAR.fyd / VCALPAR.fbd), 15 * d);
            SBYlengthAdd = Math.Max(200, SBYlengthAdd);

            // For d = 12 and dBr = 15 the bend adds 12 + 15 * 12 / 2 = 102 to the larger of 1.4
            // times the anchorage and 200.
            VProofValues.ReqVerankerungslaengeSBY = Math.Max(alpha1 * ReqVerankerungslaengeS, SBYlengthAdd) + d + (dBr * (double)d / 2.0);
            VProofValues.TatStablaengeSBX = Math.Floor(MaxStablaengeX);
            // The vertical leg is at least what the horizontal leg leaves uncovered of the
            // anchorage, rounded up.
            VProofValues.TatStablaengeSBY = Math.Ceiling(Math.Max(VProofValues.ReqVerankerungslaengeSBY, ReqVerankerungslaengeS - MaxStablaengeX));

            //---Pruefen
            pruefresultat[0] = VProofValues.TatStablaengeSBX / MaxStablaengeX <= 1;
            // The horizontal leg must be at least the minimum length that GetMinX returns for this
            // roll multiple.
            pruefresultat[1] = (GetMinX(hscb, dBr) / VProofValues.TatStablaengeSBX) <= 1;
            pruefresultat[2] = VProofValues.ReqColumnBreite / Bcol <= 1;
            pruefresultat[3] = GetMinStuetzentiefeSB(VCALPAR, hscb, dTP, dBr) / Hcol <= 1;
            // The two legs together must reach the required anchorage, so this ratio must be at
            // least 1 rather than at most 1.
            pruefresultat[4] = (VProofValues.TatStablaengeSBX + VProofValues.TatStablaengeSBY) / ReqVerankerungslaengeS >= 1;
            // L2 la:
            if (Position.Geometry.L2col[Linear.mm] > 0)
            {
                // The vertical leg must fit within L2 plus u0 less the concrete cover.
                double TCmax = Position.Geometry.L2col[Linear.mm] + Position.HUC.U0[Linear.mm] - VCALPAR.CvBst;
                pruefresultat[5] = VProofValues.TatStablaengeSBY <= TCmax;
            }

            hscb.Nachweis = pruefresultat[0] & pruefresultat[1] & pruefresultat[2] & pruefresultat[3] & pruefresultat[4] & pruefresultat[5];
            hscb.Type = hscb.Nachweis ? EHSCBType.SB : EHSCBType.none;
            // Example: 15 * 12 = 180.
            VProofValues.Biegrollendurchmesser = dBr * d;
        }

        /// <summary>
        /// Column depth less cover, deltaT and dTP; for example 300 - 20 - (20 + 10) = 250.
        /// </summary>
        private double GetMaxStablaenge(ICalculatedParameter VCALPAR, double dTP)
        {
            double Hcol = Position.Geometry.Hcol[Linear.mm];
            double CvBst = VCALPAR.CvBst;
            double deltaT = Position.Geometry.DeltaT[Linear.mm];

            return Hcol - CvBst - (deltaT + dTP);
        }
        /// <summary>
        /// Alpha1 scales both candidate lengths, and the longer one wins.
        /// </summary>
        private double GetReqVerankerungslaengeS(ICalculatedParameter VCALPAR, IHSCB_Data hscb, IProofOfHSCBValues VProofValues, double Alpha1 = 1)
        {
            //EVNODOR DoP N° S5209-06-EVNODOR-11-06-01_01
            int alpha23 = 1;
            double alpha4 = 1;
            double fyd = VCALPAR.fyd;
            double fbd = VCALPAR.fbd;
            int d = hscb.Durchmesser;

            // Cross-section of one bar, for example 113.1 for d = 12.
            double asB = Math.PI * Math.Pow(d, 2) / 4;
            // The factor 1000 scales the tensile force before dividing by fyd, so the area comes
            // out in the same units as asB.
            double reqAs_B = VProofValues.VorhZugkraft_N * 1000 / VCALPAR.fyd; //the maximum required steel section "Stahlquerschnitt"
            // Basic anchorage length; d = 12 with fyd 434.78 and fbd 3.041 gives about 428.9.
            double lbd = d / 4.0 * fyd / fbd;
            // K4.1: Betonverankerungslänge LS
            double LS1 = Alpha1 * alpha23 * alpha4 * lbd * (reqAs_B / asB);
            // Worked example: N = 20 needs 20000 / 434.78 ≈ 46.0, so LS1 = 428.9 * 46.0 / 113.1 ≈
            // 174.4; LS2 = max(120, 128.7) = 128.7; the method returns 174.4.
            double LS2 = Math.Max(10 * d, 0.3 * Alpha1 * alpha23 * lbd);
            return Math.Max(LS1, LS2);
        }
        /// <summary>
        /// Returns a fixed offset length by bar diameter.
        /// </summary>
        private double GetReqVerankerungslaengeSBY(IHSCB_Data hscb, int dBR)
        {
            // Versatzlänge der Zugbandbewehrung l1 + Verankerungslänge der Zugbewehrung l2
            // l1 entspricht gemäß ZiKa Nr. 15/krew – R Ausgabe BA 002 424 von 1.1.2018 die maximale Versatzlänge al.
            // l2 (ist in zusätzlichen Punkt geregelt), indem einer Bewehrung, die die Biegung im Winkel von 5° und 9° mit dem Biegerollendurchmesser 10 ds benötigt, so wird die Länge l1 grösser und auf 150 mm erhöht.
            double l;
            int d = hscb.Durchmesser;

            // d is an int, so the tolerance test acts as equality: 12 and 16 give 150, 20 gives
            // 200, and any other diameter gives 250.
            if (Math.Abs(d - 12) < TOLERANCE || Math.Abs(d - 16) < TOLERANCE)
                l = 150;
            else if (Math.Abs(d - 20) < TOLERANCE)
                l = 200;
            else
                l = 250;
            return l;
        }
        /// <summary>
        /// Roll multiples 4 and 7 use the 4ds minimum, 10 and 15 use their own; any other value
        /// keeps the minimum bar length plus the sleeve length.
        /// </summary>
        private double GetMinX(IHSCB_Data hscb, int dBr)
        {
            double minX = hscb.MinBarLength + hscb.Muffenlaenge;
            switch (dBr)
            {
                case 4:
                case 7: minX = hscb.MinX4ds; break;
                case 10: minX = hscb.MinX10ds; break;
                case 15: minX = hscb.MinX15ds; break;
            }
            return minX;
        }
        /// <summary>
        /// Cover plus the minimum leg plus dTP and deltaT; multiples 4, 7 and 10 all use the 10ds
        /// leg, and unlisted multiples use MinBarLength.
        /// </summary>
        private double GetMinStuetzentiefeSB(ICalculatedParameter VCALPAR, IHSCB_Data hscb, double dTP, int dBr = 0)
        {
            double maxStuetzeTiefeNoDBR = VCALPAR.CvBst + hscb.MinBarLength + dTP + Position.Geometry.DeltaT[Linear.mm];
            switch (dBr)
            {
                case 4:
                case 7: return VCALPAR.CvBst + hscb.MinX10ds + dTP + Position.Geometry.DeltaT[Linear.mm];
                case 10: return VCALPAR.CvBst + hscb.MinX10ds + dTP + Position.Geometry.DeltaT[Linear.mm];
                case 15: return VCALPAR.CvBst + hscb.MinX15ds + dTP + Position.Geometry.DeltaT[Linear.mm];
            }
            return maxStuetzeTiefeNoDBR;
        }
        /// <summary>
        /// Two edge distances plus one spacing per gap between the bars of a layer. Example: edge
        /// 50, four bars, layer 2 give n = 2 and 100 + max(60, 2.4 * 22) = 160. A zero layer throws
        /// DivideByZeroException.
        /// </summary>
        public double GetRequiredBcol(IHSCB_Data hscb, int layer, int dBr = 0)
        {
            double rqdBCol = hscb.RandabstandBeton * 2;
            if (dBr == 10)
                rqdBCol = Math.Max(rqdBCol, (hscb.MinRandabstand10ds + hscb.Durchmesser / 2.0) * 2);
            else if (dBr == 15)
                rqdBCol = Math.Max(rqdBCol, (hscb.MinRandabstand15ds + hscb.Durchmesser / 2.0) * 2);

            double steelColDB = rqdBCol;
            int n = hscb.AnzahlZuggurt / layer;
            for (int r = 0; r < n - 1; r++)
                steelColDB += Math.Max(hscb.AchsAbstand, 2.4 * hscb.Lochdurchmesser);

            return steelColDB;
        }
        //------------------------ checking method for EVNODOR-B -----------------------
        #region Queme_Zugversuche
        // Lochleibung                      DIN EN 1993-1-8:2010 Tabelle 3.4 - Kapitel 3.6.1
        // Abreissen der Lochschweissnaht   SIA 263:2013 Ziffer 4.2.3.3.2
        public void CalculateLochleibung(IBolt_Data bolt, IHSCB_Data hscb, IProofOfHSCBValues VProofValues)
        {
            // All geometry is read in millimetres from the current position.
            double bCol = Position.Geometry.Bcol[Linear.mm];
            double hCol = Position.Geometry.Hcol[Linear.mm];
            double bcHeadPlate = Position.Geometry.Bc[Linear.mm];
            double hcHeadPlate = Position.Geometry.Hc[Linear.mm];
            double tcHeadPlate = Position.Geometry.TC[Linear.mm];
            // A centred head plate takes half the width difference as r1; otherwise the stored R1
            // is used.
            double r1 = Position.HUC.IsFPMittig ? (bCol - bcHeadPlate) / 2 : Position.HUC.R1[Linear.mm];
            float ds0 = hscb.Lochdurchmesser;
            double u0 = Position.HUC.U0[Linear.mm];
            double y0 = Position.HUC.Y0[Linear.mm];
            double fussMax = Math.Max(2.2 * hscb.Lochdurchmesser, hscb.Fusshoehe);
            // Individual applications use the stored Y1; others use the larger of 2.2 hole
            // diameters and the foot height.
            double y1 = Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Individuell ? Position.HUC.Y1[Linear.mm] : fussMax;

            // With two rows the pitch is the smaller of y1 and what remains of the plate height;
            // with one row it is the plate height less u0 and y0.
            VProofValues.P1 = VProofValues.AnzahlReihen == 2 ? Math.Min(y1, hcHeadPlate - u0 - y0 - y1) : hcHeadPlate - u0 - y0;
            VProofValues.E1 = y0;
            // E2 is the distance from the first tension point to r1.
            VProofValues.E2 = hscb.ZuggurtPts[0] - r1;

            // Points per row by integer division; for example 6 points in 2 rows give 3, and zero
            // rows throw DivideByZeroException.
            int n = hscb.ZuggurtPts.Count / VProofValues.AnzahlReihen;
            // A single point per row leaves P2 at 0, which triggers the special case further down.
            VProofValues.P2 = n > 1 ? hscb.ZuggurtPts[1] - hscb.ZuggurtPts[0] : 0;
            //------alpha_b und k1---------
            double fup = Position.HUC.ZugfestigkeitFP;
            double gamma_Mb = 1.25;         // Lochleibung fu*d*t/gM2
            //(1)E1 & P1--------------------------
            double alpha_b = 1;
            double k1 = 2.5;
            // The running minimum of k1 * alpha_b starts at the upper bound 2.5 * 1.
            double fbRdMin = k1 * alpha_b;
            // Each gap between neighbouring points is tried, and the smallest product is kept.
            // Example: ds0 = 22, E1 = 40, P1 = 100 give alpha_b ≈ 0.606; E2 = 40 and P2 = 80 give
            // k1 = 2.5, so the minimum becomes about 1.515.
            for (int k = 1; k < n; k++)
            {
                double P2 = hscb.ZuggurtPts[k] - hscb.ZuggurtPts[k - 1];
                VProofValues.P2 = P2;
                double alpha_b1 = Math.Min(VProofValues.E1 / (3 * ds0), VProofValues.P1 / (3 * ds0) - 0.25);
                alpha_b = Math.Min(Math.Min(1, alpha_b1), bolt.Zugfestigkeit_fub / fup);

                // Only the first gap also limits k1 by the edge distance E2.
                k1 = k == 1 ? Math.Min(Math.Min(2.5, 2.8 * VProofValues.E2 / ds0 - 1.7), 1.4 * P2 / ds0 - 1.7) : Math.Min(2.5, 1.4 * P2 / ds0 - 1.7);

                if (k1 * alpha_b < fbRdMin)
                {
                    fbRdMin = k1 * alpha_b;
                    VProofValues.P2 = P2;
                }
            }
            //(2) E1->u0; P1->y0--------------------------------------------
            if (u0 < y0)
            {
                // q marks the last flagged point, so the pitch is measured between flagged points.
                int q = 0;
                for (int k = 1; k < n; k++)
                {
                    // In this pass u0 replaces the edge distance, and P1 no longer limits alpha_b.
                    double alpha_b1 = u0 / (3 * ds0);
                    alpha_b = Math.Min(Math.Min(1, alpha_b1), bolt.Zugfestigkeit_fub / fup);
                    if (k == 1)
                    {
                        VProofValues.E1 = u0;
                        k1 = Math.Min(2.5, 2.8 * VProofValues.E2 / ds0 - 1.7);
                        if (alpha_b * k1 < fbRdMin)
                        {
                            VProofValues.E1 = u0;
                            fbRdMin = k1 * alpha_b;
                        }
                    }
                    else
                    {
                        // Only points flagged 1 in DruckgurtPts start a new pitch.
                        if (hscb.DruckgurtPts[k] == 1)
                        {
                            double P2 = hscb.ZuggurtPts[k] - hscb.ZuggurtPts[q];
                            q = k;
                            k1 = Math.Min(2.5, 1.4 * P2 / ds0 - 1.7);
                            if (alpha_b * k1 < fbRdMin)
                            {
                                VProofValues.E1 = u0;
                                VProofValues.P2 = P2;
                                fbRdMin = k1 * alpha_b;
                            }
                        }
                    }
                }
            }//----------Berechnung Fb,Rd---Auflagerinnenkraefte-----------               
            // Diameter 25 is checked with 27; every other diameter is used as is.
            double dForCheck = hscb.Durchmesser == 25 ? 27 : hscb.Durchmesser;
            // Example: 1.515 * 360 * 20 * 15 / 1.25 / 1000 ≈ 130.9.
            VProofValues.FbRd = fbRdMin * fup * dForCheck * tcHeadPlate / gamma_Mb / 1000;

            //-----Ausnahme P2 = 0 -----       
            if (VProofValues.P2 == 0)
            {
                // Without a pitch, the smaller of y0 and u0 becomes the edge distance and the
                // resistance is recomputed from the edge terms alone.
                VProofValues.E1 = Math.Min(y0, u0);
                double alpha_b1 = Math.Min(VProofValues.E1 / (3 * ds0), VProofValues.P1 / (3 * ds0) - 0.25);
                alpha_b = Math.Min(Math.Min(1, alpha_b1), bolt.Zugfestigkeit_fub / fup);
                k1 = Math.Min(2.5, 2.8 * VProofValues.E2 / ds0 - 1.7);
                VProofValues.FbRd = k1 * alpha_b * fup * dForCheck * tcHeadPlate / gamma_Mb / 1000;
            }
            //Berechnung Auslastungsgrad  
            VProofValues.Lochleibung_Beta = bolt.VorhQuerkraft_V / VProofValues.FbRd;
        }
        // Durchstanzen     DIN EN 1993-1-8:2010 Tabelle 3.4 - Kapitel 4.13.3
        public void CalculateDurchstanz(IBolt_Data bolt, IHSCB_Data hscb, IProofOfHSCBValues VProofValues)
        {
            // The plate thickness is read in millimetres from the position geometry.
            double tcHeadPlate = Position.Geometry.TC[Linear.mm];
            // The mean diameter is the average of the across-corners and across-flats sizes.
            double dmw = (hscb.EckMassMinE + hscb.NennMassS) / 2;
            double fup = Position.HUC.ZugfestigkeitFP;
            double gamma_Mb = 1.25;         // Durchstanzen fu*PI*dmw*tp/gM2   
            // The punching resistance is 0.6 * π * dmw * t * fup / 1.25, divided by 1000.
            VProofValues.BpRd = 0.6 * Math.PI * dmw * tcHeadPlate * fup / gamma_Mb / 1000;
            //Berechnung Auslastungsgrad 
            VProofValues.Durchstanz_Beta = bolt.VorhZugkraft_N / VProofValues.BpRd;
        }
        #endregion
        /// <summary>
        /// The same capped fck feeds both concrete resistances; each utilisation is the acting
        /// force divided by its resistance.
        /// </summary>
        public void CalculateConcrete(ICalculatedParameter VCALPAR, IHSCB_Data hscb, IProofOfHSCBValues VProofValues)
        {
            double fck = Math.Min(VCALPAR.fck, 50);     //SIA 262-4.3.2.6.3: Die Festigkeitsklasse ≤C50/60 darf für die Berechnung angenommen werden
            // For fck = 30 the root term is sqrt(13200) ≈ 114.9.
            VProofValues.LokalerBetonausbruch_Vrd = 1.44 * Math.Pow(hscb.MuffenSchluesselweite, 2) / gammaC * Math.Pow(fck * 440, 0.5) / 1000.0;
            VProofValues.LokalerBetonausbruch_Beta = VProofValues.VorhQuerkraft_V / VProofValues.LokalerBetonausbruch_Vrd;

            double bc = Position.Geometry.Bc[Linear.mm];

            // The acting force is half the sum of design shear and the friction share.
            VProofValues.Betonkantenbruch_Ved = (Position.DesignLoad.Ved[Pointload.kN] + VProofValues.Reibungsanteil_Vfredsup) / 2;
            // The resistance grows with plate width, sleeve length and the fourth root of fck.
            VProofValues.Betonkantenbruch_Vrd = 12.75 * bc * hscb.Muffenlaenge * Math.Pow(fck, 0.25) / gammaC / 1000.0;
            VProofValues.Betonkantenbruch_Beta = VProofValues.Betonkantenbruch_Ved / VProofValues.Betonkantenbruch_Vrd;
        }
        /// <summary>
        /// The branch depends on bolts against rows: more bolts than rows sizes multi-bolt
        /// splitting reinforcement, equal counts use the one-bolt-per-row model, and fewer zero all
        /// four areas. The three rqdAsw arguments are minimum areas.
        /// </summary>
        public void CalculateBewehrung(ICalculatedParameter VCALPAR, IHSCB_Data hscb, IProofOfHSCBValues VProofValues, double rqdAsw1 = 0, double rqdAsw2Zug = 0, double rqdAsw2Druck = 0)
        {
            double MaxSchraubenabstand_aijMaxZug = 0;
            double MaxSchraubenabstand_aijMaxDruck = 0;
            #region bemessung zu Abstehende Gewindestangen)
            if (hscb.AnzahlZuggurt > VProofValues.AnzahlReihen)
            {
                int q = 0;
                int ptN = hscb.ZuggurtPts.Count;
                int ptrow13n = ptN;
                int n = 0;
                // With two rows the first row holds the extra point: 6 points give n = 3 and
                // ptrow13n = 3, while 7 give n = 3 and ptrow13n = 4.
                if (VProofValues.AnzahlReihen == 2)
                {
                    n = Math.DivRem(ptN, 2, out int remaining);
                    ptrow13n = n + remaining;
                }
                // Largest gap in the first row; compression gaps span only between flagged points,
                // starting from point 0.
                for (int j = 1; j < ptrow13n; j++)
                {
                    MaxSchraubenabstand_aijMaxZug = Math.Max(MaxSchraubenabstand_aijMaxZug, hscb.ZuggurtPts[j] - hscb.ZuggurtPts[j - 1]);
                    if (hscb.DruckgurtPts[j] == 1)
                    {
                        MaxSchraubenabstand_aijMaxDruck = Math.Max(MaxSchraubenabstand_aijMaxDruck, hscb.ZuggurtPts[j] - hscb.ZuggurtPts[q]);
                        q = j;
                    }
                }
                // Second-row gaps start one past the row boundary, so the jump between rows is not
                // counted; with one row n is 0 and the loop is skipped.
                for (int j = ptrow13n + 1; j < ptrow13n + n; j++)
                    MaxSchraubenabstand_aijMaxZug = Math.Max(MaxSchraubenabstand_aijMaxZug, hscb.ZuggurtPts[j] - hscb.ZuggurtPts[j - 1]);
                VProofValues.MaxSchraubenabstand_aijMaxZug = MaxSchraubenabstand_aijMaxZug;
                VProofValues.MaxSchraubenabstand_aijMaxDruck = MaxSchraubenabstand_aijMaxDruck;
                //--- PrimSpaltzug ---
                int k = hscb.AnzahlZuggurt + hscb.AnzahlDruckgurt;
                // Ratio of the sleeve key width to the largest tension spacing.
                double u0 = hscb.MuffenSchluesselweite / MaxSchraubenabstand_aijMaxZug;
                // Example: Ved = 200, k = 8 and a ratio of 0.4 give 0.25 * 200 / 8 * 0.6 = 3.75.
                VProofValues.PrimSpaltzug_Zed = 0.25 * Position.DesignLoad.Ved[Pointload.kN] / k * (1 - u0);
                double ASW = VProofValues.PrimSpaltzug_Zed;
                // Force over fyd times 1000 gives the area, never below rqdAsw1.
                double rqdAswZug1 = Math.Max(ASW / VCALPAR.fyd * 1000, rqdAsw1);

                ASW = 0.25 * Position.DesignLoad.Ved[Pointload.kN] / k * (1 - hscb.MuffenSchluesselweite / MaxSchraubenabstand_aijMaxDruck);
                double rqdAswDruck1 = Math.Max(ASW / VCALPAR.fyd * 1000, rqdAsw1);
                VProofValues.PrimSpaltzugZug_Asw = rqdAswZug1;
                VProofValues.PrimSpaltzugDruck_Asw = rqdAswDruck1;

                int nSeitliche = 2;
                // Spread of the first row from its first to its last point.
                double MaxSchraubenabstand = hscb.ZuggurtPts[ptrow13n - 1] - hscb.ZuggurtPts[0];        //from first (left) to last (right) point
                // Effective width is capped by the column width.
                double SW = Math.Min(Position.Geometry.Bcol[Linear.mm], 3.0 * MaxSchraubenabstand);

                VProofValues.SummeSchraubenabstand_SaijZug = MaxSchraubenabstand;
                VProofValues.SummeSchraubenabstand_SaijDruck = MaxSchraubenabstand;

                ASW = 0.25 * Position.DesignLoad.Ved[Pointload.kN] / nSeitliche * (1 - MaxSchraubenabstand / SW);
                VProofValues.SecSpaltzugZug_Zed = ASW;
                double rqdAswZug2Zug = Math.Max(ASW / VCALPAR.fyd * 1000, rqdAsw2Zug);
                VProofValues.SecSpaltzugZug_Asw = rqdAswZug2Zug;

                // The compression side adds the friction share to the design shear.
                double rqdAswZug2Druck = 0.25 * (Position.DesignLoad.Ved[Pointload.kN] + VProofValues.Reibungsanteil_Vfredsup) / nSeitliche * (1 - MaxSchraubenabstand / SW);
                VProofValues.SecSpaltzugDruck_Zed = rqdAswZug2Druck;
                rqdAswZug2Druck = Math.Max(rqdAswZug2Druck / VCALPAR.fyd * 1000, rqdAsw2Druck);
                VProofValues.SecSpaltzugDruck_Asw = rqdAswZug2Druck;
                //-------Bewehrung---------------------
                //Se replica el codigo de clsBestCol
                float Dsw = hscb.Dsw2;
                // Bar sizing starts from the larger stirrup diameter. If one bar of that size
                // cannot carry the area, the diameter grows to one bar's size, sqrt(A / (π / 4))
                // rounded up to an even number, e.g. 150 gives sqrt(191) ≈ 13.8, then 14. A1
                // carries into every later count.
                double A1 = Math.Max(Position.ConstructiveSpec.Dsw[Linear.mm], Dsw);
                double A2 = rqdAswZug1;
                double A3 = rqdAswDruck1;
                double A4 = rqdAswZug2Zug;
                double A5 = rqdAswZug2Druck;
                //----------
                double ds1 = Math.Ceiling(A2 / (Math.PI * Math.Pow(A1, 2) / 4));
                //18.01.2018: So einfach geht's.....-------->
                //6.5.3.6.1: Spaltzugbewehrung für Querzug
                if (ds1 > 1)
                    A1 = Math.Ceiling(Math.Ceiling(Math.Sqrt(A2 / 0.785398163)) / 2) * 2;
                // The primary count is 1 whenever an area is required, otherwise 0.
                VProofValues.PrimSpaltzugZug_Nsw = Math.Abs(VProofValues.PrimSpaltzugZug_Asw) > 0 ? 1 : 0;
                //<--------------
                double ds2 = Math.Ceiling(A3 / (Math.PI * Math.Pow(A1, 2) / 4));
                //18.01.2018: So einfach geht's.....-------->
                //6.5.3.6.1: Spaltzugbewehrung für Querzug
                if (ds2 > 1)
                    A1 = Math.Ceiling(Math.Ceiling(Math.Sqrt(A3 / 0.785398163)) / 2) * 2;
                VProofValues.PrimSpaltzugDruck_Nsw = Math.Abs(VProofValues.PrimSpaltzugDruck_Asw) > 0 ? 1 : 0;
                //<--------------
                double ds3 = Math.Ceiling(A4 / (Math.PI * Math.Pow(A1, 2) / 4));
                // Available width for side bars.
                double U2 = VProofValues.Spaltzug_Ds2;
                VProofValues.SecSpaltzugZug_Nsw = (int)ds3;
                //////18.01.2018: So einfach geht's.....-------->
                //6.5.3.6.2: Spaltzugbewehrung für Seitenzug links rechts der Verankerung
                double dstmp = 50 + (ds3 - 1) * 100;
                // Bars placed 50 from the start at 100 spacing need 50 + (n - 1) * 100. When that
                // exceeds U2, the count drops to what fits (at least 1), and the diameter grows to
                // carry the area. Example: U2 = 180 and 3 bars need 250, so one larger bar is
                // used.
                if (dstmp > U2 && ds3 > 1)
                {
                    ds3 = U2 > 50 ? Math.Max(Math.Floor((U2 - 50) / 100), 1) : 1;
                    A1 = Math.Ceiling(Math.Ceiling(Math.Sqrt(A4 / ds3 / 0.785398163)) / 2) * 2;
                    ds3 = Math.Ceiling(A4 / (Math.PI * Math.Pow(A1, 2) / 4));
                    VProofValues.SecSpaltzugZug_Nsw = (int)ds3;
                }
                //<-------------------------
                double ds4 = Math.Ceiling(A5 / (Math.PI * Math.Pow(A1, 2) / 4));
                VProofValues.SecSpaltzugDruck_Nsw = (int)ds4;
                //18.01.2018: So einfach geht's.....-------->
                dstmp = 50 + (ds4 - 1) * 100;
                if (dstmp > U2 && ds4 > 1)
                {
                    ds4 = U2 > 50 ? Math.Max(Math.Floor((U2 - 50) / 100), 1) : 1;
                    A1 = Math.Ceiling(Math.Ceiling(Math.Sqrt(A5 / ds4 / 0.785398163)) / 2) * 2;
                    ds4 = Math.Ceiling(A5 / (Math.PI * Math.Pow(A1, 2) / 4));
                    VProofValues.SecSpaltzugDruck_Nsw = (int)ds4;

                    // The compression step may have enlarged A1, so the tension count is redone
                    // with the final diameter.
                    ds3 = Math.Ceiling(A4 / (Math.PI * Math.Pow(A1, 2) / 4));
                    VProofValues.SecSpaltzugZug_Nsw = (int)ds3;
                }
                //<-------------------------
                VProofValues.SpaltzugZug_Dsw = A1;
                // Two longitudinal bars at the edges and one between each pair of first-row
                // points.
                VProofValues.AnzahlLaengsEdge = 2;
                VProofValues.AnzahlLaengsBetween = ptrow13n - 1;
            }
            #endregion
            #region bemessung eine Reihe Schrauben 
            else if (hscb.AnzahlZuggurt == VProofValues.AnzahlReihen)
            {
                // With one bolt per row there are no spacings; a quarter of the design shear is
                // the primary splitting force.
                double _prvZed = Position.DesignLoad.Ved[Pointload.kN];
                VProofValues.PrimSpaltzug_Zed = 0.25 * _prvZed;
                double rqdAswZug1 = Math.Max(VProofValues.PrimSpaltzug_Zed / VCALPAR.fyd * 1000, rqdAsw1);
                // The compression area uses the same force and the same minimum as the tension
                // area.
                double rqdAswZug1Druck = Math.Max((0.25 * _prvZed) / VCALPAR.fyd * 1000, rqdAsw1);

                VProofValues.PrimSpaltzugZug_Asw = rqdAswZug1;
                VProofValues.PrimSpaltzugDruck_Asw = rqdAswZug1Druck;
                //-------Primärbewehrung Bügel---------
                //Se replica el codigo de clsBestCol
                float Dsw = hscb.Dsw2;
                // The same even-diameter enlargement as in the multi-bolt branch applies.
                double A1 = Math.Max(Position.ConstructiveSpec.Dsw[Linear.mm], Dsw);
                double A2 = rqdAswZug1;
                double A3 = rqdAswZug1Druck;
                //----------
                double ds1 = Math.Ceiling(A2 / (Math.PI * Math.Pow(A1, 2) / 4));
                //18.01.2018: So einfach geht's.....-------->
                //6.5.3.6.1: Spaltzugbewehrung für Querzug
                if (ds1 > 1)
                    A1 = Math.Ceiling(Math.Ceiling(Math.Sqrt(A2 / 0.785398163)) / 2) * 2;
                // The count is 1 whenever an area is required, otherwise 0.
                VProofValues.PrimSpaltzugZug_Nsw = Math.Abs(VProofValues.PrimSpaltzugZug_Asw) > 0 ? 1 : 0;
                //<--------------

                double ds2 = Math.Ceiling(A3 / (Math.PI * Math.Pow(A1, 2) / 4));
                //////18.01.2018: So einfach geht's.....-------->
                //////6.5.3.6.1: Spaltzugbewehrung für Querzug
                if (ds2 > 1)
                    A1 = Math.Ceiling(Math.Ceiling(Math.Sqrt(A3 / 0.785398163)) / 2) * 2;
                VProofValues.PrimSpaltzugDruck_Nsw = Math.Abs(VProofValues.PrimSpaltzugDruck_Asw) > 0 ? 1 : 0;
                //--------Sekundärbewehrung Seitenzug bei Schlaufe-------
                int nSeitliche = 2;
                float sw = hscb.MuffenSchluesselweite;
                // Spreading is taken from the sleeve key width, over at most three times that
                // width and the column width.
                double SWmax = Math.Min(Position.Geometry.Bcol[Linear.mm], 3 * sw);
                VProofValues.SecSpaltzugZug_Zed = 0.25 * _prvZed / nSeitliche * (1 - sw / SWmax);
                VProofValues.SecSpaltzugZug_Asw = Math.Max(VProofValues.SecSpaltzugZug_Zed / VCALPAR.fyd * 1000, rqdAsw2Zug);
                VProofValues.SecSpaltzugDruck_Zed = 0.25 * (_prvZed + VProofValues.Reibungsanteil_Vfredsup) / nSeitliche * (1 - sw / SWmax);
                VProofValues.SecSpaltzugDruck_Asw = Math.Max(VProofValues.SecSpaltzugDruck_Zed / VCALPAR.fyd * 1000, rqdAsw2Druck);

                double W1 = VProofValues.SecSpaltzugZug_Asw;
                double ds3 = Math.Ceiling(W1 / (Math.PI * Math.Pow(A1, 2) / 4));
                // The width available for side bars is two thirds of the head-plate width.
                double SW = Position.Geometry.Bc[Linear.mm] * 2 / 3.0;
                //18.01.2018: So einfach geht's.....-------->
                //6.5.3.6.2: Spaltzugbewehrung für Seitenzug links rechts der Verankerung
                VProofValues.SecSpaltzugZug_Nsw = (int)ds3;
                double dstmp = 50 + (ds3 - 1) * 100;
                // Same fit test as above: bars at 100 spacing from 50 must stay within SW.
                if (dstmp > SW && ds3 > 1)
                {
                    // As in the branch above, this count is held at 1 or more.
                    ds3 = SW > 50 ? Math.Max(Math.Floor((SW - 50) / 100), 1) : 1;
                    A1 = Math.Ceiling(Math.Ceiling(Math.Sqrt(W1 / ds3 / 0.785398163)) / 2) * 2;
                    ds3 = Math.Ceiling(W1 / (Math.PI * Math.Pow(A1, 2) / 4));
                    VProofValues.SecSpaltzugZug_Nsw = (int)ds3;
                }

                double W2 = VProofValues.SecSpaltzugDruck_Asw;
                double ds4 = Math.Ceiling(W2 / (Math.PI * Math.Pow(A1, 2) / 4));
                VProofValues.SecSpaltzugDruck_Nsw = (int)ds4;
                //18.01.2018: So einfach geht's.....-------->
                dstmp = 50 + (ds4 - 1) * 100;
                // Unlike the multi-bolt branch, a diameter change here does not recount the
                // tension bars.
                if (dstmp > SW && ds4 > 1)
                {
                    ds4 = SW > 50 ? Math.Max(Math.Floor((SW - 50) / 100), 1) : 1;
                    A1 = Math.Ceiling(Math.Ceiling(Math.Sqrt(W2 / ds4 / 0.785398163)) / 2) * 2;
                    ds4 = Math.Ceiling(W2 / (Math.PI * Math.Pow(A1, 2) / 4));
                    VProofValues.SecSpaltzugDruck_Nsw = (int)ds4;
                }
                VProofValues.SpaltzugZug_Dsw = A1;
                // Only the two edge longitudinal bars are needed.
                VProofValues.AnzahlLaengsEdge = 2;
                VProofValues.AnzahlLaengsBetween = 0;
            }
            #endregion        
            else
            {
                // Zero areas mean that no splitting reinforcement is required.
                VProofValues.PrimSpaltzugZug_Asw = 0;
                VProofValues.PrimSpaltzugDruck_Asw = 0;
                VProofValues.SecSpaltzugZug_Asw = 0;
                VProofValues.SecSpaltzugDruck_Asw = 0;
            }
        }
        /// <summary>
        /// This class holds nothing to release, so the method is empty.
        /// </summary>
        public void Dispose()
        {
        }
        #region attach/detach observer
        /// <summary>
        /// Returns false for a client that is already registered. Otherwise the client is
        /// subscribed to each event whose listener interface it implements, so one client can
        /// receive several events.
        /// </summary>
        public bool attach(ICalculationServiceListener client)
        {
            if (!calculationServiceListenerList.Contains(client))
            {
                calculationServiceListenerList.Add(client);

                ICalculationCalculatedListener a = client as ICalculationCalculatedListener;
                if (a is not null)
                    calculatedEvent += a.OnCalculated;

                ICalculationStartedListener b = client as ICalculationStartedListener;
                if (b is not null)
                    startedEvent += b.OnStarted;

                ICalculationClearedListener c = client as ICalculationClearedListener;
                if (c is not null)
                    clearedEvent += c.OnCleared;

                ICalculationProgressChangedListener d = client as ICalculationProgressChangedListener;
                if (d is not null)
                    progressChangedEvent += d.OnProgressChanged;

                // True means the client was newly registered.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Mirrors attach: it unsubscribes from each event the client implements and returns false
        /// for an unknown client.
        /// </summary>
        public bool detach(ICalculationServiceListener client)
        {
            if (calculationServiceListenerList.Contains(client))
            {
                calculationServiceListenerList.Remove(client);

                ICalculationCalculatedListener a = client as ICalculationCalculatedListener;
                if (a is not null)
                    calculatedEvent -= a.OnCalculated;

                ICalculationStartedListener b = client as ICalculationStartedListener;
                if (b is not null)
                    startedEvent -= b.OnStarted;

                ICalculationClearedListener c = client as ICalculationClearedListener;
                if (c is not null)
                    clearedEvent -= c.OnCleared;

                ICalculationProgressChangedListener d = client as ICalculationProgressChangedListener;
                if (d is not null)
                    progressChangedEvent -= d.OnProgressChanged;

                return true;
            }
            return false;
        }
        #endregion
    }
}
