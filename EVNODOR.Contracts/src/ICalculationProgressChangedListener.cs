using System.ComponentModel;
namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface to handle the process update by listener
    /// </summary>
    public interface ICalculationProgressChangedListener
    {
        /// <summary>
        /// Activates the listener progress changes with progress 
        /// </summary>
        /// <param name="sender">ICalculationService interface object</param>
        /// <param name="e">progress percentage</param>
        void OnProgressChanged(object sender, ProgressChangedEventArgs e);
    }
}
