/*
 * Holds the section and hole-pattern dimensions of one connection as plain settable values,
 * together with a list of points and three name strings. Clear returns the values to zero so the
 * same instance can be filled again.
 */
using devDept.Geometry;
using EVNODOR.Contracts;
using System.Collections.Generic;

namespace EVNODOR.Project
{
    [System.Serializable()]
    public class DSTVDimension : IDSTVDimension
    {
        #region IDSTVDimension Member

        public double Bc { get; set; }

        public double Hc { get; set; }

        public double Tc { get; set; }

        public double w1 { get; set; }

        public double w2 { get; set; }

        public double w3 { get; set; }

        public double e1 { get; set; }

        public double e2 { get; set; }

        public double e3 { get; set; }

        public double e4 { get; set; }

        public double u1 { get; set; }

        public double u2 { get; set; }

        public int row { get; set; }

        public int col { get; set; }

        public int M { get; set; }

        /// <summary>
        /// The list is held by reference, and it may be null.
        /// </summary>
        public IList<Point3D> hscbPts { get; set; }

        public double ht { get; set; }
        public double bt { get; set; }
        public double rt { get; set; }
        public double tw { get; set; }

        public double tf { get; set; }

        public string ConnectionName { get; set; }
        public string ProfilName { get; set; }
        public string SchraubenG { get; set; }

        /// <summary>
        /// Afterwards every numeric member is 0 and ConnectionName is an empty string rather than
        /// null.
        /// </summary>
        public void Clear()
        {
            Bc = 0.0;
            Hc = 0.0;
            Tc = 0.0;
            w1 = 0.0;
            w2 = 0.0;
            w3 = 0.0;
            e1 = 0.0;
            e2 = 0.0;
            e3 = 0.0;
            e4 = 0.0;
            u1 = 0.0;
            u2 = 0.0;
            row = 0;
            col = 0;
            M = 0;
            // The existing list is emptied in place instead of being replaced, so anyone else
            // holding the same list sees it emptied too; a null list stays null.
            hscbPts?.Clear();
            ht = 0.0;
            bt = 0.0;
            rt = 0.0;
            tw = 0.0;
            tf = 0.0;
            ConnectionName = "";
        }

        #endregion
    }
}
