/*
 * Holds the intermediate design values of a calculation as mutable doubles: material strengths,
 * head dimensions, cover values, effective depths and anchorage lengths. A column-head flag and an
 * application type go with them. CalculateConcrete and CalculateBewehrung of ICalculationBase
 * receive it together with the HSCB data and proof values.
 */
namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface to define the calculated parameters
    /// </summary>
    public interface ICalculatedParameter
    {
        double fck { get; set; }
        double fctm { get; set; }
        double fctk005 { get; set; }
        double fcd { get; set; }
        double fctd { get; set; }
        double fbd { get; set; }
        double fyk { get; set; }
        double fyd { get; set; }
        double headB { get; set; }
        double headL { get; set; }
        double ad1 { get; set; }
        double ad2 { get; set; }
        double ab1 { get; set; }
        double ab2 { get; set; }
        double Cmindur { get; set; }
        double deltaCdev { get; set; }
        double CvBst { get; set; }
        double CvEVNODORKopf { get; set; }
        double CvEVNODOR { get; set; }
        double CvEVNODORKopf_o { get; set; }
        double CvEVNODOR_o { get; set; }
        double d1 { get; set; }
        double aH { get; set; }
        double d { get; set; }
        double minDsLCol { get; set; }
        double lbrqdColL { get; set; }
        bool IsColumnHeadConnection { get; set; }
        /// <summary>
        /// EApplicationTyp has aliases that share values, so assigning Beam, for example, stores
        /// the same value as BeamSupport.
        /// </summary>
        EApplicationTyp ApplicationTyp { get; set; }
        /// <summary>
        /// clear the object
        /// </summary>
        void Clear();
    }
}
