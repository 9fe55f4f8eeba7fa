using System;

using System.Windows.Input;

using EVNODOR.Contracts;
using EVNODOR.Services;

namespace EVNODOR.Windows.Commands
{
    /// <summary>
    /// Applies the current position silently, then shows the combined report; it is disabled while
    /// no report service is set.
    /// </summary>
    internal class MergeReportCommand : ICommand
    {
        /// <summary>
        ///     Indicates state of the ability to execute the <see cref="MergeReportCommand"/>
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Null when the service lookup returned nothing; CanExecute then returns false.
        /// </summary>
        private IMergedReportService m_mergedReportService = null;

        /// <summary>
        ///     Constructor of the class <c>MergeReportCommand</c>
        /// </summary>
        protected MergeReportCommand()
        {
        }

        /// <summary>
        ///     Constructor of the class <c>MergeReportCommand</c>
        /// </summary>
        /// <param name="mergedPrintingService">the service for merged printing</param>
        public MergeReportCommand(IMergedReportService mergedPrintingService)
            : this()
        {
            this.MergedPrintingService = mergedPrintingService;
        }

        public IMergedReportService MergedPrintingService
        {
            get { return this.m_mergedReportService; }
            set
            {
                // Raises CanExecuteChanged only on a real change, since availability depends only
                // on whether the service is null.
                if (value != this.MergedPrintingService)
                {
                    this.m_mergedReportService = value;
                    this.fireCanExecuteChanged();
                }
            }
        }

        /// <summary>
        ///     Indicates the ability to execute the <c>MergeReportCommand</c>, it will be able to execute, in case the <see cref="IMergedReportService">IMergedReportService</see> is not null.
        /// </summary>
        /// <param name="parameter">optional parameter</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            return this.MergedPrintingService != null;
        }

        /// <summary>
        ///     Execute the <c>MergeReportCommand</c> will update the <see cref="PositionApplyCommand"/>  current data and show the the report via <see cref="IMergedReportService">IMergedReportService</see>
        /// </summary>
        /// <param name="parameter">optional parameter</param>
        public void Execute(object parameter)
        {
            ((PositionApplyCommand)(CommandProvider.cmdApply)).SetSilence(true);
            // The position is stored first so the report includes the latest input; silence
            // suppresses the overwrite prompt.
            CommandProvider.cmdApply.Execute(parameter);
            // The meaning of the false argument is defined by the report service.
            this.MergedPrintingService.Show(false);
        }

        /// <summary>
        ///     Fires the state of execution change with <see cref="EventArgs.Empty">EventArgs.Empty</see>
        /// </summary>
        private void fireCanExecuteChanged()
        {
            if (this.CanExecuteChanged != null) this.CanExecuteChanged(this, EventArgs.Empty);
        }
    }
}
