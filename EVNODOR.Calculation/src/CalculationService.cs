/*
 * Wraps a single calculation engine, chosen from the current position's application type, and
 * relays that engine's started, progress, calculated and cleared notifications both to attached
 * listeners and to the public events. OnApplicationServiceLoadFinished must run first: it stores
 * the application service, subscribes to view-controller property changes and builds the first
 * engine, and Position depends on the view controller it sets. Start rebuilds the engine and runs
 * it on Position. The service attaches itself to each engine it builds, so the engine's
 * notifications come back through OnStarted, OnCalculated and the other handlers, which time the
 * run and fan out. The static CancellationPending flag is set by Cancel and reset by Start, and
 * fireCalculated checks it to suppress completion.
 */
using EVNODOR.Contracts;
using EVNODOR.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace EVNODOR.Calculation
{
    /// <summary>
    /// Implements the listener interfaces so that the service can attach itself to the engine it
    /// owns and receive that engine's notifications.
    /// </summary>
    internal class CalculationService : ICalculationService, IAttachableService<ICalculationServiceListener>, IService, HDFrame.Common.IService, IDisposable, INotifyPropertyChanged,
        ICalculationClearedListener, ICalculationServiceListener, IServiceListener, ICalculationStartedListener, ICalculationCalculatedListener, ICalculationProgressChangedListener,
        HDFrame.Services.ICalculationService
    {
        /// <summary>
        /// Null until OnApplicationServiceLoadFinished runs, so Position and every call that needs
        /// Position depend on that callback.
        /// </summary>
        private IViewController viewController;
        private IApplicationService applicationService;
        /// <summary>
        /// Handed to the DIBt engine whenever SetCalculationCore builds one.
        /// </summary>
        public List<IHSCAnchor> AvailableEVNODORAnchor { get; set; } = new List<IHSCAnchor>();

        /// <summary>
        /// Handed to the HSCC engine, together with AvailableHSCB, when the application type is
        /// HSCC.
        /// </summary>
        public List<IHSCC_Data> AvailableHSCC { get; set; } = new List<IHSCC_Data>();
        public List<IHSCB_Data> AvailableHSCB { get; set; } = new List<IHSCB_Data>();
        /// <summary>
        /// Null until SetCalculationCore first runs, and replaced on each later call.
        /// </summary>
        private ICalculationBase calculationCore;

        /// <summary>
        /// Times one run, from fireStarted to fireCalculated.
        /// </summary>
        private readonly Stopwatch stopWatch;
        /// <summary>
        /// Static, so it is shared by every instance of this service.
        /// </summary>
        internal static bool CancellationPending = false;

        #region INotifyPropertyChanged Member

        // Declare the event
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region custom events

        /// <summary>
        /// Membership in this list decides whether attach and detach report true or false.
        /// </summary>
        private List<ICalculationServiceListener> CalculationServiceListenerList = new List<ICalculationServiceListener>();

        /// <summary>
        /// Private events receive handlers for each listener interface an attached client
        /// implements, separately from the public events.
        /// </summary>
        private delegate void CalculatedEventHandler(object sender, IResults result);
        private event CalculatedEventHandler calculatedEvent;
        private event EventHandler startedEvent;
        private event EventHandler clearedEvent;
        private event ProgressChangedEventHandler progressChangedEvent;

        #endregion

        public CalculationService()
        {
            stopWatch = new Stopwatch();
        }

        public string Name
        {
            get { return this.GetType().FullName; }
        }
        /// <summary>
        /// On success the engine is rebuilt and completion is announced, which stops the stopwatch
        /// and is suppressed while CancellationPending is set; otherwise only Cleared is raised.
        /// </summary>
        public void ShowResults()
        {
            if (IsSuccessful)
            {
                SetCalculationCore();
                fireCalculated();
            }
            else
                fireCleared();

        }
        /// <summary>
        /// Reads the engine with no null check, so an engine must already be built.
        /// </summary>
        public bool IsSuccessful
        {
            get { return this.calculationCore.IsSuccessful; }
        }

        /// <summary>
        /// Builds the engine on first access, which needs Position and so needs the view controller
        /// to be set.
        /// </summary>
        public ICalculationBase SelectedCalculationCore
        {
            get
            {
                if (calculationCore == null)
                    this.SetCalculationCore();
                return this.calculationCore;
            }
        }

        public IApplicationService GetApplicationService
        {
            get { return this.applicationService; }
        }

        /// <summary>
        /// Null when the view controller's model does not implement IPosition.
        /// </summary>
        public IPosition Position
        {
            get
            {
                return viewController.Model as IPosition;
            }
        }

        #region IService Member

        public void Dispose()
        {
        }

        #endregion

        #region IApplicationServiceListener Member

        /// <summary>
        /// These steps run in this order because SetCalculationCore reads Position, which needs
        /// viewController.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            applicationService = sender;
            viewController = sender.GetService<IViewController>();
            (viewController as INotifyPropertyChanged).PropertyChanged +=
                new System.ComponentModel.PropertyChangedEventHandler(viewController_PropertyChanged);
            this.SetCalculationCore();
        }

        #endregion

        #region IAttachable Member

        /// <summary>
        /// Returns false for a client that is already attached. A client that implements several
        /// listener interfaces is subscribed to each matching private event.
        /// </summary>
        public bool attach(ICalculationServiceListener client)
        {
            if (!CalculationServiceListenerList.Contains(client))
            {
                CalculationServiceListenerList.Add(client);
                ICalculationCalculatedListener calcEvtLis = client as ICalculationCalculatedListener;
                if (calcEvtLis != null)
                    this.calculatedEvent += new CalculatedEventHandler(calcEvtLis.OnCalculated);
                ICalculationStartedListener startEvtLis = client as ICalculationStartedListener;
                if (startEvtLis != null)
                    this.startedEvent += new EventHandler(startEvtLis.OnStarted);
                ICalculationClearedListener clearEvtLis = client as ICalculationClearedListener;
                if (clearEvtLis != null)
                    this.clearedEvent += new EventHandler(clearEvtLis.OnCleared);
                ICalculationProgressChangedListener progressEvtLis = client as ICalculationProgressChangedListener;
                if (progressEvtLis != null)
                    this.progressChangedEvent += new ProgressChangedEventHandler(progressEvtLis.OnProgressChanged);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegates compare equal by target and
        /// method, so it matches the one added in attach.
        /// </summary>
        public bool detach(ICalculationServiceListener client)
        {
            if (CalculationServiceListenerList.Contains(client))
            {
                CalculationServiceListenerList.Remove(client);
                ICalculationCalculatedListener calcEvtLis = client as ICalculationCalculatedListener;
                if (calcEvtLis != null)
                    this.calculatedEvent -= new CalculatedEventHandler(calcEvtLis.OnCalculated);
                ICalculationStartedListener startEvtLis =
                    client as ICalculationStartedListener;
                if (startEvtLis != null)
                    this.startedEvent -= new EventHandler(startEvtLis.OnStarted);
                ICalculationClearedListener clearEvtLis =
                    client as ICalculationClearedListener;
                if (clearEvtLis != null)
                    this.clearedEvent -= new EventHandler(clearEvtLis.OnCleared);
                ICalculationProgressChangedListener progressEvtLis = client as ICalculationProgressChangedListener;
                if (progressEvtLis != null)
                    this.progressChangedEvent -= new ProgressChangedEventHandler(progressEvtLis.OnProgressChanged);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// These public events are raised next to the private ones. Progress has no public event.
        /// </summary>
        public event EventHandler Started;
        public event EventHandler<HDFrame.Services.CalculationEventArgs> Calculated;
        public event EventHandler Cleared;

        #endregion

        #region ICalculationControl Member

        /// <summary>
        /// Does nothing when no engine is built yet.
        /// </summary>
        public void Clear()
        {
            calculationCore?.Clear();
        }

        public bool IsBusy
        {
            get { return this.calculationCore != null && this.calculationCore.IsBusy; }
        }

        /// <summary>
        /// Acts as a toggle: when a run is busy, it cancels and returns instead of starting. Each
        /// run rebuilds the engine so that it matches the current application type. Exceptions are
        /// logged rather than rethrown.
        /// </summary>
        public void Start()
        {
            try
            {
                CancellationPending = false;
                if (this.IsBusy)
                {
                    this.Cancel();
                    return;
                }
                this.SetCalculationCore();
                this.calculationCore.Calculate(this.Position);
            }
            catch (Exception exception)
            {
                // The data element service supplies the position's data XML, which is stored with
                // the logged exception.
                var manager = Services.ApplicationServices.getService<IDataElementService>();

                HDFrame.Log.LogWriter.Write(HDFrame.Log.ELogType.Exception, exception, 
                    manager.Root.GetDataXML(Position));
            }
        }

        /// <summary>
        /// The flag is set before the engine is cancelled, so a completion that arrives during
        /// cancellation is only traced. This needs an engine to exist.
        /// </summary>
        public void Cancel()
        {
            CancellationPending = true;

            this.calculationCore.Cancel();
        }

        #endregion

        #region factory methods

        #region SetCalculationCore

        /// <summary>
        /// Unhooks the old engine first so that its late notifications no longer reach this service
        /// and handlers do not pile up. The new engine then gets services, this listener and the
        /// property forwarding, in that order.
        /// </summary>
        private void SetCalculationCore()
        {
            if (calculationCore != null)
            {
                ((CalculationBase)calculationCore).detach(this);
                ((CalculationBase)calculationCore).PropertyChanged -= new PropertyChangedEventHandler(CalculationService_PropertyChanged);
            }
            // Picks the engine by application type: HSCC gets both HSCC and HSCB data, HSCB and
            // EVNODOR_PG share the HSCB engine, and every other type, listed or not, falls back to the
            // DIBt engine.
            switch (this.Position.ConstructiveSpec.ApplicationTyp)
            {
                case EApplicationTyp.HSCC:
                    this.calculationCore = new CalculationHSCC(this.AvailableHSCC, this.AvailableHSCB);
                    break;
                case EApplicationTyp.HSCB:
                case EApplicationTyp.EVNODOR_PG:
                    this.calculationCore = new CalculationHSCB(this.AvailableHSCB);
                    break;
                case EApplicationTyp.HSD:
                case EApplicationTyp.HSF:
                case EApplicationTyp.HSK:
                case EApplicationTyp.HSQ30:
                    this.calculationCore = new CalculationDIBt(this.AvailableEVNODORAnchor);
                    break;

                default:
                    this.calculationCore = new CalculationDIBt(this.AvailableEVNODORAnchor);
                    break;
            }

            ((CalculationBase)calculationCore).InitServices(this.applicationService);
            ((CalculationBase)calculationCore).attach(this);
            ((CalculationBase)calculationCore).PropertyChanged += new PropertyChangedEventHandler(CalculationService_PropertyChanged);
        }

        #endregion

        #endregion

        #region CalculationService events

        /// <summary>
        /// Re-raises the engine's property changes as this service's own.
        /// </summary>
        private void CalculationService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e);
        }

        /// <summary>
        /// Cuts a property name down to a switch key. For example, "Results.Item.Value" becomes
        /// "Results", and "FOCUSED_Anchor" becomes "FOCUSED". "FOCUSED_" alone is only 8 characters
        /// long, so it stays as it is and falls to the default branch. A null name becomes "" and
        /// also falls to the default.
        /// </summary>
        private void viewController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var changedItem = (e.PropertyName ?? "").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            var res = e.PropertyName ?? "";

            // An empty or all-dot property name leaves no entries, so it is never treated as a
            // results branch.
            if (changedItem.Length > 0 && (changedItem[0] == "Results" || changedItem[0] == "ResultsHSCB" || changedItem[0] == "ResultsHSCC"))
                res = changedItem[0];
            if (res.Length > 8 && res.Substring(0, 8) == "FOCUSED_")
                res = "FOCUSED";

            // The names listed below are ignored, the design code rebuilds the engine before
            // clearing, and any other change resets the user selection and clears results.
            switch (res)
            {
                case "IModel":
                    break;
                case "Common.DesignCode":
                    SetCalculationCore();
                    Position.UserSelection = "";
                    this.Clear();
                    break;
                case "Common.Count":
                case "Common.Remark":
                case "Results":
                case "ResultsHSCC":
                case "ResultsHSCB":
                case "Geometry.ImagePath":
                case "SELECTEDRESULTITEM":
                case "EVNODORAnchor":
                case "FOCUSED":
                case "UserSelection":
                    break;
                default:
                    Position.UserSelection = "";
                    this.Clear();
                    break;
            }
        }

        #endregion

        #region internal event handling

        #region firePropertyChanged

        /// <summary>
        /// Raises a change that carries old and new values through
        /// PropertyChangedEventArgs&lt;T&gt;.
        /// </summary>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }
        protected virtual void firePropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, e);
        }
        #endregion

        #region ProgressChanged

        /// <summary>
        /// Reaches only listeners attached through attach, because there is no public progress
        /// event.
        /// </summary>
        private void fireProgressChanged(ProgressChangedEventArgs e)
        {
            if (this.progressChangedEvent != null)
                this.progressChangedEvent(this, e);
        }
        #endregion

        #region Cleared

        /// <summary>
        /// Private listeners are notified before the public Cleared event.
        /// </summary>
        private void fireCleared()
        {
            if (this.clearedEvent != null)
                this.clearedEvent(this, EventArgs.Empty);
            if (Cleared != null)
                Cleared(this, EventArgs.Empty);
        }
        #endregion

        #region Started

        /// <summary>
        /// The reset makes each run's timing start from this notification.
        /// </summary>
        private void fireStarted()
        {

            Trace.WriteLine("---- Berechnung gestartet", "Calculation");
            stopWatch.Reset();
            stopWatch.Start();
            if (this.startedEvent != null)
                this.startedEvent(this, EventArgs.Empty);
            if (Started != null)
                Started(this, EventArgs.Empty);
        }
        #endregion

        #region Calculated

        /// <summary>
        /// The stopwatch stops even for a cancelled run, which is then only traced. The elapsed
        /// time is printed in seconds, so 1234 ms gives "1.234" and 1500 ms gives "1.5". Private
        /// listeners receive a null result.
        /// </summary>
        private void fireCalculated()
        {
            stopWatch.Stop();
            if (!CancellationPending)
            {
                Trace.WriteLine($"---- Berechnung beendet {stopWatch.ElapsedMilliseconds / 1000f:0.0##} s", "Calculation");
                if (this.calculatedEvent != null)
                    this.calculatedEvent(this, null);
                if (Calculated != null)
                    Calculated(this, new HDFrame.Services.CalculationEventArgs { IsSuccessful = IsSuccessful });
            }
            else
            {
                Trace.WriteLine($"---- Berechnung abgebrochen {stopWatch.ElapsedMilliseconds / 1000f:0.0##} s", "Calculation");
            }
        }

        #endregion

        #endregion

        #region event listening

        #region CalculationCleared Listener

        /// <summary>
        /// Callback from the engine, forwarded to this service's listeners.
        /// </summary>
        public void OnCleared(object sender, EventArgs e)
        {
            this.fireCleared();
        }
        #endregion

        #region CalculationStarted Listener

        /// <summary>
        /// Called by the engine when a run begins, which starts the stopwatch.
        /// </summary>
        public void OnStarted(object sender, EventArgs e)
        {
            this.fireStarted();
        }
        #endregion

        #region CalculationCalculated Listener

        /// <summary>
        /// The engine's result argument is ignored; listeners are told only that the calculation
        /// finished.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            this.fireCalculated();
        }
        #endregion

        #region Calculation ProgressChanged
        /// <summary>
        /// Passes the engine's progress straight through to attached listeners.
        /// </summary>
        public void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.fireProgressChanged(e);
        }
        #endregion

        #endregion
    }
}
