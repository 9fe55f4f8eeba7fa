using System.ComponentModel;
using HDFrame.Common;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface to Specify the calculation common properties and methods
    /// </summary>
    public interface ICalculationBase:INotifyPropertyChanged
    {
        /// <summary>
        /// Busy status
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Status of calculation whether it is successful
        /// </summary>
        bool IsSuccessful { get; }

        /// <summary>
        /// Event to Cancel the Worker
        /// </summary>
        void Cancel();

        /// <summary>
        /// Clear all related values, collection and status
        /// </summary>
        void Clear();

        /// <summary>
        /// Calculation depends upon its position
        /// </summary>
        /// <param name="position">position value</param>
        void Calculate(IPosition position);
        /// <summary>
        /// Calculate concrete capacity parameters like A0,A1fbd,fcd value.
        /// </summary>
        /// <param name="VCALPAR">ICalculatedParameter interface objecyts</param>
        /// <param name="hscb">IHSCB_Data interface object</param>
        /// <param name="VProofValues">IProofOfHSCBValues interface object</param>
        void CalculateConcrete(ICalculatedParameter VCALPAR,IHSCB_Data hscb,IProofOfHSCBValues VProofValues);

        /// <summary>
        /// Calculate stirrup F1 and R1
        /// </summary>
        /// <param name="VCALPAR">ICalculatedParameter interface objecyts</param>
        /// <param name="hscb">IHSCB_Data interface object</param>
        /// <param name="VProofValues">IProofOfHSCBValues interface object</param>
        /// <param name="rqdAsw1"> required Asw1 value</param>
        /// <param name="rqdAsw2Zug">required Asw2 tension value</param>
        /// <param name="rqdAsw2Druck">required Asw2 compression value</param>
        void CalculateBewehrung(ICalculatedParameter VCALPAR,IHSCB_Data hscb,IProofOfHSCBValues VProofValues,double rqdAsw1 = 0.0,double rqdAsw2Zug = 0.0,double rqdAsw2Druck = 0.0);
        /// <summary>
        /// Calculate the bearing pressure of the bolt
        /// </summary>
        /// <param name="bolt">IBolt_Data interface object</param>
        /// <param name="hscb">IHSCB_Data interface object</param>
        /// <param name="VProofValues">IProofOfHSCBValues interface object</param>
        void CalculateLochleibung(IBolt_Data bolt, IHSCB_Data hscb,IProofOfHSCBValues VProofValues);

        /// <summary>
        /// Punching proof for the bolt together with the HSCB.
        /// </summary>
        void CalculateDurchstanz(IBolt_Data bolt, IHSCB_Data hscb, IProofOfHSCBValues VProofValues);
    }
}
