/*
 * Builds the HSCB result panel: it picks which calculated solution is shown and renders its checks
 * and proof tables as flow-document text for binding. OnCalculated copies the suitable results
 * from the calculation core into ResultsListe and chooses the entry whose SolutionName matches
 * Position.UserSelection, or else the first one. It then runs the apply command on Position. The
 * selected item is kept both in the private results field and in Position.ResultsHSCB, and
 * selection setters write through to Position. ModelPropertyChanged reacts to model changes by
 * dotted name. It can recompute bolt, socket and concrete proofs for a newly chosen HSCB, or clear
 * the alternatives when inputs change. Text is rebuilt on each read by InputValidationText
 * followed by ResumeOfProofText.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using HDFrame.Common;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;
using EVNODOR.Windows.Commands;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// ViewModel for the output results area for the HSCB.
    /// </summary>
    public sealed class ResultHSCBViewModel : ResultViewModelBase, IView, ICalculationCalculatedListener, ICalculationServiceListener, IServiceListener, IDataErrorInfo{
        #region Text

        /// <summary>
        /// Computed on every read and never cached, so each Text change notification makes the view
        /// rebuild the whole document from the current results.
        /// </summary>
        public string Text => getText();

        /// <summary>
        /// Lazily takes the result from Position when no item has been selected yet, then writes
        /// between InitFlowDocument and ExitFlowDocument; both must bracket every exit path so the
        /// returned text is a closed document.
        /// </summary>
        private string getText(){
            if (results == null)
                results = Position.ResultsHSCB;
            this.InitFlowDocument("Segoe UI", "", "");
            // With no result or no HSCB, an empty document is returned, and the two table builders
            // below are never reached, since they dereference results.HSCB without checks.
            if (results?.HSCB == null){
                this.ExitFlowDocument();
                return sb.ToString();
            }
            // The construction-check table is written before the proof summary, so it appears
            // first in the text.
            this.InputValidationText();
            this.ResumeOfProofText();

            // The success line is shown only when a solution is named and not failed; an empty
            // SolutionName means no solution was chosen.
            if (results.SolutionName != "" && !results.IsFailed)
                this.WriteFLine(GeneralResource.ProofsAreSuccessful, "Green", true, "Center", "16", false);

            this.ExitFlowDocument();
            return sb.ToString();
        }

        #endregion

        #region public

        /// <summary>
        /// Registers this instance with the view controller and the calculation service so it
        /// receives their callbacks; Dispose detaches from both.
        /// </summary>
        public ResultHSCBViewModel(){
            ViewController?.Attach(this);
            CalculationService?.attach(this);
        }

        public override string HeaderText => GeneralResource.ResultsHeader;

        /// <summary>
        /// Get/Set-Property for the actual <see cref="EVNODOR.Contracts.IResultsHSCB"/> item.
        /// </summary>
        public IResultsHSCB SelectedResultItem{
            // Returns the private results field, which may differ from Position.ResultsHSCB after
            // the setter is given null.
            get => results;
            // Assigning null clears only the local field; Position keeps its last result and user
            // selection, yet all four change notifications still fire so the panel redraws as
            // empty.
            set{
                results = value;
                // A non-null item becomes the model's current result and the remembered user
                // choice, and the controller is told with the upper-case name SELECTEDRESULTITEM
                // so other views can react.
                if (results != null){
                    Position.ResultsHSCB = results;
                    Position.UserSelection = results.SolutionName;
                    ViewController.ModelPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SELECTEDRESULTITEM"));
                }
                firePropertyChangedEvent("SelectedResultItem");
                firePropertyChangedEvent("SelectedSolutionName");
                firePropertyChangedEvent("DruckGurtBez");
                firePropertyChangedEvent("Text");
            }
        }

        /// <summary>
        /// The list of valid instances of the type <see cref="EVNODOR.Contracts.IResultsHSCB"/>,
        /// that fit the system status as result of the last calculation event.
        /// Should be empty if there is no valid result.
        /// </summary>
        public List<IResultsHSCB> ResultsListe{
            // The setter replaces the list reference and announces it; clearing the list in place
            // elsewhere does not raise this notification.
            get => resultsliste;
            set{
                resultsliste = value;
                firePropertyChangedEvent("ResultsListe");
            }
        }

        /// <summary>
        /// Visibility property of the Selection usercontrol area.
        /// </summary>
        public Visibility SelectBoaderVis =>
            resultsliste != null && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Befestigung_an_frei_benutzerdefiniertem_Träger
                ? (ResultsListe.Count > 0 ? Visibility.Visible : Visibility.Collapsed)
                : Visibility.Collapsed;

        /// <summary>
        /// Visibility property of the ComboBox usercontrol.
        /// </summary>
        public Visibility SelectComBoVis => ShowMoreSolutions ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Visibility property of the label that hold the solution name (selection summary).
        /// </summary>
        public Visibility SelectNameVis => ShowMoreSolutions ? Visibility.Collapsed : Visibility.Visible;

        /// <summary>
        /// Get-Property for the last selected solution name.
        /// </summary>
        public string SelectedSolutionName => results != null ? results.SolutionName : "";

        /// <summary>
        /// Get-Property for the selected compression flange.
        /// </summary>
        public string DruckGurtBez => results?.HSCB != null ? results.Druckgurtbezeichnung : "";

        /// <summary>
        /// Get-Property for the compression flange Label.
        /// </summary>
        public string DruckGurtBezLabel => GeneralResource.RSCompressFlange + ":";

        /// <summary>
        /// Get-Property for the checkboc label.
        /// </summary>
        public string ShowMoreSolutionsLabel => GeneralResource.ShowAlternativSolutions;

        /// <summary>
        /// Get-Property whether alternative solutions are available.
        /// </summary>
        public bool IsMoreSolutionEnabled => resultsliste != null ? ResultsListe.Count > 0 : false;

        /// <summary>
        /// Show or hide the alternative solutions.
        /// </summary>
        public bool ShowMoreSolutions{
            // Backed by bShowMoreSolutions, which ModelPropertyChanged also writes directly,
            // bypassing the reselection logic below.
            get => bShowMoreSolutions;
            set{
                // Raising YesNoLabel, SelectComBoVis and SelectNameVis keeps the yes/no text and
                // the combo/label toggle in step with the flag.
                bShowMoreSolutions = value;
                firePropertyChangedEvent("ShowMoreSolutions");
                firePropertyChangedEvent("YesNoLabel");
                firePropertyChangedEvent("SelectComBoVis");
                firePropertyChangedEvent("SelectNameVis");

                // When switching on, the entry matching the stored user selection is preferred,
                // falling back to the first entry; an empty list leaves the selection unchanged.
                if (bShowMoreSolutions && ResultsListe != null){
                    var searchItem =
                        ResultsListe.FirstOrDefault(obj => obj.SolutionName == Position.UserSelection);
                    if (searchItem == null && ResultsListe.Count > 0)
                        searchItem = ResultsListe[0];
                    if (searchItem != null)
                    {
                        // Assigning null first, then the found item, runs the setter twice, so
                        // bound controls see the selection change even when searchItem is the item
                        // already selected.
                        SelectedResultItem = null;
                        SelectedResultItem = searchItem;
                    }
                }
                else{
                    // Switching off restores originalRes, the model result captured in
                    // OnCalculated before any choice; if that is null, only the local field is
                    // cleared and Position stays as it is.
                    SelectedResultItem = originalRes;
                    firePropertyChangedEvent("SelectedSolutionName");
                    firePropertyChangedEvent("DruckGurtBez");
                }
            }
        }

        /// <summary>
        /// Mirrors the checkbox state as localized Yes/No text; ShowMoreSolutions raises YesNoLabel
        /// whenever it is set.
        /// </summary>
        public string YesNoLabel => ShowMoreSolutions ? GeneralResource.Yes : GeneralResource.No;

        public string SolutionLabel => GeneralResource.RSTensionFlange + ":";

        public bool IsBoundaryConditionOK => true;

        /// <summary>
        /// Like Text, this loads the result from Position on first use, so reading either property
        /// can set the results field.
        /// </summary>
        public string BG_Result{
            get{
                if (results == null)
                    results = Position.ResultsHSCB;
                // No result, an empty solution name or a diameter of 0 yields a white background;
                // the diameter is read without a null check on HSCB.
                if (results == null || results.SolutionName == "" || results.HSCB.Durchmesser == 0)
                    return "White";
                // IsBoundaryConditionOK returns true, so only IsFailed and IsInputValid select the
                // first ARGB value here; the second is used otherwise.
                if (results.IsFailed || !IsBoundaryConditionOK || !results.IsInputValid)
                    return "#76E8BCB9";
                return "#9D89C4E8";
            }
        }

        /// <summary>
        /// False when no IPlusService is available, through the null-conditional and the ??
        /// fallback.
        /// </summary>
        public bool IsPlusVersionEnabled => getService<IPlusService>()?.Enabled ?? false;
        #endregion

        #region IView Implementation

        /// <summary>
        /// Does nothing in the designer; at run time it attaches to the view controller again when
        /// the view is loaded.
        /// </summary>
        protected internal override void OnLoaded(){
            if (DesignerProperties.GetIsInDesignMode(new FrameworkElement()))
                return;
            ViewController?.Attach(this);
        }

        protected internal override void OnUnLoaded(){
        }

        /// <summary>
        /// In design mode nothing was attached, so detaching is skipped as well.
        /// </summary>
        public override void Dispose(){
            if (DesignerProperties.GetIsInDesignMode(new FrameworkElement()))
                return;
            ViewController?.Detach(this);
            CalculationService?.detach(this);
        }

        #endregion

        #region private

        /// <summary>
        /// Builds a three-row table of construction checks (socket edge/axis distance, face-plate
        /// edge and hole distances, member size), each starting as OK and overwritten by any
        /// failing check.
        /// </summary>
        private void InputValidationText(){
            // Without tension-flange points there is nothing to check, and the table is omitted;
            // the index-based checks below need at least ZuggurtPts[0].
            if (results.HSCB.ZuggurtPts.Count == 0)
                return;
            // Both table colors and the 230/180 column widths are passed straight to
            // WriteTableBlock below.
            var colTable = "Black";
            var colFont = "Black";
            var cdm = new List<int>
                {230, 180};

            // Checks run in order and each failure overwrites the string, so the last failing
            // check decides the message shown in each row.
            var str0L = "OK";
            var str1R = "OK";
            var str11R = "OK";
            var errMsg = "<Span Foreground=\"Red\">nicht in Ordnung</Span>";
            // Column width and height are read in millimetres, like every other dimension in this
            // method.
            var bcol = Position.Geometry.Bcol[HDFrame.Measurement.Linear.mm];
            var hcol = Position.Geometry.Hcol[HDFrame.Measurement.Linear.mm];
            // M16 compares the required minimum column width and height with the actual ones;
            // Doppelkopfbolzen compares the required height (minimum length plus nominal cover, TP
            // and DeltaT) with hcol; other types leave the member size row OK.
            if (results.HSCB.Type == EHSCBType.M16) {
                if (results.HSCB.BColMin > bcol || results.HSCB.HColMin > hcol)
                    str0L = errMsg;
            }
            else if (results.HSCB.Type == EHSCBType.Doppelkopfbolzen) {
                if ((results.HSCB.MinX15ds + Position.ConstructiveSpec.Cnom[HDFrame.Measurement.Linear.mm] +
                        Position.Geometry.TP[HDFrame.Measurement.Linear.mm] +
                        Position.Geometry.DeltaT[HDFrame.Measurement.Linear.mm]) > hcol)
                    str0L = errMsg;
            }
            // Adds a warning message when L2col is positive but shorter than 15 socket lengths,
            // e.g. Laenge 40 gives 600, so L2col 500 warns and 0 does not.
            if (Position.Geometry.L2col[HDFrame.Measurement.Linear.mm] <
                     results.MuffenData.Laenge * 15 &&
                    Position.Geometry.L2col[HDFrame.Measurement.Linear.mm] > 0)
                results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.RSSusReHint3,GeneralResource.RSSusReHint3);
            // hin is the free height left for the second hole distance; with Hc 300, u0 50 and y0
            // 60 it is 190, and with two rows and Fusshoehe 20 it is 170.
            var y0 = Position.HUC.Y0[HDFrame.Measurement.Linear.mm];
            var u0 = Position.HUC.U0[HDFrame.Measurement.Linear.mm];
            double hin = results.VProofValues.AnzahlReihen == 2
              ? Position.Geometry.Hc[HDFrame.Measurement.Linear.mm] - u0 - y0 - results.HSCB.Fusshoehe
              : Position.Geometry.Hc[HDFrame.Measurement.Linear.mm] - u0 - y0;

            // Upper edge limit 4·TC+40, e.g. TC 10 gives 80 mm; lower edge limit 1.2 hole
            // diameters, e.g. 22 mm gives 26.4 mm.
            double maxEdgeX = 4 * Position.Geometry.TC[HDFrame.Measurement.Linear.mm] + 40;
            double minEdgeX = 1.2 * results.HSCB.Lochdurchmesser;
            double maxEdgeY = 4 * Position.Geometry.TC[HDFrame.Measurement.Linear.mm] + 40;
            double minEdgeY = 1.2 * results.HSCB.Lochdurchmesser;
            // Upper axis distance is 14·TC capped at 200, e.g. TC 10 gives 140 and TC 20 gives
            // 200; lower limits are 2.2 and 2.4 hole diameters (48.4 and 52.8 for a 22 mm hole).
            double minAxisDistX = Math.Min(14 * Position.Geometry.TC[HDFrame.Measurement.Linear.mm], 200);
            double minAxisDistMinX = 2.2 * results.HSCB.Lochdurchmesser;
            double minAxisDistY = Math.Min(14 * Position.Geometry.TC[HDFrame.Measurement.Linear.mm], 200);
            double minAxisDistMinY = 2.4 * results.HSCB.Lochdurchmesser;

            // With two rows only the points of one row are checked, which is the count halved and
            // rounded up.
            var nAnzahlZuggurt = results.HSCB.AnzahlZuggurt;

            // Math.DivRem gives quotient and remainder; adding the remainder rounds up, so 5
            // becomes 3 and 4 becomes 2.
            if (results.VProofValues.AnzahlReihen == 2){
                nAnzahlZuggurt = Math.DivRem(nAnzahlZuggurt, 2, out int remainder);
                nAnzahlZuggurt += remainder;
            }
            var maxBcol = Position.Geometry.Bc[HDFrame.Measurement.Linear.mm];
            // The front-plate offset is half the width difference when the plate is centred,
            // otherwise R1; it is subtracted from the first point for the r1 edge check.
            var frontPlateY = Position.HUC.IsFPMittig ? (bcol - maxBcol) / 2 : Position.HUC.R1[HDFrame.Measurement.Linear.mm];
            var backPlateY = bcol - maxBcol - frontPlateY;

            // The first gap between consecutive points that is smaller than the required axis
            // distance sets the message and adds an error to the result, then stops; a count of 0
            // or 1 skips the loop.
            for (var i = 1; i < nAnzahlZuggurt; i++){
                if (results.HSCB.ZuggurtPts[i] - results.HSCB.ZuggurtPts[i - 1] < results.HSCB.AchsAbstand)
                {
                    str11R = $"{GeneralResource.RSInvalidAxisdist} (min. a{this.Subscript("ij", "", false)} = {results.HSCB.AchsAbstand}mm)";
                    results.AddMsg(EValidationMessageType.Error, EValidationMessageID.RSInvalidAxisdist, GeneralResource.RSInvalidAxisdist);
                    break;
                }
            }

            // A first point closer to the edge than MinA11 replaces any axis message with the edge
            // distance text.
            if (results.HSCB.ZuggurtPts[0] < results.VProofValues.MinA11)
            {
                str11R = $"Randabstand zum Bauteil ist zu klein.(min. a{this.Subscript("ij,Rand", "", false)} = {results.VProofValues.MinA11}mm)";
            }
            // U0 below the required edge distance replaces the message with E2Hint, formatted with
            // 21 and the 4·TC+40 limit.
            if (Position.HUC.U0[HDFrame.Measurement.Linear.mm] < results.HSCB.Randabstand)
                str11R = $"{string.Format(GeneralResource.E2Hint, 21, 4 * Position.Geometry.TC[HDFrame.Measurement.Linear.mm] + 40)}";
            
            // When L2col is positive and L2col+U0 is under 200, e.g. 120+50, the row asks for the
            // column dimension of 200 mm; this check runs last and wins.
            if ((Position.Geometry.L2col[HDFrame.Measurement.Linear.mm] + Position.HUC.U0[HDFrame.Measurement.Linear.mm]) < 200 && Position.Geometry.L2col[HDFrame.Measurement.Linear.mm] > 0)
                str11R = GeneralResource.RSColumnXb + " = 200.0mm";
            // y0
            if (Position.Geometry.BP[HDFrame.Measurement.Linear.mm] > bcol)
                str1R = errMsg;
            // Upper limits on distances are enforced only when the HUC flag asks for them and the
            // application is not Zuggurt_mit_Winkelstahl; lower limits always apply.
            var checkMaxHoleDist = Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Zuggurt_mit_Winkelstahl && Position.HUC.CheckMaxHoleDist;

            // Y0 must lie between 1.2 hole diameters and 4·TC+40, the upper bound counting only
            // when checkMaxHoleDist is true.
            if (Position.HUC.Y0[HDFrame.Measurement.Linear.mm] < minEdgeY || (Position.HUC.Y0[HDFrame.Measurement.Linear.mm] > maxEdgeY && checkMaxHoleDist))
                str1R = errMsg;
            // r1
            if (results.HSCB.ZuggurtPts[0] - frontPlateY < minEdgeX || (results.HSCB.ZuggurtPts[0] - frontPlateY > maxEdgeX && checkMaxHoleDist))
                str1R = errMsg;
            // DeltaX
            if (hin < minAxisDistMinX || (hin > minAxisDistX && checkMaxHoleDist))
                str1R = errMsg;
            // r3

            for (var i = 1; i < nAnzahlZuggurt; i++){
                // Each gap among the first nAnzahlZuggurt points must be at least 2.4 hole
                // diameters and, when upper limits apply, at most min(14·TC, 200); the first
                // violation sets the text and stops.
                if (results.HSCB.ZuggurtPts[i] - results.HSCB.ZuggurtPts[i - 1] < minAxisDistMinY ||
                    (results.HSCB.ZuggurtPts[i] -
                     results.HSCB.ZuggurtPts[i - 1] > minAxisDistY && checkMaxHoleDist))
                {
                    str1R = $"{GeneralResource.RSInvalidAxisdist} (min. a{this.Subscript("ij", "", false)} = {results.HSCB.AchsAbstand}mm)";
                    break;
                }
            }

            // The heading is written before the table so both end up in the same document in this
            // order.
            this.WriteFTextBlock(GeneralResource.RSConsBC, null);
            List<List<string>> details = new List<List<string>>();

            // Row one adds the suspension-reinforcement note when L2col lies between 200 and 15
            // socket lengths, e.g. 200 ≤ 500 < 600 for a 40 mm socket.
            var listT = new List<string>
            {
                GeneralResource.RSEdgeAxisDistMuffe,
                Position.Geometry.L2col[HDFrame.Measurement.Linear.mm] < 15 * results.HSCB.Muffenlaenge && Position.Geometry.L2col[HDFrame.Measurement.Linear.mm] >= 200 ? $"{str11R} / {GeneralResource.RSSuspReRequired}" : str11R
            };
            details.Add(listT);
            listT = new List<string>
            {
                GeneralResource.RSEdgeHoleDistFacePlate, str1R
            };
            details.Add(listT);
            listT = new List<string>
            {
                GeneralResource.RSConcreteStuctSize, str0L
            };
            details.Add(listT);

            // Two columns sized 230 and 180, no header row, rows in the order socket distance,
            // face-plate distance, member size.
            this.WriteTableBlock(2, "", null, details, null, null, colTable, colFont, false, cdm);
        }
        /// <summary>
        /// Writes up to three four-column tables for tension, shear and combined action; each table
        /// is either a placeholder row or rows of load, resistance and utilisation.
        /// </summary>
        private void ResumeOfProofText()
        {
            var colTable = "Black";
            var colFont = "Black";
            // A new invariant-culture instance is writable, so setting PercentDecimalDigits to 1
            // makes every "P" format below print one decimal, e.g. 0.8734 becomes 87.3 %.
            var ci = new CultureInfo("");
            var nfi = ci.NumberFormat;
            nfi.PercentDecimalDigits = 1;

            // Template for the placeholder row: an empty label and n/a in the three value columns,
            // used when a load is practically zero.
            var str = new List<string> { "", "n/a", "n/a", "n/a" };
            var cdm = new List<int> { 230, 180 };
            var details = new List<List<string>>();

            str[0] = GeneralResource.RSHSCTension;

            var listT = new List<string>
            {
                GeneralResource.RSTensionFlange,
                results.HSCB.ZuggurtPts.Count == 0 ? "n/a" : $"{results.VProofValues.Zuggurtkraft_Zed:F1} kN"
            };
            details.Add(listT);
            listT = new List<string>
            {
                GeneralResource.RSCompressFlange,
                results.HSCB.ZuggurtPts.Count == 0 ? "n/a" : $"{results.VProofValues.Druckgurtkraft_Ded:F1} kN"
            };
            details.Add(listT);
            listT = new List<string>
            {
                GeneralResource.RSShearLoad,
                results.HSCB.ZuggurtPts.Count == 0 ? "n/a" : $"{results.VProofValues.Querkraft_Vfredinf:F1} kN"
            };
            details.Add(listT);
            details.Clear();
            // The summary tables use a 150-wide label column and three 85-wide value columns.
            cdm = new List<int> {150, 85, 85, 85};
            // All three tables are skipped when VProofValues is null, leaving only the
            // construction-check table in the text.
            if (results.VProofValues != null)
            {
                var zCol = new List<string>
                {
                    "",
                    "N" + this.Subscript("ij,Ed", "", false) + " [kN]",
                    "N" + this.Subscript("ij,Rd", "", false) + " [kN]",
                    GeneralResource.RSUtilisation
                };
                str[0] = "";
                // A bolt tension with magnitude under 0.0001 is treated as zero and shows one
                // placeholder row instead of the tension checks.
                if (Math.Abs(results.BoltData.VorhZugkraft_N) < 0.0001)
                {
                    details.Add(new List<string>(str));
                    this.WriteTableBlock(4, GeneralResource.RSResumeTension, zCol, details, null, null, colTable, colFont, false, cdm, null, "Right", "Right", "Left", "Left");
                }
                else
                {
                    // Utilisation is load divided by resistance; a value above 1 is wrapped in a
                    // red span, e.g. 55/50 prints 110.0 % in red.
                    double ratio = results.BoltData.VorhZugkraft_N / results.BoltData.MaxZugkraft_N;
                    var zugkraftBolzen = new List<string>
                    {
                        GeneralResource.RSBolts + ": " + GeneralResource.RSTensionLoad,
                        results.BoltData.VorhZugkraft_N.ToString("F1"),
                        results.BoltData.MaxZugkraft_N.ToString("F1"),
                        ratio > 1 ? "<Span Foreground=\"Red\">" + ratio.ToString("P", ci) + "</Span>" : ratio.ToString("P", ci)
                    };
                    details.Add(zugkraftBolzen);

                    // Punching shear uses the bolt tension as load and shows the precomputed
                    // Durchstanz_Beta as utilisation rather than dividing the two shown values.
                    listT = new List<string>
                    {
                        GeneralResource.RSBolts + ": " + GeneralResource.RSPunchingShear,
                        results.BoltData.VorhZugkraft_N.ToString("F1"),
                        results.VProofValues.BpRd.ToString("F1"),
                        results.VProofValues.Durchstanz_Beta > 1 ? "<Span Foreground=\"Red\">" + results.VProofValues.Durchstanz_Beta.ToString("P", ci) + "</Span>" : results.VProofValues.Durchstanz_Beta.ToString("P", ci)
                    };
                    details.Add(listT);

                    ratio = results.MuffenData.VorhZugkraft_N / results.MuffenData.MaxZugkraft_N;
                    listT = new List<string>
                    {
                        GeneralResource.RSSocket,
                        results.MuffenData.VorhZugkraft_N.ToString("F1"),
                        results.MuffenData.MaxZugkraft_N.ToString("F1"),
                        ratio > 1 ? "<Span Foreground=\"Red\">" + ratio.ToString("P", ci) + "</Span>" : ratio.ToString("P", ci)
                    };
                    details.Add(listT);

                    // The product row compares the total tension in VProofValues with the HSCB
                    // resistance MaxZugkraft_Frd.
                    ratio = results.VProofValues.VorhZugkraft_N / results.HSCB.MaxZugkraft_Frd;
                    listT = new List<string>
                    {
                        "EVNODOR-B",
                        results.VProofValues.VorhZugkraft_N.ToString("F1"),
                        results.HSCB.MaxZugkraft_Frd.ToString("F1"),
                        ratio > 1 ? "<Span Foreground=\"Red\">" + ratio.ToString("P", ci) + "</Span>" : ratio.ToString("P", ci)
                    };
                    details.Add(listT);
                    this.WriteTableBlock(4, GeneralResource.RSResumeTension, zCol, details, null, null, colTable, colFont, false, cdm, null, "Right", "Right", "Left", "Left");
                    details.Clear();
                }
                // The shear table follows the same zero test, using bolt shear VorhQuerkraft_V.
                if (Math.Abs(results.BoltData.VorhQuerkraft_V) < 0.0001)
                {
                    details.Add(new List<string>(str));
                    this.WriteTableBlock(4, GeneralResource.RSResumeShear, zCol, details, null, null, colTable, colFont, false, cdm, null, "Right", "Right", "Left", "Left");
                }
                else
                {
                    zCol = new List<string>
                    {
                        "",
                        "V" + this.Subscript("ij,Ed", "", false) + " [kN]",
                        "V" + this.Subscript("ij,Rd", "", false) + " [kN]",
                        GeneralResource.RSUtilisation
                    };
                    // Bolt shear utilisation is shear load divided by bolt shear resistance, red
                    // above 1.
                    double ratio = results.BoltData.VorhQuerkraft_V / results.BoltData.MaxQuerkraft_V;
                    var querkraftBolzen = new List<string>
                    {
                        GeneralResource.RSBolts + ": " + GeneralResource.RSShearing,
                        results.BoltData.VorhQuerkraft_V.ToString("F1"),
                        results.BoltData.MaxQuerkraft_V.ToString("F1"),
                        ratio > 1 ? "<Span Foreground=\"Red\">" + ratio.ToString("P", ci) + "</Span>" : ratio.ToString("P", ci)
                    };
                    details.Add(querkraftBolzen);

                    var bearingStress = new List<string>
                    {
                        GeneralResource.RSBearingStress,
                        results.BoltData.VorhQuerkraft_V.ToString("F1"),
                        results.VProofValues.FbRd.ToString("F1"),
                        results.VProofValues.Lochleibung_Beta > 1 ? "<Span Foreground=\"Red\">" + results.VProofValues.Lochleibung_Beta.ToString("P", ci) + "</Span>" : results.VProofValues.Lochleibung_Beta.ToString("P", ci)
                    };

                    // Bearing stress is left out only for Zuggurt_mit_Winkelstahl with DSTV type
                    // First100X30; every other combination shows the row.
                    if (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Zuggurt_mit_Winkelstahl || Position.HUC.DstvTyp != EDSTVTyp.First100X30)
                        details.Add(bearingStress);
                    
                    ratio = results.MuffenData.VorhQuerkraft_V / results.MuffenData.MaxQuerkraft_V;
                    listT = new List<string>
                    {
                        GeneralResource.RSSocket,
                        results.MuffenData.VorhQuerkraft_V.ToString("F1"),
                        results.MuffenData.MaxQuerkraft_V.ToString("F1"),
                        ratio > 1 ? "<Span Foreground=\"Red\">" + ratio.ToString("P", ci) + "</Span>" : ratio.ToString("P", ci)
                    };
                    details.Add(listT);

                    // Blow-out and edge failure rows take their utilisation directly from the
                    // precomputed beta values in VProofValues.
                    ratio = results.VProofValues.LokalerBetonausbruch_Beta;
                    listT = new List<string>
                    {
                        GeneralResource.RSBlowOutFailure,
                        results.MuffenData.VorhQuerkraft_V.ToString("F1"),
                        results.VProofValues.LokalerBetonausbruch_Vrd.ToString("F1"),
                        ratio > 1 ? "<Span Foreground=\"Red\">" + ratio.ToString("P", ci) + "</Span>" : ratio.ToString("P", ci)
                    };
                    details.Add(listT);

                    ratio = results.VProofValues.Betonkantenbruch_Beta;
                    listT = new List<string>
                    {
                        GeneralResource.RSConcreteEdgeFailure,
                        results.VProofValues.Betonkantenbruch_Ved.ToString("F1"),
                        results.VProofValues.Betonkantenbruch_Vrd.ToString("F1"),
                        ratio > 1 ? "<Span Foreground=\"Red\">" + ratio.ToString("P", ci) + "</Span>" : ratio.ToString("P", ci)
                    };
                    details.Add(listT);
                    this.WriteTableBlock(4, GeneralResource.RSResumeShear, zCol, details, null, null, colTable, colFont, false, cdm, null, "Right", "Right", "Left", "Left");
                    details.Clear();
                }
                // The combined table is a placeholder only when both tension and shear are near
                // zero; if only one is zero, the ratios below are still computed.
                if (Math.Abs(results.BoltData.VorhZugkraft_N) < 0.0001 && Math.Abs(results.BoltData.VorhQuerkraft_V) < 0.0001)
                {
                    details.Add(new List<string>(str));
                    this.WriteTableBlock(4, GeneralResource.RSResumeCombi, zCol, details, null, null, colTable, colFont, false, cdm, null, "Right", "Right", "Left", "Left");
                }
                else
                {
                    // Columns show the tension ratio, the shear ratio and the overall Nachweis
                    // value from the bolt or socket data.
                    zCol = new List<string>
                    {
                        "",
                        SymbolCodes.beta + this.Subscript("N", "", false),
                        SymbolCodes.beta + this.Subscript("V", "", false),
                        GeneralResource.RSUtilisation
                    };
                    // The ratios are printed as plain numbers with two decimals, e.g. 0.456
                    // becomes 0.46, while the utilisation column uses the one-decimal percent
                    // format.
                    double ratio = results.BoltData.Nachweis;
                    var vzk = results.BoltData.VorhZugkraft_N / results.BoltData.MaxZugkraft_N;
                    var vqk = results.BoltData.VorhQuerkraft_V / results.BoltData.MaxQuerkraft_V;
                    var querkraftBolzen = new List<string>
                    {
                        GeneralResource.RSBolts + ": " + GeneralResource.RSCombinedFailure,
                        vzk.ToString("F2", ci),
                        vqk.ToString("F2", ci),
                        ratio > 1 ? "<Span Foreground=\"Red\">" + ratio.ToString("P", ci) + "</Span>" : ratio.ToString("P", ci)
                    };
                    details.Add(querkraftBolzen);

                    ratio = results.MuffenData.Nachweis;
                    vzk = results.MuffenData.VorhZugkraft_N / results.MuffenData.MaxZugkraft_N;
                    vqk = results.MuffenData.VorhQuerkraft_V / results.MuffenData.MaxQuerkraft_V;
                    querkraftBolzen = new List<string>
                    {
                        GeneralResource.RSSocket + ": " + GeneralResource.RSCombinedFailure,
                        vzk.ToString("F2", ci),
                        vqk.ToString("F2", ci),
                        ratio > 1 ? "<Span Foreground=\"Red\">" + ratio.ToString("P", ci) + "</Span>" : ratio.ToString("P", ci)
                    };
                    details.Add(querkraftBolzen);
                    this.WriteTableBlock(4, GeneralResource.RSResumeCombi, zCol, details, null, null, colTable, colFont, false, cdm, null, "Right", "Right", "Left", "Left");
                    details.Clear();
                }
            }
        }

        /// <summary>
        /// Alternative solutions from the last calculation; cleared in place when inputs change.
        /// </summary>
        private List<IResultsHSCB> resultsliste;
        /// <summary>
        /// The result shown in the panel; usually the same object as Position.ResultsHSCB, but it
        /// can be null while Position still holds a result.
        /// </summary>
        private IResultsHSCB results;
        /// <summary>
        /// Model result captured at calculation time, restored when alternatives are switched off.
        /// </summary>
        private IResultsHSCB originalRes = null;
        /// <summary>
        /// Ensures the distance hint message box appears once per instance.
        /// </summary>
        private bool bShowHint = true;
        /// <summary>
        /// Backing field for ShowMoreSolutions.
        /// </summary>
        private bool bShowMoreSolutions;
        #endregion

        #region ICalculationCalculatedListener Implementation

        /// <summary>
        /// Called if a new calculation was completed successfully and provides
        /// the <see cref="EVNODOR.Contracts.IResultsHSCB"/> instance with all results.
        /// </summary>
        /// <param name="sender">The sender class instanve</param>
        /// <param name="result">All calculations results as <see cref="EVNODOR.Contracts.IResults"/> type.</param>
        public void OnCalculated(object sender, IResults result){
            // Only the two listed application types are handled; any other type leaves this view's
            // list and selection untouched.
            switch (Position.ConstructiveSpec.ApplicationTyp)
            {
                case EApplicationTyp.Befestigung_an_frei_benutzerdefiniertem_Träger:
                case EApplicationTyp.Zuggurt_mit_Winkelstahl:               
                    // Copies SuitableResults into a new list, so later clearing of ResultsListe
                    // does not change the calculation core's collection.
                    ResultsListe = new List<IResultsHSCB>(((ICalculationHSCB)CalculationService.SelectedCalculationCore).SuitableResults);  // store all results
                    // Captured before the selection below replaces Position.ResultsHSCB, so
                    // ShowMoreSolutions = false can return to it.
                    originalRes = Position.ResultsHSCB;
                    // No solution means an empty list, or for Zuggurt_mit_Winkelstahl a failed
                    // first entry; messages then go to the model result, and nothing is applied or
                    // selected.
                    if (ResultsListe.Count < 1 || (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Zuggurt_mit_Winkelstahl && ResultsListe[0].IsFailed))
                    {
                        Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.RSNoResult, GeneralResource.RSNoResult);
                        if (Position.ResultsHSCB.HSCB.Type == EHSCBType.Standard)
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Information, EValidationMessageID.RSNoResult, GeneralResource.RSNoResultHint);
                    }
                    else
                    {
                        // The user's previous choice wins when its solution name is still among
                        // the results; otherwise the first entry is used.
                        var searchItem =
                            ResultsListe.FirstOrDefault(
                                obj => obj.SolutionName == Position.UserSelection);

                        if (searchItem != null){
                            results = searchItem;
                            Position.ResultsHSCB = searchItem;
                            Position.UserSelection = results.SolutionName;
                            // Setting the property, not the field, runs the setter's reselection,
                            // which assigns the same item again and raises the selection
                            // notifications.
                            ShowMoreSolutions = true;
                        }
                        else{
                            results = ResultsListe[0];
                            Position.ResultsHSCB = ResultsListe[0];
                            Position.UserSelection = ResultsListe[0].SolutionName;
                            ShowMoreSolutions = true;
                        }

                        ((PositionApplyCommand)CommandProvider.cmdApply).SetSilence(true);

                        // Apply to model and result content with user selected rues.
                        CommandProvider.cmdApply.Execute(Position);
                        // After the silent apply command has run on Position, every dependent
                        // property is announced so visibility, labels, text and background match
                        // the new selection.
                        firePropertyChangedEvent("SelectBoaderVis");
                        firePropertyChangedEvent("IsMoreSolutionEnabled");
                        firePropertyChangedEvent("SelectNameVis");
                        firePropertyChangedEvent("SelectComBoVis");
                        firePropertyChangedEvent("SelectedSolutionName");
                        firePropertyChangedEvent("DruckGurtBez");
                        firePropertyChangedEvent("Text");
                        firePropertyChangedEvent("ValidationMessages");
                        firePropertyChangedEvent("BG_Result");

                        // Only for the free user-defined girder type, and only while bShowHint is
                        // true, so the hint appears once per instance.
                        if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Befestigung_an_frei_benutzerdefiniertem_Träger && bShowHint){
                            MessageBox.Show(GeneralResource.BoltConnectDistXHint, "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                            bShowHint = false;
                        }
                    }
                    break;
            }
        }
        #endregion

        #region IDataErrorInfo Implementations

        /// <summary>
        /// Dispatches on the first segment of a dotted property name, e.g. "ResultsHSCB.HSCB" gives
        /// "ResultsHSCB", while the full name is still checked in some branches.
        /// </summary>
        public void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e){
            char[] delimiterChars = {'.'};
            // RemoveEmptyEntries drops empty segments, so a name such as ".HUC" still yields HUC
            // as the first segment.
            var strList = e.PropertyName.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
            var strName = strList[0];

            switch (strName){

                // new instanceb
                case "IModel":
                    // A new model instance drops the alternatives and takes its current result,
                    // then refreshes all dependent bindings.
                    resultsliste?.Clear();
                    results = Position.ResultsHSCB;
                    firePropertyChangedEvent("ResultsListe");
                    firePropertyChangedEvent("SelectedResultItem");
                    firePropertyChangedEvent("SelectBoaderVis");
                    firePropertyChangedEvent("SelectNameVis");
                    firePropertyChangedEvent("SelectComBoVis");
                    firePropertyChangedEvent("SelectedSolutionName");
                    firePropertyChangedEvent("DruckGurtBez");
                    firePropertyChangedEvent("Text");
                    firePropertyChangedEvent("BG_Result");
                    break;
                case "ResultsHSCB":
                    // Recalculation runs only for the exact name ResultsHSCB.HSCB, with a non-zero
                    // diameter and both bolt and socket data present.
                    if (e.PropertyName == "ResultsHSCB.HSCB" && Position.ResultsHSCB.HSCB.Durchmesser != 0 &&
                        Position.ResultsHSCB.BoltData != null && Position.ResultsHSCB.MuffenData != null)
                    {
                        // The shear force is shared equally by all tension and compression
                        // connectors, e.g. 120 kN over 4+2 gives 20 kN for each bolt, socket and
                        // proof value.
                        Position.ResultsHSCB.BoltData.VorhQuerkraft_V = Position.ResultsHSCB.VProofValues.Querkraft_Vfredinf / (Position.ResultsHSCB.HSCB.AnzahlZuggurt + Position.ResultsHSCB.HSCB.AnzahlDruckgurt);
                        ((ICalculationHSCB)CalculationService.SelectedCalculationCore).CalculateBolt(Position.ResultsHSCB.BoltData);
                        Position.ResultsHSCB.MuffenData.VorhQuerkraft_V = Position.ResultsHSCB.VProofValues.Querkraft_Vfredinf / (Position.ResultsHSCB.HSCB.AnzahlZuggurt + Position.ResultsHSCB.HSCB.AnzahlDruckgurt);
                        Position.ResultsHSCB.VProofValues.VorhQuerkraft_V = Position.ResultsHSCB.VProofValues.Querkraft_Vfredinf / (Position.ResultsHSCB.HSCB.AnzahlZuggurt + Position.ResultsHSCB.HSCB.AnzahlDruckgurt);
                        ((ICalculationHSCB)CalculationService.SelectedCalculationCore).CalculateMuffe(Position.ResultsHSCB.MuffenData);
                        // Bolt and socket must be calculated first because the HSCB Nachweis
                        // combines their NachweisB results with &; the bearing, punching, concrete
                        // and reinforcement calculations then follow.
                        Position.ResultsHSCB.HSCB.Nachweis = Position.ResultsHSCB.BoltData.NachweisB & Position.ResultsHSCB.MuffenData.NachweisB;
                        ((ICalculationHSCB)CalculationService.SelectedCalculationCore).CalculateLochleibung(Position.ResultsHSCB.BoltData, Position.ResultsHSCB.HSCB, Position.ResultsHSCB.VProofValues);
                        ((ICalculationHSCB)CalculationService.SelectedCalculationCore).CalculateDurchstanz(Position.ResultsHSCB.BoltData, Position.ResultsHSCB.HSCB, Position.ResultsHSCB.VProofValues);
                        ((ICalculationHSCB)CalculationService.SelectedCalculationCore).CalculateConcrete(Position.ResultsHSCB.VCALPAR, Position.ResultsHSCB.HSCB, Position.ResultsHSCB.VProofValues);
                        ((ICalculationHSCB)CalculationService.SelectedCalculationCore).CalculateBewehrung(Position.ResultsHSCB.VCALPAR, Position.ResultsHSCB.HSCB, Position.ResultsHSCB.VProofValues);
                        // Points results back at the model result so Text renders the recomputed
                        // values.
                        results = Position.ResultsHSCB;
                        firePropertyChangedEvent("Text");
                    }
                    // Writes the field directly, so neither the reselection in ShowMoreSolutions
                    // nor its YesNoLabel notification runs; a zero diameter or empty solution name
                    // turns it off.
                    if(Position.ResultsHSCB.HSCB.Durchmesser == 0 || Position.ResultsHSCB.SolutionName == "")
                        bShowMoreSolutions = false;
                    else
                        bShowMoreSolutions = true;
                    firePropertyChangedEvent("SelectedSolutionName");
                    firePropertyChangedEvent("DruckGurtBez");
                    firePropertyChangedEvent("BG_Result");
                    firePropertyChangedEvent("SelectBoaderVis");
                    firePropertyChangedEvent("SelectNameVis");
                    firePropertyChangedEvent("SelectComBoVis");
                    break;
                case "ConstructiveSpec":
                case "Geometry":
                case "DesignLoad":
                case "HUC":
                    // Any change to inputs invalidates the alternatives and clears the local
                    // selection, except a change to Geometry.ImagePath.
                    if (resultsliste != null && resultsliste.Count > 0 && e.PropertyName != "Geometry.ImagePath")
                    {
                        resultsliste.Clear();
                        // Clears only the local selection; Position.ResultsHSCB and UserSelection
                        // keep their values.
                        SelectedResultItem = null;
                        firePropertyChangedEvent("SelectBoaderVis");
                        firePropertyChangedEvent("SelectNameVis");
                        firePropertyChangedEvent("SelectComBoVis");
                    }
                    firePropertyChangedEvent("SelectedSolutionName");
                    firePropertyChangedEvent("DruckGurtBez");
                    firePropertyChangedEvent("Text");
                    firePropertyChangedEvent("BG_Result");
                    break;
                case "Name":
                    // A rename clears the alternatives when no result is shown, or when the free
                    // girder type has no solution name.
                    if (results == null || (results.SolutionName == "" && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Befestigung_an_frei_benutzerdefiniertem_Träger))
                    {
                        resultsliste?.Clear();
                    }
                    firePropertyChangedEvent("SelectBoaderVis");
                    firePropertyChangedEvent("SelectNameVis");
                    firePropertyChangedEvent("SelectComBoVis");
                    firePropertyChangedEvent("Text");
                    break;
            }
        }

        /// <summary>
        /// Returns no object-level or per-property errors, so IDataErrorInfo never marks any bound
        /// field as invalid.
        /// </summary>
        public string Error => null;

        public string this[string columnName] => null;
        #endregion
    }
}
