/*
 * A linear dimension entity that also carries a name string and a minimum and a maximum value.
 * Every constructor forwards to LinearDim. The three extra properties only read and write their
 * fields, which start as an empty name, MinVal 0 and MaxVal -1.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Runtime.Serialization;



namespace EVNODOR.Windows.Controls
{
    public class NamedLinearDim : LinearDim
    {
        private double minval = 0;
        private string nameprop = "";
        /// <summary>
        /// It starts at -1, below MinVal's default of 0, until a caller sets it.
        /// </summary>
        private double maxval = -1;

        protected NamedLinearDim(LinearDim another) : base(another)
        { }

        public NamedLinearDim(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public NamedLinearDim(Plane sketchPlane, Point2D extLine1, Point2D extLine2, Point2D dimLinePos, double textHeight) : base(sketchPlane, extLine1, extLine2, dimLinePos, textHeight) { }

        public NamedLinearDim(Plane dimPlane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, double textHeight) : base(dimPlane, extLine1, extLine2, dimLinePos, textHeight) { }

        public string NameProp
        {
            get { return nameprop; }
            set { nameprop = value; }
        }

        public double MinVal
        {
            get { return minval; }
            set { minval = value; }
        }

        public double MaxVal
        {
            get { return maxval; }
            set { maxval = value; }
        }

    }
}
