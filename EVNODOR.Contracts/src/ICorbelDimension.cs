using HDFrame.Common;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Holds the results of the corbel dimension proof; Verification fills IsFailed and Comment.
    /// </summary>
    public interface ICorbelDimension
    {
        /// <summary>
        /// minimum consol depth to fullfill horizontal prestressing
        /// </summary>
        double Bcerf { get; set; }
        /// <summary>
        /// minimum consol height to fullfill horizontal prestressing
        /// </summary>
        double Hcerf { get; set; }
        /// <summary>
        /// Inner lever arm.(lever arm of tension anchors)[mm]
        /// </summary>
        double zbEVNODOR { get; set; }
        /// <summary>
        /// number of EVNODOR Rows count
        /// </summary>
        int nHSCvorh { get; set; }
        /// <summary>
        /// L1col > HLcol + 40 ? 2 : 1[DIBT Pos 2.1.1.1.4 (Seite 1/11)]
        /// </summary>
        int nEVNODOR1 { get; set; }
        /// <summary>
        /// nEVNODOR1 + 1[DIBt Pos 2.2.1 (Seite 3/11)]
        /// </summary>
        int nEVNODOR2 { get; set; }
        /// <summary>
        /// Sicherheitsfaktor [\]
        /// </summary>
        double Beta { get; set; }
        /// <summary>
        /// Comment for Corbel dimension
        /// </summary>
        string Comment { get; set; }
        /// <summary>
        /// true/false to check the Corbel dimension is failed
        /// </summary>
        bool IsFailed { get; }
        /// <summary>
        /// clear the object
        /// </summary>
        void Clear();
        /// <summary>
        /// verification method to comput the Corbel dimension
        /// </summary>
        /// <returns></returns>
        bool Verification();
    }
}
