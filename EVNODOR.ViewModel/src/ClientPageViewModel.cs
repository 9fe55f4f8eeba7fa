/*
 * Exposes page-level state for a client page: localized header strings, which result view fits the
 * current application type, a busy indicator, pane visibility and the validation messages of the
 * active result set. The constructor registers the instance with the calculation service and the
 * view controller when they exist. After that, OnStarted, OnCalculated and OnCleared toggle the
 * busy indicator and raise change notifications, and ModelPropertyChanged turns model property
 * names into notifications for the dependent properties. Every application-type decision reads
 * Position.ConstructiveSpec.ApplicationTyp without a null check, so Position must be set before
 * those properties are read.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;
using HDFrame.Common;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// Class ClientPageViewModel.
    /// </summary>
    public class ClientPageViewModel : ViewModelBase, IView, ICalculationStartedListener,
        ICalculationCalculatedListener, ICalculationClearedListener
    {
        /// <summary>
        /// Busy-indicator state; it starts hidden, OnStarted shows it and OnCalculated hides it
        /// again.
        /// </summary>
        private Visibility waitingVisibility = Visibility.Hidden;

        private Visibility m_panevisibility = Visibility.Visible;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPageViewModel"/> class.
        /// </summary>
        public ClientPageViewModel()
        {
            // Registration happens only when the service is available; without it none of the
            // calculation callbacks arrive and the busy indicator stays hidden.
            if (CalculationService != null)
                CalculationService.attach(this);
            if (ViewController != null)
                ViewController.Attach(this);
        }

        /// <summary>
        /// property WaitingVisibility
        /// </summary>
        public Visibility WaitingVisibility
        {
            get => waitingVisibility;
            // The setter raises no notification, so code that changes the value must fire
            // WaitingVisibility itself, as OnStarted and OnCalculated do.
            set => waitingVisibility = value;
        }

        /// <summary>
        /// property WaitingStr
        /// </summary>
        public string WaitingStr => GeneralResource.calculating;

        public string GerneralHeader => GeneralResource.GeneralHeader;

        public string AnchorHeader => GeneralResource.AnchorHeader;

        public string AnchorselectHeader => GeneralResource.AnchorselectHeader;

        public string GeometryHeader => GeneralResource.GeometryHeader;

        public string LoadsHeader => GeneralResource.LoadsHeader;

        public string ResultsHeader => GeneralResource.ResultsHeader;

        public string ResultsHeaderHSCC => "EVNODOR Stahlkonsole";

        /// <summary>
        /// Compares the enum's integer value, so every ApplicationTyp member numbered 3 or lower
        /// shows this view; renumbering the enum changes which types match.
        /// </summary>
        public Visibility ResViewVis => (int) Position.ConstructiveSpec.ApplicationTyp <= 3
            ? Visibility.Visible
            : Visibility.Collapsed;

        public Visibility ResViewVisHSCC => Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC
            ? Visibility.Visible
            : Visibility.Collapsed;

        /// <summary>
        /// Verwahrkasten and HSCB share this view, which is the same grouping ValidationMessages
        /// uses to pick ResultsHSCB.
        /// </summary>
        public Visibility ResViewVisHSCB =>
            Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verwahrkasten ||
            Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB
                ? Visibility.Visible
                : Visibility.Collapsed;

        public string PartlistHeader => GeneralResource.PartlistHeader;

        public string GraphicInput => GeneralResource.GraphicInput;

        public string ProjectExplorer => GeneralResource.ProjectExplorer;

        public string ProjectInfo => GeneralResource.Project;

        public string ValidationHeader => GeneralResource.ValidationHeader;

        public Visibility PaneVis
        {
            get => m_panevisibility;
            set
            {
                // Comparing with the current value means assigning the same value again raises
                // nothing; a real change raises both PaneVis and IsVisibleChanged.
                if (PaneVis != value)
                {
                    m_panevisibility = value;
                    firePropertyChangedEvent("PaneVis");
                    firePropertyChangedEvent("IsVisibleChanged");
                }
            }
        }

        protected virtual void setPanVisibility(bool arg)
        {
            // false maps to Collapsed rather than Hidden, so the pane gives up its layout space.
            PaneVis = arg ? Visibility.Visible : Visibility.Collapsed;
        }

        public IList<IValidationMessage> ValidationMessages
        {
            get
            {
                // Each read builds a new list copied from the result set that matches the
                // application type: Verwahrkasten or HSCB reads ResultsHSCB, HSCC reads
                // ResultsHSCC, and any other type reads Results. Adding to the returned list
                // therefore leaves the model unchanged.
                IList<IValidationMessage> messageList = new List<IValidationMessage>();
                if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verwahrkasten ||
                    Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB)
                {
                    foreach (var validationMessage in Position.ResultsHSCB.MessageList)
                        messageList.Add(validationMessage);
                }
                else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                {
                    foreach (var validationMessage in Position.ResultsHSCC.MessageList)
                        messageList.Add(validationMessage);
                }
                else
                {
                    foreach (var validationMessage in Position.Results.MessageList)
                        messageList.Add(validationMessage);
                }

                return messageList;
            }
            set
            {
                // The setter stores the given list itself into the same result set the getter
                // reads, chosen by the same type test.
                if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verwahrkasten ||
                    Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB)
                    Position.ResultsHSCB.MessageList = value;
                else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                    Position.ResultsHSCC.MessageList = value;
                else
                {
                    Position.Results.MessageList = value;
                }
            }
        }

        #region event implementations

        /// <summary>
        /// Called when the calculation has started.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e"></param>
        public void OnStarted(object sender, System.EventArgs e)
        {
            // OnCalculated sets WaitingVisibility back to hidden when calculation ends.
            WaitingVisibility = Visibility.Visible;
            firePropertyChangedEvent("WaitingStr");
            firePropertyChangedEvent("WaitingVisibility");
        }

        /// <summary>
        /// Called when [calculated].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="result">The result.</param>
        public void OnCalculated(object sender, IResults result)
        {
            // Hides the indicator and refreshes ValidationMessages, so bindings read the messages
            // of the new result set.
            WaitingVisibility = Visibility.Hidden;
            firePropertyChangedEvent("WaitingVisibility");
            firePropertyChangedEvent("resultStr");
            firePropertyChangedEvent("ValidationMessages");
        }

        public void OnCleared(object sender, System.EventArgs e)
        {
            // Clearing leaves the busy indicator alone and only makes bindings re-read the
            // result-dependent properties.
            firePropertyChangedEvent("resultStr");
            firePropertyChangedEvent("ValidationMessages");
        }

        #endregion

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A model replacement refreshes Position and the three result-view visibilities, an
            // application type change refreshes only the visibilities, a design code change
            // refreshes DesignCode_Index, and any name not listed refreshes ValidationMessages.
            switch (e.PropertyName)
            {
                case "IModel":
                    firePropertyChangedEvent("Position");
                    firePropertyChangedEvent("ResViewVis");
                    firePropertyChangedEvent("ResViewVisHSCC");
                    firePropertyChangedEvent("ResViewVisHSCB");
                    break;
                case "Common.DesignCode":
                    firePropertyChangedEvent("DesignCode_Index");
                    break;
                case "ConstructiveSpec.ApplicationTyp":
                    firePropertyChangedEvent("ResViewVis");
                    firePropertyChangedEvent("ResViewVisHSCC");
                    firePropertyChangedEvent("ResViewVisHSCB");
                    break;
                default:
                    firePropertyChangedEvent("ValidationMessages");
                    break;
            }
        }

        #region overrides

        /// <summary>
        /// Only defers to the base; the header properties read GeneralResource on every access.
        /// </summary>
        protected internal override void OnCultureChanged()
        {
            base.OnCultureChanged();
        }

        #endregion
    }
}
