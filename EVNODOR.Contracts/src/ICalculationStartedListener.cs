/*
 * A listener callback that receives the sender and plain EventArgs when a calculation starts.
 */
using System;

namespace EVNODOR.Contracts
{
    public interface ICalculationStartedListener:ICalculationServiceListener,IServiceListener
    {
        void OnStarted(object sender, EventArgs e);
    }
}
