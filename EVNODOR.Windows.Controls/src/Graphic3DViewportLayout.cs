/*
 * Drives a three-viewport 3D layout from a shared view model: a large viewport on the left and two
 * stacked ones on the right, with one set of entities, labels and layers shared by all three. View
 * model property changes arrive in OnViewModelPropertyChanged, which copies the model's Position
 * into Pos2Draw and then either rebuilds the whole scene or redraws only the parts tied to that
 * property. Mouse handlers go the other way: hovering picks a dimension, label, load mesh, edge or
 * connection bar and remembers it in a field, a left-button release opens an editor and writes the
 * result back to the model, and a double-click removes or adds connection bars. GetDefaultImage
 * temporarily resizes the right-hand viewports and toggles layers to write PNG snapshots, and
 * DrawViewport sets layer visibility per viewport just before each one draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using EVNODOR.ViewModel;
using Point = System.Windows.Point;
using System.Windows;
using System.Windows.Controls;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using devDept.Graphics;
using EVNODOR.Contracts;
using EVNODOR.Windows.Commands;
using HDFrame.Measurement;
using EVNODOR.ViewModel.Resources;
using HDFrame.WPF.Controlls;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// Holds the hover state that links OnMouseMove to OnMouseLeftButtonUp and OnDoubleClick. A
    /// hover stores the picked object in a field, and the click handlers act only while that object
    /// is still selected.
    /// </summary>
    public class Graphic3DViewportLayout : Graphic3DViewportLayoutBase
    {
        #region Private properties
        /// <summary>
        /// Dimension picked by the last hover. The field is not cleared when the mouse moves away,
        /// so the click handler checks its Selected flag, which the hover handler resets, before it
        /// opens an editor.
        /// </summary>
        private Dimension dimToEdit;
        /// <summary>
        /// Load label picked by the last hover. The click handler edits it only while its Selected
        /// flag is set.
        /// </summary>
        private devDept.Eyeshot.Labels.Label labToEdit;
        /// <summary>
        /// Load arrow mesh tagged "Fed", "Hed" or "Ned" under the mouse. A left click flips the
        /// sign of that load, and the field is set to null after the click and whenever nothing is
        /// hovered.
        /// </summary>
        private Mesh loadToEdit;
        /// <summary>
        /// Column edge path under the mouse. It stays selected until the hover moves to empty space
        /// or to an entity that no branch handles.
        /// </summary>
        private LinearPath nearestEdge;
        /// <summary>
        /// All entities that share the hovered "EVNODOR_B_Connection_" tag. A double-click removes
        /// the selected ones.
        /// </summary>
        private List<Entity> hscbBars;
        /// <summary>
        /// All entities that share the hovered "EVNODOR_B_Mark_" tag. A double-click places a new
        /// connection bar at each selected one.
        /// </summary>
        private List<Entity> hscbMarks;
        /// <summary>
        /// Screen position next to the cursor, updated on every mouse move. It sets where the
        /// DimEditor dialog opens on the next click.
        /// </summary>
        private Point wLocation;
        /// <summary>
        /// One tooltip, created once, reused for every hover hint and closed at the start of each
        /// handled mouse move.
        /// </summary>
        private System.Windows.Controls.ToolTip tip;
        #endregion
        /// <summary>
        /// Created at field initialization so that the constructor body can read model.Position
        /// before anything else runs.
        /// </summary>
        public GraphicPane3DViewModel model = new GraphicPane3DViewModel();
        public Graphic3DViewportLayout()
        {
            // Pos2Draw has to hold the current position before the first property change arrives,
            // because several handler branches read it without refreshing it.
            this.Pos2Draw = model.Position;
            model.PropertyChanged += OnViewModelPropertyChanged;

            // The culture-change command is static, so this instance stays subscribed for as long
            // as the command object lives.
            CommandProvider.cmdCultureChange.Executed += OnCultureChanged;
            this.tip = new System.Windows.Controls.ToolTip(); // tooltip

        }

        /// <summary>
        /// Splits the control so that viewport 0 takes about 60% of the width at full height, and
        /// viewports 1 and 2 share the rest, stacked one above the other with ViewportsGap between
        /// all of them.
        /// </summary>
        public override void UpdateViewportsSizeAndLocation()
        {
            // Example with width 1000, height 800 and gap 10: xWidth = (int)(600 - 5) = 595,
            // xWidth1 = 1000 - 595 - 10 = 395, and xHeight = xHeight1 = (int)(400 - 5) = 395.
            var xWidth = (int)(System.Math.Floor(0.6 * this.Size.Width) - this.ViewportsGap / 2.0);
            var xWidth1 = this.Size.Width - xWidth - this.ViewportsGap;
            // Both right-hand heights use the same formula, so any odd pixel left over after the
            // gap is lost to truncation and not given to either viewport.
            var xHeight = (int)(this.Size.Height / 2.0 - this.ViewportsGap / 2.0);
            var xHeight1 = (int)(this.Size.Height / 2.0 - this.ViewportsGap / 2.0);

            // Viewport 0 keeps its location. Only its size changes, to the left column at full
            // control height.
            this.Viewports[0].Size = new System.Drawing.Size(xWidth, this.Size.Height);
            this.Viewports[1].Size = new System.Drawing.Size(xWidth1, xHeight);
            this.Viewports[2].Size = new System.Drawing.Size(xWidth1, xHeight1);
            // Continuing the example: viewport 1 sits at (605, 0) and viewport 2 at (605, 405).
            this.Viewports[1].Location = new System.Drawing.Point(xWidth + this.ViewportsGap, 0);
            this.Viewports[2].Location = new System.Drawing.Point(xWidth + this.ViewportsGap, xHeight + this.ViewportsGap);
        }

        /// <summary>
        /// Has to run after the toolbars exist, because it indexes buttons by position: button 8 on
        /// viewport 0, and button 6 on viewports 1 and 2.
        /// </summary>
        public void setCalcButtonBinding()
        {
            // OneWay binding, so the buttons follow CalcEnabled on the view model and never write
            // it back.
            var calcBinding = new Binding
            {
                Source = model,
                Path = new PropertyPath("CalcEnabled"),
                Mode = BindingMode.OneWay
            };
            // If the toolbar layout changes, these fixed button indexes have to be updated or the
            // binding lands on the wrong button.
            Viewports[0].ToolBars[0].Buttons[8].SetBinding(ToolBarButton.EnabledProperty, calcBinding);
            Viewports[1].ToolBars[0].Buttons[6].SetBinding(ToolBarButton.EnabledProperty, calcBinding);
            Viewports[2].ToolBars[0].Buttons[6].SetBinding(ToolBarButton.EnabledProperty, calcBinding);
        }

        /// <summary>
        /// Refreshes only the tooltips of buttons 7 and 8 on viewport 0 from the view model's
        /// localized labels. Other button texts are not touched here.
        /// </summary>
        private void OnCultureChanged(object sender, System.Globalization.CultureInfo newCulture, System.Globalization.CultureInfo oldCulture)
        {
            // The label text is read from the model at the moment of the change, so it depends on
            // the model already returning text in the new culture.
            Viewports[0].ToolBars[0].Buttons[7].ToolTipText = model.Apply_label;
            Viewports[0].ToolBars[0].Buttons[8].ToolTipText = model.Calculate_label;
        }

        /// <summary>
        /// Routes each view model property name to the smallest redraw that keeps the scene
        /// consistent. Names not listed here are ignored.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Most branches first copy model.Position into Pos2Draw. The load branches (PD, FED,
            // HED, NED, MED, VED) and the focus branches do not, so they act on whatever position
            // was last copied.
            switch (e.PropertyName)
            {
                // A new model replaces all geometry, so the position is reloaded and the scene
                // rebuilt from scratch.
                case "IModel":
                    this.Pos2Draw = model.Position;
                    this.Rebuild3dModel();
                    break;
                case "BCOL":
                case "HCOL":
                case "L1COL":
                case "L2COL":
                case "LC":
                case "BC":
                case "HC":
                
                case "BP":
                case "HP":
                case "TP":
                case "EVNODOR":
                case "LSC":
                case "TJ":
                case "RJ":
                case "UJ":
                case "CORBELTYPE":
                case "ISDOUBLECORBEL":
                case "USEELASTOMERLAGER":
                case "RC":
                case "ZuggurtPts":
                    // Geometry and type changes move almost every part, so these names all take a
                    // full rebuild.
                    this.Pos2Draw = model.Position;
                    this.Rebuild3dModel();
                    break;
                case "APPLICATIONTYP":
                case "DSTVTYP":
                    this.Pos2Draw = model.Position;
                    this.Rebuild3dModel();
                    break;
                // Bearing plate sizes need only the plate, its dimensions and, for BSINGLECOL or
                // BDOUBLECOL, the Ved load arrow redrawn.
                case "AL":
                case "BL":
                case "DL":
                    // Pos2Draw is refreshed first because the application type check below reads
                    // it.
                    this.Pos2Draw = model.Position;
                    this.RedrawLagerPlatte();
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BSINGLECOL ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BDOUBLECOL)
                        this.RedrawLoad3dModel("Ved");
                    this.RedrawDimensions();
                    break;
                case "A":
                case "AL2":
                    this.Pos2Draw = model.Position;
                    this.Rebuild3dModel();
                    break;
                // Changing AC moves the plate together with the Fed and Hed loads, its own
                // dimension, the connection parts and the stirrups. The rest of the scene stays as
                // it is.
                case "AC":
                    this.Pos2Draw = model.Position;
                    this.RedrawLagerPlatte();
                    this.RedrawLoad3dModel("Fed");
                    this.RedrawLoad3dModel("Hed");
                    this.RedrawDimensionAC();
                    this.RebuildEVNODOR();
                    this.RebuildCorbelStirrups();
                    break;
                // For RCCOL and HSCC the reinforcement inputs change the whole drawing. For the
                // other types only the column reinforcement, the connection parts and the stirrups
                // are redrawn.
                case "CNOM":
                case "DCR":
                case "DSW":
                case "COLRECOUNT1":
                case "COLRECOUNT2":
                case "SW":
                case "E1":
                    this.Pos2Draw = model.Position;
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.RCCOL ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                    {
                        this.Rebuild3dModel();
                    }
                    else
                    {
                        this.RedrawColumndReinforcement();
                        this.RebuildEVNODOR();
                        this.RebuildCorbelStirrups();
                    }
                    break;
                // These inputs affect only the connection parts and the corbel stirrups.
                case "DA":
                case "HSCHEAD":
                case "HSCLAYER":
                    this.Pos2Draw = model.Position;
                    this.RebuildEVNODOR();
                    this.RebuildCorbelStirrups();
                    break;
                // The load branches redraw the arrow whose tag matches the label names used in
                // OnMouseLeftButtonUp, for example "Ped", "Fed" or "Ned,col".
                case "PD":
                    this.RedrawLoad3dModel("Ped");
                    break;
                // Fed and Hed also change the connection parts, so those are rebuilt after the
                // arrow.
                case "FED":
                    this.RedrawLoad3dModel("Fed");
                    this.RebuildEVNODOR();
                    this.RebuildCorbelStirrups();
                    break;
                case "HED":
                    this.RedrawLoad3dModel("Hed");
                    this.RebuildEVNODOR();
                    this.RebuildCorbelStirrups();
                    break;
                // RCCOL and HSCC draw the axial load under the tag "Ned". The other types use
                // "Ned,col" and also rebuild the connection parts and stirrups.
                case "NED":
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.RCCOL||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                    {
                        this.RedrawLoad3dModel("Ned");
                    }
                    else
                    {
                        this.RedrawLoad3dModel("Ned,col");
                        this.RebuildEVNODOR();
                        this.RebuildCorbelStirrups();
                    }
                    break;
                // Med is drawn only for RCCOL. For other types a MED change has no visible effect
                // here.
                case "MED":
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.RCCOL)
                    {
                        this.RedrawLoad3dModel("Med");
                    }
                    break;
                // HSCB uses the tag "Ved,col,o" and every other type uses "Ved". The label editor
                // treats both tags as VED.
                case "VED":
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB)
                    {
                        this.RedrawLoad3dModel("Ved,col,o");
                    }
                    else
                    {
                        this.RedrawLoad3dModel("Ved");
                    }
                    break;
                // New results replace the whole drawing for HSCC, RCCOL and DSTVFile. The other
                // types redraw only the result-dependent parts: connection parts, stirrups, column
                // reinforcement and their dimensions.
                case "RESULTS":
                case "CALCULATED":
                case "SELECTEDRESULTITEM":
                    this.Pos2Draw = model.Position;
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.RCCOL ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTVFile)
                        this.Rebuild3dModel();
                    else
                    {
                        this.RebuildEVNODOR();
                        this.RebuildCorbelStirrups();
                        this.RedrawColumndReinforcement();
                        this.RedrawEVNODORDimensions();
                    }
                    break;
                // Focus names map to dimension names by dropping the "FOCUSED_" prefix, so every
                // name here needs a NamedLinearDim whose NameProp matches the rest of the name.
                case "FOCUSED_HCOL":
                case "FOCUSED_BCOL":
                case "FOCUSED_BC":
                case "FOCUSED_HC":
                case "FOCUSED_LC":
                case "FOCUSED_EVNODOR":
                case "FOCUSED_LSC":
                case "FOCUSED_AC":
                case "FOCUSED_AL":
                case "FOCUSED_BL":
                case "FOCUSED_DL":
                case "FOCUSED_L1COL":
                case "FOCUSED_L2COL":
                case "FOCUSED_A":
                case "FOCUSED_AL2":
                    // Every case label in this group is longer than 8 characters and starts with
                    // "FOCUSED_", so Substring(0, 8) cannot throw. Example: "FOCUSED_AL2" becomes
                    // "AL2".
                    string name = e.PropertyName;
                    if (name.Substring(0, 8) == "FOCUSED_") name = name.Substring(8);
                    this.HighlightFocusedDim(name);
                    break;
                // The RC input has no dimension of its own. It is shown on the "BCLeft" dimension,
                // which is also the one whose edit writes RC in OnMouseLeftButtonUp.
                case "FOCUSED_RC":
                    this.HighlightFocusedDim("BCLeft");
                    break;
            }
        }

        /// <summary>
        /// Selects every NamedLinearDim whose NameProp equals name. Several dimensions can share a
        /// name, for example one per viewport, and all of them light up.
        /// </summary>
        protected void HighlightFocusedDim(string name)
        {
            // The earlier selection is cleared first, so focusing a field with no matching
            // dimension leaves nothing highlighted.
            this.Entities.ClearSelection();
            // Only NamedLinearDim entities are considered. Other entities are never selected by
            // this method.
            List<Entity> entList = this.Entities.Where(x => x is NamedLinearDim && (x as NamedLinearDim).NameProp == name).ToList();
            if (entList.Count > 0)
            {
                foreach (var ent in entList) ent.Selected = true;
            }
            // Redraws even when nothing matched, so the cleared highlight disappears from the
            // screen.
            this.Invalidate();
        }



        /// <summary>
        /// Writes a set of PNG snapshots of viewports 1 and 2 and returns the base image path,
        /// which is also stored in Pos2Draw.Geometry.ImagePath. Each file name adds a suffix such
        /// as "_Top" or "_PP" to that base. The method changes viewport sizes, views and layer
        /// visibility along the way, and the finally block puts sizes, icons, labels and layers
        /// back to their normal state.
        /// </summary>
        public string GetDefaultImage()
        {
            // Stays empty if an exception occurs before the path is built, and the caller then
            // gets an empty string.
            string imgPath = "";
            // The live sizes are saved so that the finally block can restore the on-screen layout
            // after the temporary 300x300 and 400x350 sizes.
            System.Drawing.Size backupSize = Viewports[1].Size, backupsizeHSCC = Viewports[2].Size;
            try
            {

                // HSCB, HSCC and DSTV are shown from the top in viewport 1. The other types use
                // the right view turned 90 degrees about Z.
                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
                {
                    Viewports[1].Size = new System.Drawing.Size(300, 300);
                    Viewports[1].SetView(viewType.Top);
                    Viewports[1].ZoomFit();
                    Viewports[1].CoordinateSystemIcon.Visible = false;
                    Viewports[1].Invalidate();
                }
                else
                {
                    Viewports[1].Size = new System.Drawing.Size(300, 300);
                    Viewports[1].SetView(viewType.Right);
                    // The rotation is applied after SetView and before ZoomFit, so the fit is
                    // computed for the rotated camera.
                    Viewports[1].RotateCamera(Vector3D.AxisZ, 90, false);
                    Viewports[1].ZoomFit();
                    Viewports[1].CoordinateSystemIcon.Visible = false;
                    Viewports[1].Invalidate();
                }

                // Viewport 2 always uses the left view, and its labels are hidden for the overview
                // shots. The finally block shows the labels again.
                Viewports[2].Size = new System.Drawing.Size(300, 300);
                Viewports[2].SetView(viewType.Left);
                Viewports[2].ZoomFit();
                Viewports[2].CoordinateSystemIcon.Visible = false;
                Viewports[2].ShowLabels = false;
                Viewports[2].Invalidate();

                // The directory is created if it does not exist, so writing files below does not
                // fail on a missing folder.
                var directory = GetImagePath;
                if (!System.IO.Directory.Exists(directory))
                    System.IO.Directory.CreateDirectory(directory);

                // Each character that Windows forbids in file names becomes '_'. Example: "A/B:1"
                // becomes "A_B_1".
                string name = Pos2Draw.Name;
                name = name.Replace('\\', '_');
                name = name.Replace('/', '_');
                name = name.Replace(':', '_');
                name = name.Replace('*', '_');
                name = name.Replace('?', '_');
                name = name.Replace('"', '_');
                name = name.Replace('<', '_');
                name = name.Replace('>', '_');
                name = name.Replace('|', '_');
                // Tick count of the current time. It makes repeated exports of the same position
                // produce different file names.
                string timestamp = DateTime.Now.Ticks.ToString();

                // Example base path: "<dir>\Pos_A_B_1_<ticks>.png". The shots written below use
                // the same stem with a suffix.
                imgPath = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + ".png");

                // Stored before any file is written, so the model already holds the path even if a
                // later write throws.
                Pos2Draw.Geometry.ImagePath = imgPath;

                // The overview shots are taken at 400x350. The views were fitted at 300x300 above,
                // and the resize happens without another ZoomFit.
                Viewports[1].Size = new System.Drawing.Size(400, 350);
                Viewports[2].Size = new System.Drawing.Size(400, 350);

                // Overview images: "_Top" comes from viewport 1 and "_Left" from viewport 2.
                string eingd_ps_image_path = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + "_Top.png");
                Viewports[1].WriteToFileRaster(1, eingd_ps_image_path, System.Drawing.Imaging.ImageFormat.Png, false);
                string eingd_vs_image_path = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + "_Left.png");
                Viewports[2].WriteToFileRaster(1, eingd_vs_image_path, System.Drawing.Imaging.ImageFormat.Png, false);

                string eingd_dpp_image_path = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + "_PP.png");
                string eingd_dfp_image_path = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + "_FP.png");
                string eingd_dzg_image_path = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + "_ZG.png");
                string eingd_ddg_image_path = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + "_DG.png");
                string eingd_dhscc_image_path = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + "_HSCC.png");

                // Both lengths are read in millimetres from the position geometry.
                double lc = Pos2Draw.Geometry.L1col[Linear.mm], lsc = Pos2Draw.Geometry.L2col[Linear.mm];
                double minlscval = 250;
                double focuslcval = lsc, focuslscval = lc;
                // focuslcval is the Z offset used for the detail windows. It is L2col when that
                // lies in 0..250, and 250 otherwise. Example: L2col 180 gives 180, while L2col 400
                // or -1 gives 250.
                if (lsc < 0 || lsc > minlscval) focuslcval = minlscval;
                if (lc < 0 || lc > minlscval) focuslscval = minlscval;

                if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC ||
                    Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
                {
                    // Corbel height for the detail windows. HSCC takes it from the HSCC result and
                    // DSTV from the DSTV result, and the other types keep the geometry value.
                    double hc = Pos2Draw.Geometry.Hc[Linear.mm];

                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                        hc = Pos2Draw.ResultsHSCC.HSCC.KonsolHoehe;
                    else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
                        hc = Pos2Draw.ResultsHSCB.DSTV.Hc;

                    var bc = Pos2Draw.Geometry.Bcol[Linear.mm];
                    var hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
                    // e1 is the edge distance used to place the tension-bar window. HSCC and DSTV
                    // take it from their results, and DSTV picks e4 or e3 depending on the DSTV
                    // type.
                    var e1 = Pos2Draw.HUC.Y0[Linear.mm];

                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                        e1 = Pos2Draw.ResultsHSCC.HSCC.LochRandAbstandZugY0;
                    else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
                        e1 = Pos2Draw.HUC.DstvTyp == EDSTVTyp.HC_S || Pos2Draw.HUC.DstvTyp == EDSTVTyp.HC_S_EVNODOR
                            ? Pos2Draw.ResultsHSCB.DSTV.e4
                            : Pos2Draw.ResultsHSCB.DSTV.e3;

                    // Every layer is hidden first, so each detail shot shows only the layers
                    // switched on for it.
                    foreach (var lay in Layers) lay.Visible = false;
                    Layers["PP_3D"].Visible = true;
                    Layers["Dimension_FP"].Visible = false;
                    Layers["Dimension_PP"].Visible = true;
                    Layers[dimLayerDetailTopIndex].Visible = true;

                    // The window corners are given in world coordinates and turned into screen
                    // points. X is made relative to viewport 1's left edge, and Y is flipped
                    // against viewport 0's height because all viewports share the control's full
                    // height.
                    Point3D ps_1 = Viewports[1].WorldToScreen(new Point3D(-100, -100, focuslcval - 50));
                    Point3D ps_2 = Viewports[1].WorldToScreen(new Point3D(bc + 100, -100, focuslcval + hc + 120));
                    // Zooms viewport 1 to the window, 100 mm around the column width and from 50
                    // below to 120 above the corbel, before the "_PP" shot.
                    Viewports[1].ZoomWindow(new System.Drawing.Point((int)ps_1.X - Viewports[1].Location.X, Viewports[0].Size.Height - (int)ps_1.Y),
                                            new System.Drawing.Point((int)ps_2.X - Viewports[1].Location.X, Viewports[0].Size.Height - (int)ps_2.Y));
                    // "_PP" shot: PP_3D with its dimensions and the detail top dimensions.
                    Viewports[1].WriteToFileRaster(1, eingd_dpp_image_path, System.Drawing.Imaging.ImageFormat.Png, false);

                    // Same camera, with the layers swapped to FP_3D, HSCC_3D and the FP
                    // dimensions, for the "_FP" shot.
                    Layers["PP_3D"].Visible = false;
                    Layers["Dimension_PP"].Visible = false;
                    Layers["FP_3D"].Visible = true;
                    Layers["HSCC_3D"].Visible = true;
                    Layers["Dimension_FP"].Visible = true;
                    Viewports[1].WriteToFileRaster(1, eingd_dfp_image_path, System.Drawing.Imaging.ImageFormat.Png, false);

                    // From here on the shots come from viewport 2 and use the left detail
                    // dimension layer.
                    Layers[dimLayerDetailTopIndex].Visible = false;
                    Layers["Dimension_FP"].Visible = false;
                    Layers["Dimension_HSCC"].Visible = true;
                    Layers[dimLayerDetailLeftIndex].Visible = true;
                    // The "_HSCC" shot is written only for HSCC when a solution name is set. The
                    // window spans the corbel length plus 120.
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC && Pos2Draw.ResultsHSCC.SolutionName != "")
                    {
                        ps_1 = Viewports[2].WorldToScreen(new Point3D(0, 10, focuslcval - 10));
                        ps_2 = Viewports[2].WorldToScreen(new Point3D(0, -Pos2Draw.ResultsHSCC.HSCC.KonsolLaenge - 120, focuslcval + hc + 120));
                        Viewports[2].ZoomWindow(new System.Drawing.Point((int)ps_1.X - Viewports[2].Location.X, Viewports[2].Location.Y - (int)ps_1.Y),
                                                new System.Drawing.Point((int)ps_2.X - Viewports[2].Location.X, Viewports[2].Location.Y - (int)ps_2.Y));
                        Viewports[2].WriteToFileRaster(1, eingd_dhscc_image_path, System.Drawing.Imaging.ImageFormat.Png, false);
                    }

                    // The layers for the "_ZG" shot: tension bars, HSCB parts and the HSCB
                    // dimensions.
                    Layers["Dimension_HSCC"].Visible = false;
                    Layers["FP_3D"].Visible = false;
                    Layers["HSCC_3D"].Visible = false;
                    Layers["ZGurt_3D"].Visible = true;
                    Layers["HSCB_3D"].Visible = true;
                    Layers["Dimension_HSCB"].Visible = true;
                    // ZoomFit first, so the screen conversion below starts from a known camera and
                    // not from the HSCC window.
                    Viewports[2].ZoomFit();
                    // For SB types the window extends down by the bar length (TatStablaengeSBY)
                    // plus 50, but never below Z -5. Other types use a fixed window from 60 below
                    // to 100 above the bar level.
                    if ((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV ) &&
                        Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_Typ_SB)
                    {
                        ps_1 = Viewports[2].WorldToScreen(new Point3D(0, hcol, System.Math.Max(focuslcval + hc - e1 - Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBY - 50, -5)));
                        ps_2 = Viewports[2].WorldToScreen(new Point3D(0, 0, focuslcval + hc - e1 + 100));
                    }
                    else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC && Pos2Draw.ResultsHSCC.HSCC.BarSB)
                    {
                        ps_1 = Viewports[2].WorldToScreen(new Point3D(0, hcol + 30, System.Math.Max(focuslcval + hc - e1 - Pos2Draw.ResultsHSCC.VHSCBPFVAL.TatStablaengeSBY - 50, -5)));
                        ps_2 = Viewports[2].WorldToScreen(new Point3D(0, 0, focuslcval + hc - e1 + 100));
                    }
                    else
                    {
                        ps_1 = Viewports[2].WorldToScreen(new Point3D(0, hcol, focuslcval + hc - e1 - 60));
                        ps_2 = Viewports[2].WorldToScreen(new Point3D(0, 0, focuslcval + hc - e1 + 100));
                    }

                    // Viewport 2's location is subtracted from X, and its Y location serves as the
                    // flip base for Y.
                    var pt1 = new System.Drawing.Point((int)ps_1.X - Viewports[2].Location.X, Viewports[2].Location.Y - (int)ps_1.Y);
                    var pt2 = new System.Drawing.Point((int)ps_2.X - Viewports[2].Location.X, Viewports[2].Location.Y - (int)ps_2.Y);
                    // Negative corners are clamped to 0, so a window that starts off-screen begins
                    // at the viewport's edge.
                    pt1.X = System.Math.Max(0, pt1.X);
                    pt1.Y = System.Math.Max(0, pt1.Y);
                    Viewports[2].ZoomWindow(pt1, pt2);
                    Viewports[2].WriteToFileRaster(1, eingd_dzg_image_path, System.Drawing.Imaging.ImageFormat.Png, false);

                    // The compression-bar "_DG" shot is written only for SB bar types: HSCB or
                    // DSTV with EVNODOR_Typ_SB, or HSCC with BarSB.
                    if (((Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV ) &&
                        Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_Typ_SB) || 
                        (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC && Pos2Draw.ResultsHSCC.HSCC.BarSB))
                    {
                        Viewports[2].ZoomFit();
                        // e4 is the compression-side edge distance. HSCC and DSTV take it from
                        // their results, and every other type keeps HUC.U0.
                        var e4 = Pos2Draw.HUC.U0[Linear.mm];
                        if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                            e4 = Pos2Draw.ResultsHSCC.HSCC.LochRandAbstandDruckU;
                        else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
                            e4 = Pos2Draw.ResultsHSCB.DSTV.e1;

                        ps_1 = Viewports[2].WorldToScreen(new Point3D(0, hcol + 10, focuslcval + e4 - 50));
                        ps_2 = Viewports[2].WorldToScreen(new Point3D(0, -50, focuslcval + e4 + 80));
                        // When the compression bar is named "EVNODOR-B SB", the window runs from Z -10
                        // up past e4 so the whole bar fits.
                        if (Pos2Draw.ResultsHSCB.Druckgurtbezeichnung.Contains("EVNODOR-B SB") ||
                            Pos2Draw.ResultsHSCC.Druckgurtbezeichnung.Contains("EVNODOR-B SB"))
                        {
                            ps_1 = Viewports[2].WorldToScreen(new Point3D(0, hcol + 55, -10));
                            ps_2 = Viewports[2].WorldToScreen(new Point3D(0, -20, focuslcval + e4 + 100));
                        }
                        // Both corners are converted with the same location offsets as the other
                        // viewport 2 windows.
                        int x_min = Viewports[2].Location.X;
                        int y_min = Viewports[2].Location.Y;
                        Viewports[2].ZoomWindow(new System.Drawing.Point((int)ps_1.X - x_min, y_min - (int)ps_1.Y),
                            new System.Drawing.Point((int)ps_2.X - x_min, y_min - (int)ps_2.Y));
                        // Tension-bar layers are hidden and the compression-bar layer with its own
                        // dimension set is shown for the "_DG" shot.
                        Layers["ZGurt_3D"].Visible = false;
                        Layers["ZGurt2_3D"].Visible = false;
                        Layers["DGurt_3D"].Visible = true;
                        Layers["Dimension_HSCB"].Visible = false;
                        Layers["Dimension_HSCB_DG"].Visible = true;
                        Viewports[2].WriteToFileRaster(1, eingd_ddg_image_path, System.Drawing.Imaging.ImageFormat.Png, false);
                    }

                    // Layers go back to the on-screen default (everything visible except the
                    // export-only dimension layers) before the sizes are restored. The finally
                    // block repeats this.
                    foreach (var lay in Layers) lay.Visible = true;
                    Layers["Dimension_HSCB"].Visible = false;
                    Layers["Dimension_HSCC"].Visible = false;
                    Layers["Dimension_HSCB_DG"].Visible = false;
                    Layers["Dimension_FP"].Visible = false;
                    Layers["Dimension_PP"].Visible = false;
                    Layers[dimLayerDetailLeftIndex].Visible = false;
                    Layers[dimLayerDetailTopIndex].Visible = false;
                    Viewports[1].Size = backupSize;
                    Viewports[2].Size = backupsizeHSCC;
                }
                else
                {
                    // Types other than HSCB, HSCC and DSTV write a left detail "_LD" and a top
                    // detail "_TD" around the corbel tip at 0.7 to 1.2 times Lc.
                    double hc = Pos2Draw.Geometry.Hc[Linear.mm];
                    Point3D vs_1 = Viewports[2].WorldToScreen(new Point3D(0, -Pos2Draw.Geometry.Lc[Linear.mm] * 0.7, focuslcval + hc * 0.6));
                    Point3D vs_2 = Viewports[2].WorldToScreen(new Point3D(0, -Pos2Draw.Geometry.Lc[Linear.mm] * 1.2, focuslcval + hc + 100));
                    // BSINGLECOL and BDOUBLECOL frame the bearing region instead, from A + 70 mm
                    // down to 40% of the corbel height.
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BSINGLECOL ||
                        Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BDOUBLECOL)
                    {
                        vs_1 = Viewports[2].WorldToScreen(new Point3D(0, Pos2Draw.Geometry.A[Linear.mm] + 70, focuslcval));
                        vs_2 = Viewports[2].WorldToScreen(new Point3D(0, 0, focuslcval + hc * 0.4));
                    }
                    Viewports[2].ZoomWindow(new System.Drawing.Point((int)vs_1.X - Viewports[2].Location.X, Viewports[2].Location.Y - (int)vs_1.Y),
                        new System.Drawing.Point((int)vs_2.X - Viewports[2].Location.X, Viewports[2].Location.Y - (int)vs_2.Y));

                    // The left detail dimension layer is visible only while this one shot is
                    // written.
                    var eingd_us_image_path = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + "_LD.png");
                    Layers[dimLayerDetailLeftIndex].Visible = true;
                    Viewports[2].WriteToFileRaster(1, eingd_us_image_path, System.Drawing.Imaging.ImageFormat.Png, false);
                    Layers[dimLayerDetailLeftIndex].Visible = false;


                    // The default top window runs from -80 to 55% of the column width, across the
                    // same 0.7 to 1.2 Lc range.
                    Point3D ps_1 = Viewports[1].WorldToScreen(new Point3D(-80, -Pos2Draw.Geometry.Lc[Linear.mm] * 0.7, focuslcval + hc));
                    Point3D ps_2 = Viewports[1].WorldToScreen(new Point3D(Pos2Draw.Geometry.Bcol[Linear.mm] * 0.55, -Pos2Draw.Geometry.Lc[Linear.mm] * 1.2, focuslcval + hc));
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BSINGLECOL)
                    {
                        ps_1 = Viewports[1].WorldToScreen(new Point3D(-20, Pos2Draw.Geometry.A[Linear.mm] + 70, focuslcval));
                        ps_2 = Viewports[1].WorldToScreen(new Point3D(Pos2Draw.Geometry.Bc[Linear.mm] * 0.55, 0, focuslcval));
                    }
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BDOUBLECOL)
                    {
                        ps_1 = Viewports[1].WorldToScreen(new Point3D(-20, Pos2Draw.Geometry.A[Linear.mm] + 70, focuslcval));
                        ps_2 = Viewports[1].WorldToScreen(new Point3D(Pos2Draw.Geometry.Bc[Linear.mm] * 0.2, 0, focuslcval));
                    }
                    // Viewport 1 again flips Y against viewport 0's height, the same as the PP
                    // shot.
                    Viewports[1].ZoomWindow(new System.Drawing.Point((int)ps_1.X - Viewports[1].Location.X, Viewports[0].Size.Height - (int)ps_1.Y),
                                            new System.Drawing.Point((int)ps_2.X - Viewports[1].Location.X, Viewports[0].Size.Height - (int)ps_2.Y));

                    var eingd_ts_image_path = System.IO.Path.Combine(directory, "Pos_" + name + "_" + timestamp + "_TD.png");
                    Layers[dimLayerDetailTopIndex].Visible = true;
                    Viewports[1].WriteToFileRaster(1, eingd_ts_image_path, System.Drawing.Imaging.ImageFormat.Png, false);
                    Layers[dimLayerDetailTopIndex].Visible = false;
                }


                // Both viewports are fitted again so the on-screen view is usable once the sizes
                // are restored.
                Viewports[1].ZoomFit();
                Viewports[2].ZoomFit();
            }
            catch (Exception ex)
            {
                // The exception is swallowed. The model gets whatever path was built so far, and
                // the finally block still restores the viewports.
                Pos2Draw.Geometry.ImagePath = imgPath;
            }
            finally
            {
                // Runs on success and on failure, so icons, sizes, labels and layers always return
                // to their normal on-screen state.
                Viewports[1].CoordinateSystemIcon.Visible = true;
                Viewports[2].CoordinateSystemIcon.Visible = true;
                Viewports[1].Size = backupSize;
                Viewports[2].Size = backupsizeHSCC;
                Viewports[2].ShowLabels = true;
                foreach (var lay in Layers) lay.Visible = true;
                Layers["Dimension_HSCB"].Visible = false;
                Layers["Dimension_HSCC"].Visible = false;
                Layers["Dimension_HSCB_DG"].Visible = false;
                Layers["Dimension_FP"].Visible = false;
                Layers["Dimension_PP"].Visible = false;
                Layers[dimLayerDetailLeftIndex].Visible = false;
                Layers[dimLayerDetailTopIndex].Visible = false;
            }

            // Example result: "<dir>\Pos_A_B_1_<ticks>.png", or an empty string when building the
            // path failed.
            return imgPath;
        }
        /// <summary>
        /// Performs hover picking: it selects what lies under the cursor, sets the cursor shape and
        /// tooltip, and records the pick in a field for the click handlers.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // The dialog position is the cursor relative to the main window, shifted by the
            // window's screen position and offset by +20 X and -20 Y. It is updated before the
            // early return, so it is always current.
            this.wLocation = e.GetPosition(Application.Current.MainWindow);
            Point wPos = this.GetWindowActualPosition(Application.Current.MainWindow);
            this.wLocation.X += wPos.X + 20;
            this.wLocation.Y += wPos.Y - 20;
            // GetMousePosition yields a WPF point. It is converted to a drawing point for hit
            // tests and the toolbar check.
            System.Drawing.Point mousePosition = RenderContextUtility.ConvertPoint(GetMousePosition(e));

            // During an interactive action, or over viewport 0's toolbar, the picking below is
            // skipped and only the base handler runs.
            if (ActionMode != actionType.None || Viewports[0].ToolBars[0].Contains(mousePosition))
            {
                base.OnMouseMove(e);
                return;
            }
            try
            {
                // All selections and the tooltip are reset on every handled move. A remembered
                // dimension therefore loses its Selected flag, and the click handler checks that
                // flag.
                Entities.ClearSelection();
                this.Labels.ClearSelection();
                this.tip.IsOpen = false;
                // Both hit tests return -1 or lower when nothing is found.
                int entIndexUnderMouse = GetEntityUnderMouseCursor(mousePosition);
                int labelIndexUnderMouse = GetLabelUnderMouseCursor(mousePosition);

                // Over empty space every remembered pick is released. dimToEdit keeps its
                // reference, but it is no longer selected.
                if (labelIndexUnderMouse <= -1 && entIndexUnderMouse <= -1)
                {
                    Cursor = Cursors.Arrow;
                    if (labToEdit != null)
                    {
                        labToEdit.Selected = false;
                    }
                    // The connection lists are emptied in place without deselecting, because the
                    // ClearSelection above already deselected their entities.
                    this.loadToEdit = null;
                    if (nearestEdge != null)
                    {
                        nearestEdge.Selected = false;
                        nearestEdge = null;
                    }
                    // EVNODOR-B
                    if (hscbBars != null && hscbBars.Count > 0) hscbBars.Clear();
                    if (hscbMarks != null && hscbMarks.Count > 0) hscbMarks.Clear();
                }
                else if (labelIndexUnderMouse >= 0)
                {
                    // A label wins over an entity when both are under the cursor. Only selectable
                    // PropLabel labels become editable.
                    devDept.Eyeshot.Labels.Label lab = Labels[labelIndexUnderMouse];
                    if (lab.Selectable)
                    {
                        // Any other label type shows the arrow cursor and drops the highlight of
                        // the previous editable label.
                        PropLabel gLab = lab as PropLabel;
                        if (gLab != null)
                        {
                            this.labToEdit = gLab;
                            gLab.Selected = true;
                            Cursor = Cursors.Hand;
                            Invalidate();
                        }
                        else
                        {
                            Cursor = Cursors.Arrow;
                            if (labToEdit != null)
                            {
                                labToEdit.Selected = false;
                                Invalidate();
                            }
                        }
                    }
                }
                else
                {
                    // The EntityData string tag decides which kind of pick this is. Entities
                    // without a string tag have a null entMark and match only the dimension branch
                    // or the final branch.
                    Entity gEntity = Entities[entIndexUnderMouse];
                    string entMark = gEntity.EntityData as string;
                    // A NamedLinearDim becomes the dimension to edit, with a hand cursor and the
                    // "modify distance" tooltip.
                    NamedLinearDim dim = gEntity as NamedLinearDim;
                    if (dim != null) 
                    {
                        this.dimToEdit = dim;
                        dimToEdit.Selected = true;
                        Cursor = Cursors.Hand;
                        tip.Content = MenuResource.ToolTipModifyDist;
                        ToolTipService.SetToolTip(this, tip);
                        tip.IsOpen = true;
                        Invalidate();
                    }
                    else if (gEntity is Mesh && (entMark == "Fed" || entMark == "Hed" || entMark == "Ned"))
                    {
                        // Hovering a load arrow only remembers it. There is no highlight. A click
                        // then flips the sign of that load.
                        this.loadToEdit = gEntity as Mesh;
                        Cursor = Cursors.Hand;
                    }
                    else if (gEntity is LinearPath && (
                        (entMark == "EdgeLeft" || entMark == "EdgeRight" || entMark == "EdgeTop" || entMark == "EdgeBottom")))
                    {
                        // Column edges are highlighted and remembered in nearestEdge.
                        Cursor = Cursors.Hand;
                        nearestEdge = gEntity as LinearPath;
                        if (nearestEdge != null) nearestEdge.Selected = true;
                        Invalidate();
                    }
                    // EVNODOR-B
                    else if (entMark != null && gEntity is BlockReference && entMark.StartsWith("EVNODOR_B_Connection_"))
                    {
                        Cursor = Cursors.Hand;
                        // Every entity with the same tag is selected as one group. Example: all
                        // parts tagged "EVNODOR_B_Connection_3" light up together, and a
                        // double-click removes them.
                        hscbBars = this.Entities.Where(x => x.EntityData as string == entMark).ToList();
                        foreach (var bar in hscbBars) bar.Selected = true;
                        tip.Content = MenuResource.ToolTipRemoveAnchor;
                        ToolTipService.SetToolTip(this, tip);
                        tip.IsOpen = true;
                        Invalidate();
                    }
                    else if (entMark != null && gEntity is BlockReference && entMark.StartsWith("EVNODOR_B_Mark_"))
                    {
                        Cursor = Cursors.Hand;
                        // Marks are possible bar positions. A double-click on them adds a
                        // connection bar there.
                        hscbMarks = this.Entities.Where(x => x.EntityData as string == entMark).ToList();
                        foreach (var bar in hscbMarks) bar.Selected = true;
                        tip.Content = MenuResource.ToolTipAddAnchor;
                        ToolTipService.SetToolTip(this, tip);
                        tip.IsOpen = true;
                        Invalidate();
                    }
                    else
                    {
                        // Any other entity releases every remembered pick and deselects the groups
                        // before it empties them.
                        Cursor = Cursors.Arrow;
                        if (dimToEdit != null)
                        {
                            dimToEdit.Selected = false;
                            Invalidate();
                        }
                        this.loadToEdit = null;
                        if (nearestEdge != null)
                        {
                            nearestEdge.Selected = false;
                            Invalidate();
                            nearestEdge = null;
                        }
                        // EVNODOR-B
                        if (hscbBars != null && hscbBars.Count > 0)
                        {
                            foreach (var bar in hscbBars) bar.Selected = false;
                            hscbBars.Clear();
                        }
                        if (hscbMarks != null && hscbMarks.Count > 0)
                        {
                            foreach (var bar in hscbMarks) bar.Selected = false;
                            hscbMarks.Clear();
                        }
                    }
                }


                // The base handler runs after the picking, so its own hover handling sees the
                // selection made here.
                base.OnMouseMove(e);
            }
            catch (Exception ex)
            { }
        }


        /// <summary>
        /// The first remembered pick that is still valid wins: a selected dimension opens a value
        /// editor, then a selected label opens a load editor, and then a hovered load arrow flips
        /// its sign.
        /// </summary>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Selected is checked because the hover handler keeps the reference but clears the
            // selection once the mouse leaves.
            if (dimToEdit != null && dimToEdit.Selected)
            {
                if (!(dimToEdit is NamedLinearDim))
                {
                    base.OnMouseLeftButtonUp(e);
                    return;
                }
                var dim = dimToEdit as NamedLinearDim;
                // The dialog opens at the recorded cursor position and shows the override text or
                // the distance rounded to two decimals. Example: 1234.567 shows as "1234.57".
                DimEditor edDialog = new DimEditor {
                    Topmost = true,
                    Location = wLocation,
                    Dimtext = dimToEdit.TextOverride ?? dimToEdit.Distance.ToString("0.##"),
                    MaxVal = dim.MaxVal,
                    MinVal = dim.MinVal
                };
                // The distance before the edit is kept. The HSCBZUG case works with the change,
                // newVal - d.
                double d = dimToEdit.Distance;
                // Modal, so everything below runs only after the dialog closes.
                edDialog.ShowDialog();
                if (edDialog.DialogResult != null && edDialog.DialogResult.Value)
                {
                    // Text that does not parse ends the handler here, and the base handler is not
                    // called.
                    if (!double.TryParse(edDialog.Dimtext, out double newVal)) return;
                    if (dimToEdit != null)
                    {
                        if (dim != null)
                        {
                            // NameProp selects the view model property that takes the new value.
                            // Names without a case are accepted and change nothing.
                            switch (dim.NameProp)
                            {
                                case "BCOL":
                                    model.BCOL = newVal; break;
                                case "HCOL":
                                    model.HCOL = newVal; break;
                                case "LC":
                                    model.LC = newVal; break;
                                case "LSC":
                                    model.LSC = newVal; break;
                                case "BC":
                                    model.BC = newVal; break;
                                case "HC":
                                    model.HC = newVal; break;
                                case "EVNODOR":
                                    model.EVNODOR = newVal; break;
                                case "AC":
                                    model.AC = newVal; break;
                                case "AL":
                                    model.AL = newVal; break;
                                case "BL":
                                    model.BL = newVal; break;
                                case "DL":
                                    model.DL = newVal; break;
                                case "L1COL":
                                    model.L1COL = newVal; break;
                                case "L2COL":
                                    model.L2COL = newVal; break;
                                case "A":
                                    model.A = newVal; break;
                                case "AL2":
                                    model.AL2 = newVal; break;
                                case "BCLeft":
                                    // BCLeft is the left offset and becomes RC. ISFPMITTIG becomes
                                    // true when both sides are equal within 0.1. Example: BCOL
                                    // 400, BC 300, newVal 50 gives |100 - 100| = 0, so true, and
                                    // RC = 50.
                                    model.ISFPMITTIG = Math.Abs((model.BCOL - model.BC) - (newVal + newVal)) < 0.1;
                                    model.RC = newVal; break;
                                case "BCRight":
                                    model.ISFPMITTIG = Math.Abs((model.BCOL - model.BC) - (newVal + newVal)) < 0.1;
                                    // BCRight gives the right offset, so RC = BCOL - BC - newVal.
                                    // Example: newVal 30 gives RC = 70, and |100 - 60| = 40 makes
                                    // ISFPMITTIG false.
                                    model.RC = model.BCOL - model.BC - newVal; break;
                                case "HSCBZUG":
                                    // EVNODOR-B
                                    int index = (int)dim.EntityData;
                                    int zCount = Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts.Count;
                                    double d1 = newVal - d;
                                    // With two rows the point list holds both rows back to back,
                                    // so one row is half the list. reihe is the length of one row.
                                    int reihe = Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2 ? zCount / 2 : zCount;
                                    int half = Math.DivRem(reihe, 2, out int remainder);
                                    // The edit is mirrored around the row centre: the edited slot
                                    // moves by the change, and its mirror slot reihe-1-index moves
                                    // the opposite way.
                                    for (int i = 0; i < reihe; i++)
                                    {
                                        if (i == index)
                                        {
                                            // Even row length, example reihe 4 (half 2) with index
                                            // 1 and change 10: pts[1] += 10, and at i = 2 the
                                            // mirror gives pts[2] -= 10. With index 2 = half each
                                            // side moves by 5 only.
                                            if (remainder == 0)
                                            {
                                                Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i] += i == half ?  d1 / 2 : d1;
                                                if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2) Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[reihe + i] += i == half ? d1 / 2 : d1;
                                            }
                                            else
                                            {
                                                // Odd row length with the middle gap edited, example
                                                // reihe 5 and index 2: pts[1] -= d1 and pts[3] +=
                                                // d1. The mirror branch does not run because i
                                                // equals index.
                                                if (i == half)
                                                {
                                                    Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i - 1] -= d1;
                                                    Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i + 1] += d1;
                                                    if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2)
                                                    {
                                                        Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[reihe + i - 1] -= d1;
                                                        Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[reihe + i + 1] += d1;
                                                    }
                                                }
                                                else
                                                {
                                                    Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i] += d1;
                                                    if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2) Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[reihe + i] += d1;
                                                }
                                            }
                                        }
                                        else if (i == (reihe - 1) - index)
                                        {
                                            // The mirror slot gets the opposite change. The second
                                            // row, at offset reihe or counted from the end of the
                                            // list, is kept in step.
                                            if (remainder == 0)
                                            {
                                                Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[reihe - 1 - index] -= index == half ? d1 / 2 : d1;
                                                if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2) Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[zCount - 1 - index] -= index == half ? d1 / 2 : d1;
                                            }
                                            else
                                            {
                                                Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[reihe - 1 - index] -= d1;
                                                if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2) Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[zCount - 1 - index] -= d1;
                                            }
                                        }
                                    }
                                    // The changed list is handed back to the view model. The
                                    // property name matches the "ZuggurtPts" case in the change
                                    // handler.
                                    model.ZuggurtPts = Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts;
                                    break;

                            }
                        }
                        // Cleared only after a confirmed and parsed edit. After a cancel the
                        // reference stays, and it is still gated by Selected.
                        dimToEdit = null;
                    }
                    this.Invalidate();
                }
            }
            else if (labToEdit != null && labToEdit.Selected)
            {
                // A label that is not a PropLabel ends the handler before the base call.
                PropLabel lab = labToEdit as PropLabel;
                if (lab == null) return;
                // Hed cannot be edited for HSCC.
                if (lab.NameProp == "Hed" && model.Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC) return;
                // Med and Ved cannot go below 0. The other loads accept any sign.
                DimEditor edDialog = new DimEditor {
                    Topmost = true,
                    Location = wLocation,
                    MaxVal = double.MaxValue,
                    MinVal = (lab.NameProp == "Med" || lab.NameProp == "Ved") ? 0 : double.MinValue
                };

                // A "-" prefix is added when the current model load is negative. The label text
                // itself supplies the number.
                if ((lab.NameProp == "Fed" && model.FED < 0) ||
                    (lab.NameProp == "Hed" && model.HED < 0) ||
                    (lab.NameProp == "Ned" && model.NED < 0)) edDialog.Dimtext = "-";

                // Only the text before the first space is used. Example: label "12.5 kN" with FED
                // = -12.5 gives "-12.5".
                edDialog.Dimtext += lab.Text.Split(new char[] { ' ' })[0];

                edDialog.ShowDialog();
                if (edDialog.DialogResult != null && edDialog.DialogResult.Value)
                {
                    // Unparsable text ends the handler without calling the base handler.
                    if (!double.TryParse(edDialog.Dimtext, out double newVal)) return;
                    switch (lab.NameProp)
                    {
                        case "Ped":
                            model.PD = newVal; break;
                        case "Fed":
                            model.FED = newVal; break;
                        case "Hed":
                            model.HED = newVal; break;
                        case "Ned":
                        // Column and EVNODOR-B label variants write to the same view model property as
                        // the plain load name.
                        case "Ned,col":
                            model.NED = newVal; break;
                        case "Ved":
                        case "Ved,col,o":
                            model.VED = newVal; break;
                        case "Med":
                            model.MED = newVal; break;
                    }
                    // The label is forgotten only after a confirmed and parsed edit.
                    labToEdit = null;
                }
            }
            else if (loadToEdit != null)
            {
                // A click on a hovered load arrow flips the sign of that load without opening a
                // dialog.
                var entMark = loadToEdit.EntityData as string;
                switch (entMark)
                {
                    case "Ped":
                        // Ped is reassigned its current value, so its sign stays the same.
                        model.PD = model.PD; break;
                    case "Fed":
                        // For HSCC, Fed and Hed keep their value. For every other type the sign is
                        // flipped.
                        model.FED = model.Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC ?
                            model.FED : -model.FED; break;
                    case "Hed":
                        model.HED = model.Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC ?
                            model.HED : -model.HED; break;
                    case "Ned":
                        // Ned keeps its value for RCCOL and is flipped for every other type.
                        model.NED = model.Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.RCCOL ?
                            model.NED : -model.NED; break;
                }
                // Cleared so that a second click without a new hover does not flip the load again.
                this.loadToEdit = null;
            }

            // Reached after every branch except the early returns above.
            base.OnMouseLeftButtonUp(e);
        }


        /// <summary>
        /// Removes the hovered connection bars or adds bars at the hovered marks, updates the bar
        /// count and the per-slot flags in DruckgurtPts, and rebuilds the connection drawing.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            // EVNODOR-B
            if (hscbBars != null && hscbBars.Count > 0)
            {
                // Holds the number from the last selected bar. It stays -1 when no bar is
                // selected, and then DruckgurtPts is not touched.
                int index = -1;
                foreach (var bar in hscbBars)
                {
                    if (bar.Selected)
                    {
                        var entMark = bar.EntityData as string;
                        if (entMark != null)
                        {
                            // The bar number is the text after the last underscore. Example:
                            // "EVNODOR_B_Connection_3" gives 3. If it does not parse, index becomes 0.
                            var iPlus = entMark.LastIndexOf("_", StringComparison.Ordinal);
                            this.Entities.Remove(bar);
                            entMark = entMark.Substring(iPlus + 1);
                        }
                        int.TryParse(entMark, out index);
                    }
                }
                // The whole hovered group is subtracted from the count, whether or not each member
                // was selected.
                Pos2Draw.ResultsHSCB.HSCB.AnzahlDruckgurt -= hscbBars.Count;
                // half is the number of tension points per row. Example: AnzahlZuggurt 8 with 2
                // rows gives half = 4.
                var half = Math.DivRem(Pos2Draw.ResultsHSCB.HSCB.AnzahlZuggurt, Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen, out int rem);
                // Mirror slot in the same row. Example: half 4 and index 1 give i2 = 2, so slots 1
                // and 2 are both cleared.
                var i2 = half - 1 - index;
                // Only indexes of 0 or above are written to DruckgurtPts. The mirror slot is skipped
                // when it is the same slot.
                if (index >= 0) Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[index] = 0;
                if (index >= 0 && i2 != index) Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[i2] = 0;
                // Redrawn from the updated flags, and the count is then pushed to the view model.
                this.RebuildHSCBConnection();
                model.AnzDruckStab = Pos2Draw.ResultsHSCB.HSCB.AnzahlDruckgurt;
            }
            if (hscbMarks != null && hscbMarks.Count > 0)
            {
                // The new bar's Y position is the leg length plus DeltaT plus TP.
                var haSum = Pos2Draw.Geometry.DeltaT[Linear.mm] + Pos2Draw.Geometry.TP[Linear.mm];
                // The leg length depends on the EVNODOR-B type: TatStablaengeSH for SH, TatStablaenge
                // for S_HU, and TatStablaengeS otherwise.
                var legLength = Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_Typ_SH
                    ? Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSH
                    : Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeS;
                if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_Typ_S_HU)
                    legLength = Pos2Draw.ResultsHSCB.VProofValues.TatStablaenge;
                // The new bar reuses the block of bar 0. First throws if no BlockReference tagged
                // "EVNODOR_B_Connection_0" exists.
                var firstBarK = this.Entities.First(x => x.EntityData as string == "EVNODOR_B_Connection_0" && x is BlockReference) as BlockReference;
                var bName = firstBarK?.BlockName;
                int index = -1;
                foreach (var mark in hscbMarks)
                {
                    if (mark.Selected)
                    {
                        var bMark = mark as BlockReference;
                        // The loop stops at the first selected mark that is not a BlockReference.
                        if (bMark == null) break;
                        var entMark = bMark.EntityData as string;
                        if (entMark != null)
                        {
                            var iPlus = entMark.LastIndexOf("_", StringComparison.Ordinal);
                            entMark = entMark.Substring(iPlus + 1);
                        }
                        int.TryParse(entMark, out index);
                        // The new bar takes X and Z from the mark's insertion point, the block of
                        // bar 0, unit scale and no rotation.
                        var konsolBase = new BlockReference(bMark.InsertionPoint.X, legLength + Pos2Draw.Geometry.DeltaT[Linear.mm] + Pos2Draw.Geometry.TP[Linear.mm], bMark.InsertionPoint.Z, bName, 1, 1, 1, 0);
                        konsolBase.Attributes.Add("Nr", entMark);
                        // The tag follows the same "EVNODOR_B_Connection_<n>" pattern so that hover
                        // and double-click find the new bar.
                        konsolBase.EntityData = "EVNODOR_B_Connection_" + entMark;
                        konsolBase.Selectable = true;
                        konsolBase.LineWeight = 0.1f;

                        // The count grows by one for each selected mark.
                        this.Entities.Add(konsolBase);

                        // EVNODOR-B
                        Pos2Draw.ResultsHSCB.HSCB.AnzahlDruckgurt += 1;
                    }
                }

                // Same mirror rule as the removal branch, with flag value 1 for an occupied slot.
                // Example: half 4 and index 0 set slots 0 and 3.
                var half = Math.DivRem(Pos2Draw.ResultsHSCB.HSCB.AnzahlZuggurt, Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen, out int rem);
                var i2 = half - 1 - index;
                if (index >= 0) Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[index] = 1;
                if (index >= 0 && i2 != index) Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[i2] = 1;
                // Rebuilt so that the added bars are drawn from the updated flags and count.
                this.RebuildHSCBConnection();
                model.AnzDruckStab = Pos2Draw.ResultsHSCB.HSCB.AnzahlDruckgurt;
            }

            base.OnDoubleClick(e);
        }
        /// <param name="myParams"></param>
        protected override void DrawViewport(DrawSceneParams myParams)
        {

            // All three viewports share one layer collection, so layer visibility is switched just
            // before each named viewport draws. Any exception is swallowed, and the viewport is
            // not drawn if it happens before the base call.
            try
            {

                // V3D shows the 3D dimension layer and the load layer, and hides all view-specific
                // dimension layers.
                if ((myParams.Viewport as Viewport).Name == "V3D")
                {
                    if (dimLayer3DIndex < this.Layers.Count)
                        this.Layers[dimLayer3DIndex].Visible = true;
                    if (dimLayerTopIndex < this.Layers.Count)
                        this.Layers[dimLayerTopIndex].Visible = false;
                    if (dimLayerLeftIndex < this.Layers.Count)
                        this.Layers[dimLayerLeftIndex].Visible = false;
                    if (dimLayerDetailTopIndex < this.Layers.Count)
                        this.Layers[dimLayerDetailTopIndex].Visible = false;
                    if (dimLayerDetailLeftIndex < this.Layers.Count)
                        this.Layers[dimLayerDetailLeftIndex].Visible = false;
                    this.Layers["Dimension VFRONT"].Visible = false;
                    this.Layers["Dimension_FP"].Visible = false;
                    this.Layers["Dimension_PP"].Visible = false;
                    this.Layers["Dimension_HSCB"].Visible = false;
                    this.Layers["Dimension_HSCB_DG"].Visible = false;
                    this.Layers["LOAD_V3D"].Visible = true;
                }
                else if ((myParams.Viewport as Viewport).Name == "VTOP")
                {
                    if (dimLayer3DIndex < this.Layers.Count)
                        this.Layers[dimLayer3DIndex].Visible = false;

                    // In VTOP the normal top dimensions and "Dimension VFRONT" show only while the
                    // detail top layer is hidden. During export GetDefaultImage shows the detail
                    // layer, and the normal ones then drop out.
                    if (dimLayerTopIndex < this.Layers.Count && dimLayerDetailTopIndex < this.Layers.Count)
                        this.Layers[dimLayerTopIndex].Visible = !this.Layers[dimLayerDetailTopIndex].Visible;
                    if (dimLayerLeftIndex < this.Layers.Count)
                        this.Layers[dimLayerLeftIndex].Visible = false;
                    this.Layers["Dimension VFRONT"].Visible = !this.Layers[dimLayerDetailTopIndex].Visible;
                    // FP dimensions show in VTOP only while PP dimensions are hidden, so at most
                    // one of the two sets is visible.
                    this.Layers["Dimension_FP"].Visible = !this.Layers["Dimension_PP"].Visible;
                    this.Layers["Dimension_HSCB"].Visible = false;
                    this.Layers["Dimension_HSCB_DG"].Visible = false;
                    this.Layers["LOAD_V3D"].Visible = false;
                }
                else if ((myParams.Viewport as Viewport).Name == "VLEFT")
                {
                    if (dimLayer3DIndex < this.Layers.Count)
                        this.Layers[dimLayer3DIndex].Visible = false;

                    if (dimLayerTopIndex < this.Layers.Count)
                        this.Layers[dimLayerTopIndex].Visible = false;

                    // VLEFT uses the same switch between its normal and detail dimension layers.
                    if (dimLayerLeftIndex < this.Layers.Count && dimLayerDetailLeftIndex < this.Layers.Count)
                        this.Layers[dimLayerLeftIndex].Visible = !this.Layers[dimLayerDetailLeftIndex].Visible;

                    // ZGurt2_3D is hidden while either EVNODOR-B dimension layer is shown, which
                    // happens only during image export.
                    this.Layers["ZGurt2_3D"].Visible = (!this.Layers["Dimension_HSCB"].Visible && !this.Layers["Dimension_HSCB_DG"].Visible);

                    this.Layers["Dimension VFRONT"].Visible = false;
                    this.Layers["Dimension_FP"].Visible = false;
                    this.Layers["LOAD_V3D"].Visible = false;
                }

                // The bounding box is refreshed after the visibility changes and before drawing,
                // so zoom and fit use the layers now visible.
                Entities.UpdateBoundingBox();
                base.DrawViewport(myParams);
            }
            catch (Exception ex)
            {

            }
        }

        #region ModelRedraw
        public void UpdateModelPropertiesFromGraphic()
        {
        }
        #endregion

    }
}
