/*
 * Builds the measurement annotations for the part held in Pos2Draw and appends them to the model's
 * Entities list as NamedLinearDim objects. CreateDimensions reads the geometry in millimetres and
 * adjusts the length and height for each application type. It then walks a fixed sequence of type
 * checks, each adding dimensions under a group name such as "Dimension VTOP", "Dimension VLEFT",
 * "Dimension VFRONT", "Dimension_FP" or "Dimension_PP". Besides Pos2Draw it reads the hscb and
 * hscc fields and the dimoffset, dimtxtH and dimtxtH2 settings. Nothing here removes existing
 * entities, so each call adds a fresh set alongside whatever the list already holds.
 */
using System;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using HDFrame.Measurement;
using EVNODOR.Contracts;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : devDept.Eyeshot.Model
    {


        #region CreateDimensions
        /// <summary>
        /// Adds every dimension for the current Pos2Draw in one pass. Local values such as l, hb,
        /// hup, bp and L2colshow are reassigned part way through, and later blocks read the
        /// reassigned values. Moving a block therefore changes the coordinates of the blocks after
        /// it. Every dimension is built by MakeLinearDim from a plane, two measured points, a text
        /// point, a name, two numeric values and a text height. Each one then gets Selectable,
        /// LineWeight 0.1 and sometimes MinVal, MaxVal or EntityData before it is added to
        /// Entities.
        /// </summary>
        public void CreateDimensions()
        {
            // Any exception raised while reading values or building dimensions is caught and
            // discarded. Dimensions already added before the failure stay in Entities and the rest
            // of the sequence is skipped. For example, if hszZug is indexed past its end in the
            // HSCC branch, the drawing keeps only the dimensions added before that point.
            try
            {
                // With no part to draw, the method returns before touching Entities, so the model
                // keeps exactly what it had.
                if (Pos2Draw == null)
                    return;

                // Each geometric value is read through the [Linear.mm] indexer, so every
                // coordinate and length below uses that one unit. These locals are starting values
                // only: l, hb, bpole and iiLD are overwritten for some application types further
                // down.
                double bpole = Pos2Draw.Geometry.Bcol[Linear.mm];
                double hp = Pos2Draw.Geometry.Hcol[Linear.mm];
                double bp = Pos2Draw.Geometry.Bc[Linear.mm];
                double hb = Pos2Draw.Geometry.Hc[Linear.mm];
                double l = Pos2Draw.Geometry.Lc[Linear.mm];
                double hub = Pos2Draw.Geometry.Evnodor[Linear.mm];
                double L2 = Pos2Draw.Geometry.Lsc[Linear.mm];
                double t = Pos2Draw.Geometry.TC[Linear.mm];
                // hup is the x offset of the corbel's left face from the column edge. When
                // IsFPMittig is set it centres the corbel: bpole 400 and bp 300 give (400 - 300) /
                // 2 = 50. Otherwise it takes HUC.R1 directly. The HSCC branch near the end
                // recomputes it from the plate width.
                double hup = Pos2Draw.HUC.IsFPMittig ? (bpole - bp) / 2 : Pos2Draw.HUC.R1[Linear.mm];
                // minD is the larger of 2.2 times the hole diameter and the foot height. A hole of
                // 22 and a foot height of 40 give max(48.4, 40) = 48.4. It is used only for the
                // two-row Staubalken E12 split further down.
                double minD = Math.Max(2.2 * Pos2Draw.ResultsHSCB.HSCB.Lochdurchmesser, Pos2Draw.ResultsHSCB.HSCB.Fusshoehe);
                double iiLA = Pos2Draw.Geometry.A_L[Linear.mm];
                double iiLB = Pos2Draw.Geometry.B_L[Linear.mm];
                double iiLD = Pos2Draw.Geometry.D_L[Linear.mm];
                double Ac = Pos2Draw.Geometry.Ac[Linear.mm];
                double L1col = Pos2Draw.Geometry.L1col[Linear.mm];
                double L2col = Pos2Draw.Geometry.L2col[Linear.mm];
                // openingLength caps how much column is drawn above and below the corbel.
                // Fundament uses at least 300, or hp + 20 when that is larger: hp 400 gives 420.
                // Every other type uses 250.
                double openingLength = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Fundament ? Math.Max(300, hp + 20) : 250;
                // The *Show copies hold the lengths actually drawn, while L1col and L2col keep the
                // stored values. Both pairs are passed to the L1COL and L2COL dimensions, so the
                // raw value and the drawn length can differ.
                double L1colShow = L1col;
                double L2colShow = L2col;
                // A negative length or one longer than openingLength is replaced by openingLength.
                // For example, L1col = -1 with a 250 cap draws 250, and L1col = 600 also draws
                // 250, while L1col = 180 is drawn as 180.
                if (L1col < 0 || L1col > openingLength)
                    L1colShow = openingLength;
                if (L2col < 0 || L2col > openingLength)
                    L2colShow = openingLength;
                // L2colshow starts equal to L2colShow but is the copy that gets shifted by iiLD
                // for Auflaufkonsole types. L2colShow keeps the unshifted value, and the L2COL
                // dimension near the end uses that one.
                double L2colshow = L2colShow;
                double A = Pos2Draw.Geometry.A[Linear.mm];
                double iiLA2 = Pos2Draw.Geometry.A_L2[Linear.mm];

                // Both Auflaufkonsole variants replace l and use the corbel width as the column
                // width. This makes every later bpole-based offset, such as (bpole - bp) / 2,
                // equal to zero for them.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflaufkonsole ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflaufkonsole2step)
                {
                    // Höhe am Auflager
                    l = Math.Max(Math.Min(400, hb + 50), hb + 50);
                    bpole = bp;
                    // Without an elastomer bearing the DL offset is forced to zero, so the later
                    // L2colshow += iiLD shift leaves L2colshow unchanged.
                    if (!Pos2Draw.ConstructiveSpec.UseElastomerlager)
                        iiLD = 0;
                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken)
                {
                    // For Staubalken the projecting length is taken from TP instead of Lc.
                    l = Pos2Draw.Geometry.TP[Linear.mm];
                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB)
                {
                    // An HSCB corbel with at least one tension point gets l = TC + min(hb, 300).
                    // TC 20 with hb 350 gives 20 + 300 = 320. With no points l is just TC.
                    l = Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts.Count > 0 ? Pos2Draw.Geometry.TC[Linear.mm] + Math.Min(hb, 300) : Pos2Draw.Geometry.TC[Linear.mm];
                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                {
                    // When hscc is null, l falls to 0 and hb keeps its earlier value, because a
                    // null operand makes the whole difference null and ?? then takes hb. When hscc
                    // is set, hb becomes the corbel height minus the top thickness.
                    l = hscc?.KonsolLaenge ?? 0;
                    hb = (hscc?.KonsolHoehe - hscc?.TopThickness) ?? hb;
                }

                // z0 is the top of the drawn column: lower column + corbel height + upper column.
                // For example, 250 + 300 + 250 = 800. The top-edge BCOL dimensions are placed at
                // this height.
                double z0 = L1colShow + hb + L2colshow;

                // HSCC recomputes z0 from the hscc values directly; with hscc set, this gives the
                // same hb that was derived above.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC && hscc != null)
                    z0 = L1colShow + hscc.KonsolHoehe - hscc.TopThickness + L2colshow;

                // The origin is the column's front-left corner. x runs across the column width to
                // bpole, y runs through the depth to hp, and the corbel extends to negative y by
                // l.
                double x0 = 0;
                double y0 = 0;
                double x0COL = bpole;
                double y0COL = hp;
                double z0COL = z0;

                // planeYZ and planeXZ are the rotated drawing planes for dimensions that measure
                // along y. The plane for each dimension is chosen so that it lies in the direction
                // of the two measured points.
                Plane xy = Plane.XY;
                Plane planeYZ = Plane.XY;
                planeYZ.Rotate(-Math.PI / 2, Vector3D.AxisZ, Point3D.Origin);
                Plane planeXZ = Plane.YZ;
                planeXZ.Rotate(Math.PI, Vector3D.AxisZ, Point3D.Origin);

                // Flansch and Fundament get column width and depth dimensions drawn on the top
                // face at z0COL. They are grouped with the other "Dimension VTOP" entries.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Flansch ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Fundament)
                {
                    // The column width is measured from x0 to x0COL at depth hp. Its text sits
                    // dimoffset beyond the back face, at half the width.
                    NamedLinearDim dimBCOL = MakeLinearDim(xy,
                                                            new Point3D(x0, y0COL, z0COL),
                                                            new Point3D(x0COL, y0COL, z0COL),
                                                            new Point3D(x0COL / 2, hp + dimoffset, z0COL),
                                                            "BCOL",
                                                            bpole, bpole, dimtxtH);
                    dimBCOL.Selectable = true;
                    dimBCOL.LineWeight = 0.1f;
                    Entities.Add(dimBCOL, "Dimension VTOP");

                    // The column depth is measured along y on the right face (x = bpole). Its text
                    // is moved dimoffset further out in x.
                    NamedLinearDim dimHCOL = MakeLinearDim(planeYZ,
                                                            new Point3D(x0COL, y0COL, z0COL),
                                                            new Point3D(x0COL, y0, z0COL),
                                                            new Point3D(x0COL + dimoffset, y0COL / 2, z0COL),
                                                            "HCOL",
                                                            hp, hp, dimtxtH);
                    dimHCOL.Selectable = true;
                    dimHCOL.LineWeight = 0.1f;
                    Entities.Add(dimHCOL, "Dimension VTOP");
                }

                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Flansch)
                {
                    // The Flansch corbel length l is measured along y from -l to the column face.
                    // The dimension is drawn at height L2colshow, the underside of the corbel.
                    NamedLinearDim dimLC1 = MakeLinearDim(planeYZ,
                                                            new Point3D(x0COL - (bpole - bp) / 2, -l, L2colshow),
                                                            new Point3D(x0COL - (bpole - bp) / 2, y0, L2colshow),
                                                            new Point3D(x0COL + dimoffset, -l / 2, L2colshow),
                                                            "LC",
                                                            l, l, dimtxtH);
                    dimLC1.Selectable = true;
                    dimLC1.LineWeight = 0.1f;
                    Entities.Add(dimLC1, "Dimension VTOP");
                }

                // This relies on the enum order. Every application type whose enum value is below
                // Staubalken's gets the corbel width dimension, so reordering EApplicationTyp
                // changes which types draw BC.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp < EApplicationTyp.Staubalken)
                {
                    // The corbel width runs from (bpole - bp) / 2 to (bpole + bp) / 2, which
                    // assumes the corbel is centred on the column. For example, bpole 400 and bp
                    // 300 give 50 to 350, measured at the corbel front (y = -l).
                    NamedLinearDim dimBC = MakeLinearDim(xy,
                                                            new Point3D(x0 + (bpole - bp) / 2, -l, L2colshow),
                                                            new Point3D(x0 + (bpole + bp) / 2, -l, L2colshow),
                                                            new Point3D(x0 + bpole / 2, -l - dimoffset * 2, L2colshow),
                                                            "BC",
                                                            bp, bp, dimtxtH);
                    dimBC.Selectable = true;
                    dimBC.LineWeight = 0.1f;
                    Entities.Add(dimBC, "Dimension VTOP");
                }

                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Flansch)
                {
                    // The Flansch bearing length iiLA is centred on y = -Ac: it runs from -Ac +
                    // iiLA/2 to -Ac - iiLA/2. With Ac 150 and iiLA 100 that is -100 to -200. Its x
                    // position is the left edge of a bearing of width iiLB centred on the column.
                    NamedLinearDim dimAK = MakeLinearDim(planeYZ,
                                                            new Point3D(x0 + (bpole - iiLB) / 2, -Ac + iiLA / 2, L2colshow),
                                                            new Point3D(x0 + (bpole - iiLB) / 2, -Ac - iiLA / 2, L2colshow),
                                                            new Point3D(x0 - dimoffset, -Ac, L2colshow),
                                                            "AL",
                                                            iiLA, iiLA, dimtxtH);
                    dimAK.Selectable = true;
                    dimAK.LineWeight = 0.1f;
                    Entities.Add(dimAK, "Dimension VTOP");

                    // The bearing width iiLB is drawn at the corbel front, centred on the column
                    // width. Its text sits at the centre, offset only once by dimoffset so it does
                    // not overlap the BC text placed at twice dimoffset.
                    NamedLinearDim dimBL = MakeLinearDim(xy,
                                                            new Point3D(x0 + (bpole - iiLB) / 2, -l, L2colshow),
                                                            new Point3D(x0 + (bpole + iiLB) / 2, -l, L2colshow),
                                                            new Point3D(x0 + bpole / 2, -l - dimoffset, L2colshow),
                                                            "BL",
                                                            iiLB, iiLB, dimtxtH);
                    dimBL.Selectable = true;
                    dimBL.LineWeight = 0.1f;
                    Entities.Add(dimBL, "Dimension VTOP");
                }

                // Auflaufkonsole with an elastomer bearing measures the bearing from y = iiLA2 to
                // iiLA2 + iiLA, in positive y. Here bpole equals bp, so (bp - iiLB) / 2 centres it
                // on the corbel.
                if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflaufkonsole ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflaufkonsole2step) &&
                    Pos2Draw.ConstructiveSpec.UseElastomerlager)
                {
                    NamedLinearDim dimAK = MakeLinearDim(planeYZ,
                                                            new Point3D(x0 + (bp - iiLB) / 2, iiLA2, L2colshow),
                                                            new Point3D(x0 + (bp - iiLB) / 2, iiLA2 + iiLA, L2colshow),
                                                            new Point3D(x0 - dimoffset, iiLA2 + iiLA / 2, L2colshow),
                                                            "AL",
                                                            iiLA, iiLA, dimtxtH);
                    dimAK.Selectable = true;
                    dimAK.LineWeight = 0.1f;
                    Entities.Add(dimAK, "Dimension VTOP");

                    // The BL text is placed at y = A + 30 + dimoffset, beyond the A dimension
                    // drawn further down, rather than relative to the bearing.
                    NamedLinearDim dimBL = MakeLinearDim(xy,
                                                            new Point3D(x0 + (bp - iiLB) / 2, iiLA2 + iiLA, L2colshow),
                                                            new Point3D(x0 + (bp + iiLB) / 2, iiLA2 + iiLA, L2colshow),
                                                            new Point3D(x0 + bp / 2, A + 30 + dimoffset, L2colshow),
                                                            "BL",
                                                            iiLB, iiLB, dimtxtH);
                    dimBL.Selectable = true;
                    dimBL.LineWeight = 0.1f;
                    Entities.Add(dimBL, "Dimension VTOP");
                }

                // hc starts as HUC.Y0 and is overwritten by hscc.LochRandAbstandZugY0 in the
                // bar-length block when hscc is set. Every later use of hb - hc then sees that
                // value.
                double cnom = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
                double hc = Pos2Draw.HUC.Y0[Linear.mm];

                // Every type except the two Auflaufkonsole variants gets a side-view column depth
                // dimension, grouped under "Dimension VLEFT".
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Auflaufkonsole &&
                    Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Auflaufkonsole2step)
                {
                    NamedLinearDim dimHCOL = MakeLinearDim(planeXZ,
                                                            new Point3D(x0, y0COL, z0COL),
                                                            new Point3D(x0, y0 , z0COL),
                                                            new Point3D(x0, y0COL / 2, z0COL + dimoffset),
                                                            "HCOL",
                                                            hp, hp, dimtxtH);
                    dimHCOL.Selectable = true;
                    dimHCOL.LineWeight = 0.1f;

                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB)
                    {
                        // Staubalken, HSCC and HSCB get a minimum column depth from the plate
                        // values. Double corbels use 205 + 2 * (TP + DeltaT): TP 20 and DeltaT 5
                        // give 255. Single corbels use 162 + cnom + TP + DeltaT + Dsw: cnom 30, TP
                        // 20, DeltaT 5 and Dsw 10 give 227. MaxVal is fixed at 10000.
                        if (Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
                            dimHCOL.MinVal = 205 + 2 * (pos2draw.Geometry.TP[Linear.mm] + pos2draw.Geometry.DeltaT[Linear.mm]);
                        else
                            dimHCOL.MinVal = 162 + cnom + pos2draw.Geometry.TP[Linear.mm] + pos2draw.Geometry.DeltaT[Linear.mm] + pos2draw.ConstructiveSpec.Dsw[Linear.mm];
                        dimHCOL.MaxVal = 10000;
                    }

                    Entities.Add(dimHCOL, "Dimension VLEFT");
                }

                // These three types get the bar length L_HSCB in the side view. It starts at the
                // plate depth pp behind the column face and runs L further in y, at the height of
                // the tension row (L2colshow + hb - hc).
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB)
                {
                    // pp is the plate offset: DeltaT + TP, or DeltaT + PPlateThickness for HSCC.
                    // An HSCC call with hscc null gets 0.
                    double pp = (Pos2Draw.Geometry.DeltaT[Linear.mm] + Pos2Draw.Geometry.TP[Linear.mm]);
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                        pp = (Pos2Draw.Geometry.DeltaT[Linear.mm] + hscc?.PPlateThickness) ?? 0;

                    // The bar length defaults to the SH length and is then chosen by HSCB type. L
                    // uses SBX, ST5 uses the plain length, ST5p4 uses the S length, and any other
                    // type keeps SH.
                    double L = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSH;
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB)
                    {
                        if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.L)
                            L = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBX;
                        else if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.ST5)
                            L = Pos2Draw.ResultsHSCB.VProofValues.TatStablaenge;
                        else if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.ST5p4)
                            L = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeS;
                    }

                    // Whenever hscc is non-null, the HSCC results replace both hc and L, even
                    // after the HSCB choice above. The bar flags are tested in order BarSD, BarS,
                    // BarSB, so the first true flag wins.
                    if (hscc != null)
                    {
                        hc = hscc.LochRandAbstandZugY0;
                        L = Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSH;
                        if (Pos2Draw.ResultsHSCC.HSCC.BarSD)
                            L = Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaenge;
                        else if (Pos2Draw.ResultsHSCC.HSCC.BarS)
                            L = Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeS;
                        else if (Pos2Draw.ResultsHSCC.HSCC.BarSB)
                            L = Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSBX;
                    }

                    // Lage des HSCB-Stabes beachten
                    int i = 1;
                    // The x coordinate x0 - 1 puts the dimension just outside the column face. i
                    // is fixed at 1, so the text offset is one dimoffset. This dimension is not
                    // selectable and is grouped as "Dimension_HSCB".
                    NamedLinearDim dimHSCB = MakeLinearDim(planeXZ,
                                                                new Point3D(x0 - 1, y0 + pp + L, L2colshow + hb - hc),
                                                                new Point3D(x0 - 1, y0 + pp, L2colshow + hb - hc),
                                                                new Point3D(x0 - 1, L / 2, L2colshow + hb - hc + dimoffset * i),
                                                                "L_HSCB",
                                                                L, L, dimtxtH);
                    dimHSCB.Selectable = false;
                    dimHSCB.LineWeight = 0.1f;
                    Entities.Add(dimHSCB, "Dimension_HSCB");
                }

                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Flansch)
                {
                    // The Flansch side-view corbel length repeats the top-view LC measurement in
                    // the XZ plane. Its text point has z = 0 instead of L2colshow.
                    NamedLinearDim dimLC2 = MakeLinearDim(planeXZ,
                                                            new Point3D(x0 + (bpole - bp) / 2, -l, L2colshow),
                                                            new Point3D(x0 + (bpole - bp) / 2, y0, L2colshow),
                                                            new Point3D(x0, -l / 2, 0),
                                                            "LC",
                                                            l, l, dimtxtH);
                    dimLC2.Selectable = true;
                    dimLC2.LineWeight = 0.1f;
                    Entities.Add(dimLC2, "Dimension VLEFT");

                    // The sloped-length dimension is drawn only for a positive Lsc. It runs from
                    // the front at height L2colshow + hub to the point L2 back from the front at
                    // the corbel underside.
                    if (L2 > 0)
                    {
                        NamedLinearDim dimLSC = MakeLinearDim(planeXZ,
                                                            new Point3D(x0 + (bpole - bp) / 2, -l, L2colshow + hub),
                                                            new Point3D(x0 + (bpole - bp) / 2, -(l - L2), L2colshow),
                                                            new Point3D(x0, -(l - L2 / 2), L2colshow - dimoffset * 2),
                                                            "LSC",
                                                            L2, L2, dimtxtH);
                        dimLSC.Selectable = true;
                        dimLSC.LineWeight = 0.1f;
                        Entities.Add(dimLSC, "Dimension VLEFT");
                    }

                    // Ac is measured at z = L2colshow + hb + 115, above the corbel top. Its text
                    // sits above the column top, at z0COL + dimoffset.
                    NamedLinearDim dimAC = MakeLinearDim(planeXZ,
                                                            new Point3D(bpole / 2, -Ac, L2colshow + hb + 115),
                                                            new Point3D(bpole / 2, y0, L2colshow + hb + 115),
                                                            new Point3D(bpole / 2, -Ac / 2, z0COL + dimoffset),
                                                            "AC",
                                                            Ac, Ac, dimtxtH);
                    dimAC.Selectable = true;
                    dimAC.LineWeight = 0.1f;
                    Entities.Add(dimAC, "Dimension VLEFT");
                }

                // Auflaufkonsole side dimensions stack downward: AL at 1.5 dimoffset below and A
                // at 3 dimoffset below L2colshow. AL and AL2 appear only with an elastomer
                // bearing. AL2 covers 0 to iiLA2, AL covers iiLA2 to iiLA2 + iiLA, and A covers 0
                // to A.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflaufkonsole ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflaufkonsole2step)
                {
                    if (Pos2Draw.ConstructiveSpec.UseElastomerlager)
                    {
                        NamedLinearDim dimAK = MakeLinearDim(planeXZ,
                                                                new Point3D(x0, iiLA2 + iiLA, L2colshow),
                                                                new Point3D(x0, iiLA2, L2colshow),
                                                                new Point3D(x0, iiLA2 + iiLA / 2, L2colshow - dimoffset * 1.5),
                                                                "AL",
                                                                iiLA, iiLA, dimtxtH);
                        dimAK.Selectable = true;
                        dimAK.LineWeight = 0.1f;
                        Entities.Add(dimAK, "Dimension VLEFT");

                        NamedLinearDim dimAL2 = MakeLinearDim(planeXZ,
                                                                new Point3D(x0, iiLA2, L2colshow),
                                                                new Point3D(x0, 0, L2colshow),
                                                                new Point3D(x0, 0, L2colshow - dimoffset * 1.5),
                                                                "AL2",
                                                                iiLA2, iiLA2, dimtxtH);
                        dimAL2.Selectable = true;
                        dimAL2.LineWeight = 0.1f;
                        Entities.Add(dimAL2, "Dimension VLEFT");
                    }

                    NamedLinearDim dimA = MakeLinearDim(planeXZ,
                                                            new Point3D(x0, A, L2colshow),
                                                            new Point3D(x0, 0, L2colshow),
                                                            new Point3D(x0, A / 2, L2colshow - dimoffset * 3),
                                                            "A",
                                                            A, A, dimtxtH);
                    dimA.Selectable = true;
                    dimA.LineWeight = 0.1f;
                    Entities.Add(dimA, "Dimension VLEFT");
                }

                // planeX is spanned by the z and y directions, so dimensions in it measure heights
                // (z) as seen from the side.
                Plane planeX = new Plane(new Point3D(0, 0, 0), new Vector3D(0, 0, 1), new Vector3D(0, 1, 0));
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Flansch)
                {
                    // DL measures the bearing offset iiLD above the corbel top. The first version
                    // measures from the bearing edge to the corbel front.
                    NamedLinearDim dimDL = MakeLinearDim(planeX,
                                                            new Point3D(x0COL / 2, -Ac - iiLA / 2, L2colshow + hb + iiLD),
                                                            new Point3D(x0COL / 2, -l, L2colshow + hb),
                                                            new Point3D(x0COL / 2, -l - dimoffset * 2, L2colshow + hb + iiLD),
                                                            "DL",
                                                            iiLD, iiLD, dimtxtH);
                    // With a non-negative L1col, the first DL dimension is discarded and replaced
                    // by one whose two measured points share the bearing's y position. The text
                    // then moves to the corbel front.
                    if (L1col >= 0)
                        dimDL = MakeLinearDim(planeX,
                                            new Point3D(x0COL / 2, -Ac - iiLA / 2, L2colshow + hb + iiLD),
                                            new Point3D(x0COL / 2, -Ac - iiLA / 2, L2colshow + hb),
                                            new Point3D(x0COL / 2, -l, L2colshow + hb + iiLD),
                                            "DL",
                                            iiLD, iiLD, dimtxtH);
                    dimDL.Selectable = true;
                    dimDL.LineWeight = 0.1f;
                    Entities.Add(dimDL, "Dimension VLEFT");
                }

                // After this line, L2colshow for both Auflaufkonsole types is raised by iiLD,
                // which is 0 without an elastomer bearing. Every later dimension in this method is
                // drawn that much higher, while L2colShow stays unshifted.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflaufkonsole ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflaufkonsole2step)
                    L2colshow += iiLD;

                // Staubalken and HSCB with an L-type bar also get the compression bar length and
                // the y distances of the SBY bars. This block runs in addition to the L_HSCB
                // dimension drawn above.
                if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB) &&
                    Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.L)
                {
                    double dd = Pos2Draw.ResultsHSCB.HSCB.Durchmesser;

                    double pp = (Pos2Draw.Geometry.DeltaT[Linear.mm] + Pos2Draw.Geometry.TP[Linear.mm]);
                    // A designation containing "EVNODOR-B SB" means a half cross bar. Its drawn length
                    // is SBX minus one bar diameter, and the SH length is used otherwise.
                    bool showhalfCrossBar = Pos2Draw.ResultsHSCB.Druckgurtbezeichnung.Contains("EVNODOR-B SB") ? true : false;
                    // Example: SBX 300 and a bar diameter of 20 give a drawn length of 280 for a
                    // half cross bar. Otherwise the SH length is used unchanged.
                    double L = showhalfCrossBar ? Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBX - dd : Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSH;
                    // The compression bar sits at height U0 above L2colshow, unlike the tension
                    // bar, which sits at hb - hc.
                    double z0zero = Pos2Draw.HUC.U0[Linear.mm];
                    NamedLinearDim dimHSCBDG = MakeLinearDim(planeXZ,
                                                                new Point3D(x0 - 1, y0 + pp + L, L2colshow + z0zero),
                                                                new Point3D(x0 - 1, y0 + pp, L2colshow + z0zero),
                                                                new Point3D(x0 - 1, L / 2, L2colshow + z0zero + dimoffset),
                                                                "L_HSCB",
                                                                L, L, dimtxtH);
                    dimHSCBDG.Selectable = false;
                    dimHSCBDG.LineWeight = 0.1f;
                    Entities.Add(dimHSCBDG, "Dimension_HSCB_DG");

                    double L_SBY = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBY;
                    // MaßY: HinterKoben bis Stab
                    double L_y = Math.Max(0, L2colshow + hb - hc + dd / 2 - L_SBY);
                    // A half cross bar gets an extra SBY dimension that starts at the compression
                    // bar centre instead of the tension bar. Its lower end is clamped at 0 the
                    // same way.
                    if (showhalfCrossBar)
                    {
                        double dimy = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBY;
                        double dimy_start = L2colshow + z0zero + dd / 2;
                        double dimy_end = Math.Max(0, dimy_start - dimy);

                        // The SBY dimensions are drawn at y = hp - cnom, the cover depth inside
                        // the column's back face. Their start point uses x0 - 1 and their end
                        // point uses x0.
                        NamedLinearDim dimHSCB_SBY = MakeLinearDim(planeX,
                                                                    new Point3D(x0 - 1, hp - cnom, dimy_start),
                                                                    new Point3D(x0, hp - cnom, dimy_end),
                                                                    new Point3D(x0, hp - cnom + dimoffset, (dimy_start + dimy_end) / 2),
                                                                    "SBY",
                                                                    dimy, dimy, dimtxtH);
                        dimHSCB_SBY.Selectable = false;
                        dimHSCB_SBY.LineWeight = 0.1f;
                        Entities.Add(dimHSCB_SBY, "Dimension_HSCB_DG");
                    }

                    // MaßY: HinterKoben bis Stab
                    NamedLinearDim dimHSCBSBY = MakeLinearDim(planeX,
                                                                new Point3D(x0 - 1, hp - cnom, L_y),
                                                                new Point3D(x0, hp - cnom, L2colshow + hb - hc + dd / 2),
                                                                new Point3D(x0, hp - cnom + dimoffset, (L2colshow + hb - hc + dd / 2 + L_y) / 2),
                                                                "SBY",
                                                                L_SBY, L_SBY, dimtxtH);
                    dimHSCBSBY.Selectable = false;
                    dimHSCBSBY.LineWeight = 0.1f;
                    Entities.Add(dimHSCBSBY, "Dimension_HSCB");
                }

                // Only for HSCC with hscc set, hb is raised back to the full KonsolHoehe. From
                // here on the L1COL dimension and the HSCC front view use the full height, not the
                // height minus TopThickness.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC && hscc != null)
                {
                    hb = hscc.KonsolHoehe;
                    double pp = Pos2Draw.Geometry.DeltaT[Linear.mm];

                    // The corbel length l is added twice under two group names. The second copy
                    // sits one extra dimoffset further out, so both "Dimension_HSCC" and
                    // "Dimension VLEFT" contain it.
                    NamedLinearDim dimHSCBDG = MakeLinearDim(planeXZ,
                                                                new Point3D(x0, y0 + pp, L2colshow + hb),
                                                                new Point3D(x0, y0 + pp - l, L2colshow + hb),
                                                                new Point3D(x0, -l / 2, L2colshow + hb + dimoffset),
                                                                "LC",
                                                                l, l, dimtxtH);
                    dimHSCBDG.Selectable = false;
                    dimHSCBDG.LineWeight = 0.1f;
                    Entities.Add(dimHSCBDG, "Dimension_HSCC");

                    NamedLinearDim dimHSCBDGBX = MakeLinearDim(planeXZ,
                                                                new Point3D(x0, y0 + pp, L2colshow + hb),
                                                                new Point3D(x0, y0 + pp - l, L2colshow + hb),
                                                                new Point3D(x0, -l / 2, L2colshow + hb + 2 * dimoffset),
                                                                "LC",
                                                                l, l, dimtxtH);
                    dimHSCBDGBX.Selectable = false;
                    dimHSCBDGBX.LineWeight = 0.1f;
                    Entities.Add(dimHSCBDGBX, "Dimension VLEFT");

                    // The lever arm is measured forward from the plate face (y0 + pp) by
                    // AeussererHebelarm. It is drawn at the corbel top, like LC.
                    double lbk = hscc.AeussererHebelarm;
                    NamedLinearDim dimEVNODORBa = MakeLinearDim(planeXZ,
                                                                new Point3D(x0, y0 + pp, L2colshow + hb),
                                                                new Point3D(x0, y0 + pp - lbk, L2colshow + hb),
                                                                new Point3D(x0, -lbk / 2, L2colshow + hb + dimoffset),
                                                                "AC",
                                                                lbk, lbk, dimtxtH);
                    dimEVNODORBa.Selectable = false;
                    dimEVNODORBa.LineWeight = 0.1f;
                    Entities.Add(dimEVNODORBa, "Dimension VLEFT");

                    // Z_A_UP is the underside of the pressure plate: it lies PPlateDistanceBottom
                    // below the corbel underside. Z_A_OB adds the plate height.
                    double Z_A_UP = L2colshow - hscc.PPlateDistanceBottom;
                    double Z_A_OB = Z_A_UP + hscc.PPlateHeigth;

                    // The full corbel height is drawn twice with identical geometry. One copy is
                    // grouped as "Dimension_HSCC" and one as "Dimension VLEFT".
                    NamedLinearDim dimG1 = MakeLinearDim(planeX,
                                                                new Point3D(x0COL / 2, -l, L2colshow),
                                                                new Point3D(x0COL / 2, -l, L2colshow + hb),
                                                                new Point3D(x0COL / 2, -l - dimoffset * 2, L2colshow + hb / 2),
                                                                "HC",
                                                                hb, hb, dimtxtH);
                    dimG1.Selectable = false;
                    dimG1.LineWeight = 0.1f;
                    Entities.Add(dimG1, "Dimension_HSCC");
                    NamedLinearDim dimG1b = MakeLinearDim(planeX,
                                                               new Point3D(x0COL / 2, -l, L2colshow),
                                                               new Point3D(x0COL / 2, -l, L2colshow + hb),
                                                               new Point3D(x0COL / 2, -l - dimoffset * 2, L2colshow + hb / 2),
                                                               "HC",
                                                               hb, hb, dimtxtH);
                    dimG1b.Selectable = false;
                    dimG1b.LineWeight = 0.1f;
                    Entities.Add(dimG1b, "Dimension VLEFT");

                    // PU measures how far the plate extends below the corbel underside, from
                    // Z_A_UP up to L2colshow.
                    NamedLinearDim dimG2 = MakeLinearDim(planeX,
                                                                new Point3D(x0COL / 2, -l, Z_A_UP),
                                                                new Point3D(x0COL / 2, -l, L2colshow),
                                                                new Point3D(x0COL / 2, -l - dimoffset, L2colshow - hscc.PPlateDistanceBottom),
                                                                "PU",
                                                                hscc.PPlateDistanceBottom, hscc.PPlateDistanceBottom, dimtxtH);
                    dimG2.Selectable = false;
                    dimG2.LineWeight = 0.1f;
                    Entities.Add(dimG2, "Dimension VLEFT");

                    // PO measures from the underside of the top layer (corbel top minus
                    // TopThickness) up to the plate top. Its value is Z_A_OB - L2colshow - hb +
                    // TopThickness. Example: bottom 20, plate height 400, hb 350 and TopThickness
                    // 30 give 380 - 350 + 30 = 60.
                    NamedLinearDim dimG3 = MakeLinearDim(planeX,
                                                                new Point3D(x0COL / 2, -l, L2colshow + hb - hscc.TopThickness),
                                                                new Point3D(x0COL / 2, -l, Z_A_OB),
                                                                new Point3D(x0COL / 2, -l - dimoffset, Z_A_OB),
                                                                "PO",
                                                                Z_A_OB - L2colshow - hb + hscc.TopThickness, Z_A_OB - L2colshow - hb + hscc.TopThickness, dimtxtH);
                    dimG3.Selectable = false;
                    dimG3.LineWeight = 0.1f;
                    Entities.Add(dimG3, "Dimension VLEFT");

                    // The HSCC SB-bar dimensions follow the same pattern as the HSCB L-type block
                    // above. They use the HSCC results, and the bar height is taken from
                    // LochRandAbstandDruckU.
                    if (Pos2Draw.ResultsHSCC.HSCC.BarSB)
                    {
                        double dBG = Pos2Draw.ResultsHSCC.HSCB.Durchmesser;

                        pp = (Pos2Draw.Geometry.DeltaT[Linear.mm] + hscc.PPlateThickness);
                        bool showhalfCrossBar = Pos2Draw.ResultsHSCC.Druckgurtbezeichnung.Contains("EVNODOR-B SB") ? true : false;
                        double LBG = showhalfCrossBar ? Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSBX - dBG : Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSH;
                        double z0zero = Pos2Draw.ResultsHSCC.HSCC.LochRandAbstandDruckU;
                        NamedLinearDim dimHSCBDGSB = MakeLinearDim(planeXZ,
                                                                    new Point3D(x0 - 1, y0 + pp + LBG, L2colshow + z0zero),
                                                                    new Point3D(x0 - 1, y0 + pp, L2colshow + z0zero),
                                                                    new Point3D(x0 - 1, LBG / 2, L2colshow + z0zero + dimoffset),
                                                                    "L_HSCB",
                                                                    LBG, LBG, dimtxtH);
                        dimHSCBDGSB.Selectable = false;
                        dimHSCBDGSB.LineWeight = 0.1f;
                        Entities.Add(dimHSCBDGSB, "Dimension_HSCB_DG");

                        double SBY = Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSBY;
                        // MaßY: HinterKoben bis Stab
                        double L_y = Math.Max(0, L2colshow + hb - hc + dBG / 2 - SBY);

                        // With two rows, a clamped-to-zero end (below 0.001) is replaced by
                        // LochRandAbstandZugY1. The SBY dimension then starts at that height
                        // instead of at the base.
                        if (Pos2Draw.ResultsHSCC.VHSCBPFVAL.AnzahlReihen == 2 && Math.Abs(L_y) < 0.001)
                        {
                            L_y = hscc.LochRandAbstandZugY1;
                        }

                        NamedLinearDim dimHSCBSBY = MakeLinearDim(planeX,
                                                                    new Point3D(x0 - 1, hp - cnom, L_y),
                                                                    new Point3D(x0 - 1, hp - cnom, L2colshow + hb - hc + dBG / 2),
                                                                    new Point3D(x0 - 1, hp - cnom + dimoffset, (L2colshow + hb - hc + dBG / 2 + L_y) / 2),
                                                                    "SBY",
                                                                    SBY, SBY, dimtxtH);
                        dimHSCBSBY.Selectable = false;
                        dimHSCBSBY.LineWeight = 0.1f;
                        Entities.Add(dimHSCBSBY, "Dimension_HSCB");

                        if (showhalfCrossBar)
                        {
                            double dimy = Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSBY;
                            double dimy_start = L2colshow + z0zero + dBG / 2;
                            double dimy_end = Math.Max(0, dimy_start - dimy);

                            NamedLinearDim dimHSCB_SBY = MakeLinearDim(planeX,
                                                                        new Point3D(x0 - 1, hp - cnom, dimy_start),
                                                                        new Point3D(x0, hp - cnom, dimy_end),
                                                                        new Point3D(x0, hp - cnom + dimoffset, (dimy_start + dimy_end) / 2),
                                                                        "SBY",
                                                                        dimy, dimy, dimtxtH);
                            dimHSCB_SBY.Selectable = false;
                            dimHSCB_SBY.LineWeight = 0.1f;
                            Entities.Add(dimHSCB_SBY, "Dimension_HSCB_DG");
                        }
                    }
                }
                else
                {
                    // Every case except HSCC with hscc set gets the corbel height at x = hup,
                    // drawn at the corbel front with its text two dimoffsets out.
                    NamedLinearDim dimAE1 = MakeLinearDim(planeX,
                                                            new Point3D(hup, -l, L2colshow),
                                                            new Point3D(hup, -l, L2colshow + hb),
                                                            new Point3D(hup, -l - dimoffset * 2, L2colshow + hb / 2),
                                                            "HC",
                                                            hb, hb, dimtxtH);
                    // The Staubalken height limits use the plate thickness TC. The minimum is 72
                    // and the maximum is (4t + 40) + min(14t, 200) + (4t + 40). t 15 gives 100 +
                    // 200 + 100 = 400, and t 10 gives 80 + 140 + 80 = 300.
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken)
                    {
                        dimAE1.MinVal = 72;
                        dimAE1.MaxVal = 4 * Pos2Draw.Geometry.TC[Linear.mm] + 40 + Math.Min(14 * Pos2Draw.Geometry.TC[Linear.mm], 200) + (4 * Pos2Draw.Geometry.TC[Linear.mm] + 40);
                    }
                    // The height is read-only for HSCB and selectable for all other types that
                    // reach this branch.
                    dimAE1.Selectable = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ? false : true;
                    dimAE1.LineWeight = 0.1f;
                    Entities.Add(dimAE1, "Dimension VLEFT");
                }

                // The upper column length is drawn only when its displayed value is positive, and
                // never for the Auflaufkonsole types. It sits on top of the corbel, from L2colshow
                // + hb upward.
                if (L1colShow > 0)
                {
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Auflaufkonsole &&
                        Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Auflaufkonsole2step)
                    {
                        // The first numeric argument is the clamped length L1colShow and the
                        // second is the stored L1col. For example, a stored -1 is passed as 250
                        // together with -1.
                        NamedLinearDim dimAE2 = MakeLinearDim(planeX,
                                                                new Point3D(hup, -l, L2colshow + hb),
                                                                new Point3D(hup, -l, L2colshow + hb + L1colShow),
                                                                new Point3D(hup, -l - dimoffset * 2, L2colshow + hb + L1colShow / 2),
                                                                "L1COL",
                                                                L1colShow, L1col, dimtxtH);
                        // For Staubalken the lower limit is max(cnom + 17.5 - Y0, 40 - Y0): cnom
                        // 30 and Y0 50 give max(-2.5, -10) = -2.5. For HSCC it is max(cnom - 2.5,
                        // 21): cnom 30 gives 27.5. Other types set no MinVal here.
                        if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken)
                            dimAE2.MinVal = Math.Max(Pos2Draw.ConstructiveSpec.Cnom[Linear.mm] + 17.5 - Pos2Draw.HUC.Y0[Linear.mm], 40 - Pos2Draw.HUC.Y0[Linear.mm]);
                        else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                            dimAE2.MinVal = Math.Max(Pos2Draw.ConstructiveSpec.Cnom[Linear.mm] + 26.5 - 29, 21);

                        dimAE2.Selectable = true;
                        dimAE2.LineWeight = 0.1f;
                        Entities.Add(dimAE2, "Dimension VLEFT");
                    }
                }
                // The lower column uses L2colShow, the copy without the iiLD shift, for its upper
                // end and text. It is measured from 0 up to that value.
                if (L2colShow > 0)
                {
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Auflaufkonsole &&
                        Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Auflaufkonsole2step)
                    {
                        NamedLinearDim dimAE3 = MakeLinearDim(planeX,
                                                                new Point3D(hup, -l, y0),
                                                                new Point3D(hup, -l, L2colShow),
                                                                new Point3D(hup, -l - dimoffset * 2, L2colShow / 2),
                                                                "L2COL",
                                                                L2colShow, L2col, dimtxtH);
                        // The lower column has a fixed minimum of 200. It is selectable only for
                        // Staubalken and HSCC.
                        dimAE3.MinVal = 200;
                        dimAE3.Selectable = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken ||
                                            Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC;
                        dimAE3.LineWeight = 0.1f;
                        Entities.Add(dimAE3, "Dimension VLEFT");
                    }
                }
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Flansch)
                {
                    // The EVNODOR dimension is drawn only when Evnodor is positive. It spans hub
                    // in height, from the sloped-length start at the underside to the front edge.
                    if (hub > 0)
                    {
                        NamedLinearDim dimEVNODOR = MakeLinearDim(planeX,
                                                                new Point3D(x0COL / 2, -(l - L2), L2colshow),
                                                                new Point3D(x0COL / 2, -l, L2colshow + hub),
                                                                new Point3D(x0COL / 2, -l - dimoffset, (L2colshow + L2) / 2),
                                                                "EVNODOR",
                                                                hub, hub, dimtxtH);
                        dimEVNODOR.Selectable = true;
                        dimEVNODOR.LineWeight = 0.1f;
                        Entities.Add(dimEVNODOR, "Dimension VLEFT");
                    }
                }

                // Every type gets the column width on the front view at the column top z0.
                // Staubalken, HSCB and HSCC limit it to 240 through 10000.
                NamedLinearDim dimBCOL1 = MakeLinearDim(Plane.XZ,
                                            new Point3D(x0, 0, z0),
                                            new Point3D(x0COL, 0, z0),
                                            new Point3D(x0COL / 2, 0, z0 + dimoffset),
                                            "BCOL",
                                            bpole, bpole, dimtxtH);
                dimBCOL1.Selectable = true;
                dimBCOL1.LineWeight = 0.1f;
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                {
                    dimBCOL1.MinVal = 240;
                    dimBCOL1.MaxVal = 10000;
                }
                Entities.Add(dimBCOL1, "Dimension VFRONT");

                // && binds tighter than ||, so Staubalken enters this front-view block whatever
                // ZuggurtPts holds, while HSCB enters only with at least one tension point. HSCC
                // is handled by the else branch further down.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB &&
                    Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts.Count > 0)
                {
                    // The front view splits the column width into three parts that add up to
                    // bpole: left edge hup, corbel width bp, and right edge bpole - bp - hup. For
                    // example, bpole 400, hup 50 and bp 300 give 50 + 300 + 50.
                    NamedLinearDim dimBCOL2 = MakeLinearDim(Plane.XZ,
                                                            new Point3D(x0, 0, L2colshow),
                                                            new Point3D(hup, 0, L2colshow),
                                                            new Point3D(x0, 0, L2colshow - dimoffset * 2),
                                                            "BCLeft",
                                                            hup, hup, dimtxtH);
                    dimBCOL2.Selectable = true;
                    dimBCOL2.LineWeight = 0.1f;
                    dimBCOL2.MinVal = 5;
                    // Each edge is limited to 5 through (bpole - bp)/2 - 5: bpole 400 and bp 300
                    // give 45. The corbel width is limited to 32 through bpole - 10.
                    dimBCOL2.MaxVal = (bpole - bp) / 2 - 5;
                    Entities.Add(dimBCOL2, "Dimension VFRONT");

                    NamedLinearDim dimBCOL3 = MakeLinearDim(Plane.XZ,
                                                            new Point3D(x0 + hup, -10, L2colshow),
                                                            new Point3D(x0 + hup + bp, -10, L2colshow),
                                                            new Point3D(x0 + hup + bp / 2, -10, L2colshow - dimoffset * 2),
                                                            "BC",
                                                            bp, bp, dimtxtH);
                    dimBCOL3.Selectable = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ? false : true;
                    dimBCOL3.LineWeight = 0.1f;
                    dimBCOL3.MinVal = 32;
                    dimBCOL3.MaxVal = bpole - 10;
                    Entities.Add(dimBCOL3, "Dimension VFRONT");

                    NamedLinearDim dimBCOL4 = MakeLinearDim(Plane.XZ,
                                                            new Point3D(x0 + hup + bp, 0, L2colshow),
                                                            new Point3D(bpole, 0, L2colshow),
                                                            new Point3D(bpole, 0, L2colshow - dimoffset * 2),
                                                            "BCRight",
                                                            bpole - bp - hup, bpole - bp - hup, dimtxtH);
                    dimBCOL4.Selectable = true;
                    dimBCOL4.LineWeight = 0.1f;
                    dimBCOL4.MinVal = 5;
                    dimBCOL4.MaxVal = (bpole - bp) / 2 - 5;
                    Entities.Add(dimBCOL4, "Dimension VFRONT");

                    // dx and dz are half the amounts by which the plate is wider and taller than
                    // the corbel. BP 340 with bp 300 gives dx 20. Every "Dimension_PP" point is
                    // shifted outward by these values from its "Dimension_FP" counterpart.
                    double pBP = Pos2Draw.Geometry.BP[Linear.mm];
                    double pHP = Pos2Draw.Geometry.HP[Linear.mm];
                    double dx = (pBP - bp) / 2;
                    double dz = (pHP - hb) / 2;
                    NamedLinearDim dimPP = MakeLinearDim(Plane.XZ,
                                                    new Point3D(x0 + hup - dx, -1, L2colshow),
                                                    new Point3D(x0 + hup + bp + dx, -1, L2colshow),
                                                    new Point3D(x0 + hup + bp / 2, -1, L2colshow - dimoffset),
                                                    "BP",
                                                    pBP, pBP, dimtxtH);
                    dimPP.Selectable = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ? false : true;
                    dimPP.LineWeight = 0.1f;
                    Entities.Add(dimPP, "Dimension_PP");

                    // anz is the number of tension positions drawn along the width. With hscb null
                    // it is 0, so the block that reads hscb.ZuggurtPts is skipped. With two rows
                    // the count is halved, rounding up.
                    int anz = hscb?.AnzahlZuggurt ?? 0;
                    if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2)
                    {
                        // Math.DivRem returns the quotient and puts the remainder in rest. For
                        // example, 5 bolts in two rows give 2 rest 1, so anz is 3, and 4 bolts
                        // give 2.
                        anz = Math.DivRem(anz, 2, out int rest);
                        anz += rest;
                    }
                    double minA11 = Pos2Draw.ResultsHSCB.VProofValues.MinA11;
                    float achsAbstand = hscb?.AchsAbstand ?? 0f;
                    // HSCB never checks the maximum hole distance, whatever the HUC flag says. For
                    // the other types the flag switches the extra limits on the edge and spacing
                    // dimensions below.
                    bool checkMaxHoleDist = Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.HSCB && Pos2Draw.HUC.CheckMaxHoleDist;

                    // Only the first anz entries of ZuggurtPts are read, so the list must hold at
                    // least anz increasing x positions.
                    if (anz > 0)
                    {
                        double txtH = dimtxtH;
                        // If any adjacent pair of tension points is closer than 90, all tension
                        // dimensions in this group use the smaller text height dimtxtH2. For
                        // example, points at 50, 130 and 250 give a gap of 80, which switches the
                        // height.
                        for (int i = 0; i < anz - 1; i++)
                        {
                            double dist = hscb.ZuggurtPts[i + 1] - hscb.ZuggurtPts[i];
                            if (dist < 90)
                            {
                                txtH = dimtxtH2;
                                break;
                            }
                        }

                        // The first edge runs from the corbel's left face (x0 + hup) to the first
                        // point. It passes minA11 as its first value and the actual distance as
                        // its second. EntityData 0 marks an edge dimension, as opposed to the
                        // numbered gaps between points.
                        NamedLinearDim dimZugFirst = MakeLinearDim(Plane.XZ,
                                                                new Point3D(x0 + hup, -5, L2colshow + hb),
                                                                new Point3D(hscb.ZuggurtPts[0], -5, L2colshow + hb),
                                                                new Point3D(hup, -5, L2colshow + hb + dimoffset),
                                                                "HSCBZUG",
                                                                minA11, hscb.ZuggurtPts[0] - hup - x0, txtH);
                        // The edge is selectable only outside HSCB and when there is more than one
                        // position.
                        dimZugFirst.Selectable = Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.HSCB && anz != 1;
                        dimZugFirst.LineWeight = 0.1f;
                        double maxDist = Math.Min(14 * Pos2Draw.Geometry.TC[Linear.mm], 200);
                        // With the distance check on, the lower limit is max(minA11, (bp - (anz -
                        // 1) * maxDist) / 2). With bp 300, anz 2 and t 10, maxDist is 140, giving
                        // max(minA11, 80). With anz 3 and t 15 the term is (300 - 400) / 2 = -50,
                        // so minA11 decides.
                        dimZugFirst.MinVal = checkMaxHoleDist ? Math.Max(minA11, (bp - (anz - 1) * maxDist) / 2) : Pos2Draw.ResultsHSCB.VProofValues.MinA11;
                        // minDist is the smallest spacing between points. With the check on it is
                        // at least 2.4 hole diameters: AchsAbstand 60 and a hole of 26 give 62.4.
                        double minDist = checkMaxHoleDist ? Math.Max(hscb.AchsAbstand, 2.4 * Pos2Draw.ResultsHSCB.HSCB.Lochdurchmesser) : hscb.AchsAbstand;
                        // For up to three positions the edge may take whatever the minimum
                        // spacings leave: bp 300, anz 3 and minDist 60 give (300 - 120) / 2 = 90.
                        // With more positions the current inner span counts too. Points 50, 110,
                        // 170, 230, 290 give (300 - 120 - 120) / 2 = 30. With the check on, the
                        // result is capped at 4t + 40 (100 for t 15).
                        dimZugFirst.MaxVal = anz > 3 ? (bp - (hscb.ZuggurtPts[anz - 2] - hscb.ZuggurtPts[1]) - 2 * minDist) / 2 : (bp - (anz - 1) * minDist) / 2;
                        dimZugFirst.MaxVal = checkMaxHoleDist ? Math.Min(dimZugFirst.MaxVal, 4 * t + 40) : dimZugFirst.MaxVal;
                        dimZugFirst.EntityData = 0;
                        Entities.Add(dimZugFirst, "Dimension_FP");

                        // The plate version of the first edge starts dx further left and sits dz
                        // higher, at the plate's top edge. Its distance grows by dx accordingly.
                        NamedLinearDim dimZugFirstPP = MakeLinearDim(Plane.XZ,
                                                                new Point3D(x0 + hup - dx, 0, L2colshow + hb + dz),
                                                                new Point3D(hscb.ZuggurtPts[0], 0, L2colshow + hb + dz),
                                                                new Point3D(hup - dx, 0, L2colshow + hb + dz + dimoffset),
                                                                "HSCBZUG",
                                                                minA11, hscb.ZuggurtPts[0] - hup + dx - x0, txtH);
                        dimZugFirstPP.Selectable = false;
                        dimZugFirstPP.LineWeight = 0.1f;
                        Entities.Add(dimZugFirstPP, "Dimension_PP");

                        for (int i = 0; i < anz - 1; i++)
                        {
                            // Gaps are rounded to whole units before they are passed and before
                            // the text point is placed halfway along them.
                            double dist = Math.Round(hscb.ZuggurtPts[i + 1] - hscb.ZuggurtPts[i]);
                            NamedLinearDim dimZug = MakeLinearDim(Plane.XZ,
                                                                new Point3D(hscb.ZuggurtPts[i], -5, L2colshow + hb),
                                                                new Point3D(hscb.ZuggurtPts[i + 1], -5, L2colshow + hb),
                                                                new Point3D(hscb.ZuggurtPts[i] + dist / 2, -5, L2colshow + hb + dimoffset),
                                                                "HSCBZUG",
                                                                achsAbstand, dist, txtH);
                            dimZug.Selectable = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ? false : true;
                            dimZug.LineWeight = 0.1f;
                            dimZug.MinVal = minDist;
                            // Every gap starts from bp minus both edges, taking the right edge
                            // equal to the left one. bp 300 with a first point 40 from the corbel
                            // face gives 220.
                            dimZug.MaxVal = bp - (hscb.ZuggurtPts[0] - x0 - hup) * 2;
                            // index numbers the gaps symmetrically from both ends, so mirrored
                            // gaps share a number. anz 5 gives 1, 2, 2, 1. anz 4 gives 1, 2, 1,
                            // where the middle gap's index equals anz/2.
                            int index = i + 1 <= anz / 2 ? i + 1 : anz - 1 - i;
                            dimZug.EntityData = index;
                            // The centre gap of an even count takes everything except (anz - 2)
                            // minimum spacings. Other gaps split what remains after (anz - 3)
                            // spacings between two. With anz 4, base 220 and minDist 60 this gives
                            // 220 - 120 = 100 for the centre gap and (220 - 60) / 2 = 80 for the
                            // outer ones. With the check on, each is also capped at maxDist.
                            if (anz % 2 == 0 && index == anz / 2)
                                dimZug.MaxVal -= (anz - 2) * minDist;
                            else
                            {
                                dimZug.MaxVal -= (anz - 3) * minDist;
                                dimZug.MaxVal /= 2;
                            }
                            dimZug.MaxVal = checkMaxHoleDist ? Math.Min(maxDist, dimZug.MaxVal) : dimZug.MaxVal;
                            Entities.Add(dimZug, "Dimension_FP");

                            NamedLinearDim dimZugPP = MakeLinearDim(Plane.XZ,
                                                                new Point3D(hscb.ZuggurtPts[i], 0, L2colshow + hb + dz),
                                                                new Point3D(hscb.ZuggurtPts[i + 1], 0, L2colshow + hb + dz),
                                                                new Point3D(hscb.ZuggurtPts[i] + dist / 2, 0, L2colshow + hb + dz + dimoffset),
                                                                "HSCBZUG",
                                                                achsAbstand, dist, txtH);
                            dimZugPP.Selectable = false;
                            dimZugPP.LineWeight = 0.1f;
                            Entities.Add(dimZugPP, "Dimension_PP");
                        }

                        // The last edge runs from the last point to the corbel's right face. It is
                        // passed minA11 and its actual distance and gets the same limits as the
                        // first edge.
                        double lastDist = x0 + hup + bp - hscb.ZuggurtPts[anz - 1];
                        NamedLinearDim dimZugLast = MakeLinearDim(Plane.XZ,
                                                                new Point3D(hscb.ZuggurtPts[anz - 1], -5, L2colshow + hb),
                                                                new Point3D(x0 + hup + bp, -5, L2colshow + hb),
                                                                new Point3D(x0 + hup + bp, -5, L2colshow + hb + dimoffset),
                                                                "HSCBZUG",
                                                                minA11, lastDist, txtH);
                        dimZugLast.Selectable = Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.HSCB && anz != 1;
                        dimZugLast.LineWeight = 0.1f;
                        dimZugLast.MinVal = checkMaxHoleDist ? Math.Max(minA11, (bp - (anz - 1) * maxDist) / 2) : Pos2Draw.ResultsHSCB.VProofValues.MinA11;
                        dimZugLast.MaxVal = anz > 3 ? (bp - (hscb.ZuggurtPts[anz - 2] - hscb.ZuggurtPts[1]) - 2 * minDist) / 2 : (bp - (anz - 1) * minDist) / 2;
                        dimZugLast.MaxVal = checkMaxHoleDist ? Math.Min(dimZugLast.MaxVal, 4 * t + 40) : dimZugLast.MaxVal;
                        dimZugLast.EntityData = 0;
                        Entities.Add(dimZugLast, "Dimension_FP");

                        NamedLinearDim dimZugLastPP = MakeLinearDim(Plane.XZ,
                                                                new Point3D(hscb.ZuggurtPts[anz - 1], 0, L2colshow + hb + dz),
                                                                new Point3D(x0 + hup + bp + dx, 0, L2colshow + hb + dz),
                                                                new Point3D(x0 + hup + bp + dx, 0, L2colshow + hb + dz + dimoffset),
                                                                "HSCBZUG",
                                                                minA11, lastDist + dx, txtH);
                        dimZugLastPP.Selectable = false;
                        dimZugLastPP.LineWeight = 0.1f;
                        Entities.Add(dimZugLastPP, "Dimension_PP");
                    }

                    // planeXZ2 is the ZX plane turned half a turn about z. All vertical dimensions
                    // of this front view are drawn in it.
                    Plane planeXZ2 = Plane.ZX;
                    planeXZ2.Rotate(Math.PI, Vector3D.AxisZ, Point3D.Origin);

                    NamedLinearDim dimHSCB_FP1 = MakeLinearDim(planeXZ2,
                                                                new Point3D(x0 + hup, -10, L2colshow),
                                                                new Point3D(x0 + hup, -10, L2colshow + hb),
                                                                new Point3D(x0 + hup - dimoffset * 2, -10, L2colshow + hb / 2),
                                                                "HC",
                                                                hb, hb, dimtxtH);
                    dimHSCB_FP1.Selectable = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ? false : true;
                    dimHSCB_FP1.LineWeight = 0.1f;
                    dimHSCB_FP1.MinVal = 72;
                    // The front-view height has a minimum of 72. With the distance check on, its
                    // maximum uses the same formula as the Staubalken height above: t 15 gives
                    // 400. Otherwise the maximum is 1200.
                    dimHSCB_FP1.MaxVal = checkMaxHoleDist ? 4 * Pos2Draw.Geometry.TC[Linear.mm] + 40 + Math.Min(14 * Pos2Draw.Geometry.TC[Linear.mm], 200) + (4 * Pos2Draw.Geometry.TC[Linear.mm] + 40) : 1200;
                    Entities.Add(dimHSCB_FP1, "Dimension_FP");

                    NamedLinearDim dimHSCB_FP2 = MakeLinearDim(planeXZ2,
                                                                new Point3D(x0 + hup - dx, 0, L2colshow - dz),
                                                                new Point3D(x0 + hup - dx, 0, L2colshow + hb + dz),
                                                                new Point3D(x0 + hup - dx - dimoffset * 2, 0, L2colshow + hb / 2),
                                                                "HP",
                                                                pHP, pHP, dimtxtH);
                    dimHSCB_FP2.Selectable = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ? false : true;
                    dimHSCB_FP2.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_FP2, "Dimension_PP");

                    if (anz > 0)
                    {
                        // The vertical chain on the right side of the corbel splits hb into E2 =
                        // U0, E12 = hb - hc - U0 and E1 = hc. With hb 300, hc 50 and U0 60 the
                        // parts are 60 + 190 + 50 = 300.
                        double U0 = Pos2Draw.HUC.U0[Linear.mm];
                        double z = hb - hc - U0;

                        NamedLinearDim dimE2_zug = MakeLinearDim(planeXZ2,
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow),
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + U0),
                                                                    new Point3D(x0 + hup + bp + dimoffset * 2, 0, L2colshow),
                                                                    "E2",
                                                                    U0, U0, dimtxtH);
                        dimE2_zug.Selectable = false;
                        dimE2_zug.LineWeight = 0.1f;
                        Entities.Add(dimE2_zug, "Dimension_FP");

                        NamedLinearDim dimE12_FP2 = MakeLinearDim(planeXZ2,
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + U0),
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + hb - hc),
                                                                    new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + U0 + z / 2),
                                                                    "E12",
                                                                    z, z, dimtxtH);
                        // Two-row Staubalken corbels take minD off the top of E12. A separate E12
                        // of length minD is drawn from U0 + z to the tension row, and the main E12
                        // is rebuilt to the shorter z. With z 190 and minD 48.4 the main part
                        // becomes 141.6.
                        if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2 && Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken)
                        {
                            double offs = minD;
                            z -= offs;
                            NamedLinearDim dimz = MakeLinearDim(planeXZ2,
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + U0 + z),
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + hb - hc),
                                                                    new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + U0 + z + offs / 2),
                                                                    "E12",
                                                                    offs, offs, dimtxtH);
                            dimz.Selectable = false;
                            dimz.LineWeight = 0.1f;
                            dimz.TextLocation = elementPositionType.Outside;
                            Entities.Add(dimz, "Dimension_FP");

                            dimE12_FP2 = MakeLinearDim(planeXZ2,
                                                    new Point3D(x0 + hup + bp, 0, L2colshow + U0),
                                                    new Point3D(x0 + hup + bp, 0, L2colshow + U0 + z),
                                                    new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + U0 + z / 2),
                                                    "E12",
                                                    z, z, dimtxtH);
                        }
                        else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB && Pos2Draw.ResultsHSCB.DSTV.row > 2)
                        {
                            z = Pos2Draw.ResultsHSCB.DSTV.e2;

                            dimE12_FP2 = MakeLinearDim(planeXZ2,
                                                    new Point3D(x0 + hup + bp, 0, L2colshow + U0),
                                                    new Point3D(x0 + hup + bp, 0, L2colshow + U0 + z),
                                                    new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + U0 + z / 2),
                                                    "E12",
                                                    z, z, dimtxtH);
                            for (int i = 0; i < Pos2Draw.ResultsHSCB.DSTV.row - 2; i++)
                            {
                                double zz = (int)Pos2Draw.HUC.DstvTyp <= 3 ? Pos2Draw.ResultsHSCB.DSTV.e3 : Pos2Draw.ResultsHSCB.DSTV.e2;

                                NamedLinearDim dimz = MakeLinearDim(planeXZ2,
                                                                        new Point3D(x0 + hup + bp, 0, L2colshow + U0 + z + zz * i),
                                                                        new Point3D(x0 + hup + bp, 0, L2colshow + U0 + z + zz * (i + 1)),
                                                                        new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + U0 + z + zz * (i + 1) + zz / 2),
                                                                        "E12",
                                                                        zz, zz, dimtxtH);
                                dimz.Selectable = false;
                                dimz.LineWeight = 0.1f;
                                dimz.TextLocation = elementPositionType.Outside;
                                Entities.Add(dimz, "Dimension_FP");
                            }
                        }
                        // Whichever E12 version was built last is the one that gets configured and
                        // added here.
                        dimE12_FP2.Selectable = false;
                        dimE12_FP2.LineWeight = 0.1f;
                        Entities.Add(dimE12_FP2, "Dimension_FP");

                        NamedLinearDim dimE1_FP2 = MakeLinearDim(planeXZ2,
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + hb - hc),
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + hb),
                                                                    new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + hb),
                                                                    "E1",
                                                                    hc, hc, dimtxtH);
                        dimE1_FP2.Selectable = false;
                        dimE1_FP2.LineWeight = 0.1f;
                        Entities.Add(dimE1_FP2, "Dimension_FP");

                        // The plate chain is shifted by dz, half the plate's height surplus. E2
                        // grows to U0 + dz and E1 to hc + dz, while E12 keeps the same length.
                        NamedLinearDim dimE2_PP = MakeLinearDim(planeXZ2,
                                                                    new Point3D(x0 + hup + bp + dx, 0, L2colshow - dz),
                                                                    new Point3D(x0 + hup + bp + dx, 0, L2colshow + U0),
                                                                    new Point3D(x0 + hup + bp + dx + 2 * dimoffset, 0, L2colshow),
                                                                    "E2",
                                                                    U0 + dz, U0 + dz, dimtxtH);
                        dimE2_PP.Selectable = false;
                        dimE2_PP.LineWeight = 0.1f;
                        Entities.Add(dimE2_PP, "Dimension_PP");

                        // z still holds the value the corbel chain left behind: the full E12, the
                        // reduced two-row value, or e2 for multi-row HSCB. That value sets this
                        // default dimension's label and text height before the branches below may
                        // rebuild it.
                        NamedLinearDim dimE12_PP2 = MakeLinearDim(planeXZ2,
                                                                    new Point3D(x0 + hup + bp + dx, 0, L2colshow + U0),
                                                                    new Point3D(x0 + hup + bp + dx, 0, L2colshow + hb - hc),
                                                                    new Point3D(x0 + hup + bp + dx + 2 * dimoffset, 0, L2colshow + U0 + z / 2),
                                                                    "E12",
                                                                    z, z, dimtxtH);
                        if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2 && Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Staubalken)
                        {
                            double offs = minD;
                            // z is recomputed from hb, hc, U0 and minD, giving the same reduced
                            // value as the corbel chain above.
                            z = hb - hc - U0 - offs;

                            NamedLinearDim dimz = MakeLinearDim(planeXZ2,
                                                                    new Point3D(x0 + hup + bp + dx, 0, L2colshow + U0 + z),
                                                                    new Point3D(x0 + hup + bp + dx, 0, L2colshow + hb - hc),
                                                                    new Point3D(x0 + hup + bp + dx + 2 * dimoffset, 0, L2colshow + U0 + z + offs / 2),
                                                                    "E12",
                                                                    offs, offs, dimtxtH);
                            dimz.Selectable = false;
                            dimz.LineWeight = 0.1f;
                            dimz.TextLocation = elementPositionType.Outside;
                            Entities.Add(dimz, "Dimension_PP");

                            dimE12_PP2 = MakeLinearDim(planeXZ2,
                                                        new Point3D(x0 + hup + bp + dx, 0, L2colshow + U0),
                                                        new Point3D(x0 + hup + bp + dx, 0, L2colshow + U0 + z),
                                                        new Point3D(x0 + hup + bp + dx + 2 * dimoffset, 0, L2colshow + U0 + z / 2),
                                                        "E12",
                                                        z, z, dimtxtH);
                        }
                        else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB && Pos2Draw.ResultsHSCB.DSTV.row > 2)
                        {
                            z = Pos2Draw.ResultsHSCB.DSTV.e2;

                            dimE12_PP2 = MakeLinearDim(planeXZ2,
                                                        new Point3D(x0 + hup + bp + dx, 0, L2colshow + U0),
                                                        new Point3D(x0 + hup + bp + dx, 0, L2colshow + U0 + z),
                                                        new Point3D(x0 + hup + bp + dx + 2 * dimoffset, 0, L2colshow + U0 + z / 2),
                                                        "E12",
                                                        z, z, dimtxtH);
                            for (int i = 0; i < Pos2Draw.ResultsHSCB.DSTV.row - 2; i++)
                            {
                                double zz = (int)Pos2Draw.HUC.DstvTyp <= 3 ? Pos2Draw.ResultsHSCB.DSTV.e3 : Pos2Draw.ResultsHSCB.DSTV.e2;

                                NamedLinearDim dimz = MakeLinearDim(planeXZ2,
                                                                        new Point3D(x0 + hup + bp + dx, 0, L2colshow + U0 + z + zz * i),
                                                                        new Point3D(x0 + hup + bp + dx, 0, L2colshow + U0 + z + zz * (i + 1)),
                                                                        new Point3D(x0 + hup + bp + dx + 2 * dimoffset, 0, L2colshow + U0 + z + zz * i),
                                                                        "E12",
                                                                        zz, zz, dimtxtH);
                                dimz.Selectable = false;
                                dimz.LineWeight = 0.1f;
                                dimz.TextLocation = elementPositionType.Outside;
                                Entities.Add(dimz, "Dimension_PP");
                            }
                        }

                        dimE12_PP2.Selectable = false;
                        dimE12_PP2.LineWeight = 0.1f;
                        Entities.Add(dimE12_PP2, "Dimension_PP");

                        NamedLinearDim dimE1_PP2 = MakeLinearDim(planeXZ2,
                                                                    new Point3D(x0 + hup + bp + dx, 0, L2colshow + hb - hc),
                                                                    new Point3D(x0 + hup + bp + dx, 0, L2colshow + hb + dz),
                                                                    new Point3D(x0 + hup + bp + dx + 2 * dimoffset, 0, L2colshow + hb + dz),
                                                                    "E1",
                                                                    hc + dz, hc + dz, dimtxtH);
                        dimE1_PP2.Selectable = false;
                        dimE1_PP2.LineWeight = 0.1f;
                        Entities.Add(dimE1_PP2, "Dimension_PP");
                    }


                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC && hscc != null)
                {
                    // HSCC reads up to twelve fixed spacings into hszZug. The loop below reads
                    // hszZug[i + 1] for i up to anz - 2, so more than twelve tension bolts would
                    // index past the array and end the method in the catch.
                    int anz = hscc.AnzahlSchraubenZug;
                    double iiXV = hscc.PPlateDistanceLeft;
                    double hcc = hscc.LochRandAbstandDruckU;
                    double hzg = hscc.KonsolHoehe - hscc.LochRandAbstandDruckU - hscc.LochRandAbstandZugY0;
                    double[] hszZug = {
                    hscc.Distance1,
                    hscc.Distance2,
                    hscc.Distance3,
                    hscc.Distance4,
                    hscc.Distance5,
                    hscc.Distance6,
                    hscc.Distance7,
                    hscc.Distance8,
                    hscc.Distance9,
                    hscc.Distance10,
                    hscc.Distance11,
                    hscc.Distance12 };
                    // hup and bp are replaced for the HSCC front view: hup centres the plate on
                    // the column and adds PPlateDistanceLeft. bpole 400, plate width 300 and
                    // distance 20 give 50 + 20 = 70.
                    hup = (bpole - hscc.PPlateWidth) / 2 + iiXV;
                    bp = hscc.KonsolBreite;

                    NamedLinearDim dimHSCB_FP1 = MakeLinearDim(Plane.XZ,
                                                                new Point3D(x0, 0, L2colshow),
                                                                new Point3D(x0 + hup, 0, L2colshow),
                                                                new Point3D(x0, 0, L2colshow - 2 * dimoffset),
                                                                "BCLeft",
                                                                hup, hup, dimtxtH);
                    dimHSCB_FP1.Selectable = false;
                    dimHSCB_FP1.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_FP1, "Dimension VFRONT");
                    NamedLinearDim dimHSCB_FP2 = MakeLinearDim(Plane.XZ,
                                                                new Point3D(x0 + hup, -10, L2colshow),
                                                                new Point3D(x0 + hup + bp, -10, L2colshow),
                                                                new Point3D(x0 + hup + bp / 2, -10, L2colshow - 2 * dimoffset),
                                                                "BC",
                                                                bp, bp, dimtxtH);
                    dimHSCB_FP2.Selectable = false;
                    dimHSCB_FP2.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_FP2, "Dimension VFRONT");

                    NamedLinearDim dimHSCB_FP3 = MakeLinearDim(Plane.XZ,
                                                                new Point3D(x0 + hup + bp, 0, L2colshow),
                                                                new Point3D(bpole, 0, L2colshow),
                                                                new Point3D(bpole, 0, L2colshow - 2 * dimoffset),
                                                                "BCRight",
                                                                bpole - bp - hup, bpole - bp - hup, dimtxtH);
                    dimHSCB_FP3.Selectable = false;
                    dimHSCB_FP3.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_FP3, "Dimension VFRONT");

                    double pBP = hscc.PPlateWidth;
                    double pHP = hscc.PPlateHeigth;
                    double dx = (pBP - bp) / 2;
                    // dz is half of how much the plate is taller than the corbel's lower part
                    // (KonsolHoehe - TopThickness). pHP 400, KonsolHoehe 350 and TopThickness 30
                    // give (400 - 320) / 2 = 40.
                    double dz = (pHP - hscc.KonsolHoehe + hscc.TopThickness) / 2;
                    NamedLinearDim dimPP = MakeLinearDim(Plane.XZ,
                                                            new Point3D(x0 + hup - dx, 0, L2colshow),
                                                            new Point3D(x0 + hup + bp + dx, 0, L2colshow),
                                                            new Point3D(x0 + hup + bp / 2, 0, L2colshow - dz - dimoffset),
                                                            "BP",
                                                            pBP, pBP, dimtxtH);
                    dimPP.Selectable = false;
                    dimPP.LineWeight = 0.1f;
                    Entities.Add(dimPP, "Dimension_PP");

                    // The first spacing is measured from the corbel's left face. It is passed
                    // hszZug[0] both times and drawn with the small text height dimtxtH2.
                    NamedLinearDim dimHSCB_FPz = MakeLinearDim(Plane.XZ,
                                                            new Point3D(x0 + hup, 0, L2colshow + hb),
                                                            new Point3D(x0 + hup + hszZug[0], 0, L2colshow + hb),
                                                            new Point3D(x0 + hup, 0, L2colshow + hb + dimoffset),
                                                            "HSCBZUG",
                                                            hszZug[0], hszZug[0],
                                                            dimtxtH2);
                    dimHSCB_FPz.Selectable = false;
                    dimHSCB_FPz.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_FPz, "Dimension_FP");
                    NamedLinearDim dimHSCB_PPz = MakeLinearDim(Plane.XZ,
                                                            new Point3D(x0 + hup - dx, 0, L2colshow - dz + pHP),
                                                            new Point3D(x0 + hup + hszZug[0], 0, L2colshow - dz + pHP),
                                                            new Point3D(x0 + hup, 0, L2colshow - dz + pHP + dimoffset),
                                                            "HSCBZUG",
                                                            hszZug[0] + dx, hszZug[0] + dx,
                                                            dimtxtH2);
                    dimHSCB_PPz.Selectable = false;
                    dimHSCB_PPz.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_PPz, "Dimension_PP");

                    // px_pos walks along the tension bolts: it starts at the first bolt and adds
                    // each next spacing. After the loop it marks the last bolt, so the closing
                    // dimension reaches from there to the corbel's right face.
                    double px_pos = x0 + hup + hszZug[0];
                    for (int i = 0; i < anz - 1; i++)
                    {
                        NamedLinearDim dimHSCB_FPzi = MakeLinearDim(Plane.XZ,
                                                                    new Point3D(px_pos, 0, L2colshow + hb),
                                                                    new Point3D(px_pos + hszZug[i + 1], 0, L2colshow + hb),
                                                                    new Point3D(px_pos + hszZug[i + 1] / 2, 0, L2colshow + hb + dimoffset),
                                                                    "HSCBZUG",
                                                                    hszZug[i + 1], hszZug[i + 1],
                                                                    dimtxtH2);
                        dimHSCB_FPzi.Selectable = false;
                        dimHSCB_FPzi.LineWeight = 0.1f;
                        Entities.Add(dimHSCB_FPzi, "Dimension_FP");

                        NamedLinearDim dimHSCB_PPzi = MakeLinearDim(Plane.XZ,
                                                            new Point3D(px_pos, 0, L2colshow - dz + pHP),
                                                            new Point3D(px_pos + hszZug[i + 1], 0, L2colshow - dz + pHP),
                                                            new Point3D(px_pos + hszZug[i + 1] / 2, 0, L2colshow - dz + pHP + dimoffset),
                                                            "HSCBZUG",
                                                            hszZug[i + 1], hszZug[i + 1],
                                                            dimtxtH2);
                        dimHSCB_PPzi.Selectable = false;
                        dimHSCB_PPzi.LineWeight = 0.1f;
                        Entities.Add(dimHSCB_PPzi, "Dimension_PP");

                        px_pos += hszZug[i + 1];
                    }
                    // The closing spacing passes 1.2 times the bar diameter as its first value and
                    // the actual remaining distance as its second.
                    NamedLinearDim dimHSCB_FPz2 = MakeLinearDim(Plane.XZ,
                                                            new Point3D(px_pos, 0, L2colshow + hb),
                                                            new Point3D(x0 + hup + bp, 0, L2colshow + hb),
                                                            new Point3D(x0 + hup + bp, 0, L2colshow + hb + dimoffset),
                                                            "HSCBZUG",
                                                            1.2 * hscc.Stabdurchmesser,
                                                            x0 + hup + bp - px_pos,
                                                            dimtxtH2);
                    dimHSCB_FPz2.Selectable = false;
                    dimHSCB_FPz2.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_FPz2, "Dimension_FP");

                    NamedLinearDim dimHSCB_PPz2 = MakeLinearDim(Plane.XZ,
                                                            new Point3D(px_pos, 0, L2colshow - dz + pHP),
                                                            new Point3D(x0 + hup + bp + dx, 0, L2colshow - dz + pHP),
                                                            new Point3D(x0 + hup + bp, 0, L2colshow - dz + pHP + dimoffset),
                                                            "HSCBZUG",
                                                            1.2 * hscc.Stabdurchmesser,
                                                            x0 + hup + bp - px_pos + dx,
                                                            dimtxtH2);
                    dimHSCB_PPz2.Selectable = false;
                    dimHSCB_PPz2.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_PPz2, "Dimension_PP");

                    Plane planeXZ3 = Plane.ZX;
                    planeXZ3.Rotate(Math.PI, Vector3D.AxisZ, Point3D.Origin);

                    NamedLinearDim dimHSCB_FPc = MakeLinearDim(planeXZ3,
                                                                new Point3D(x0 + hup, 0, L2colshow),
                                                                new Point3D(x0 + hup, 0, L2colshow + hscc.KonsolHoehe),
                                                                new Point3D(x0 + hup - dimoffset, 0, L2colshow + hscc.KonsolHoehe / 2),
                                                                "HC",
                                                                hscc.KonsolHoehe, hscc.KonsolHoehe, dimtxtH);
                    dimHSCB_FPc.Selectable = false;
                    dimHSCB_FPc.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_FPc, "Dimension_FP");

                    NamedLinearDim dimHSCB_PPc = MakeLinearDim(planeXZ3,
                                                                new Point3D(x0 + hup, 0, L2colshow - dz),
                                                                new Point3D(x0 + hup, 0, L2colshow - dz + pHP),
                                                                new Point3D(x0 + hup - dimoffset, 0, L2colshow + hb / 2),
                                                                "HP",
                                                                pHP, pHP, dimtxtH);
                    dimHSCB_PPc.Selectable = false;
                    dimHSCB_PPc.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_PPc, "Dimension_PP");

                    NamedLinearDim dimHSCB_E2 = MakeLinearDim(planeXZ3,
                                                                new Point3D(x0 + hup + bp, 0, L2colshow),
                                                                new Point3D(x0 + hup + bp, 0, L2colshow + hcc),
                                                                new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow),
                                                                "E2",
                                                                hcc, hcc, dimtxtH);
                    dimHSCB_E2.Selectable = false;
                    dimHSCB_E2.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_E2, "Dimension_FP");

                    NamedLinearDim dimHSCB_E2b = MakeLinearDim(planeXZ3,
                                                                new Point3D(x0 + hup + bp, 0, L2colshow - dz),
                                                                new Point3D(x0 + hup + bp, 0, L2colshow + hcc),
                                                                new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow - dz),
                                                                "E2",
                                                                hcc + dz, hcc + dz, dimtxtH);
                    dimHSCB_E2b.Selectable = false;
                    dimHSCB_E2b.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_E2b, "Dimension_PP");

                    // hzg starts as KonsolHoehe - DruckU - ZugY0 and is temporarily reduced by a
                    // second-row distance Y1, so E12 ends at the lower tension row. It is restored
                    // after E23 so that E1 starts at the top row. Example: 350 - 60 - 50 = 240,
                    // E12 160 with Y1 80, then hzg is 240 again.
                    if (hscc.LochRandAbstandZugY1 > 0) hzg -= hscc.LochRandAbstandZugY1;
                    NamedLinearDim dimHSCB_E12 = MakeLinearDim(planeXZ3,
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + hcc),
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + hcc + hzg),
                                                                    new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + hcc + hzg / 2),
                                                                    "E12",
                                                                    hzg, hzg, dimtxtH);
                    dimHSCB_E12.Selectable = false;
                    dimHSCB_E12.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_E12, "Dimension_FP");

                    NamedLinearDim dimHSCB_E12b = MakeLinearDim(planeXZ3,
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + hcc),
                                                                    new Point3D(x0 + hup + bp, 0, L2colshow + hcc + hzg),
                                                                    new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + hcc + hzg / 2),
                                                                    "E12",
                                                                    hzg, hzg, dimtxtH);
                    dimHSCB_E12b.Selectable = false;
                    dimHSCB_E12b.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_E12b, "Dimension_PP");

                    if (hscc.LochRandAbstandZugY1 > 0)
                    {
                        NamedLinearDim dimHSCB_E23 = MakeLinearDim(planeXZ3,
                                                                        new Point3D(x0 + hup + bp, 0, L2colshow + hcc + hzg),
                                                                        new Point3D(x0 + hup + bp, 0, L2colshow + hcc + hzg + hscc.LochRandAbstandZugY1),
                                                                        new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + hcc + hzg + hscc.LochRandAbstandZugY1 / 2),
                                                                        "E23",
                                                                        hscc.LochRandAbstandZugY1, hscc.LochRandAbstandZugY1, dimtxtH);
                        dimHSCB_E23.Selectable = false;
                        dimHSCB_E23.LineWeight = 0.1f;
                        Entities.Add(dimHSCB_E23, "Dimension_FP");

                        NamedLinearDim dimHSCB_E23b = MakeLinearDim(planeXZ3,
                                                                        new Point3D(x0 + hup + bp, 0, L2colshow + hcc + hzg),
                                                                        new Point3D(x0 + hup + bp, 0, L2colshow + hcc + hzg + hscc.LochRandAbstandZugY1),
                                                                        new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + hcc + hzg + hscc.LochRandAbstandZugY1 / 2),
                                                                        "E23",
                                                                        hscc.LochRandAbstandZugY1, hscc.LochRandAbstandZugY1, dimtxtH);
                        dimHSCB_E23b.Selectable = false;
                        dimHSCB_E23b.LineWeight = 0.1f;
                        Entities.Add(dimHSCB_E23b, "Dimension_PP");

                        hzg += hscc.LochRandAbstandZugY1;
                    }

                    // E1 closes the chain from the top tension row to the corbel top. With the
                    // example above that is 300 to 350, matching LochRandAbstandZugY0 = 50.
                    NamedLinearDim dimHSCB_E1 = MakeLinearDim(planeXZ3,
                                                                new Point3D(x0 + hup + bp, 0, L2colshow + hcc + hzg),
                                                                new Point3D(x0 + hup + bp, 0, L2colshow + hscc.KonsolHoehe),
                                                                new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow + hscc.KonsolHoehe),
                                                                "E1",
                                                                hscc.LochRandAbstandZugY0, hscc.LochRandAbstandZugY0,
                                                                dimtxtH);
                    dimHSCB_E1.Selectable = false;
                    dimHSCB_E1.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_E1, "Dimension_FP");
                    // The plate version of E1 runs to the plate top at L2colshow - dz + pHP. It is
                    // passed ZugY0 + dz - TopThickness, so the top layer thickness is taken off
                    // the plate's upper surplus.
                    NamedLinearDim dimHSCB_E1b = MakeLinearDim(planeXZ3,
                                                                new Point3D(x0 + hup + bp, 0, L2colshow + hcc + hzg),
                                                                new Point3D(x0 + hup + bp, 0, L2colshow - dz + pHP),
                                                                new Point3D(x0 + hup + bp + 2 * dimoffset, 0, L2colshow - dz + pHP),
                                                                "E1",
                                                                hscc.LochRandAbstandZugY0 + dz - hscc.TopThickness, hscc.LochRandAbstandZugY0 + dz - hscc.TopThickness,
                                                                dimtxtH);
                    dimHSCB_E1b.Selectable = false;
                    dimHSCB_E1b.LineWeight = 0.1f;
                    Entities.Add(dimHSCB_E1b, "Dimension_PP");
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

    }
}
