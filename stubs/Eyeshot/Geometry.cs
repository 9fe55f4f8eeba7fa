// Stand-in for the devDept Eyeshot CAD/3D engine (namespace devDept.Geometry), written from the callers.
// Geometry: real math (points, vectors, planes, 4x4 affine transformations).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace devDept.Geometry
{
    /// <summary>Angle helpers.</summary>
    public static class Utility
    {
        public static double DegToRad(double deg) { return deg * Math.PI / 180.0; }
    }

    /// <summary>A 2D point. Base class of <see cref="Point3D"/>.</summary>
    public class Point2D : ICloneable
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point2D() { }
        public Point2D(double x, double y) { X = x; Y = y; }

        public static double Distance(Point2D p1, Point2D p2)
        {
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public virtual object Clone() { return new Point2D(X, Y); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", X, Y);
        }
    }

    /// <summary>A 3D point; derives from <see cref="Point2D"/> so callers may cast it to its XY part.</summary>
    public class Point3D : Point2D
    {
        public double Z { get; set; }

        public Point3D() { }
        public Point3D(double x, double y) : base(x, y) { }
        public Point3D(double x, double y, double z) : base(x, y) { Z = z; }

        /// <summary>A new (0,0,0) each time, so callers may change it.</summary>
        public static Point3D Origin { get { return new Point3D(0, 0, 0); } }

        public override object Clone() { return new Point3D(X, Y, Z); }

        public static double Distance(Point3D p1, Point3D p2)
        {
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y, dz = p2.Z - p1.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>Applies the transformation to this point in place.</summary>
        public void TransformBy(Transformation t)
        {
            t.Apply(X, Y, Z, out double x, out double y, out double z);
            X = x; Y = y; Z = z;
        }

        public static Point3D operator +(Point3D a, Vector3D v) { return new Point3D(a.X + v.X, a.Y + v.Y, a.Z + v.Z); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", X, Y, Z);
        }
    }

    /// <summary>A 2D vector.</summary>
    public class Vector2D : ICloneable
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Vector2D(double x, double y) { X = x; Y = y; }

        public object Clone() { return new Vector2D(X, Y); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", X, Y);
        }
    }

    /// <summary>A 3D vector.</summary>
    public class Vector3D : ICloneable
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Vector3D() { }
        public Vector3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Vector3D(Point3D from, Point3D to) { X = to.X - from.X; Y = to.Y - from.Y; Z = to.Z - from.Z; }

        public static Vector3D AxisX { get { return new Vector3D(1, 0, 0); } }
        public static Vector3D AxisY { get { return new Vector3D(0, 1, 0); } }
        public static Vector3D AxisZ { get { return new Vector3D(0, 0, 1); } }

        public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }

        public void Normalize()
        {
            double l = Length;
            if (l > 0) { X /= l; Y /= l; Z /= l; }
        }

        public static double Dot(Vector3D a, Vector3D b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static Vector3D Cross(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public object Clone() { return new Vector3D(X, Y, Z); }

        /// <summary>Applies the linear part of the transformation (no translation).</summary>
        public void TransformBy(Transformation t)
        {
            t.ApplyToVector(X, Y, Z, out double x, out double y, out double z);
            X = x; Y = y; Z = z;
        }

        public static Vector3D operator +(Vector3D a, Vector3D b) { return new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3D operator -(Vector3D a) { return new Vector3D(-a.X, -a.Y, -a.Z); }
        public static Vector3D operator *(Vector3D a, double s) { return new Vector3D(a.X * s, a.Y * s, a.Z * s); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", X, Y, Z);
        }
    }

    /// <summary>A plane given by an origin and two orthonormal in-plane axes; AxisZ is their cross product (the normal).</summary>
    public class Plane : ICloneable
    {
        public Point3D Origin { get; set; }
        public Vector3D AxisX { get; set; }
        public Vector3D AxisY { get; set; }
        public Vector3D AxisZ { get { return Vector3D.Cross(AxisX, AxisY); } }

        /// <summary>Origin and normal; the in-plane axes are chosen by the arbitrary-axis rule.</summary>
        public Plane(Point3D origin, Vector3D normal)
        {
            Origin = (Point3D)origin.Clone();
            var n = (Vector3D)normal.Clone();
            n.Normalize();
            Vector3D ax = (Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64)
                ? Vector3D.Cross(Vector3D.AxisY, n) : Vector3D.Cross(Vector3D.AxisZ, n);
            ax.Normalize();
            var ay = Vector3D.Cross(n, ax);
            ay.Normalize();
            AxisX = ax; AxisY = ay;
        }

        /// <summary>Origin and the two in-plane axes (normalised; the Y axis is made orthogonal to X).</summary>
        public Plane(Point3D origin, Vector3D xAxis, Vector3D yAxis)
        {
            Origin = (Point3D)origin.Clone();
            var ax = (Vector3D)xAxis.Clone(); ax.Normalize();
            var n = Vector3D.Cross(ax, yAxis); n.Normalize();
            var ay = Vector3D.Cross(n, ax); ay.Normalize();
            AxisX = ax; AxisY = ay;
        }

        // New instances each time, so callers may rotate or move them.
        public static Plane XY { get { return new Plane(new Point3D(0, 0, 0), Vector3D.AxisX, Vector3D.AxisY); } }
        public static Plane XZ { get { return new Plane(new Point3D(0, 0, 0), Vector3D.AxisX, Vector3D.AxisZ); } }
        public static Plane YZ { get { return new Plane(new Point3D(0, 0, 0), Vector3D.AxisY, Vector3D.AxisZ); } }
        public static Plane ZX { get { return new Plane(new Point3D(0, 0, 0), Vector3D.AxisZ, Vector3D.AxisX); } }

        public void TransformBy(Transformation t)
        {
            Origin.TransformBy(t);
            var ax = (Vector3D)AxisX.Clone(); ax.TransformBy(t); ax.Normalize();
            var ay = (Vector3D)AxisY.Clone(); ay.TransformBy(t); ay.Normalize();
            AxisX = ax; AxisY = ay;
        }

        public void Rotate(double angleInRadians, Vector3D axis, Point3D center)
        {
            TransformBy(new Rotation(angleInRadians, axis, center));
        }

        public void Flip() { AxisY = -AxisY; }

        /// <summary>Signed distance of a point from the plane along the normal.</summary>
        public double DistanceTo(Point3D p)
        {
            return Vector3D.Dot(new Vector3D(Origin, p), AxisZ);
        }

        /// <summary>In-plane coordinates of a world point.</summary>
        public Point2D Project(Point3D p)
        {
            var v = new Vector3D(Origin, p);
            return new Point2D(Vector3D.Dot(v, AxisX), Vector3D.Dot(v, AxisY));
        }

        /// <summary>World point of in-plane coordinates.</summary>
        public Point3D PointAt(double u, double v)
        {
            return Origin + AxisX * u + AxisY * v;
        }

        public Point3D PointAt(Point2D p) { return PointAt(p.X, p.Y); }

        public object Clone() { return new Plane(Origin, AxisX, AxisY); }
    }

    /// <summary>A 2D segment from P0 to P1.</summary>
    public class Segment2D
    {
        public Point2D P0 { get; set; }
        public Point2D P1 { get; set; }

        public Segment2D(Point2D p0, Point2D p1) { P0 = p0; P1 = p1; }

        /// <summary>Parameter t (0 at P0, 1 at P1, not clamped) of the foot of the perpendicular from p.</summary>
        public double ClosestPointTo(Point2D p)
        {
            double dx = P1.X - P0.X, dy = P1.Y - P0.Y;
            double l2 = dx * dx + dy * dy;
            if (l2 == 0) return 0;
            return ((p.X - P0.X) * dx + (p.Y - P0.Y) * dy) / l2;
        }

        public Point2D PointAt(double t)
        {
            return new Point2D(P0.X + t * (P1.X - P0.X), P0.Y + t * (P1.Y - P0.Y));
        }
    }

    /// <summary>A 4x4 affine transformation (row-major, column vectors: p' = M p).</summary>
    public class Transformation : ICloneable
    {
        protected double[,] m = new double[4, 4];

        public Transformation() { Identity(); }

        public Transformation(double[,] matrix)
        {
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) m[i, j] = matrix[i, j];
        }

        public void Identity()
        {
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) m[i, j] = i == j ? 1 : 0;
        }

        public void Apply(double x, double y, double z, out double rx, out double ry, out double rz)
        {
            double w = m[3, 0] * x + m[3, 1] * y + m[3, 2] * z + m[3, 3];
            if (w == 0) w = 1;
            rx = (m[0, 0] * x + m[0, 1] * y + m[0, 2] * z + m[0, 3]) / w;
            ry = (m[1, 0] * x + m[1, 1] * y + m[1, 2] * z + m[1, 3]) / w;
            rz = (m[2, 0] * x + m[2, 1] * y + m[2, 2] * z + m[2, 3]) / w;
        }

        public void ApplyToVector(double x, double y, double z, out double rx, out double ry, out double rz)
        {
            rx = m[0, 0] * x + m[0, 1] * y + m[0, 2] * z;
            ry = m[1, 0] * x + m[1, 1] * y + m[1, 2] * z;
            rz = m[2, 0] * x + m[2, 1] * y + m[2, 2] * z;
        }

        public Point3D Apply(Point3D p)
        {
            Apply(p.X, p.Y, p.Z, out double x, out double y, out double z);
            return new Point3D(x, y, z);
        }

        /// <summary>Sets this to a translation.</summary>
        public void Translation(double dx, double dy, double dz)
        {
            Identity();
            m[0, 3] = dx; m[1, 3] = dy; m[2, 3] = dz;
        }

        /// <summary>Sets this to a rotation about an axis through the origin (right-hand rule).</summary>
        public void Rotation(double angleInRadians, Vector3D axis)
        {
            Identity();
            var a = (Vector3D)axis.Clone();
            a.Normalize();
            double c = Math.Cos(angleInRadians), s = Math.Sin(angleInRadians), t = 1 - c;
            double x = a.X, y = a.Y, z = a.Z;
            m[0, 0] = t * x * x + c; m[0, 1] = t * x * y - s * z; m[0, 2] = t * x * z + s * y;
            m[1, 0] = t * x * y + s * z; m[1, 1] = t * y * y + c; m[1, 2] = t * y * z - s * x;
            m[2, 0] = t * x * z - s * y; m[2, 1] = t * y * z + s * x; m[2, 2] = t * z * z + c;
            Clean();
        }

        /// <summary>Sets this to a rotation about an axis through the given center.</summary>
        public void Rotation(double angleInRadians, Vector3D axis, Point3D center)
        {
            Rotation(angleInRadians, axis);
            // p' = R (p - c) + c
            double cx = center.X, cy = center.Y, cz = center.Z;
            m[0, 3] = cx - (m[0, 0] * cx + m[0, 1] * cy + m[0, 2] * cz);
            m[1, 3] = cy - (m[1, 0] * cx + m[1, 1] * cy + m[1, 2] * cz);
            m[2, 3] = cz - (m[2, 0] * cx + m[2, 1] * cy + m[2, 2] * cz);
        }

        /// <summary>Sets this to a reflection in the plane.</summary>
        public void Mirror(Plane plane)
        {
            Identity();
            var n = plane.AxisZ;
            n.Normalize();
            double d = n.X * plane.Origin.X + n.Y * plane.Origin.Y + n.Z * plane.Origin.Z;
            double[] nn = { n.X, n.Y, n.Z };
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) m[i, j] = (i == j ? 1 : 0) - 2 * nn[i] * nn[j];
                m[i, 3] = 2 * d * nn[i];
            }
        }

        /// <summary>Sets this to a per-axis scaling about the origin.</summary>
        public void Scaling(double sx, double sy, double sz)
        {
            Identity();
            m[0, 0] = sx; m[1, 1] = sy; m[2, 2] = sz;
        }

        private void Clean()
        {
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) if (Math.Abs(m[i, j]) < 1e-15) m[i, j] = 0;
        }

        /// <summary>Composition: (a * b) applied to p equals a applied to (b applied to p).</summary>
        public static Transformation operator *(Transformation a, Transformation b)
        {
            var r = new Transformation();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a.m[i, k] * b.m[k, j];
                    r.m[i, j] = s;
                }
            return r;
        }

        public object Clone() { return new Transformation(m); }
    }

    /// <summary>A translation.</summary>
    public class Translation : Transformation
    {
        public Translation(double dx, double dy, double dz) { Translation(dx, dy, dz); }
    }

    /// <summary>A rotation about an axis, through the origin or a given center.</summary>
    public class Rotation : Transformation
    {
        public Rotation(double angleInRadians, Vector3D axis) { Rotation(angleInRadians, axis); }
        public Rotation(double angleInRadians, Vector3D axis, Point3D center) { Rotation(angleInRadians, axis, center); }
    }

    /// <summary>A reflection in a plane.</summary>
    public class Mirror : Transformation
    {
        public Mirror(Plane plane) { Mirror(plane); }
    }

    /// <summary>A scaling about the origin.</summary>
    public class Scaling : Transformation
    {
        public Scaling(double sx, double sy, double sz) { Scaling(sx, sy, sz); }
    }
}
