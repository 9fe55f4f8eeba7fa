namespace EVNODOR.Contracts
{
    /// <summary>
    /// Base interface for the listeners
    /// </summary>
    public interface IServiceListener
    {}
}
