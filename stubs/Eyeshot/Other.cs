// Stand-in for the devDept Eyeshot CAD/3D engine (namespaces devDept.Graphics, devDept.Eyeshot.Labels,
// devDept.Eyeshot.Translators, devDept.Serialization and the empty namespaces the callers import),
// written from the callers. Nothing is rendered; WriteAutodesk writes a text file naming the entities.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using devDept.Geometry;

namespace devDept.Graphics
{
    public enum shadowType { None, Realistic }

    /// <summary>A named material.</summary>
    public class Material
    {
        public string Name { get; set; }
        public Color Ambient { get; set; }
        public Color Diffuse { get; set; }
        public float Shininess { get; set; }
        public float Reflectivity { get; set; }
        public Bitmap TextureImage { get; set; }
        public double Density { get; set; }

        public Material(string name, Color diffuse) { Name = name; Diffuse = diffuse; Ambient = diffuse; }

        public Material(string name, Color ambient, Color diffuse, float shininess, float reflectivity, Bitmap texture)
        {
            Name = name; Ambient = ambient; Diffuse = diffuse; Shininess = shininess; Reflectivity = reflectivity; TextureImage = texture;
        }

        public override string ToString() { return Name; }
    }

    public static class RenderContextUtility
    {
        public static System.Drawing.Point ConvertPoint(System.Windows.Point p) { return new System.Drawing.Point((int)Math.Round(p.X), (int)Math.Round(p.Y)); }
    }
}

namespace devDept.Eyeshot.Labels
{
    /// <summary>A label shown over the viewport.</summary>
    [Serializable]
    public abstract class Label
    {
        protected Label() { }
        protected Label(SerializationInfo info, StreamingContext context) { }

        public bool Selectable { get; set; } = true;
        public bool Selected { get; set; }
        public Point3D AnchorPoint { get; set; }
    }

    /// <summary>A text with a leader line from an anchor point, offset in pixels.</summary>
    [Serializable]
    public class LeaderAndText : Label
    {
        public LeaderAndText(Point3D anchorPoint, string text, Font font, Color color, Vector2D offset)
        {
            AnchorPoint = anchorPoint == null ? null : (Point3D)anchorPoint.Clone();
            Text = text;
            Font = font;
            Color = color;
            Offset = offset == null ? new Vector2D(0, 0) : (Vector2D)offset.Clone();
        }

        public LeaderAndText(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public string Text { get; set; }
        public Font Font { get; set; }
        public Color Color { get; set; }
        public Color FillColor { get; set; } = Color.White;
        public Vector2D Offset { get; set; }
        public ContentAlignment Alignment { get; set; } = ContentAlignment.BottomLeft;

        public override string ToString() { return Text; }
    }
}

namespace devDept.Eyeshot.Translators
{
    /// <summary>Parameters of the DWG/DXF writer.</summary>
    public class WriteAutodeskParams
    {
        public WriteAutodeskParams(Model model, object drawings = null, bool autoSize = false, bool writeSolidTriFaces = false, double tolerance = 1d)
        {
            Model = model; Drawings = drawings; AutoSize = autoSize; WriteSolidTriFaces = writeSolidTriFaces; Tolerance = tolerance;
        }

        public Model Model { get; private set; }
        public object Drawings { get; private set; }
        public bool AutoSize { get; private set; }
        public bool WriteSolidTriFaces { get; private set; }
        public double Tolerance { get; private set; }
    }

    /// <summary>DWG/DXF writer. Stand-in: writes a plain text file listing the layers and entities.</summary>
    public class WriteAutodesk : WorkUnit
    {
        public WriteAutodesk(WriteAutodeskParams parameters, string fileName) { Parameters = parameters; FileName = fileName; }

        public WriteAutodeskParams Parameters { get; private set; }
        public string FileName { get; private set; }

        protected internal override void DoWork(Model model)
        {
            // Of the parameters, only Model is read here: Drawings, AutoSize, WriteSolidTriFaces
            // and Tolerance are ignored in this stub, unlike Eyeshot, whose writer uses these
            // settings to shape the DWG or DXF file it writes.
            var m = Parameters?.Model ?? model;
            var sb = new StringBuilder();
            sb.AppendLine("Eyeshot stand-in export (not a real DWG/DXF): " + Path.GetFileName(FileName));
            if (m != null)
            {
                sb.AppendLine("Layers:");
                foreach (var l in m.Layers) sb.AppendLine("  " + l.Name + (l.Visible ? "" : " (hidden)"));
                sb.AppendLine("Blocks:");
                foreach (var b in m.Blocks) sb.AppendLine("  " + b.Name + ": " + b.Entities.Count + " entities");
                sb.AppendLine("Entities: " + m.Entities.Count);
                foreach (var e in m.Entities) sb.AppendLine("  " + e);
            }
            File.WriteAllText(FileName, sb.ToString());
        }
    }
}
