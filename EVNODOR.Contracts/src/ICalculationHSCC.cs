using HDFrame.Common;
using System.Collections.Generic;
using System.ComponentModel;
namespace EVNODOR.Contracts
{
    /// <summary>
    /// ICalculationHSCC which deals with the HSCC calculation
    /// </summary>
    public interface ICalculationHSCC : ICalculationBase,INotifyPropertyChanged
    {
        /// <summary>
        /// usable HSCC results collection
        /// </summary>
        List<IResultsHSCC> SuitableResults { get;set; }
        /// <summary>
        /// Available HSCC data collection
        /// </summary>
        List<IHSCC_Data> AvailableHSCC { get; set; }
        /// <summary>
        /// Available HSCB data collection
        /// </summary>
        List<IHSCB_Data> AvailableHSCB { get; set; }
    }
}
