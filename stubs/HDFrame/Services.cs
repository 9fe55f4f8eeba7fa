// Stand-in for the vendor's HDFrame framework (calculation service contract), written from its callers.
using System;

namespace HDFrame.Services
{
    public class CalculationEventArgs : EventArgs
    {
        public bool IsSuccessful { get; set; }
    }

    public interface ICalculationService
    {
        event EventHandler Started;
        event EventHandler<CalculationEventArgs> Calculated;
        event EventHandler Cleared;
    }
}
