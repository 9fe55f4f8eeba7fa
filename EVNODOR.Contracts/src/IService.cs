using HDFrame.Common;
using System;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Service contract for classes
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IService : HDFrame.Common.IService, IDisposable
    {
        #region Methods

        /// <summary>
        /// The event do nothing here. Created service should use abstract <see cref="HDFrame.Common.Service"/>
        /// </summary>
        /// <param name="sender">Service creator</param>
        void OnApplicationServiceLoadFinished(IApplicationService sender);

        #endregion
    }
}
