using EVNODOR.Contracts;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// The interface for factory service
    /// </summary>
    public interface IFactoryService:IService
    {
        /// <summary>
        /// create measurement property
        /// </summary>
        /// <typeparam name="MeasurementType">measurement type</typeparam>
        /// <param name="propertyName">property name</param>
        /// <returns>measurement property</returns>
        IMeasurementProperty<MeasurementType> createMeasurementProperty<MeasurementType>(string propertyName) where MeasurementType : HDFrame.Measurement.MeasurementBase,new();
        /// <summary>
        /// create design load interface from DL assembly
        /// </summary>
        /// <returns>design load interface</returns>
        IDesignLoad createDesignLoad();
        /// <summary>
        /// create EVNODOR anchor interface from DL assembly
        /// </summary>
        /// <returns>Anchor interface</returns>
        IHSCAnchor createEVNODORAnchor();
        /// <summary>
        /// create HSCC Data object from DL assembly
        /// </summary>
        /// <returns>IHSCC_Data object</returns>
        IHSCC_Data createHSCC();
        /// <summary>
        /// create IHSCB_Data object from DL assembly
        /// </summary>
        /// <returns>IHSCB_Data object</returns>
        IHSCB_Data createHSCB();
        /// <summary>
        /// create IMuffen_Data object from DL assembly
        /// </summary>
        /// <returns>IMuffen_Data object</returns>
        IMuffen_Data createMuff();
        /// <summary>
        /// create IBolt_Data object from DL assembly
        /// </summary>
        /// <returns>IBolt_Data object</returns>
        IBolt_Data createBolt();
        /// <summary>
        /// creat IResults object from DL assembly
        /// </summary>
        /// <returns>IResults object</returns>
        IResults createResults();
        /// <summary>
        /// create IResultsHSCB object from DL assembly
        /// </summary>
        /// <returns>IResultsHSCB object</returns>
        IResultsHSCB createResultsHSCB();
        /// <summary>
        /// create IResultsHSCC object from DL assembly
        /// </summary>
        /// <returns>IResultsHSCC object</returns>
        IResultsHSCC createResultsHSCC();
    }
}
