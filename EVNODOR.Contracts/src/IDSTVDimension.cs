/*
 * Groups the dimensions of one DSTV connection as mutable values: doubles (Bc, Hc, Tc, w1 to w3,
 * e1 to e4, u1, u2, ht, bt, rt, tw, tf), the integers row, col and M, a list of devDept.Geometry
 * Point3D positions and three name strings. Clear resets them.
 */
using System.Collections.Generic;
using devDept.Geometry;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface to define the DSTV connection dimensions
    /// </summary>
    public interface IDSTVDimension
    {
        double Bc { get; set; }
        double Hc { get; set; }
        double Tc { get; set; }
        double w1 { get; set; }
        double w2 { get; set; }
        double w3 { get; set; }
        double e1 { get; set; }
        double e2 { get; set; }
        double e3 { get; set; }
        double e4 { get; set; }
        double u1 { get; set; }
        double u2 { get; set; }
        int row { get; set; }
        int col { get; set; }
        int M { get; set; }
        double ht { get; set; }
        double bt { get; set; }
        double rt { get; set; }
        double tw { get; set; }
        double tf { get; set; }
        IList<Point3D> hscbPts { get; set; }
        string ConnectionName { get; set; }
        string ProfilName { get; set; }
        string SchraubenG { get; set; }
        /// <summary>
        /// clear the object
        /// </summary>
        void Clear();
    }
}
