/*
 * Runs a background search for corbel solutions. Each available HSCC record that matches the screw
 * class and stays within the maximum outer lever arm is paired with the first HSCB bar of the same
 * diameter and run through the steel corbel checks. Results that do not fail are kept in
 * SuitableResults. Start launches the background worker and keeps the dispatcher pumping until the
 * worker ends. DoWork applies the caller's culture and runs Calculate, which picks
 * Position.ResultsHSCC from the user's selection or the first suitable result. Completion clears
 * the busy flag, raises the calculated event and logs any worker error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using devDept.Geometry;
using HDFrame.Log;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.Project;
using EVNODOR.Services;

namespace EVNODOR.Calculation
{
    /// <summary>
    /// Position, the background worker and the busy, cancel and cleared flags are used but not
    /// declared here, so they come from CalculationBase.
    /// </summary>
    [Serializable]
    internal class CalculationHSCC : CalculationBase, ICalculationHSCC
    {
        /// <summary>
        /// Captured on the calling thread in Start and applied to the worker thread, so that
        /// formatted numbers such as the min. Lcol,1 hint follow the caller's culture.
        /// </summary>
        private System.Globalization.CultureInfo cultureInfo;
        private List<IHSCC_Data> availableHSCC = new List<IHSCC_Data>();
        private List<IHSCB_Data> availableHSCB = new List<IHSCB_Data>();
        private List<IMuffen_Data> availableMuffen = new List<IMuffen_Data>();
        /// <summary>
        /// Cleared at the start of every Calculate and refilled in catalogue order. Index 0 is the
        /// fallback choice when the user selection is empty or not found.
        /// </summary>
        private List<IResultsHSCC> suitableResults = new List<IResultsHSCC>();

        public CalculationHSCC()
        {
            // The handlers are attached once per instance here, so repeated Start calls do not add
            // duplicate subscriptions.
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
        }
        //========================================================================================
        public CalculationHSCC(List<IHSCC_Data> avHSCC, List<IHSCB_Data> avHSCB)
            : this()
        {
            // New lists are built so that later adds or removes on the caller's lists do not
            // change the candidate set; the elements themselves are still shared.
            AvailableHSCC = new List<IHSCC_Data>(avHSCC);
            AvailableHSCB = new List<IHSCB_Data>(avHSCB);
        }

        #region Properties
        public List<IHSCC_Data> AvailableHSCC { get => availableHSCC; set => availableHSCC = value; }
        public List<IHSCB_Data> AvailableHSCB { get => availableHSCB; set => availableHSCB = value; }
        #endregion Properties
        //====================================================================================
        public override void Start()
        {
            try
            {
                // A second Start while a run is in progress returns without effect.
                if (IsBusy)
                    return;

                cultureInfo = Thread.CurrentThread.CurrentCulture;

                isBusy = true;
                isCanceled = false;

                // Clear and fireStarted happen before RunWorkerAsync, so listeners see the cleared
                // state before any progress arrives.
                Clear();
                fireStarted();

                backgroundWorker.RunWorkerAsync();

                // Start blocks until the worker ends. Each empty Invoke at Background priority
                // lets pending dispatcher work, such as posted progress reports, run meanwhile.
                while (backgroundWorker.IsBusy)
                {
                    // A pending cancellation only ends the wait; the worker may still be running
                    // and finishes on its own.
                    if (backgroundWorker.CancellationPending)
                    {
                        Debug.WriteLine("CancellationPending = TRUE");
                        break;
                    }

                    Application.Current.Dispatcher?.Invoke(DispatcherPriority.Background, new Action(() => { }));
                }
            }
            catch (Exception ex)
            {
                // If the worker is still running, isBusy is left set, because RunWorkerCompleted
                // resets it.
                if (!backgroundWorker.IsBusy)
                    isBusy = false;
                var ser = ApplicationServices.getService<IDataElementService>();
                LogWriter.Write(ELogType.ERROR, ex, ser.Root.GetDataXML(Position));
            }
        }

        protected void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                backgroundWorker.ReportProgress(5);

                // Both cultures are set on the worker thread; without this, the worker would not
                // take on the culture captured in Start.
                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;

                // Cancellation is checked before and after Calculate; e.Cancel marks the run as
                // cancelled for RunWorkerCompleted.
                if (backgroundWorker.CancellationPending) { e.Cancel = true; return; }

                Calculate();

                backgroundWorker.ReportProgress(80);

                if (backgroundWorker.CancellationPending) { e.Cancel = true; return; }

                backgroundWorker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                // Any exception leaves the worker and reaches RunWorkerCompleted as e.Error, where
                // it is logged.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        //========================================================================================
        private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            fireProgressChanged(e);
        }
        //========================================================================================
        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // isCleared is set false, so the next Calculate clears Position.ResultsHSCC before
            // searching again.
            isBusy = false;
            isCleared = false;
            // fireCalculated is raised on every completion, including runs that were cancelled or
            // threw.
            fireCalculated();

            if (e.Error != null)
            {
                var ser = ApplicationServices.getService<IDataElementService>();
                LogWriter.Write(ELogType.ERROR, e.Error, ser.Root.GetDataXML(Position));
            }
        }
        //========================================================================================

        //========================================================================================
        public List<IResultsHSCC> SuitableResults { get => suitableResults; set => suitableResults = value; }

        public List<IMuffen_Data> AvailableMuffen { get => availableMuffen; set => availableMuffen = value; }

        #region calculateEVNODOR
        //========================================================================================
        private void Calculate()
        {
            try
            {
                // Progress starts at 5 and moves up by one step, so 15 is reported before the
                // catalogue loop.
                var pStartStep = 10.0;
                var pProgress = 5.0;

                if (isCanceled)
                    return;

                if (!isCleared)
                    this.Position.ResultsHSCC.Clear();

                /*Herstellung der passende Durchmesser--> */
                pProgress += pStartStep;
                backgroundWorker.ReportProgress((int)pProgress);

                SuitableResults.Clear();
                foreach (var hscc in AvailableHSCC)
                {
                    // Candidates are skipped when the screw class differs or the outer lever arm
                    // exceeds HUC.MaxAc.
                    if (hscc.SchraubeKlasse != Position.ConstructiveSpec.ScrewClass) continue;
                    if (hscc.AeussererHebelarm > Position.HUC.MaxAc)
                        continue;

                    var results = ApplicationServices.getService<IFactoryService>().createResultsHSCC();
                    // The checks below write flags, counts and minimum widths into results.HSCC,
                    // so it holds a clone of the catalogue entry.
                    results.HSCC = hscc.Clone();
                    results.HSCB = null;

                    // select rebar diameter
                    foreach (var hscb in AvailableHSCB)
                    {
                        // Only the first bar whose diameter equals the candidate's bar diameter is
                        // used. Its Material and Finish are replaced by the HUC values.
                        if (hscb.Durchmesser != results.HSCC.Stabdurchmesser) continue;

                        results.HSCB = new CHSCB_Data(hscb)
                        {
                            Material = Position.HUC.Material,
                            Finish = Position.HUC.CPSleeve
                        };

                        break;
                    }

                    // A candidate without a matching bar produces no result.
                    if (results.HSCB == null || results.HSCC == null) continue;

                    CalculateEVNODORSteelCorbel(results);

                    // Only results not marked as failed are kept.
                    if (!results.IsFailed) SuitableResults.Add(results);
                }

                if (SuitableResults.Count <= 0) return;

                // Position.ResultsHSCC is chosen last here. It replaces any assignment made by
                // name inside CalculateEVNODORSteelCorbel, and the match uses SolutionName.
                if (Position.UserSelection == "") Position.ResultsHSCC = SuitableResults[0];
                else
                {
                    IResultsHSCC res = SuitableResults.FirstOrDefault(obj => obj.SolutionName == Position.UserSelection);

                    Position.ResultsHSCC = res ?? SuitableResults[0];
                }
                /*<-- Herstellung der passende Durchmesser*/
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        private void CalculateEVNODORSteelCorbel(IResultsHSCC results)
        {
            // Calculate always passes a non-null result; the fallback to Position.ResultsHSCC only
            // matters for other callers.
            if (results == null)
                results = Position.ResultsHSCC;

            // An L2col from 0 up to but not including 200 mm rejects the bar at once. A negative
            // L2col skips this test.
            if (200 > Position.Geometry.L2col[Linear.mm] && Position.Geometry.L2col[Linear.mm] >= 0)
            {
                results.HSCB.Nachweis = false;
                return;
            }
            double la = Position.Geometry.L1col[Linear.mm];
            double cnom = Position.ConstructiveSpec.Cnom[Linear.mm];

            // The edge bar diameter DslEdge is used only for type SH with a 20 mm bar; every other
            // case uses Laengsbewehrung.
            results.VCALPAR.minDsLCol = results.HSCB.Durchmesser != 20 || results.HSCB.Type != EHSCBType.SH ?
                results.HSCB.Laengsbewehrung : results.HSCB.DslEdge;

            var dsLt = results.VCALPAR.minDsLCol;
            // Worked example: cnom 30, dsLt 12, bar diameter 20 and LochRandAbstandZugY0 50 give
            // 30 + 12 + 10 - 50 = 2, which the next line raises to the floor of 5.
            var lt = cnom + dsLt + 0.5 * results.HSCB.Durchmesser - results.HSCC.LochRandAbstandZugY0;

            lt = Math.Max(5.0, lt);
            // If L1col is non-negative but shorter than lt, a hint with the minimum length is
            // added and BarSB is cleared. The corbel is then abandoned before any model parameters
            // are computed.
            if (la < lt && Position.Geometry.L1col[Linear.mm] >= 0)
            {
                var msg = $"min. Lcol,1: {lt} mm";

                results.AddMsg(EValidationMessageType.Hint, EValidationMessageID._02211_Automatic, msg);
                results.HSCC.BarSB = false;
                return;
            }

            CalculateModelParameter(results.VCALPAR);

            results.VCALPAR.ApplicationTyp = EApplicationTyp.EVNODOR;
            // Required anchorage length of the column bar is ds/4 times fyd/fbd. For example, ds
            // 12, fyd 435 and fbd 2.7 give 3 × 161.1 ≈ 483.
            results.VCALPAR.lbrqdColL = results.VCALPAR.minDsLCol / 4.0 * results.VCALPAR.fyd / results.VCALPAR.fbd;

            // The connection counts as a column head when that anchorage length exceeds the length
            // available beyond the cover, la - cnom. A negative la never counts.
            results.VCALPAR.IsColumnHeadConnection = results.VCALPAR.lbrqdColL > la - cnom && la >= 0;

            // checkLoads also stores the concrete-dependent capacity in results.VRd. A failed load
            // or height check sets Beta to 100 and stops.
            if (!checkLoads(results.HSCC, results)) // Vorh. Vf,d < Grenzwert
            {
                results.VHSCBPFVAL.Beta = 100;
                return;
            }

            if (!CheckColHeight(results.HSCC)) // Hc >= 200 mm
            {
                results.VHSCBPFVAL.Beta = 100;
                return;
            }

            var Count = results.HSCC.AnzahlSchraubenZug;

            // When the name contains the symbol, the compression count becomes the number of name
            // characters with code 11044; otherwise it equals the tension screw count.
            if (results.HSCC.Name.Contains("⬤"))
            {
                Count = (from c in results.HSCC.Name.ToCharArray() where c == 11044 select c).Count();
            }

            results.HSCC.AnzahlDruckgurt = Count;
            results.HSCB.AnzahlZuggurt = results.HSCC.AnzahlSchraubenZug;
            results.HSCB.AnzahlDruckgurt = Count;

            // These three named types use two rows of screws, so the tension count is doubled.
            if (results.HSCC.Name == "HSCC 25-1-2" || results.HSCC.Name == "HSCC 25-1-3" || results.HSCC.Name == "HSCC 25-2-3")
            {
                results.VHSCBPFVAL.AnzahlReihen = 2;
                results.HSCB.AnzahlZuggurt += results.HSCC.AnzahlSchraubenZug;
            }
            else
                results.VHSCBPFVAL.AnzahlReihen = 1;


            // A column head connection with two rows is not allowed. BarSB is cleared and no bar
            // positions are computed.
            if (results.VCALPAR.IsColumnHeadConnection && results.VHSCBPFVAL.AnzahlReihen >= 2)
            {
                // Unzulässig
                results.HSCC.BarSB = false;
                return;
            }


            CalculateEinwirkungen(results);
            GetMinRelStuetzenbreite(results.HSCC);
            GetMinRelStuetzentiefe(results.HSCC);

            // The required width and depth are each the larger of the table minimum and the
            // bar-based value.
            results.VHSCBPFVAL.ReqColumnBreite = Math.Max(results.HSCC.MinRelStuetzenbreite, GetRequiredBcol(results.HSCC, results.HSCB));
            results.VHSCBPFVAL.ReqColumnTiefe = Math.Max(results.HSCC.MinRelStuetzentiefe, results.HSCB.HColMin);

            // A double corbel is only checked as SD. If that fails, the method returns before the
            // SB fallback below.
            if (Position.ConstructiveSpec.IsDoubleCorbel)
            {
                NachweisSD(results.VCALPAR, results.HSCB, results.HSCC.PPlateThickness, results.VHSCBPFVAL);
                results.HSCC.BarSD = results.HSCB.Nachweis && results.HSCB.Type == EHSCBType.SD;
                if (!results.HSCC.BarSD)
                    return;
            }
            else
            {
                NachweisSH(results.VCALPAR, results.HSCB, results.HSCC.PPlateThickness, results.VHSCBPFVAL);
                results.HSCC.BarSH = results.HSCB.Nachweis && results.HSCB.Type == EHSCBType.SH;
            }

            // For a single corbel at a column head, the SH result is discarded and the bar is
            // checked as SB, with 15 passed to NachweisSB.
            if (results.VCALPAR.IsColumnHeadConnection && !Position.ConstructiveSpec.IsDoubleCorbel)  //neu: 2022-24
            {
                results.HSCC.BarSH = false; //Größe Nachweisen
                results.VHSCBPFVAL.ReqColumnBreite = Math.Max(results.HSCC.MinStuetzenbreiteHSCBSB_All, GetRequiredBcol(results.HSCC, results.HSCB));

                NachweisSB(results.VCALPAR, results.HSCB, results.HSCC.PPlateThickness, results.VHSCBPFVAL, 15);
                results.HSCC.BarSB = results.HSCB.Nachweis && results.HSCB.Type == EHSCBType.SB;
            }

            // If the required depth exceeds Hcol and neither SD nor SB has passed, SB is tried.
            // BarSH may still be true at this point.
            if (results.VHSCBPFVAL.ReqColumnTiefe / Position.Geometry.Hcol[Linear.mm] > 1.0 && !results.HSCC.BarSD && !results.HSCC.BarSB)
            {
                results.VHSCBPFVAL.ReqColumnBreite = Math.Max(results.HSCC.MinStuetzenbreiteHSCBSB_All, GetRequiredBcol(results.HSCC, results.HSCB));

                NachweisSB(results.VCALPAR, results.HSCB, results.HSCC.PPlateThickness, results.VHSCBPFVAL, 15);
                results.HSCC.BarSB = results.HSCB.Nachweis && results.HSCB.Type == EHSCBType.SB;
            }

            // Bar positions and reinforcement are only computed when at least one bar type flag is
            // set.
            if (results.HSCC.BarSH || results.HSCC.BarSD || results.HSCC.BarS || results.HSCC.BarSB)
            {
                var Distance = new double[]
                {
                        results.HSCC.Distance1, results.HSCC.Distance2, results.HSCC.Distance3, results.HSCC.Distance4,
                        results.HSCC.Distance5, results.HSCC.Distance6, results.HSCC.Distance7, results.HSCC.Distance8,
                        results.HSCC.Distance9, results.HSCC.Distance10, results.HSCC.Distance11, results.HSCC.Distance12
                };
                // Points per row. For example, 6 tension bars in 2 rows give 3.
                var GurtCount = results.HSCB.AnzahlZuggurt / results.VHSCBPFVAL.AnzahlReihen;

                // SB angepasst! i.O.
                double bc = Position.HUC.IsFPMittig
                        ? (Position.Geometry.Bcol[Linear.mm] - results.HSCC.KonsolBreite) / 2.0
                        : Position.HUC.R1[Linear.mm];

                // Each point is the previous one plus its distance, starting from bc. With bc 100,
                // Distance1 0 and Distance2 60, the points are 100 and 160. Every point starts
                // with a compression flag of 1.
                for (var i = 0; i < GurtCount; i++)
                {
                    results.HSCB.ZuggurtPts.Add(i > 0 ? results.HSCB.ZuggurtPts[i - 1] : bc);
                    results.HSCB.ZuggurtPts[i] += Distance[i];
                    results.HSCB.DruckgurtPts.Add(1);
                }

                //Zweireihige Schrauben SH, SD:
                if (results.VHSCBPFVAL.AnzahlReihen == 2)
                {
                    // A second-row point i is the first-row point i - 1 plus Distance[i], so it
                    // lands on the same x as the first-row point i.
                    for (var i = 0; i < GurtCount; i++)
                    {
                        results.HSCB.ZuggurtPts.Add(i > 0 ? results.HSCB.ZuggurtPts[i - 1] : bc);
                        results.HSCB.ZuggurtPts[i + GurtCount] += Distance[i];
                    }
                }

                //modified 2021/05/03 : Art geändert in SH: Kreisansicht zu suchen
                var Index = results.HSCC.Name.IndexOf("⬤", StringComparison.Ordinal);
                // Starting at the first symbol in the name, each following character sets the
                // compression flag of its point: 0 where the character equals '⭘', otherwise 1.
                if (Index != -1)
                {
                    for(var i=0;i< GurtCount; i++)
                        results.HSCB.DruckgurtPts[i] = results.HSCC.Name[Index+i].CompareTo('⭘') == 0 ? 0 : 1;
                }

                //Spaltzugbewehrung ermitteln
                var BcolIndex = 0;
                // BcolIndex is the first table entry with Bcol not above it. With a table of 300
                // and 400, Bcol 350 gives 1, and Bcol 450 gives 2, past the end.
                for (var i = 0; i < results.HSCC.SpaltzugBew_Bcol.Count; i++)
                {
                    if (Position.Geometry.Bcol[Linear.mm] <= results.HSCC.SpaltzugBew_Bcol[i])
                    {
                        break;
                    }
                    BcolIndex++;
                }

                var spaltzug = results.HSCC.SpaltzugbewehrungPrimaer * 100;
                // An index past the table end falls back to the secondary tension and compression
                // values.
                var umhson = BcolIndex < results.HSCC.SpaltzugBew_Bcol.Count
                        ? results.HSCC.SpaltzugBew_Zug[BcolIndex] * 100
                        : results.HSCC.SpaltzugbewehrungSekundaerZug * 100;

                var umhsun = BcolIndex < results.HSCC.SpaltzugBew_Bcol.Count
                    ? results.HSCC.SpaltzugBew_Druck[BcolIndex] * 100
                    : results.HSCC.SpaltzugbewehrungSekundaerDruck * 100;

                // Two thirds of the corbel width, so a width of 300 gives 200.
                results.VHSCBPFVAL.Spaltzug_Ds2 = results.HSCC.KonsolBreite * 2f / 3f;

                //Bewehrung anzeigen
                CalculateBewehrung(results.VCALPAR, results.HSCB, results.VHSCBPFVAL, spaltzug, umhson, umhsun);

                // U stirrups are only computed for column head connections.
                if (results.VCALPAR.IsColumnHeadConnection)
                    CalculateUStirrup(results);
            }

            // A name match sets the selection here, but Calculate sets it again afterwards by
            // SolutionName.
            if (results.HSCC.Name == Position.UserSelection)
                Position.ResultsHSCC = results;
        }
        /// <summary>
        /// The concrete class string picks the matching capacity column. An unknown class uses the
        /// C20/25 value. The check passes when the capacity is at least Fed, so capacity 120
        /// against Fed 100 passes.
        /// </summary>
        private bool checkLoads(IHSCC_Data hsccData, IResultsHSCC results)
        {
            double vrdcorb;

            switch (Position.ConstructiveSpec.Concrete)
            {
                case "C20/25":
                    vrdcorb = hsccData.MaxZugkraftC2025;
                    break;

                case "C25/30":
                    vrdcorb = hsccData.MaxZugkraftC2530;
                    break;

                case "C30/37":
                    vrdcorb = hsccData.MaxZugkraftC3037;
                    break;

                case "C35/45":
                    vrdcorb = hsccData.MaxZugkraftC3545;
                    break;

                case "C40/50":
                    vrdcorb = hsccData.MaxZugkraftC4050;
                    break;

                case "C45/55":
                    vrdcorb = hsccData.MaxZugkraftC4555;
                    break;

                case "C70/85":
                    vrdcorb = hsccData.MaxZugkraftC7085;
                    break;

                default:
                    vrdcorb = hsccData.MaxZugkraftC2025;
                    break;
            }

            results.VRd = vrdcorb;
            return vrdcorb >= Position.DesignLoad.Fed[Pointload.kN];
        }

        /// <summary>
        /// A negative length is treated as absent. With L1 negative, an L2 of exactly 200 passes;
        /// otherwise L2 must be strictly greater than 200.
        /// </summary>
        private bool CheckColHeight(IHSCC_Data hsccData)
        {
            const double hc = 200;
            var l1 = Position.Geometry.L1col[Linear.mm];
            var l2 = Position.Geometry.L2col[Linear.mm];

            if (l1 < 0)
            {
                if (l2 < 0) return true;
                return hc <= l2;
            }

            if (l2 < 0) return true;
            return hc < l2;
        }

        private void CalculateEinwirkungen(IResultsHSCC results)
        {
            var z = results.HSCC.InnererHebelarm;
            var vedf = Position.DesignLoad.Fed[Pointload.kN];
            var hedf = Position.DesignLoad.Hed[Pointload.kN];
            var dl = results.HSCC.LochRandAbstandZugY0 + results.HSCC.LochRandAbstandZugY1 / 2.0;
            results.VHSCBPFVAL.StatischeHoehe_Z = results.HSCC.InnererHebelarm;
            // Worked example: Fed 100, Hed 10, outer arm 150, z 200, Y0 40 and Y1 20 give dl 50.
            // Then Zed = 100·150/200 + 10·250/200 = 87.5, and Ded = 75.
            results.VHSCBPFVAL.Zuggurtkraft_Zed = vedf * results.HSCC.AeussererHebelarm / z + hedf * (dl + z) / z;
            results.VHSCBPFVAL.Druckgurtkraft_Ded = vedf * results.HSCC.AeussererHebelarm / z;

            results.VHSCBPFVAL.MuffenstaebeUntenAenderbar = false;
            // With friction included, Ded 75 gives an inferior share of 7.5 and a superior share
            // of 15. That makes Vinf 92.5 and Vsup 115.
            results.VHSCBPFVAL.Reibungsanteil_Vfredinf = Position.HUC.FrictionInclude ? Math.Abs(results.VHSCBPFVAL.Druckgurtkraft_Ded * 0.1) : 0.0;
            results.VHSCBPFVAL.Reibungsanteil_Vfredsup = Math.Abs(results.VHSCBPFVAL.Druckgurtkraft_Ded * 0.2);
            results.VHSCBPFVAL.Querkraft_Vfredinf = vedf - results.VHSCBPFVAL.Reibungsanteil_Vfredinf;
            results.VHSCBPFVAL.Querkraft_Vfredsup = vedf + results.VHSCBPFVAL.Reibungsanteil_Vfredsup;

            // Per-bolt values: with 2 tension and 2 compression bolts, N = 87.5/2 = 43.75 and V =
            // 92.5/4 = 23.125.
            results.VHSCBPFVAL.VorhZugkraft_N = results.VHSCBPFVAL.Zuggurtkraft_Zed / results.HSCB.AnzahlZuggurt;
            results.VHSCBPFVAL.VorhQuerkraft_V = results.VHSCBPFVAL.Querkraft_Vfredinf / (results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt);
        }
        /// <summary>
        /// The table minimum width has two groups: up to C35/45, and C40/50 and above. Unknown
        /// classes use the lower group.
        /// </summary>
        private void GetMinRelStuetzenbreite(IHSCC_Data hsccData)
        {
            switch (Position.ConstructiveSpec.Concrete)
            {
                case "C20/25":
                case "C25/30":
                case "C30/37":
                case "C35/45":
                    hsccData.MinRelStuetzenbreite = hsccData.MinStuetzenbreiteHSCC_C3545;
                    break;

                case "C40/50":
                case "C45/55":
                case "C70/85":
                    hsccData.MinRelStuetzenbreite = hsccData.MinStuetzenbreiteHSCC_C7085;
                    break;

                default:
                    hsccData.MinRelStuetzenbreite = hsccData.MinStuetzenbreiteHSCC_C3545;
                    break;
            }
        }

        /// <summary>
        /// The table minimum depth has four groups. Unknown classes use the C20/25 value.
        /// </summary>
        private void GetMinRelStuetzentiefe(IHSCC_Data hsccData)
        {
            switch (Position.ConstructiveSpec.Concrete)
            {
                case "C20/25":
                    hsccData.MinRelStuetzentiefe = hsccData.MinStuetzentiefeHSCC_C2025;
                    break;

                case "C25/30":
                case "C30/37":
                    hsccData.MinRelStuetzentiefe = hsccData.MinStuetzentiefeHSCC_C3037;
                    break;

                case "C35/45":
                    hsccData.MinRelStuetzentiefe = hsccData.MinStuetzentiefeHSCC_C3545;
                    break;

                case "C40/50":
                case "C45/55":
                case "C70/85":
                    hsccData.MinRelStuetzentiefe = hsccData.MinStuetzentiefeHSCC_C7085;
                    break;

                default:
                    hsccData.MinRelStuetzentiefe = hsccData.MinStuetzentiefeHSCC_C2025;
                    break;
            }
        }
        /// <summary>
        /// Worked example: edge distance 50 gives 100. With dBr 0, as called here, no ds-based
        /// minimum applies. Adding Distance2 and Distance3 of 60 each gives 220. Distance1 is not
        /// part of the sum.
        /// </summary>
        private double GetRequiredBcol(IHSCC_Data hscc, IHSCB_Data hscb, int dBr = 0)
        {
            //Breite der Stütze bei Zugbelastung nach der Knoten Konsolkrpher-Stellvertreter-Stab
            double bc = hscb.RandabstandBeton * 2f;

            if (dBr == 10)
                bc = Math.Max(bc, (hscb.MinRandabstand10ds + hscb.Durchmesser / 2.0) * 2);
            else if (dBr == 15)
                bc = Math.Max(bc, (hscb.MinRandabstand15ds + hscb.Durchmesser / 2.0) * 2);

            bc += hscc.Distance2 + hscc.Distance3 + hscc.Distance4 + hscc.Distance5 + hscc.Distance6 + hscc.Distance7 + hscc.Distance8 +
                    hscc.Distance9 + hscc.Distance10 + hscc.Distance11 + hscc.Distance12;

            return bc;
        }

        public void CalculateUStirrup(IResultsHSCC results)
        {
            var Bcol = Position.Geometry.Bcol[Linear.mm];
            var Hcol = Position.Geometry.Hcol[Linear.mm];
            var Bc = Position.Geometry.Bc[Linear.mm];
            var L1 = Position.Geometry.L1col[Linear.mm];
            var cnom = Position.ConstructiveSpec.Cnom[Linear.mm];
            var Ds = Position.ConstructiveSpec.Dsw[Linear.mm];
            var dsl = Position.ConstructiveSpec.ColReDs[Linear.mm];
            var Hc = Position.Geometry.Hc[Linear.mm];

            // The bend length is 4 ds below 20 mm and 7 ds from 20 mm on. mindist is the inset of the
            // bar axis inside the bend at 45°.
            var tl = Ds < 20 ? 4.0 * Ds : 7.0 * Ds;
            // For Ds 10, tl is 40. With cnom 30 and dsl 20, mindist = 30 + 10 + 20 - 10·0.707 ≈
            // 52.9.
            var mindist = cnom + Ds + tl / 2.0 - (tl / 2.0 - dsl / 2.0) * Math.Sin(Math.PI / 4);

            var collection = new List<Point2D>();
            var dsBar = results.HSCB.Durchmesser;
            var minDslBetween = results.HSCC.MinDSLBetween;
            var dsLcol = results.VCALPAR.minDsLCol;
            var lbrqd = results.VCALPAR.lbrqdColL;

            var ZuggurtCount = results.HSCB?.AnzahlZuggurt ?? 0;
            var ZuggurtX = ZuggurtCount;
            if (results.VHSCBPFVAL.AnzahlReihen == 2)
                ZuggurtX = ZuggurtCount / 2 + ZuggurtCount % 2;

            for (var i = 0; i < ZuggurtX; i++)
            {
                collection.Add(new Point2D(results.HSCB.ZuggurtPts[i], cnom + Ds));
            }

            var minX = results.HSCB.ZuggurtPts[0];
            var minMaxX = results.HSCB.ZuggurtPts[ZuggurtX - 1];

            // An outer point within 200 mm of the stirrup inset moves to the inset. A point
            // farther away is offset by half the bar and half the column bar diameters.
            minX = minX - mindist <= 200 ? mindist : minX - dsBar / 2.0 - dsl / 2.0;
            minMaxX = Bcol - mindist - minMaxX <= 200 ? Bcol - mindist : minMaxX + dsBar / 2.0 + dsl / 2.0;

            // Hc from the geometry is replaced by the corbel height minus its top thickness.
            Hc = results.HSCC.KonsolHoehe - results.HSCC.TopThickness;

            var B1 = minMaxX - minX + dsLcol;
            var H1 = L1 - cnom + Hc + Math.Round(lbrqd);
            results.VUSD.StirrupU1_Count = 2;
            results.VUSD.StirrupU1_Ds = dsLcol;
            results.VUSD.StirrupU1_B = B1;
            results.VUSD.StirrupU1_H = H1;
            results.VUSD.StirrupU1_S = Hcol - mindist - dsl * 0.5 - dsLcol * 0.5;

            var B2 = Hcol - (mindist * 2) - (dsl * 2) - dsLcol;
            // One stirrup per started 100 mm of B2, so B2 250 gives 3.
            var U2 = (int)Math.Ceiling(B2 / 100.0);
            results.VUSD.StirrupU2_Count = U2;
            results.VUSD.StirrupU2_Ds = Ds;
            results.VUSD.StirrupU2_B = B1;
            results.VUSD.StirrupU2_H = H1;
            results.VUSD.StirrupU2_S = B2;
            if (collection.Count > 1)
            {
                // The spacing is taken from the first three points, as the distance between the
                // midpoints of the two neighbouring pairs.
                var stl = collection.Count > 2 ? (collection[1].X + collection[2].X) / 2.0 - (collection[0].X + collection[1].X) / 2.0 : 0;
                results.VUSD.StirrupU3_Count = collection.Count;
                results.VUSD.StirrupU3_Ds = minDslBetween;
                results.VUSD.StirrupU3_B = Hcol - 2.0 * cnom - 2.0 * Ds;
                results.VUSD.StirrupU3_H = H1 - dsLcol;
                results.VUSD.StirrupU3_S = stl;
            }

        }



        /*<-- calculateEVNODOR*/
        #endregion calculateEVNODOR

    }
}
