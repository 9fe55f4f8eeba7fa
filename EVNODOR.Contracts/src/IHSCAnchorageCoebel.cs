namespace EVNODOR.Contracts
{
    /// <summary>
    /// Provides the EVNODOR anchorage in horizontal level
    /// </summary>
    public interface IHSCAnchorageCoebel
    {
        /// <summary>
        /// Zed is the design tensile force taken by the anchors in the corbel.
        /// </summary>
        double Zed { get; set; }
        /// <summary>
        /// Depth of the member in n1-Direction [mm]
        /// </summary>
        double bc1 { get; set; }
        /// <summary>
        /// Height of the member in n2-Direction [mm]
        /// </summary>
        double dc1 { get; set; }
        /// <summary>
        /// Depth of the member in n1-Direction [mm]
        /// </summary>
        double bc2 { get; set; }
        /// <summary>
        /// Height of the member in n2-Direction [mm]
        /// </summary>
        double dc2 { get; set; }
        /// <summary>
        /// System dimension of the corbel area cone area Ac,0 in accordance with 10.7.2.(2). [mm²]
        /// </summary>
        double Ac0 { get; set; }
        /// <summary>
        /// System surface of the base area Ac,0 of the total cone area (exakt) in accordance with equations (10.43) and (10.44) [mm²]
        /// </summary>
        double Ac1 { get; set; }
        /// <summary>
        /// Design compressive strength of the concrete used in this proof.
        /// </summary>
        double _fcd { get; set; }
        /// <summary>
        /// Minumum width of corbel in n1-direction (edge-distance in DIN1045-1) [mm]
        /// </summary>
        double lb { get; set; }
        /// <summary>
        /// Minimum column width  in n2-direction [mm]
        /// </summary>
        double HL { get; set; }
        /// <summary>
        /// Corbel width [mm]
        /// </summary>
        double HB { get; set; }
        /// <summary>
        /// Zrd is the resistance compared with Zed; nHSCvorh is the number of anchors provided.
        /// </summary>
        double Zrd { get; set; }
        int nHSCvorh { get; set; }
        /// <summary>
        /// Min Corbel width [mm]
        /// </summary>
        double Bcmin { get; set; }
        /// <summary>
        /// Corbel depth [mm]
        /// </summary>
        double Lcmin { get; set; }
        /// <summary>
        /// Ue is the provided overlap; it must not be less than Uemin.
        /// </summary>
        double Ue { get; set; }
        double Uemin { get; set; }
        /// <summary>
        /// Lager width
        /// </summary>
        double AL { get; set; }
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
}
