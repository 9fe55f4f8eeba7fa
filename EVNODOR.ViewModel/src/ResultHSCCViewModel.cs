/*
 * Presents an HSCC calculation result for the current position as bindable properties and a
 * formatted proof text, and lets the user switch among the calculation's suitable alternative
 * solutions. The constructor registers the instance with the view controller and the calculation
 * service. OnCalculated receives finished calculations, copies the suitable results for the
 * KP_Typical application type, picks one, writes it back to the position and runs the apply
 * command. ModelPropertyChanged reacts to model edits by clearing the alternatives or re-reading
 * the result, then raising change notifications. The field results, mirrored into
 * Position.ResultsHSCC and Position.UserSelection, is the shared state that the colour, name and
 * text properties read.
 */
namespace EVNODOR.ViewModel
{
    using EVNODOR.Contracts;
    using EVNODOR.Services;
    using EVNODOR.ViewModel.Resources;
    using EVNODOR.Windows.Commands;
    using HDFrame.Common;
    using HDFrame.Measurement;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;

    // This class represents a concrete designed model.
    // For read operations only; it's “live-updating” when the model state changes.
    public sealed class ResultHSCCViewModel : ResultViewModelBase, IView, ICalculationCalculatedListener, IDataErrorInfo
    {
        #region HELPERS
        /// <summary>
        /// The result currently shown; BG_Result loads it from Position.ResultsHSCC when it is
        /// null, and getText and ResumeOfProofText read it.
        /// </summary>
        IResultsHSCC results;
        /// <summary>
        /// Position.ResultsHSCC as it stood when OnCalculated ran, before an alternative was
        /// chosen; switching ShowMoreSolutions off selects it again.
        /// </summary>
        IResultsHSCC originalRes;
        bool bShowMoreSolutions;
        /// <summary>
        /// Copy of the suitable results from the last KP_Typical calculation; clearing it on input
        /// changes collapses the selector and disables the toggle.
        /// </summary>
        List<IResultsHSCC> resultsliste;       

        #endregion

        #region CTOR

        /// <summary>
        /// The null-conditional calls mean that no registration is made for a service that is null
        /// at construction.
        /// </summary>
        public ResultHSCCViewModel() : base()
        {
            ViewController?.Attach(this);
            CalculationService?.attach(this);
        }
        #endregion

        #region BINDINGS
        public override string HeaderText { get => GeneralResource.ResultsHeader; }

        public string SolutionLabel
        {
            get { return GeneralResource.RSHSCCSelection; }
        }

        public bool IsBoundaryConditionOK
        {
            get
            {
                return true;
            }
        }

        public string BG_Result
        {
            get
            {
                // Loads the result from the position on first read, so the colour reflects a
                // result that existed before this instance was notified.
                if (results == null)
                    results = Position.ResultsHSCC;

                // White when there is no result or no solution name, one colour for failed results
                // and another otherwise; IsBoundaryConditionOK returns true, so only IsFailed
                // selects the failure colour.
                if (results == null || results.SolutionName == "")
                    return "White";
                else if (results.IsFailed || !IsBoundaryConditionOK)
                    return "#76E8BCB9";
                else
                    return "#9D89C4E8";
            }
        }
        public bool IsPlusVersionEnabled
        {
            get
            {
                IPlusService IPS = this.getService<IPlusService>();
                // A missing service counts as not enabled.
                return (IPS != null) ? IPS.Enabled : false;
            }
        }

        public string Text
        {
            get
            {
                return getText();
            }
        }

        public IResultsHSCC SelectedResultItem
        {
            get
            {
                return results;
            }
            set
            {
                results = value;
                // A non-null value is written to Position.ResultsHSCC, and its name to
                // Position.UserSelection, before the view controller is told; null only clears the
                // local field and leaves the position unchanged.
                if (results != null)
                {
                    Position.ResultsHSCC = results;
                    Position.UserSelection = results.SolutionName;
                    ViewController.ModelPropertyChanged(this, new PropertyChangedEventArgs("SELECTEDRESULTITEM"));
                }
                
                firePropertyChangedEvent("SelectedResultItem");
                firePropertyChangedEvent("SelectedSolutionName");
                // Text is raised too, so the proof text is rebuilt for the newly selected
                // solution.
                firePropertyChangedEvent("Text");
            }
        }

        public List<IResultsHSCC> ResultsListe
        {
            get
            {
                return resultsliste;
            }
            set
            {
                resultsliste = value;
                firePropertyChangedEvent("ResultsListe");
            }
        }
        public Visibility SelectBoaderVis
        {
            get
            {
                // Visible only for KP_Typical with a non-empty list; a null list or any other
                // application type collapses it.
                if (resultsliste != null && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.KP_Typical)
                {
                    return (ResultsListe.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                    return Visibility.Collapsed; 
            }

        }
        public Visibility SelectComBoVis
        {
            get
            {
                // SelectComBoVis and SelectNameVis are complementary: the combo box shows while
                // alternatives are on, the plain name label otherwise.
                return (ShowMoreSolutions) ? Visibility.Visible : Visibility.Collapsed;
            }

        }
        public Visibility SelectNameVis
        {
            get
            {
                return (ShowMoreSolutions) ? Visibility.Collapsed : Visibility.Visible;
            }

        }
        public string SelectedSolutionName
        {
            get
            {
                if (results != null)
                    return results.SolutionName;
                else
                    return "";
            }
        }
         public string ShowMoreSolutionsLabel
        {
            get { return GeneralResource.ShowAlternativSolutions; }
        }

        public bool IsMoreSolutionEnabled
        {
            get
            { 
                // The toggle is enabled only when a list exists and holds at least one result.
                if (resultsliste != null)
                {
                    return ResultsListe.Count > 0;
                }
                else
                    return false;
            }
        }
        public bool ShowMoreSolutions
        {
            get
            {
                return bShowMoreSolutions;
            }

            set
            {
                bShowMoreSolutions = value;
                firePropertyChangedEvent("ShowMoreSolutions");
                firePropertyChangedEvent("YesNoLabel");
                firePropertyChangedEvent("SelectComBoVis");
                firePropertyChangedEvent("SelectNameVis");
                // Turning on selects the result named by Position.UserSelection, else the first
                // one: with names A and B and a selection of B, B is chosen; with a selection of
                // C, A is chosen. An empty list selects nothing and keeps the current result.
                if (bShowMoreSolutions && (ResultsListe != null))
                {
                    IResultsHSCC firstFitResult = ResultsListe.FirstOrDefault(obj => obj.SolutionName == Position.UserSelection);
                    if(firstFitResult == null && ResultsListe.Count>0)
                        firstFitResult =ResultsListe[0];
                    if (firstFitResult != null)
                    {
                        // Clearing first makes bound controls see a change even when
                        // firstFitResult is the item already selected.
                        SelectedResultItem = null;

                        SelectedResultItem = firstFitResult;
                        
                    }
                }
                else
                {
                    // If originalRes is null, this only clears the local result and leaves the
                    // position as it is.
                    SelectedResultItem = originalRes;
                }
                  
               
                
            }

        }
        public string YesNoLabel
        {
            get
            {
                if (ShowMoreSolutions)
                    return GeneralResource.Yes;
                else
                    return GeneralResource.No;
            }
        }

        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Writes up to four table blocks: the corbel data, a concrete structure row and, when
        /// VHSCBPFVAL exists, the vertical and horizontal utilisation tables. It needs results and
        /// results.HSCC to be non-null, which getText checks first.
        /// </summary>
        void ResumeOfProofText()
        {
            string FG_Ok = "Black";
            string FG_NOK = "Black";
            string boltClass = Position.ConstructiveSpec.Concrete;
            var info = new CultureInfo("");
            var percentFormatter = info.NumberFormat;
            // The format object belongs to info, so this setting applies to the later
            // ToString("P", info) calls: 0.8123 is shown as 81.2 with a percent sign.
            percentFormatter.PercentDecimalDigits = 1;

            // Widths of the four columns: label, blank, symbol and value.
            List<int> boltTableColumns = new List<int>() { 150, 35, 50, 170 };
            List<List<string>> BoltData = new List<List<string>>();
            List<string> Row = new List<string>() { GeneralResource.RSCorbelB, "", "b" + Subscript("c", "", false) + " =", string.Format("{0:F1} mm", results.HSCC.KonsolBreite) };
            BoltData.Add(Row);
            Row = new List<string>() { GeneralResource.RSCorbelH, "", "h" + Subscript("c", "", false) + " =", string.Format("{0:F1} mm", results.HSCC.KonsolHoehe) };
            BoltData.Add(Row);
            Row = new List<string>() { GeneralResource.RSCantileverArm, "", "l" + Subscript("c", "", false) + " =", string.Format("{0:F1} mm", results.HSCC.KonsolLaenge) };
            BoltData.Add(Row);
            Row = new List<string>() { GeneralResource.RSOuterLever, "", "a" + Subscript("c", "", false) + " =", string.Format("{0:F1} mm", results.HSCC.AeussererHebelarm) };
            BoltData.Add(Row);
            // The null-conditional leaves the length empty when VHSCBPFVAL is missing, instead of
            // throwing.
            Row = new List<string>() { GeneralResource.RSSocketBar, "", "", string.Format("EVNODOR-B SH {0:F0} L = {1} mm", results.HSCC.Stabdurchmesser, results.VHSCBPFVAL?.TatStablaengeSH) };
            BoltData.Add(Row);
            Row = new List<string>() { GeneralResource.RSBolts, "", "", results.HSCC.Schraube+" - "+ results.HSCC.SchraubeKlasse +" "+ results.HSCB.Finish };
            BoltData.Add(Row);
            // The corbel table is written only for a positive design resistance.
            if (results.VRd > 0)
            WriteTableBlock(4, GeneralResource.RSCobelName+": "+ results.HSCC.Name, null, BoltData, null, null, FG_Ok, FG_NOK, false, boltTableColumns, null);

            BoltData.Clear();
            List<List<string>> ConcreteFormData = new List<List<string>>();
            string ConcSizeOK = "OK";
            // The structure size row always reads OK; nothing is computed for it here.
            List<string> ConcRow = new List<string>() { GeneralResource.RSConcreteStuctSize, "", "", ConcSizeOK };
            ConcreteFormData.Add(ConcRow);

            WriteTableBlock(4, GeneralResource.RSConsBC, null, ConcreteFormData, null, null, FG_Ok, FG_NOK, false, boltTableColumns, null);
            ConcreteFormData.Clear();
            // Used in place of a ratio row when VRd is not positive, so no division by zero or a
            // negative resistance is shown.
            List<string> emptyrow = new List<string>() { "", "n/a", "n/a", "n/a" };
            if (results.VHSCBPFVAL != null)
            {
                List<int> boltTableColumns1 = new List<int>() { 150, 85, 85, 85 };
                List<string> boltHeaderVert = new List<string>() { "", "V" + Subscript("Ed", "", false) + " [kN]", "V" + Subscript("Rd", "", false) + " [kN]", GeneralResource.RSUtilisation };
                // Vertical utilisation is load over resistance: Fed 50 kN over VRd 40 kN gives
                // 1.25.
                double ss = Position.DesignLoad.Fed[Pointload.kN] / results.VRd;
                // A ratio above 1 is wrapped in a red Span inside the cell text, so 1.25 appears
                // as 125.0 percent in red.
                List<string> BoltSafety = new List<string>() { GeneralResource.RSHSCCSafety, Position.DesignLoad.Fed[Pointload.kN].ToString("F1"), results.VRd.ToString("F1"), ss > 1 ? "<Span Foreground=\"Red\">" + ss.ToString("P", info) + "</Span>" : ss.ToString("P", info) };
                if (results.VRd > 0)
                ConcreteFormData.Add(BoltSafety);
                else
                    ConcreteFormData.Add(emptyrow);

                WriteTableBlock(4, GeneralResource.RSResumeLoadV, boltHeaderVert, ConcreteFormData, null, null, FG_Ok, FG_NOK, false, boltTableColumns1, null);
                ConcreteFormData.Clear();
                boltHeaderVert = new List<string>() { "", "H" + Subscript("Ed", "", false)+ " [kN]", "H"+ Subscript("Rd", "", false) + " [kN]", GeneralResource.RSUtilisation };
               // The horizontal resistance is taken as 20 percent of VRd: Hed 15 kN over 0.2 times
               // 100 kN gives 0.75.
               double hSS = Position.DesignLoad.Hed[Pointload.kN] / (results.VRd*.2);
                // The displayed resistance is rounded up while hSS uses the unrounded value: VRd
                // 102 gives 20.4 in the ratio but shows 21.0.
                BoltSafety = new List<string>() { GeneralResource.RSHSCCSafety, Position.DesignLoad.Hed[Pointload.kN].ToString("F1"), Math.Ceiling(results.VRd*.2).ToString("F1"), hSS > 1 ? "<Span Foreground=\"Red\">" + hSS.ToString("P", info) + "</Span>" : hSS.ToString("P", info) };
                if (results.VRd > 0)
                    ConcreteFormData.Add(BoltSafety);
                else
                    ConcreteFormData.Add(emptyrow);

                WriteTableBlock(4, GeneralResource.RSResumeLoadH, boltHeaderVert, ConcreteFormData, null, null, FG_Ok, FG_NOK, false, boltTableColumns1, null);
                ConcreteFormData.Clear();

            }


        }
        /// <summary>
        /// Computed on every read of Text, so raising Text rebuilds the whole document into sb
        /// between InitFlowDocument and ExitFlowDocument.
        /// </summary>
        string getText()
        {           
            InitFlowDocument();
            // Without a result or its HSCC data, nothing is written between the two framing calls.
            if (results == null || results.HSCC == null)
            {
                ExitFlowDocument();
                return sb.ToString();
            }
            ResumeOfProofText();
           
            // The success line appears only for a named, non-failed solution.
            if (results.SolutionName != "" && !results.IsFailed)
                WriteFLine(GeneralResource.ProofsAreSuccessful, "Green", true, "Center", "16", false);

            ExitFlowDocument();
            return sb.ToString();
        }

        #endregion

        #region EVENT
       
        /// <summary>
        /// Runs when the calculation service finishes; only KP_Typical is handled, and every other
        /// type returns without applying or notifying.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            EApplicationTyp Tp = Position.ConstructiveSpec.ApplicationTyp;
            switch (Tp)
            {
                case EApplicationTyp.KP_Typical:
                    // Copies SuitableResults into a new list, so later Clear calls here do not
                    // empty the calculation core's collection.
                    ResultsListe = new List<IResultsHSCC>(((ICalculationHSCC)CalculationService.SelectedCalculationCore).SuitableResults);
                      // Captured before any alternative is selected, so switching alternatives off
                      // can return to it.
                      originalRes = Position.ResultsHSCC;
                    // With no suitable result, an error is added and the method returns before the
                    // apply command and all notifications.
                    if (ResultsListe.Count<1)
                    {
                        Position.ResultsHSCC.AddMsg(EValidationMessageType.Error, EValidationMessageID.NoResult, GeneralResource.RSNoResult);
                        return;
                    }
                    // Prefers the user's earlier choice, so a recalculation keeps it while it is
                    // still among the suitable results.
                    IResultsHSCC firstFitResult = ResultsListe.FirstOrDefault(obj => obj.SolutionName == Position.UserSelection);
                    if (firstFitResult != null)
                    {
                        results = firstFitResult;
                        Position.ResultsHSCC = firstFitResult;
                        Position.UserSelection = results.SolutionName;

                        // The ShowMoreSolutions setter reselects the same item through
                        // SelectedResultItem, which raises its own notifications.
                        ShowMoreSolutions = true;

            }
                    else
                    {                      
                        results = ResultsListe[0];
                        Position.ResultsHSCC = ResultsListe[0];
                        Position.UserSelection = (ResultsListe[0] as IResultsHSCC).SolutionName;

                        ShowMoreSolutions = true;

                    }
                    break;

                default:
                    return;
            }

            // Apply the answer
             ((PositionApplyCommand)CommandProvider.cmdApply).SetSilence(true);
            // The apply command is put into silent mode before it is executed on the position.
            CommandProvider.cmdApply.Execute(Position);
            
            // Raised after applying, so bindings reread the list state, name, text, messages and
            // colour.
            firePropertyChangedEvent("SelectBoaderVis");
            firePropertyChangedEvent("IsMoreSolutionEnabled");
            firePropertyChangedEvent("SelectNameVis");
            firePropertyChangedEvent("SelectComBoVis");
            firePropertyChangedEvent("SelectedSolutionName");
            
            firePropertyChangedEvent("Text");
            firePropertyChangedEvent("ValidationMessages");
            firePropertyChangedEvent("BG_Result");
        }

        #endregion

        #region IView Members

        protected internal override void OnLoaded()
        {
            // Skipped in the designer, where no controller exists; Dispose detaches what this
            // attaches.
            if (DesignerProperties.GetIsInDesignMode(new FrameworkElement()))
                return;

            if (ViewController != null)
            {
                ViewController.Attach(this);
            }
        }

        protected internal override void OnUnLoaded()
        {
        }

        /// <summary>
        /// Detaches from both sources so that neither keeps calling a disposed view; in design mode
        /// nothing was attached.
        /// </summary>
        public override void Dispose()
        {
            if (DesignerProperties.GetIsInDesignMode(new FrameworkElement()))
                return;

            if (ViewController != null)
                ViewController.Detach(this);
            if (CalculationService != null)
                CalculationService.detach(this);
        }

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the first segment selects the case: "Geometry.ImagePath" is handled under
            // "Geometry".
            var props = e.PropertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            switch (props[0])
            {
                // The model was replaced: alternatives are dropped and the result is reread from
                // the position before every dependent property is raised.
                case "IModel":
                    if (resultsliste != null) resultsliste.Clear();
                    results = Position.ResultsHSCC;
                    firePropertyChangedEvent("ResultsListe");
                    firePropertyChangedEvent("SelectedResultItem");
                    firePropertyChangedEvent("SelectBoaderVis");
                    firePropertyChangedEvent("SelectNameVis");
                    firePropertyChangedEvent("SelectComBoVis");
                    firePropertyChangedEvent("SelectedSolutionName");
                    firePropertyChangedEvent("Text");
                    firePropertyChangedEvent("BG_Result");
                  
                    break;

                // A changed result object only affects colour and visibility here.
                case "ResultsHSCC":
                    firePropertyChangedEvent("BG_Result");
                    firePropertyChangedEvent("SelectBoaderVis");
                    firePropertyChangedEvent("SelectNameVis");
                    firePropertyChangedEvent("SelectComBoVis");
                    break;                
               
                case "ConstructiveSpec":
                case "Geometry":
                case "DesignLoad":
                case "HUC":
                    
                    // Input changes invalidate the alternatives, but an image path change alone
                    // keeps them.
                    if (resultsliste != null && resultsliste.Count > 0 )
                        if ( e.PropertyName != "Geometry.ImagePath")
                        {
                            
                            resultsliste.Clear();
                            // Clears only the local selection; the setter leaves the position
                            // untouched for null.
                            SelectedResultItem = null;
                            
                            firePropertyChangedEvent("SelectBoaderVis");
                            firePropertyChangedEvent("SelectNameVis");
                            firePropertyChangedEvent("SelectComBoVis");
                        }
                    firePropertyChangedEvent("SelectedSolutionName");
                    firePropertyChangedEvent("Text");
                    firePropertyChangedEvent("BG_Result");
                    break;
                case "Name":
                    // && binds tighter than ||, so a null result clears the list for any
                    // application type, while an empty solution name clears it only for
                    // KP_Typical.
                    if (results == null || results.SolutionName == "" && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.KP_Typical)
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
             
        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Returning null reports no errors to WPF validation, for the object and for every column.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                return null;
            }
        }

        #endregion
    }
}
