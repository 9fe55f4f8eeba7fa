using HDFrame.Data;
using HDFrame.Measurement;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Construction settings: exposure class, concrete, cover, anchor types and reinforcement
    /// spacings.
    /// </summary>
    public interface IConstructiveSpec: INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// Application typ [Corbel|FrameCorner|BeamSupport|SlabSupport|BoltConnect|SteelCorbel|DSTV].
        /// </summary>
        EApplicationTyp ApplicationTyp { get; set; }
        /// <summary>
        /// Expositionsklasse [X0|XC1|XC2|XC3|XC4|XD1|XD2|XD3|XS1|XS2|XS3].
        /// </summary>
        EExposureClass Expositionsklasse { get;set; }
        /// <summary>
        /// Schalungshilfsmittel [none|plastic nailing plate|Magnetic plate|Metal nailing plate].
        /// </summary>
        EFormworkAccessories FormworkAccessories { get; set; }
        /// <summary>
        /// Concrete Class i.e.,C25/30,C30/37,etc..<br/>
        /// Selected from configuration concrete nodes
        /// </summary>
        string Concrete { get; set; }
        /// <summary>
        /// Concrete Cover nominal [mm].
        /// </summary>
        IMeasurementProperty<Linear> Cnom { get; set; }
        /// <summary>
        /// Diameter of anchor [mm].
        /// </summary>
        IMeasurementProperty<Linear> DAnker { get;set; }
        /// <summary>
        /// Head anchor type i.e.,EVNODOR-H,EVNODOR-HD,etc.,.<br/>
        /// Selected from configuration anchor nodes
        /// </summary>
        string Head { get; set; }
        /// <summary>
        /// Corbel anchor type i.e.,EVNODOR-H,EVNODOR-HD,etc.,.<br/>
        /// Selected from configuration anchor nodes
        /// </summary>
        string CorbelType { get; set; }
        /// <summary>
        /// Whether arrangement is double corbel, usable for slab support(top).
        /// </summary>
        bool IsDoubleCorbel { get; set; }
        /// <summary>
        /// EVNODOR Layer.
        /// </summary>
        int EVNODORLayer { get; set; }
        /// <summary>
        /// Rissbreite [mm].
        /// </summary>
        double Wk { get; set; }
        /// <summary>
        /// EVNODOR-SD spacing for slab support [mm].
        /// </summary>
        IMeasurementProperty<Linear> Dsw { get; set; }
        /// <summary>
        /// Counts and diameter of the column reinforcement.
        /// </summary>
        int ColReCount1 { get; set; }
        int ColReCount2 { get; set; }
        IMeasurementProperty<Linear> ColReDs { get; set; }
        /// <summary>
        /// EVNODOR-S spacing [mm].
        /// </summary>
        IMeasurementProperty<Linear> Sw { get; set; }
        /// <summary>
        /// Spacing for the shear reinforcement, set apart from Sw.
        /// </summary>
        IMeasurementProperty<Linear> SwShear { get; set; }
        /// <summary>
        /// bedingung[I-III].
        /// </summary>
        int BondCondition { get; set; }
        /// <summary>
        /// Reduced delta Cdev (lateral concrete cover) [mm].
        /// </summary>
        int ReducedDeltaCdev { get; set; }
        /// <summary>
        /// Read only; it is derived from the other settings and cannot be set.
        /// </summary>
        double MinCvBst { get; }
        /// <summary>
        /// Whether consol with this parameter is obstructed bearing
        /// </summary>
        bool IsObstructedBearing { get; set; }
        /// <summary>
        /// Whether the corbel stirrups are placed apart from the other reinforcement.
        /// </summary>
        bool SeparateCorbelStirrup { get; set; }
        /// <summary>
        /// Whether consol with elastomerlager
        /// </summary>
        bool UseElastomerlager { get; set; }
        /// <summary>
        /// Number of EVNODOR anchors provided.
        /// </summary>
        int EVNODORProvNum { get; set; }

        /// <summary>
        /// Max Bearing pressure
        /// </summary>
        IMeasurementProperty<Distributedload> MaxBearingPressure { get; set; }

        /// <summary>
        /// ScrewClass
        /// </summary>
        string ScrewClass { get; set; }


        /// <summary>
        /// Comparison of values against another specification, used in place of object.Equals.
        /// </summary>
        bool Equals(IConstructiveSpec obj);
    }
}
