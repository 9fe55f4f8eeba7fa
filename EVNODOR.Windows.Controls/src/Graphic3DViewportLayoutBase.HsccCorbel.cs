/*
 * Builds the 3D view of a steel corbel connection on a concrete column from the current HSCC
 * result and adds it to the viewport's entity list. Plate, brace and load-plate outlines are drawn
 * as closed point lists and extruded into meshes, with bolt holes cut out. When BarSD is set, each
 * steel mesh is also mirrored onto the opposite column face. Connector block references are placed
 * at every bolt row, followed by longitudinal bars, optional corner bars and the stirrup
 * dimensions, which are handed to CreateSpaltzugBewehrung. The method ends with Invalidate so the
 * viewport redraws.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using HDFrame.Data;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// Display3D für die HSCC_CalculationResultsView
    /// entsprechend Pos2Draw bzw. Pos2Design
    /// </summary>
    public partial class Graphic3DViewportLayoutBase : Model
    {
        public void CreateHSCCCorbel()
        {
            // Without a selected hscc nothing is added and no redraw is requested.
            if (hscc == null) return;

            #region HSCC-Parameter

            // X runs across the column width bcol, Y runs through the depth hcol with the corbel
            // projecting towards negative Y, and Z is vertical; all values are in millimetres.
            double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
            double hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
            double l1col = Pos2Draw.Geometry.L1col[Linear.mm];
            double l2col = Pos2Draw.Geometry.L2col[Linear.mm];
            // Column length drawn below the corbel. For Precast it is at least 300 and grows with
            // hcol, for example hcol 400 gives max(300, 420) = 420; other types use a fixed 250.
            double hKon = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Precast ? Math.Max(300, hcol + 20) : 250;
            // A negative or too-long column length falls back to hKon, for example l1col 500 with
            // hKon 420 gives 420.
            double lkon1 = l1col >= 0 && l1col <= hKon ? l1col : hKon;
            double lkon2 = l2col >= 0 && l2col <= hKon ? l2col : hKon;
            // lkon3 is the Z of the corbel's bottom edge and the base height of every part drawn
            // below.
            double lkon3 = lkon2;

            double lbackplate = hscc.BackThickness;
            double ltopplate = hscc.TopThickness;
            double lbrace = hscc.BraceThickness;
            double lpplate = hscc.PPlateThickness;
            double delta_t = Pos2Draw.Geometry.DeltaT[Linear.mm];

            // Offset to the outer face of the pressure plate; the back plate, top plate and braces
            // are shifted by delta_t (lsupportplate - lpplate), and the pressure plate by
            // lsupportplate.
            double lsupportplate = delta_t + lpplate;

            // Centres the pressure plate across the column, for example bcol 400 and PPlateWidth
            // 300 give 50 on each side.
            double textOffset = (bcol - hscc.PPlateWidth) / 2;

            int nrBolts = hscc.AnzahlSchraubenZug;
            // Takes the bolt size from the text after its first character, for example "M24" gives
            // 24; a non-numeric remainder makes double.Parse throw.
            double threaddiameter = double.Parse(hscc.Schraube.Substring(1));
            double plateDistLeft = hscc.PPlateDistanceLeft;
            double lh_dr = hscc.LochRandAbstandDruckU;
            // Vertical spacing between the compression bolt row (LochRandAbstandDruckU above the
            // bottom) and the upper tension row (LochRandAbstandZugY0 below the top).
            double lv = hscc.KonsolHoehe - hscc.LochRandAbstandDruckU - hscc.LochRandAbstandZugY0;
            double[] distArr = new double[] { hscc.Distance1, hscc.Distance2, hscc.Distance3,
                hscc.Distance4, hscc.Distance5, hscc.Distance6, hscc.Distance7, hscc.Distance8,
                hscc.Distance9, hscc.Distance10, hscc.Distance11, hscc.Distance12
            };

            // Bolt X positions are cumulative: each adds its own distance to the previous one,
            // starting from plateDistLeft. For example 50 with distances 40 and 100 gives 90 and
            // 190, so even the first bolt is offset by Distance1.
            List<double> xCoordList = new List<double>(nrBolts);
            for (int i = 0; i < nrBolts; i++)
            {
                xCoordList.Add(i > 0 ? xCoordList[i - 1] : plateDistLeft);
                xCoordList[i] += distArr[i];
            }
            #endregion HSCC-Parameter

            // Closed pressure-plate outline in the Y = 0 plane, repeating the first point at the
            // end.
            var plateocps = new List<Point3D>();
            plateocps.Add(new Point3D(textOffset, 0, lkon3 - hscc.PPlateDistanceBottom));
            plateocps.Add(new Point3D(textOffset + hscc.PPlateWidth, 0, lkon3 - hscc.PPlateDistanceBottom));
            plateocps.Add(new Point3D(textOffset + hscc.PPlateWidth, 0, lkon3 - hscc.PPlateDistanceBottom + hscc.PPlateHeigth));
            plateocps.Add(new Point3D(textOffset, 0, lkon3 - hscc.PPlateDistanceBottom + hscc.PPlateHeigth));
            plateocps.Add(new Point3D(textOffset, 0, lkon3 - hscc.PPlateDistanceBottom));

            // The top plate starts below the corbel top by its own thickness and is extruded
            // upward, so its upper face sits at lkon3 + KonsolHoehe.
            double yOffset = lkon3 + hscc.KonsolHoehe - ltopplate;
            // Leaves a gap of 8 mm (plates at least 20 thick) or 5 mm between the back face and
            // the top plate's near edge.
            double xOffset = ltopplate >= 20 ? 8 : 5;
            var topps = new List<Point3D>();
            topps.Add(new Point3D(textOffset + plateDistLeft, -xOffset, yOffset));
            topps.Add(new Point3D(textOffset + plateDistLeft + hscc.KonsolBreite, -xOffset, yOffset));
            topps.Add(new Point3D(textOffset + plateDistLeft + hscc.KonsolBreite, -hscc.KonsolLaenge, yOffset));
            topps.Add(new Point3D(textOffset + plateDistLeft, -hscc.KonsolLaenge, yOffset));
            topps.Add(new Point3D(textOffset + plateDistLeft, -xOffset, yOffset));

            //oberste Schraube
            double ah = hscc.AeussererHebelarm;
            // Centres the load plate across the corbel width.
            double tos_x = (textOffset + plateDistLeft + (hscc.KonsolBreite - hscc.LastplatteBreite) / 2);
            // xOffset is reused here so the load plate is centred at Y = -ah, for example ah 150
            // and length 100 span Y from -100 to -200.
            xOffset = ah - hscc.LastplatteLaenge / 2;

            var lastps = new List<Point3D>();
            lastps.Add(new Point3D(tos_x, -xOffset, yOffset + hscc.TopThickness));
            lastps.Add(new Point3D(tos_x + hscc.LastplatteBreite, -xOffset, yOffset + hscc.TopThickness));
            lastps.Add(new Point3D(tos_x + hscc.LastplatteBreite, -xOffset - hscc.LastplatteLaenge, yOffset + hscc.TopThickness));
            lastps.Add(new Point3D(tos_x, -xOffset - hscc.LastplatteLaenge, yOffset + hscc.TopThickness));
            lastps.Add(new Point3D(tos_x, -xOffset, yOffset + hscc.TopThickness));

            // Back-plate outline in the Y = 0 plane, running from the corbel bottom up to the
            // underside of the top plate.
            var backps = new List<Point3D>();
            backps.Add(new Point3D(textOffset + plateDistLeft, 0, lkon3));
            backps.Add(new Point3D(textOffset + plateDistLeft + hscc.KonsolBreite, 0, lkon3));
            backps.Add(new Point3D(textOffset + plateDistLeft + hscc.KonsolBreite, 0, lkon3 + hscc.KonsolHoehe - ltopplate));
            backps.Add(new Point3D(textOffset + plateDistLeft, 0, lkon3 + hscc.KonsolHoehe - ltopplate));
            backps.Add(new Point3D(textOffset + plateDistLeft, 0, lkon3));

            // mit Fase vom Querschnitt
            double _dx = textOffset + plateDistLeft + hscc.BraceDistance1;
            double _dy = lkon3;

            // _h and _l are the brace's horizontal and vertical extents; _a and _b are the brace
            // width measured along those axes at angle _alpha. For example with _h = _l, alpha is
            // 45° and BraceWidth 50 gives _a = _b ≈ 70.7.
            double _h = hscc.KonsolLaenge - hscc.BackThickness;
            double _l = hscc.KonsolHoehe - hscc.TopThickness;
            double _alpha = Math.Atan(_h / _l);
            double _b = hscc.BraceWidth / Math.Sin(_alpha);
            double _a = hscc.BraceWidth / Math.Cos(_alpha);

            // Brace outline in the YZ plane at X = _dx, with 3 mm and 7 mm setbacks at the
            // corners.
            var cps1 = new List<Point3D>();
            cps1.Add(new Point3D(_dx, -lbackplate, _dy + 7));
            cps1.Add(new Point3D(_dx, -lbackplate, _dy + _b));
            cps1.Add(new Point3D(_dx, -lbackplate - (_h - _a), _dy + _l));
            cps1.Add(new Point3D(_dx, -lbackplate - (_h - 3), _dy + _l));
            cps1.Add(new Point3D(_dx, -lbackplate - (_h - 3), _dy + _l - 7));
            cps1.Add(new Point3D(_dx, -lbackplate - 3, _dy + 7));
            cps1.Add(new Point3D(_dx, -lbackplate, _dy + 7));

            // The three listed names reserve three holes per bolt; every other name reserves two.
            int regionCount = hscc.Name == "HSCC 25-1-2" || hscc.Name == "HSCC 25-1-3" || hscc.Name == "HSCC 25-2-3" ? nrBolts * 3 : nrBolts * 2;
            Region[] regions = new Region[regionCount];
            // Starts at -1 because each slot is filled with a pre-increment, so the first circle
            // lands at index 0.
            int ir = -1;
            for (int i = 0; i < nrBolts; ++i)
            {
                // Compression-row hole at the bottom bolt height.
                Region rDZ = Region.CreateCircle(Plane.XZ, textOffset + xCoordList[i], lkon3 + lh_dr, threaddiameter / 2);
                regions[++ir] = rDZ;

                // Upper tension-row hole, lv above the compression row.
                Region rZD = Region.CreateCircle(Plane.XZ, textOffset + xCoordList[i], lkon3 + lh_dr + lv, threaddiameter / 2);
                regions[++ir] = rZD;

                // A positive LochRandAbstandZugY1 adds a second tension row that far below the
                // upper one.
                if (hscc.LochRandAbstandZugY1 > 0)
                {
                    Region rZD2 = Region.CreateCircle(Plane.XZ, textOffset + xCoordList[i],
                        lkon3 + lh_dr + lv - hscc.LochRandAbstandZugY1, threaddiameter / 2);
                    regions[++ir] = rZD2;
                }
            }

            // Mirror plane parallel to XZ through Y = hcol/2, which maps each part onto the
            // opposite column face.
            Transformation mirrorTrans = new Transformation();
            Plane plane = Plane.XZ;
            plane.Origin = new Point3D(0, hcol / 2, 0);
            mirrorTrans.Mirror(plane);

            #region Konsol
            // Load plate, extruded upward by lbackplate from the top of the top plate and coloured
            // directly rather than given a material.
            LinearPath lpTosDr = new LinearPath(lastps);
            Region regTosDr = new Region(lpTosDr);
            Mesh meshTosDr = regTosDr.ConvertToMesh(0.15, Mesh.natureType.Smooth) as Mesh;
            meshTosDr.ExtrudePlanar(new Vector3D(0, 0, lbackplate));
            meshTosDr.EntityData = "HSCC_Corbel";
            meshTosDr.Selectable = false;
            meshTosDr.LineWeight = 0.1f;
            Entities.Add(meshTosDr, System.Drawing.Color.DarkGray);

            if (Pos2Draw.ResultsHSCC.HSCC.BarSD)
            {
                var mirrTosDr = (Mesh)meshTosDr.Clone();
                mirrTosDr.TransformBy(mirrorTrans);
                Entities.Add(mirrTosDr, System.Drawing.Color.DarkGray);
            }
            #endregion

            #region Schrauben oben      
            // Top plate, extruded upward by its thickness and moved to the pressure-plate face by
            // delta_t.
            LinearPath lpSO = new LinearPath(topps);
            Region regSO = new Region(lpSO);
            Mesh meshSO = regSO.ConvertToMesh(0.15, Mesh.natureType.Smooth) as Mesh;
            meshSO.ExtrudePlanar(new Vector3D(0, 0, ltopplate));
            meshSO.Translate(0, lsupportplate - lpplate, 0);
            meshSO.EntityData = "HSCC_Corbel";
            meshSO.Selectable = false;
            meshSO.LineWeight = 0.1f;
            AddEntityWithMaterial(ref meshSO, metalMatName3, "HSCC_3D");
            if (Pos2Draw.ResultsHSCC.HSCC.BarSD)
            {
                Mesh mirrSO = (Mesh)meshSO.Clone();
                mirrSO.TransformBy(mirrorTrans);
                AddEntityWithMaterial(ref mirrSO, metalMatName3, "HSCC_3D");
            }
            #endregion

            #region Rückenplatte
            LinearPath lpBP = new LinearPath(backps);
            Region regBP = new Region(lpBP);
            // The back plate and pressure plate both subtract the same hole circles, so their
            // holes line up.
            Region diffReg = Region.Difference(regBP, regions);
            Mesh meshBP = diffReg.ConvertToMesh(0.15, Mesh.natureType.Smooth) as Mesh;
            // Extruding towards -Y and then translating by delta_t puts the back plate between
            // delta_t - lbackplate and delta_t.
            meshBP.ExtrudePlanar(new Vector3D(0, -lbackplate, 0));
            meshBP.Translate(0, lsupportplate - lpplate, 0); //AuflagerT entfällt!!!
            meshBP.EntityData = "HSCC_Corbel";
            meshBP.Selectable = false;
            meshBP.LineWeight = 0.1f;
            AddEntityWithMaterial(ref meshBP, metalMatName2, "HSCC_3D");
            if (Pos2Draw.ResultsHSCC.HSCC.BarSD)
            {
                var mirrBP = (Mesh)meshBP.Clone();
                mirrBP.TransformBy(mirrorTrans);
                AddEntityWithMaterial(ref mirrBP, metalMatName2, "HSCC_3D");
            }
            #endregion

            #region Stege
            LinearPath lp1 = new LinearPath(cps1);
            Region reg1 = new Region(lp1);
            Mesh t1 = reg1.ConvertToMesh(0.15, Mesh.natureType.Smooth) as Mesh;
            // The brace is extruded in X by its thickness and shifted back by half of it so it is
            // centred on _dx.
            t1.ExtrudePlanar(new Vector3D(lbrace, 0, 0));
            t1.Translate(-lbrace / 2, lsupportplate - lpplate, 0);  //AuflagerT entfällt!!!
            t1.EntityData = "HSCC_Corbel";
            t1.Selectable = false;
            t1.LineWeight = 0.1f;
            AddEntityWithMaterial(ref t1, metalMatName2, "HSCC_3D");
            if (Pos2Draw.ResultsHSCC.HSCC.BarSD)
            {
                var mirr = (Mesh)t1.Clone();
                mirr.TransformBy(mirrorTrans);
                AddEntityWithMaterial(ref mirr, metalMatName2, "HSCC_3D");
            }
            // NoBrace - 1 extra copies are placed BraceDistance2 apart, so NoBrace 3 gives copies
            // at +1 and +2 spacings; with NoBrace 0 or 1 no copy is made.
            for (int i = 0; i < hscc.NoBrace - 1; i++)
            {
                var tx = (Mesh)t1.Clone();
                tx.Translate(new Vector3D(hscc.BraceDistance2 * (i + 1), 0, 0));
                AddEntityWithMaterial(ref tx, metalMatName2, "HSCC_3D");
                if (Pos2Draw.ResultsHSCC.HSCC.BarSD)
                {
                    var mirr2 = (Mesh)tx.Clone();
                    mirr2.TransformBy(mirrorTrans);
                    AddEntityWithMaterial(ref mirr2, metalMatName2, "HSCC_3D");
                }
            }
            #endregion

            #region Gegenplatte
            LinearPath lpPP = new LinearPath(plateocps);
            Region regPP = new Region(lpPP);
            Region diffPP = Region.Difference(regPP, regions);
            Mesh meshPP = diffPP.ConvertToMesh(0.15, Mesh.natureType.Smooth) as Mesh;
            // Extruded towards -Y from 0 and then translated by lsupportplate, so the pressure
            // plate spans delta_t to delta_t + lpplate.
            meshPP.ExtrudePlanar(new Vector3D(0, -lpplate, 0));
            meshPP.Translate(0, lsupportplate, 0);
            meshPP.EntityData = "HSCC_Corbel";
            meshPP.Selectable = false;
            meshPP.LineWeight = 0.1f;
            AddEntityWithMaterial(ref meshPP, metalMatName, "PP_3D");
            if (Pos2Draw.ResultsHSCC.HSCC.BarSD)
            {
                var mirrPP = (Mesh)meshPP.Clone();
                mirrPP.TransformBy(mirrorTrans);
                AddEntityWithMaterial(ref mirrPP, metalMatName, "PP_3D");
            }
            #endregion

            double threadDiameter = hscc.Stabdurchmesser;
            double cvBst = Pos2Draw.ResultsHSCC.VCALPAR.CvBst;   // Beginn der Anschlussverbindung
            double foolen = Pos2Draw.ResultsHSCC.HSCB.Fussbreite;   // Breite des Fußstab im Anschluss (Kopfbolzenabmessung)
            double foohgt = Pos2Draw.ResultsHSCC.HSCB.Fusshoehe; // Höhe des Fußstahl im Anschluss (Kopfbolzenhöhe)
            // Default connector length: the column depth minus the cover to the connection start
            // and the plate stack; TypSD replaces it with the computed bar length.
            double tatas = hcol - cvBst - lsupportplate;
            if (Pos2Draw.ResultsHSCC.HSCB.Type == EHSCBType.TypSD) tatas = Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaenge;
            string blockPart = "";
            string blockPart2 = "";

            // For BarSB a bent-bar block is built for the tension rows. osb is its bend height,
            // lowered by LochRandAbstandZugY1 when the results report two rows.
            if (hscc.BarSB)
            {
                double biegeRollenDurchmesser = Pos2Draw.ResultsHSCC.VHSCBPFVAL.Biegrollendurchmesser;
                double minDsw = Pos2Draw.ConstructiveSpec.Dsw[Linear.mm];
                double lh = Pos2Draw.ResultsHSCC.HSCC.LochRandAbstandZugY0;
                double osb = hscc.KonsolHoehe + lkon3 - hscc.TopThickness - lh - threadDiameter / 2 - biegeRollenDurchmesser / 2;
                if (Pos2Draw.ResultsHSCC.VHSCBPFVAL.AnzahlReihen == 2)
                    osb -= hscc.LochRandAbstandZugY1;

                double tatasV = Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSBX - minDsw - biegeRollenDurchmesser / 2 - threadDiameter;
                double tatasH = Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSBY - biegeRollenDurchmesser / 2 - threadDiameter;
                blockPart = HSCB_SB(threadDiameter, biegeRollenDurchmesser, tatasV, tatasH, foolen, foohgt, osb,
                    lbackplate + lpplate, false);
                // The compression chord gets its own SB block only when its name contains "EVNODOR-B
                // SB". Otherwise the straight connector block is used.
                if (Pos2Draw.ResultsHSCC.Druckgurtbezeichnung.Contains("EVNODOR-B SB"))
                {
                    // The compression block gets a shorter vertical leg and a bend height taken
                    // from the compression-row height instead of the tension row.
                    tatasV -= threadDiameter;
                    osb = lkon3 + hscc.LochRandAbstandDruckU - threadDiameter / 2 - biegeRollenDurchmesser / 2;
                    blockPart2 = HSCB_SB(threadDiameter, biegeRollenDurchmesser, tatasV, tatasH, foolen, foohgt, osb,
                        Pos2Draw.Geometry.TP[Linear.mm] + Pos2Draw.Geometry.TC[Linear.mm], false);
                }
            }

            // The straight connector block is always built and is used wherever blockPart or
            // blockPart2 stays empty.
            string hscbName = Pos2Draw.ResultsHSCC.HSCB.Type == EHSCBType.TypSD ? "EVNODOR-B-SD" : "EVNODOR-B-SH";
            string blockPart3 = HSCBConnector(threadDiameter, tatas, foolen, foohgt,
                lbackplate + lpplate, hscbName, false);
            double minDsLBetween = Pos2Draw.ResultsHSCC.HSCC.MinDSLBetween;
            float minDsW2 = Pos2Draw.ResultsHSCC.HSCC.MinDSW2;
            // Stirrup diameter is the largest of the specified minimum, MinDSW2 and the
            // splitting-tension requirement.
            double minDsw3 = Math.Max(Pos2Draw.ConstructiveSpec.Dsw[Linear.mm], minDsW2);
            minDsw3 = Math.Max(Pos2Draw.ResultsHSCC.VHSCBPFVAL.SpaltzugZug_Dsw, minDsw3);
            // The positions of the first and last marker character in the name select which bolts
            // get a compression connector.
            int firstColPos = hscc.Name.IndexOf("⬤", StringComparison.Ordinal);
            int lastColPos = hscc.Name.LastIndexOf("⬤", StringComparison.Ordinal);
            double minDsLCol = Pos2Draw.ResultsHSCC.VCALPAR.minDsLCol;
            for (int i = 0; i < nrBolts; i++)
            {
                // With no marker every bolt gets one; otherwise bolt i needs the marker at
                // firstColPos + i. For example markers at positions 10 and 11 with three bolts
                // select bolts 0 and 1, because position 12 lies beyond lastColPos.
                if (firstColPos == -1 || firstColPos + i <= lastColPos && firstColPos + i < hscc.Name.Length && hscc.Name[firstColPos + i].CompareTo('⬤') == 0)
                {
                    // Bent blocks are inserted at the plate face; the straight block is inserted
                    // tatas further in Y.
                    BlockReference br3 = blockPart2 != ""
                        ? new BlockReference(textOffset + xCoordList[i], lsupportplate, lkon3 + lh_dr, blockPart2, 1, 1, 1, 0)
                        : new BlockReference(textOffset + xCoordList[i], tatas + lsupportplate, lkon3 + lh_dr, blockPart3, 1, 1, 1, 0);
                    // Compression connectors are numbered i, upper tension connectors i + 1 and
                    // second-row tension connectors i + 2.
                    br3.Attributes.Add("Nr", i.ToString());
                    br3.EntityData = "HSCC_Corbel";
                    br3.LineWeight = 0.1f;
                    Entities.Add(br3, "DGurt_3D");
                }

                BlockReference br1 = blockPart != ""
                    ? new BlockReference(textOffset + xCoordList[i], lsupportplate, lkon3 + lh_dr + lv, blockPart, 1, 1, 1, 0)
                    : new BlockReference(textOffset + xCoordList[i], tatas + lsupportplate, lkon3 + lh_dr + lv, blockPart3, 1, 1, 1, 0);
                br1.Attributes.Add("Nr", (i + 1).ToString());
                br1.EntityData = "HSCC_Corbel";
                br1.LineWeight = 0.1f;
                Entities.Add(br1, "ZGurt_3D");

                if (hscc.LochRandAbstandZugY1 > 0)
                {
                    if (blockPart != "")
                        br1 = new BlockReference(textOffset + xCoordList[i], lsupportplate, lkon3 + lh_dr + lv - hscc.LochRandAbstandZugY1, blockPart, 1, 1, 1, 0);
                    else
                        br1 = new BlockReference(textOffset + xCoordList[i], tatas + lsupportplate, lkon3 + lh_dr + lv - hscc.LochRandAbstandZugY1, blockPart3, 1, 1, 1, 0);
                    br1.Attributes.Add("Nr", (i + 2).ToString());
                    br1.EntityData = "HSCC_Corbel";
                    br1.LineWeight = 0.1f;
                    Entities.Add(br1, "ZGurt2_3D");
                }

                // Column-head connections skip the longitudinal bars; otherwise one bar is placed
                // between each pair of neighbouring bolts, so the last bolt adds none.
                if (Pos2Draw.ResultsHSCC.VCALPAR.IsColumnHeadConnection)
                {
                }
                else if (i < nrBolts - 1)
                {
                    // Bar spanning the drawn column below, through the corbel height and above,
                    // passed half of minDsLBetween as its first argument.
                    Mesh lenLine = MakeCylinder(minDsLBetween / 2,
                        lkon1 + hscc.KonsolHoehe - hscc.TopThickness + lkon2, 36);
                    // Placed at the midpoint between bolts i and i + 1, set in from the face by
                    // cover, stirrup and half the bar diameter.
                    lenLine.Translate(textOffset + (xCoordList[i] + xCoordList[i + 1]) / 2,
                        cvBst + minDsw3 + minDsLBetween / 2, 0);
                    lenLine.ColorMethod = colorMethodType.byEntity;
                    lenLine.Color = System.Drawing.Color.SteelBlue;
                    lenLine.EntityData = "HSCC_Corbel";
                    Entities.Add(lenLine);

                    if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.TypSD ||
                        Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
                    {
                        Mesh lenLine2 = (Mesh)lenLine.Clone();
                        // Shifting by hcol - 2y moves the copy to Y = hcol - y, for example hcol
                        // 400 and y 60 give a shift of 280 and a copy at 340.
                        lenLine2.Translate(0.0, hcol -
                                               (cvBst + minDsw3 + minDsLBetween / 2) * 2, 0.0);
                        Entities.Add(lenLine2);
                    }
                }
            }

            // am rechten und linken Ende des Stahlelementes
            int nsw = Pos2Draw.ResultsHSCC.VHSCBPFVAL.PrimSpaltzugZug_Nsw;
            int nswMax = Pos2Draw.ResultsHSCC.VHSCBPFVAL.PrimSpaltzugDruck_Nsw;
            int nsw2 = Pos2Draw.ResultsHSCC.VHSCBPFVAL.SecSpaltzugZug_Nsw;
            int nsw2Max = Pos2Draw.ResultsHSCC.VHSCBPFVAL.SecSpaltzugDruck_Nsw;

            // Stirrup reference heights sit one bolt diameter below the lowest tension row and
            // below the compression row.
            double yPos1 = hscc.LochRandAbstandZugY1 > 0
                ? lkon3 + lh_dr + lv - hscc.LochRandAbstandZugY1 - threadDiameter
                : lkon3 + lh_dr + lv - threadDiameter;
            double yPos2 = lkon3 + lh_dr - threadDiameter; 
            double hStirrup = bcol - 2 * cvBst;
            double wStirrup = hcol - 2 * cvBst;
            double xPosReb = cvBst;
            // From here minDsLBetween holds the column bar diameter rather than the bar size
            // between bolts.
            minDsLBetween = Math.Max(Pos2Draw.ConstructiveSpec.ColReDs[Linear.mm], minDsLCol);
            double covr = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
            // Bend diameter is 4 times the stirrup diameter below 20 mm and 7 times otherwise, for
            // example 12 gives 48.
            double hbu = minDsw3 < 20 ? 4 * minDsw3 : 7 * minDsw3;
            // Inset of a bar sitting in the stirrup bend, for example cover 30, stirrup 12, hbu 48
            // and bar 20 give 66 - 14·0.707 ≈ 56.1.
            double hru = covr + minDsw3 + hbu / 2
                         - (hbu / 2 - minDsLBetween / 2) * Math.Sin(45 * Math.PI / 180);
            // Corner bars are drawn only when more than 200 mm lies between the first bolt and the
            // bar line. Otherwise the stirrup keeps the full width bcol − 2·cvBst.
            if (textOffset + xCoordList[0] - hru > 200)
            {
                // Here bars near the corner of RC column
                double x1 = textOffset + xCoordList[0] - threadDiameter / 2 - minDsLBetween / 2;
                // With a positive column length above, the bars start at cover height and are
                // shortened by the cover.
                double z1 = l2col >= 0 ? covr : 0;
                double lh = hscc.KonsolHoehe - hscc.TopThickness;
                double length = l2col >= 0 ? lkon1 + lh + lkon3 - covr : lkon1 + lh + lkon3;
                // Four bars at the corners (x1, hru), (bcol - x1, hru), (bcol - x1, hcol - hru)
                // and (x1, hcol - hru), symmetric across the width and the depth.
                Mesh rebarN = MakeCylinder(minDsLBetween / 2, length, 36);
                rebarN.Translate(x1, hru, z1);
                rebarN.ColorMethod = colorMethodType.byEntity;
                rebarN.Color = System.Drawing.Color.SteelBlue;
                rebarN.EntityData = "HSCC_Corbel";
                Entities.Add(rebarN);

                Mesh rebarNE = MakeCylinder(minDsLBetween / 2, length, 36);
                rebarNE.Translate(bcol - x1, hru, z1);
                rebarNE.ColorMethod = colorMethodType.byEntity;
                rebarNE.Color = System.Drawing.Color.SteelBlue;
                rebarNE.EntityData = "HSCC_Corbel";
                Entities.Add(rebarNE);

                Mesh rebarE = MakeCylinder(minDsLBetween / 2, length, 36);
                rebarE.Translate(bcol - x1, hcol - hru, z1);
                rebarE.ColorMethod = colorMethodType.byEntity;
                rebarE.Color = System.Drawing.Color.SteelBlue;
                rebarE.EntityData = "HSCC_Corbel";
                Entities.Add(rebarE);

                Mesh rebarES = MakeCylinder(minDsLBetween / 2, length, 36);
                rebarES.Translate(x1, hcol - hru, z1);
                rebarES.ColorMethod = colorMethodType.byEntity;
                rebarES.Color = System.Drawing.Color.SteelBlue;
                rebarES.EntityData = "HSCC_Corbel";
                Entities.Add(rebarES);

                // The stirrup is narrowed so its bend wraps the corner bars; xPosReb then equals
                // x1 - xOffset2.
                double xOffset2 = minDsw3 + hbu / 2
                                  - (hbu / 2 - minDsLBetween / 2) * Math.Sin(45 * Math.PI / 180);
                hStirrup = bcol - 2 * (x1 - xOffset2);
                xPosReb = (bcol - hStirrup) / 2;
            }

            // The stirrup dimensions are written back to the result object before the splitting
            // reinforcement is drawn.
            Pos2Draw.ResultsHSCC.VHSCBPFVAL.Stirrup_B = hStirrup;
            Pos2Draw.ResultsHSCC.VHSCBPFVAL.Stirrup_H = wStirrup;
            CreateSpaltzugBewehrung(nsw, nswMax, nsw2, nsw2Max, minDsw3, yPos1,
                yPos2, xPosReb, cvBst, hStirrup, wStirrup);
            // Requests a redraw so the entities added above appear.
            Invalidate();
        }
    }
}
