using HDFrame.Common;
using System.Collections.Generic;
using System.ComponentModel;
namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface of ICalculationHSCB which deals with the HSCB calculation
    /// </summary>
    public interface ICalculationHSCB : ICalculationBase,INotifyPropertyChanged
    {
        /// <summary>
        /// usable HSCB results collection
        /// </summary>
        List<IResultsHSCB> SuitableResults { get; set; }
        /// <summary>
        /// Available HSCB parameters collection
        /// </summary>
        List<IHSCB_Data> AvailableHSCB { get; set; }
        /// <summary>
        /// Logic to calculation HSCB until capacity rate reaches 100(i.e.,failed)
        /// </summary>
        /// <param name="muff">Muff parameter object</param>
        /// <returns>true if capacity rate is same as 100 {otherwise returns false}</returns>
        bool CalculateMuffe(IMuffen_Data muff);
        /// <summary>
        /// Logic to calculation HSCB until capacity rate reaches 100(i.e.,failed)
        /// </summary>
        /// <param name="bolt">Bolt parameter object</param>
        /// <returns>true if capacity rate is same as 100 {otherwise returns false}</returns>
        bool CalculateBolt(IBolt_Data bolt);
    }
}
