using HDFrame.Common;

namespace EVNODOR.Contracts
{
    public interface ICrackwidth
    {
        /// <summary>
        /// internal lever arm for service load [mm]
        /// </summary>
        double Zedperm { get; set; }
        /// <summary>
        /// design load for rare load combination
        /// </summary>
        double Fedperm { get; set; }
        /// <summary>
        /// Hed.rqd for rare load combination
        /// </summary>
        double Hedperm { get; set; }
        /// <summary>
        /// crack width[mm]
        /// </summary>
        double Wk { get; set; }
        /// <summary>
        /// max allowable spacing[mm]
        /// </summary>
        double Dslim { get; set; }
        /// <summary>
        /// max allowable spacing[mm²]
        /// </summary>
        double DAlim { get; set; }
        /// <summary>
        /// provided stirrup area[mm²]
        /// </summary>
        double AsHSCvorh { get; set; }
        /// <summary>
        /// stress range of reinforcement stirrup [N/mm²]
        /// </summary>
        double SigmaS { get; set; }
        /// <summary>
        /// fcteff is the effective tensile strength of the concrete used in the crack width proof.
        /// </summary>
        double fcteff { get; set; }
        /// <summary>
        /// Sicherheitsfaktor [\]
        /// </summary>
        double Beta { get; set; }
        /// <summary>
        /// Crack width comment
        /// </summary>
        string Comment { get; set; }
        /// <summary>
        /// IsFailed is set by Verification; Clear resets the values before a new run.
        /// </summary>
        bool IsFailed { get; }
        void Clear();
        bool Verification();
    }
}
