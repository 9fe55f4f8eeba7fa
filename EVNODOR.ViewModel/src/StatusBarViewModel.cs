/*
 * Backs the status bar with the version text, the main length and point-load unit symbols, and a
 * progress bar driven by calculation events. The constructor subscribes to the plus service's
 * PropertyChanged. OnLoaded attaches the view model to the view controller and calculation
 * service, and OnUnLoaded detaches it. A calculation start shows the bar, progress events set its
 * value, and completion or clearing hides it. Bar state lives in private fields behind read-only
 * properties, so bindings only see changes that firePropertyChangedEvent announces.
 */
using EVNODOR.Services;
using EVNODOR.Contracts;
using System;
using System.Windows;
using System.Reflection;

using System.ComponentModel;
using HDFrame.Common;
using HDFrame.Measurement;

namespace EVNODOR.ViewModel
{
    public class StatusBarViewModel: ViewModelBase,
        ICalculationStartedListener,
        ICalculationServiceListener,
        IServiceListener,
        ICalculationCalculatedListener,
        ICalculationClearedListener,
        ICalculationProgressChangedListener,
        IView
    {
        IPlusService plusService;

        #region Constructor
        public StatusBarViewModel()
        {
            // If no plus service is registered, nothing is subscribed and the version text is only
            // set in OnLoaded.
            plusService = ApplicationServices.getService<IPlusService>();
            if (plusService != null)
                plusService.PropertyChanged += plusService_PropertyChanged;
        }
        #endregion

        #region Representable Properties
        /// <summary>
        /// Placeholder shown until OnLoaded or a plus-service change composes the full "EVNODOR {ver}"
        /// text.
        /// </summary>
        string vertext = "EVNODOR";
        /// <summary>
        /// Read once per instance from the entry assembly's description attribute; indexing [0]
        /// means construction throws if that attribute is absent.
        /// </summary>
        string ver = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;

        public string EVNODORVersion
        {
            get
            {
                return vertext;
            }
            set
            {
                // Notifies only on a real change, so recomposing the same text on reload raises
                // nothing.
                if (vertext != value)
                {
                    vertext = value;
                    firePropertyChangedEvent("EVNODORVersion");
                }
            }
        }
        public string MainLinearUnitSymbol
        {
            get
            {
                return Linear.mm.Symbol;
            }
        }
        public string MainPointloadUnitSymbol
        {
            get
            {
                return Pointload.kN.Symbol;
            }
        }

        private Visibility progressBarVisibility = Visibility.Hidden;
        public Visibility ProgressBarVisibility
        {
            get
            {
                return progressBarVisibility;
            }
        }
        private double progressBarValue = 0.0;
        public double ProgressBarValue
        {
            get
            {
                return progressBarValue;
            }
        }
        #endregion

        #region Event
        protected internal override void OnLoaded()
        {
            if (this.ViewController != null)
                this.ViewController.Attach(this);
            if (this.CalculationService != null)
                this.CalculationService.attach(this);
            // With ver "2.1" and plus enabled, the text becomes "EVNODOR 2.1 PLUS"; otherwise
            // "EVNODOR 2.1".
            if (!IsPlusVersionEnabled)
                EVNODORVersion = $"EVNODOR {ver}";
            else
                EVNODORVersion = $"EVNODOR {ver} PLUS";
        }
        protected internal override void OnUnLoaded()
        {
            if (this.ViewController != null)
                this.ViewController.Detach(this);
            if (this.CalculationService != null)
                this.CalculationService.detach(this);
        }
        public override void Dispose()
        {
        }

        public void OnStarted(object sender, EventArgs e)
        {
            progressBarVisibility = Visibility.Visible;
            firePropertyChangedEvent("ProgressBarVisibility");
        }

        public void OnCalculated(object sender, IResults result)
        {
            // Only visibility is reset here; progressBarValue keeps its last reported number.
            progressBarVisibility = Visibility.Hidden;
            firePropertyChangedEvent("ProgressBarVisibility");
        }

        public void OnCleared(object sender, EventArgs e)
        {
            // The value is zeroed without raising ProgressBarValue, so a bound bar shows the old
            // value until the next progress event.
            progressBarValue = 0;
            progressBarVisibility = Visibility.Hidden;
            firePropertyChangedEvent("ProgressBarVisibility");
        }

        public void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The reported percentage is stored as given, with no clamping.
            progressBarValue = e.ProgressPercentage;
            firePropertyChangedEvent("ProgressBarValue");
        }

        public void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            string activePropertyName = e.PropertyName;
            switch (activePropertyName)
            {
                case "IModel":
                    {
                        break;
                    }
            }
        }

        public bool IsPlusVersionEnabled
        {
            get
            {
                // Looked up on every read; when no service is found, the plus version counts as
                // disabled.
                IPlusService svc = getService<IPlusService>();
                if (svc != null)
                    return svc.Enabled;
                return false;
            }
        }

        private void plusService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Both names recompose the version text the same way as OnLoaded; other property
                // names are ignored.
                case "IsUnlock":
                case "IsActive":
                    {
                        if (!IsPlusVersionEnabled)
                            EVNODORVersion = $"EVNODOR {ver}";
                        else
                            EVNODORVersion = $"EVNODOR {ver} PLUS";
                        // IsPlusVersionEnabled is computed and has no setter, so its change must
                        // be announced here by hand.
                        firePropertyChangedEvent("IsPlusVersionEnabled");
                        return;
                    }
            }
        }
        #endregion
    }
}
