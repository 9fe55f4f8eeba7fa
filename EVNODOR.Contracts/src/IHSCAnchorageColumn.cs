using System.Linq;

namespace EVNODOR.Contracts
{
    public interface IHSCAnchorageColumn
    {
        /// <summary>
        /// Minimum column width needed for anchoring in the column [mm].
        /// </summary>
        double Bcolmin { get; set; }
        /// <summary>
        /// Perpendicular distance from column's member to last stirrup [mm]
        /// </summary>
        double Hcolmin { get; set; }
        /// <summary>
        /// 1st. stirrup distance-minimum [mm]
        /// </summary>
        double DsLmin { get; set; }
        /// <summary>
        /// numeratur dist.
        /// (in case of more than 4 verticle anchors)
        /// </summary>
        double Rho1 { get; set; }
        /// <summary>
        /// numeratur dist.(horizonal stirrup length) [mm]
        /// </summary>
        double Rho2 { get; set; }
        /// <summary>
        /// External lever arm of horizontal stirrups [mm]
        /// </summary>
        double DeltaEsAs1 { get; set; }
        /// <summary>
        /// DeltaEsAs2 is the second lever arm term; Lbjefd is the required anchorage length.
        /// </summary>
        double DeltaEsAs2 { get; set; }
        double Lbjefd { get; set; }
        /// <summary>
        /// Min no.of horizontal stirrup rows
        /// </summary>
        double nSwefd_col { get; set; }
        /// <summary>
        /// Horizontal stirrup rows in shear column
        /// </summary>
        double nSwvorh_col { get; set; }
        /// <summary>
        /// Horizontal stirrup length column
        /// </summary>
        double Swcolks { get; set; }
        /// <summary>
        /// Sicherheitsfaktor [\]
        /// </summary>
        double Beta { get; set; }
        /// <summary>
        /// Comment and IsFailed report the result of Verification; Clear resets them.
        /// </summary>
        string Comment { get; set; }
        bool IsFailed { get; }
        void Clear();
        bool Verification();
    }
};
