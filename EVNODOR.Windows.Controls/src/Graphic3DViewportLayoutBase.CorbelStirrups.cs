/*
 * Draws the reinforcing stirrups of a corbel into the Eyeshot model as steel-blue meshes, using
 * the geometry and design results held in Pos2Draw. CreateCorbelStirrups reads every dimension in
 * millimetres, builds a prototype closed bar, rotates it by application type and places translated
 * clones of it for the outer stirrup, an optional second anchor layer, a spaced row of vertical
 * stirrups and a row of horizontal stirrups. Bars that reach into the sloped part of the corbel
 * are rebuilt shorter in proportion to the slope. Each mesh is tagged "StirrupV" or "StirrupH" so
 * RebuildCorbelStirrups can remove the old set before drawing again, and RedrawDimensions does the
 * same for "NamedDim" entities.
 */
using HDFrame.Measurement;
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

using Math = System.Math;

using G = devDept.Geometry;
using EVNODOR.Contracts;

namespace EVNODOR.Windows.Controls {
    public partial class Graphic3DViewportLayoutBase : Model {
        #region Corbel Stirrups
        /// <summary>
        /// Removes the current stirrup meshes and draws them again. CreateCorbelStirrups only adds
        /// entities and never removes any, so calling it directly a second time would leave two
        /// sets of bars in the model.
        /// </summary>
        public void RebuildCorbelStirrups() {
            try {
                if (Pos2Draw == null) return;
                // The list is built with ToList before removal starts, so the Entities collection
                // is not changed while the query is still reading it.
                List<Entity> EntitiesToDelete = Entities.Where(x => x.EntityData as string == "StirrupV" || x.EntityData as string == "StirrupH").ToList();
                foreach (var item in EntitiesToDelete) this.Entities.Remove(item);
                CreateCorbelStirrups();
            } catch (Exception ex) {
            }
        }
        /// <summary>
        /// Computes every stirrup position in millimetres and adds the meshes to Entities. Any
        /// exception is caught and ignored, so bars added before the failing step stay in the
        /// model.
        /// </summary>
        public void CreateCorbelStirrups() {
            try {
                if (Pos2Draw == null) return;
                // Without a named solution the results read below are not used, and nothing is
                // drawn.
                if (Pos2Draw.Results.SolutionName == "") return;

                bool isDoubleCorbel = Pos2Draw.ConstructiveSpec.IsDoubleCorbel;

                double tc = Pos2Draw.Geometry.Bcol[Linear.mm];
                double hc = Pos2Draw.Geometry.Hcol[Linear.mm];
                double bc = Pos2Draw.Geometry.Bc[Linear.mm];
                double hk = Pos2Draw.Geometry.Hc[Linear.mm];
                double lk = Pos2Draw.Geometry.Lc[Linear.mm];
                double hs = Pos2Draw.Geometry.Evnodor[Linear.mm];
                double ls = Pos2Draw.Geometry.Lsc[Linear.mm];
                double dsw = Pos2Draw.ConstructiveSpec.Dsw[Linear.mm];
                double l2Col = Pos2Draw.Geometry.L2col[Linear.mm];
                // Upper limit for the column length drawn below the corbel. For Bahn it is at
                // least 300 and grows with hc; with hc = 400 it is max(300, 420) = 420, while
                // every other application uses 250.
                double l2Col_min = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bahn ?
                    Math.Max(300, hc + 20) : 250;
                // A negative or too long value falls back to the limit. With a limit of 420, l2Col
                // = 500 or -1 gives 420, while l2Col = 300 stays 300.
                double l2 = l2Col < 0 || l2Col > l2Col_min ? l2Col_min : l2Col;
                double cvBst = Pos2Draw.Results.VCALPAR.CvBst;
                double da = Pos2Draw.Results.VHSCCS.DA;
                double ap = Pos2Draw.Geometry.Ac[Linear.mm];
                double f_evnodor = Pos2Draw.EVNODORAnchor.F_EVNODOR;
                double g_evnodor = Pos2Draw.EVNODORAnchor.G_EVNODOR;
                double e_evnodor = Pos2Draw.EVNODORAnchor.E_EVNODOR;
                double h_evnodor = Pos2Draw.EVNODORAnchor.H_EVNODOR;
                string evnodorHead = Pos2Draw.Results.VHSCCS.EVNODORHead;
                // With a "V" head the anchor offset is G_EVNODOR; any other head value uses F_EVNODOR.
                double distx = evnodorHead == "V" ? g_evnodor : f_evnodor;
                double dswh = Pos2Draw.Results.VSC.Dswh;
                double dswv = Pos2Draw.Results.VSC.Dswv;
                double cvHSCo = Pos2Draw.Results.VCALPAR.CvEVNODORKopf_o;

                // A value of 2 means the corbel stirrup is separate. It decides below whether the
                // vertical row is drawn and how the horizontal bars are sized and mirrored.
                int typUofBger = Pos2Draw.ConstructiveSpec.SeparateCorbelStirrup ? 2 : 1;

                int nLayer = Pos2Draw.Results.VHSCCS.nLayer;
                int nSwerfV = Pos2Draw.Results.VSC.nSwerfV;
                double swverV = Pos2Draw.Results.VSC.SwVer;

                // Width passed to ClosedBar for the vertical bars: four diameters below 20 mm and
                // seven from 20 mm. dswv = 12 gives 48 and dswv = 20 gives 140.
                double wVer = dswv < 20 ? 4 * dswv : 7 * dswv;
                double cv = Pos2Draw.Results.VCALPAR.CvEVNODOR;
                double cvo = Pos2Draw.Results.VCALPAR.CvEVNODOR_o;
                double distz = cv;
                // A corbel narrower than the column is centred in the column width, except for the
                // two inclined-bar types. For example, tc = 400, bc = 300 and cv = 30 give distz =
                // 50 + 30 = 80.
                if (bc < tc && !(Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Schraegstab
                    || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verankerungsbuegel)) {
                    distz = (tc - bc) / 2 + cv;
                }
                // The dswv/2 terms cancel, leaving wVer/2 - (wVer/2 - da/2)·sin45° - da/2. With
                // wVer = 48 and da = 10 this is 24 - 19·0.7071 - 5 ≈ 5.57. The bar lengths and
                // offsets below are all corrected by this amount.
                double w4Stirrup = (wVer / 2 - (wVer / 2 - da / 2) * Math.Sin(Math.PI / 4)) + dswv / 2 - (da / 2 + dswv / 2);
                // The outermost vertical stirrup must clear both the anchor head (h_evnodor) and the
                // horizontal bar with its bend (dswh + w4Stirrup); taking the smaller value
                // satisfies both.
                double distxVis = Math.Min(lk - cvBst - h_evnodor - dswv / 2, lk - cvBst - dswh - w4Stirrup - dswv / 2);
                // Height of the outer stirrup: the column length l2 plus the corbel height, less
                // the top cover, plus one bar diameter. The branches below may replace or shift
                // it.
                double distyVis = l2 + hk - cvo + dswv;
                // First position of the spaced vertical row. It starts at -ap unless the
                // application-type branch below moves it to -dswv/2.
                double distxHor = -ap;

                double lswver_a = Pos2Draw.Results.VSC.LswVer_a;
                double lswver_b = Pos2Draw.Results.VSC.LswVer_b;
                double lswverb2 = Pos2Draw.Results.VSC.LswVer_b2;

                // For the two inclined-bar types the leg lengths come from the corbel height and
                // covers instead of from the VSC results. lswverb2 also drops by the anchor
                // spacing distx for the second layer.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Schraegstab || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verankerungsbuegel) {
                    lswver_b = hk - cvBst - cvo + dswv;
                    lswverb2 = hk - cvo - distx + dswv - cvBst;
                }

                //To create and add Vertical StirrupBar
                Mesh stirrupBar_Vert = ClosedBar(lswver_b + w4Stirrup, lswver_a + w4Stirrup * 2, dswv, wVer);
                stirrupBar_Vert.ColorMethod = colorMethodType.byEntity;
                stirrupBar_Vert.Color = System.Drawing.Color.SteelBlue;
                // Every stirrup mesh carries this tag or "StirrupH" so that RebuildCorbelStirrups
                // can find and delete it.
                stirrupBar_Vert.EntityData = "StirrupV";

                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Schraegstab || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verankerungsbuegel) {
                    double da_HDU = Pos2Draw.Geometry.D_L[Linear.mm];
                    // The bearing thickness only raises the stirrups when an elastomer bearing is
                    // used.
                    if (!Pos2Draw.ConstructiveSpec.UseElastomerlager) da_HDU = 0;
                    double a = Pos2Draw.Geometry.A[Linear.mm];

                    // These two types rotate the prototype by +90° about X; every other type uses
                    // -90°. Clones made afterwards inherit this orientation, so the rotation must
                    // come before any cloning.
                    stirrupBar_Vert.Rotate(Math.PI / 2, G.Vector3D.AxisX, G.Point3D.Origin);
                    distxVis = -(a - cvBst - h_evnodor - dswv / 2);
                    distyVis = l2 + da_HDU + cvo - dswv;
                    distyVis -= w4Stirrup;
                    // The spacing is negative so that the row steps toward negative y. It spreads
                    // nSwerfV bars over the corbel height less the top cover.
                    swverV = -(hk - cvo + dswv / 2) / (nSwerfV - 1);
                    distxHor = -dswv / 2;
                } else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bahn) {
                    stirrupBar_Vert.Rotate(-Math.PI / 2, G.Vector3D.AxisX, G.Point3D.Origin);
                    // Bahn caps the spacing at 100 mm and changes the bar count to match. With hk
                    // = 450 and nSwerfV = 3, 225 > 100, so the spacing is -100 and the count
                    // becomes floor(4.5) = 4. With hk = 180, the spacing is -90 and the count
                    // stays 3.
                    if ((hk / (nSwerfV - 1)) > 100) //mm
                    {
                        swverV = -100; nSwerfV = (int)Math.Floor(hk / 100);
                    } else swverV = -hk / (nSwerfV - 1);
                    distxHor = -dswv / 2;
                    distyVis = l2 + hk - cvo - dswv;
                    distyVis -= w4Stirrup;
                    lswver_b = hk - cvBst - cvo + dswv;
                } else {
                    stirrupBar_Vert.Rotate(-Math.PI / 2, G.Vector3D.AxisX, G.Point3D.Origin);
                    // The remaining types raise the outer stirrup by w4Stirrup, while the two
                    // branches above lower it by the same amount.
                    distyVis += w4Stirrup;
                }
                // Applies to every type. The horizontal-bar setup below may add w4Stirrup back or
                // replace distz.
                distz -= w4Stirrup;

                // Bahn draws neither the outer stirrup nor the second layer. It gets only the
                // spaced row below.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Bahn) {
                    // Past lk - ls the stirrup stands in the sloped part, so its leg is cut by the
                    // slope height over that run. With lk = 400, ls = 200, hs = 100 and distxVis =
                    // 300, the cut is 100·100/200 = 50.
                    if (distxVis > lk - ls) {
                        double newlswverb = lswver_b - ((distxVis - (lk - ls)) * hs / ls);
                        Mesh stirrupBar_Vert_lswver_b = ClosedBar(newlswverb + w4Stirrup, lswver_a + w4Stirrup * 2, dswv, wVer);
                        stirrupBar_Vert_lswver_b.ColorMethod = colorMethodType.byEntity;
                        stirrupBar_Vert_lswver_b.Color = System.Drawing.Color.SteelBlue;
                        stirrupBar_Vert_lswver_b.EntityData = "StirrupV";
                        stirrupBar_Vert_lswver_b.Rotate(-Math.PI / 2, G.Vector3D.AxisX, G.Point3D.Origin);

                        // A double HighFydyk corbel gets a mirrored bar at distxVis + hc on the
                        // far side of the column. It is cloned before the original is translated,
                        // so both start at the origin.
                        if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk && Pos2Draw.ConstructiveSpec.IsDoubleCorbel) {
                            Mesh barV_lswver_b2 = (Mesh)stirrupBar_Vert_lswver_b.Clone();
                            barV_lswver_b2.Translate(distz - dswv, distxVis + hc, distyVis);
                            Entities.Add(barV_lswver_b2);
                        }

                        stirrupBar_Vert_lswver_b.Translate(distz - dswv, -distxVis, distyVis);
                        Entities.Add(stirrupBar_Vert_lswver_b);
                    } else {//bei distxVis<=lk-ls
                        Mesh barV = (Mesh)stirrupBar_Vert.Clone();
                        barV.Translate(distz - dswv, -distxVis, distyVis);
                        Entities.Add(barV);

                        if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk && Pos2Draw.ConstructiveSpec.IsDoubleCorbel) {
                            Mesh barV_HSS = (Mesh)stirrupBar_Vert.Clone();
                            barV_HSS.Translate(distz - dswv, distxVis + hc, distyVis);
                            Entities.Add(barV_HSS);
                        }//...HSS
                    }//else distxVis<=lk-ls

                    //For lswver_b2 (2nd loop: which is created with the transformation of barV )
                    if (nLayer == 2) {
                        // The second anchor layer sits one anchor spacing below the first; for
                        // corbel types other than "M" it also drops by the head height e_evnodor.
                        double zWire = distyVis - distx;
                        if (Pos2Draw.ConstructiveSpec.CorbelType != "M") 
                            zWire -= e_evnodor;

                        if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Schraegstab || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verankerungsbuegel) {
                            zWire = distyVis + distx;
                        }

                        // The second-layer leg is shortened by the same slope rule as the first,
                        // starting from lswverb2.
                        if (distxVis > lk - ls) {
                            double newlswverb2 = lswverb2 - ((distxVis - (lk - ls)) * hs / ls);
                            Mesh stirrupBar_Vert_lswver_b2 = ClosedBar(newlswverb2 + w4Stirrup,
                                lswver_a + w4Stirrup * 2, dswv, wVer);
                            stirrupBar_Vert_lswver_b2.ColorMethod = colorMethodType.byEntity;
                            stirrupBar_Vert_lswver_b2.Color = System.Drawing.Color.SteelBlue;
                            stirrupBar_Vert_lswver_b2.EntityData = "StirrupV";
                            stirrupBar_Vert_lswver_b2.Rotate(-Math.PI / 2, G.Vector3D.AxisX, G.Point3D.Origin);

                            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk && Pos2Draw.ConstructiveSpec.IsDoubleCorbel) {
                                Mesh barHV_lswver_b2 = (Mesh)stirrupBar_Vert_lswver_b2.Clone();
                                barHV_lswver_b2.Translate(distz - dswv, distxVis + hc - dswv, zWire);
                                Entities.Add(barHV_lswver_b2);
                            }

                            // The second-layer stirrup is set one bar diameter toward the column
                            // so it does not occupy the same place as the first.
                            stirrupBar_Vert_lswver_b2.Translate(distz - dswv, -distxVis + dswv, zWire);
                            Entities.Add(stirrupBar_Vert_lswver_b2);
                        } else {//bei distxVis
                            Mesh barV_lswver_b2 = ClosedBar(lswverb2 + w4Stirrup, lswver_a + w4Stirrup * 2, dswv, wVer);
                            barV_lswver_b2.ColorMethod = colorMethodType.byEntity;
                            barV_lswver_b2.Color = System.Drawing.Color.SteelBlue;
                            barV_lswver_b2.EntityData = "StirrupV";
                            // A new bar is built here, so it must get the same type-dependent
                            // rotation that the prototype received. For the inclined types its y
                            // offset also goes the other way, -dswv.
                            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Schraegstab
                                || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verankerungsbuegel)
                                barV_lswver_b2.Rotate(Math.PI / 2, G.Vector3D.AxisX, G.Point3D.Origin);
                            else barV_lswver_b2.Rotate(-Math.PI / 2, G.Vector3D.AxisX, G.Point3D.Origin);

                            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk && Pos2Draw.ConstructiveSpec.IsDoubleCorbel) {
                                Mesh barHV_lswver_b2 = (Mesh)barV_lswver_b2.Clone();
                                barHV_lswver_b2.Translate(distz - dswv, distxVis + hc - dswv, zWire);
                                Entities.Add(barHV_lswver_b2);
                            }
                            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Schraegstab || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Verankerungsbuegel)
                                barV_lswver_b2.Translate(distz - dswv, -distxVis - dswv, zWire); else
                                barV_lswver_b2.Translate(distz - dswv, -distxVis + dswv, zWire);
                            Entities.Add(barV_lswver_b2);
                        } //else distxVis
                    }  // nLayer = 2
                }// nicht Bahn

                // The spaced vertical row is drawn for a separate corbel stirrup, or when ap
                // exceeds half the corbel height. For HighFydyk with ap <= 0.5·hk, the horizontal
                // bars further down are also drawn.
                if (typUofBger != 1 || ap > 0.5 * hk) {
                    // Bar k sits at distxHor + swverV·k. Because swverV is negative in the
                    // branches that set it, the row moves from distxHor toward the column.
                    for (int k = 0; k < nSwerfV; k++) {
                        // Only HighFydyk shortens row bars that lie in the sloped length, using
                        // the same hs/ls rule as the outer stirrup. Other types place the full
                        // prototype.
                        if (Math.Abs(distxHor + swverV * k) > lk - ls
                            && Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk) {
                            double newlswverb = lswver_b - ((Math.Abs(distxHor + swverV * k) - (lk - ls)) * hs / ls);
                            Mesh stirrupBar_Vert_lswver_b = ClosedBar(newlswverb + w4Stirrup,
                                lswver_a + w4Stirrup * 2, dswv, wVer);
                            stirrupBar_Vert_lswver_b.ColorMethod = colorMethodType.byEntity;
                            stirrupBar_Vert_lswver_b.Color = System.Drawing.Color.SteelBlue;
                            stirrupBar_Vert_lswver_b.EntityData = "StirrupV";
                            stirrupBar_Vert_lswver_b.Rotate(-Math.PI / 2, G.Vector3D.AxisX, G.Point3D.Origin);
                            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk && Pos2Draw.ConstructiveSpec.IsDoubleCorbel) {
                                Mesh barV_lswver_b = (Mesh)stirrupBar_Vert_lswver_b.Clone();
                                // The mirrored bar is reflected about the column: y = -distxHor +
                                // hc - swverV·k.
                                barV_lswver_b.Translate(distz - dswv, -distxHor + hc - swverV * k, distyVis);
                                Entities.Add(barV_lswver_b);
                            }
                            stirrupBar_Vert_lswver_b.Translate(distz - dswv, distxHor + swverV * k, distyVis);
                            Entities.Add(stirrupBar_Vert_lswver_b);
                        } else {//bei distxVis<=lk-ls
                            Mesh barV = (Mesh)stirrupBar_Vert.Clone();
                            barV.Translate(distz - dswv, distxHor + swverV * k, distyVis);
                            Entities.Add(barV);

                            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk && Pos2Draw.ConstructiveSpec.IsDoubleCorbel) {
                                Mesh barV_2 = (Mesh)stirrupBar_Vert.Clone();
                                barV_2.Translate(distz - dswv, -distxHor + hc - swverV * k, distyVis);
                                Entities.Add(barV_2);
                            }//...HSS
                        }
                    }//k-For loop: distribute vertical stirrups\Tragstäbe_BuH
                }//typUofBger

                // The horizontal bars use their own diameter, so the bar width is recomputed with
                // the same 4× or 7× rule.
                int nSwerfH = Pos2Draw.Results.VSC.nSwerfH;
                double swhor = Pos2Draw.Results.VSC.Swhor;
                wVer = dswh < 20 ? 4 * dswh : 7 * dswh;

                //horizontal stirrups
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk && ap <= 0.5 * hk) {
                    // As in the second anchor layer, corbel types other than "M" leave extra room
                    // for the head height e_evnodor.
                    double headExtra = Pos2Draw.ConstructiveSpec.CorbelType == "M" ? 0 : e_evnodor;
                    // The clearance at the top grows with the anchor spacing. With two layers it
                    // is two spacings plus the head allowance.
                    double topDist = cvHSCo + distx + dswh / 2;
                    if (Pos2Draw.Results.VHSCCS.nLayer == 2) topDist = cvHSCo + 2 * distx + headExtra + dswh / 2;
                    double bottomDist = cvBst + dswv + dswh / 2;
                    // Spare height left after the bar group is split evenly above and below. With
                    // hk = 400, topDist = 100, bottomDist = 50, swhor = 50 and 4 bars, offsetHor =
                    // (400 - 100 - 50 - 150)/2 = 50. The bars then lie at l2+250 down to l2+100.
                    double offsetHor = (hk - topDist - bottomDist - swhor * (nSwerfH - 1)) / 2;
                    distyVis = l2 + hk - topDist - offsetHor;
                    double lswhor_a = Pos2Draw.Results.VSC.LswHor_a;
                    double lswhor_bc = Pos2Draw.Results.VSC.LswHor_bc;
                    // For a combined stirrup, the short leg grows by 2·w4Stirrup only when the
                    // corbel and column widths differ by 0.1 mm or more. The long leg takes the
                    // column value LswHor_bcolc.
                    if (typUofBger == 1) {
                        lswhor_a += Math.Abs(tc - bc) < 0.1 ? 0 : w4Stirrup * 2;
                        // Adding w4Stirrup undoes the shift applied to distz after the vertical
                        // prototype was built. The other case places the bar at the bottom cover
                        // cvBst.
                        if (Pos2Draw.Results.VSC.LswHor_a < Pos2Draw.Results.VSC.LswVer_a) distz += w4Stirrup;
                        else distz = cvBst;
                        lswhor_bc = Pos2Draw.Results.VSC.LswHor_bcolc;
                    } else {
                        // For a separate stirrup the horizontal bar either returns to the
                        // unshifted distz, or widens by 2·w4Stirrup and moves inward past both bar
                        // diameters.
                        if (Pos2Draw.Results.VSC.LswHor_a < Pos2Draw.Results.VSC.LswVer_a) distz += w4Stirrup;
                        else {
                            lswhor_a += w4Stirrup * 2;
                            distz -= dswv + dswh;
                        }
                    }

                    Mesh stirrupBar_Hor = ClosedBar(lswhor_bc, lswhor_a, dswh, wVer);
                    stirrupBar_Hor.ColorMethod = colorMethodType.byEntity;
                    stirrupBar_Hor.Color = System.Drawing.Color.SteelBlue;
                    stirrupBar_Hor.EntityData = "StirrupH";

                    // Bar k is at height distyVis - swhor·k, one spacing lower for each step.
                    for (int k = 0; k < nSwerfH; k++) {
                        double zHor = distyVis - swhor * k;
                        if (Math.Abs(zHor) < l2 + hs && Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk) {
                            // A bar below the top of the slope (l2 + hs) loses the horizontal run
                            // of the slope at its height. With l2 = 250, hs = 100, ls = 200 and
                            // zHor = 300, the cut is 50·2 = 100. A single bar through both sides
                            // of a double corbel loses it twice.
                            double cut = (l2 + hs - zHor) * ls / hs;
                            if (typUofBger == 1 && isDoubleCorbel) cut *= 2;
                            Mesh barH = ClosedBar(lswhor_bc - cut, lswhor_a, dswh, wVer);
                            barH.ColorMethod = colorMethodType.byEntity;
                            barH.Color = System.Drawing.Color.SteelBlue;
                            barH.EntityData = "StirrupH";
                            // The shift always equals the one-sided cut: 200/2 = 100 for the
                            // doubled case, or 100 directly. The bar therefore starts that far in
                            // from the cover line at -(lk - cvBst).
                            double shift = typUofBger == 1 && isDoubleCorbel ? cut / 2 : cut;
                            barH.Translate(distz, -(lk - cvBst) + shift, zHor);
                            Entities.Add(barH);
                        } else {
                            Mesh barH = (Mesh)stirrupBar_Hor.Clone();
                            barH.Translate(distz, -(lk - cvBst), zHor);
                            Entities.Add(barH);
                        }
                    }

                    // A separate stirrup on a double corbel needs a second set of bars on the far
                    // side of the column, using the same heights and cuts.
                    if (typUofBger == 2 && isDoubleCorbel) {
                        for (int k = 0; k < nSwerfH; k++) {
                            double zHor = distyVis - swhor * k;
                            if (Math.Abs(zHor) < l2 + hs && Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HighFydyk) {
                                double cut = (l2 + hs - zHor) * ls / hs;
                                Mesh barH_2 = ClosedBar(lswhor_bc - cut, lswhor_a, dswh, wVer);
                                barH_2.ColorMethod = colorMethodType.byEntity;
                                barH_2.Color = System.Drawing.Color.SteelBlue;
                                barH_2.EntityData = "StirrupH";
                                // The shortened bar keeps the start position of the full-length
                                // bar, so only its length changes.
                                barH_2.Translate(distz, hc + lk - cvBst - lswhor_bc, zHor);
                                Entities.Add(barH_2);
                            } else {
                                Mesh barH_2 = (Mesh)stirrupBar_Hor.Clone();
                                barH_2.Translate(distz, hc + lk - cvBst - lswhor_bc, zHor);
                                Entities.Add(barH_2);
                            }
                        }
                    }
                }
            }//try
            catch (Exception ex) {
            }
        }//CreateCorbelStirrups
        #endregion
        /// <summary>
        /// Removes the dimensions tagged "NamedDim" and calls CreateDimensions to build them again.
        /// Errors are caught and ignored, as in the stirrup methods.
        /// </summary>
        public void RedrawDimensions() {
            try {
                if (Pos2Draw == null) return;
                // delete and later recreate the named dimensions
                List<Entity> EntitiesToDelete = Entities.Where(x => x.EntityData as string == "NamedDim").ToList();
                foreach (var item in EntitiesToDelete) this.Entities.Remove(item);
                CreateDimensions();
            } catch (Exception ex) {
            }
        }
    }//Class
}//Namespace
