/*
 * Builds 3D reinforcement meshes for a column and its corbel zone and adds them to the model's
 * Entities collection. Each method reads millimetre dimensions from Pos2Draw geometry,
 * constructive spec and result objects. It builds one template mesh with ClosedBar or UHanger,
 * then clones and translates that template for every position, so the template itself is never
 * added. Stirrup heights are measured from z1 or from the chord levels passed in. U-hanger
 * positions depend on which application type supplied the tension-chord results. Hook length is
 * always four bar diameters below 20 mm and seven diameters otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using EVNODOR.Contracts;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using HDFrame.Measurement;
using EVNODOR.ViewModel;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : Model
    {
        /// <summary>
        /// Stacks steel-blue closed stirrups of diameter dStup at (dXOff, dYOff) below the two
        /// chord levels zZugGurt and zDruckGurt, each z lowered by dStup/2. A positive n1Z or n1D
        /// puts one bar at that chord. With n2 = max(n2Z, n2D) &gt; 0, one bar goes 50 below each
        /// chord and n2-1 more at 150*i below. Example: n2 = 3 gives offsets -50, -150 and -300
        /// under both chords, six bars in all.
        /// </summary>
        protected void CreateSpaltzugBewehrung(int n1Z, int n1D, int n2Z, int n2D, double dStup, double zZugGurt, double zDruckGurt,
             double dXOff, double dYOff, double dB, double dH)
        {
            // A zero or negative diameter draws nothing.
            if (dStup <= 0) return;

            double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
            double hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
            double dHook = dStup < 20 ? 4 * dStup : 7 * dStup;
            Mesh bar = ClosedBar(dH, dB, dStup, dHook);
            bar.EntityData = "HSCC_Corbel";
            bar.ColorMethod = colorMethodType.byEntity;
            bar.Color = System.Drawing.Color.SteelBlue;
            if (n1Z > 0)
            {
                Mesh r1 = (Mesh)bar.Clone();
                r1.Translate(dXOff, dYOff, zZugGurt - dStup / 2);
                Entities.Add(r1);
            }
            if (n1D > 0)
            {
                Mesh r1 = (Mesh)bar.Clone();
                r1.Translate(dXOff, dYOff, zDruckGurt - dStup / 2);
                Entities.Add(r1);
            }

            // Both counts share one stack, so the larger decides how many bars go under each
            // chord.
            var n2 = Math.Max(n2Z, n2D);
            if (n2 > 0)
            {
                Mesh r1 = (Mesh)bar.Clone();
                r1.Translate(dXOff, dYOff, zZugGurt - dStup / 2 - 50);
                Entities.Add(r1);
                r1 = (Mesh)bar.Clone();
                r1.Translate(dXOff, dYOff, zDruckGurt - dStup / 2 - 50);
                Entities.Add(r1);
            }
            // Starts at 1 because the 50-offset bar above stands in for i = 0; n2 = 1 adds nothing
            // here.
            for (int i = 1; i < n2; i++)
            {
                Mesh r1 = (Mesh)bar.Clone();
                r1.Translate(dXOff, dYOff, zZugGurt - dStup / 2 - 150 * i);
                Entities.Add(r1);
            }
            for (int i = 1; i < n2; i++)
            {
                Mesh r1 = (Mesh)bar.Clone();
                r1.Translate(dXOff, dYOff, zDruckGurt - dStup / 2 - 150 * i);
                Entities.Add(r1);
            }



        }


        protected void createColumnStirrup()
        {
            // Nothing is drawn when a corbel or bracket object of the matching type is already
            // present.
            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC && hscc != null)
                return;

            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB && hscb != null)
                return;

            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSB && hscb != null)
                return;


            double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
            double hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
            double hc = Pos2Draw.Geometry.Hc[Linear.mm];
            double l1 = Pos2Draw.Geometry.L1col[Linear.mm];
            double l2 = Pos2Draw.Geometry.L2col[Linear.mm];
            double cnom = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
            double dsw = Pos2Draw.ConstructiveSpec.Dsw[Linear.mm];
            double dHook = dsw < 20 ? 4 * dsw : 7 * dsw;
            // The stirrup outline is the column section shrunk by the cover on each side; clones
            // are shifted by (cnom, cnom) to sit inside it.
            double b = bcol - 2 * cnom;
            double h = hcol - 2 * cnom;
            Mesh bar = ClosedBar(h, b, dsw, dHook);
            bar.EntityData = "ColStirrup";
            bar.ColorMethod = colorMethodType.byEntity;
            bar.Color = System.Drawing.Color.LightGray;
            double SwShear = Pos2Draw.ConstructiveSpec.SwShear[Linear.mm];
            // Default count from the shear spacing, e.g. hc 300 and SwShear 100 give ceil(3)+1 =
            // 4. A result value replaces it when a solution name exists.
            int nSw = (int)Math.Ceiling(hc / SwShear) + 1;
            if (Pos2Draw.Results.SolutionName != "")
                nSw = Pos2Draw.Results.VSRN.nSwcolKS;
            double Sw = Pos2Draw.ConstructiveSpec.Sw[Linear.mm];
            double hcw = hc;
            // When a free length l1 or l2 is shorter than the cover, the usable height hcw shrinks
            // by the shortfall plus half a stirrup diameter. Example: cnom 30, l1 10, dsw 10
            // removes 25.
            if (l1 >= 0 && l1 < cnom)
                hcw -= cnom - l1 + dsw / 2;
            if (l2 >= 0 && l2 < cnom)
                hcw -= cnom - l2 + dsw / 2;
            // Counts the Sw steps that fit in hcw, with both end bars included.
            int nShear = (int)Math.Floor(hcw / Sw) + 1;


            double lhook = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.CDwarfSup ? Math.Max(300, hcol + 20) : 250;
            double L1 = l1;
            double L2 = l2;
            // Negative or over-long free lengths are replaced by lhook.
            if (l1 < 0 || l1 > lhook)
                L1 = lhook;
            if (l2 < 0 || l2 > lhook)
                L2 = lhook;
            // z1 is the height of the lowest corbel-zone stirrup: L2, lifted to cnom when l2 lies
            // between 0 and the cover (l2 20, cnom 30 gives z1 30).
            double z1 = L2;
            if (l2 >= 0 && l2 < cnom)
                z1 += cnom - l2;


            if (Pos2Draw.Results.SolutionName != "")
            {
                var nSwerfH = Pos2Draw.Results.VSC.nSwerfH;
                int nmax = Math.Max(nShear + nSwerfH, nSw);
                int numReinfInCorbel = Math.Max(nmax - nShear, 0);

                // One stirrup set: nmax - nSwerfH bars are spread evenly over hcw, going down from
                // z1 + hc. Example: nShear 5, nSwerfH 2 and nSw 9 give nmax 9 and numReinfInCorbel
                // 4, then 2. That is seven bars at spacing hcw/6, with bars i = 1 and 2
                // recoloured.
                if (!Pos2Draw.ConstructiveSpec.SeparateCorbelStirrup)
                {
                    numReinfInCorbel -= nSwerfH;

                    double spacing = hcw / (nmax - nSwerfH - 1);
                    double reinfPos = z1 + hc;
                    for (int i = 0; i < nmax - nSwerfH; i++)
                    {
                        Mesh r1 = (Mesh)bar.Clone();
                        r1.Translate(cnom, cnom, reinfPos - spacing * i);

                        // change color
                        if (i > 0 && numReinfInCorbel > 0)
                        {
                            // The top bar (i = 0) keeps the template's light gray; only the next
                            // numReinfInCorbel bars turn steel blue.
                            r1.Color = System.Drawing.Color.SteelBlue;
                            numReinfInCorbel -= 1;
                        }

                        Entities.Add(r1);
                    }
                }
                else
                {
                    double bProf = Pos2Draw.Geometry.Bc[Linear.mm];
                    double dst = Pos2Draw.ConstructiveSpec.ColReDs[Linear.mm];
                    // z is an inset from the column face built from the cover, the stirrup
                    // diameter, the hook size and half of dst, with the hook term scaled by sin
                    // 45°. The hanger method uses the same formula.
                    var z = cnom + dsw + dHook / 2 - (dHook / 2 - dst / 2) * Math.Sin(Math.PI / 4);

                    var dA = Pos2Draw.Results.VHSCCS.DA;
                    // cv is the y-position of the tension bar centre: half the width difference
                    // between column and profile, plus CvEVNODOR, plus half of dA.
                    var cv = (bcol - bProf) / 2 + Pos2Draw.Results.VCALPAR.CvEVNODOR + dA / 2;
                    var ytol = cv - z;
                    var z0 = cnom;
                    var z11 = cnom;
                    // If the gap ytol is more than six dst diameters, two full-width light gray
                    // stirrups go just outside the corbel zone. The corbel stirrups are then
                    // narrowed around the tension bars and shifted by z0 in x.
                    if (ytol > 6 * dst)
                    {
                        // get vertical connector outside of the corbel
                        var posz = (L2 > SwShear) ? z1 - SwShear : cnom;
                        // The lower one sits SwShear below z1, or at cnom when L2 is not longer
                        // than SwShear.
                        Mesh r1 = (Mesh)bar.Clone();
                        r1.Translate(cnom, cnom, posz);
                        Entities.Add(r1);


                        // The upper one sits SwShear above the corbel top, or L1 - cnom above it
                        // when L1 is short.
                        posz = (L1 > SwShear) ? z1 + hc + SwShear : z1 + hc + L1 - cnom;
                        Mesh r2 = (Mesh)bar.Clone();
                        r2.Translate(cnom, cnom, posz);
                        Entities.Add(r2);

                        // The narrowed width spans between the tension bar faces, plus one dst and
                        // one dsw on each side; z0 places the left leg to match.
                        b = bcol - 2 * cv + dA + 2 * dst + 2 * dsw;
                        h = hcol - 2 * cnom;

                        z0 = cv - dA / 2 - dst - dsw;
                    }

                    // Rebuilding bar replaces the template, so the CDwarfSup loops below also
                    // clone this steel-blue stirrup.
                    bar = ClosedBar(h, b, dsw, dHook);
                    bar.EntityData = "ColStirrup";
                    bar.ColorMethod = colorMethodType.byEntity;
                    bar.Color = System.Drawing.Color.SteelBlue;

                    var nnie = numReinfInCorbel == 0 ? nSwerfH : numReinfInCorbel;
                    // nmax stirrups run evenly from z1 to z1 + hcw, e.g. hcw 280 and nmax 8 give a
                    // spacing of 40.
                    var dZ0 = hcw / (nmax - 1);
                    for (int i = 0; i < nmax; i++)
                    {
                        Mesh r1 = (Mesh)bar.Clone();
                        r1.Translate(z0, z11, z1 + i * dZ0);
                        Entities.Add(r1);
                    }


                }

            }
            else
            {
                // add stirrups inside corbel
                for (int i = 0; i < nShear; i++)
                {
                    // With no solution, nShear stirrups step upward from z1 by Sw.
                    Mesh r1 = (Mesh)bar.Clone();
                    r1.Translate(cnom, cnom, z1 + i * Sw);
                    Entities.Add(r1);
                }
            }

            // For CDwarfSup, up to nShear-1 extra stirrups are added below and above the corbel
            // zone, offset by a further dsw/2 in x and y.
            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.CDwarfSup)
            {
                for (int i = 0; i < nShear - 1; i++)
                {
                    // Stops once the next bar would fall below the cover.
                    if (z1 - (i + 1) * Sw < cnom)
                        break;
                    Mesh r1 = (Mesh)bar.Clone();
                    r1.Translate(cnom + dsw / 2, cnom + dsw / 2, z1 - (i + 1) * Sw);
                    Entities.Add(r1);
                }
                for (int i = 0; i < nShear - 1; i++)
                {
                    // Stops once the next bar would pass the column length L2 + hc + L1 less the
                    // cover.
                    if (z1 + hc + (i + 1) * Sw > L2 + hc + L1 - cnom)
                        break;
                    Mesh r1 = (Mesh)bar.Clone();
                    r1.Translate(cnom + dsw / 2, cnom + dsw / 2, z1 + hc + (i + 1) * Sw);
                    Entities.Add(r1);
                }
            }

        }


        protected void createColumnUFormHanger()
        {
            // Because && binds tighter than ||, this returns when Pos2Draw is null. It also
            // returns when all three hold: Results has no solution name, HSCB has no tension-chord
            // bars, and HSCC has no solution name.
            if (Pos2Draw == null
                || (Pos2Draw.Results.SolutionName == "" && Pos2Draw.ResultsHSCB.HSCB.AnzahlZuggurt <= 0) && Pos2Draw.ResultsHSCC.SolutionName == "" )
                return;

            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCW
                || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCS
                || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.CDwarfSup)
                return;

            if (Pos2Draw.Geometry.L1col[Linear.mm] < 0)
                return;

            double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
            double hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
            double bProf = Pos2Draw.Geometry.Bc[Linear.mm];
            double l1 = Pos2Draw.Geometry.L1col[Linear.mm];
            double l2 = Pos2Draw.Geometry.L2col[Linear.mm];
            double cnom = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
            double dsw = Pos2Draw.ConstructiveSpec.Dsw[Linear.mm];
            double dst = Pos2Draw.ConstructiveSpec.ColReDs[Linear.mm];
            double hc = Pos2Draw.Geometry.Hc[Linear.mm];
            bool isColHead = Pos2Draw.Results.VCALPAR.IsColumnHeadConnection;
            double dZugStahl = Pos2Draw.Results.VHSCCS.DA;
            double szwZugStahl = dsw;
            double minDsLCol = Pos2Draw.Results.VCALPAR.minDsLCol;
            double lbrqdColL = Pos2Draw.Results.VCALPAR.lbrqdColL;
            // Defaults come from Results. HSCB/HSB and HSCC replace them with their own result
            // sets, and a DSTV height replaces hc only when it is positive.
            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSB)
            {
                dZugStahl = Pos2Draw.ResultsHSCB.HSCB.Durchmesser;
                szwZugStahl = Pos2Draw.ResultsHSCB.HSCB.DslBetween;
                minDsLCol = Pos2Draw.ResultsHSCB.VCALPAR.minDsLCol;
                isColHead = Pos2Draw.ResultsHSCB.VCALPAR.IsColumnHeadConnection;
                lbrqdColL = Pos2Draw.ResultsHSCB.VCALPAR.lbrqdColL;
                if (Pos2Draw.ResultsHSCB.DSTV.Hc > 0)
                    hc = Pos2Draw.ResultsHSCB.DSTV.Hc;
            }
            else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
            {
                dZugStahl = Pos2Draw.ResultsHSCC.HSCB.Durchmesser;
                szwZugStahl = Pos2Draw.ResultsHSCC.HSCC.MinDSLBetween;
                minDsLCol = Pos2Draw.ResultsHSCC.VCALPAR.minDsLCol;
                isColHead = Pos2Draw.ResultsHSCC.VCALPAR.IsColumnHeadConnection;
                lbrqdColL = Pos2Draw.ResultsHSCC.VCALPAR.lbrqdColL;

                if(hscc != null)
                {
                    hc = hscc.KonsolHoehe - hscc.TopThickness;
                }

            }
            // Only column-head connections get hangers.
            if (!(isColHead))
                return;

            double lhook = l1;
            double rhook = l2;
            double lhook0 = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.CDwarfSup ? Math.Max(300, hcol + 20) : 250;
            if (l1 < 0 || l1 > lhook0)
                lhook = lhook0;
            if (l2 < 0 || l2 > lhook0)
                rhook = lhook0;

            // sum is the full column height used to place the hangers' tops.
            var sum = lhook + hc + rhook;

            double dHook = dsw < 20 ? 4 * dsw : 7 * dsw;
            var z = cnom + dsw + dHook / 2 - (dHook / 2 - dst / 2) * Math.Sin(Math.PI / 4);
            List< Point2D> zuggurt = new List<Point2D>();

            double ystart, yend, shift, xzug, b, h;
            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.EVNODOR)
            {
                dZugStahl = Pos2Draw.Results.VHSCCS.DA;
                // For EVNODOR, ystart and yend mirror each other about the column centre, at the
                // tension bar centres.
                ystart = (bcol - bProf) / 2 + Pos2Draw.Results.VCALPAR.CvEVNODOR + dZugStahl / 2;
                yend = bcol - (((bcol - bProf) / 2 + Pos2Draw.Results.VCALPAR.CvEVNODOR) + dZugStahl / 2);

                // A wide gap moves both edges toward the faces by (dZugStahl + dst)/2; otherwise
                // they snap to z and bcol - z.
                if (ystart - z > 6*dst)
                {
                    ystart = (bcol - bProf) / 2 + Pos2Draw.Results.VCALPAR.CvEVNODOR - dst / 2;
                    yend = bcol - (((bcol - bProf) / 2 + Pos2Draw.Results.VCALPAR.CvEVNODOR) - dst / 2);
                }
                else
                {
                    ystart = z;
                    yend = bcol - z;
                }

            }
            else if(Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
            {
                int zugGurt = Pos2Draw.ResultsHSCC.HSCB?.AnzahlZuggurt ?? 0;
                int nR = zugGurt;
                // With two rows only the first half of the chord points is used, rounded up: 5
                // bars give nR 3.
                if(Pos2Draw.ResultsHSCC.VHSCBPFVAL.AnzahlReihen == 2)
                    nR = zugGurt / 2 + zugGurt % 2;

                for (int i = 0; i < nR; i++)
                {
                    // Chord bar x-positions are taken from ZuggurtPts, at height cnom + dsw.
                    zuggurt.Add(new Point2D(Pos2Draw.ResultsHSCC.HSCB.ZuggurtPts[i], cnom + dsw));
                }
                ystart = Pos2Draw.ResultsHSCC.HSCB.ZuggurtPts[0];
                yend = Pos2Draw.ResultsHSCC.HSCB.ZuggurtPts[nR - 1];
                // An edge within 200 of the inset z snaps to it; otherwise it widens by half a
                // chord bar plus half of dst.
                if(ystart - z <= 200)
                    ystart = z;
                else
                    ystart = ystart - dZugStahl / 2 - dst/2;
                if (bcol - z - yend <= 200)
                    yend = bcol - z;
                else
                    yend = yend + dZugStahl / 2 + dst / 2;
            }
            else
            {
                // Same rule for the other types, using ResultsHSCB and its VProofValues row count.
                int zugGurt = Pos2Draw.ResultsHSCB.HSCB?.AnzahlZuggurt ?? 0;
                int nR = zugGurt;

                if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2)
                    nR = zugGurt / 2 + zugGurt % 2;

                for (int i = 0; i < nR; i++)
                {
                    zuggurt.Add(new Point2D(Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], cnom + dsw));
                }
                ystart = Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[0];
                yend = Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[nR-1];
                if (ystart - z <= 200)
                    ystart = z;
                else
                    ystart = ystart - dZugStahl / 2 - dst / 2;
                if (bcol - z - yend <= 200)
                    yend = bcol - z;
                else
                    yend = yend + dZugStahl / 2 + dst / 2;
            }



            dHook = minDsLCol < 20 ? 4 * minDsLCol : 7 * minDsLCol;

            // The hanger spans from ystart to yend plus one bar diameter.
            b = yend - ystart + minDsLCol;
            h = l1 - cnom + hc + Math.Round(lbrqdColL);
            
            // Example: lbrqdColL 412.6 rounds to 413 and is capped by rhook 250. With hc 300,
            // lhook 250 and cnom 30, hFactor is 770.
            var hFactor = Math.Min(Math.Round(lbrqdColL), rhook) + hc + lhook - cnom;
            Mesh hanger = UHanger(hFactor, b, minDsLCol, dHook);

            hanger.EntityData = "ColStirrupU";
            hanger.ColorMethod = colorMethodType.byEntity;
            hanger.Color = System.Drawing.Color.Orange;
            xzug = ystart;
            shift = z + dst * 0.5 + minDsLCol * 0.5;
            // pz is chosen so that pz + hFactor equals sum - cnom; with the example above, sum is
            // 800 and pz is 0.
            var pz = sum - cnom - hFactor;
            Mesh r1 = (Mesh)hanger.Clone();
            r1.Translate(xzug, shift, pz);
            Entities.Add(r1);

            r1 = (Mesh)hanger.Clone();
            // The second orange hanger mirrors the first across the column depth.
            shift = hcol - z - dst * 0.5 - minDsLCol * 0.5;
            r1.Translate(xzug, shift, pz);
            Entities.Add(r1);


            dHook = dsw < 20 ? 4 * dsw : 7 * dsw;
            Mesh innerHanger = UHanger(hFactor, b, dsw, dHook);
            innerHanger.EntityData = "ColStirrupU";
            innerHanger.ColorMethod = colorMethodType.byEntity;
            innerHanger.Color = System.Drawing.Color.Green;

            // Green inner hangers fill the depth hh left between the two orange ones: n =
            // ceil(hh/100) at spacing hh/(n+1). For example, hh 350 gives 4 hangers 70 apart.
            double hh = (hcol - 2 * z - 2 * dst - minDsLCol);
            int n = (int)Math.Ceiling(hh / 100);
            double ospc = hh/(n + 1);

            // The thinner dsw bar is re-centred. shift starts at the mirrored outer hanger and
            // steps back toward the first.
            xzug -= (minDsLCol - dsw) / 2;
            shift -= (minDsLCol + dsw) / 2;

            for (int i = 0; i < n; i++)
            {
                Mesh r2 = (Mesh)innerHanger.Clone();
                shift -= ospc;
                r2.Translate(xzug, shift, pz);
                Entities.Add(r2);
            }


            // For types other than EVNODOR, a dark blue U is placed at each gap between
            // neighbouring chord points, at the midpoint x. Its width is hcol less cover and
            // stirrups, and its height is hFactor less minDsLCol. EVNODOR never fills zuggurt.
            if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.EVNODOR)
            {
                // define u-hanger for rebars at support
                dHook = szwZugStahl < 20 ? 4 * szwZugStahl : 7 * szwZugStahl;
                b = hcol - 2*cnom - 2*dsw;
                hFactor -= minDsLCol;
                Mesh uForm = UHanger(hFactor, b, szwZugStahl, dHook);
                uForm.EntityData = "ColStirrupU";
                uForm.ColorMethod = colorMethodType.byEntity;
                uForm.Color = System.Drawing.Color.DarkBlue;

                for (int i = 0; i < zuggurt.Count - 1; i++)
                {
                    Mesh r2 = (Mesh)uForm.Clone();
                    xzug = (zuggurt[i].X + zuggurt[i + 1].X) / 2;
                    shift = cnom + dsw + szwZugStahl / 2;
                    // The rotation about Z through the origin comes before the translation, so the
                    // U turns in place and then moves to (xzug, shift, pz).
                    r2.Rotate(Math.PI / 2, Vector3D.AxisZ, Point3D.Origin);
                    r2.Translate(xzug, shift, pz);

                    Entities.Add(r2);
                }
            }
        }
    }
}
