/*
 * A listener callback that receives the sender and plain EventArgs when a calculation is cleared.
 */
using HDFrame.Common;
using System;

namespace EVNODOR.Contracts
{
    public interface ICalculationClearedListener : ICalculationServiceListener, IServiceListener
    {
        void OnCleared(object sender, EventArgs e);
    }
}
