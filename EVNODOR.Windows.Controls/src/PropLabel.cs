/*
 * A leader-and-text label that also carries a NameProp string, empty by default. Both constructors
 * forward to LeaderAndText.
 */
using System.Runtime.Serialization;
using System.Drawing;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using devDept.Graphics;


namespace EVNODOR.Windows.Controls
{
    public class PropLabel : LeaderAndText
    {

        private string nameprop = "";
        public PropLabel(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public PropLabel(Point3D p, string text, Font textFont, Color textColor, Vector2D offset) : base(p, text, textFont, textColor, offset) { }



        //getter and setter properties
        public string NameProp
        {
            get { return nameprop; }
            set { nameprop = value; }
        }


    }
}
