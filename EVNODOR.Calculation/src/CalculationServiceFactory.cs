using HDFrame.Common;

namespace EVNODOR.Calculation
{
    /// <summary>
    /// ServiceFactory for Calculationsservice
    /// </summary>
    public class CalculationServiceFactory : IServiceFactory
    {
        /// <summary>
        /// Create an ICalculationService instance.
        /// </summary>
        /// <returns>an ICalculationService instance</returns>
        public IService CreateService()
        {
            // A new, unloaded service; it has no engine or view controller until
            // OnApplicationServiceLoadFinished is called.
            return new CalculationService();
        }
    }

}
