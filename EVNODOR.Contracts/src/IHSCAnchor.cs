using System.Collections.Generic;
using System.ComponentModel;
using HDFrame.Data;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Catalogue data for one anchor type: head size, spacings and minimum dimensions.
    /// </summary>
    public interface IHSCAnchor : INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// EVNODORAnchor type
        /// </summary>
        EAnchorType AnchorType { get; set; }
        /// <summary>
        /// Thread screw to be used in screw [mm]
        /// </summary>
        double Thread { get; set; }
        /// <summary>
        /// Material for screw
        /// </summary>
        string Material { get; set; }
        /// <summary>
        /// Read only; it is derived from the anchor data.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Ankerfläche (geplättete Bruttofläche)
        /// </summary>
        double Akn { get; set; }
        /// <summary>
        /// Hammerkopfabmessung Breite
        /// </summary>
        double G_EVNODOR { get; set; }
        /// <summary>
        /// Hammerkopfabmessung Tiefe
        /// </summary>
        double F_EVNODOR { get; set; }
        /// <summary>
        /// Hammerkopfabmessung Höhe
        /// </summary>
        double H_EVNODOR { get; set; }
        /// <summary>
        /// Klemmlänge C
        /// </summary>
        double C_EVNODOR { get; set; }
        /// <summary>
        /// Further head and clamping dimensions of the anchor.
        /// </summary>
        double E_EVNODOR { get; set; }
        double A_EVNODOR { get; set; }
        double Dswv { get; set; }
        /// <summary>
        /// bending radius [mm]
        /// </summary>
        double L3 { get; set; }
        /// <summary>
        /// Mindestabstand zweier EVNODOR-S Anker voneinander
        /// </summary>
        double HzubK { get; set; }
        /// <summary>
        /// Mindestabstand zum Tragelement (Stütze)
        /// </summary>
        double HzubM { get; set; }
        /// <summary>
        /// Another minimum distance, next to HzubK and HzubM.
        /// </summary>
        double HzubN { get; set; }
        /// <summary>
        /// Not berechnet (assumption)
        /// </summary>
        double Dswcol { get; set; }
        /// <summary>
        /// EVNODORAnker
        /// </summary>
        double Tm { get; set; }

        /// <summary>
        /// Lm is a length given together with Tm.
        /// </summary>
        double Lm { get; set; }
        /// <summary>
        /// Not berechnet (assumption)
        /// </summary>
        double Length { get; set; }

        /// <summary>
        /// Minimum dimensions looked up by a string key.
        /// </summary>
        Dictionary<string, double> MinBcDict { get; set; }
        /// <summary>
        /// Not berechnet (assumption)
        /// </summary>
        Dictionary<string, double> MinLcDict { get; set; }
        /// <summary>
        /// Not berechnet (assumption)
        /// </summary>
        Dictionary<string, double> MinBcolDict { get; set; }
        /// <summary>
        /// Not berechnet (assumption)
        /// </summary>
        
        Dictionary<string, double> MinHcolDict { get; set; }
        /// <summary>
        /// Minimum width and height for beams, kept apart from the column values.
        /// </summary>
        Dictionary<string,double> MinBcbeamDict { get; set; }
        Dictionary<string,double> MinHcbeamDict { get; set; }
        double DsLcol { get; set; }
        /// <summary>
        /// Comparison of values against another anchor, used in place of object.Equals.
        /// </summary>
        bool Equals(IHSCAnchor obj);
    }
}
