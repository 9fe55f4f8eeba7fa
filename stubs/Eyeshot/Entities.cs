// Stand-in for the devDept Eyeshot CAD/3D engine (namespace devDept.Eyeshot.Entities), written from the callers.
// Entities keep their data (points, vertices, colour, layer, material, entity data); transformations are
// really applied to the points. Solid modelling (boolean cuts, sections, sweeps) is approximated plainly:
// see the remarks on each member. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum colorMethodType { byLayer, byEntity }

    /// <summary>Base of all drawable entities.</summary>
    [Serializable]
    public abstract class Entity : ICloneable
    {
        protected Entity() { }

        protected Entity(Entity another)
        {
            Color = another.Color;
            ColorMethod = another.ColorMethod;
            LayerName = another.LayerName;
            LineWeight = another.LineWeight;
            MaterialName = another.MaterialName;
            EntityData = another.EntityData;
            Selectable = another.Selectable;
            Visible = another.Visible;
        }

        protected Entity(SerializationInfo info, StreamingContext context) { }

        public Color Color { get; set; } = Color.Black;
        public colorMethodType ColorMethod { get; set; } = colorMethodType.byLayer;
        public string LayerName { get; set; } = "Default";
        public float LineWeight { get; set; } = 1f;
        public string MaterialName { get; set; }
        public object EntityData { get; set; }
        public bool Selectable { get; set; } = true;
        public bool Selected { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>The point objects that make up the entity; transformations move these in place.</summary>
        protected internal abstract IEnumerable<Point3D> ControlPoints { get; }

        public Point3D BoxMin
        {
            get
            {
                var pts = ControlPoints.ToList();
                if (pts.Count == 0) return null;
                return new Point3D(pts.Min(p => p.X), pts.Min(p => p.Y), pts.Min(p => p.Z));
            }
        }

        public Point3D BoxMax
        {
            get
            {
                var pts = ControlPoints.ToList();
                if (pts.Count == 0) return null;
                return new Point3D(pts.Max(p => p.X), pts.Max(p => p.Y), pts.Max(p => p.Z));
            }
        }

        public virtual void TransformBy(Transformation transform)
        {
            foreach (var p in ControlPoints) p.TransformBy(transform);
        }

        public void Translate(double dx, double dy, double dz = 0) { TransformBy(new Translation(dx, dy, dz)); }
        public void Translate(Vector3D v) { TransformBy(new Translation(v.X, v.Y, v.Z)); }
        public void Rotate(double angleInRadians, Vector3D axis) { TransformBy(new Rotation(angleInRadians, axis)); }
        public void Rotate(double angleInRadians, Vector3D axis, Point3D center) { TransformBy(new Rotation(angleInRadians, axis, center)); }

        /// <summary>Nothing to regenerate in the stand-in (no tessellation for a renderer).</summary>
        public virtual void Regen(double chordalErr) { }

        public abstract object Clone();

        public override string ToString()
        {
            return GetType().Name + (EntityData != null ? " [" + EntityData + "]" : "") + " on " + LayerName;
        }

        internal static List<Point3D> Copy(IEnumerable<Point3D> pts)
        {
            return pts == null ? new List<Point3D>() : pts.Select(p => p == null ? null : (Point3D)p.Clone()).ToList();
        }
    }

    /// <summary>A curve: line, arc, circle, polyline or a chain of them.</summary>
    public interface ICurve
    {
        Point3D StartPoint { get; }
        Point3D EndPoint { get; }
        double Length();
    }

    /// <summary>Shared helpers for the curve entities.</summary>
    public abstract class CurveEntity : Entity, ICurve
    {
        protected CurveEntity() { }
        protected CurveEntity(CurveEntity another) : base(another) { }

        /// <summary>A polyline approximation (at least the end points).</summary>
        public abstract Point3D[] Tessellate(int segments);

        public virtual Point3D StartPoint { get { var t = Tessellate(1); return (Point3D)t[0].Clone(); } }
        public virtual Point3D EndPoint { get { var t = Tessellate(1); return (Point3D)t[t.Length - 1].Clone(); } }

        public virtual double Length()
        {
            var t = Tessellate(64);
            double l = 0;
            for (int i = 1; i < t.Length; i++) l += Point3D.Distance(t[i - 1], t[i]);
            return l;
        }

        /// <summary>Sweeps a closed profile (this curve) along a rail; see <see cref="Region.SweepAsMesh(ICurve,double,sweepMethodType,Mesh.natureType)"/>.</summary>
        public Mesh SweepAsMesh(ICurve rail, double tol, sweepMethodType sweepMethod = sweepMethodType.FrenetSerretFrame, Mesh.natureType meshNature = Mesh.natureType.Smooth)
        {
            // The tolerance and sweep method are ignored here. The profile is cut into 32 segments
            // and only moved along the rail. Eyeshot uses the tolerance for tessellation and turns
            // the profile to follow the rail by the chosen frame method.
            return Mesh.Sweep(Tessellate(32), rail, meshNature);
        }

        /// <summary>Revolves this profile about an axis through a center.</summary>
        public Mesh RevolveAsMesh(double startAngle, double revolveAngle, Vector3D axis, Point3D center, int slices, double tol, Mesh.natureType meshNature = Mesh.natureType.Smooth)
        {
            // The tolerance is ignored and the profile is always cut into 32 segments, whereas
            // Eyeshot derives the tessellation from the tolerance.
            return Mesh.Revolve(Tessellate(32), startAngle, revolveAngle, axis, center, slices, meshNature);
        }
    }

    /// <summary>A straight line segment.</summary>
    [Serializable]
    public class Line : CurveEntity
    {
        public Point3D StartPt { get; set; }
        public Point3D EndPt { get; set; }

        public Line(Point3D start, Point3D end) { StartPt = (Point3D)start.Clone(); EndPt = (Point3D)end.Clone(); }
        public Line(double x1, double y1, double z1, double x2, double y2, double z2) : this(new Point3D(x1, y1, z1), new Point3D(x2, y2, z2)) { }
        public Line(Line another) : base(another) { StartPt = (Point3D)another.StartPt.Clone(); EndPt = (Point3D)another.EndPt.Clone(); }

        protected internal override IEnumerable<Point3D> ControlPoints { get { yield return StartPt; yield return EndPt; } }
        public override Point3D StartPoint { get { return (Point3D)StartPt.Clone(); } }
        public override Point3D EndPoint { get { return (Point3D)EndPt.Clone(); } }
        public override double Length() { return Point3D.Distance(StartPt, EndPt); }

        public override Point3D[] Tessellate(int segments)
        {
            return new[] { (Point3D)StartPt.Clone(), (Point3D)EndPt.Clone() };
        }

        public override object Clone() { return new Line(this); }
    }

    /// <summary>A circular arc given by center, start and end point (counter-clockwise about the plane normal).</summary>
    [Serializable]
    public class Arc : CurveEntity
    {
        public Plane Plane { get; set; }
        public Point3D Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        /// <summary>Arc from center, start and end point; the plane is the one through the three points (XY if they are collinear).</summary>
        public Arc(Point3D center, Point3D start, Point3D end)
        {
            Center = (Point3D)center.Clone();
            var vs = new Vector3D(center, start);
            var ve = new Vector3D(center, end);
            Radius = vs.Length;
            var n = Vector3D.Cross(vs, ve);
            if (n.Length < 1e-12) n = Vector3D.AxisZ;
            Plane = new Plane(center, vs, Vector3D.Cross(n, vs));
            StartAngle = 0;
            var p = Plane.Project(end);
            double a = Math.Atan2(p.Y, p.X);
            if (a <= 0) a += 2 * Math.PI;
            EndAngle = a;
        }

        public Arc(Plane plane, Point3D center, double radius, double startAngleInRadians, double endAngleInRadians)
        {
            Plane = new Plane(center, plane.AxisX, plane.AxisY);
            Center = (Point3D)center.Clone();
            Radius = radius;
            StartAngle = startAngleInRadians;
            EndAngle = endAngleInRadians;
        }

        public Arc(Arc another) : base(another)
        {
            Plane = (Plane)another.Plane.Clone(); Center = (Point3D)another.Center.Clone();
            Radius = another.Radius; StartAngle = another.StartAngle; EndAngle = another.EndAngle;
        }

        protected internal override IEnumerable<Point3D> ControlPoints { get { yield return Center; } }

        public override void TransformBy(Transformation transform)
        {
            var pts = Tessellate(2);
            Plane.TransformBy(transform);
            Center = (Point3D)Plane.Origin.Clone();
            foreach (var p in pts) p.TransformBy(transform);
            // Recompute the angles in the transformed plane (handles mirrors too).
            var ps = Plane.Project(pts[0]); var pm = Plane.Project(pts[1]); var pe = Plane.Project(pts[2]);
            double a0 = Math.Atan2(ps.Y, ps.X), a1 = Math.Atan2(pm.Y, pm.X), a2 = Math.Atan2(pe.Y, pe.X);
            double sweep = EndAngle - StartAngle;
            if (Norm(a1 - a0) > Norm(a2 - a0) + 1e-12) { Plane.Flip(); a0 = -a0; a2 = -a2; }
            StartAngle = a0; EndAngle = a0 + sweep;
        }

        private static double Norm(double a) { while (a < 0) a += 2 * Math.PI; while (a >= 2 * Math.PI) a -= 2 * Math.PI; return a; }

        public override Point3D[] Tessellate(int segments)
        {
            segments = Math.Max(segments, 2);
            var r = new Point3D[segments + 1];
            for (int i = 0; i <= segments; i++)
            {
                double a = StartAngle + (EndAngle - StartAngle) * i / segments;
                r[i] = Plane.PointAt(Radius * Math.Cos(a), Radius * Math.Sin(a));
            }
            return r;
        }

        public override double Length() { return Radius * Math.Abs(EndAngle - StartAngle); }
        public override object Clone() { return new Arc(this); }
    }

    /// <summary>A full circle.</summary>
    [Serializable]
    public class Circle : Arc
    {
        public Circle(Plane plane, double radius) : this(plane, plane.Origin, radius) { }
        public Circle(Plane plane, Point3D center, double radius) : base(plane, center, radius, 0, 2 * Math.PI) { }
        public Circle(Circle another) : base(another) { }

        public override object Clone() { return new Circle(this); }
    }

    /// <summary>A polyline through points.</summary>
    [Serializable]
    public class LinearPath : CurveEntity
    {
        public Point3D[] Vertices { get; set; }

        public LinearPath(IList<Point3D> points) { Vertices = Copy(points).ToArray(); }
        /// <summary>Points given in the plane's own 2D coordinates.</summary>
        public LinearPath(Plane plane, params Point2D[] points) { Vertices = points.Select(p => plane.PointAt(p)).ToArray(); }
        public LinearPath(LinearPath another) : base(another) { Vertices = Copy(another.Vertices).ToArray(); }

        protected internal override IEnumerable<Point3D> ControlPoints { get { return Vertices; } }
        public override Point3D[] Tessellate(int segments) { return Copy(Vertices).ToArray(); }
        public override object Clone() { return new LinearPath(this); }
    }

    /// <summary>A chain of curves.</summary>
    [Serializable]
    public class CompositeCurve : CurveEntity
    {
        public List<ICurve> CurveList { get; private set; }

        public CompositeCurve(params ICurve[] curves) : this((IEnumerable<ICurve>)curves) { }
        public CompositeCurve(IEnumerable<ICurve> curves)
        {
            CurveList = new List<ICurve>();
            if (curves != null)
                foreach (var c in curves)
                    CurveList.Add(c is Entity e ? (ICurve)e.Clone() : c);
        }
        public CompositeCurve(CompositeCurve another) : base(another) { CurveList = another.CurveList.Select(c => c is Entity e ? (ICurve)e.Clone() : c).ToList(); }

        protected internal override IEnumerable<Point3D> ControlPoints
        {
            get { return CurveList.OfType<Entity>().SelectMany(e => e.ControlPoints); }
        }

        public override void TransformBy(Transformation transform)
        {
            foreach (var e in CurveList.OfType<Entity>()) e.TransformBy(transform);
        }

        public override Point3D[] Tessellate(int segments)
        {
            var r = new List<Point3D>();
            foreach (var c in CurveList)
            {
                var pts = c is CurveEntity ce ? ce.Tessellate(segments) : new[] { c.StartPoint, c.EndPoint };
                foreach (var p in pts)
                    if (r.Count == 0 || Point3D.Distance(r[r.Count - 1], p) > 1e-9) r.Add(p);
            }
            return r.ToArray();
        }

        public override double Length() { return CurveList.Sum(c => c.Length()); }

        public override object Clone() { return new CompositeCurve(this); }
    }

    public struct IndexLine
    {
        public int V1;
        public int V2;
        public IndexLine(int v1, int v2) { V1 = v1; V2 = v2; }
    }

    public struct IndexTriangle
    {
        public int V1;
        public int V2;
        public int V3;
        public IndexTriangle(int v1, int v2, int v3) { V1 = v1; V2 = v2; V3 = v3; }
    }

    /// <summary>A triangle mesh: vertices, triangles and edges.</summary>
    [Serializable]
    public class Mesh : Entity
    {
        public enum natureType { Plain, Smooth, PlanarPack, NonUniform }
        public enum edgeStyleType { Sharp }

        public Point3D[] Vertices { get; set; }
        public IndexTriangle[] Triangles { get; set; }
        public IndexLine[] Edges { get; set; }
        public natureType MeshNature { get; set; }
        public edgeStyleType EdgeStyle { get; set; } = edgeStyleType.Sharp;
        public textureMappingType TextureMapping { get; set; }

        public Mesh() { Vertices = new Point3D[0]; Triangles = new IndexTriangle[0]; Edges = new IndexLine[0]; }

        public Mesh(IList<Point3D> vertices, IList<IndexTriangle> triangles, natureType nature = natureType.Smooth)
        {
            Vertices = Copy(vertices).ToArray();
            Triangles = triangles.ToArray();
            MeshNature = nature;
            RebuildEdges();
        }

        public Mesh(Mesh another) : base(another)
        {
            Vertices = Copy(another.Vertices).ToArray();
            Triangles = (IndexTriangle[])another.Triangles.Clone();
            Edges = (IndexLine[])another.Edges.Clone();
            MeshNature = another.MeshNature;
            EdgeStyle = another.EdgeStyle;
            TextureMapping = another.TextureMapping;
        }

        protected internal override IEnumerable<Point3D> ControlPoints { get { return Vertices; } }

        public override object Clone() { return new Mesh(this); }

        /// <summary>Edges are the distinct triangle sides.</summary>
        protected void RebuildEdges()
        {
            var set = new HashSet<(int, int)>();
            var list = new List<IndexLine>();
            foreach (var t in Triangles)
                foreach (var (a, b) in new[] { (t.V1, t.V2), (t.V2, t.V3), (t.V3, t.V1) })
                {
                    var k = a < b ? (a, b) : (b, a);
                    if (set.Add(k)) list.Add(new IndexLine(k.Item1, k.Item2));
                }
            Edges = list.ToArray();
        }

        public void ApplyMaterial(string materialName, textureMappingType mappingType, double scaleU = 1, double scaleV = 1)
        {
            // scaleU and scaleV are ignored, so only the material name and mapping type are
            // stored; Eyeshot uses them to scale the texture coordinates.
            MaterialName = materialName;
            TextureMapping = mappingType;
            ColorMethod = colorMethodType.byEntity;
        }

        // ---- factories ----

        public static Mesh CreateBox(double width, double depth, double height, natureType meshNature = natureType.Smooth)
        {
            var m = CreatePlanar(new List<Point3D> { new Point3D(0, 0, 0), new Point3D(width, 0, 0), new Point3D(width, depth, 0), new Point3D(0, depth, 0) }, meshNature);
            m.ExtrudePlanar(new Vector3D(0, 0, height));
            return m;
        }

        public static Mesh CreateCylinder(double radius, double height, int slices, natureType meshNature = natureType.Smooth)
        {
            var m = CreatePlanar(CirclePoints(radius, slices), meshNature);
            m.ExtrudePlanar(new Vector3D(0, 0, height));
            return m;
        }

        public static Mesh CreateCone(double radiusBottom, double radiusTop, double height, int slices, natureType meshNature = natureType.Smooth)
        {
            var bottom = CirclePoints(radiusBottom, slices);
            var top = CirclePoints(radiusTop, slices);
            foreach (var p in top) p.Z = height;
            return Loft(bottom, top, meshNature);
        }

        /// <summary>An arrow along +X from the origin: a cylinder then a cone.</summary>
        public static Mesh CreateArrow(double cylRadius, double cylLength, double coneRadius, double coneLength, int slices, natureType meshNature = natureType.Smooth)
        {
            var shaft = CreateCylinder(cylRadius, cylLength, slices, meshNature);
            var head = CreateCone(coneRadius, 0, coneLength, slices, meshNature);
            head.Translate(0, 0, cylLength);
            shaft.MergeWith(head);
            shaft.TransformBy(new Rotation(Math.PI / 2, Vector3D.AxisY));
            return shaft;
        }

        /// <summary>A flat polygon mesh (triangle fan).</summary>
        public static Mesh CreatePlanar(IList<Point3D> outerContour, natureType meshNature = natureType.Smooth)
        {
            var pts = Copy(outerContour);
            if (pts.Count > 1 && Point3D.Distance(pts[0], pts[pts.Count - 1]) < 1e-9) pts.RemoveAt(pts.Count - 1);
            var tris = new List<IndexTriangle>();
            for (int i = 1; i + 1 < pts.Count; i++) tris.Add(new IndexTriangle(0, i, i + 1));
            var m = new Mesh(pts, tris, meshNature);
            // Outline edges only.
            m.Edges = Enumerable.Range(0, pts.Count).Select(i => new IndexLine(i, (i + 1) % pts.Count)).ToArray();
            return m;
        }

        /// <summary>Extrudes the (planar) mesh by the vector: a translated copy plus side walls along its outline edges.</summary>
        public void ExtrudePlanar(Vector3D amount)
        {
            int n = Vertices.Length;
            var verts = Copy(Vertices);
            foreach (var p in Vertices) verts.Add(new Point3D(p.X + amount.X, p.Y + amount.Y, p.Z + amount.Z));
            var tris = new List<IndexTriangle>();
            foreach (var t in Triangles)
            {
                tris.Add(new IndexTriangle(t.V1, t.V3, t.V2));
                tris.Add(new IndexTriangle(t.V1 + n, t.V2 + n, t.V3 + n));
            }
            var outline = Edges.Length > 0 ? Edges : Enumerable.Range(0, n).Select(i => new IndexLine(i, (i + 1) % n)).ToArray();
            var edges = new List<IndexLine>();
            foreach (var e in outline)
            {
                tris.Add(new IndexTriangle(e.V1, e.V2, e.V2 + n));
                tris.Add(new IndexTriangle(e.V1, e.V2 + n, e.V1 + n));
                edges.Add(e);
                edges.Add(new IndexLine(e.V1 + n, e.V2 + n));
                edges.Add(new IndexLine(e.V1, e.V1 + n));
            }
            Vertices = verts.ToArray();
            Triangles = tris.ToArray();
            Edges = edges.ToArray();
        }

        /// <summary>Revolves the (planar) mesh about an axis: the rings of its vertices.</summary>
        public void RevolvePlanar(double startAngle, double revolveAngle, Vector3D axis, Point3D center, int slices, natureType meshNature = natureType.Smooth)
        {
            var r = Revolve(Vertices, startAngle, revolveAngle, axis, center, slices, meshNature);
            Vertices = r.Vertices; Triangles = r.Triangles; Edges = r.Edges; MeshNature = meshNature;
        }

        /// <summary>Appends another mesh's vertices, triangles and edges.</summary>
        public void MergeWith(Mesh another, bool weldVertices = false, bool noEdges = false)
        {
            // weldVertices is ignored in this stub, so coincident vertices of the two meshes stay
            // separate; Eyeshot merges them when it is true.
            if (another == null) return;
            int n = Vertices.Length;
            Vertices = Vertices.Concat(Copy(another.Vertices)).ToArray();
            Triangles = Triangles.Concat(another.Triangles.Select(t => new IndexTriangle(t.V1 + n, t.V2 + n, t.V3 + n))).ToArray();
            if (!noEdges) Edges = Edges.Concat(another.Edges.Select(e => new IndexLine(e.V1 + n, e.V2 + n))).ToArray();
        }

        /// <summary>
        /// Cuts the mesh by a plane. Plain stand-in: triangles lying entirely on the cut-away side
        /// (the side the plane normal points to) are dropped; straddling triangles are kept whole.
        /// Returns true when something was dropped.
        /// </summary>
        public bool CutBy(Plane plane, bool cap = false)
        {
            // cap is ignored, so the cut always leaves the mesh open, whereas Eyeshot closes the
            // cut with a cap face when cap is true.
            var keep = Triangles.Where(t => !(plane.DistanceTo(Vertices[t.V1]) > 1e-9 && plane.DistanceTo(Vertices[t.V2]) > 1e-9 && plane.DistanceTo(Vertices[t.V3]) > 1e-9)).ToArray();
            bool changed = keep.Length != Triangles.Length;
            Triangles = keep;
            if (changed) Edges = Edges.Where(e => !(plane.DistanceTo(Vertices[e.V1]) > 1e-9 && plane.DistanceTo(Vertices[e.V2]) > 1e-9)).ToArray();
            return changed;
        }

        /// <summary>
        /// Section by a plane: the points where triangle sides cross the plane, ordered by angle
        /// around their centroid in the plane and returned as one closed polyline (exact for convex sections).
        /// </summary>
        public ICurve[] Section(Plane plane, double tolerance)
        {
            var pts = new List<Point3D>();
            foreach (var t in Triangles)
                foreach (var (a, b) in new[] { (t.V1, t.V2), (t.V2, t.V3), (t.V3, t.V1) })
                {
                    double da = plane.DistanceTo(Vertices[a]), db = plane.DistanceTo(Vertices[b]);
                    if (Math.Abs(da) <= tolerance) Add(pts, Vertices[a], tolerance);
                    if ((da < -tolerance && db > tolerance) || (da > tolerance && db < -tolerance))
                    {
                        double u = da / (da - db);
                        var pa = Vertices[a]; var pb = Vertices[b];
                        Add(pts, new Point3D(pa.X + u * (pb.X - pa.X), pa.Y + u * (pb.Y - pa.Y), pa.Z + u * (pb.Z - pa.Z)), tolerance);
                    }
                }
            if (pts.Count < 2) return new ICurve[0];
            var c2 = pts.Select(p => plane.Project(p)).ToList();
            double cx = c2.Average(p => p.X), cy = c2.Average(p => p.Y);
            var ordered = pts.Select((p, i) => (p, a: Math.Atan2(c2[i].Y - cy, c2[i].X - cx))).OrderBy(x => x.a).Select(x => x.p).ToList();
            ordered.Add((Point3D)ordered[0].Clone());
            return new ICurve[] { new LinearPath(ordered) };
        }

        private static void Add(List<Point3D> pts, Point3D p, double tol)
        {
            if (!pts.Any(q => Point3D.Distance(q, p) <= Math.Max(tol, 1e-9))) pts.Add((Point3D)p.Clone());
        }

        // ---- helpers used by the factories ----

        internal static List<Point3D> CirclePoints(double radius, int slices)
        {
            slices = Math.Max(slices, 3);
            return Enumerable.Range(0, slices).Select(i => new Point3D(radius * Math.Cos(2 * Math.PI * i / slices), radius * Math.Sin(2 * Math.PI * i / slices), 0)).ToList();
        }

        /// <summary>Side walls between two rings of equal size, plus caps.</summary>
        internal static Mesh Loft(IList<Point3D> bottom, IList<Point3D> top, natureType meshNature)
        {
            int n = bottom.Count;
            var verts = Copy(bottom).Concat(Copy(top)).ToList();
            var tris = new List<IndexTriangle>();
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                tris.Add(new IndexTriangle(i, j, j + n));
                tris.Add(new IndexTriangle(i, j + n, i + n));
            }
            for (int i = 1; i + 1 < n; i++)
            {
                tris.Add(new IndexTriangle(0, i + 1, i));
                tris.Add(new IndexTriangle(n, n + i, n + i + 1));
            }
            return new Mesh(verts, tris, meshNature);
        }

        /// <summary>Rings of the profile points rotated about the axis.</summary>
        internal static Mesh Revolve(IList<Point3D> profile, double startAngle, double revolveAngle, Vector3D axis, Point3D center, int slices, natureType meshNature)
        {
            slices = Math.Max(slices, 1);
            int n = profile.Count;
            var verts = new List<Point3D>();
            for (int s = 0; s <= slices; s++)
            {
                var rot = new Rotation(startAngle + revolveAngle * s / slices, axis, center);
                verts.AddRange(profile.Select(p => rot.Apply(p)));
            }
            var tris = new List<IndexTriangle>();
            for (int s = 0; s < slices; s++)
                for (int i = 0; i + 1 < n; i++)
                {
                    int a = s * n + i, b = s * n + i + 1, c = (s + 1) * n + i + 1, d = (s + 1) * n + i;
                    tris.Add(new IndexTriangle(a, b, c));
                    tris.Add(new IndexTriangle(a, c, d));
                }
            return new Mesh(verts, tris, meshNature);
        }

        /// <summary>
        /// Sweep: the closed profile is copied to each point of the rail, translated by the rail
        /// point's offset from the rail start (the profile keeps its orientation), and consecutive
        /// copies are joined.
        /// </summary>
        internal static Mesh Sweep(IList<Point3D> profile, ICurve rail, natureType meshNature)
        {
            var prof = Copy(profile);
            if (prof.Count > 1 && Point3D.Distance(prof[0], prof[prof.Count - 1]) < 1e-9) prof.RemoveAt(prof.Count - 1);
            var railPts = rail is CurveEntity ce ? ce.Tessellate(16) : new[] { rail.StartPoint, rail.EndPoint };
            var start = railPts[0];
            int n = prof.Count;
            var verts = new List<Point3D>();
            foreach (var rp in railPts)
                verts.AddRange(prof.Select(p => new Point3D(p.X + rp.X - start.X, p.Y + rp.Y - start.Y, p.Z + rp.Z - start.Z)));
            var tris = new List<IndexTriangle>();
            for (int s = 0; s + 1 < railPts.Length; s++)
                for (int i = 0; i < n; i++)
                {
                    int j = (i + 1) % n;
                    int a = s * n + i, b = s * n + j, c = (s + 1) * n + j, d = (s + 1) * n + i;
                    tris.Add(new IndexTriangle(a, b, c));
                    tris.Add(new IndexTriangle(a, c, d));
                }
            return new Mesh(verts, tris, meshNature);
        }
    }

    /// <summary>A planar region: an outer contour and optional holes (as polylines).</summary>
    [Serializable]
    public class Region : Entity
    {
        public List<List<Point3D>> ContourList { get; private set; } = new List<List<Point3D>>();
        public Plane Plane { get; set; }

        public Region(params ICurve[] contours)
        {
            foreach (var c in contours)
                ContourList.Add((c is CurveEntity ce ? ce.Tessellate(32) : new[] { c.StartPoint, c.EndPoint }).ToList());
            Plane = GuessPlane();
        }

        public Region(Region another) : base(another)
        {
            ContourList = another.ContourList.Select(c => Copy(c)).ToList();
            Plane = (Plane)another.Plane.Clone();
        }

        private Plane GuessPlane()
        {
            var pts = ContourList.FirstOrDefault();
            if (pts == null || pts.Count < 3) return Plane.XY;
            var o = pts[0];
            var n = new Vector3D();
            for (int i = 1; i + 1 < pts.Count; i++) n = n + Vector3D.Cross(new Vector3D(o, pts[i]), new Vector3D(o, pts[i + 1]));
            if (n.Length < 1e-12) return Plane.XY;
            return new Plane(o, n);
        }

        protected internal override IEnumerable<Point3D> ControlPoints { get { return ContourList.SelectMany(c => c); } }

        public override void TransformBy(Transformation transform)
        {
            base.TransformBy(transform);
            Plane.TransformBy(transform);
        }

        public override object Clone() { return new Region(this); }

        public static Region CreateCircle(double radius) { return CreateCircle(Plane.XY, 0, 0, radius); }
        public static Region CreateCircle(Plane plane, double radius) { return CreateCircle(plane, 0, 0, radius); }

        /// <summary>A circle of radius r centred at (x, y) of the plane.</summary>
        public static Region CreateCircle(Plane plane, double x, double y, double radius)
        {
            var center = plane.PointAt(x, y);
            var r = new Region(new Circle(plane, center, radius));
            r.Plane = new Plane(center, plane.AxisX, plane.AxisY);
            return r;
        }

        /// <summary>A regular hexagon in XY centred at the origin; radius is the circumradius, or the inradius (across flats / 2) when <paramref name="inscribed"/> is true.</summary>
        public static Region CreateHexagon(double radius, bool inscribed = false)
        {
            double r = inscribed ? radius / Math.Cos(Math.PI / 6) : radius;
            var pts = Enumerable.Range(0, 7).Select(i => new Point3D(r * Math.Cos(Math.PI / 3 * i), r * Math.Sin(Math.PI / 3 * i), 0)).ToList();
            return new Region(new LinearPath(pts));
        }

        /// <summary>Plain stand-in: the first region with the second's outer contour added as a hole.</summary>
        public static Region[] Difference(Region a, Region b)
        {
            var r = new Region(a);
            if (b != null && b.ContourList.Count > 0) r.ContourList.Add(Copy(b.ContourList[0]));
            return new[] { r };
        }

        /// <summary>Plain stand-in: the first region with each other region's outer contour added as a hole.</summary>
        public static Region Difference(Region a, IList<Region> others)
        {
            var r = new Region(a);
            if (others != null)
                foreach (var b in others)
                    if (b != null && b.ContourList.Count > 0) r.ContourList.Add(Copy(b.ContourList[0]));
            return r;
        }

        /// <summary>A flat mesh of the outer contour (holes kept as their own outline edges, not cut out).</summary>
        public Mesh ConvertToMesh(double tol = 0, Mesh.natureType meshNature = Mesh.natureType.Smooth)
        {
            // tol is ignored. The outer contour becomes a triangle fan from its first point, which
            // matches the region only when the contour is convex. Eyeshot triangulates any planar
            // contour according to the tolerance.
            var m = Mesh.CreatePlanar(ContourList.FirstOrDefault() ?? new List<Point3D>(), meshNature);
            for (int i = 1; i < ContourList.Count; i++)
            {
                var hole = Mesh.CreatePlanar(ContourList[i], meshNature);
                hole.Triangles = new IndexTriangle[0];
                m.MergeWith(hole);
            }
            CopyLook(m);
            return m;
        }

        private void CopyLook(Entity e)
        {
            e.Color = Color; e.ColorMethod = ColorMethod; e.LayerName = LayerName; e.MaterialName = MaterialName; e.EntityData = EntityData;
        }

        public Mesh ExtrudeAsMesh(double amount, double tol, Mesh.natureType meshNature = Mesh.natureType.Smooth)
        {
            return ExtrudeAsMesh(Plane.AxisZ * amount, tol, meshNature);
        }

        public Mesh ExtrudeAsMesh(Vector3D amount, double tol, Mesh.natureType meshNature = Mesh.natureType.Smooth)
        {
            var m = ConvertToMesh(tol, meshNature);
            m.ExtrudePlanar(amount);
            return m;
        }

        /// <summary>Extrusion along the region's normal (negative amounts go the other way).</summary>
        public Brep ExtrudeAsBrep(double amount, double draftAngle = 0, double tol = 0.001)
        {
            // draftAngle and tol have no effect here, so the side walls run straight along the
            // extrusion vector; Eyeshot tapers them by the draft angle. The result is a Brep that
            // only wraps the extruded mesh.
            return new Brep(ExtrudeAsMesh(amount, tol));
        }

        /// <summary>Sweep of the outer contour along the rail; see <see cref="Mesh"/> Sweep remarks.</summary>
        public Mesh SweepAsMesh(ICurve rail, double tol, sweepMethodType sweepMethod = sweepMethodType.FrenetSerretFrame, Mesh.natureType meshNature = Mesh.natureType.Smooth)
        {
            var m = Mesh.Sweep(ContourList.FirstOrDefault() ?? new List<Point3D>(), rail, meshNature);
            CopyLook(m);
            return m;
        }
    }

    /// <summary>A solid. Plain stand-in: it holds a mesh; <see cref="ExtrudeRemove(Region,double)"/> records the cut without boolean geometry.</summary>
    [Serializable]
    public class Brep : Entity
    {
        public Mesh Mesh { get; private set; }
        public List<Region> RemovedProfiles { get; } = new List<Region>();

        public Brep(Mesh mesh) { Mesh = mesh ?? new Mesh(); }
        public Brep(Brep another) : base(another) { Mesh = (Mesh)another.Mesh.Clone(); RemovedProfiles.AddRange(another.RemovedProfiles.Select(r => (Region)r.Clone())); }

        protected internal override IEnumerable<Point3D> ControlPoints { get { return Mesh.ControlPoints; } }

        public override void TransformBy(Transformation transform)
        {
            Mesh.TransformBy(transform);
            foreach (var r in RemovedProfiles) r.TransformBy(transform);
        }

        /// <summary>Records a pocket cut of the profile by the amount (the mesh itself is not cut in the stand-in). Returns true.</summary>
        public bool ExtrudeRemove(Region profile, double amount)
        {
            if (profile != null) RemovedProfiles.Add((Region)profile.Clone());
            return true;
        }

        public Mesh ConvertToMesh(double tol, double angularTol, Mesh.natureType meshNature)
        {
            // angularTol is dropped here, while Eyeshot uses it together with tol to tessellate
            // the solid.
            return ConvertToMesh(tol, meshNature);
        }

        public Mesh ConvertToMesh(double tol = 0, Mesh.natureType meshNature = Mesh.natureType.Smooth)
        {
            var m = (Mesh)Mesh.Clone();
            m.Color = Color; m.ColorMethod = ColorMethod; m.LayerName = LayerName; m.MaterialName = MaterialName; m.EntityData = EntityData; m.LineWeight = LineWeight;
            return m;
        }

        public override object Clone() { return new Brep(this); }
    }

    /// <summary>Single-line text.</summary>
    [Serializable]
    public class Text : Entity
    {
        public enum alignmentType { TopLeft, MiddleCenter, BaselineLeft, BaselineCenter }

        public Plane Plane { get; set; }
        public Point3D InsertionPoint { get; set; }
        public string TextString { get; set; }
        public double Height { get; set; }
        public alignmentType Alignment { get; set; } = alignmentType.BaselineLeft;
        public string StyleName { get; set; } = "Default";

        public Text(Plane plane, Point3D insPoint, string textString, double height, alignmentType alignment = alignmentType.BaselineLeft)
        {
            Plane = new Plane(insPoint, plane.AxisX, plane.AxisY);
            InsertionPoint = (Point3D)insPoint.Clone();
            TextString = textString;
            Height = height;
            Alignment = alignment;
        }

        protected Text(Text another) : base(another)
        {
            Plane = (Plane)another.Plane.Clone(); InsertionPoint = (Point3D)another.InsertionPoint.Clone();
            TextString = another.TextString; Height = another.Height; Alignment = another.Alignment; StyleName = another.StyleName;
        }

        protected Text(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Plane = Plane.XY; InsertionPoint = new Point3D();
        }

        protected internal override IEnumerable<Point3D> ControlPoints { get { yield return InsertionPoint; } }

        public override void TransformBy(Transformation transform)
        {
            base.TransformBy(transform);
            Plane.TransformBy(transform);
        }

        public override object Clone() { return new Text(this); }
        public override string ToString() { return base.ToString() + " \"" + TextString + "\""; }
    }

    /// <summary>Text wrapped into a box of a given width.</summary>
    [Serializable]
    public class MultilineText : Text
    {
        public double Width { get; set; }
        public double LineSpacing { get; set; }

        public MultilineText(Plane plane, Point3D insPoint, string textString, double width, double height, double lineSpacing, alignmentType alignment = alignmentType.TopLeft)
            : base(plane, insPoint, textString, height, alignment)
        {
            Width = width;
            LineSpacing = lineSpacing;
        }

        protected MultilineText(MultilineText another) : base(another) { Width = another.Width; LineSpacing = another.LineSpacing; }

        public override object Clone() { return new MultilineText(this); }
    }

    /// <summary>Base of the dimensions: a text placed on a plane, with arrows and extension lines.</summary>
    [Serializable]
    public abstract class Dimension : Text
    {
        public string TextOverride { get; set; }
        public string TextPrefix { get; set; } = "";
        public string TextSuffix { get; set; } = "";
        public elementPositionType TextLocation { get; set; } = elementPositionType.Inside;
        public double ArrowheadSize { get; set; } = 3;
        public arrowheadType LeftArrowhead { get; set; } = arrowheadType.ArrowFilled;
        public arrowheadType RightArrowhead { get; set; } = arrowheadType.ArrowFilled;
        public int Precision { get; set; } = 0;
        public bool Simplify { get; set; }

        protected Dimension(Plane plane, Point3D insPoint, double textHeight) : base(plane, insPoint, "", textHeight, alignmentType.MiddleCenter) { }
        protected Dimension(Dimension another) : base(another)
        {
            TextOverride = another.TextOverride; TextPrefix = another.TextPrefix; TextSuffix = another.TextSuffix;
            TextLocation = another.TextLocation;
            ArrowheadSize = another.ArrowheadSize; LeftArrowhead = another.LeftArrowhead; RightArrowhead = another.RightArrowhead;
            Precision = another.Precision; Simplify = another.Simplify;
        }
        protected Dimension(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>The measured value.</summary>
        public abstract double Distance { get; }

        protected internal override IEnumerable<Point3D> ControlPoints
        {
            get
            {
                yield return InsertionPoint;
            }
        }
    }

    /// <summary>A linear dimension measured along the X axis of its plane.</summary>
    [Serializable]
    public class LinearDim : Dimension
    {
        public Point3D ExtLine1 { get; set; }
        public Point3D ExtLine2 { get; set; }
        public Point3D DimLinePosition { get; set; }

        public LinearDim(Plane plane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, double textHeight)
            : base(plane, dimLinePos, textHeight)
        {
            ExtLine1 = (Point3D)extLine1.Clone();
            ExtLine2 = (Point3D)extLine2.Clone();
            DimLinePosition = (Point3D)dimLinePos.Clone();
        }

        /// <summary>Points given in the plane's own 2D coordinates.</summary>
        public LinearDim(Plane plane, Point2D extLine1, Point2D extLine2, Point2D dimLinePos, double textHeight)
            : this(plane, plane.PointAt(extLine1), plane.PointAt(extLine2), plane.PointAt(dimLinePos), textHeight) { }

        public LinearDim(LinearDim another) : base(another)
        {
            ExtLine1 = (Point3D)another.ExtLine1.Clone(); ExtLine2 = (Point3D)another.ExtLine2.Clone(); DimLinePosition = (Point3D)another.DimLinePosition.Clone();
        }

        public LinearDim(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ExtLine1 = new Point3D(); ExtLine2 = new Point3D(); DimLinePosition = new Point3D();
        }

        public override double Distance
        {
            get { return Math.Abs(Vector3D.Dot(new Vector3D(ExtLine1, ExtLine2), Plane.AxisX)); }
        }

        protected internal override IEnumerable<Point3D> ControlPoints
        {
            get
            {
                foreach (var p in base.ControlPoints) yield return p;
                yield return ExtLine1; yield return ExtLine2; yield return DimLinePosition;
            }
        }

        public override object Clone() { return new LinearDim(this); }
    }

    /// <summary>A block definition: a named group of entities.</summary>
    public class Block
    {
        public string Name { get; set; }
        public EntityList Entities { get; } = new EntityList();

        public Block(string name) { Name = name; }

        public override string ToString() { return "Block " + Name + " (" + Entities.Count + " entities)"; }
    }

    /// <summary>An insertion of a block.</summary>
    [Serializable]
    public class BlockReference : Entity
    {
        public string BlockName { get; set; }
        public Point3D InsertionPoint { get; set; }
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double ScaleZ { get; set; } = 1;
        public double Rotation { get; set; }
        public Transformation Transformation { get; set; }
        public Dictionary<string, AttributeReference> Attributes { get; } = new Dictionary<string, AttributeReference>();

        public BlockReference(double x, double y, double z, string blockName, double scaleX, double scaleY, double scaleZ, double rotationInRadians)
            : this(new Point3D(x, y, z), blockName, scaleX, scaleY, scaleZ, rotationInRadians) { }

        public BlockReference(Point3D insPoint, string blockName, double scaleX, double scaleY, double scaleZ, double rotationInRadians)
        {
            InsertionPoint = (Point3D)insPoint.Clone();
            BlockName = blockName;
            ScaleX = scaleX; ScaleY = scaleY; ScaleZ = scaleZ;
            Rotation = rotationInRadians;
            Transformation = new Translation(insPoint.X, insPoint.Y, insPoint.Z) * new Rotation(rotationInRadians, Vector3D.AxisZ) * new Scaling(scaleX, scaleY, scaleZ);
        }

        protected BlockReference(BlockReference another) : base(another)
        {
            BlockName = another.BlockName; InsertionPoint = (Point3D)another.InsertionPoint.Clone();
            ScaleX = another.ScaleX; ScaleY = another.ScaleY; ScaleZ = another.ScaleZ; Rotation = another.Rotation;
            Transformation = (Transformation)another.Transformation.Clone();
            foreach (var kv in another.Attributes) Attributes.Add(kv.Key, new AttributeReference(kv.Value.Value));
        }

        protected internal override IEnumerable<Point3D> ControlPoints { get { yield return InsertionPoint; } }

        /// <summary>Moves the insertion point and composes the transformation.</summary>
        public override void TransformBy(Transformation transform)
        {
            base.TransformBy(transform);
            Transformation = transform * Transformation;
        }

        public override object Clone() { return new BlockReference(this); }
    }

    /// <summary>An instance of a block (assembly component); behaves as a <see cref="BlockReference"/>.</summary>
    [Serializable]
    public class Component : BlockReference
    {
        protected Component(Component another) : base(another) { }
        public override object Clone() { return new Component(this); }
    }

    /// <summary>A block attribute value. Converts from a string so <c>Attributes.Add("Nr", "1")</c> works.</summary>
    [Serializable]
    public class AttributeReference
    {
        public string Value { get; set; }
        public AttributeReference(string value) { Value = value; }
        public static implicit operator AttributeReference(string value) { return new AttributeReference(value); }
        public override string ToString() { return Value; }
    }
}
