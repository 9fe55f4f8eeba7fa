/*
 * Builds 3D meshes for bolts, screws, anchor heads and bent bars, and assembles some of them into
 * named blocks in the model's Blocks collection. The two fastener builders pick their dimensions
 * from per-size tables and stack prism and cylinder meshes along Z. AnchorHeader, UHanger and CBar
 * build the parts from profile curves that are extruded or swept. EVNODORBogen and
 * EVNODORStudConnector first derive a block name from their inputs and return at once if a block
 * with that name already exists; otherwise they build the parts, register the block and return its
 * name. Both return an empty string when an exception is thrown.
 */
using System;
using System.Linq;
using System.Windows;
using devDept.Eyeshot;
using wpf20 = devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using EVNODOR.Contracts;
using Color = System.Drawing.Color;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : Model
    {
        /// <summary>
        /// Returns a hex head mesh and, depending on the flags, a shank, washer and nut; it returns
        /// null for any size missing from the table. The head occupies z = 0..H2, and the shank,
        /// nut and clamp length run toward −Z.
        /// </summary>
        public Mesh SechskantSchraube(int dD, bool washer = false, //Unterlegscheibe
            bool headonly = true,
            double klemmL = 0,
            bool nut = false)
        {

            double H1, H2, L, Da;
            switch (dD)
            {
                case 12:
                    H1 = 22;
                    H2 = 8;
                    L = 3;
                    Da = 10;
                    break;
                case 14:
                    H1 = 24;
                    H2 = 9;
                    L = 4;
                    Da = 11;
                    break;
                case 16:
                    H1 = 27;
                    H2 = 10;
                    L = 4;
                    Da = 13;
                    break;
                case 20:
                    H1 = 32;
                    H2 = 13;
                    L = 4;
                    Da = 16;
                    break;
                case 22:
                    H1 = 36;
                    H2 = 14;
                    L = 4;
                    Da = 18;
                    break;
                case 24:
                    H1 = 41;
                    H2 = 15;
                    L = 4;
                    Da = 20;
                    break;
                case 27:
                    H1 = 46;
                    H2 = 17;
                    L = 5;
                    Da = 22;
                    break;
                case 30:
                    H1 = 50;
                    H2 = 19;
                    L = 5;
                    Da = 24;
                    break;
                case 36:
                    H1 = 60;
                    H2 = 23;
                    L = 6;
                    Da = 29;
                    break;
                default:
                    return null;
            }
            // The hexagon is meshed flat and extruded by H2 upward. For dD = 16 this gives a head
            // 10 high, built from a hexagon region created with 13.5.
            Region region = Region.CreateHexagon(H1 / 2, true);
            Mesh mesh1 = region.ConvertToMesh(0.15, Mesh.natureType.PlanarPack);
            mesh1.ExtrudePlanar(new Vector3D(0, 0, H2));
            if (!headonly)
            {
                Region region2 = Region.CreateCircle(dD / 2.0);
                Mesh mesh2 = region2.ConvertToMesh(0.15, Mesh.natureType.PlanarPack);
                // The shank is long enough to cross the clamp length, the washer and the nut, with
                // 5 to spare past the nut. For dD = 16, klemmL = 50, washer and nut: dK = 50 + 4 +
                // 13 + 5 = 72.
                double dK = klemmL;
                if (washer)
                    dK += L;
                if (nut)
                    dK += Da+5;
                mesh2.ExtrudePlanar(new Vector3D(0, 0, -dK));
                mesh1.MergeWith(mesh2);
            }
            if (washer)
            {
                // Raising the head and shank by the washer thickness L leaves room below for the
                // washer. Because dK already included L, the shank tip stays at −klemmL − Da − 5,
                // which is −68 in the example above.
                mesh1.Translate(new Vector3D(0, 0, L));
                Mesh mesh3 = UnterScheibe(dD);
                if (mesh3 != null)
                    mesh1.MergeWith(mesh3);
            }
            // The nut is added after the washer shift, so it is not raised. It is a hexagon with a
            // hole of the shank radius, extruded down by Da and then moved to start at −klemmL. In
            // the example it spans z = −63..−50.
            if (nut)
            {
                Region region2 = Region.CreateHexagon(H1 / 2, true);
                Region region3 = Region.CreateCircle(Plane.XY, 0, 0, dD / 2.0);
                Region[] regions = Region.Difference(region2, region3);
                Mesh mesh2 = regions[0].ConvertToMesh(0.15, Mesh.natureType.PlanarPack);
                mesh2.ExtrudePlanar(new Vector3D(0, 0, -Da));
                mesh2.Translate(new Vector3D(0, 0, -klemmL));
                mesh1.MergeWith(mesh2);
            }
            return mesh1;
        }

        /// <summary>
        /// Builds a cylinder-head screw with a hexagon socket, using the same size keys as
        /// SechskantSchraube. It returns null for any other size. The head runs from z = 0 to T,
        /// and the shank and dL extend toward −Z.
        /// </summary>
        public Mesh InnenSechskantSchraube(int dD,
                bool washer = false,
                bool headonly = true, double dL = 0)
        {
            //https://de.wikipedia.org/wiki/Kopfschraube
            //Zylinderschraube mit Innensechskant
            double SW, D, H, T, K;
            switch (dD)
            {
                case 12:
                    D = 18;
                    K = 6;
                    SW = 10;
                    T = 12;
                    H = 3;
                    break;
                case 14:
                    D = 21;
                    K = 7;
                    SW = 12;
                    T = 14;
                    H = 4;
                    break;
                case 16:
                    D = 24;
                    K = 8;
                    SW = 14;
                    T = 16;
                    H = 4;
                    break;
                case 20:
                    D = 30;
                    K = 10;
                    SW = 17;
                    T = 20;
                    H = 4;
                    break;
                case 22:
                    D = 33;
                    K = 11;
                    SW = 17;
                    T = 22;
                    H = 4;
                    break;
                case 24:
                    D = 36;
                    K = 12;
                    SW = 19;
                    T = 24;
                    H = 4;
                    break;
                case 27:
                    D = 40;
                    K = 13.5;
                    SW = 19;
                    T = 27;
                    H = 5;
                    break;
                case 30:
                    D = 45;
                    K = 15.5;
                    SW = 22;
                    T = 30;
                    H = 5;
                    break;
                case 36:
                    D = 54;
                    K = 19;
                    SW = 27;
                    T = 36;
                    H = 6;
                    break;
                default:
                    return null;
            }

            // The head is built as a Brep so that a socket can be cut into it. The hexagon is
            // moved to the top face at z = T and removed downward over depth K. For dD = 20 this
            // gives a head of diameter 30 and height 20 with a socket 10 deep. Regen must run
            // before the Brep is meshed.
            var myCircle = Region.CreateCircle(D / 2);
            var myBrep = myCircle.ExtrudeAsBrep(T, 0.01, 0.001);
            var myPoly = wpf20.Entities.Region.CreateHexagon(SW / 2, true);
            myPoly.Translate(new Vector3D(0, 0, T));
            myBrep.ExtrudeRemove(myPoly, -K);
            myBrep.Regen(1);

            var myMesh = myBrep.ConvertToMesh(0, 0, Mesh.natureType.PlanarPack);

            if (!headonly)
            {
                // The shank is the thread diameter dD extruded down by dL, starting at the
                // underside of the head.
                Region region2 = Region.CreateCircle(dD / 2.0);
                Mesh mesh2 = region2.ConvertToMesh(0.15, Mesh.natureType.PlanarPack);
                mesh2.ExtrudePlanar(new Vector3D(0, 0, -dL));
                myMesh.MergeWith(mesh2);
            }

            if (washer)
            {
                // As in SechskantSchraube, the whole screw is raised by the washer thickness H
                // before the washer mesh is merged in.
                myMesh.Translate(new Vector3D(0, 0, H));
                Mesh mesh3 = UnterScheibe(dD);
                myMesh.MergeWith(mesh3);
            }

            return myMesh;
        }
        /// <summary>
        /// Builds an anchor head plate with a centre rib. The plate is a headB × headH rectangle in
        /// XY with corner radius Rr, extruded to thickness dt. The rounded outline only closes
        /// properly when 2·Rr is no larger than both headB and headH. The callers pass R as dt and
        /// the table value H as Rr; for example, dA = 16 gives a plate 4 thick with corners of
        /// radius 8.
        /// </summary>
        public Mesh AnchorHeader(double headH, double headB, double rA, double dt, double Rr)
        {
            var line1 = new Line(Rr, 0, 0, headB - Rr, 0, 0);
            var arc1 = new Arc(new Point3D(headB - Rr, Rr, 0), new Point3D(headB - Rr, 0, 0), new Point3D(headB, Rr, 0));
            var line2 = new Line(headB, Rr, 0, headB, headH - Rr, 0);
            var arc2 = new Arc(new Point3D(headB - Rr, headH - Rr, 0), new Point3D(headB, headH - Rr, 0), new Point3D(headB - Rr, headH, 0));
            var line3 = new Line(headB - Rr, headH, 0, Rr, headH, 0);
            var arc3 = new Arc(new Point3D(Rr, headH - Rr, 0), new Point3D(Rr, headH, 0), new Point3D(0, headH - Rr, 0));
            var line4 = new Line(0, headH - Rr, 0, 0, Rr, 0);
            var arc4 = new Arc(new Point3D(Rr, Rr, 0), new Point3D(0, Rr, 0), new Point3D(Rr, 0, 0));
            ICurve[] composite1Curves = { line1, arc1, line2, arc2, line3, arc3, line4, arc4 };
            var composite1 = new CompositeCurve(composite1Curves);
            var region1 = new Region(composite1);
            var body1 = region1.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            body1.ExtrudePlanar(new Vector3D(0, 0, dt));

            // The rib profile lies in the plane x = headB/2 − dt/2 and is given as (y, z) pairs.
            // It rises from the plate top at z = dt to z = 1.5·dt at both ends and peaks at z =
            // 2·dt over a flat of length 2·rA around headH/2. The callers pass rA = dA/2, so the
            // flat matches the bar diameter.
            var line2_1 = new Line(headB / 2 - dt / 2, 0, dt, headB / 2 - dt / 2, headH, dt);
            var line2_2 = new Line(headB / 2 - dt / 2, headH, dt, headB / 2 - dt / 2, headH, dt * 1.5);
            var line2_3 = new Line(headB / 2 - dt / 2, headH, dt * 1.5, headB / 2 - dt / 2, headH / 2 + rA, dt * 2);
            var line2_4 = new Line(headB / 2 - dt / 2, headH / 2 + rA, dt * 2, headB / 2 - dt / 2, headH / 2 - rA, dt * 2);
            var line2_5 = new Line(headB / 2 - dt / 2, headH / 2 - rA, dt * 2, headB / 2 - dt / 2, 0, dt * 1.5);
            var line2_6 = new Line(headB / 2 - dt / 2, 0, dt * 1.5, headB / 2 - dt / 2, 0, dt);
             var composite2Curves = new ICurve[]
                  { line2_1, line2_2, line2_3, line2_4, line2_5, line2_6 };
            var composite2 = new CompositeCurve(composite2Curves);
            var region2 = new wpf20.Entities.Region(composite2);
            Mesh corePlate = region2.ConvertToMesh(0.15, Mesh.natureType.Smooth);

            // Extruding by dt in X makes the rib dt wide and centred across headB.
            corePlate.ExtrudePlanar(new Vector3D(dt, 0, 0));

            body1.MergeWith(corePlate, true, true);
            return body1;
        }
        /// <summary>
        /// Sweeps a round bar of diameter dBar along a U-shaped path in XZ, with both legs ending
        /// at z = 0. Height and Width are outer sizes, and dR is the centreline bend radius around
        /// a pin of diameter dPin. Example: Height 200, Width 100, dBar 10, dPin 30 gives dR = 20,
        /// h1 = 175 and Len = 50. The top centreline is then at z = 195, or 200 at the outer face,
        /// and the legs are 90 apart, or 100 outside.
        /// </summary>
        public static Mesh UHanger(double Height, double Width, double dBar, double dPin)
        {
            double dR = (dPin + dBar) / 2;
            double h1 = Height - dR - dBar / 2;
            double Len = Width - dR * 2 - dBar;
            
            var line1 = new Line(0, 0, 0, 0, 0, h1);
            var arc1 = new Arc(new Point3D(dR, 0, h1), new Point3D(0, 0, h1), new Point3D(dR, 0, h1 + dR));
            var line2 = new Line(dR, 0, h1 + dR, Len + dR, 0, h1 + dR);
            var arc2 = new Arc(new Point3D(Len + dR, 0, h1), new Point3D(Len + dR, 0, h1 + dR), new Point3D(Len + 2 * dR, 0, h1));
            var line3 = new Line(Len + 2 * dR, 0, h1, Len + 2 * dR, 0, 0);
            ICurve[] composite1Curves = { line1, arc1, line2, arc2, line3 };
            var composite = new CompositeCurve(composite1Curves);
            // The bar section lies in XY so that it is perpendicular to the first leg, which runs
            // along Z.
            var pin = new Circle(Plane.XY, new Point3D(0, 0, 0), dBar / 2);
            return pin.SweepAsMesh(composite, 0.1, sweepMethodType.RotationMinimizing, Mesh.natureType.PlanarPack);
        }
        /// <summary>
        /// Sweeps a bar along a C-shaped path in XZ: a bottom run along +X, a bend up, a vertical
        /// back, a top run back along −X, and a final bend down that ends at x = 0. Example: Height
        /// 200, Width 100, dBar 10, dPin 30 gives dR = 20, Len = 75 and h = 150. The outer height
        /// is 190 + 10 = 200, and the outer width from the bar end is 95 + 5 = 100.
        /// </summary>
        public static Mesh CBar(double Height, double Width, double dBar, double dPin)
        {
            double dR = (dPin + dBar) / 2;
            double Len = Width - dR - dBar / 2;
            double h = Height - dR * 2 - dBar;
            var line1 = new Line(0, 0, 0, Len, 0, 0);
            var arc1 = new Arc(new Point3D(Len, 0, dR), new Point3D(Len, 0, 0), new Point3D(Len + dR, 0, dR));
            var line2 = new Line(Len + dR, 0, dR, Len + dR, 0, dR + h);
            var arc2 = new Arc(new Point3D(Len, 0, dR + h), new Point3D(Len + dR, 0, dR + h), new Point3D(Len, 0, 2 * dR + h));
            var line3 = new Line(Len, 0, 2*dR + h, dR, 0, 2*dR+h);
            var arc3 = new Arc(new Point3D(dR, 0, dR + h), new Point3D(dR, 0, 2 * dR + h), new Point3D(0, 0, dR + h));

            ICurve[] composite1Curves = { line1, arc1, line2, arc2, line3, arc3 };
            var composite = new CompositeCurve(composite1Curves);
            // The section lies in YZ so that it is perpendicular to the first segment, which runs
            // along X.
            var pin = new Circle(Plane.YZ, new Point3D(0, 0, 0), dBar / 2);
            return pin.SweepAsMesh(composite, 0.1, sweepMethodType.RotationMinimizing, Mesh.natureType.PlanarPack);
        }
        /// <summary>
        /// Builds a bent anchor bar, with a plate head or a Muffer-built part depending on type,
        /// stores it as a block and returns the block name. Any thrown exception yields an empty
        /// string. Types other than the two handled below get the bar only.
        /// </summary>
        public string EVNODORBogen(double dA, double dBR, double deltaX, double deltaY, double headB, double headH,
            double Lm, double deltaY2Draw, string type = "EVNODOR-H-G")
        {
            try
            {
                // The name encodes the type and all sizes that shape the geometry, so identical
                // parts share one block.
                string name = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}-{8}",
                    type, dA, deltaX + dBR / 2 + dA, deltaY + dBR / 2 + dA, dBR,
                    headB, headH, Lm, Math.Min(deltaY2Draw, deltaY));

                // When a block with this name exists, it is reused without rebuilding, even if
                // other arguments such as a colour-related one differ.
                if (Blocks.Contains(name))
                    return name;

                // These values feed the head or the Muffer call. Sizes above 26 keep the defaults:
                // R 4, H 6 and Da equal to dA. Dh and Dl always follow dA.
                double R = 4, H=6, Da = dA, Dh = dA / 2 + 2, Dl = dA / 2;
                if(dA <= 12)
                {
                    R = 4; H = 6; Da = 11;
                }
                else if(dA <= 14)
                {
                    R = 4; H = 7; Da = 13;
                }
                else if (dA <= 16)
                {
                    R = 4; H = 8; Da = 14;
                }
                else if (dA <= 18)
                {
                    R = 4; H = 8; Da = 16;
                }
                else if (dA <= 20)
                {
                    R = 5; H = 10; Da = 17;
                }
                else if (dA <= 22)
                {
                    R = 5; H = 10; Da = 19;
                }
                else if (dA <= 25)
                {
                    R = 5; H = 12.5; Da = 21;
                }
                else if (dA <= 26)
                {
                    R = 5; H = 12.5; Da = 24;
                }
                double deltaR = dBR / 2 + dA / 2;
                // The straight run is shortened by the space taken at its start. That space is R
                // for the plate head and Lm/2 for other types. The name above was built before
                // this change, so it reflects the caller's deltaX.
                double dR2 = type == "EVNODOR-H-G" ? R : Lm / 2;
                deltaX -= dR2;
                var line1 = new Line(0, 0, 0, 0, deltaX, 0);
                // The bend radius to the bar axis is dBR/2 + dA/2. The path runs along +Y in the
                // plane x = 0, turns down, and then continues along −Z by the smaller of deltaY
                // and deltaY2Draw.
                var arc1 = new Arc(new Point3D(0, deltaX, -deltaR), new Point3D(0, deltaX, 0), new Point3D(0, deltaX + deltaR, -deltaR));

                var line2 = new Line(0, deltaX + deltaR, -deltaR, 0, deltaX + deltaR, -deltaR - Math.Min(deltaY2Draw, deltaY));
                ICurve[] composite1Curves = { line1, arc1, line2 };
                var composite = new CompositeCurve(composite1Curves);

                // The circle lies in XZ so that it is perpendicular to the first run along Y.
                var core = new Circle(Plane.XZ, new Point3D(0, 0, 0), dA / 2);
                var region = new Region(core);

                var body = region.SweepAsMesh(composite, 0.1, sweepMethodType.RotationMinimizing, Mesh.natureType.PlanarPack);
                body.ColorMethod = colorMethodType.byEntity;
                body.Color = Color.SteelBlue;

                Block blk = new Block(name);
                var rotate = new Rotation(-Math.PI / 2, Vector3D.AxisX);
                if (type == "EVNODOR-H-G")
                {
                    // A rotation of −90° about X maps local z to +Y and local y to −Z. This turns
                    // the plate thickness toward the bar and sets headH vertical. After the shift
                    // by R, the plate spans y = R..2R and the rib spans y = 2R..3R, while the bar
                    // starts at y = R + 1.
                    body.Translate(0, R+1, 0);
                    blk.Entities.Add(body);

                    var cap = AnchorHeader(headH, headB, dA / 2, R, H);
                    cap.Translate(-headB / 2, -headH / 2, 0);
                    cap.TransformBy(rotate);//headH,headB <=>--> Z,X
                    cap.Translate(0, R, 0);
                    cap.ColorMethod = colorMethodType.byEntity;
                    cap.Color = Color.SteelBlue;
                    cap.MaterialName = metalMatName;
                    blk.Entities.Add(cap);
                }
                else if (type == "HBS-05-SG")
                {
                    // For this type the bar begins at half of Lm, and the Muffer part is added at
                    // the origin with no shift.
                    body.Translate(0, Lm/2, 0);
                    blk.Entities.Add(body);

                    var cap = Muffer(Lm, Da, Dh, Dl);

                    cap.ColorMethod = colorMethodType.byEntity;
                    cap.Color = Color.Gray;
                    cap.MaterialName = metalMatName;
                    cap.Translate(0,0, 0);
                    blk.Entities.Add(cap);
                }

                // AddOrReplace overwrites any block with the same name. The Contains check above
                // means this only happens on the first build.
                Blocks.AddOrReplace(blk);
                return name;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Registers a placeholder block under the given name unless that name already exists: a
        /// filled circle of radius dR crossed by its two diagonals.
        /// </summary>
        public void hscb_platzhalter(string name, double dR)
        {
            if (Blocks.Contains(name))
                return;
            Block blk = new Block(name);

            // Each line joins opposite points of the circle at ±45°, so the pair forms an X
            // through the centre.
            Line divline1 = new Line(new Point3D(dR * Math.Cos(Math.PI / 4), dR * Math.Sin(Math.PI / 4)),
                new Point3D(-dR * Math.Cos(Math.PI / 4), -dR * Math.Sin(Math.PI / 4)));
            Line divline2 = new Line(new Point3D(-dR * Math.Cos(Math.PI / 4), dR * Math.Sin(Math.PI / 4)),
                new Point3D(dR * Math.Cos(Math.PI / 4), -dR * Math.Sin(Math.PI / 4)));

            Region region = Region.CreateCircle(Plane.XY, dR);
            region.ColorMethod = colorMethodType.byEntity;
            region.Color = Color.FromArgb(255, Color.LightSteelBlue);

            // A rotation of +90° about X turns the XY drawing into the XZ plane. It is applied to
            // all three entities so that they stay aligned.
            var rotate = new Rotation(Math.PI / 2, Vector3D.AxisX);
            region.TransformBy(rotate);
            divline1.TransformBy(rotate);
            divline2.TransformBy(rotate);

            blk.Entities.Add(region);
            blk.Entities.Add(divline1);
            blk.Entities.Add(divline2);

            Blocks.AddOrReplace(blk);
        }

        /// <summary>
        /// Builds a straight stud of diameter dA and overall length L along −Y. Depending on type,
        /// it gets a plate head at one end or both, or Muffer parts at one end or both. The result
        /// is stored as a block and its name returned, or an empty string on bad size or any
        /// exception.
        /// </summary>
        public string EVNODORStudConnector(double dA, double L,
            double headB, double headH, double L3, double H,
            string type = "EVNODOR-HD")
        {
            try
            {
                if (dA <= 0)
                    return "";

                // Ha is the Muffer length. Above 26 the defaults apply: Ha = 5·dA and Da = dA.
                double R = 4, H1 = 6, Ha = 5 * dA, Da = dA, Dh = dA / 2 + 2, Dl = dA / 2;
                if (dA <= 12)
                {
                    R = 4; H1 = 6; Ha = 36; Da = 11;
                }
                else if (dA <= 14)
                {
                    R = 4; H1 = 7; Ha = 42; Da = 13;
                }
                else if (dA <= 16)
                {
                    R = 4; H1 = 8; Ha = 48; Da = 14;
                }
                else if (dA <= 18)
                {
                    R = 4; H1 = 8; Ha = 56; Da = 16;
                }
                else if (dA <= 20)
                {
                    R = 5; H1 = 10; Ha = 60; Da = 17;
                }
                else if (dA <= 22)
                {
                    R = 5; H1 = 10; Ha = 68; Da = 19;
                }
                else if (dA <= 25)
                {
                    R = 5; H1 = 12.5; Ha = 75; Da = 21;
                }
                else if (dA <= 26)
                {
                    R = 5; H1 = 12.5; Ha = 75; Da = 24;
                }
                // The name holds the type, dA, L and the head sizes. L3 and H do not affect it,
                // so calls that differ only in those reuse the first block built.
                string name = String.Format("{0}-{1:#}-{2:#}-{3}-{4}",
                    type, dA, L, headB, headH);
                // The {1:#} and {2:#} formats drop decimals by rounding, so for example dA 16.4
                // and 16 produce the same name and share one block.
                if (Blocks.Contains(name))
                    return name;

                Block blk = new Block(name);

                // The bar length leaves room for the parts at its ends. HD loses R at each head, A
                // and H lose R at one head, S loses R and half a Muffer, and SD loses half a
                // Muffer at each end. Any other type, including B-SH, keeps the full L. For dA =
                // 16 and L = 200, HD gives lb = 192.
                double lb = L;
                if (type == "EVNODOR-HD")
                    lb = L - R * 2;
                else if (type == "EVNODOR-A" || type == "EVNODOR-H")
                    lb = L - R;
                else if (type == "EVNODOR-S")
                    lb = L - R - Ha / 2;
                else if (type == "EVNODOR-SD")
                    lb = L - Ha;

                var core = MakeCylinder(dA / 2, lb, 64);
                if (type == "EVNODOR-SD")
                    core.Translate(0, 0, Ha / 2);
                else
                    core.Translate(0, 0, R);

                // A rotation of +90° about X maps +Z to −Y, so the offsets along Z above become
                // offsets along −Y. The same rotation is reused for the head so that both stay
                // aligned.
                var rotate = new Rotation(Math.PI / 2, Vector3D.AxisX);
                core.TransformBy(rotate);
                core.ColorMethod = colorMethodType.byEntity;
                core.Color = Color.SteelBlue;
                blk.Entities.Add(core);

                // These five types get a head at the near end, centred on the bar axis, with its
                // plate thickness and rib turned toward −Y.
                if (type == "EVNODOR-S" || type == "EVNODOR-HD" || type == "EVNODOR-A" ||type == "EVNODOR-H" || type=="EVNODOR-B-SH")
                {
                    var cap = AnchorHeader(headH, headB, dA / 2, R, H1);
                    cap.Translate(-headB / 2, -headH / 2, 0);
                    cap.TransformBy(rotate);
                    cap.ColorMethod = colorMethodType.byEntity;
                    cap.Color = Color.SteelBlue;
                    cap.MaterialName = metalMatName;
                    blk.Entities.Add(cap);

                    if (type == "EVNODOR-HD")
                    {
                        // HD gets a second head at the far end. The clone is turned 180° about Z
                        // so that it faces back along the bar, then moved by −L.
                        var cap2 = (Mesh)cap.Clone();
                        cap2.Rotate(Math.PI, Vector3D.AxisZ);
                        cap2.Translate(0, -L, 0);
                        blk.Entities.Add(cap2);
                    }
                }

                if (type == "EVNODOR-S" || type == "EVNODOR-SD")
                {
                    // The Muffer part for S and SD is placed at the far end, at y = −L.
                    var cap = Muffer(Ha, Da, Dh, Dl);

                    cap.ColorMethod = colorMethodType.byEntity;
                    cap.Color = Color.Gray;
                    cap.MaterialName = metalMatName;
                    cap.Translate(0,-L, 0);
                    blk.Entities.Add(cap);

                    if (type == "EVNODOR-SD")
                    {
                        // SD gets a second Muffer part: the clone is moved by L − Ha, so it sits
                        // at y = −Ha, at the near end.
                        var cap2 = (Mesh)cap.Clone();
                        cap2.Translate(0, L- Ha, 0);
                        blk.Entities.Add(cap2);
                    }
                }


                Blocks.AddOrReplace(blk);
                return name;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
