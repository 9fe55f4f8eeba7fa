/*
 * Draws load arrows, bearing plates and their dimension lines into the 3D model from the geometry,
 * design loads and construction type held in Pos2Draw. Each redraw method first removes what it
 * drew before, either by the EntityData tag, the PropLabel NameProp or the NamedLinearDim
 * NameProp, and then adds the new items, so calling it again does not stack duplicates.
 * RedrawLagerPlatte calls CreateLagerPlatte after removing the old plates. Each method ends with
 * Invalidate so the viewports repaint. Several methods clamp the column lengths L1col and L2col in
 * the same way to get the z base tc.
 */
using EVNODOR.Contracts;
using HDFrame.Measurement;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot.Labels;
using Telerik.Windows.Controls;
using System.Collections.Generic;
using System.Linq;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : devDept.Eyeshot.Model
    {
        #region Public Methods

        /// <summary>
        /// Redraw the 3D load model entities based on the specified load name.
        /// </summary>
        /// <param name="loadName">The load name. Valid types include "Fed", "Med", "Ved", "Ned", "Hed", "Ned,col", "Ved,col,o", or "Ped".</param>
        public void RedrawLoad3dModel(string loadName)
        {
            double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
            double bc = Pos2Draw.Geometry.Bc[Linear.mm];
            double hc = Pos2Draw.Geometry.Hc[Linear.mm];
            double a_L2 = Pos2Draw.Geometry.A_L2[Linear.mm];
            double hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
            double A_L = Pos2Draw.Geometry.A_L[Linear.mm];
            double D_L = Pos2Draw.Geometry.D_L[Linear.mm];
            double ac = Pos2Draw.Geometry.Ac[Linear.mm];
            double l1col = Pos2Draw.Geometry.L1col[Linear.mm];
            double l2col = Pos2Draw.Geometry.L2col[Linear.mm];
            // Upper limit for the column lengths. For FromIstAnschlussVollkommen with hcol = 400
            // it is Max(300, 420) = 420. For every other type it is 250.
            double lcoL = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromIstAnschlussVollkommen ? System.Math.Max(300, hcol + 20) : 250;
            double l1colNew = l1col;
            double l2colNew = l2col;
            // A negative length or one above the limit is replaced by the limit. For example,
            // l1col = -1 with a limit of 250 becomes 250. The clamped l2col is used as tc, the z
            // height where the corbel starts.
            if (l1col < 0 || l1col > lcoL) l1colNew = lcoL;
            if (l2col < 0 || l2col > lcoL) l2colNew = lcoL;
            double tc = l2colNew;

            // ToList takes a copy first, because Remove cannot run while the Entities collection
            // is being enumerated. Only entities whose EntityData string equals loadName are
            // removed, so other loads stay in place.
            List<Entity> entitiesToRemove = this.Entities.Where(x => (x.EntityData as string) == loadName).ToList();

            foreach (Entity entity in entitiesToRemove)
            {
                Entities.Remove(entity);
            }

            // Labels are kept per viewport, so the matching PropLabels are cleared from viewports
            // 0, 1 and 2 one by one. Indexing Viewports[2] needs at least three viewports.
            var labelsToRemove = this.Viewports[0].Labels.Where(x => 
            x is PropLabel pl && pl.NameProp == loadName).ToList();
            foreach (var label in labelsToRemove)
            {
                this.Viewports[0].Labels.Remove(label);
            }

            labelsToRemove = this.Viewports[1].Labels.Where(x =>
           x is PropLabel pl && pl.NameProp == loadName).ToList();
            foreach (var label in labelsToRemove)
            {
                this.Viewports[1].Labels.Remove(label);
            }

            labelsToRemove = this.Viewports[2].Labels.Where(x =>
           x is PropLabel pl && pl.NameProp == loadName).ToList();
            foreach (var label in labelsToRemove)
            {
                this.Viewports[2].Labels.Remove(label);
            }

            if (Pos2Draw.ConstructiveSpec.ApplicationTyp==EApplicationTyp.Zwischenlage)
            {
                // Fed is drawn at the corbel centre, x = bcol/2 and y = -ac, at the top of the
                // corbel z = tc + hc. Hed is drawn D_L higher, at the top of the bearing plate
                // that CreateLagerPlatte places at the same z.
                if (loadName == "Fed") createArrowFed(bcol / 2, -ac, tc + hc, Pos2Draw.DesignLoad.Fed[Pointload.kN], "Fed",null, labelvec2);
                if (loadName == "Hed") createArrowHed(bcol / 2, -ac, tc + hc + D_L, Pos2Draw.DesignLoad.Hed[Pointload.kN], false, "Hed", null, labelvec2);
                // With a double corbel, the same loads are drawn again on the opposite face at y =
                // hcol + ac. There the label offset changes, and Hed gets true instead of false.
                if (Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
                {
                    if (loadName == "Fed") createArrowFed(bcol / 2, hcol + ac, tc + hc, Pos2Draw.DesignLoad.Fed[Pointload.kN], "Fed", null, new Vector2D(-20, 20));
                    if (loadName == "Hed") createArrowHed(bcol / 2, hcol + ac, tc + hc + D_L, Pos2Draw.DesignLoad.Hed[Pointload.kN], true, "Hed", null, new Vector2D(-20, 20));
                }
            }
            else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromIstAnschlussVollkommen)
            {
                if (loadName == "Ned,col")
                {
                    // The column normal force sits on the column axis, at (bcol/2, hcol/2), and at
                    // the top of the upper column length, tc + hc + l1colNew. The shear Ved is
                    // passed negated at z = tc + hc.
                    createArrowFed(bcol / 2, hcol / 2, tc + hc + l1colNew, Pos2Draw.DesignLoad.Ned[Pointload.kN], "Ned,col", null, new Vector2D(20, 0));
                }
                if (loadName == "Ved,col,o")
                {
                    createArrowHed(bcol / 2, hcol / 2, tc + hc, -Pos2Draw.DesignLoad.Ved[Pointload.kN], false, "Ved,col,o", null, new Vector2D(40, 20));
                }
            }
            else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromBasisplatteMoment || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromBasisplatteNormalkraft)
            {

                if (loadName == "Ved")
                {
                    // With an elastomer bearing, the arrow goes to the middle of the plate's span,
                    // a_L2 to a_L2 + A_L. This is the span that CreateLagerPlatte and
                    // RedrawLagerPlatte use for the plate.
                    if (Pos2Draw.ConstructiveSpec.UseElastomerlager) createArrowFed(bc / 2, a_L2 + A_L / 2, tc + D_L - 50, Pos2Draw.DesignLoad.Ved[Pointload.kN], "Ved", null, new Vector2D(20,20));
                    else
                    {
                        string concrete = Pos2Draw.ConstructiveSpec.Concrete;
                        // Takes characters 1 and 2 of the concrete name as the strength. Example:
                        // a name whose second and third characters are "30" gives fck = 30; a
                        // shorter string throws, and a non-numeric one fails Parse.
                        double fck = double.Parse(concrete.Substring(1, 2));
                        // Design strength is 0.85 * fck / 1.5. For example, fck = 30 gives 17
                        // N/mm².
                        double fcd = 0.85 * fck / 1.5;
                        double Vedn = Pos2Draw.DesignLoad.Ved[Pointload.kN];
                        // Contact length from kN to N: y2 = 2 * Ved * 1000 / (fcd * bc). Example:
                        // Ved = 100, fcd = 17, bc = 400 gives about 29.4 mm; the arrow is placed
                        // at y2 / 3, the centroid of a triangular stress block. bc of zero gives
                        // infinity.
                        double y2 = 2 * Vedn * 1000 /(fcd*bc);
                        createArrowFed(bc / 2, y2/ 3, tc - 50, Pos2Draw.DesignLoad.Ved[Pointload.kN], "Ved", null, new Vector2D(20,20));
                    }
                }

                if (loadName == "Ned")
                {
                    if (Pos2Draw.ConstructiveSpec.UseElastomerlager) createArrowHed(bc / 2, a_L2 + A_L / 2, tc + D_L, Pos2Draw.DesignLoad.Ned[Pointload.kN], false, "Ned", null, new Vector2D(20, 20));
                    else
                    {
                        string concrete = Pos2Draw.ConstructiveSpec.Concrete;
                        // y2 is computed as in the Ved branch and from Ved, not Ned. So the Ned
                        // arrow is placed at the same y as the Ved arrow, but at z = tc instead of
                        // tc - 50.
                        double fck = double.Parse(concrete.Substring(1, 2));
                        double fcd = 0.85 * fck / 1.5;
                        double Vedn = Pos2Draw.DesignLoad.Ved[Pointload.kN];
                        double y2 = 2 * Vedn * 1000 / (fcd * bc);
                        createArrowHed(bc / 2, y2 / 3, tc, Pos2Draw.DesignLoad.Ned[Pointload.kN], false, "Ned", null, new Vector2D(20, 20));
                    }
                }
                
                    if (loadName == "Ped")
                {

                    // Min(hc + 50, 400) is never above hc + 50, so the Max always gives hc + 50.
                    // As a result, l_2 = hc + 50 + A. For example, hc = 300 and A = 200 give l_2 =
                    // 550.
                    double l_2 = System.Math.Max(System.Math.Min(hc + 50, 400), hc + 50)+Pos2Draw.Geometry.A[Linear.mm];

                    createArrowFed(bc / 2, Pos2Draw.Geometry.A[Linear.mm], tc + D_L + hc - 50, Pos2Draw.DesignLoad.Pd[Lineload.kN_m], "Ped", null, new Vector2D(20, 20));
                    // The line load is shown as ten arrows: one at y = A, plus nine more stepping
                    // back by l_2/10 each. With l_2 = 550 and A = 200, they run from y = 200 down
                    // to 200 - 495 = -295.
                    for (int i=1;i< 10; i++)
                    {
                        createArrowFed(bc / 2, Pos2Draw.Geometry.A[Linear.mm]- l_2*i/10, tc + D_L + hc - 50, Pos2Draw.DesignLoad.Pd[Lineload.kN_m], "Ped", null, new Vector2D(20, 20));
                    }
                }
            }
            else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.AnalysisStressAndRebars)
            {
                // If IsFPMittig is set, the offset centres bc within bcol, so R1x + bc/2 = bcol/2.
                // For example, bcol = 400 and bc = 200 give R1x = 100 and x = 200. Otherwise the
                // stored R1 is used.
                double R1x = Pos2Draw.HUC.IsFPMittig
                    ? (bcol - bc) / 2
                    : Pos2Draw.HUC.R1[Linear.mm];

                // Loads are drawn at y = -(TC + 35), in front of the face at y = 0.
                double baseY = Pos2Draw.Geometry.TC[Linear.mm] + 35;

                if (loadName == "Ved")
                    createArrowFed(
                        R1x + bc / 2,
                        -baseY,
                        tc + hc / 2 - 40,
                        Pos2Draw.DesignLoad.Ved[Pointload.kN],
                        "Ved"
                        ,null
                        ,null
                        ,"LOAD_V3D");

                if (loadName == "Ned")
                    createArrowHed(
                        R1x + bc / 2,
                        -baseY,
                        tc + hc / 2,
                        Pos2Draw.DesignLoad.Ned[Pointload.kN],
                        false,
                        "Ned"
                        , null
                        , null
                        , "LOAD_V3D");

                if (loadName == "Med")
                    createArrowMx(
                        R1x + bc / 2,
                        -baseY,
                        tc + hc / 2,
                        Pos2Draw.DesignLoad.Med[PointMoment.kNm],
                        "Med",
                        new Vector2D(-20, -60)
                        , null
                        , "LOAD_V3D");
            }
            else if(Pos2Draw.ConstructiveSpec.ApplicationTyp== EApplicationTyp.FromWelding)
            {
                // When hscc is set, its width, back thickness, height and lever arm replace the
                // values taken from Geometry. When it is null, bc, TC, hc and a lever arm of 35
                // are used.
                double konsolBreite = hscc != null ? hscc.KonsolBreite : bc;
                double R1x = Pos2Draw.HUC.IsFPMittig
                    ? (bcol - konsolBreite) / 2
                    : Pos2Draw.HUC.R1[Linear.mm];
                double backThickness = hscc != null ? hscc.BackThickness : Pos2Draw.Geometry.TC[Linear.mm];
                // z is the top of the corbel plus its back thickness, measured from tc.
                double loadZ = hscc != null ? tc + hscc.KonsolHoehe + backThickness : tc + hc + backThickness;
                double loadX = R1x + konsolBreite / 2;
                double leverArm = hscc != null ? hscc.AeussererHebelarm : 35f;
                
                if (loadName == "Fed") createArrowFed(loadX, -leverArm, loadZ, Pos2Draw.DesignLoad.Fed[Pointload.kN], "Fed"
                        , null
                        , null
                        , "LOAD_V3D");

                if (loadName == "Hed")
                    createArrowHed(loadX, -leverArm, loadZ, Pos2Draw.DesignLoad.Hed[Pointload.kN], false, "Hed"
                        , null
                        , null
                        , "LOAD_V3D");
            }
            else if(Pos2Draw.ConstructiveSpec.ApplicationTyp==EApplicationTyp.FromKnobelsdorfOrModular)
            {
                double R1x = Pos2Draw.HUC.IsFPMittig
                    ? (bcol - bc) / 2
                    : Pos2Draw.HUC.R1[Linear.mm];

                // If ZuggurtPts has any points, the loads move further out by Min(hc, 300). For
                // example, TC = 20 and hc = 400 give 20 + 35 + 300 = 355. Without points the
                // offset is 55.
                double moveup = Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts.Count > 0
                    ? Pos2Draw.Geometry.TC[Linear.mm] + 35+ System.Math.Min(hc, 300)
                    : Pos2Draw.Geometry.TC[Linear.mm] + 35;


                if (loadName == "Ved")
                    createArrowFed(
                        R1x + bc / 2,
                        -moveup,
                        tc + hc / 2 - 40,
                        Pos2Draw.DesignLoad.Ved[Pointload.kN],
                        "Ved",
                        null
                        ,null
                        ,"LOAD_V3D");

                // The moment arrow is drawn only for DSTV types that come no later than IH4 in the
                // EDSTVTyp enum order.
                if (loadName == "Med" &&
                    Pos2Draw.HUC.DstvTyp <= EDSTVTyp.IH4)
                    createArrowMx(
                        R1x + bc / 2,
                        -moveup,
                        tc + hc / 2,
                        Pos2Draw.DesignLoad.Med[PointMoment.kNm],
                        "Med",
                        new Vector2D(-20, -60)
                        ,null
                        ,"LOAD_V3D");
            }

            // Invalidate repaints the viewports, so removals are shown even when no branch drew a
            // new arrow.
            Invalidate();
        }

        /// <summary>
        /// Creates the bearing plate.
        /// </summary>
        public void CreateLagerPlatte()
        {
            // Any exception is swallowed, so a failure leaves the model with no plate and no error
            // shown.
            try
            {
                if (Pos2Draw == null) return;
                double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
                double hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
                double hc = Pos2Draw.Geometry.Hc[Linear.mm];
                double bc = Pos2Draw.Geometry.Bc[Linear.mm];
                double A_L = Pos2Draw.Geometry.A_L[Linear.mm];
                double B_L = Pos2Draw.Geometry.B_L[Linear.mm];
                double D_L = Pos2Draw.Geometry.D_L[Linear.mm];
                double ac = Pos2Draw.Geometry.Ac[Linear.mm];

                // The plate is B_L in x, A_L in y and D_L thick. It is added without removing
                // older plates, so RedrawLagerPlatte does that removal first.
                Mesh bl = MakeBox(B_L, A_L, D_L);
                double l2col = Pos2Draw.Geometry.L2col[Linear.mm];
                // The limit and clamp on l2col match RedrawLoad3dModel, so tc here is the same
                // base height that the load arrows use.
                double lcoL = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromIstAnschlussVollkommen ? System.Math.Max(300, hcol + 20) : 250;
                double l2colNew = l2col;
                if (l2col < 0 || l2col > lcoL) l2colNew = lcoL;
                double tc = l2colNew;
                // Default placement takes half the plate size away from bcol/2 and -ac, where Fed
                // is drawn. The plate's z starts on top of the corbel at tc + hc.
                Translation lt = new Translation((bcol - B_L) / 2, -(ac + A_L / 2), tc + hc);
                double a_L2 = Pos2Draw.Geometry.A_L2[Linear.mm];

                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromBasisplatteMoment || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromBasisplatteNormalkraft)
                {
                    // A base plate without an elastomer bearing has no plate, so the method
                    // returns before adding anything or calling Invalidate.
                    if (!Pos2Draw.ConstructiveSpec.UseElastomerlager)
                        return;

                    lt = new Translation((bc - B_L) / 2, a_L2, tc);

                }



                bl.TransformBy(lt);
                bl.ColorMethod = colorMethodType.byEntity;
                bl.Color = System.Drawing.Color.Gray;
                bl.Selectable = false;
                // "BearingPlate" is the tag that RedrawLagerPlatte uses to find and remove the
                // plates.
                bl.EntityData = "BearingPlate";
                bl.LineWeight = 0.1f;

                Entities.Add(bl);

                // The second plate is centred at y = hcol + ac, matching the mirrored Fed arrow
                // for a double corbel.
                if (Pos2Draw.ConstructiveSpec.IsDoubleCorbel & Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Zwischenlage)
                {
                    Mesh bl2 = MakeBox(B_L, A_L, D_L);
                    lt = new Translation((bcol - B_L) / 2, hcol + (ac - A_L / 2), tc + hc);
                    bl2.TransformBy(lt);
                    bl2.ColorMethod = colorMethodType.byEntity;
                    bl2.Color = System.Drawing.Color.Gray;
                    bl2.Selectable = false;
                    bl2.EntityData = "BearingPlate";
                    bl2.LineWeight = 0.1f;

                    Entities.Add(bl2);
                }
                Invalidate();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Redraws the bearing plate and its dimensions.
        /// </summary>
        public void RedrawLagerPlatte()
        {
            // Any exception is swallowed. If it happens part way, the old items may already be
            // removed while the new ones are not yet added.
            try
            {
                List<Entity> entitiesToRemove = this.Entities.Where(x => (x.EntityData as string) == "BearingPlate").ToList();

                foreach (Entity entity in entitiesToRemove)
                {
                    Entities.Remove(entity);
                }
                // The AL, BL and DL dimensions are removed by NameProp, so the new ones added
                // below do not duplicate them.
                List<Entity> temp = this.Entities.Where(x => (x is NamedLinearDim namedd && namedd.NameProp == "AL")).ToList();

                foreach (Entity entity in temp)
                {
                    Entities.Remove(entity);
                }
                temp = this.Entities.Where(x => (x is NamedLinearDim namedd && namedd.NameProp == "BL")).ToList();

                foreach (Entity entity in temp)
                {
                    Entities.Remove(entity);
                }
                temp = this.Entities.Where(x => (x is NamedLinearDim namedd && namedd.NameProp == "DL")).ToList();

                foreach (Entity entity in temp)
                {
                    Entities.Remove(entity);
                }

                // These three types get no bearing plate, but their old plates and dimensions were
                // still removed above.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.FromIstAnschlussVollkommen 
                    && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.AnalysisStressAndRebars
                    && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.FromWelding)
                    CreateLagerPlatte();

                double A_L = Pos2Draw.Geometry.A_L[Linear.mm];
                double B_L = Pos2Draw.Geometry.B_L[Linear.mm];
                double D_L = Pos2Draw.Geometry.D_L[Linear.mm];
                double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
                double hc = Pos2Draw.Geometry.Hc[Linear.mm];
                double Hc = Pos2Draw.Geometry.Hc[Linear.mm];
                double Lc = Pos2Draw.Geometry.Lc[Linear.mm];
                double ac = Pos2Draw.Geometry.Ac[Linear.mm];

                double l2col = Pos2Draw.Geometry.L2col[Linear.mm];
                // Here the column-length limit for FromIstAnschlussVollkommen is built from hc,
                // while the other methods use hcol. is_column becomes the z plane of the
                // dimensions.
                double lcoL = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromIstAnschlussVollkommen ? System.Math.Max(300, hc + 20) : 250;
                double l2colNew = l2col;
                if (l2col < 0 || l2col > lcoL) l2colNew = lcoL;
                double is_column = l2colNew;
                // bc is a zero x base here, not the corbel width. hcol2 is the column width bcol.
                double bc = 0;
                double hcol2 = bcol;
                Plane p1 = Plane.XY;
                Plane p2 = Plane.XY;
                // p2 is the XY plane turned -90° about Z, so the AL dimension reads along Y. p1
                // stays unrotated for BL along X.
                p2.Rotate((-System.Math.PI / 2), Vector3D.AxisZ, Point3D.Origin);

                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Zwischenlage)
                {
                    // AL runs across the plate from y = -ac + A_L/2 to y = -ac - A_L/2, at the
                    // plate's left edge. Its text line is pushed out to x = -dimoffset.
                    var Length1 = MakeLinearDim(p2,
                        new Point3D(bc + (hcol2 - B_L) / 2, -ac + A_L / 2, is_column),
                        new Point3D(bc + (hcol2 - B_L) / 2, -ac - A_L / 2, is_column),
                        new Point3D(bc - dimoffset, -ac, is_column),
                        "AL", A_L, A_L, dimtxtH);

                    Length1.Selectable = true;
                    this.Entities.Add(Length1, "Dimension VTOP");

                    // BL is drawn at y = -Lc, using the stored Lc, with its text dimoffset further
                    // out.
                    var Width1 = MakeLinearDim(p1,
                        new Point3D(bc + (hcol2 - B_L) / 2, -Lc, is_column),
                        new Point3D(bc + (hcol2 + B_L) / 2, -Lc, is_column),
                        new Point3D(bc + hcol2 / 2, -Lc - dimoffset, is_column),
                        "BL", B_L, B_L, dimtxtH);

                    Width1.Selectable = true;
                    this.Entities.Add(Width1, "Dimension VTOP");

                    // The plane's x axis is Z and its y axis is Y, which makes the DL dimension
                    // vertical.
                    Plane p3 = new Plane(Point3D.Origin, Vector3D.AxisZ, Vector3D.AxisY);

                    // DL measures from z = is_column + Hc up to is_column + Hc + D_L, the plate
                    // thickness on top of the corbel.
                    var Height1 = MakeLinearDim(p3,
                        new Point3D(hcol2 / 2, -ac + A_L / 2, is_column + Hc + D_L),
                        new Point3D(hcol2 / 2, -Lc, is_column + Hc),
                        new Point3D(hcol2 / 2, -Lc - dimoffset * 2, is_column + Hc + D_L),
                        "DL", D_L, D_L, dimtxtH);

                    Height1.Selectable = true;
                    this.Entities.Add(Height1, "Dimension VLEFT");
                }

                if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromBasisplatteMoment
                    || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromBasisplatteNormalkraft)
                    && Pos2Draw.ConstructiveSpec.UseElastomerlager)
                {
                    // For base plates, the plate is centred in the corbel width Bc and spans y
                    // from A_L2 to A_L2 + A_L, matching the placement in CreateLagerPlatte.
                    double bcol2 = Pos2Draw.Geometry.Bc[Linear.mm];
                    double A = Pos2Draw.Geometry.A[Linear.mm];
                    double A_l2 = Pos2Draw.Geometry.A_L2[Linear.mm];

                    var Length1 = MakeLinearDim(p2,
                        new Point3D(bc + (bcol2 - B_L) / 2, A_l2, is_column),
                        new Point3D(bc + (bcol2 - B_L) / 2, A_l2 + A_L, is_column),
                        new Point3D(bc - dimoffset, A_l2 + A_L / 2, is_column),
                        "AL", A_L, A_L, dimtxtH);

                    Length1.Selectable = true;
                    Length1.LineWeight = 0.1f;
                    this.Entities.Add(Length1, "Dimension VTOP");

                    // The BL text line sits at y = A + 30 + dimoffset, beyond the far edge of the
                    // corbel.
                    var Width1 = MakeLinearDim(p1,
                        new Point3D(bc + (bcol2 - B_L) / 2, A_l2 + A_L, is_column),
                         new Point3D(bc + (bcol2 + B_L) / 2, A_l2 + A_L, is_column),
                        new Point3D(bc + bcol2 / 2, A + 30 + dimoffset, is_column),
                        "BL", B_L, B_L, dimtxtH);

                    Width1.Selectable = true;
                    Width1.LineWeight = 0.1f;
                    this.Entities.Add(Width1, "Dimension VTOP");
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Redraws the dimension line for AC.
        /// </summary>
        public void RedrawDimensionAC()
        {
            // Any exception is swallowed, so the AC dimension may be left removed and not redrawn.
            try
            {
                if (Pos2Draw == null) return;

                // Removing the old AC dimension first keeps a single one in the model.
                List<Entity> temp = this.Entities.Where(x => (x is NamedLinearDim namedd && namedd.NameProp == "AC")).ToList();

                foreach (Entity entity in temp)
                {
                    Entities.Remove(entity);
                }

                double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
                double hc = Pos2Draw.Geometry.Hc[Linear.mm];
                double Hc = Pos2Draw.Geometry.Hc[Linear.mm];
                double ac = Pos2Draw.Geometry.Ac[Linear.mm];

                double l1col = Pos2Draw.Geometry.L1col[Linear.mm];
                double l2col = Pos2Draw.Geometry.L2col[Linear.mm];
                double lcoL = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FromIstAnschlussVollkommen ? System.Math.Max(300, hc + 20) : 250;
                double l1colNew = l1col;
                if (l1col < 0 || l1col > lcoL) l1colNew = lcoL;
                double l2colNew = l2col;
                if (l2col < 0 || l2col > lcoL) l2colNew = lcoL;
                double tc = l2colNew;
                double bc = 0;
                // Lc is the clamped total height, l1colNew + Hc + l2colNew. For example, a type
                // other than FromIstAnschlussVollkommen with l1col = 300, Hc = 400 and l2col = 100
                // gives 250 + 400 + 100 = 750.
                double Lc = l1colNew + Hc + l2colNew;
                double hcol2 = bcol;

                Plane p1 = Plane.YZ;
                // YZ turned by π about Z, so the dimension reads along Y while facing the opposite
                // way.
                p1.Rotate(System.Math.PI, Vector3D.AxisZ, Point3D.Origin);

                // AC measures from y = -ac to the face at y = 0, 115 above the top of the corbel.
                // Its text is placed above the column top at Lc + dimoffset.
                var Length1 = MakeLinearDim(p1,
                    new Point3D(bc + (hcol2 / 2), -ac, tc + hc + 115),
                    new Point3D(bc + (hcol2 / 2), 0, tc + hc + 115),
                    new Point3D(bc + (hcol2 / 2), -ac / 2, Lc + dimoffset),
                    "AC", ac, ac, dimtxtH);

                Length1.Selectable = true;

                this.Entities.Add(Length1, "Dimension VLEFT");
            }
            catch (System.Exception)
            {

            }
        }
        #endregion
    }
}
