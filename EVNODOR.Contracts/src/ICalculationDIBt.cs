using System.Collections.Generic;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface of ICalculationDIBt which deals with the anchor calculation
    /// </summary>
    public interface ICalculationDIBt : ICalculationBase, INotifyPropertyChanged
    {
        /// <summary>
        /// usable results collection
        /// </summary>
        List<IResults> SuitableResults { get; set; }
        /// <summary>
        /// Available anchor collection
        /// </summary>
        List<IHSCAnchor> AvailableEVNODORAnchor { get; set; }
    }
}
