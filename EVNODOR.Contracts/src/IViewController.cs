using HDFrame.Common;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// View-Controller contract
    /// </summary>
    public interface IViewController : IService, HDFrame.Common.IViewController
    {
        #region Methods

        /// <summary>
        /// Enable / Disable ALL Cells...
        /// </summary>
        void Clear();

        #endregion
    }
}
