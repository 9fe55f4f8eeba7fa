/*
 * Builds the two steel plates of the HSCB connection as meshes in the 3D model, and rebuilds them
 * on demand. Each plate starts as a rectangle in the XZ plane with circular holes cut out of it.
 * The result is meshed, extruded along −Y by the plate thickness and then moved along Y. For type
 * HSCB_HVC or a double corbel, a clone of each plate is also placed at the mirror position about Y
 * = H_col/2. Every entity carries an EntityData tag, and the rebuild methods remove old entities
 * by that tag before calling the create methods again, so tags and removal filters must stay in
 * step.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : Model
    {
        /// <summary>
        /// Draws the position plate ("PP" tag) in the metalMatName material. Its outline is the
        /// face plate's outline grown by half the size difference on each side, so the face plate
        /// sits centred on it.
        /// </summary>
        public void CreateHUCPositionPlate()
    {
        double B_col = this.Pos2Draw.Geometry.Bcol[Linear.mm];
        double H_col = this.Pos2Draw.Geometry.Hcol[Linear.mm];
        double L2 = this.Pos2Draw.Geometry.L2col[Linear.mm];
        double B_c = this.Pos2Draw.Geometry.Bc[Linear.mm];
        double H_c = this.Pos2Draw.Geometry.Hc[Linear.mm];
        double B_p = this.Pos2Draw.Geometry.BP[Linear.mm];
        double H_p = this.Pos2Draw.Geometry.HP[Linear.mm];
        // These are the margins on each side between the plate size and the face outline. For
        // example, B_p = 300 and B_c = 200 give dB_c = 50.
        double dB_c = (B_p - B_c) / 2;
        double dH_c = (H_p - H_c) / 2;
        // When centred, the plate is centred on the column width. Otherwise R1 is the face plate's
        // left edge (see CreateHUCFacePlate), and subtracting dB_c keeps the face plate centred on
        // this plate.
        double dX_p = this.Pos2Draw.HUC.IsFPMittig ? (B_col - B_p) / 2 : this.Pos2Draw.HUC.R1[Linear.mm] - dB_c;

        double max = 250;
        // A negative L2 or one above 250 becomes 250, so L2 = 300 gives z_w = 250 and L2 = 120
        // gives 120. CreateHUCFacePlate uses the same rule, so both plates share one base height.
        double z_w = (L2 < 0 || L2 > max) ? max : L2;

        double t_p = Pos2Draw.Geometry.TP[Linear.mm];
        // After extrusion the plate spans Y from −TP to 0. Shifting it by dpY puts it at
        // DeltaT..DeltaT+TP, right behind the face plate, which ends at DeltaT.
        double dpY = Pos2Draw.Geometry.DeltaT[Linear.mm] + Pos2Draw.Geometry.TP[Linear.mm];
        double d_topY = this.Pos2Draw.HUC.Y0[Linear.mm];
        double d_botY = this.Pos2Draw.HUC.U0[Linear.mm];

        // With no hscb the diameter is 0 and the hole count is 0, so the plate is drawn without
        // holes.
        var dia = this.hscb?.Lochdurchmesser ?? 0.0;


        IList<Point3D> plStab = new List<Point3D>();
        // The rectangle runs from z_w − dH_c to z_w − dH_c + H_p. The fifth point repeats the
        // first to close the path.
        plStab.Add(new Point3D(dX_p, 0, z_w - dH_c));
        plStab.Add(new Point3D(dX_p + B_p, 0, z_w - dH_c));
        plStab.Add(new Point3D(dX_p + B_p, 0, z_w - dH_c + H_p));
        plStab.Add(new Point3D(dX_p, 0, z_w - dH_c + H_p));
        plStab.Add(new Point3D(dX_p, 0, z_w - dH_c));

            int totalZuggurt = this.hscb?.AnzahlZuggurt ?? 0;
            int topRowZuggurt = totalZuggurt, botRowZuggurt = 0;
            // With two rows the bottom row gets the floor of half and the top row takes the
            // remainder. For example, 5 holes give 3 on top and 2 below; with one row, all holes
            // go on top.
            if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2)
            {
                int tmpRm;
                botRowZuggurt = Math.DivRem(totalZuggurt, 2, out tmpRm);
                topRowZuggurt = botRowZuggurt + tmpRm;
            }

            var planUc3 = new List<Region>();
        if (dia > 0)
        {
            for (int i = 0; i < topRowZuggurt; i++)
            {
                // Top-row holes sit at x = ZuggurtPts[i], d_topY below the top edge of the face
                // outline (z_w + H_c).
                var planeC = Region.CreateCircle(Plane.XZ, Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], z_w + H_c - d_topY, dia / 2);
                planUc3.Add(planeC);
                // Only top-row indices are checked here. A flag of 1 adds a second hole at the
                // same x, d_botY above the face outline's bottom edge.
                if (Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[i] == 1)
                {
                    var planeC2 = Region.CreateCircle(Plane.XZ, Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], z_w + d_botY, dia / 2);
                    planUc3.Add(planeC2);
                    
                }
            }
            double delta = Pos2Draw.ResultsHSCB.HSCB.Fusshoehe;
            // The bottom row uses the ZuggurtPts entries that follow the top row, placed Fusshoehe
            // lower than the top row.
            for (int i = topRowZuggurt; i <  topRowZuggurt + botRowZuggurt; i++)
            {
                var planeC3 = Region.CreateCircle(Plane.XZ, Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], (z_w + H_c - d_topY) - delta, dia / 2);
                planUc3.Add(planeC3);
            }
            
        }

        var lp = new LinearPath(plStab);
        Region reg0;
        if (planUc3.Any())
        {
            var reg = new Region(lp);

            // All circles are subtracted in one Difference call. When there are no holes the plain
            // outline is used.
            reg0 = Region.Difference(reg, planUc3.ToArray());
        }
        else
        {
            reg0 = new Region(lp);
        }

        // The 0.15 argument is the tessellation tolerance for turning the region into a mesh.
        Mesh m4 = reg0.ConvertToMesh(0.15, Mesh.natureType.Plain); 

        m4.ExtrudePlanar(new Vector3D(0, -t_p, 0));
        m4.EntityData = "EVNODOR_B_Connection_PP";
        m4.Selectable = false;
        m4.LineWeight = 0.1f;

        if (this.Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.HSCB_HVC || this.Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
        {
            // The clone is taken before m4 is shifted, so it still spans −TP..0. Moving it by
            // H_col + TP − dpY places it at H_col−DeltaT−TP..H_col−DeltaT. For example, H_col =
            // 400, DeltaT = 10 and TP = 20 put the original at 10..30 and the copy at 370..390.
            Mesh m5 = (Mesh)m4.Clone();
            m5.Translate(0, H_col + t_p - dpY, 0);
            this.AddEntityWithMaterial(ref m5, metalMatName, "PP_3D");
        }

        m4.Translate(0, dpY, 0);

        this.AddEntityWithMaterial(ref m4, metalMatName, "PP_3D");
    }

    /// <summary>
    /// Swaps only the face plate and its labels; the position plate and the bar stay. A null
    /// Pos2Draw leaves the model unchanged, and any exception is caught and ignored.
    /// </summary>
    public void RebuildHUCFacePlate()
    {
        try
        {
            if (this.Pos2Draw == null)
                return;
            // Only entities tagged "EVNODOR_B_Connection_FP" are removed, so the face plate meshes,
            // the mirrored copy and the hole labels all go before the plate is drawn again.
            List<Entity> lmListTag = this.Entities.Where(x => (x.EntityData as string) == "EVNODOR_B_Connection_FP").ToList();
            foreach (var myEn in lmListTag)
            {
                this.Entities.Remove(myEn);
            }
            this.CreateHUCFacePlate();
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Draws the face plate ("FP" tag) in metalMatName2, plus a numbered DarkCyan text label for
    /// each hole. The labels are added straight to Entities on layer "FP_3D" and are not cloned
    /// into the mirrored copy.
    /// </summary>
    public void CreateHUCFacePlate()
    {
        double B_col = this.Pos2Draw.Geometry.Bcol[Linear.mm];
        double H_col = this.Pos2Draw.Geometry.Hcol[Linear.mm];
        double L2 = this.Pos2Draw.Geometry.L2col[Linear.mm];
        double B_c = this.Pos2Draw.Geometry.Bc[Linear.mm];
        double H_c = this.Pos2Draw.Geometry.Hc[Linear.mm];
        // Here B_p is the plate's left x coordinate, not a width.
        double B_p = this.Pos2Draw.HUC.IsFPMittig ? (B_col - B_c) / 2 : this.Pos2Draw.HUC.R1[Linear.mm];

        double max = 250;
        double z_w = (L2 < 0 || L2 > max) ? max : L2;

        // The thickness is TC. After extrusion and the shift by deltat, the plate spans
        // DeltaT−TC..DeltaT and meets the position plate at DeltaT.
        double t_p = Pos2Draw.Geometry.TC[Linear.mm];
        double deltat = Pos2Draw.Geometry.DeltaT[Linear.mm];
        double d_topY = this.Pos2Draw.HUC.Y0[Linear.mm];
        double d_botY = this.Pos2Draw.HUC.U0[Linear.mm];

        var dia = this.hscb?.Lochdurchmesser ?? 0.0;
        // Text height in model units; labels sit dia plus half this height away from their hole
        // centre.
        double lblZ = 14;

        IList<Point3D> plStab = new List<Point3D>();
        plStab.Add(new Point3D(B_p, 0, z_w));
        plStab.Add(new Point3D(B_p + B_c, 0, z_w));
        plStab.Add(new Point3D(B_p + B_c, 0, z_w + H_c));
        plStab.Add(new Point3D(B_p, 0, z_w + H_c));
        plStab.Add(new Point3D(B_p, 0, z_w));

            int totalZuggurt = this.hscb?.AnzahlZuggurt ?? 0;
            int topRowZuggurt = totalZuggurt, botRowZuggurt = 0;
            if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2)
            {
                int tmpRm;
                botRowZuggurt = Math.DivRem(totalZuggurt, 2, out tmpRm);
                topRowZuggurt = botRowZuggurt + tmpRm;
            }

            var planUc4 = new List<Region>();
        if (dia > 0)
        {
            
            // Counts the extra holes so they are numbered after all the ZuggurtPts holes. For
            // example, 3 top and 2 bottom holes give the extra holes 6, 7, and so on.
            int lbl = 0;
            // With two rows, top-row labels go above their holes so they stay clear of the bottom
            // row. With one row they go below.
            var yLbl = Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2 ? z_w + H_c - d_topY + dia + lblZ / 2 : z_w + H_c - d_topY - dia - lblZ / 2;
            for (int i = 0; i < topRowZuggurt; i++)
            {

                var plane = Region.CreateCircle(Plane.XZ, Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], z_w + H_c - d_topY, dia / 2);
                planUc4.Add(plane);
                // The label sits at Y = −t_p − 1 and is then shifted by deltat, which leaves it 1
                // mm in front of the plate's outer face. Top-row holes are numbered from 1.
                var label = new Text(Plane.XZ, new Point3D(Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], -t_p - 1, yLbl), (i + 1).ToString(), lblZ, Text.alignmentType.MiddleCenter);
                label.Translate(0, deltat, 0);
                label.Selectable = false;
                label.EntityData = "EVNODOR_B_Connection_FP";
                this.Entities.Add(label, "FP_3D", System.Drawing.Color.DarkCyan);
                if (Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[i] == 1)
                {
                    var plane2 = Region.CreateCircle(Plane.XZ, Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], z_w + d_botY, dia / 2);
                    planUc4.Add(plane2);
                    // Extra-hole labels go below their hole.
                    label = new Text(Plane.XZ, new Point3D(Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], -t_p - 1, z_w + d_botY - dia - lblZ / 2), (topRowZuggurt+ botRowZuggurt + lbl + 1).ToString(), lblZ, Text.alignmentType.MiddleCenter);
                    label.Translate(0, deltat, 0);
                    label.Selectable = false;
                    label.EntityData = "EVNODOR_B_Connection_FP";
                    
                    this.Entities.Add(label, "FP_3D", System.Drawing.Color.DarkCyan);
                    lbl++;
                }
            }

            var delta = Pos2Draw.ResultsHSCB.HSCB.Fusshoehe;
            for (int i = topRowZuggurt; i <  topRowZuggurt + botRowZuggurt; i++)
            {
                var plane = Region.CreateCircle(Plane.XZ, Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], z_w + H_c - d_topY - delta, dia / 2);
                planUc4.Add(plane);
                // Bottom-row labels are numbered i + 1, continuing after the top row.
                var label = new Text(Plane.XZ, new Point3D(Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], -t_p - 1, z_w + H_c - d_topY - delta - dia - lblZ / 2), (i + 1).ToString(), lblZ, Text.alignmentType.MiddleCenter);

                label.Translate(0, deltat, 0);
                label.Selectable = false;
                label.EntityData = "EVNODOR_B_Connection_FP";
                
                this.Entities.Add(label, "FP_3D", System.Drawing.Color.DarkCyan);
            }
            
            
        }

        LinearPath lp = new LinearPath(plStab);
        Region reg0;
        if (planUc4.Any())
        {
            Region reg = new Region(lp);

            reg0 = Region.Difference(reg, planUc4.ToArray());
        }
        else
        {
            reg0 = new Region(lp);
        }

        Mesh m4 = reg0.ConvertToMesh(0.15, Mesh.natureType.Plain); 

        m4.ExtrudePlanar(new Vector3D(0, -t_p, 0));
        m4.EntityData = "EVNODOR_B_Connection_FP";
        m4.Selectable = false;
        m4.LineWeight = 0.1f;


        if (this.Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.HSCB_HVC || this.Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
        {
            Mesh m5 = (Mesh)m4.Clone();
            // This mirrors the face plate about Y = H_col/2, the same way the position plate copy
            // is placed; the labels are not copied.
            m5.Translate(0, H_col + Pos2Draw.Geometry.TC[Linear.mm] - deltat, 0);
            this.AddEntityWithMaterial(ref m5, metalMatName2, "FP_3D");
        }

        m4.Translate(0, deltat, 0);

        this.AddEntityWithMaterial(ref m4, metalMatName2, "FP_3D");
    }
    
    #region Rebuild

    /// <summary>
    /// Removes every entity tagged with the "EVNODOR_B_Connection" or "EVNODOR_B_Mark_" prefix,
    /// then draws both plates and the bar for the current type. Any exception is caught and
    /// ignored, which stops the rebuild at that step.
    /// </summary>
    public void RebuildHSCBConnection()
    {
        try
        {
            if (this.Pos2Draw == null)
                return;
            // Keeping only string tags first ensures the casts in the next filter never give null.
            List<Entity> lstDel = this.Entities.Where(x => x.EntityData != null && x.EntityData is string).ToList();
            // StartsWith("EVNODOR_B_Connection") already matches the FP and PP tags, so this also
            // removes both plates; the two equality checks add nothing beyond that prefix.
            var lstEn2Rm = lstDel.Where(x => (x.EntityData as string).StartsWith("EVNODOR_B_Connection") || (x.EntityData as string).StartsWith("EVNODOR_B_Mark_") || (x.EntityData as string) == "EVNODOR_B_Connection_FP" || (x.EntityData as string) == "EVNODOR_B_Connection_PP").ToList();
            foreach (var myEn in lstEn2Rm)
            {
                this.Entities.Remove(myEn);
            }
            this.CreateHUCPositionPlate();
            this.CreateHUCFacePlate();
            this.CreateHSCBStab(this.Pos2Draw.ResultsHSCB.HSCB.Type);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Does the same removal and redraw as RebuildHSCBConnection, with one combined filter; a null
    /// Pos2Draw leaves the model unchanged.
    /// </summary>
    public void RedrawHSCBStab()
    {
        try
        {
            if (this.Pos2Draw == null)
                return;
            // This removes every entity whose tag starts with "EVNODOR_B_Connection", which includes
            // both plates and the hole labels, so both plates are drawn again before the bar.
            var lstEn = this.Entities.Where(x => x.EntityData != null && x.EntityData is string && ((x.EntityData as string).StartsWith("EVNODOR_B_Connection") || (x.EntityData as string).StartsWith("EVNODOR_B_Mark_"))).ToList();
            foreach (var myEn in lstEn)
            {
                this.Entities.Remove(myEn);
            }
            this.CreateHUCPositionPlate();
            this.CreateHUCFacePlate();
            this.CreateHSCBStab(this.Pos2Draw.ResultsHSCB.HSCB.Type);
        }
        catch (System.Exception )
        {
        }
    }

    #endregion
    }
}
