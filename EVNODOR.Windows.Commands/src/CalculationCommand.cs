using System;

using System.Windows.Input;

using EVNODOR.Contracts;
using EVNODOR.Services;

namespace EVNODOR.Windows.Commands
{
    /// <summary>
    /// Enables the calculation only while the service is idle and the current position holds valid
    /// input for its application type. The calculation service calls the listener methods, and each
    /// call raises CanExecuteChanged so bound controls query CanExecute again.
    /// </summary>
    internal class CalculationCommand : ICommand, ICalculationCalculatedListener, ICalculationServiceListener, ICalculationStartedListener, ICalculationClearedListener
    {
        /// <summary>
        ///     Inidcates state of the ability to execute the <see cref="CalculationCommand"/>
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        ///     The service for calculation
        /// </summary>
        private ICalculationService m_calculationService = null;

        /// <summary>
        ///     Initialize the <see cref="m_calculationService"/> and add it as a listener of any events inside the calculation service.
        /// </summary>
        public CalculationCommand()
        { 
            // The service may be absent; in that case CanExecute always returns false, so Execute
            // is never reached through a binding.
            this.m_calculationService = ApplicationServices.getService<ICalculationService>();
            if (this.m_calculationService != null)
                this.m_calculationService.attach(this);
        }

        /// <summary>
        ///     Indicates the ability to execute the <see cref="CalculationCommand"/> in case the servie is not busy or the calculation result is valid configured.
        /// </summary>
        /// <param name="parameter">optional parameter</param>
        /// <returns>true or false, indicates the ability to execute the calculation</returns>
        public bool CanExecute(object parameter)
        {
            // Stays true; the outcome is decided by the early returns in the switch.
            bool hasResults = true;

            
            // A busy service or a missing position disables the command, so a second start cannot
            // be issued while a calculation runs.
            if (this.m_calculationService != null && !this.m_calculationService.IsBusy && this.m_calculationService.Position != null)
            {
                // Each application type keeps its input check in its own result object, so only
                // that object's IsInputValid is tested.
                switch ((this.m_calculationService.Position.ConstructiveSpec.ApplicationTyp))
                {
                    case EApplicationTyp.EVNODOR:
                    case EApplicationTyp.HPA:
                    case EApplicationTyp.HLA:
                        if (this.m_calculationService.Position.Results == null || !this.m_calculationService.Position.Results.IsInputValid)
                            return false;
                        break;
                    // DSTV shares the HSCB result set.
                    case EApplicationTyp.HSCB:
                    case EApplicationTyp.DSTV:
                        if (this.m_calculationService.Position.ResultsHSCB == null || !this.m_calculationService.Position.ResultsHSCB.IsInputValid)
                            return false;
                        break;
                    case EApplicationTyp.HSCC:
                        if (this.m_calculationService.Position.ResultsHSCC == null || !this.m_calculationService.Position.ResultsHSCC.IsInputValid)
                            return false;
                        break;
                }
                return hasResults;
            }

            return false;
        }

        /// <summary>
        ///     Execute the <see cref="CalculationCommand"/> will update the command <see cref="PositionApplyCommand"/>, to update the current data and start the calculation service.
        /// </summary>
        /// <param name="parameter">optional parameter</param>
        public void Execute(object parameter)
        {
            ((PositionApplyCommand)(CommandProvider.cmdApply)).SetSilence(true);

            // Apply runs silent first, so the current position is stored without an overwrite
            // prompt before the calculation reads it.
            CommandProvider.cmdApply.Execute(parameter);
            // Clears the user selection before starting, so the run begins with an empty
            // selection.
            this.m_calculationService.Position.UserSelection = "";
            this.m_calculationService.Start();
        }
         
        /// <summary>
        ///     Implementation of the <see cref="ICalculationCalculatedListener">ICalculationCalculatedListener/</see>  listener. This method will be invoked by the <see cref="ICalculationService">ICalculationService</see> in case of finishing the calculation.
        /// </summary>
        /// <param name="sender">the calling service</param>
        /// <param name="result">the result of the calculation</param>
        public void OnCalculated(object sender, IResults result)
        {
            // Finishing a run frees the service, so the command may become executable again.
            if (this.CanExecuteChanged != null) this.CanExecuteChanged(sender, EventArgs.Empty);
        }

        /// <summary>
        ///     Implementation of the <see cref="ICalculationStartedListener">ICalculationStartedListener/</see> listener. This method will be invoked by the <see cref="ICalculationService">ICalculationService</see> in case of starting the calculation.
        /// </summary>
        /// <param name="sender">the calling service</param>
        /// <param name="e">any pararmeter</param>
        public void OnStarted(object sender, EventArgs e)
        {
            // A started run makes the service busy, and this notification lets the bound controls
            // disable themselves.
            if (this.CanExecuteChanged != null) this.CanExecuteChanged(sender, EventArgs.Empty);
        }

        /// <summary>
        ///     Implementation of the <see cref="ICalculationClearedListener">ICalculationClearedListener/</see> listener. This method will be invoked by the <see cref="ICalculationService">ICalculationService</see> in case after clearing the calulation results, because of changing the input data.
        /// </summary>
        /// <param name="sender">the calling service</param>
        /// <param name="e">any parameter</param>
        public void OnCleared(object sender, EventArgs e)
        {
            // Cleared results can change the outcome of IsInputValid, so the state is queried
            // again.
            if (this.CanExecuteChanged != null) this.CanExecuteChanged(sender, EventArgs.Empty);
        }

    }
}
