/*
 * A listener callback that receives the sender and an IResults object.
 */
namespace EVNODOR.Contracts
{
    public interface ICalculationCalculatedListener : ICalculationServiceListener,IServiceListener
    {
        void OnCalculated(object sender, IResults result);
    }
}
