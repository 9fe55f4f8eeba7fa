/*
 * Rebuilds the Eyeshot scene of this viewport layout from Pos2Draw, either completely or only its
 * EVNODOR-tagged dimension entities. Rebuild3dModel first clears entities, blocks and viewport
 * labels and sets the hscc and hscb fields. It then runs a fixed sequence of builders for
 * geometry, reinforcement, bearing plate, stirrups, loads and dimensions, each gated by
 * ConstructiveSpec.ApplicationTyp. Last, it sets the cameras of three viewports and invalidates
 * the control. RedrawEVNODORDimensions is the lighter path that keeps the geometry and swaps only
 * the dimensions, and both methods return without change while Pos2Draw is null.
 */
using EVNODOR.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using EVNODOR.ViewModel;
using System.Resources;
using HDFrame.Measurement;
using devDept.Eyeshot.Translators;
using System.Drawing.Imaging;
using System.Data;
using System.Windows.Threading;
using Telerik.Windows.Controls;


namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : Model
    {
        /// <summary>
        /// Replaces only the EVNODOR dimensions; does nothing when Pos2Draw is null, and any exception
        /// is discarded.
        /// </summary>
        public void RedrawEVNODORDimensions()
        {
            try
            {
                if (Pos2Draw == null)
                    return;

                // Only entities tagged "EVNODORDim" are removed, leaving the model geometry in place;
                // the list is copied first so Entities is not modified while being enumerated.
                List<Entity> dimList = Entities.Where(x => (x.EntityData as string) == "EVNODORDim").ToList();
                dimList.ForEach(delegate(Entity e) { Entities.Remove(e); });
                CreateEVNODORDimensions();

            }
            catch (Exception ex)
            { 
            }

        }

        /// <summary>
        /// Throws away the whole scene and builds it again for the current ApplicationTyp. The null
        /// check runs before anything is cleared, so a null Pos2Draw leaves the previous scene on
        /// screen.
        /// </summary>
        public void Rebuild3dModel()
        {
            try
            {
                if (Pos2Draw == null)
                    return;

                // Entities and blocks are emptied so nothing from the previous rebuild or
                // application type survives into the new scene.
                Entities.Clear();
                Blocks.Clear();

                // Labels are held by each Viewport rather than by the model, so every viewport is
                // cleared in turn.
                foreach (Viewport vp in Viewports)
                    vp.Labels.Clear();
                // userSel is read once and used only by the COL_HSCB result check below.
                string userSel = Pos2Draw.UserSelection;

                // hscc is kept only for SOL with a non-empty SolutionName and
                // AnzahlSchraubenGesamt. Every other case resets it to null, so a result from an
                // earlier rebuild is not reused.
                if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.SOL) && (Pos2Draw.ResultsHSCC != null) && (Pos2Draw.ResultsHSCC.SolutionName != "") && 
                    (Pos2Draw.ResultsHSCC.HSCC.AnzahlSchraubenGesamt != ""))
                    hscc = Pos2Draw.ResultsHSCC.HSCC;
                else
                    hscc = null;

                // COL_HSCB also needs a non-empty user selection while COL_HUC does not, and both
                // need a nonzero Durchmesser; otherwise hscb is cleared.
                if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_HSCB) && (Pos2Draw.ResultsHSCB != null) && (userSel != "") && (Pos2Draw.ResultsHSCB.HSCB.Durchmesser != 0))
                    hscb = Pos2Draw.ResultsHSCB.HSCB;
                else if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_HUC) && (Pos2Draw.ResultsHSCB != null) && (Pos2Draw.ResultsHSCB.HSCB.Durchmesser != 0))
                    hscb = Pos2Draw.ResultsHSCB.HSCB;
                else
                    hscb = null;


                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_HSCC)
                {
                    // Must precede CreateColumnandCorbel and CreateEVNODOR, which run later for this
                    // type.
                    Pos2Draw.EVNODORAnchor = Pos2Draw.Results.VHSCAnchor;
                }
                    

                // The final else covers COL_HSCB, SOL, COL_HUC and any other type, all of which
                // get CreateColumnHUC.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_HSCC)
                    CreateColumnandCorbel();
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_FRC)
                    CreateFrameCorner();
                else if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BEAM_HSCC) || (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WALL_HSCC))
                    CreateBeamSlapSupport();
                else
                    CreateColumnHUC();

                // CreateEVNODOR runs here for every type except COL_HSCC, COL_HSCB, SOL and COL_HUC;
                // COL_HSCC gets it further down, after the bearing plate, so each type calls it at
                // most once.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.COL_HSCC &&
                Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.COL_HSCB && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.SOL &&
                Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.COL_HUC)
                    CreateEVNODOR();

                // Reinforcement is built for every type except the beam and wall supports.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.BEAM_HSCC && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.WALL_HSCC)
                    CreateColumndReinforcement();

                // This leaves CreateLagerPlatte to COL_HSCC, BEAM_HSCC, WALL_HSCC and any type not
                // excluded here.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.COL_FRC && 
                Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.COL_HSCB && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.SOL &&
                Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.COL_HUC)
                    CreateLagerPlatte();

                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_HSCC)
                    CreateEVNODOR();

                // Stirrups are skipped for the same three types that reach CreateColumnHUC by name
                // above.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.COL_HSCB && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.SOL 
                    && Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.COL_HUC)
                    CreateCorbelStirrups();



                // Each type draws its own set of named loads, and COL_HSCC and SOL share the same
                // two.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_HSCC)
                {
                    RedrawLoad3dModel("Fed");
                    RedrawLoad3dModel("Hed");
                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_FRC)
                {
                    RedrawLoad3dModel("Ned,col");
                    RedrawLoad3dModel("Ved,col,o");
                }
                else if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BEAM_HSCC) ||
                    (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WALL_HSCC))
                {
                    RedrawLoad3dModel("Ved");
                    // Ned is drawn only when its N component exceeds 0.01 in magnitude. For
                    // example, 0.005 or -0.008 draws nothing, while -0.02 draws it.
                    if (Math.Abs(Pos2Draw.DesignLoad.Ned[Pointload.N]) > 0.01)
                    {
                        RedrawLoad3dModel("Ned");
                    }

                    RedrawLoad3dModel("Ped");

                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_HSCB)
                {
                    RedrawLoad3dModel("Ned");
                    RedrawLoad3dModel("Ved");
                    RedrawLoad3dModel("Med");
                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.SOL)
                {
                    RedrawLoad3dModel("Fed");
                    RedrawLoad3dModel("Hed");
                }
                else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_HUC)
                {
                    RedrawLoad3dModel("Ved");
                    RedrawLoad3dModel("Med");
                }

                // Dimensions are created for every type, after all geometry and loads are in
                // place.
                CreateDimensions();

                // The negated condition reduces to ApplicationTyp being COL_HSCB, SOL or COL_HUC.
                // For example, COL_FRC matches none of these and takes the trimetric branch. Both
                // branches index Viewports[0] to [2], so the layout must hold at least three
                // viewports.
                if (!((Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.COL_HSCB) && (Pos2Draw.ConstructiveSpec.ApplicationTyp != EApplicationTyp.SOL)) || 
                    (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.COL_HUC))
                {
                    Viewports[0].SetView(devDept.Eyeshot.viewType.Axonometric);
                    Viewports[1].SetView(devDept.Eyeshot.viewType.Top);
                    Viewports[2].SetView(devDept.Eyeshot.viewType.Right);

                    // InitialView is set to match, so returning to the initial view restores this
                    // camera rather than a default one.
                    Viewports[0].InitialView = viewType.Axonometric;
                }
                else
                {
                    Viewports[0].SetView(devDept.Eyeshot.viewType.Trimetric);
                    Viewports[1].SetView(devDept.Eyeshot.viewType.Bottom);
                    // The bottom view is turned 90 degrees about Z before ZoomFit(70) is applied,
                    // so the fit is computed on the rotated camera.
                    Viewports[1].RotateCamera(Vector3D.AxisZ, 90.0);
                    Viewports[1].ZoomFit(70);
                    Viewports[2].SetView(devDept.Eyeshot.viewType.Right);

                    Viewports[0].InitialView = viewType.Trimetric;
                }

                // Requests a repaint so the rebuilt entities and cameras become visible.
                Invalidate();

            }
            catch (Exception ex)
            {
                // Unlike RedrawEVNODORDimensions, which discards exceptions, this method passes
                // them on to the caller.
                throw ex;
            }
        }

    }
}
