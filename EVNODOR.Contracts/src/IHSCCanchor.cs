using System.Collections.Generic;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// The anchor dimensions used for HSCC, a smaller set than IHSCAnchor.
    /// </summary>
    public interface IHSCCanchor
    {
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
        /// Further anchor dimensions taken over from IHSCAnchor.
        /// </summary>
        double E_EVNODOR { get; set; }
        double Dswv { get; set; }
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
        /// Tm and Lm are taken over from IHSCAnchor.
        /// </summary>
        double Tm { get; set; }

        double Lm { get; set; }
        /// <summary>
        /// Minimum corbel dimensions looked up by a string key.
        /// </summary>
        Dictionary<string, double> MinBcDict { get; set; }
        Dictionary<string, double> MinLcDict { get; set; }
    }
}
