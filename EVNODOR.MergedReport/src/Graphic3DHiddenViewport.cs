/*
 * Renders one position in a hidden layout of several 3D viewports and saves views of it as PNG
 * files for a report. DrawViewport runs before each viewport is drawn and switches the shared
 * dimension and annotation layers by viewport name (V3D, VTOP, VLEFT), so one layer set shows
 * different content per view. GetDefaultImage names viewports 1 and 2, sets orthographic standard
 * views, then toggles layers, zooms to windows projected from world coordinates and rasterizes
 * those viewports again and again. Every file from one call shares a timestamped name prefix, and
 * the composed base path is returned and stored on Pos2Draw.Geometry.ImagePath.
 */
using devDept.Eyeshot;
using devDept.Graphics;
using EVNODOR.Contracts;
using EVNODOR.Windows.Controls;
using System;
using System.IO;
using System.Linq;
using HDFrame.Measurement;
using devDept.Geometry;

namespace EVNODOR.MergedReport
{
  /// <summary>
  /// Viewports[1] serves as the top or front view and Viewports[2] as the side view, while
  /// Viewports[0] is only read for its height.
  /// </summary>
  public class Graphic3DHiddenViewport : EVNODOR.Windows.Controls.Graphic3DViewportLayoutBase
  {

    /// <summary>
    /// Layers are shared by all viewports, so visibility is set again on every draw; otherwise one
    /// viewport's settings would carry into the next.
    /// </summary>
    protected override void DrawViewport(DrawSceneParams myParams)
    {
      try
      {
        // The 3D view shows only the 3D dimension layer and LOAD_V3D, and hides every 2D dimension
        // and detail layer.
        if ((myParams.Viewport as Viewport).Name == "V3D")
        {
          //// Dimensionierung
          if (dimLayer3DIndex < Layers.Count)
          { Layers[dimLayer3DIndex].Visible = true; }
          // Each index check skips an index past the end of Layers instead of indexing out of
          // range.
          if (dimLayerTopIndex < Layers.Count)
          { Layers[dimLayerTopIndex].Visible = false; }
          if (dimLayerLeftIndex < Layers.Count)
          { Layers[dimLayerLeftIndex].Visible = false; }

          if (dimLayerDetailTopIndex < Layers.Count)
          { Layers[dimLayerDetailTopIndex].Visible = false; }
          if (dimLayerDetailLeftIndex < Layers.Count)
          { Layers[dimLayerDetailLeftIndex].Visible = false; }

          // Elementbezeichnungen
          Layers["Dimension VFRONT"].Visible = false;
          Layers["Dimension_FP"].Visible = false;
          Layers["Dimension_PP"].Visible = false;
          Layers["Dimension_HSCB"].Visible = false;
          Layers["Dimension_HSCB_DG"].Visible = false;

          Layers["LOAD_V3D"].Visible = true;
        }
        else if ((myParams.Viewport as Viewport).Name == "VTOP")
        {
          if (dimLayer3DIndex < Layers.Count)
          { Layers[dimLayer3DIndex].Visible = false; }
          // Normal top dimensions and detail top dimensions are mutually exclusive: while
          // GetDefaultImage turns the detail top layer on, this hides the normal one.
          if (dimLayerTopIndex < Layers.Count && dimLayerDetailTopIndex < Layers.Count)
          { Layers[dimLayerTopIndex].Visible = !Layers[dimLayerDetailTopIndex].Visible; }
          if (dimLayerLeftIndex < Layers.Count)
          { Layers[dimLayerLeftIndex].Visible = false; }
          
          // VFRONT follows the same inverse rule as the top dimension layer.
          Layers["Dimension VFRONT"].Visible = !Layers[dimLayerDetailTopIndex].Visible;
          // FP dimensions show exactly when PP dimensions are hidden, so the PP capture, which
          // sets Dimension_PP on, draws without FP dimensions.
          Layers["Dimension_FP"].Visible = !Layers["Dimension_PP"].Visible;
          Layers["Dimension_HSCB"].Visible = false;
          Layers["Dimension_HSCB_DG"].Visible = false;

          Layers["LOAD_V3D"].Visible = false;
        }
        else if ((myParams.Viewport as Viewport).Name == "VLEFT")
        {
          if (dimLayer3DIndex < Layers.Count)
          { Layers[dimLayer3DIndex].Visible = false; }
          if (dimLayerTopIndex < Layers.Count)
          { Layers[dimLayerTopIndex].Visible = false; }
          if (dimLayerLeftIndex < Layers.Count && dimLayerDetailLeftIndex < Layers.Count)
          { Layers[dimLayerLeftIndex].Visible = !Layers[dimLayerDetailLeftIndex].Visible; }

          // ZGurt2_3D is drawn only when neither HSCB dimension layer is on, which keeps it out of
          // the HSCB side captures.
          Layers["ZGurt2_3D"].Visible = !Layers["Dimension_HSCB"].Visible && !Layers["Dimension_HSCB_DG"].Visible;
          Layers["Dimension VFRONT"].Visible = false;
          Layers["Dimension_FP"].Visible = false;
          Layers["LOAD_V3D"].Visible = false;
        }

        // Extents are refreshed after the visibility changes and before the base class draws.
        Entities.UpdateBoundingBox();
        base.DrawViewport(myParams);
      }
      catch (Exception ex)
      {
        // Any exception ends the call with only a debug message; if it happens before the base
        // call, the viewport is not drawn on this pass.
        System.Diagnostics.Debug.WriteLine(ex.Message);
      }
    }

    /// <summary>
    /// Bildsymbole für einen Aufbaus oder Positionsdatensatz
    /// </summary>
    public string GetDefaultImage()
    {
      // The result stays empty until the path is composed, and the catch block stores whatever it
      // holds at that point.
      string result = "";
      // Sizes are saved first so that the capture sizes set below can be undone later.
      var viewSize_Top = Viewports[1].Size;
      var viewSize_Left = Viewports[2].Size;

      try
      {
        // Without a position nothing is drawn or written, and an empty string is returned.
        if (Pos2Draw == null) return "";
        // The HSCB, HSCT and HSCBDSTV types use a front view in viewport 1; every other type uses
        // a rotated top view.
        if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB
          || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCT
          || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCBDSTV)
        {
#region // HSCB / HSCT
          // A 300 by 300 size is set before ZoomFit, so the fit is computed for that square.
          Viewports[1].Size = new System.Drawing.Size(300, 300);
          Viewports[1].SetView(viewType.Front);

          Viewports[1].Camera.ProjectionMode = projectionType.Orthographic;
          Viewports[1].ZoomFit();
          Viewports[1].Invalidate();
#endregion
        }
        else
        {
#region // EVNODOR KR / RR / RRin
          // The name VTOP makes DrawViewport apply its top-view layer rules to this viewport.
          Viewports[1].Size = new System.Drawing.Size(300, 300);
          (Viewports[1]).Name = "VTOP";
          Viewports[1].SetView(viewType.Top);

          // Turning the camera 90 degrees about Z turns the top view a quarter turn.
          Viewports[1].RotateCamera(Vector3D.AxisZ, 90);

          Viewports[1].Camera.ProjectionMode = projectionType.Orthographic;
          Viewports[1].ZoomFit();
          Viewports[1].Invalidate();
#endregion
        }

#region // Left
        // Viewport 2 becomes VLEFT, shown from the right with labels off, and is used for every
        // side capture.
        Viewports[2].Size = new System.Drawing.Size(300, 300);
        (Viewports[2]).Name = "VLEFT";
        Viewports[2].SetView(viewType.Right);

        Viewports[2].Camera.ProjectionMode = projectionType.Orthographic;
        Viewports[2].ZoomFit();
        Viewports[2].ShowLabels = false;
        Viewports[2].Invalidate();
#endregion

        // The image folder is created if it is missing, so the file writes below have a target
        // directory.
        var projectPath2 = GetImagePath;

        if (!Directory.Exists(projectPath2))
          Directory.CreateDirectory(projectPath2);

        // Characters that are not allowed in Windows file names become underscores, e.g. "A/B:1"
        // becomes "A_B_1".
        string defName = Pos2Draw.Name;
        defName = defName.Replace('\\', '_');
        defName = defName.Replace('/', '_');
        defName = defName.Replace(':', '_');
        defName = defName.Replace('*', '_');
        defName = defName.Replace('?', '_');
        defName = defName.Replace('"', '_');
        defName = defName.Replace('<', '_');
        defName = defName.Replace('>', '_');
        defName = defName.Replace('|', '_');
        var date = DateTime.Now;
        // Clock ticks keep repeated calls for the same position from overwriting earlier files;
        // all files of this call share the value.
        string uniqueNumber = date.Ticks.ToString();

        // For a position named "A/B:1" this gives "Pos_A_B_1_<ticks>.png". The capture files add
        // suffixes such as _Top or _PP to this stem.
        string imgName = "Pos_" + defName + "_" + uniqueNumber + ".png";
        result = Path.Combine(projectPath2, imgName);
        // The path is stored before any capture, so it is already set if a later step fails.
        Pos2Draw.Geometry.ImagePath = result;

        // Both viewports grow to 400 by 350 for every raster capture that follows.
        Viewports[1].Size = new System.Drawing.Size(400, 350);
        Viewports[2].Size = new System.Drawing.Size(400, 350);

        string image_Top = Path.Combine(projectPath2, "Pos_" + defName + "_" + uniqueNumber + "_Top.png");
        // The overview images are written with whatever layers DrawViewport selects for each
        // viewport name.
        Viewports[1].WriteToFileRaster(1f, image_Top, System.Drawing.Imaging.ImageFormat.Png, false, false);

        string image_Left = Path.Combine(projectPath2, "Pos_" + defName + "_" + uniqueNumber + "_Left.png");
        Viewports[2].WriteToFileRaster(1f, image_Left, System.Drawing.Imaging.ImageFormat.Png, false, false);

        // These paths are prepared up front but only used in the HSCB/HSCT branch, some of them
        // only under extra conditions.
        string image_PP = Path.Combine(projectPath2, "Pos_" + defName + "_" + uniqueNumber + "_PP.png");
        string image_FP = Path.Combine(projectPath2, "Pos_" + defName + "_" + uniqueNumber + "_FP.png");
        string image_ZG = Path.Combine(projectPath2, "Pos_" + defName + "_" + uniqueNumber + "_ZG.png");
        string image_DG = Path.Combine(projectPath2, "Pos_" + defName + "_" + uniqueNumber + "_DG.png");
        string image_HSCC = Path.Combine(projectPath2, "Pos_" + defName + "_" + uniqueNumber + "_HSCC.png");

        // Detail windows are anchored at L2col in millimetres, limited to 250: a value of 180
        // stays 180, while 400 or a negative value becomes 250.
        double l2colmm = Pos2Draw.Geometry.L2col[Linear.mm];
        double l2colmmDetailMax = 250;
        double l2colmmDetail = l2colmm;
        if (l2colmm < 0 || l2colmm > l2colmmDetailMax)
          l2colmmDetail = l2colmmDetailMax;

        if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB
          || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCT
          || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCBDSTV)
        {
#region // HSCB / HSCT
          // hc and Y0 come from the geometry by default and are replaced by the HSCT or DSTV
          // results for those types.
          double hc = Pos2Draw.Geometry.Hc[Linear.mm];
          if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCT)
            hc = Pos2Draw.ResultsHSCC.HSCC.KonsolHoehe;
          else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCBDSTV)
            hc = Pos2Draw.ResultsHSCB.DSTV.Hc;

          double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
          double hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
          double Y0 = Pos2Draw.HUC.Y0[Linear.mm];
          if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCT)
            Y0 = Pos2Draw.ResultsHSCC.HSCC.LochRandAbstandZugY0;
          else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCBDSTV)
            Y0 = Pos2Draw.HUC.DstvTyp == EDSTVTyp.D04a_Zug_De_mit_FE_und_ZO_Dr || Pos2Draw.HUC.DstvTyp == EDSTVTyp.D03a_Zug_De_Ro_und_ZO_Dr
            ? Pos2Draw.ResultsHSCB.DSTV.e4 : Pos2Draw.ResultsHSCB.DSTV.e3;

          // Every layer is hidden first, so each capture shows only the layers switched on for it.
          foreach(var layer in Layers)
            layer.Visible = false;

          #region // Top
          Layers["PP_3D"].Visible = true;

          Layers["Dimension_FP"].Visible = false;
          Layers["Dimension_PP"].Visible = true;
          Layers[dimLayerDetailTopIndex].Visible = true;

          // Two world corners are projected to screen points. With bcol 300, l2colmmDetail 180 and
          // hc 200, the window spans x from -100 to 400 and z from 130 to 500.
          Point3D min = Viewports[1].WorldToScreen(new Point3D(
            -100, -100, l2colmmDetail - 50));
          Point3D max = Viewports[1].WorldToScreen(new Point3D(
            bcol + 100, -100, l2colmmDetail + hc + 120));

          // Screen X is shifted by viewport 1's left edge and Y is flipped against viewport 0's
          // height to give the window corners that ZoomWindow receives.
          Viewports[1].ZoomWindow(new System.Drawing.Point(
           (int)min.X - Viewports[1].Location.X, (Viewports[0].Size.Height - (int)min.Y)),
              new System.Drawing.Point((int)max.X - Viewports[1].Location.X,
              (Viewports[0].Size.Height - (int)max.Y)));
          Viewports[1].WriteToFileRaster(1f, image_PP, System.Drawing.Imaging.ImageFormat.Png, false, false);

          // The FP capture keeps the PP zoom window and only swaps the visible layers.
          Layers["PP_3D"].Visible = false;
          Layers["Dimension_PP"].Visible = false;
          Layers["FP_3D"].Visible = true;
          Layers["HSCC_3D"].Visible = true;
          Layers["Dimension_FP"].Visible = true;

          Viewports[1].WriteToFileRaster(1f, image_FP, System.Drawing.Imaging.ImageFormat.Png, false, false);

          // Top detail dimensions are switched off here so they stay out of the side captures.
          Layers[dimLayerDetailTopIndex].Visible = false;
          Layers["Dimension_FP"].Visible = false;
          #endregion

          #region // Left
          // Side captures start with the HSCC dimensions and the detail left dimension layer on.
          Layers["Dimension_HSCC"].Visible = true;
          Layers[dimLayerDetailLeftIndex].Visible = true;

          // HSCT SB
          if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCT
            && Pos2Draw.ResultsHSCC.SolutionName != "")
          {
            // Only for HSCT with a solution name: the window runs from y 10 down to -KonsolLaenge
            // - 120, so the full bracket length is in view.
            Point3D minSB = Viewports[2].WorldToScreen(new Point3D(
              0, 10, l2colmmDetail - 10));
            Point3D maxSB = Viewports[2].WorldToScreen(new Point3D(
              0, -Pos2Draw.ResultsHSCC.HSCC.KonsolLaenge - 120, l2colmmDetail + hc + 120));

            // In the side view, Y is flipped against viewport 2's Location.Y, not against viewport
            // 0's height.
            Viewports[2].ZoomWindow(new System.Drawing.Point((int)minSB.X - Viewports[2].Location.X,
              (Viewports[2].Location.Y - (int)minSB.Y)),
              new System.Drawing.Point((int)maxSB.X - Viewports[2].Location.X,
              (Viewports[2].Location.Y - (int)maxSB.Y)));
            Viewports[2].WriteToFileRaster(1f, image_HSCC, System.Drawing.Imaging.ImageFormat.Png, false, false);
          }

          // HSCC dimensions and bracket layers are turned off before the tension chord capture.
          Layers["Dimension_HSCC"].Visible = false;

          Layers["FP_3D"].Visible = false;
          Layers["HSCC_3D"].Visible = false;

          // The ZG capture shows ZGurt_3D, HSCB_3D and the HSCB dimensions.
          Layers["ZGurt_3D"].Visible = true;
          Layers["HSCB_3D"].Visible = true;
          Layers["Dimension_HSCB"].Visible = true;

          // Fitting first gives the camera that the following WorldToScreen projections are based
          // on.
          Viewports[2].ZoomFit();

          var minLeft = new Point3D();
          var maxLeft = new Point3D();
          // For the SB variants, the lower z edge drops by the bar length plus 50 and never goes
          // below -5; e.g. with 180 + 200 - 40 - 400 - 50 = -110, it becomes -5.
          if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB
            && Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.HSCB_SB)
          {
            minLeft = Viewports[2].WorldToScreen(new Point3D(
              0, hcol, Math.Max(l2colmmDetail + hc - Y0 - Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBY - 50, -5)));
            maxLeft = Viewports[2].WorldToScreen(new Point3D(
              0, 0, l2colmmDetail + hc - Y0 + 100));
          }
          else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCT
            && Pos2Draw.ResultsHSCC.HSCC.BarSB)
          {
            minLeft = Viewports[2].WorldToScreen(new Point3D(
              0, hcol, Math.Max(l2colmmDetail + hc - Y0 - Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSBY - 50, -5)));
            maxLeft = Viewports[2].WorldToScreen(new Point3D(
              0, 0, l2colmmDetail + hc - Y0 + 100));
          }
          else
          {
            // Other types use a fixed window from 60 below to 100 above l2colmmDetail + hc - Y0.
            minLeft = Viewports[2].WorldToScreen(new Point3D(
              0, hcol, l2colmmDetail + hc - Y0 - 60));
            maxLeft = Viewports[2].WorldToScreen(new Point3D(
              0, 0, l2colmmDetail + hc - Y0 + 100));
          }

          System.Drawing.Point min2 = new System.Drawing.Point((int)minLeft.X - Viewports[2].Location.X,
            (Viewports[2].Location.Y - (int)minLeft.Y));
          System.Drawing.Point max2 = new System.Drawing.Point((int)maxLeft.X - Viewports[2].Location.X,
            (Viewports[2].Location.Y - (int)maxLeft.Y));

          // Min / Max fix für negative Werte von X anpassen
          min2.X = Math.Max(0, min2.X);
          // Y is clamped the same way, so the window never starts before the viewport's origin on
          // either axis.
          min2.Y = Math.Max(0, min2.Y);

          Viewports[2].ZoomWindow(min2, max2);
          Viewports[2].WriteToFileRaster(1f, image_ZG, System.Drawing.Imaging.ImageFormat.Png, false, false);

          // && binds tighter than ||, so this reads (HSCB and HSCB_SB) or (HSCT and BarSB); only
          // these cases get a compression chord image.
          if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB
            && Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.HSCB_SB
            || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCT
            && Pos2Draw.ResultsHSCC.HSCC.BarSB)
          {
            Viewports[2].ZoomFit();

            // U0 is chosen per type, like hc and Y0 above.
            double U0 = Pos2Draw.HUC.U0[Linear.mm];
            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCT)
              U0 = Pos2Draw.ResultsHSCC.HSCC.LochRandAbstandDruckU;
            else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCBDSTV)
              U0 = Pos2Draw.ResultsHSCB.DSTV.e1;

            Point3D minDG = Viewports[2].WorldToScreen(new Point3D(
              0, hcol + 10, l2colmmDetail + U0 - 50));
            Point3D maxDG = Viewports[2].WorldToScreen(new Point3D(
              0, -50, l2colmmDetail + U0 + 100));
            // When the Druckgurtbezeichnung text contains the SB marker checked here, a wider
            // window starting at z -10 is used.
            if (Pos2Draw.ResultsHSCB.Druckgurtbezeichnung.Contains("EVNODOR-B SB"))
            {
              minDG = Viewports[2].WorldToScreen(new Point3D(
                0, hcol + 55, -10));
              maxDG = Viewports[2].WorldToScreen(new Point3D(
                0, -20, l2colmmDetail + U0 + 100));
            }

            // The zoom is set before the layers are swapped, because the projection above used the
            // fitted camera.
            Viewports[2].ZoomWindow(new System.Drawing.Point((int)minDG.X - Viewports[2].Location.X, Viewports[2].Location.Y - (int)minDG.Y),
              new System.Drawing.Point((int)maxDG.X - Viewports[2].Location.X, Viewports[2].Location.Y - (int)maxDG.Y));

            Layers["ZGurt_3D"].Visible = false;
            Layers["ZGurt2_3D"].Visible = false;
            
            Layers["DGurt_3D"].Visible = true;

            Layers["Dimension_HSCB"].Visible = false;
            Layers["Dimension_HSCB_DG"].Visible = true;

            Viewports[2].WriteToFileRaster(1f, image_DG, System.Drawing.Imaging.ImageFormat.Png, false, false);
          }

          // All layers are shown again, and then every dimension and detail layer used only for
          // captures is hidden, so normal drawing returns without them.
          foreach(var layer in Layers)
            layer.Visible = true;
          
          Layers["Dimension_HSCB"].Visible = false;
          Layers["Dimension_HSCC"].Visible = false;
          Layers["Dimension_HSCB_DG"].Visible = false;

          Layers["Dimension_FP"].Visible = false;
          Layers["Dimension_PP"].Visible = false;

          Layers[dimLayerDetailLeftIndex].Visible = false;
          Layers[dimLayerDetailTopIndex].Visible = false;

          // The sizes saved at the start are put back here.
          Viewports[1].Size = viewSize_Top;
          Viewports[2].Size = viewSize_Left;

          #endregion
#endregion
        }
        else
        {
#region // EVNODOR R
          // HSCR Images
          double hc = Pos2Draw.Geometry.Hc[Linear.mm];

          // Left / Detail Left
          Point3D min2 = Viewports[2].WorldToScreen(new Point3D(
            0, -Pos2Draw.Geometry.Lc[Linear.mm] * 0.7, l2colmmDetail + hc * 0.6));
          // Other types frame the side detail from Lc scaled by 0.7 to 1.2 in negative y; with Lc
          // 200 that is -140 to -240.
          Point3D max2 = Viewports[2].WorldToScreen(new Point3D(
            0, -Pos2Draw.Geometry.Lc[Linear.mm] * 1.2, l2colmmDetail + hc + 100));
          // HSCRR and HSCRRin use a window from A + 70 down to 0 in y, reaching 0.4 of hc above
          // l2colmmDetail.
          if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCRR
            || Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCRRin)
          {
            min2 = Viewports[2].WorldToScreen(new Point3D(
              0, Pos2Draw.Geometry.A[Linear.mm] + 70, l2colmmDetail));
            max2 = Viewports[2].WorldToScreen(new Point3D(
              0, 0, l2colmmDetail + hc * 0.4));
          }

          Viewports[2].ZoomWindow(new System.Drawing.Point((int)min2.X - Viewports[2].Location.X, 
            (Viewports[2].Location.Y - (int)min2.Y)),
              new System.Drawing.Point((int)max2.X - Viewports[2].Location.X, 
              (Viewports[2].Location.Y - (int)max2.Y)));
          string image_Detail_left = Path.Combine(projectPath2,
            "Pos_" + defName + "_" + uniqueNumber + "_LD.png");
          // The detail left dimensions are on only for this one capture.
          Layers[dimLayerDetailLeftIndex].Visible = true;
          Viewports[2].WriteToFileRaster(1f, image_Detail_left, System.Drawing.Imaging.ImageFormat.Png, false, false);
          Layers[dimLayerDetailLeftIndex].Visible = false;


          // Top / Detail Top
          Point3D min = Viewports[1].WorldToScreen(new Point3D(
            -80, -Pos2Draw.Geometry.Lc[Linear.mm] * 0.7, l2colmmDetail + hc));
          // The top detail window spans x from -80 to 0.55 of Bcol at height l2colmmDetail + hc.
          Point3D max = Viewports[1].WorldToScreen(new Point3D(
            Pos2Draw.Geometry.Bcol[Linear.mm] * 0.55, -Pos2Draw.Geometry.Lc[Linear.mm] * 1.2, l2colmmDetail + hc));
          // HSCRR uses 0.55 of Bc as its x extent, while HSCRRin below uses 0.2, a narrower
          // window.
          if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCRR)
          {
            min = Viewports[1].WorldToScreen(new Point3D(
              -20, Pos2Draw.Geometry.A[Linear.mm] + 70, l2colmmDetail));
            max = Viewports[1].WorldToScreen(new Point3D(
              Pos2Draw.Geometry.Bc[Linear.mm] * 0.55, 0, l2colmmDetail));
          }
          if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCRRin)
          {
            min = Viewports[1].WorldToScreen(new Point3D(
              -20, Pos2Draw.Geometry.A[Linear.mm] + 70, l2colmmDetail));
            max = Viewports[1].WorldToScreen(new Point3D(
              Pos2Draw.Geometry.Bc[Linear.mm] * 0.2, 0, l2colmmDetail));
          }

          // This uses the same X offset and viewport 0 height flip as the HSCB top capture.
          Viewports[1].ZoomWindow(new System.Drawing.Point((int)min.X - Viewports[1].Location.X, (Viewports[0].Size.Height - (int)min.Y)),
              new System.Drawing.Point((int)max.X - Viewports[1].Location.X,
              (Viewports[0].Size.Height - (int)max.Y)));
          string image_Detail_top = Path.Combine(projectPath2,
            "Pos_" + defName + "_" + uniqueNumber + "_TD.png");
          // The detail top layer is on only while the TD image is written.
          Layers[dimLayerDetailTopIndex].Visible = true;
          Viewports[1].WriteToFileRaster(1f, image_Detail_top, System.Drawing.Imaging.ImageFormat.Png, false, false);
          Layers[dimLayerDetailTopIndex].Visible = false;
#endregion
        }

        // Both viewports are fitted again after the captures so later drawing is not left on a
        // detail window.
        Viewports[1].ZoomFit();
        Viewports[2].ZoomFit();
      }
      catch (Exception)
      {
        // After any failure, the stored image path is set to the result: empty if the failure came
        // before the path was composed, otherwise the composed path.
        Pos2Draw.Geometry.ImagePath = result;
      }

      // Callers get the composed path whether or not every capture succeeded.
      return result;
    }
  }
}
