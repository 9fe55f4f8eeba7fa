/*
 * Builds the 3D reinforcement scene of a column and its EVNODOR shoe in the Eyeshot model, reading
 * every dimension in millimetres from Pos2Draw. CreateColumndReinforcement calls the stirrup and
 * U-form hanger helpers. It then adds longitudinal bars in a bottom and a top row, plus four bars
 * beside the shoe anchors for Stuetzenstoss and Fertigteilstütze, and tags each bar "ColRe".
 * CreateEVNODOR works out anchor lengths, covers and row spacing, may write default values into
 * Pos2Draw.Results, and places block references tagged "EVNODOR" layer by layer. The Redraw and
 * Rebuild methods remove entities by these tags and then call the matching Create method, so each
 * pair depends on the same tag strings.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Graphics;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using EVNODOR.Contracts;
using Telerik.Windows.Controls;
using HDFrame.Measurement;
using System.Windows.Controls;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : Model
    {
        #region Column reinforcement

        /// <summary>/// create a column reinforcement/summary>
        public void CreateColumndReinforcement()
        {
            // Any exception in the body is caught and ignored, so drawing stops at the failing
            // step and the entities already added stay in Entities.
            try
            {
                #region Initial conditions
                // Nothing is drawn without a position.
                if (Pos2Draw == null) return;

                // Kragkopf_min and Kragkopf_MaxProv get no column bars, stirrups or hangers,
                // because the method returns before createColumnStirrup runs.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_min || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_MaxProv) return;
                #endregion Initial conditions

                #region Variable declaration
                // In the placements below, bcol runs along x and hcol along y.
                double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
                double hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
                double bs = Pos2Draw.Geometry.Bc[Linear.mm];
                double l1 = Pos2Draw.Geometry.L1col[Linear.mm];
                double l2 = Pos2Draw.Geometry.L2col[Linear.mm];
                // er caps how far the column is drawn beyond the shoe on either side. For
                // Fertigteilstütze with hcol = 400 it is max(300, 420) = 420; for every other type
                // it is 250.
                double er = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Fertigteilstütze ? Math.Max(300, hcol + 20) : 250;
                double cr = l2, cre = l1;

                // A negative or too long projection falls back to er. With l2 = 500 and er = 250,
                // cr becomes 250; with l2 = 120 it stays 120.
                if (l2 < 0.0 || l2 > er) cr = er;
                if (l1 < 0.0 || l1 > er) cre = er;

                // h is the height between the two projections; Konsole and evnodor_rp can replace
                // it below.
                double h = Pos2Draw.Geometry.Hc[Linear.mm];

                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Konsole)
                {
                    // For Konsole the height is KonsolHoehe minus TopThickness, but only when hscc
                    // exists; otherwise Hc stays.
                    if (hscc != null)
                        h = hscc.KonsolHoehe - hscc.TopThickness;
                }

                // For evnodor_rp only a positive DSTV height overrides Hc.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.evnodor_rp && Pos2Draw.ResultsHSCB.DSTV.Hc > 0)
                {
                    h = Pos2Draw.ResultsHSCB.DSTV.Hc;
                }

                // hz is the full drawn column length, e.g. 250 + 300 + 250 = 800.
                double hz = cr + h + cre;

                // Stirrups and hangers are created before the longitudinal bars, so they are added
                // even if a later step fails.
                createColumnStirrup();
                createColumnUFormHanger();

                double ds = Pos2Draw.ConstructiveSpec.ColReDs[Linear.mm];
                double cnom = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
                double dsw = Pos2Draw.ConstructiveSpec.Dsw[Linear.mm];
                // The stirrup diameter is the larger of the specified Dsw and the splitting
                // tension diameter from the results, taken from ResultsHSCC for Konsole and from
                // ResultsHSCB otherwise.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Konsole)
                    dsw = Math.Max(Pos2Draw.ResultsHSCC.VHSCBPFVAL.SpaltzugZug_Dsw, dsw);
                else
                    dsw = Math.Max(Pos2Draw.ResultsHSCB.VProofValues.SpaltzugZug_Dsw, dsw);
                // sw is the bend diameter used at the corners: 4 * dsw below 20 mm, otherwise 7 *
                // dsw. So dsw = 10 gives 40 and dsw = 20 gives 140.
                double sw = dsw < 20 ? 4.0 * dsw : 7.0 * dsw;
                // relativePoint is the distance of a corner bar centre from both faces. It adds
                // the cover, the stirrup and half the bend, then steps back along the 45° diagonal
                // by the gap between bend radius and bar radius. With cnom = 30, dsw = 10, sw = 40
                // and ds = 20: 30 + 10 + 20 - 10 * 0.7071 = 52.93.
                double relativePoint = cnom + dsw + sw / 2.0 - (sw / 2.0 - ds / 2.0) * Math.Sin(Math.PI / 4);
                // Each bar starts at the full column length and loses the cover at each end whose
                // projection is not negative. For example, hz = 800 with both projections set and
                // cnom = 30 gives l = 740, running from z = 30 to 770.
                double l = hz;
                double zPs = 0;
                if (Pos2Draw.Geometry.L1col[Linear.mm] >= 0)
                    l -= Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
                // Only the L2 side moves the bar start up by cnom, so zPs stays 0 when L2col is
                // negative.
                if (Pos2Draw.Geometry.L2col[Linear.mm] >= 0)
                {
                    l -= Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
                    zPs = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
                }


                #endregion

                #region create the left bottom reinforcement column
                // Each bar is the mesh from MakeCylinder(ds / 2, l, 36), moved to its x, y
                // position and to zPs. RedrawColumndReinforcement finds the bars by the "ColRe"
                // tag.
                Mesh bottomLeftReinforcement = MakeCylinder(ds / 2, l, 36);
                bottomLeftReinforcement.Translate(relativePoint, relativePoint, zPs);
                bottomLeftReinforcement.ColorMethod = colorMethodType.byEntity;
                bottomLeftReinforcement.Color = Color.LightGray;
                bottomLeftReinforcement.EntityData = "ColRe";
                Entities.Add(bottomLeftReinforcement);
                #endregion create the left bottom reinforcement column
                #region create the right bottom reinforcement column
                Mesh bottomRightReinforcement = MakeCylinder(ds / 2, l, 36);
                // The bottom corner pair sits at y = relativePoint, mirrored in x about the column
                // width.
                bottomRightReinforcement.Translate(bcol - relativePoint, relativePoint, zPs);
                bottomRightReinforcement.ColorMethod = colorMethodType.byEntity;
                bottomRightReinforcement.Color = Color.LightGray;
                bottomRightReinforcement.EntityData = "ColRe";
                Entities.Add(bottomRightReinforcement);
                #endregion create the right bottom reinforcement column

                #region creates the  bottoms reinforcement column's 
                // Bars are spaced evenly between the two corner bars. With bcol = 400,
                // relativePoint = 52.93 and ColReCount2 = 4: (400 - 105.86) / 3 = 98.05.
                var stepSize = (bcol - 2 * relativePoint) / (Pos2Draw.ConstructiveSpec.ColReCount2 - 1);
                // The loop places only the inner bars, from the far side inward: i = 4 gives x =
                // relativePoint + 2 * stepSize and i = 3 gives relativePoint + stepSize. A count
                // of 2 or less places none, and stepSize is then unused.
                for (int i = Pos2Draw.ConstructiveSpec.ColReCount2; i > 2; i--)
                {
                    #region create the left  reinforcement column
                    Mesh bottomColumn = MakeCylinder(ds / 2, l, 36);
                    bottomColumn.Translate(relativePoint + (i - 2) * stepSize, relativePoint, zPs);
                    bottomColumn.ColorMethod = colorMethodType.byEntity;
                    bottomColumn.Color = Color.LightGray;
                    bottomColumn.EntityData = "ColRe";
                    Entities.Add(bottomColumn);
                    #endregion create the left  reinforcement column
                }
                #endregion

                #region create the tops reinforcement column's
                #region create the topleft reinforcement column
                Mesh topLeftReinforcement = MakeCylinder(ds / 2, l, 36);
                // The top row mirrors the bottom row at y = hcol - relativePoint.
                // topLeftReinforcement sits at x = bcol - relativePoint and topRightReinforcement
                // at x = relativePoint.
                topLeftReinforcement.Translate(bcol - relativePoint, hcol - relativePoint, zPs);
                topLeftReinforcement.ColorMethod = colorMethodType.byEntity;
                topLeftReinforcement.Color = Color.LightGray;
                topLeftReinforcement.EntityData = "ColRe";
                Entities.Add(topLeftReinforcement);
                #endregion create the top left reinforcement column
                #region create the top right reinforcement column
                Mesh topRightReinforcement = MakeCylinder(ds / 2, l, 36);
                topRightReinforcement.Translate(relativePoint, hcol - relativePoint, zPs);
                topRightReinforcement.ColorMethod = colorMethodType.byEntity;
                topRightReinforcement.Color = Color.LightGray;
                topRightReinforcement.EntityData = "ColRe";
                Entities.Add(topRightReinforcement);
                #endregion create the top right reinforcement column

                #region creates the second the tops reinforcement column's 
                // The top row has its own count, ColReCount1, over the same span, so the two rows
                // can hold different numbers of bars.
                var stepSizeTops = (bcol - 2 * relativePoint) / (Pos2Draw.ConstructiveSpec.ColReCount1 - 1);
                for (int i = Pos2Draw.ConstructiveSpec.ColReCount1; i > 2; i--)
                {
                    #region create the top left reinforcement column
                    Mesh topColumn = MakeCylinder(ds / 2, l, 36);
                    topColumn.Translate(relativePoint + (i - 2) * stepSizeTops, hcol - relativePoint, zPs);
                    topColumn.ColorMethod = colorMethodType.byEntity;
                    topColumn.Color = Color.LightGray;
                    topColumn.EntityData = "ColRe";
                    Entities.Add(topColumn);
                    #endregion create the top left reinforcement column
                }
                #endregion
                #endregion


                #region creates the  reinforcement column's for the EVNODOR shoe
                // The bars beside the shoe anchors are drawn only for Stuetzenstoss and
                // Fertigteilstütze, and only once a solution name exists.
                if (Pos2Draw.Results.SolutionName != "" && (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Stuetzenstoss || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Fertigteilstütze))
                {
                    double daNeu = Pos2Draw.Results.VHSCCS.DA;
                    // x1 is the centre of the first anchor row measured from the column face: half
                    // the width difference, plus the anchor cover, plus half the anchor diameter.
                    double x1 = (bcol - bs) / 2.0 + Pos2Draw.Results.VCALPAR.CvEVNODOR + daNeu / 2.0; //erste Reihe
                    // stepSize1 is the gap from the corner bar centre to that anchor centre. With
                    // bcol = 600, bs = 300, CvEVNODOR = 40, daNeu = 20 and relativePoint = 52.93,
                    // x1 = 200 and the gap is 147.07.
                    double stepSize1 = x1 - relativePoint;
                    
                     // The four bars are added only when the gap exceeds 6 * ds. With ds = 20, the
                     // example's 147.07 exceeds 120, so they are drawn. With bcol = 400, x1 = 100
                     // and the gap is 47.07, so they are not.
                     if (stepSize1 > 6 * ds)
                    {
                        #region create the top left reinforcement column
                        Mesh topLeftReinforcement1 = MakeCylinder(ds / 2, l, 36);
                        // Each bar touches the outer side of an anchor at x1 - daNeu / 2 - ds / 2,
                        // which is 180 in the example, and is mirrored to bcol - 180 = 420.
                        // SteelBlue sets these bars apart from the LightGray ones, but they share
                        // the "ColRe" tag.
                        topLeftReinforcement1.Translate(x1 - daNeu / 2 - ds / 2, relativePoint, zPs);
                        topLeftReinforcement1.ColorMethod = colorMethodType.byEntity;
                        topLeftReinforcement1.Color = Color.SteelBlue;
                        topLeftReinforcement1.EntityData = "ColRe";
                        Entities.Add(topLeftReinforcement1);
                        #endregion create the top left reinforcement column
                        #region create the top right reinforcement column
                        Mesh topRightReinforcement1 = MakeCylinder(ds / 2, l, 36);
                        topRightReinforcement1.Translate(bcol - x1 + daNeu / 2 + ds / 2, relativePoint, zPs);
                        topRightReinforcement1.ColorMethod = colorMethodType.byEntity;
                        topRightReinforcement1.Color = Color.SteelBlue;
                        topRightReinforcement1.EntityData = "ColRe";
                        Entities.Add(topRightReinforcement1);
                        #endregion create the top right reinforcement column

                        #region create the left bottom reinforcement column
                        Mesh bottomLeftReinforcement1 = MakeCylinder(ds / 2, l, 36);
                        bottomLeftReinforcement1.Translate(bcol - x1 + daNeu / 2 + ds / 2, hcol - relativePoint, zPs);
                        bottomLeftReinforcement1.ColorMethod = colorMethodType.byEntity;
                        bottomLeftReinforcement1.Color = Color.SteelBlue;
                        bottomLeftReinforcement1.EntityData = "ColRe";
                        Entities.Add(bottomLeftReinforcement1);
                        #endregion create the left bottom reinforcement column
                        #region create the right bottom reinforcement column
                        Mesh bottomRightReinforcement1 = MakeCylinder(ds / 2, l, 36);
                        bottomRightReinforcement1.Translate(x1 - daNeu / 2 - ds / 2, hcol - relativePoint, zPs);
                        bottomRightReinforcement1.ColorMethod = colorMethodType.byEntity;
                        bottomRightReinforcement1.Color = Color.SteelBlue;
                        bottomRightReinforcement1.EntityData = "ColRe";
                        Entities.Add(bottomRightReinforcement1);
                        #endregion create the right bottom reinforcement column

                    }
                }
                #endregion creates the  reinforcement column's


            }
            catch (Exception) { }
        }


        /// <summary>/// update the rebar in the viewport/summary>
        public void RedrawColumndReinforcement()
        {
            // Exceptions from removal or recreation are swallowed.
            try
            {
                if (Pos2Draw == null) return;

                // All column tags are removed before redrawing, including "EVNODORDim". Without this,
                // CreateColumndReinforcement would add duplicates.
                List<Entity> toBeRemoved = Entities.Where(x => x.EntityData as string == "ColRe" || x.EntityData as string == "ColStirrup" || x.EntityData as string == "ColStirrupU" ||
                                                x.EntityData as string == "EVNODORDim").ToList();
                // The matches are collected with ToList first, so Entities is not changed while
                // the Where query is still enumerating it.
                foreach (Entity entity in toBeRemoved)
                {
                    Entities.Remove(entity);
                }

                // Recreation reads the current Pos2Draw, so changed dimensions or counts appear
                // after this call.
                CreateColumndReinforcement();
            }
            catch (Exception) { }
        }
        #endregion

        #region EVNODOR-Schuh

        /// <summary>/// Erzeuge den Stahl/summary>
        public void CreateEVNODOR()
        {
            // As in the column method, an exception ends the drawing silently: blocks placed
            // before it stay, and Invalidate is not reached.
            try
            {
                #region Initial conditions
                if (Pos2Draw == null) return;

                // Stuetzenstoss, Auflager, Konsole and evnodor_rp need a solution name to
                // continue. Other types go on without one, but the placement step further down
                // still requires a non-empty SolutionName.
                if (Pos2Draw.Results.SolutionName == "" && (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Stuetzenstoss || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflager
                    || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Konsole || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.evnodor_rp)) return;
                #endregion Initial conditions

                #region Variable declaration
                string zargenType = Pos2Draw.ConstructiveSpec.CorbelType;
                bool doubleCorbel = Pos2Draw.ConstructiveSpec.IsDoubleCorbel;
                double bc_ = Pos2Draw.Geometry.Bcol[Linear.mm];
                double hc_ = Pos2Draw.Geometry.Hcol[Linear.mm];
                double mindestbs = Pos2Draw.Geometry.Bc[Linear.mm];
                double mindesths = Pos2Draw.Geometry.Hc[Linear.mm];
                double lc_ = Pos2Draw.Geometry.Lc[Linear.mm];
                double L2 = Pos2Draw.Geometry.L2col[Linear.mm];
                double diamNeu = Pos2Draw.ConstructiveSpec.Dsw[Linear.mm];
                double cvlast = Pos2Draw.Results.VCALPAR.CvBst;
                // This is the same clamp as in the column method: an L2 below 0 or above er
                // becomes er.
                double er = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Fertigteilstütze ? Math.Max(300, hc_ + 20) : 250;
                double cr1 = L2;
                if (L2 < 0 || L2 > er) cr1 = er;
                double cr = cr1, dsw = diamNeu;
                // For every type but Stuetzenstoss the corbel length becomes mindesths + 50,
                // because the outer Max returns at least its second argument: 300 gives 350 and
                // 400 gives 450.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Stuetzenstoss) lc_ = Math.Max(Math.Min(400, mindesths + 50), mindesths + 50);
                double xBds = Pos2Draw.Geometry.A[Linear.mm];
                double daNeu = Pos2Draw.Results.VHSCCS.DA;
                double tl = Pos2Draw.Geometry.Tj[Linear.mm];
                double z = Pos2Draw.Results.VHSCCS.Hzub;
                double l3N = Pos2Draw.EVNODORAnchor.L3;
                double Fn = Pos2Draw.EVNODORAnchor.F_EVNODOR;
                double Ge = Pos2Draw.EVNODORAnchor.G_EVNODOR;
                double Eg = Pos2Draw.EVNODORAnchor.E_EVNODOR;
                double xbg = Pos2Draw.EVNODORAnchor.C_EVNODOR;
                double deltaDL = Pos2Draw.Geometry.D_L[Linear.mm];
                // For the Kragkopf types the drawing width is the shoe width rather than the
                // column width.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_min || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_MaxProv)
                    bc_ = mindestbs;
                double cvEvnodor = Pos2Draw.Results.VCALPAR.CvEVNODOR;
                double cvKopf = Pos2Draw.Results.VCALPAR.CvEVNODORKopf_o;
                #endregion Variable declaration

                #region min dim for some application
                // This block runs only for types other than Stuetzenstoss, Auflager, Konsole and
                // evnodor_rp, and only when CvBst is below 0.001 in magnitude. It writes defaults
                // from ConstructiveSpec into Pos2Draw.Results, and the later steps of this method
                // read them back from there.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Stuetzenstoss && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Auflager &&
                    Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Konsole && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.evnodor_rp && Math.Abs(Pos2Draw.Results.VCALPAR.CvBst) < 0.001)
                {
                    cvlast = Pos2Draw.ConstructiveSpec.MinCvBst;
                    // Exposure class X0 uses cnom instead of MinCvBst.
                    if (Pos2Draw.ConstructiveSpec.Expositionsklasse == EExposureClass.X0) cvlast = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
                    Pos2Draw.Results.VCALPAR.ApplicationTyp = EApplicationTyp.Kragkopf_min;
                    Pos2Draw.Results.VHSCCS.nLayer = Pos2Draw.ConstructiveSpec.EVNODORLayer;
                    Pos2Draw.Results.VHSCCS.DA = Pos2Draw.ConstructiveSpec.DAnker[Linear.mm];
                    Pos2Draw.Results.VHSCCS.EVNODORHead = Pos2Draw.ConstructiveSpec.Head;
                    Pos2Draw.Results.VHSCCS.EVNODORType = "EVNODOR-H";
                    Pos2Draw.Results.VHSCCS.nHSCvorh = Pos2Draw.ConstructiveSpec.EVNODORProvNum;
                    // Anchor length is mindesths + 50, plus A, minus the cover. With mindesths =
                    // 300, A = 100 and cvlast = 40 it is 410.
                    Pos2Draw.Results.VHSCCS.L_EVNODOR = Math.Max(Math.Min(400, mindesths + 50), mindesths + 50) + xBds - cvlast;
                    Pos2Draw.Results.VCD.nEVNODOR1 = Pos2Draw.ConstructiveSpec.EVNODORProvNum;
                    // The local cover and anchor diameter are refreshed because they were read
                    // before the results were overwritten.
                    cvEvnodor = Pos2Draw.CvEVNODORMinSK;
                    daNeu = Pos2Draw.Results.VHSCCS.DA;
                    // xBgHead is the head dimension across the row: Fn for head "V", Ge otherwise.
                    double xBgHead = Pos2Draw.Results.VHSCCS.EVNODORHead == "V" ? Fn : Ge;
                    if (Pos2Draw.ConstructiveSpec.EVNODORLayer == 2)
                    {
                        // zx widens the pitch so that the clear gap between neighbouring heads,
                        // xBgHead - daNeu, is at least 20 and at least daNeu. It is never
                        // negative.
                        var zx = Math.Max(20 - (xBgHead - daNeu), daNeu - (xBgHead - daNeu));
                        zx = Math.Max(zx, 0);
                        // Number of anchors that fit in one row across the shoe width. With
                        // mindestbs = 300, cvEvnodor = 50, xBgHead = 60 and daNeu = 20: zx = 0, and
                        // floor(240/60) = 4.
                        int stepZA = (int)(Math.Floor((mindestbs - 2 * cvEvnodor + (xBgHead - daNeu) + zx) / (xBgHead + zx)));
                        // The second layer always gets at least 2 anchors and the first layer gets
                        // the rest. With EVNODORProvNum = 6 and 4 per row, that gives nEVNODOR2 = 2 and
                        // nEVNODOR1 = 4.
                        Pos2Draw.Results.VCD.nEVNODOR2 = (Pos2Draw.ConstructiveSpec.EVNODORProvNum - stepZA) < 2 ? 2 : (Pos2Draw.ConstructiveSpec.EVNODORProvNum - stepZA);
                        Pos2Draw.Results.VCD.nEVNODOR1 = Pos2Draw.ConstructiveSpec.EVNODORProvNum - Pos2Draw.Results.VCD.nEVNODOR2;
                    }

                    // Fertigteilstütze keeps its own type in the results, and its anchor length
                    // adds the column depth: hc_ = 400, mindesths = 300 and cvlast = 40 give 400 +
                    // 350 - 40 = 710.
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Fertigteilstütze)
                    {
                        Pos2Draw.Results.VCALPAR.ApplicationTyp = EApplicationTyp.Fertigteilstütze;
                        Pos2Draw.Results.VHSCCS.L_EVNODOR = hc_ + Math.Max(Math.Min(400, mindesths + 50), mindesths + 50) - cvlast;
                    }
                }
                #endregion min dim for some application

                // From here on, the type and lengths come from the results, which may have been
                // written just above.
                string evnodorType = Pos2Draw.Results.VHSCCS.EVNODORType;
                string hsctype2 = Pos2Draw.Results.VHSCCS.EVNODORType2;
                // Auflager, Konsole and evnodor_rp always use EVNODOR-B-SH, whatever type the
                // results hold.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Auflager ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Konsole || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.evnodor_rp) evnodorType = "EVNODOR-B-SH";


                #region Applications specifics

                double lHSCbSt = Pos2Draw.Results.VHSCCS.L_EVNODOR;
                double lHSCbSt2 = Pos2Draw.Results.VHSCCS.L_EVNODOR_2;
                string evnodorHead = Pos2Draw.Results.VHSCCS.EVNODORHead;
                double xBgN = Fn;
                double xBgV = Ge;
                // yBgN is half the head size in the layer direction, the dimension that does not
                // run across the row: Ge / 2 for head "V", Fn / 2 otherwise.
                double yBgN = evnodorHead == "V" ? Ge / 2 : Fn / 2;



                string bst;
                string bst2 = "";
                // Each branch yields a block name as a string, and BlockReference later inserts
                // the block by that name. An empty bst means no anchors are placed.
                if (evnodorType == "EVNODOR-H-G" || evnodorType == "HBS-05-SG")
                {
                    double lm = Pos2Draw.EVNODORAnchor.Lm;
                    // deltaH1 = 15 * daNeu, e.g. 300 for daNeu = 20. The first bent block's x and
                    // y start half of deltaH1 plus daNeu below XHSCBG and YHSCBG.
                    double deltaH1 = 15 * daNeu;
                    double xRow1AHg = Pos2Draw.Results.VHSCCS.XHSCBG - (deltaH1 / 2) - daNeu;
                    double yRow1AHg = Pos2Draw.Results.VHSCCS.YHSCBG - (deltaH1 / 2) - daNeu;
                    // z of the first bent block is the shoe top plus projection, less cover, daNeu
                    // and half of deltaH1, e.g. 300 + 250 - 40 - 20 - 150 = 340.
                    double zRow1AHg = mindesths + cr1 - Pos2Draw.Results.VCALPAR.CvEVNODOR_o - daNeu - deltaH1 / 2;
                    bst = EVNODORBogen(daNeu, deltaH1, xRow1AHg, yRow1AHg, xBgN, xBgV, lm, zRow1AHg, evnodorType);
                    // bst2 is a second bent block for the lowest layer, shifted by -daNeu in x. It
                    // is lowered by xBgV plus Eg, or by xBgV alone for corbel type "M".
                    double xRow1BHg = xRow1AHg - daNeu;
                    double yRow1BHg = yRow1AHg;
                    zRow1AHg = zRow1AHg - xBgV - (Pos2Draw.ConstructiveSpec.CorbelType == "M" ? 0 : Eg);
                    bst2 = EVNODORBogen(daNeu, deltaH1, xRow1BHg, yRow1BHg, xBgN, xBgV, lm, zRow1AHg, evnodorType);
                }
                else if (evnodorType == "EVNODOR-B-SH")
                {
                    double deltaL = 3;
                    // The B-SH stud length is the column depth less cover and 3 mm, e.g. 400 - 40
                    // - 3 = 357.
                    lHSCbSt = hc_ - cvlast - deltaL;
                    bst = EVNODORStudConnector(daNeu, lHSCbSt, xBgN, xBgV, l3N, z, evnodorType);
                }
                else
                {
                    // The Kragkopf types recompute the length the same way as the default block
                    // above, replacing any length taken from the results.
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_min || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_MaxProv)
                        lHSCbSt = Math.Max(Math.Min(400, mindesths + 50), mindesths + 50) + xBds - cvlast;
                    bst = EVNODORStudConnector(daNeu, lHSCbSt, xBgN, xBgV, l3N, z, evnodorType);
                }
                string bst3 = "";
                // These types also get a second, opposed connector built from EVNODORType2 and
                // L_EVNODOR_2.
                if (evnodorType == "EVNODOR-SD" || evnodorType == "EVNODOR-S" || evnodorType == "HBS-05-SG")
                {
                    bst3 = EVNODORStudConnector(daNeu, lHSCbSt2, xBgN, xBgV, l3N, z, hsctype2);
                }
                #endregion


                #region Reihenverteilung

                // cv is the distance from the column face to the outer edge of the first anchor in
                // a row; it starts at the shoe cover.
                double cv = cvEvnodor;
                double ds = Pos2Draw.ConstructiveSpec.ColReDs[Linear.mm];
                double cnom = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];

                double sw = dsw < 20 ? 4.0 * dsw : 7.0 * dsw;
                // Unlike in the column method, relativePoint here adds ds / 2, giving the inner
                // edge of the corner bar: 52.93 + 10 = 62.93 with the earlier numbers.
                double relativePoint = cnom + dsw + sw / 2.0 - (sw / 2.0 - ds / 2.0) * Math.Sin(Math.PI / 4) + ds / 2;
                // In a column wider than the shoe, the cover counts from the column face: bc_ =
                // 400, mindestbs = 300 and cvEvnodor = 50 give cv = 100.
                if (mindestbs < bc_)
                {
                    cv = (bc_ - mindestbs) / 2.0 + cvEvnodor;
                }
                // For Stuetzenstoss and Fertigteilstütze, the first anchor moves past the corner
                // bar when that bar reaches further in than the cover.
                if (relativePoint > (bc_ - mindestbs) / 2.0 + cvEvnodor && (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Stuetzenstoss || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Fertigteilstütze))
                    cv = Math.Max(relativePoint, (bc_ - mindestbs) / 2.0 + cvEvnodor);
                if (evnodorType == "EVNODOR-H-G" || evnodorType == "HBS-05-SG")
                {
                    // Bent anchors need a cover of at least max(50, 3 * daNeu), which is 60 for
                    // daNeu = 20.
                    double cv2 = Math.Max(50, 3 * daNeu);
                    cv = Math.Max(cv, cv2);
                }

                int anz = Pos2Draw.Results.VHSCCS.nHSCvorh;
                int anzLk = Pos2Draw.Results.VHSCCS.nLayer;

                // anz2 is the number of anchors in a full row. With mindestbs = 300, bc_ = 400, cv
                // = 100, daNeu = 20 and anz2 = 4, the usable width is 300 - 100 - 20 = 180 and
                // stepSize1 = 60. A single anchor per row divides by 1.
                int anz2 = Pos2Draw.Results.VCD.nEVNODOR1;
                // Spacing of the nEVNODOR1 anchors of a row, measured between the outer anchor centres
                // within the shoe width.
                double stepSize1 = (mindestbs - 2.0 * (cv - (bc_ - mindestbs) / 2.0) - daNeu) / Math.Max(anz2 - 1.0, 1.0);
                // yBg is the y position of the anchor blocks; by default it is the column depth
                // less cover.
                double yBg = hc_ - cvlast;
                // `&` evaluates both bool operands but gives the same result as &&. For a
                // Stuetzenstoss with a double corbel of type "M", the anchors move onto the far
                // corbel.
                if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Stuetzenstoss && zargenType == "M") & doubleCorbel) yBg = hc_ + lc_ - cvlast;
                // EVNODOR-H-G sits on the opposite side, at negative y.
                if (evnodorType == "EVNODOR-H-G") yBg = -(lc_ - cvlast);
                else if (evnodorType == "HBS-05-SG")
                {
                    if (zargenType == "T") yBg = tl + z;
                    else if (zargenType == "K" || zargenType == "R" || zargenType == "G" || zargenType == "S") yBg = z;
                    else yBg = 0;
                }
                // zBg is the z of the first layer: shoe top plus projection, less head cover and
                // half the head, e.g. 250 + 300 - 40 - 30 = 480. Later layers go down by dy.
                double zBg = cr + mindesths - cvKopf - yBgN;
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_min || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_MaxProv)
                {
                    // Without an elastomer bearing, D_L is ignored. For the Kragkopf types the
                    // first layer sits above the projection at the larger of head cover plus half
                    // the head and C_EVNODOR plus half the anchor diameter.
                    if (!Pos2Draw.ConstructiveSpec.UseElastomerlager) deltaDL = 0;
                    zBg = cr + deltaDL + Math.Max(cvKopf + yBgN, xbg + daNeu / 2);
                    yBg = xBds - cvlast;
                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Fertigteilstütze)
                {
                    // Fertigteilstütze subtracts cvlast, the stirrup and half the anchor diameter
                    // instead of the head cover.
                    zBg = cr + mindesths - cvlast - dsw - daNeu / 2;
                }
                // This runs after the Kragkopf branch, so for EVNODOR-SD it sets yBg in every
                // case, measured back from hc_.
                if (evnodorType == "EVNODOR-SD")
                {
                    if (zargenType == "T") yBg = hc_ - tl - z;
                    else if (zargenType == "K" || zargenType == "R" || zargenType == "G" || zargenType == "S") yBg = hc_ - z;
                    else yBg = hc_;
                }

                #endregion

                #region HSM in Stofel verteilen
                // Without a block name or a solution name nothing is placed, but Invalidate still
                // runs.
                if (!string.IsNullOrEmpty(bst) && Pos2Draw.Results.SolutionName != "")
                {
                    // The layer pitch is the full head size. Head types other than EVNODOR-HD, EVNODOR-H
                    // and EVNODOR-H-G add Eg.
                    double dy = yBgN * 2 + ((evnodorType == "EVNODOR-HD" || evnodorType == "EVNODOR-H" || evnodorType == "EVNODOR-H-G") ? 0 : Eg);
                    // && binds before ||. So EVNODOR-H-G always uses the plain head size, and
                    // HBS-05-SG does only with corbel type "M".
                    if (evnodorType == "EVNODOR-H-G" || evnodorType == "HBS-05-SG" && Pos2Draw.ConstructiveSpec.CorbelType == "M") dy = yBgN * 2;

                    BlockReference bs;
                    // Layers run over i and the anchors of a row over j; j * stepSize1 is added to
                    // the first anchor centre at cv + daNeu / 2.
                    for (int i = 0; i < anzLk; i++)
                    {
                        for (int j = 0; j < anz2; j++)
                        {
                            // In the last layer, the row is spread out again when fewer anchors
                            // remain than a full row holds. With anz = 7, anz2 = 4, two layers and
                            // cvEvnodor = 50, three remain. Then stepSize1 = 180 / 2 = 90 and anz2
                            // = floor(180 / 90) + 1 = 3. After that the condition is false for the
                            // rest of the row, since 3 is not greater than 7 - 3.
                            if (i == anzLk - 1 && anz2 > anz - i * anz2)
                            {
                                // A single remaining anchor goes in the middle. With j = 1 and
                                // stepSize1 at half the usable width, cv = 100, bc_ = 400 and
                                // cvEvnodor = 50 give x = 110 + 90 = 200. Setting anz2 = 1 ends
                                // the row after this anchor.
                                if (anz - i * anz2 - 1 == 0)
                                {
                                    stepSize1 = (mindestbs - 2 * cvEvnodor - daNeu) / 2;
                                    anz2 = 1;
                                    j = 1;
                                }
                                else
                                {
                                    stepSize1 = (mindestbs - 2 * (cv - (bc_ - mindestbs) / 2.0) - daNeu) / (anz - i * anz2 - 1);
                                    anz2 = (int)Math.Floor((mindestbs - 2 * cvEvnodor - daNeu) / stepSize1) + 1;
                                }

                            }
                            // The Kragkopf types stack layers upward by the head size in the layer
                            // direction: xBgV for head "V", xBgN otherwise.
                            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_min || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_MaxProv)
                            {
                                dy = Pos2Draw.Results.VHSCCS.EVNODORHead == "V" ? xBgV : xBgN;
                                bs = new BlockReference(cv + daNeu / 2 + j * stepSize1, yBg, zBg + i * dy, bst, 1.0, 1.0, 1.0, 0.0);
                            }
                            else
                            {
                                // The lowest layer of a multi-layer stack uses bst2 when a second
                                // bent block exists; every other anchor uses bst.
                                if (i == anzLk - 1 && anzLk > 1 && bst2 != "") bs = new BlockReference(cv + daNeu / 2 + j * stepSize1, yBg, zBg - i * dy, bst2, 1.0, 1.0, 1.0, 0.0); else bs = new BlockReference(cv + daNeu / 2 + j * stepSize1, yBg, zBg - i * dy, bst, 1.0, 1.0, 1.0, 0.0);
                            }

                            // Head "H" blocks are turned a quarter turn about the y axis around
                            // their own insertion point, except HBS-05-SG blocks.
                            if (evnodorHead == "H")
                            {
                                if (!bs.BlockName.StartsWith("HBS-05-SG")){
                                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_min || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Kragkopf_MaxProv)
                                        bs.Rotate((Math.PI / 2), Vector3D.AxisY, new Point3D(cv + daNeu / 2 + j * stepSize1, yBg, zBg + i * dy));
                                    else bs.Rotate((Math.PI / 2), Vector3D.AxisY, new Point3D(cv + daNeu / 2 + j * stepSize1, yBg, zBg - i * dy));
                                }
                            }
                            // The "Nr" attribute holds the sum j + i. RebuildEVNODOR finds these
                            // blocks by the "EVNODOR" tag.
                            bs.Attributes.Add("Nr", (j + i).ToString());
                            bs.EntityData = "EVNODOR";
                            bs.LineWeight = 0.1f;
                            Entities.Add(bs);


                            #region zweite Lage
                            if (bst3 != "")
                            {
                                // The opposed connector has the same x and z as its partner, sits
                                // at y = -(lc_ - cvlast) and is inserted with rotation π.
                                bs = new BlockReference(cv + daNeu / 2 + j * stepSize1, -(lc_ - cvlast), zBg - i * dy, bst3, 1.0, 1.0, 1.0, Math.PI);
                                bs.Attributes.Add("Nr", (j + i).ToString());
                                if (evnodorHead == "H")
                                {
                                    if (!bs.BlockName.StartsWith("HBS-05-SG"))
                                        bs.Rotate((Math.PI / 2), Vector3D.AxisY, new Point3D(cv + daNeu / 2 + j * stepSize1, yBg, zBg - i * dy));
                                }
                                bs.LineWeight = 0.1f;
                                bs.EntityData = "EVNODOR";
                                Entities.Add(bs);

                                // With a double corbel, another copy of the opposed connector goes
                                // on the far corbel at hc_ + lc_ - cvlast, with rotation 0.
                                if (doubleCorbel)
                                {
                                    bs = new BlockReference(cv + daNeu / 2 + j * stepSize1, hc_ + lc_ - cvlast, zBg - i * dy, bst3, 1.0, 1.0, 1.0, 0.0);
                                    bs.Attributes.Add("Nr", (j + i).ToString());
                                    if (evnodorHead == "H")
                                    {
                                        if (!bs.BlockName.StartsWith("HBS-05-SG"))
                                            bs.Rotate((Math.PI / 2), Vector3D.AxisY, new Point3D(cv + daNeu / 2 + j * stepSize1, yBg, zBg - i * dy));
                                    }
                                    bs.EntityData = "EVNODOR";
                                    bs.LineWeight = 0.1f;
                                    Entities.Add(bs);
                                }

                            }
                            #endregion
                        }
                    }
                }
                #endregion
                // Invalidate makes the viewport redraw with the new blocks.
                Invalidate();
            }
            catch (Exception ) { }
        }

        /// <summary>/// aktualisiert die EVNODOR im Viewport/summary>
        public void RebuildEVNODOR()
        {
            // Exceptions are swallowed here as well.
            try
            {
                if (Pos2Draw == null) return;

                // Only "EVNODOR" entities are removed, so the column reinforcement stays in the model.
                List<Entity> toBeRemoved = Entities.Where(x => x.EntityData as string == "EVNODOR").ToList();
                foreach (Entity entity in toBeRemoved)
                {
                    Entities.Remove(entity);
                }

                // CreateEVNODOR may write its default values into Pos2Draw.Results again before
                // placing the blocks.
                CreateEVNODOR();
            }
            catch (Exception) { }
        }

        #endregion
    }
}
