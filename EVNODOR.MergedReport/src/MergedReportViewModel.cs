/*
 * Supplies the merged-report dialog: GetPosToUse walks the project's structure tree recursively
 * and sends each position to AddPosToUse, which sorts it into pre-checked or unchecked ReportPos
 * entries from its stored results and records every problem in errResList. The list of problems is
 * then joined into the MRHint text. After the dialog closes, the service reads PostionsToReport,
 * which holds clones of the checked entries, along with the page numbering, full or short, sort
 * and watermark options kept here. ReportPos wraps one position with its check state and the
 * calculated and valid-input flags that the tree view binds to.
 */
using HDFrame;
using HDFrame.Data;
using EVNODOR.Contracts;
using EVNODOR.Services;
using EVNODOR.ViewModel;
using EVNODOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Automation;
using Telerik.Windows.Controls;

namespace EVNODOR.MergedReport
{
    public class MergedReportViewModel : EVNODOR.ViewModel.ViewModelBase  
    {
        IStructureProject proj;
        /// <summary>
        /// May hold one position several times, once per problem found, and the hint repeats it
        /// that many times.
        /// </summary>
        List<IPosition> errResList = new List<IPosition>();
        string m_sHint = String.Empty;

        /// <summary>
        /// Cleared and refilled by GetPosToUse; Show also loops over it and updates its entries
        /// before that rebuild.
        /// </summary>
        private List<ReportPos> m_PosToUse = new List<ReportPos>();

        int pageStartNr = 1;
        string pageNrPrefix = "";
        string pageNrSuffix = "";
        bool bFull = true;
        bool bSort = false;
        bool bNoWatermaker = false;
        double maxUtilisation = 100.0;
        int pval = 0;
        string posnr = ""; 

        public MergedReportViewModel()
        {
            // Reads the project from the data element service, so a dialog built without that
            // service fails in its constructor.
            proj = ApplicationServices.getService<IDataElementService>().Root.Project;
        }

        public string MRTitle { get { return GeneralResource.MergedReportTitle; } }
        /// <summary>
        /// Raises a change notification so the dialog's hint text updates after GetPosToUse.
        /// </summary>
        public string MRHint 
        {
            get { return m_sHint; }
            set {
                m_sHint = value;
                firePropertyChangedEvent("MRHint");
            }
        }

        public string ProjectLabel { get { return GeneralResource.Project; } }
        public string XPSReportLabel { get { return MenuResource.BtNameXPSOutput; } }
        public string PDFReportLabel { get { return MenuResource.BtNamePDFOutput; } }
        public string OptionLabel { get { return MenuResource.ToolsMenuOptions; } }
        public string SelPosLabel { get { return GeneralResource.PosSelect; } }
        public string PreviewLabel { get { return MenuResource.BtNamePreview; } }
        public string PrintLabel { get { return GeneralResource.Label_Print; } }
        public string CancelLabel { get { return GeneralResource.Label_Cancel; } }
        public string WaitingStr { get { return GeneralResource.calculating; } }

        public string PageNrStartWith_label { get { return MenuResource.PageNrStartWith; } }
        public string PageNrPrefix_Label { get { return MenuResource.PageNrPrefix; } }
        public string PageNrSuffix_Label { get { return MenuResource.PageNrSuffix; } }

        public string PageNrFormat_label { get { return MenuResource.PageNrFormat; } }

        public int PageStartNr { 
            get { return pageStartNr; }
            set {
                pageStartNr = value;
                firePropertyChangedEvent("PageStartNr");
            }
        }
        public string PageNrPrefix { 
            get { return pageNrPrefix; }
            set {
                pageNrPrefix = value;
                firePropertyChangedEvent("PageNrPrefix");
            }
        }
        public string PageNrSuffix { 
            get { return pageNrSuffix; }
            set{
                pageNrSuffix = value;
                firePropertyChangedEvent("PageNrSuffix");
            }
        }
        public double MaxUtilisation
        {
            get { return maxUtilisation; }
            set
            {
                maxUtilisation = value;
                firePropertyChangedEvent("MaxUtilisation");
            }
        }
        /// <summary>
        /// The setter swaps the list reference without a notification, and GetPosToUse later clears
        /// whatever list was assigned.
        /// </summary>
        public List<ReportPos> PostionsToUse
        {
            get { return m_PosToUse; }
            set
            {
                m_PosToUse = value;
            }
        }

        /// <summary>
        /// Builds a new collection on every read, so each read clones the checked positions again;
        /// entries whose state is not On, including Indeterminate, are left out.
        /// </summary>
        public ObservableCollection<IPosition> PostionsToReport
        {
            get
            {
                ObservableCollection<IPosition> sc = new ObservableCollection<IPosition>();
                foreach (ReportPos rpos in m_PosToUse)
                {
                    if (rpos != null && rpos.CheckState == ToggleState.On)
                    {
                        sc.Add(rpos.Pos.Clone());
                    }
                }
                return sc;
            }
        }

        /// <summary>
        /// This classifies one position and appends it to m_PosToUse. Every problem found also
        /// appends it to errResList, which feeds the hint. Note that "inputValid" holds IsInputValid,
        /// so true means the input is valid.
        /// </summary>
        private void AddPosToUse(IPosition pos)
        {
            if (pos != null)
            {
                int iRes = 0;
                bool bValid = true;
                IList<IValidationMessage> vlist;
                bool inputValid, fail;
                String solution;
                // The message list, input flag, failure flag and solution name are read from the
                // result set that matches the application type, the same split the service uses.
                switch (pos.ConstructiveSpec.ApplicationTyp)
                {
                    case EApplicationTyp.HSCB:
                    case EApplicationTyp.DSTV:
                        vlist = pos.ResultsHSCB.MessageList;
                        inputValid = pos.ResultsHSCB.IsInputValid;
                        fail = pos.ResultsHSCB.IsFailed;
                        solution = pos.ResultsHSCB.SolutionName;
                        break;
                    case EApplicationTyp.HSCC:
                        vlist = pos.ResultsHSCC.MessageList;
                        inputValid = pos.ResultsHSCC.IsInputValid;
                        fail = pos.ResultsHSCC.IsFailed;
                        solution = pos.ResultsHSCC.SolutionName;
                        break;
                    default:
                        vlist = pos.Results.MessageList;
                        inputValid = pos.Results.IsInputValid;
                        fail = pos.Results.IsFailed;
                        solution = pos.Results.SolutionName;
                        break;
                }
                // The loop only reads inputValid, so input counts as invalid only when there is at
                // least one message; with an empty message list bValid stays true.
                for (int i = 0; i < vlist.Count; i++)
                {
                    if (!inputValid)
                    {
                        bValid = false;
                        break;
                    }
                }
                // Invalid input gives an unchecked, uncalculated, invalid entry, and the position
                // is recorded once.
                if (!bValid) {
                    m_PosToUse.Add(new ReportPos(pos,  pos.Name, false, false, false, pos.Common.Count));
                    errResList.Add(pos);
                    iRes++;
                }
                if (bValid)
                {
                    // Each Error message records the position again, so two errors list it twice
                    // in the hint.
                    for (int i = 0; i < vlist.Count; i++)
                    {
                        if (vlist[i].Type == EValidationMessageType.Error)
                        {
                            iRes++;
                            errResList.Add(pos);
                        }
                    }
                    // The solution and failure checks only run when no error messages were found,
                    // and a position can be recorded by both.
                    if (iRes == 0)
                    {
                        // A missing solution name also marks the entry as invalid; a failed
                        // calculation leaves it valid but unchecked.
                        if (solution == "")
                        {
                            bValid = false;
                            errResList.Add(pos);
                            iRes++;
                        }
                        if (fail)
                        {
                            errResList.Add(pos);
                            iRes++;
                        }
                    }
                    // Only a position with no problem at all is pre-checked and marked calculated.
                    if (iRes == 0)
                        m_PosToUse.Add(new ReportPos(pos, pos.Name, true, true, bValid, pos.Common.Count));
                    else
                        m_PosToUse.Add(new ReportPos(pos, pos.Name, false, false, bValid, pos.Common.Count));
                }
            }
        }

        /// <summary>
        /// Recurses through nested components, so positions at any depth are classified in tree
        /// order; exceptions pass up to GetPosToUse.
        /// </summary>
        private void GetPosInStructComponent(StructureComponent structcomp)
        {
            try
            {
                if (structcomp != null)
                {
                    StructureCollection sel_list = structcomp.List;
                    foreach (StructureElement selitem in sel_list)
                    {
                        if (selitem is StructureComponent)
                        {
                            StructureComponent list_structcomp = selitem as StructureComponent;
                            if (list_structcomp != null)
                                GetPosInStructComponent(list_structcomp);

                        }
                        else if (selitem is IPosition)
                        {
                            IPosition pos = selitem as IPosition;

                            if (pos != null)
                                AddPosToUse(pos);

                        }
                    }  // foreach (StructureElement selitem in sel_list)

                }
            }
            catch (Exception)
            { throw; }
        }
        /// <summary>
        /// Must run before the tree view is built, because it replaces both lists and the hint;
        /// calling it twice gives the same result instead of duplicates.
        /// </summary>
        public void GetPosToUse()
        {
            try
            {
                errResList.Clear();
                m_PosToUse.Clear();

                // Walks the live project tree from the data element service, not the one held in
                // proj.
                StructureCollection sel_list = ApplicationServices.getService<IDataElementService>().Root.RootComponent.List;

                foreach (StructureElement selitem in sel_list)
                {
                    if (selitem is IPosition)
                    {
                        IPosition pos = selitem as IPosition;

                        if (pos != null)
                            AddPosToUse(pos);

                    }
                    else if (selitem is StructureComponent)
                    {
                        StructureComponent list_structcomp = selitem as StructureComponent;
                        if (list_structcomp != null)
                            GetPosInStructComponent(list_structcomp);

                    }
                }
                String sp = String.Empty;
                // Joins the names as "Pos" + name separated by ", "; positions named "1" and "3"
                // give "Pos1, Pos3", which is placed into the MergedReportHint resource.
                for (int i = 0; i < errResList.Count; i++)
                {
                    if (i != 0)
                        sp += ", ";
                    sp = sp + "Pos" + errResList[i].Name;
                }
                if (sp != String.Empty)
                    MRHint = String.Format(GeneralResource.MergedReportHint, sp);
                else
                    MRHint = String.Empty;
            }
            catch (Exception ex)
            {
                // A failure part-way through is only shown in a message box, leaving both lists
                // and the hint holding whatever was built up to that point.
                MessageBox.Show(ex.Message);
            }
        }

        public IStructureProject Project
        {
            get { return proj; }
        }

        /// <summary>
        /// IsFullReport and IsShortReport share bFull, so setting one flips the other; neither
        /// raises a change notification.
        /// </summary>
        public bool IsFullReport
        {
            get { return bFull; }
            set { bFull = value; }
        }

        public bool IsShortReport
        {
            get { return !bFull; }
            set { bFull = !value; }
        }
        public bool IsSortedReport
        {
            get { return bSort; }
            set { bSort = value; }
        }
        public string FullReport_label { get { return MenuResource.BtNameLongReport; } }
        public string ShortReport_label { get { return MenuResource.BtNameShortReport; } }

        public string SortReport_label { get { return MenuResource.SortPosReport; } }
        public string MergedReport_Title { get { return MenuResource.MultiPosReport; } }

        /// <summary>
        /// False when no plus service is registered.
        /// </summary>
        public bool IsPlusVersionEnabled
        {
         get {
                IPlusService plusService = getService<IPlusService>();
                if (plusService != null)
                    return plusService.Enabled;
                else
                    return false;
             }
        }

        /// <summary>
        /// The dialog width depends on the plus service: the larger value when it is enabled.
        /// </summary>
        public double PlusWidth
        {
            get { if (IsPlusVersionEnabled) return 835; else return 480; }
        }
        /// <summary>
        /// The watermark option is shown only when the plus service is enabled.
        /// </summary>
        public Visibility IsCheckWatermakerVis
        {
            get { if (IsPlusVersionEnabled) return Visibility.Visible; else return Visibility.Collapsed; }
        }
        public string Watermaker_Label
        {
            get { return MenuResource.ShowFailedWatermaker; }
        }
        /// <summary>
        /// The service copies this value as bNoWatermaker when the dialog is accepted.
        /// </summary>
        public bool NoWatermaker
        {
            get { return bNoWatermaker; }
            set
            {
                bNoWatermaker = value;
                firePropertyChangedEvent("UpdateOnStart");
            }
        }
        /// <summary>
        /// Value and position label for progress display, each raising its own change notification.
        /// </summary>
        public int ProgressValue
        {
            get
            {
                return pval;
            }
            set
            {
                pval = value;
                firePropertyChangedEvent("ProgressValue");
            }
        }
        public string ProgressPosNr
        {
            get
            {
                return posnr;
            }
            set
            {
                posnr = value;
                firePropertyChangedEvent("ProgressPosNr");
            }
        }

    }

    /// <summary>
    /// Row in the position tree; the service sets Calculated and ValidInput after recalculating,
    /// and the check state decides whether a clone goes into the report.
    /// </summary>
    public class ReportPos : Telerik.Windows.Controls.ViewModelBase
    {
        private string _name;
        private bool _inclusiv;
        private bool _calculated;  
        private bool _valid;
        private int _count;
        private IPosition _pos;

        /// <summary>
        /// The count argument is stored but nothing in this class reads it back.
        /// </summary>
        public ReportPos(IPosition pos, string name, bool inclusiv, bool calculated, bool valid, int count = 1)
        {
            _pos = pos;
            _name = name;
            _inclusiv = inclusiv;
            _calculated = calculated;
            _valid = valid;
            _count = count;
        }

        /// <summary>
        /// The getter adds the "Pos " prefix and the setter stores the raw name, so setting "7"
        /// reads back as "Pos 7".
        /// </summary>
        public string Name
        {
            get
            {
                return "Pos "+this._name;
            }
            set
            {
                _name = value;
            }
        }

        public ToggleState CheckState
        {
            get
            {
                return _inclusiv ? ToggleState.On : ToggleState.Off;
            }
            set
            {
                // Any state other than On, Indeterminate included, clears inclusion; the change
                // notification lets the tree view update its check box.
                if (value == ToggleState.On)
                    _inclusiv = true;
                else
                    _inclusiv = false;
                OnPropertyChanged("CheckState");
            }
        }

        /// <summary>
        /// The setters here and in ValidInput raise no change notification, so bound views do not
        /// update when the service changes them.
        /// </summary>
        public bool Calculated //Multiple Pos
        {
            get { return _calculated; }
            set
            {
                _calculated = value;
            }
        }

        public bool ValidInput //Multiple Pos
        {
            get { return _valid; }
            set
            {
                _valid = value;
            }
        }

        public IPosition Pos
        {
            get { return _pos; }
            set
            {
                _pos = value;
            }
        }
    }

}
