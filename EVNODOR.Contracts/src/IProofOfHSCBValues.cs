namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface to define the HSCB proof parameters
    /// </summary>
    public interface IProofOfHSCBValues
    {
        /// <summary>
        /// local compression of the concrete with fbd, fcd
        /// </summary>
        IConcreteCcompressionFailure ConcreteCompressionFailV { get; }
        /// <summary>
        /// Anchorage Failure Horizontal direction
        /// </summary>
        IHSCAnchorageCoebel EVNODORAnchorageH { get; }
        /// <summary>
        /// Anchorage Failure Vertical direction
        /// </summary>
        IHSCAnchorageColumn EVNODORAnchorageV { get; }
        /// <summary>
        /// Corbel dimension calulatation parameters
        /// </summary>
        ICorbelDimension CorbelDimension { get; }
        /// <summary>
        /// Crack width
        /// </summary>
        ICrackwidth Crackwidth { get; }
        /// <summary>
        /// Clear all the HSCB Proof parameters values
        /// </summary>
        void Clear();
        /// <summary>
        /// Method to check suitablity of given entries
        /// </summary>
        /// <returns>true if entries are success</returns>
        bool Verification();
    }
}
