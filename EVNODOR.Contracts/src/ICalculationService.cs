/*
 * An attachable service for ICalculationServiceListener clients that runs calculations for one
 * Position through Start, Cancel, Clear and ShowResults. It reports IsBusy and IsSuccessful and
 * exposes the selected ICalculationBase core. It also holds the anchor, HSCC and HSCB lists and
 * gives access to the application service.
 */
using System.Collections.Generic;

using System.ComponentModel;
namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface with Calculation service related properties and methods
    /// </summary>
    public interface ICalculationService:IAttachableService<ICalculationServiceListener>,INotifyPropertyChanged
    {
        bool IsSuccessful { get; }
        void Start();
        bool IsBusy { get; }
        void Clear();
        void Cancel();
        void ShowResults();
        IPosition Position { get; }
        ICalculationBase SelectedCalculationCore { get; }

        IApplicationService GetApplicationService { get; }
        List<IHSCAnchor> AvailableEVNODORAnchor { get; set; }
        List<IHSCC_Data> AvailableHSCC { get; set; }
        List<IHSCB_Data> AvailableHSCB { get; set; }
    }
}
