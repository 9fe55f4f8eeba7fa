/*
 * Adds the dimension lines and stirrup labels for the current Pos2Draw element to this model's
 * Entities. It reads geometry and constructive-spec lengths in millimetres, plus calculation
 * results, and derives clamped stirrup lengths, a base height HelpLength and stirrup spacings. The
 * application type then selects which groups are drawn: HBS x/y dimensions, the Hc stirrup group,
 * the Column L1/L2 groups, the corbel stirrup groups, and finally either the corbel or the bracket
 * anchor-head detail. Every added entity is tagged with EntityData "EVNODORDim" and every
 * dimension is made non-selectable. Entities go to the layers "Dimension VLEFT", "Dimension
 * VLEFTDETAIL" and "Dimension VTOPDETAIL".
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using HDFrame.Measurement;
using EVNODOR.ViewModel;
using System;
using System.Windows.Media;
using devDept.Eyeshot;
using EVNODOR.Contracts;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : Model
    {
        /// <summary>
        /// Returns at once when Pos2Draw is null. Every coordinate below is built from local
        /// values, so calling it again adds a second set of entities alongside any already present.
        /// </summary>
        public void CreateEVNODORDimensions()
        {
            // Any exception thrown here, including a null Geometry, Results or anchor object, is
            // caught and ignored. Entities added before the throw stay in the model and the rest
            // are not drawn.
            try
            {
                if (Pos2Draw == null) return;
                //
                // Получение необходимых данных
                //
                double bpr = Pos2Draw.Geometry.Bcol[Linear.mm];
                // All lengths are read through the Linear.mm indexer, so every coordinate and
                // offset below is in millimetres.
                double hpr = Pos2Draw.Geometry.Hcol[Linear.mm];
                double bc = Pos2Draw.Geometry.Bc[Linear.mm];
                double hc = Pos2Draw.Geometry.Hc[Linear.mm];
                double Lc = Pos2Draw.Geometry.Lc[Linear.mm];
                double Cnom = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
                double dsw = Pos2Draw.ConstructiveSpec.Dsw[Linear.mm];
                double sw = Pos2Draw.ConstructiveSpec.Sw[Linear.mm];
                // For both bracket types the corbel width bc replaces the column width. Later
                // width math can then treat bpr and bc as equal, so the offset (bpr - bc) / 2 is
                // zero there.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bracket1 || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bracket2)
                    bpr = bc;

                double al = Pos2Draw.Geometry.A_L[Linear.mm];
                double dl = Pos2Draw.Geometry.D_L[Linear.mm];
                double ac = Pos2Draw.Geometry.Ac[Linear.mm];
                double L1Stirrup = Pos2Draw.Geometry.L1col[Linear.mm];
                double L2Stirrup = Pos2Draw.Geometry.L2col[Linear.mm];
                // Upper bound for the drawn stirrup lengths. For a Column with hpr = 350 it is
                // Math.Max(300, 370) = 370; every other type uses 250.
                double ymax = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column ? Math.Max(300, hpr + 20) : 250;
                double CvL1 = L1Stirrup;
                double CvL2 = L2Stirrup;
                // A negative or too-long stirrup length is drawn at ymax instead. For example,
                // L1Stirrup = -1 on a non-Column element becomes 250. The unclamped L1Stirrup and
                // L2Stirrup are still used in the Cnom1 checks below.
                if (L1Stirrup < 0 || L1Stirrup > ymax) CvL1 = ymax;
                if (L2Stirrup < 0 || L2Stirrup > ymax) CvL2 = ymax;
                // The clamped lower stirrup length becomes HelpLength, the height where the hc
                // segment starts. Every vertical coordinate below is measured from it.
                double CvL2fr = CvL2;

                // For any hc this gives hc + 50. For hc = 300, Min(400, 350) = 350 and Max(350,
                // 350) = 350. For hc = 400, Min(400, 450) = 400 and Max(400, 450) = 450. Only
                // ColumnCorbel keeps Lc from the geometry.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.ColumnCorbel)
                    Lc = Math.Max(Math.Min(400, hc + 50), hc + 50);

                double CvBst = Pos2Draw.Results.VCALPAR.CvBst;
                double dshor = Pos2Draw.Results.VSC.Dswh;
                double dsver = Pos2Draw.Results.VSC.Dswv;

                var EVNODORTop = -ac;
                var nverst = Pos2Draw.Results.VSC.nSwerfV;
                var nsH = Pos2Draw.Results.VSC.nSwerfH;
                var LenghtOfVertStirupHang = Pos2Draw.Results.VCALPAR.d1;

                var swver0 = hc - LenghtOfVertStirupHang - (LenghtOfVertStirupHang - CvBst) - CvBst - 2 * dsver;

                var swver = Pos2Draw.Results.VSC.SwVer;
                var swhor = Pos2Draw.Results.VSC.Swhor;

                var OffzB = CvL1 + hc + CvL2fr;

                var HcL = 0.0;
                double HelpLength = CvL2fr;


                Plane pXY = Plane.XY;
                Plane pYX = Plane.XY;
                // pYX is a copy of Plane.XY turned a quarter turn clockwise about the world Z axis
                // at the origin.
                pYX.Rotate(-Math.PI / 2, Vector3D.AxisZ, Point3D.Origin);
                Plane pZX = Plane.YZ;
                // pZX starts from Plane.YZ and is turned half a turn about the world Z axis.
                // Dimensions built on it use the Y and Z coordinates of their points.
                pZX.Rotate(Math.PI, Vector3D.AxisZ, Point3D.Origin);
                double Cnom1 = hc;

                // The stirrup spacing length is shortened when a stirrup zone is shorter than the
                // cover. For hc = 400, Cnom = 30, L1Stirrup = 20 and dsw = 10, Cnom1 becomes 400 -
                // (30 - 20 + 5) = 385. The L2 check below can reduce it again.
                if (L1Stirrup >= 0 && L1Stirrup < Cnom)
                    Cnom1 -= Cnom - L1Stirrup + dsw / 2;

                if (L2Stirrup >= 0 && L2Stirrup < Cnom)
                {
                    Cnom1 -= Cnom - L2Stirrup + dsw / 2;
                }
                int nswcolKs = (Pos2Draw.Results.VSRN.nSwcolKS);
                // Stirrup count over hc at spacing sw, counting both ends. hc = 400 and sw = 100
                // give floor(4) + 1 = 5.
                int Swcnt = (int)Math.Floor((hc / sw)) + 1;

                // The larger of the counted stirrups plus the horizontal ones and the result count
                // nSwcolKS. With Swcnt = 5, nsH = 3 and nswcolKs = 6, NumCol = 8 and Abstcol1 =
                // 385 / 7 = 55.
                double NumCol = Math.Max((Swcnt + nsH), nswcolKs);
                double Abstcol1 = Cnom1 / (NumCol - 1);

                // Plane through the origin built from the world Z and Y axes. Most vertical
                // dimensions and their labels use it.
                Plane plano = new Plane(Point3D.Origin, Vector3D.AxisZ, Vector3D.AxisY);
                string Stir = ViewModel.Resources.GeneralResource.Stirrup;

                //Vertical Dimensions
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ColumnCorbel && (Pos2Draw.Results.VHSCCS.EVNODORType == "EVNODOR-H-G" || Pos2Draw.Results.VHSCCS.EVNODORType == "HBS-05-SG"))
                {
                    //HBS Y-ų matavimas
                    double hbsZero = HelpLength + hc - Pos2Draw.Results.VCALPAR.CvEVNODOR_o - Pos2Draw.Results.VHSCCS.YHSCBG;
                    // A negative start would place the y dimension below the model base, so it is
                    // clamped to zero. This can make the drawn length differ from YHSCBG.
                    if (hbsZero < 0) hbsZero = 0;
                    var dvlefthbsl = MakeLinearDim(plano, new Point3D(bpr / 2, hpr, hbsZero), new Point3D(bpr / 2, hpr, HelpLength + hc - Pos2Draw.Results.VCALPAR.CvEVNODOR_o), new Point3D(bpr / 2, hpr + 2 * dimoffset, (HelpLength + hc) / 2), "HBS-Y", Pos2Draw.Results.VHSCCS.YHSCBG, Pos2Draw.Results.VHSCCS.YHSCBG, dimtxtH);
                    dvlefthbsl.Selectable = false;
                    dvlefthbsl.TextPrefix = "y = ";
                    // When the dimension's Distance and YHSCBG differ by more than 0.01 and YHSCBG
                    // is positive, "(" is appended to the prefix. For example, with the top at 100
                    // and YHSCBG = 150, the start clamps from -50 to 0.
                    if (Math.Abs(dvlefthbsl.Distance - Pos2Draw.Results.VHSCCS.YHSCBG) > 0.01 && Pos2Draw.Results.VHSCCS.YHSCBG > 0)
                        dvlefthbsl.TextPrefix += "(";
                    dvlefthbsl.EntityData = "EVNODORDim";
                    Entities.Add(dvlefthbsl, "Dimension VLEFT");
                    //HBS X-ų matavimas
                    double xl = HelpLength + hc + dimoffset;
                    // With less than dimoffset of upper stirrup zone (CvL1) above the element, the
                    // x dimension line moves above the full height OffzB. Otherwise it sits
                    // dimoffset above the hc segment.
                    if (OffzB - HelpLength - hc < dimoffset) xl = OffzB + 2 * dimoffset;
                    var dvlefthbsb = MakeLinearDim(pZX, new Point3D(-10, hpr - CvBst - dsw, HelpLength + hc - Pos2Draw.Results.VCALPAR.CvEVNODOR_o), new Point3D(-10, hpr - CvBst - dsw - Pos2Draw.Results.VHSCCS.XHSCBG, HelpLength + hc - Pos2Draw.Results.VCALPAR.CvEVNODOR_o), new Point3D(-10, hpr - CvBst - dsw - Pos2Draw.Results.VHSCCS.XHSCBG / 2, xl), "HBS-X", Pos2Draw.Results.VHSCCS.XHSCBG, Pos2Draw.Results.VHSCCS.XHSCBG, dimtxtH);
                    dvlefthbsb.Selectable = false;
                    dvlefthbsb.TextPrefix = "x = ";
                    dvlefthbsb.EntityData = "EVNODORDim";
                    Entities.Add(dvlefthbsb, "Dimension VLEFT");
                }

                string EVNODORStir = Stir;

                // The Hc stirrup group is drawn for every type except a double ColumnCorbel and
                // the two bracket types.
                if ((Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.ColumnCorbel || !Pos2Draw.ConstructiveSpec.IsDoubleCorbel) && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Bracket1
                    && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Bracket2)
                {
                    //размер Hc для проставки
                    var dvleftstirl = MakeLinearDim(plano, new Point3D(bpr / 2, hpr, HelpLength), new Point3D(bpr / 2, hpr, HelpLength + hc), new Point3D(bpr / 2, hpr + dimoffset, HelpLength + hc / 2), "HcStirrup", hc, hc, dimtxtH);
                    dvleftstirl.Selectable = false;
                    // A blank override hides the measured number. The multiline text added next
                    // carries the label in its place.
                    dvleftstirl.TextOverride = " ";
                    dvleftstirl.EntityData = "EVNODORDim";
                    Entities.Add(dvleftstirl, "Dimension VLEFT");

                    // Label reads the stirrup name, then Ø and dsw as an integer, then a new line
                    // and the spacing Abstcol1, rounded to whole millimetres by the "#" format.
                    // The text box is 50 mm narrower than the dimension.
                    devDept.Eyeshot.Entities.MultilineText vstirtext = new devDept.Eyeshot.Entities.MultilineText( plano, new Point3D(bpr / 2, hpr + dimoffset, HelpLength + hc / 2), string.Format("{3} Ø{0}{2} s={1:#}mm", (int)dsw, Math.Abs(Abstcol1), Environment.NewLine, EVNODORStir), (dvleftstirl.Distance - 50), dimtxtH, dimtxtH + 12) { Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter, StyleName = "Arial" };
                    vstirtext.EntityData = "EVNODORDim"; Entities.Add(vstirtext, "Dimension VLEFT");
                }
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column)
                {

                    //размер L1 проставки
                    var dvleftstirL1 = MakeLinearDim(plano, new Point3D(bpr / 2, hpr, HelpLength + hc), new Point3D(bpr / 2, hpr, HelpLength + hc + hpr), new Point3D(bpr / 2, hpr + dimoffset, HelpLength + hc + hpr / 2), "L1Stirrup", hpr, hpr, dimtxtH);
                    dvleftstirL1.Selectable = false;
                    dvleftstirL1.TextLocation = elementPositionType.Outside;
                    dvleftstirL1.TextOverride = " ";
                    dvleftstirL1.EntityData = "EVNODORDim";
                    Entities.Add(dvleftstirL1, "Dimension VLEFT");

                    devDept.Eyeshot.Entities.MultilineText vstirtextL1 = new devDept.Eyeshot.Entities.MultilineText( plano, new Point3D(bpr / 2, hpr + dimoffset, HelpLength + hc + hpr / 2), string.Format("{2} Ø{0} s={1:#}mm auf Hcol", (int)dsw, sw, EVNODORStir), (dvleftstirL1.Distance - 50), dimtxtH, dimtxtH + 12) { Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter, StyleName = "Arial" }; 
                    vstirtextL1.EntityData = "EVNODORDim";
                    Entities.Add(vstirtextL1, "Dimension VLEFT");

                    //размер L2 проставки
                    var dvleftstirL2 = MakeLinearDim(plano, new Point3D(bpr / 2, hpr, HelpLength - hpr), new Point3D(bpr / 2, hpr, HelpLength), new Point3D(bpr / 2, hpr + dimoffset, HelpLength - hpr / 2), "L2Stirrup", hpr, hpr, dimtxtH);
                    dvleftstirL2.Selectable = false;
                    dvleftstirL2.TextOverride = " ";
                    dvleftstirL2.TextLocation = elementPositionType.Outside;
                    dvleftstirL2.EntityData = "EVNODORDim";
                    Entities.Add(dvleftstirL2, "Dimension VLEFT");

                    Entities.Add(new devDept.Eyeshot.Entities.MultilineText( plano, new Point3D(bpr / 2, hpr + dimoffset, HelpLength - hpr / 2), string.Format("{2} Ø{0} s={1:#}mm auf Hcol", (int)dsw, sw, EVNODORStir),
                        (dvleftstirL2.Distance - 50), dimtxtH, dimtxtH + 12) { Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter, StyleName = "Arial", EntityData = "EVNODORDim" }
                                    , "Dimension VLEFT");
                }

                // Corbel stirrup groups are drawn only when Results.SolutionName is not empty.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ColumnCorbel && Pos2Draw.Results.SolutionName != "")
                {
                    //размер L1 закрытых хомутов
                    if (Pos2Draw.ConstructiveSpec.SeparateCorbelStirrup && nverst > 1)
                    {
                        // Separate corbel stirrups: the dimension spans the nverst stirrups from
                        // the top at -ac. For swver = 100 and nverst = 4 it covers 300 mm, placed
                        // dimoffset below HelpLength.
                        var dvleftstirver = MakeLinearDim(pZX, new Point3D(HcL, EVNODORTop, HelpLength), new Point3D(HcL, EVNODORTop + swver * (nverst - 1), HelpLength), new Point3D(HcL, EVNODORTop + swver * (nverst - 1) / 2, HelpLength - dimoffset), "StirrupVer", Lc, Lc, dimtxtH);
                        dvleftstirver.EntityData = "EVNODORDim";
                        dvleftstirver.Selectable = false;
                        dvleftstirver.TextOverride = " ";
                        dvleftstirver.TextPrefix = "";
                        dvleftstirver.TextSuffix = "";
                        Entities.Add(dvleftstirver, "Dimension VLEFT");

                        string stirrupCorbelString = $"{EVNODORStir} Ø{(int)dsver} s={Math.Abs(swver):#}mm";
                        devDept.Eyeshot.Entities.MultilineText mtextthvl = new devDept.Eyeshot.Entities.MultilineText(
                            pZX, new Point3D(HcL, EVNODORTop + swver * (nverst - 1) / 2, HelpLength - dimoffset),
                            stirrupCorbelString,
                            dvleftstirver.Distance - 50, dimtxtH, dimtxtH + 12
                            )
                        { Alignment = devDept.Eyeshot.Entities.Text.alignmentType.BaselineCenter, StyleName = "Arial" };
                        mtextthvl.EntityData = "EVNODORDim";
                        Entities.Add(mtextthvl, "Dimension VLEFT");


                    }

                    //размер L1 закрытых хомутов c верхней горизонтальной группой
                    double z = HelpLength + CvBst + dsver + 0.5 * dshor;
                    if (!Pos2Draw.ConstructiveSpec.SeparateCorbelStirrup)
                    {
                        // When corbel stirrups are not separate, the spacing is capped at hc /
                        // (NumCol - 1) and the group length is recomputed. For hc = 400 and NumCol
                        // = 8 the cap is 57.14. With nsH = 3, swver0 = 114.3.
                        swhor = Math.Min(swhor, hc / (NumCol - 1));
                        swver0 = (nsH - 1) * swhor;
                        // If the capped spacing reaches past the default start, the group starts
                        // one spacing above HelpLength. For CvBst = 30, dsver = 10 and dshor = 12
                        // the limit is 46, so a spacing of 57.14 moves z.
                        if (swhor >= CvBst + dsver + (dshor / 2)) z = HelpLength + swhor;
                    }
                    if (nsH > 1)
                    {
                        // The group dimension sits 2*dimoffset beyond -Lc and its label
                        // 4*dimoffset beyond it. Both are drawn only when more than one horizontal
                        // stirrup exists.
                        var dvleftstirhv = MakeLinearDim(plano, new Point3D(bpr / 2, -Lc - dimoffset * 2, z), new Point3D(bpr / 2, -Lc - dimoffset * 2, z + swver0), new Point3D(bpr / 2, -Lc - dimoffset * 4, z + swver0 / 2), "StirrupVer", swver0, swver0, dimtxtH);
                        dvleftstirhv.TextOverride = " ";
                        dvleftstirhv.TextLocation = elementPositionType.Outside;
                        dvleftstirhv.EntityData = "EVNODORDim";
                        dvleftstirhv.Selectable = false;
                        Entities.Add(dvleftstirhv, "Dimension VLEFT");

                        string evnoDorStir = string.Format("{3} Ø{0}{2} s={1:#}mm", (int)dshor, Math.Abs(swhor), Environment.NewLine, EVNODORStir);
                        devDept.Eyeshot.Entities.MultilineText mtextthvr = new devDept.Eyeshot.Entities.MultilineText( plano, new Point3D(bpr / 2, -Lc - dimoffset * 4, z + swver0 / 2),
                            evnoDorStir, dvleftstirhv.Distance - 10, dimtxtH, dimtxtH + 12) { Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter, StyleName = "Arial", };
                        mtextthvr.EntityData = "EVNODORDim";
                        Entities.Add(mtextthvr, "Dimension VLEFT");
                    }
                }


                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ColumnCorbel)
                {
                    //размеры справочные на габарит детали
                    var Ue = Pos2Draw.Results.VHSCAC.Ue;
                    // Ue is drawn from the bearing point at -ac - al / 2, raised by dl, to the
                    // inner edge of the cover at -Lc + CvBst. The value shown is Results Ue rather
                    // than the point distance.
                    var dvleftbstl = MakeLinearDim(pZX, new Point3D(bpr / 2, -ac - al / 2, HelpLength + hc + dl), new Point3D(bpr / 2, -Lc + CvBst, HelpLength + hc + 10), new Point3D(bpr / 2, -Lc + CvBst + Ue / 2, HelpLength + hc + 10 + dimoffset), "UE", Ue, Ue, dimtxtH2);
                    dvleftbstl.EntityData = "EVNODORDim";
                    dvleftbstl.Selectable = false;
                    dvleftbstl.LineWeight = 0.1f;
                    Entities.Add(dvleftbstl, "Dimension VLEFTDETAIL");


                    // Cover dimension from -Lc + CvBst to the corbel face at -Lc.
                    var dvleftbstl2 = MakeLinearDim(pZX, new Point3D(bpr / 2, -Lc + CvBst, HelpLength + hc + 10), new Point3D(bpr / 2, -Lc, HelpLength + hc + dl), new Point3D(bpr / 2, -Lc, HelpLength + hc + 10 + dimoffset), "CVBST", CvBst, CvBst, dimtxtH2);
                    dvleftbstl2.EntityData = "EVNODORDim";
                    dvleftbstl2.Selectable = false;
                    dvleftbstl2.LineWeight = 0.1f;
                    Entities.Add(dvleftbstl2, "Dimension VLEFTDETAIL");


                    var dhscf = Pos2Draw.EVNODORAnchor.F_EVNODOR;
                    var dhscg = Pos2Draw.EVNODORAnchor.G_EVNODOR;
                    var dhsce = Pos2Draw.EVNODORAnchor.E_EVNODOR;
                    string EVNODORHeaddir = Pos2Draw.Results.VHSCCS.EVNODORHead;
                    // Head orientation "V" makes F the head width and G its height. Any other
                    // value swaps them.
                    double EVNODORHeadw = EVNODORHeaddir == "V" ? dhscf : dhscg;
                    double EVNODORHeadh = EVNODORHeaddir == "V" ? dhscg : dhscf;
                    double EvnoDorHalfHeadh = EVNODORHeadh / 2;

                    double dhscda = Pos2Draw.Results.VHSCCS.DA;
                    double dhscgmoveh = Pos2Draw.Results.VCALPAR.CvEVNODOR_o;
                    double dhsckopfmove = Pos2Draw.Results.VCALPAR.CvEVNODORKopf_o;
                    // Height of the anchor head's end: CvEVNODORKopf_o below the top of the hc
                    // segment.
                    var evnodorHscheadEnd = HelpLength + hc - dhsckopfmove;
                    var dvleftbstl21 = MakeLinearDim(plano, new Point3D(bpr / 2, -Lc, HelpLength + hc), new Point3D(bpr / 2, -Lc, evnodorHscheadEnd), new Point3D(bpr / 2, -Lc - dimoffset, HelpLength + hc), "CVHSCHEAD", dhsckopfmove, dhsckopfmove, dimtxtH2);
                    dvleftbstl21.EntityData = "EVNODORDim";
                    dvleftbstl21.Precision = 0;
                    dvleftbstl21.Selectable = false;
                    dvleftbstl21.LineWeight = 0.1f;
                    Entities.Add(dvleftbstl21, "Dimension VLEFTDETAIL");

                    var dvleftd1 = Pos2Draw.Results.VCALPAR.d1;
                    var dvleftbstd1 = MakeLinearDim(plano, new Point3D(bpr / 2, -Lc, HelpLength + hc), new Point3D(bpr / 2, -Lc, HelpLength + hc - dvleftd1), new Point3D(bpr / 2, -Lc - dimoffset * 2, HelpLength + hc - dvleftd1 / 2), "D1", dvleftd1, dvleftd1, dimtxtH2);
                    dvleftbstd1.Precision = 0;
                    dvleftbstd1.EntityData = "EVNODORDim";
                    dvleftbstd1.Selectable = false;
                    dvleftbstd1.LineWeight = 0.1f;
                    Entities.Add(dvleftbstd1, "Dimension VLEFTDETAIL");

                    var dvlefttopd = MakeLinearDim(plano, new Point3D(HcL, -Lc + CvBst + dimoffset, HelpLength + hc), new Point3D(HcL, -Lc + CvBst + dimoffset, HelpLength + hc - dhscgmoveh), new Point3D(HcL, -Lc + CvBst + 2 * dimoffset, HelpLength + hc - dhscgmoveh / 2), "CVHSCTOP", dhscgmoveh, dhscgmoveh, dimtxtH2);
                    dvlefttopd.EntityData = "EVNODORDim";
                    dvlefttopd.Precision = 0;
                    dvlefttopd.Selectable = false;
                    dvlefttopd.LineWeight = 0.1f;
                    Entities.Add(dvlefttopd, "Dimension VLEFTDETAIL");

                    string headType = Pos2Draw.Results.VHSCCS.EVNODORType;
                    // Head height, plus E for types other than EVNODOR-HD, EVNODOR-H and EVNODOR-H-G.
                    double ueEVNODOR = EvnoDorHalfHeadh * 2.0 + (headType == "EVNODOR-HD" || headType == "EVNODOR-H" || headType == "EVNODOR-H-G" ? 0 : dhsce);
                    // EVNODOR-H-G, and HBS-05-SG on corbel type "M", never add E.
                    if (headType  == "EVNODOR-H-G" || (headType == "HBS-05-SG" && Pos2Draw.ConstructiveSpec.CorbelType == "M")) ueEVNODOR = EvnoDorHalfHeadh * 2;
                    // The E dimension is drawn only when second-row anchors exist and E was added
                    // to the head height above, which also needs a positive dhsce. It hangs just
                    // below the head, from evnodorHscheadEnd - EVNODORHeadh downward.
                    if (Pos2Draw.Results.VCD.nEVNODOR2 > 0 && ueEVNODOR > EvnoDorHalfHeadh * 2)
                    {
                        var dvleftce = MakeLinearDim(plano, new Point3D(HcL, -Lc + CvBst, evnodorHscheadEnd - EVNODORHeadh), new Point3D(HcL, -Lc + CvBst, evnodorHscheadEnd - EVNODORHeadh - dhsce), new Point3D(HcL, -Lc + CvBst + dimoffset, evnodorHscheadEnd - EVNODORHeadh - dhsce / 2), "EHSC", dhsce, dhsce, dimtxtH2);
                        dvleftce.EntityData = "EVNODORDim";
                        dvleftce.Precision = 0;
                        dvleftce.Selectable = false;
                        dvleftce.LineWeight = 0.1f;
                        Entities.Add(dvleftce, "Dimension VLEFTDETAIL");
                    }

                    var hscy = Pos2Draw.Results.VCALPAR.CvEVNODOR;
                    // When the corbel is narrower than the column, the anchor cover is shifted by
                    // half the width difference into column coordinates. The expressions below
                    // subtract that shift again to get back to corbel coordinates.
                    if (bc < bpr)
                    {
                        hscy = hscy + (bpr - bc) / 2;
                    }
                    var nhscy1 = Pos2Draw.Results.VCD.nEVNODOR1;
                    var nhscy2 = Pos2Draw.Results.VCD.nEVNODOR2;
                    // Centre spacing of anchors in a row: corbel width minus two covers minus one
                    // shaft diameter, over the gaps. For bc = 300, bpr = 400, CvEVNODOR = 50, DA =
                    // 20 and nEVNODOR1 = 3, hscy = 100 and the spacing is (300 - 100 - 20) / 2 =
                    // 90.
                    var hscdistl1 = (bc - 2 * (hscy - (bpr - bc) / 2) - dhscda) / (nhscy1 - 1);
                    var hscdistl2 = (bc - 2 * (hscy - (bpr - bc) / 2) - dhscda) / (nhscy2 - 1);
                    // Distance from the corbel side face to the head edge. It is the cover plus
                    // half the shaft minus half the head width, for example 50 + 10 - 25 = 35 for
                    // a 50 mm wide head.
                    var dside1 = hscy - (bpr - bc) / 2 + dhscda / 2 - EVNODORHeadw / 2;
                    var dvlefthe = MakeLinearDim(pXY, new Point3D(HcL + (bpr - bc) / 2, -Lc, HelpLength), new Point3D(HcL + (bpr - bc) / 2 + dside1, -Lc + CvBst, HelpLength), new Point3D(HcL + (bpr - bc) / 2 + dside1 / 2, -Lc - dimoffset, HelpLength), "CVHSCHEADSIDE", dside1, dside1, dimtxtH2);
                    dvlefthe.TextLocation = elementPositionType.Outside;
                    dvlefthe.Precision = 0;
                    dvlefthe.EntityData = "EVNODORDim";
                    dvlefthe.Selectable = false;
                    dvlefthe.LineWeight = 0.1f;
                    Entities.Add(dvlefthe, "Dimension VTOPDETAIL");

                    var dvbaseh = MakeLinearDim(pXY, new Point3D(hscy + dhscda / 2, -Lc, HelpLength), new Point3D(hscy + dhscda / 2 + hscdistl1, -Lc, HelpLength), new Point3D(hscy + dhscda / 2 + hscdistl1 / 2, -Lc - dimoffset, HelpLength), "EVNODORDistH", hscdistl1, hscdistl1, dimtxtH2);
                    // The text is overridden with the spacing rounded to whole millimetres, using
                    // the current culture's formatting.
                    dvbaseh.TextOverride = hscdistl1.ToString("F0");
                    dvbaseh.EntityData = "EVNODORDim";
                    dvbaseh.Selectable = false;
                    dvbaseh.LineWeight = 0.1f;
                    Entities.Add(dvbaseh, "Dimension VTOPDETAIL");

                    // A second spacing is shown only for a multi-anchor second row whose count
                    // differs from the first. Its text sits at one third of the span and
                    // 1.8*dimoffset out so it does not cover the first.
                    if (nhscy2 > 1 && nhscy1 != nhscy2)
                    {
                        var dvbaseh2 = MakeLinearDim(pXY, new Point3D(hscy + dhscda / 2, -Lc, HelpLength), new Point3D(hscy + dhscda / 2 + hscdistl2, -Lc, HelpLength), new Point3D(hscy + dhscda / 2 + hscdistl2 / 3, -Lc - 1.8 * dimoffset, HelpLength), "EVNODORDistH", hscdistl2, hscdistl2, dimtxtH2);
                        dvbaseh2.TextOverride = hscdistl2.ToString("F0");
                        dvbaseh2.EntityData = "EVNODORDim";
                        dvbaseh2.Selectable = false;
                        dvbaseh2.LineWeight = 0.1f;
                        Entities.Add(dvbaseh2, "Dimension VTOPDETAIL");
                    }

                    // Length from the corbel side face, at (bpr - bc) / 2 in column coordinates,
                    // to hscy.
                    var CvHScsideLength = hscy - (HcL + (bpr - bc) / 2);
                    var dvleftbaset = MakeLinearDim(pXY, new Point3D(HcL + (bpr - bc) / 2, -Lc + CvBst, HelpLength), new Point3D(hscy, -Lc + CvBst, HelpLength), new Point3D((hscy - (HcL + (bpr - bc) / 2)) / 2, -Lc - 1.8 * dimoffset, HelpLength), "CHSCSIDE", CvHScsideLength, CvHScsideLength, dimtxtH2);
                    dvleftbaset.TextLocation = elementPositionType.Outside;
                    dvleftbaset.Precision = 0;
                    dvleftbaset.EntityData = "EVNODORDim";
                    dvleftbaset.Selectable = false;
                    dvleftbaset.LineWeight = 0.1f;
                    Entities.Add(dvleftbaset, "Dimension VTOPDETAIL");
                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bracket1 || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bracket2)
                {
                    // Bracket detail: Geometry.A is the y position of the corbel face. Every
                    // bracket dimension is measured inward from it by CvBst.
                    var length34 = Pos2Draw.Geometry.A[Linear.mm];
                    var EVNODORHeadf = Pos2Draw.EVNODORAnchor.F_EVNODOR;
                    var EVNODORHeadg = Pos2Draw.EVNODORAnchor.G_EVNODOR;
                    string EVNODORHeaddir = Pos2Draw.Results.VHSCCS.EVNODORHead;
                    double EVNODORHeadw = EVNODORHeaddir == "V" ? EVNODORHeadf : EVNODORHeadg;
                    double EVNODORHeadh = EVNODORHeaddir == "V" ? EVNODORHeadg : EVNODORHeadf;
                    double dhscda = Pos2Draw.Results.VHSCCS.DA;
                    double dhsckopfmove = Pos2Draw.Results.VCALPAR.CvEVNODORKopf_o;
                    double evnodorCutL = Pos2Draw.Results.VCALPAR.d1;
                    // Without an elastomer bearing the bearing thickness dl is dropped, so the
                    // anchor starts right at HelpLength.
                    if (!Pos2Draw.ConstructiveSpec.UseElastomerlager)
                        dl = 0;
                    var evnodorTopEnd = HelpLength + dl + dhsckopfmove;
                    var ue = Pos2Draw.Results.VHSCAC.Ue;
                    // Cover dimension at the anchor head's mid height, above the cut length d1.
                    var hscyc1 = MakeLinearDim(pZX, new Point3D(bpr / 2, length34, HelpLength + dl + evnodorCutL + EVNODORHeadh / 2), new Point3D(bpr / 2, length34 - CvBst, HelpLength + dl + evnodorCutL + EVNODORHeadh / 2), new Point3D(bpr / 2, length34 - CvBst / 2, HelpLength + dl + evnodorCutL + EVNODORHeadh / 2 + dimoffset), "CVBST", CvBst, CvBst, dimtxtH2);
                    hscyc1.EntityData = "EVNODORDim";
                    hscyc1.Selectable = false;
                    hscyc1.LineWeight = 0.1f;
                    hscyc1.ArrowheadSize = 10;
                    Entities.Add(hscyc1, "Dimension VLEFTDETAIL");

                    // Ue may be negative. The drawn span follows its sign, while Math.Abs gives a
                    // positive value for the text.
                    var hscyc2 = MakeLinearDim(pZX, new Point3D(bpr / 2, length34 - CvBst, HelpLength + dl + evnodorCutL), new Point3D(bpr / 2, length34 - CvBst - ue, HelpLength + dl), new Point3D(bpr / 2, length34 - CvBst + ue / 2, HelpLength - dimoffset / 2), "UE", Math.Abs(ue), Math.Abs(ue), dimtxtH2);
                    hscyc2.EntityData = "EVNODORDim";
                    hscyc2.Selectable = false;
                    hscyc2.LineWeight = 0.1f;
                    hscyc2.ArrowheadSize = 10;
                    Entities.Add(hscyc2, "Dimension VLEFTDETAIL");

                    var hscckopfmove = MakeLinearDim(plano, new Point3D(bpr / 2, length34 - CvBst, HelpLength + dl), new Point3D(bpr / 2, length34 - CvBst, evnodorTopEnd), new Point3D(bpr / 2, length34 - CvBst + dimoffset / 2, HelpLength + dl + dhsckopfmove), "CVHSCHEAD", dhsckopfmove, dhsckopfmove, dimtxtH2);
                    hscckopfmove.EntityData = "EVNODORDim";
                    hscckopfmove.Selectable = false;
                    hscckopfmove.LineWeight = 0.1f;
                    hscckopfmove.ArrowheadSize = 10;
                    Entities.Add(hscckopfmove, "Dimension VLEFTDETAIL");

                    var d13 = MakeLinearDim(plano, new Point3D(bpr / 2, length34, HelpLength + dl), new Point3D(bpr / 2, length34, HelpLength + dl + evnodorCutL), new Point3D(bpr / 2, length34 + dimoffset, HelpLength + dl + evnodorCutL / 2), "D1", evnodorCutL, evnodorCutL, dimtxtH2);
                    d13.EntityData = "EVNODORDim";
                    d13.Selectable = false;
                    d13.LineWeight = 0.1f;
                    d13.ArrowheadSize = 10;
                    Entities.Add(d13, "Dimension VLEFTDETAIL");

                    var hsyc = Pos2Draw.Results.VCALPAR.CvEVNODOR;
                    var nhscyc1 = Pos2Draw.Results.VCD.nEVNODOR1;
                    var nhscyc2 = Pos2Draw.Results.VCD.nEVNODOR2;
                    // Same centre-spacing rule as the corbel branch. Because bpr equals bc here,
                    // no width shift is applied. For bpr = 300, cover 50, DA = 20 and 3 anchors:
                    // (300 - 100 - 20) / 2 = 90.
                    var hscyc1Dist = (bpr - 2 * hsyc - dhscda) / (nhscyc1 - 1);
                    var hscyc2Dist = (bpr - 2 * hsyc - dhscda) / (nhscyc2 - 1);
                    var dside1 = hsyc + dhscda / 2 - EVNODORHeadw / 2;

                    var dvlefthe = MakeLinearDim(pXY, new Point3D(0, length34, HelpLength), new Point3D(dside1, length34 - CvBst, HelpLength), new Point3D(dside1 / 2, length34 + dimoffset, HelpLength), "CnomHor", dside1, dside1, dimtxtH2);
                    dvlefthe.TextLocation = elementPositionType.Outside;
                    dvlefthe.EntityData = "EVNODORDim";
                    dvlefthe.Selectable = false;
                    dvlefthe.LineWeight = 0.1f;
                    Entities.Add(dvlefthe, "Dimension VTOPDETAIL");

                    var dvlefthEnd = MakeLinearDim(pXY, new Point3D(hsyc + dhscda / 2, length34, HelpLength), new Point3D(hsyc + dhscda / 2 + hscyc1Dist, length34 - CvBst, HelpLength), new Point3D(hsyc + dhscda / 2 + hscyc1Dist / 2, length34 + dimoffset, HelpLength), "EVNODORDist", hscyc1Dist, hscyc1Dist, dimtxtH2);
                    dvlefthEnd.TextLocation = elementPositionType.Outside;
                    dvlefthEnd.EntityData = "EVNODORDim";
                    dvlefthEnd.Selectable = false;
                    dvlefthEnd.LineWeight = 0.1f;
                    Entities.Add(dvlefthEnd, "Dimension VTOPDETAIL");

                    // The second-row spacing needs more than two anchors here, unlike the corbel
                    // branch, which needs more than one and a differing count.
                    if (nhscyc2 > 2)
                    {
                        var dvlefthb = MakeLinearDim(pXY, new Point3D(hsyc + dhscda / 2, length34, HelpLength), new Point3D(hsyc + dhscda / 2 + hscyc2Dist, length34 - CvBst, HelpLength), new Point3D(hsyc + dhscda / 2 + hscyc2Dist / 2, length34 + dimoffset, HelpLength), "EVNODORDist2", hscyc2Dist, hscyc2Dist, dimtxtH2);
                        dvlefthb.TextLocation = elementPositionType.Outside;
                        dvlefthb.EntityData = "EVNODORDim";
                        dvlefthb.Selectable = false;
                        dvlefthb.LineWeight = 0.1f;
                        Entities.Add(dvlefthb, "Dimension VTOPDETAIL");
                    }

                    // Side cover of the anchors from x = 0, drawn at mid height of the hc segment.
                    var cvhscsidebst = MakeLinearDim(pXY, new Point3D(0, CvBst, HelpLength + hc / 2), new Point3D(hsyc, CvBst, HelpLength + hc / 2), new Point3D(0, CvBst + dimoffset, HelpLength + hc / 2), "CvEVNODORSide", hsyc, hsyc, dimtxtH2);
                    cvhscsidebst.TextLocation = elementPositionType.Outside;
                    cvhscsidebst.EntityData = "EVNODORDim";
                    cvhscsidebst.Selectable = false;
                    cvhscsidebst.LineWeight = 0.1f;
                    Entities.Add(cvhscsidebst, "Dimension VTOPDETAIL");
                }
            }
            catch (Exception)
            {
                
            }
        }
    }
}
