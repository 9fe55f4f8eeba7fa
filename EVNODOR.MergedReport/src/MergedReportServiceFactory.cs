using HDFrame.Common;

namespace EVNODOR.MergedReport
{
    /// <summary>
    /// Factory for reading service.
    /// </summary>
    public class MergedReportServiceFactory : IServiceFactory
    {

        #region IServiceFactory メンバー

        /// <summary>
        /// Creates the service.
        /// </summary>
        /// <returns></returns>
        public IService CreateService()
        {
            // Each call creates an independent service with its own background worker.
            return new MergedReportService();
        }

        #endregion IServiceFactory メンバー
    }
}
