namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface for a service that listeners can be attached to
    /// </summary>
    /// <typeparam name="ServiceListener">listener type</typeparam>
    public interface IAttachableService<ServiceListener> : IService where ServiceListener : IServiceListener
    {
        /// <summary>
        /// attach a listener to the service
        /// </summary>
        /// <param name="client">listener</param>
        /// <returns>true if the listener was attached</returns>
        bool attach(ServiceListener client);
        /// <summary>
        /// detach a listener from the service
        /// </summary>
        /// <param name="client">listener</param>
        /// <returns>true if the listener was detached</returns>
        bool detach(ServiceListener client);
    }
}
