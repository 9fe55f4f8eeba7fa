using HDFrame.Data;
using HDFrame.Measurement;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Geometry of the column and corbel; all lengths are measurement properties in mm.
    /// </summary>
    public interface IGeometry : INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// width of the support column [mm].
        /// </summary>
        IMeasurementProperty<Linear> Bcol {
            get;set;
        }
        /// <summary>
        /// height of the support column [mm].
        /// </summary>
        IMeasurementProperty<Linear> Hcol {
            get; set;
        }
        /// <summary>
        /// L1col and L2col are column lengths; the rule for nEVNODOR1 compares L1col with HLcol +
        /// 40.
        /// </summary>
        IMeasurementProperty<Linear> L1col {
            get; set;
        }
        IMeasurementProperty<Linear> L2col {
            get; set;
        }
        /// <summary>
        /// width of the corbel as supported member [mm].
        /// </summary>
        IMeasurementProperty<Linear> Bc {
            get; set;
        }
        /// <summary>
        /// projection of the corbel [mm].
        /// </summary>
        IMeasurementProperty<Linear> Lc {
            get; set;
        }
        /// <summary>
        /// height of the corbel [mm].
        /// </summary>
        IMeasurementProperty<Linear> Hc {
            get; set;
        }
        /// <summary>
        /// Projection above corbel [mm].
        /// </summary>
        IMeasurementProperty<Linear> Tj {
            get; set;
        }
        /// <summary>
        /// distance to the upper edge of the corbel,to anchor points. [mm].
        /// </summary>
        IMeasurementProperty<Linear> Rj {
            get; set;
        }
        /// <summary>
        /// distance to the upper edge of the corbel,to anchor points. [mm].
        /// </summary>
        IMeasurementProperty<Linear> Uj {
            get; set;
        }
        /// <summary>
        /// Further geometry values whose use depends on the application type.
        /// </summary>
        IMeasurementProperty<Linear> Ac {
            get; set;
        }
        IMeasurementProperty<Linear> Lsc {
            get; set;
        }
        IMeasurementProperty<Linear> Evnodor {
            get; set;
        }
        IMeasurementProperty<Linear> D_L {
            get; set;
        }
        IMeasurementProperty<Linear> A_L {
            get; set;
        }
        IMeasurementProperty<Linear> B_L {
            get; set;
        }
        /// <summary>
        /// Read only; it is derived from the other dimensions.
        /// </summary>
        bool IsShortCorbel { get; }
        IMeasurementProperty<Linear> A {
            get; set;
        }
        IMeasurementProperty<Linear> A_L2 {
            get; set;
        }
        /// <summary>
        /// TC and the BP, HP, TP values give the thickness and size of the plate.
        /// </summary>
        IMeasurementProperty<Linear> TC {
            get; set;
        }
        IMeasurementProperty<Linear> BP {
            get; set;
        }
        IMeasurementProperty<Linear> HP {
            get;set;
        }
        IMeasurementProperty<Linear> TP {
            get;set;
        }
        /// <summary>
        /// DeltaT for screw y axis direction [mm].
        /// </summary>
        IMeasurementProperty<Linear> DeltaT {
            get;set;
        }
        /// <summary>
        /// image path [router or support].<br/>
        /// This property is bind to concrete view static image source.
        /// </summary>
        string ImagePath { get; set; }

        /// <summary>
        /// Comparison of values against another geometry, used in place of object.Equals.
        /// </summary>
        bool Equals(IGeometry obj);
    }
}
