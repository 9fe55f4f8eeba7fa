namespace EVNODOR.Contracts
{
    /// <summary>
    /// Proof of local concrete pressure: Fed is compared with FRdLP, which depends on the loaded
    /// area Ac0LP and the design area Ac1LP.
    /// </summary>
    public interface IConcreteCcompressionFailure
    {
        /// <summary>
        /// is to check the given inputs
        /// </summary>
        bool Relevant { get; set; }
        /// <summary>
        /// local pressure in the face of the concrete member [kN]
        /// </summary>
        double Fed { get; set; }
        /// <summary>
        /// Rd of local pressure
        /// </summary>
        double FRdLP { get; set; }
        /// <summary>
        /// loading area [mm²]
        /// </summary>
        double Ac0LP { get; set; }
        /// <summary>
        /// design area
        /// </summary>
        double Ac1LP { get; set; }
        /// <summary>
        /// l/b
        /// l-length of the supported edge [mm]
        /// b-depth of the head almost parallel to the edge [mm]
        /// </summary>
        double AL1 { get; set; }
        /// <summary>
        /// bc/b;
        /// bc-column width [mm]
        /// b-depth of the head almost parallel to the edge [mm]
        /// </summary>
        double BL1 { get; set; }
        /// <summary>
        /// Sicherheitsfaktor [\]
        /// </summary>
        double Beta { get; set; }
        /// <summary>
        /// local compression comment
        /// </summary>
        string Comment { get; set; }
        /// <summary>
        /// check if this local compression proof not success. [true|false]
        /// </summary>
        bool IsFailed { get;}
        /// <summary>
        /// clear the object
        /// </summary>
        void Clear();
        /// <summary>
        /// Method to check the local concrete compression
        /// </summary>
        /// <returns></returns>
        bool Verification();
    }
}
