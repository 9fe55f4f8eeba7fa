/*
 * Drives the merged multi-position report: Show opens a dialog, recalculates every listed position
 * in a separate runtime while pumping the WPF dispatcher, stores the options the user accepts and
 * then calls start, which hands the chosen positions to a MergedReportControler. The controller's
 * progress events come back through the Controler setter, which wires them to a progress window
 * that is opened on start, updated on change and closed on end. A BackgroundWorker's
 * CancellationPending flag is polled to abort the recalculation loop. StringNum gives the natural
 * name ordering used when the user asks for a sorted report.
 */
using HDFrame.Common;
using HDFrame.Data;
using HDFrame.Log;
using EVNODOR.Contracts;
using EVNODOR.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace EVNODOR.MergedReport
{
    public class MergedReportService : IMergedReportService
    {
        /// <summary>
        /// Progress window created in OnReportProgressStarted; it stays null until the first start
        /// event, so the changed and ended handlers rely on that event arriving first.
        /// </summary>
        MergedReportProgress mrp;
        /// <summary>
        /// Separate runtime created on each Show; the recalculation and the later report controller
        /// both use it.
        /// </summary>
        IApplicationService backroundruntime;
        public event EventHandler ProgressEnd;
        public event EventHandler ProgressStart;
        /// <summary>
        /// Its CancellationPending flag is what Show polls to abort, and start waits on IsBusy
        /// before building a new report.
        /// </summary>
        BackgroundWorker m_backgroundWorker = new BackgroundWorker();
        MergedReportControler m_controler = null;

        /// <summary>
        /// These defaults are overwritten with the dialog's values only when the dialog is
        /// accepted, and the last accepted values stay in place for the next report.
        /// </summary>
        int pageStartNr = 1;
        string pageNrPrefix = "";
        string pageNrSuffix = "";
        string address = "";
        bool bFull = true;
        bool bNoWatermaker = false;

        public MergedReportService()
        {
            m_backgroundWorker.WorkerSupportsCancellation = true;
            m_backgroundWorker.WorkerReportsProgress = true;

            m_backgroundWorker.DoWork += new DoWorkEventHandler(this.OnDoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnRunWorkerCompleted);

            // Starts empty, so start creates no controller and raises no events until an accepted
            // dialog supplies positions.
            Positions = new System.Collections.ObjectModel.ObservableCollection<IPosition>();
        }
        private IApplicationService ServiceContainer
        {
            get;
            set;
        }
        internal System.Collections.ObjectModel.ObservableCollection<IPosition> Positions
        {
            get;
            private set;
        }
        private MergedReportControler Controler
        {
            get { return m_controler; }
            // Moves the three progress handlers from the old controller to the new one, so a
            // replaced controller no longer drives the progress window.
            set
            {
                // Assigning the same instance does nothing, which keeps the handlers from being
                // attached twice.
                if (Controler != value)
                {
                    if (Controler != null)
                    {
                        Controler.ProgressStart -= OnReportProgressStarted;
                        Controler.ProgressChanged -= OnReportProgressChanged;
                        Controler.ProgressEnd -= OnReportProgressEnded;
                    }

                    m_controler = value;

                    if (Controler != null)
                    {
                        Controler.ProgressStart += OnReportProgressStarted;
                        Controler.ProgressChanged += OnReportProgressChanged;
                        Controler.ProgressEnd += OnReportProgressEnded;
                    }
                }
            }
        }
        #region IService メンバー

        public string Name
        {
            get
            {
                return GetType().FullName;
            }
        }
        public string Address
        {
            get => address;
            set => address = value;
        }

        /// <summary>
        /// Show and start read ServiceContainer, so this must run before them; until then Show
        /// fails with an exception that its catch only logs.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            this.ServiceContainer = sender;
        }

        #endregion

        #region IDisposable メンバー

        /// <summary>
        /// リソースを解放
        /// </summary>
        public void Dispose()
        {
            // After this, Show again fails on the null container and the exception is only logged.
            this.ServiceContainer = null;
        }

        #endregion IDisposable メンバー
        public void CancelProgress()
        {
            // A no-op when nothing is running.
            if (m_backgroundWorker.IsBusy) m_backgroundWorker.CancelAsync();
        }
        public void Show(bool withPreview)
        {
            try
            {
                // A fresh runtime per Show keeps the recalculation away from the main runtime's
                // view and calculation state.
                backroundruntime = ServiceContainer.CreateNewRuntime();

                MergedReportWindow mrw = new MergedReportWindow();
                MergedReportViewModel mrwm = mrw.DataContext as MergedReportViewModel;

                EVNODOR.Contracts.IViewController vcCalculating = backroundruntime.GetService<EVNODOR.Contracts.IViewController>();
                ICalculationService confirmedCalculationService = backroundruntime.GetService<ICalculationService>();

                // The background calculation service gets the main service's available anchor,
                // HSCB and HSCC lists so it can look up and calculate the same parts.
                confirmedCalculationService.AvailableEVNODORAnchor = ServiceContainer.GetService<ICalculationService>().AvailableEVNODORAnchor;
                confirmedCalculationService.AvailableHSCB = ServiceContainer.GetService<ICalculationService>().AvailableHSCB;
                confirmedCalculationService.AvailableHSCC = ServiceContainer.GetService<ICalculationService>().AvailableHSCC;

                // Each listed position is recalculated, and then its check box is set from the new
                // results.
                foreach (ReportPos rpos in mrwm.PostionsToUse)
                {
                    if (rpos != null)
                    {
                        vcCalculating.Model = rpos.Pos;
                        // The anchor is chosen by matching its thread to the position's anchor
                        // diameter in mm within 0.01, so 12.004 matches 12. If no available anchor
                        // matches, EVNODORAnchor is set to null before the calculation starts.
                        rpos.Pos.EVNODORAnchor = confirmedCalculationService.AvailableEVNODORAnchor.
                                        FirstOrDefault(obj => Math.Abs(obj.Thread - rpos.Pos.ConstructiveSpec.DAnker[HDFrame.Measurement.Linear.mm]) < 0.01);
                        // Start returns before the calculation ends; the loop pumps the dispatcher
                        // until IsBusy clears, and a pending cancellation returns at once without
                        // showing the dialog.
                        confirmedCalculationService.Start();
                        while (confirmedCalculationService.IsBusy)
                        {
                            if (m_backgroundWorker.CancellationPending)
                                return;
                            DoEvents();
                        }

                        // check if cancellation pending
                        if (m_backgroundWorker.CancellationPending)
                            return;

                        // HSCB and DSTV read ResultsHSCB, HSCC reads ResultsHSCC and every other
                        // type reads Results; AddPosToUse branches the same way.
                        switch (rpos.Pos.ConstructiveSpec.ApplicationTyp)
                        {
                            case EApplicationTyp.HSCB:
                            case EApplicationTyp.DSTV:
                                rpos.ValidInput = rpos.Pos.ResultsHSCB.IsInputValid;
                                rpos.Calculated = !rpos.Pos.ResultsHSCB.IsFailed;
                                break;
                            case EApplicationTyp.HSCC:
                                rpos.ValidInput = rpos.Pos.ResultsHSCC.IsInputValid;
                                rpos.Calculated = !rpos.Pos.ResultsHSCC.IsFailed;
                                break;
                            default:
                                rpos.ValidInput = rpos.Pos.Results.IsInputValid;
                                rpos.Calculated = !rpos.Pos.Results.IsFailed;
                                break;
                        }
                        // A position is only pre-checked when its input is valid and the
                        // calculation did not fail; otherwise its check state is left as it was.
                        if (rpos.ValidInput && rpos.Calculated)
                        {
                            rpos.CheckState = System.Windows.Automation.ToggleState.On;
                        }
                    }
                }
                // GetPosToUse clears PostionsToUse and rebuilds it from the project tree, so the
                // list shown in the tree view comes from that rebuild, not from the entries
                // checked in the loop above.
                mrwm.GetPosToUse();
                mrw.initPosTreeView();

                // A cancelled or closed dialog leaves Positions and every option unchanged and
                // starts no report.
                if (mrw.ShowDialog() == true)
                {
                    // PostionsToReport returns clones of the checked entries, so the report works
                    // on copies.
                    Positions = mrwm.PostionsToReport;
                    pageStartNr = mrwm.PageStartNr;
                    pageNrPrefix = mrwm.PageNrPrefix;
                    pageNrSuffix = mrwm.PageNrSuffix;
                    bFull = mrwm.IsFullReport;
                    bNoWatermaker = mrwm.NoWatermaker;
                    if (mrwm.IsSortedReport)
                    {
                        List<IPosition> spos = new List<IPosition>(Positions);
                        // Natural order by name, so "Pos2" comes before "Pos10"; an exception
                        // thrown by StringNum ends up in the catch below.
                        spos.Sort((a, b) => new StringNum(a.Name).CompareTo(new StringNum(b.Name)));
                        Positions = new System.Collections.ObjectModel.ObservableCollection<IPosition>(spos);
                    }

                    start();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one rethrown by start, is logged and never reaches the
                // caller.
                LogWriter.Write(ELogType.Log, ex);
            }
        }

        // http://stackoverflow.com/questions/4502037/where-is-the-application-doevents-in-wpf/6971703
        public static void DoEvents()
        {
            // Invokes an empty delegate synchronously at Background priority, so input and
            // rendering work queued at higher priority runs first; does nothing when no WPF
            // Application exists.
            if (Application.Current != null) Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate { }));
        }

        private void fireProgressStartEvent()
        {
            if (ProgressStart != null)
                ProgressStart(this, EventArgs.Empty);
        }

        private void fireProgressEndEvent()
        {
            if (ProgressEnd != null)
                ProgressEnd(this, EventArgs.Empty);
        }

        private void start()
        {
            try
            {
                // Requests cancellation of any running worker, then pumps the dispatcher until it
                // has stopped before a new controller is created.
                CancelProgress();
                while (m_backgroundWorker.IsBusy) DoEvents();

                // With no positions selected, nothing is shown and neither progress event is
                // raised.
                if (Positions.Count > 0)
                {
                    Application.Current.MainWindow.Cursor = Cursors.Wait;
                    fireProgressStartEvent();

                    // Setting Controler attaches the progress handlers before CreateMergedReport
                    // runs, so its start event finds them.
                    Controler = new MergedReportControler(backroundruntime, Positions,bFull, pageStartNr, pageNrPrefix, pageNrSuffix, Address, bNoWatermaker);
                    Controler.CreateMergedReport();
                }
            }
            catch (Exception)
            {
                // Closes a progress window left open by the failure, then rethrows to Show, which
                // logs it.
                if (mrp != null) mrp.Close();
                throw;
            }
        }
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // Expects the service itself as the worker argument and builds a controller with only
            // a new runtime and the positions; any other argument leaves Result null.
            MergedReportService mrs = e.Argument as MergedReportService;
            if (mrs != null)
            {
                mrs.Controler = new MergedReportControler(mrs.ServiceContainer.CreateNewRuntime(), mrs.Positions);
                e.Result = mrs.Controler;
            }
        }
        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The controller is started only when the work was not cancelled and produced one.
            if (!e.Cancelled && e.Result is MergedReportControler && e.Result != null)
            {
                MergedReportControler mrc = (MergedReportControler)e.Result;
                mrc.start();
            }
        }

        void OnReportProgressChanged(object sender, MergedReportProgressEventArgs e)
        {
            // The position number from the event is passed to the window as its current label.
            mrp.updateValue(e.ProgressValue, e.PosNr);
        }

        void OnReportProgressStarted(object sender, MergedReportProgressEventArgs e)
        {
            // Each start creates a new window rather than reusing the previous one.
            mrp = new MergedReportProgress();
            mrp.Show();
            mrp.updateValue(e.ProgressValue, "");
        }

        void OnReportProgressEnded(object sender, MergedReportProgressEventArgs e)
        {
            // Shows the final value before closing, then raises ProgressEnd for this service's
            // listeners.
            mrp.updateValue(e.ProgressValue, "");
            mrp.Close();
            fireProgressEndEvent();
        }
    }
    /// <summary>
    /// Compares strings made of alternating text and number runs, comparing the text runs as
    /// strings and the number runs as integers.
    /// </summary>
    public class StringNum : IComparable<StringNum>
    {
        List<string> _strings;
        List<int> _numbers;

        public StringNum(string value)
        { // split string into strings and numbers
            _strings = new List<string>();
            _numbers = new List<int>();
            // Runs alternate starting with text, so a name starting with a digit gets an empty
            // first text run: "10" gives text [""] and numbers [10], "A10B2" gives text ["A","B"]
            // and numbers [10,2]. There is always as many text runs as number runs, or one more.
            int start = 0;

            bool isNumber = false;
            while (start < value.Length)
            {
                int end = 0;
                while (start + end < value.Length && char.IsDigit(value[start + end]) == isNumber) end++;
                if (isNumber)
                {
                    // A digit run larger than int.MaxValue, such as "99999999999", makes int.Parse
                    // throw.
                    _numbers.Add(int.Parse(value.Substring(start, end)));
                }
                else
                {
                    _strings.Add(value.Substring(start, end));
                }
                start += end;
                isNumber = !isNumber;
            }
        }

        /// <summary>
        /// Text and number runs are compared pairwise; "Pos2" against "Pos10" matches on "Pos",
        /// then 2 &lt; 10 gives -1.
        /// </summary>
        public int CompareTo(StringNum other)
        {
            int i = 0;
            while (i < _strings.Count && i < other._strings.Count)
            {
                int cmp = _strings[i].CompareTo(other._strings[i]);
                if (cmp != 0)
                    return cmp; // strings are different - return result

                // When either side has no number at this index, the side without one sorts first:
                // "A" against "A1" returns -1, and both missing returns 0.
                if (i < _numbers.Count && i < other._numbers.Count)
                { // compare numbers
                    cmp = _numbers[i].CompareTo(other._numbers[i]);
                    if (cmp != 0)
                        return cmp; // numbers are different - return result
                }
                else // reduce to the shorter sequence
                    return _numbers.Count == i && other._numbers.Count == i ? 0 : _numbers.Count == i ? -1 : 1;

                i++;
            }
            // All shared runs are equal, so the side with fewer text runs sorts first: "A1B"
            // against "A1" returns 1.
            return _strings.Count == other._strings.Count ? 0 : _strings.Count == i ? -1 : 1;
        }
    }
}
