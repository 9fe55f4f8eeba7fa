namespace EVNODOR.Contracts
{
    /// <summary>
    /// Base interface for the listeners of the calculation service
    /// </summary>
    public interface ICalculationServiceListener : IServiceListener
    {}
}
