/*
 * Sets up an Eyeshot model with named materials, text styles and layers, and provides mesh
 * builders for the parts it draws. The constructor registers five named materials, a textured
 * "bar" material when its image resource loads, three text styles and a set of layers, keeping the
 * indices of five dimension layers in protected fields. At run time, handle creation first makes
 * sure there are exactly three viewports. The mesh helpers make boxes, cylinders, Z extrusions, a
 * swept closed loop of bar, two revolved sleeve bodies cut flat on six sides, and a washer sized
 * from a fixed table. AddEntityWithMaterial applies a material to a mesh and adds it to a layer;
 * GetImagePath builds a temp folder path from the main window title.
 */
using System;
using System.Collections.Generic;
using System.Windows.Resources;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using System.ComponentModel;
using System.Windows;
using Line = devDept.Eyeshot.Entities.Line;
using Circle = devDept.Eyeshot.Entities.Circle;
using Color = System.Drawing.Color;
using System.IO;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase:Model
    {
        #region Constructors

        public Graphic3DViewportLayoutBase()
        {
            Unlock("YOUR-EYESHOT-LICENSE-KEY");
            // Back faces use the entity's own color, so the see-through materials below look the
            // same from either side.
            Backface.ColorMethod = backfaceColorMethodType.EntityColor;
           
            // Alpha 50 of 255 makes this gray mostly transparent; concreteMatName2 uses alpha 100
            // and so is less transparent.
            Material materialConcrete1 = new Material(concreteMatName, System.Drawing.Color.FromArgb(50, Color.Gray))
                                            {Density = 0.0025};
            Materials.Add(materialConcrete1);

            Material materialConcrete2 = new Material(concreteMatName2, System.Drawing.Color.FromArgb(100,System.Drawing.Color.Gray))
                                            { Density = 0.0025 };
            Materials.Add(materialConcrete2);


            // The three metal materials are fully opaque (alpha 255) and differ only in color; all
            // share density 0.0078.
            Material materialMetal = new Material(metalMatName, System.Drawing.Color.FromArgb(255, System.Drawing.Color.SteelBlue))
                                         { Density = 0.0078 };
            Materials.Add(materialMetal);

            Material materialMetal2 = new Material(metalMatName2, System.Drawing.Color.FromArgb(255, System.Drawing.Color.LightSteelBlue))
                                         { Density = 0.0078 };
            Materials.Add(materialMetal2);

            Material materialMetal3 = new Material(metalMatName3, System.Drawing.Color.FromArgb(255, System.Drawing.Color.LightSlateGray))
                                         { Density = 0.0078 };
            Materials.Add(materialMetal3);


           
            StreamResourceInfo sai =  System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/EVNODOR.Windows.Controls;component/Images/reinforcementbar1.png"));
            // The "bar" material is registered only when the resource stream is returned;
            // otherwise no material by that name is added here.
            if(sai != null)
            {
                // The image read from the resource stream becomes the texture bitmap of the "bar"
                // material.
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(sai.Stream);
                Material materialBar = new Material("bar", Color.FromArgb(100, 100, 100),
                                                    Color.White, 1f, 0f, bmp);
                Materials.Add(materialBar);
            }
           

            TextStyles.Add(new TextStyle("Arial", "Arial", System.Drawing.FontStyle.Regular, 1));
            TextStyles.Add(new TextStyle("Segoe UI", "Segoe UI", System.Drawing.FontStyle.Regular, 1));
            TextStyles.Add(new TextStyle("Palatino Linotype", "Palatino Linotype", System.Drawing.FontStyle.Regular, 1));

            // Layers.Add returns the new layer's index; these five are stored so other code can
            // refer to the dimension layers by index.
            dimLayer3DIndex = Layers.Add("Dimension V3D", Color.Black);
            dimLayerTopIndex = Layers.Add("Dimension VTOP", Color.Black);
            dimLayerLeftIndex = Layers.Add("Dimension VLEFT", Color.Black);
            // The two detail layers get a false third argument, as do the Dimension_PP to
            // Dimension_HSCB_DG layers below; the other layers use the default.
            dimLayerDetailTopIndex = Layers.Add("Dimension VTOPDETAIL", Color.Black,false);
            dimLayerDetailLeftIndex = Layers.Add("Dimension VLEFTDETAIL", Color.Black, false);
            // The remaining layers are added by name only; their indices are not kept.
            Layers.Add("Dimension VFRONT", Color.Black);
            Layers.Add("LOAD_V3D", Color.Black);
            Layers.Add("Dimension_PP", Color.Black,false);
            Layers.Add("Dimension_FP", Color.Black,false);
            Layers.Add("Dimension_HSCC", Color.Black,false);
            Layers.Add("Dimension_HSCB", Color.Black, false);
            Layers.Add("Dimension_HSCB_DG", Color.Black, false);

            Layers.Add("PP_3D", Color.Black);
            Layers.Add("FP_3D", Color.Black);
            Layers.Add("ZGurt_3D", Color.Black);
            Layers.Add("ZGurt2_3D", Color.Black);
            Layers.Add("DGurt_3D", Color.Black);
            Layers.Add("HSCC_3D", Color.Black);
            Layers.Add("HSCB_3D", Color.Black);
        }
        #endregion
        #region public Field

        public  const string concreteMatName = "Beton";
        public const string metalMatName = "Metall";

        public const string metalMatName2 = "Metal2";

        public const string metalMatName3 = "Metal3";
        public const string concreteMatName2 = "Beton2";

        /// <summary>
        /// Each of these indices is assigned once in the constructor, from the return value of
        /// Layers.Add.
        /// </summary>
        protected int  dimLayer3DIndex, dimLayerLeftIndex, dimLayerTopIndex, dimLayerDetailLeftIndex, dimLayerDetailTopIndex;
        #endregion

        #region protected Field
        protected double cylRadius = 2.5;
        protected double cylLength = 50;

        protected double coneRadius = 5;
        protected double coneLength = 15;

        protected double mRadius = 25;

        protected System.Drawing.Font labelfont = new System.Drawing.Font("Arial", 10.0f, System.Drawing.FontStyle.Bold);
        protected System.Drawing.Font labelfont2 = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular);
        /// <summary>
        /// The two label offsets are mirror images in X: one points up and left, the other up and
        /// right.
        /// </summary>
        protected Vector2D labelvec = new Vector2D(-20.0, 20.0);
        protected Vector2D labelvec2 = new Vector2D(20.0, 20.0);

        protected System.Drawing.Color labeltxtcolor = System.Drawing.Color.Black;

        protected double dimtxtH = 30.0;
        protected double dimoffset = 50.0;
        protected double dimtxtH2 = 20.0;
        #endregion

        #region properties

        private Contracts.IPosition pos2draw;

        public Contracts.IPosition Pos2Draw
        {
            get { return pos2draw; }
            set { pos2draw = value; }
        }
        /// <summary>
        /// hscc is private to this class while hscb is protected and so visible to derived classes.
        /// </summary>
        private Contracts.IHSCC_Data hscc;
        protected Contracts.IHSCB_Data hscb;

        public string GetImagePath 
        {
            get 
            {
                // The folder is built under the user's temp path as EVNODORProject\ followed by a
                // project-specific name.
                string returnstr =  Path.GetTempPath();
                returnstr += "EVNODORProject\\";
                // The null-conditional returns null when there is no main window, which leads to
                // the bare folder path below.
                string tempstr = System.Windows.Application.Current.MainWindow?.Title;
                // If there is no main window or it has no title, only the EVNODORProject\ folder is
                // returned, ending with a separator. The other paths have no trailing separator.
                if (tempstr != null)
                {
                    // IndexOf returns -1 when the title has no '-', so Substring(0) keeps the
                    // whole title; for "App - Plan A" the result is " Plan A", leading space
                    // included.
                    int trennungindex = tempstr.IndexOf('-');
                    string filename = tempstr.Substring(trennungindex + 1);
                    // A title ending in '-' leaves an empty name, which is replaced by tempPrj.
                    if(!string.IsNullOrEmpty(filename))
                    {
                        // Backslash, slash, colon, asterisk, question mark, quote, angle brackets
                        // and pipe cannot appear in Windows file names, so each becomes '_'.
                        filename = filename.Replace('\u005c', '_');
                        filename = filename.Replace('/', '_');
                        filename = filename.Replace(':', '_');
                        filename = filename.Replace('*', '_');
                        filename = filename.Replace('?', '_');
                        filename = filename.Replace('"', '_');
                        filename = filename.Replace('<', '_');
                        filename = filename.Replace('>', '_');
                        filename = filename.Replace('|', '_');
                        returnstr += filename;
                    }
                    else
                    {
                        returnstr += "tempPrj";
                    }
                }
               return returnstr;
            }
        }
        #endregion

        #region protected Methods

        protected override void OnHandleCreated(System.EventArgs e)
        {
            // Design mode is checked through a fresh FrameworkElement; in the designer no
            // viewports are added and only the base handler runs.
            if (!DesignerProperties.GetIsInDesignMode(new FrameworkElement()))
            {
                // The three viewports are in place before the base handler runs.
                InitializeViewportsByNumber(3);
                base.OnHandleCreated(e);

                
            }
            else
            {
                base.OnHandleCreated(e);
            }
        }


        /// <summary>
        /// Brings Viewports to exactly numberOfViewports by removing from the end or appending new
        /// Viewport objects. With 1 viewport and a target of 3, two are appended; with 5, those at
        /// index 4 and then 3 are removed; an equal count changes nothing.
        /// </summary>
        private void InitializeViewportsByNumber(int numberOfViewports)
        {
            // Remove exceeding viewports, if any.
            if (Viewports.Count > numberOfViewports)
            {
                while (Viewports.Count > numberOfViewports)
                    Viewports.RemoveAt(Viewports.Count - 1);
            }

            // Add missing viewports
            else if (Viewports.Count < numberOfViewports)
            {
                while (Viewports.Count < numberOfViewports)
                    Viewports.Add(new Viewport());
            }
        }
        protected Mesh MakeBox(double dWidth, double Depth, double height)
        {
          return  Mesh.CreateBox(dWidth, Depth, height);
        }

        protected Mesh MakeCylinder(double radius, double height, int slices)
        {
            return  Mesh.CreateCylinder(radius, height,slices);
        }
        /// <summary>
        /// Builds a planar mesh from the outline points and sweeps it along Z by height. The points
        /// must describe a planar outline that Mesh.CreatePlanar accepts.
        /// </summary>
        protected Mesh MakeExtrude(IList<Point3D> ptlist, double height)
        {
            Vector3D verctor = new Vector3D(0, 0, height);
           
            Mesh extruded = Mesh.CreatePlanar(ptlist);
            extruded.ExtrudePlanar(verctor);
            return extruded;
        }


        /// <summary>
        /// Applies the named material with cubic texture mapping, sets a thin edge line weight and
        /// adds the mesh to the given layer, which defaults to "Default".
        /// </summary>
        protected void AddEntityWithMaterial(ref Mesh m, string matName, string layer = "Default")
        {
            m.ApplyMaterial(matName, textureMappingType.Cubic);
            m.LineWeight = 0.1f;
            Entities.Add(m, layer);
        }

        /// <summary>
        /// Generator der geschlossene Bügel
        /// </summary>
        protected static Mesh ClosedBar(double Height, double Width, double dBar, double dPin) {
            // pinradius is the bend radius of the bar's centerline around a pin of diameter dPin.
            // Example: Height 300, Width 200, dBar 10, dPin 40 gives pinradius 25, length 140 and
            // hight 240.
            double pinradius = (dPin + dBar) / 2;
            // Width and Height must exceed dPin + 2*dBar for the straight parts to have positive
            // length.
            double length = Width - pinradius * 2- dBar;
            double hight = Height - pinradius * 2 - dBar;
          
            // The centerline is a rounded rectangle traced counterclockwise from (pinradius, 0):
            // each line is one side and each arc a quarter turn of radius pinradius around the
            // first point passed. In the example it spans 0..190 in X and 0..290 in Y.
            Line line0 = new Line(pinradius, 0, 0, length + pinradius, 0, 0);
            Arc arc0 = new Arc(new Point3D(length + pinradius, pinradius, 0), new Point3D(length + pinradius, 0, 0), new Point3D(length + pinradius + pinradius, pinradius, 0));
            Line line1 = new Line(length + pinradius + pinradius, pinradius, 0, length + pinradius + pinradius, pinradius + hight, 0);
            Arc arc1 = new Arc(new Point3D(length + pinradius, pinradius + hight, 0), new Point3D(length + pinradius + pinradius, pinradius + hight, 0), new Point3D(length + pinradius, 2 * pinradius + hight, 0));
            Line line2 = new Line(length + pinradius, 2 * pinradius + hight, 0, pinradius, 2 * pinradius + hight, 0);
            Arc arc2 = new Arc(new Point3D(pinradius, pinradius + hight, 0), new Point3D(pinradius, 2 * pinradius + hight, 0), new Point3D(0, pinradius + hight, 0));
            Line line3 = new Line(0, pinradius + hight, 0, 0, pinradius, 0);
            Arc arc3 = new Arc(new Point3D(pinradius, pinradius, 0), new Point3D(0, pinradius, 0), new Point3D(pinradius, 0, 0));
            
            ICurve[] b = { line0, arc0,line1,arc1,line2,arc2,line3,arc3 };
            CompositeCurve c = new CompositeCurve(b);
            // The bar's cross-section is a circle of diameter dBar in the YZ plane at the curve's
            // start, square to the first line, which runs along X.
            Circle circle = new Circle(Plane.YZ, new Point3D(pinradius, 0, 0), dBar / 2.0);
            // The circle is swept along the closed path with rotation-minimizing frames, which
            // keeps the profile from twisting around the corners.
            Mesh pShape = circle.SweepAsMesh(c, 0.15, sweepMethodType.RotationMinimizingFrames);
            // Shifting by half the bar diameter puts the outer surface at 0..Width and 0..Height;
            // in the example, 0..200 and 0..300.
            pShape.Translate(dBar/2.0, dBar/2.0, 0);
            return pShape;
        }

        /// <summary>
        /// Builds a sleeve by revolving a profile around the Y axis, then cuts it flat on six sides
        /// and closes each cut with a cap face. Ri must not exceed Ra, or Math.Asin returns NaN.
        /// </summary>
        public Mesh Muffer(double dHeight, double Ra, double Ri, double Rs)
        {
            Line line0 = new Line(Rs, 0, 0, Ri, 0, 0);
            double angle = Math.Asin(Ri/Ra);
            // zcoord = sqrt(Ra^2 - Ri^2). For Ra 5, Ri 3 it is 4, and the arc centered at (8, 0)
            // with radius 5 runs from (3, 0) to (5, 4).
            double zcoord = Ra*(Math.Cos(angle));
            
            Arc arc0 = new Arc(new Point3D(Ri + Ra, 0, 0), new Point3D(Ri, 0, 0), new Point3D(Ra, zcoord, 0));
            // Between the two arcs the outer wall is straight at radius Ra; with dHeight 20 and
            // zcoord 4 it runs from y 4 to y 16.
            Line line1 = new Line(Ra, zcoord,0, Ra,  dHeight-zcoord,0);
            Arc arc1 = new Arc(new Point3D(Ri + Ra, dHeight, 0), new Point3D(Ra, dHeight - zcoord, 0), new Point3D(Ri,dHeight, 0));
            Line line2 = new Line(Ri,dHeight,0,Rs,dHeight,0);
            // The profile closes down the inner wall at radius Rs back to the start of line0.
            Line line3 = new Line(Rs, dHeight, 0, Rs, 0, 0);

            ICurve[] b = { line0, arc0, line1, arc1, line2,line3 };
            CompositeCurve c = new CompositeCurve(b);

            // Revolves the closed profile a full turn around the Y axis through the origin with 36
            // slices and tolerance 0.1.
            Mesh m = c.RevolveAsMesh(0, 2.0*Math.PI, Vector3D.AxisY, Point3D.Origin, 36, 0.1);


            // The six planes have normals in the XZ plane 60 degrees apart: pl3 at 30, pl2 at 90,
            // pl4 at 150, pl7 at 210, pl5 at 270, pl6 at 330 degrees from X toward Z. pl2 and pl5
            // lie zcoord from the axis; the others lie Ra*cos(30 degrees) from it.
            Plane pl2 = new Plane(new Point3D(0,0, zcoord), Vector3D.AxisZ);
            Plane pl3= new Plane(new Point3D(Ra,0,0) , new Vector3D(Math.Cos(Math.PI/6.0) * Ra, 0,  Math.Sin(Math.PI/6.0) * Ra));
            Plane pl4 = new Plane(new Point3D(-Ra, 0, 0), new Vector3D(-Math.Cos(Math.PI/6.0) * Ra, 0, Math.Sin(Math.PI / 6.0) * Ra));
            Plane pl5 = new Plane(new Point3D(0, 0, -zcoord), new Vector3D(0, 0, -1));
            Plane pl6 = new Plane(new Point3D(Ra,0,0), new Vector3D(Math.Cos(Math.PI/6.0) * Ra, 0, -Math.Sin(Math.PI/6.0) * Ra));
            Plane pl7 = new Plane(new Point3D(-Ra, 0, 0), new Vector3D(-Math.Cos(Math.PI/6.0) * Ra, 0, -Math.Sin(Math.PI/6.0) * Ra));

            // Each cap is the section of the uncut revolved body in one plane, filled as a region
            // and trimmed by the two planes next to it in angle, pl3 and pl4 here. The sections
            // must be taken before m itself is cut below.
            CompositeCurve tempcurve = new CompositeCurve(m.Section(pl2,0.001));
            Region tempregion = new Region(tempcurve);
            Mesh plm1 = tempregion.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            plm1.CutBy(pl3,true);
            plm1.CutBy(pl4,true);

            tempcurve = new CompositeCurve(m.Section(pl3, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm2 = tempregion.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            plm2.CutBy(pl2, true);
            plm2.CutBy(pl6, true);

            tempcurve = new CompositeCurve(m.Section(pl4, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm3 = tempregion.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            plm3.CutBy(pl2, true);
            plm3.CutBy(pl7, true);

            tempcurve = new CompositeCurve(m.Section(pl5, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm4 = tempregion.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            plm4.CutBy(pl6, true);
            plm4.CutBy(pl7, true);

            tempcurve = new CompositeCurve(m.Section(pl6, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm5 = tempregion.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            plm5.CutBy(pl3, true);
            plm5.CutBy(pl5, true);

            tempcurve = new CompositeCurve(m.Section(pl7, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm6 = tempregion.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            plm6.CutBy(pl4, true);
            plm6.CutBy(pl5, true);


            // The body is cut by all six planes after every cap has been built from its uncut
            // form.
            m.CutBy(pl2, true);
            m.CutBy(pl3, true);
            m.CutBy(pl4, true);
            m.CutBy(pl5, true);
            m.CutBy(pl6, true);
            m.CutBy(pl7, true);
            // The six caps are merged into the body; only the last call passes true as its first
            // flag.
            m.MergeWith(plm1, false, true);
            m.MergeWith(plm2, false, true);
            m.MergeWith(plm3, false, true);
            m.MergeWith(plm4, false, true);
            m.MergeWith(plm5, false, true);
            m.MergeWith(plm6, true, true);


            return m;
        }


        /// <summary>
        /// Same six-sided cut and caps as Muffer, but only the upper end of the outer wall is
        /// rounded: the profile goes straight from (Rs, 0) out to (Ra, 0) and up to dHeight -
        /// zcoord. zcoord still places pl2 and pl5 and still needs Ri no larger than Ra.
        /// </summary>
        public Mesh Muffer_HSCB(double dHeight, double Ra, double Ri, double Rs)
        {
            Line line0 = new Line(Rs, 0, 0, Ra, 0, 0);
            double angle = Math.Asin(Ri / Ra);
            double zcoord = Ra * (Math.Cos(angle));

            
            Line line1 = new Line(Ra, 0, 0, Ra, dHeight - zcoord, 0);
            Arc arc1 = new Arc(new Point3D(Ri + Ra, dHeight, 0), new Point3D(Ra, dHeight - zcoord, 0), new Point3D(Ri, dHeight, 0));
            Line line2 = new Line(Ri, dHeight, 0, Rs, dHeight, 0);
            Line line3 = new Line(Rs, dHeight, 0, Rs, 0, 0);

            ICurve[] b = { line0,  line1, arc1, line2, line3 };
            CompositeCurve c = new CompositeCurve(b);

            Mesh m = c.RevolveAsMesh(0, 2.0 * Math.PI, Vector3D.AxisY, Point3D.Origin, 36, 0.1);


            Plane pl2 = new Plane(new Point3D(0, 0, zcoord), Vector3D.AxisZ);
            Plane pl3 = new Plane(new Point3D(Ra, 0, 0), new Vector3D(Math.Cos(Math.PI / 6.0) * Ra, 0, Math.Sin(Math.PI / 6.0) * Ra));
            Plane pl4 = new Plane(new Point3D(-Ra, 0, 0), new Vector3D(-Math.Cos(Math.PI / 6.0) * Ra, 0, Math.Sin(Math.PI / 6.0) * Ra));
            Plane pl5 = new Plane(new Point3D(0, 0, -zcoord), new Vector3D(0, 0, -1));
            Plane pl6 = new Plane(new Point3D(Ra, 0, 0), new Vector3D(Math.Cos(Math.PI / 6.0) * Ra, 0, -Math.Sin(Math.PI / 6.0) * Ra));
            Plane pl7 = new Plane(new Point3D(-Ra, 0, 0), new Vector3D(-Math.Cos(Math.PI / 6.0) * Ra, 0, -Math.Sin(Math.PI / 6.0) * Ra));

            CompositeCurve tempcurve = new CompositeCurve(m.Section(pl2, 0.001));
            Region tempregion = new Region(tempcurve);
            // Unlike Muffer, the caps are meshed without the Smooth nature argument.
            Mesh plm1 = tempregion.ConvertToMesh(0.15);
            plm1.CutBy(pl3, true);
            plm1.CutBy(pl4, true);

            tempcurve = new CompositeCurve(m.Section(pl3, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm2 = tempregion.ConvertToMesh(0.15);
            plm2.CutBy(pl2, true);
            plm2.CutBy(pl6, true);

            tempcurve = new CompositeCurve(m.Section(pl4, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm3 = tempregion.ConvertToMesh(0.15);
            plm3.CutBy(pl2, true);
            plm3.CutBy(pl7, true);

            tempcurve = new CompositeCurve(m.Section(pl5, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm4 = tempregion.ConvertToMesh(0.15);
            plm4.CutBy(pl6, true);
            plm4.CutBy(pl7, true);

            tempcurve = new CompositeCurve(m.Section(pl6, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm5 = tempregion.ConvertToMesh(0.15);
            plm5.CutBy(pl3, true);
            plm5.CutBy(pl5, true);

            tempcurve = new CompositeCurve(m.Section(pl7, 0.001));
            tempregion = new Region(tempcurve);
            Mesh plm6 = tempregion.ConvertToMesh(0.15);
            plm6.CutBy(pl4, true);
            plm6.CutBy(pl5, true);

            m.CutBy(pl2, true);
            m.CutBy(pl3, true);
            m.CutBy(pl4, true);
            m.CutBy(pl5, true);
            m.CutBy(pl6, true);
            m.CutBy(pl7, true);

            m.MergeWith(plm1,false,true);
            m.MergeWith(plm2,false,true);
            m.MergeWith(plm3,false,true);
            m.MergeWith(plm4,false,true);
            m.MergeWith(plm5,false,true);
            m.MergeWith(plm6,true,true);


            return m;
        }

        /// <summary>
        /// Builds a washer for the sizes in the table: thickness thick, outer diameter W and hole
        /// diameter dh. Any dD not in the table returns null, so callers must check for null.
        /// </summary>
        public Mesh UnterScheibe(int dD)
        {
            double thick, W, dh;
            switch (dD)
            {
                case 12:
                    thick = 3;
                    W = 24;
                    dh = 13.5;
                    break;

                case 14:
                    thick = 4;
                    W = 28;
                    dh = 15.5;
                    break;

                case 16:
                    thick = 4;
                    W = 30;
                    dh = 17.5;
                    break;

                // Example: dD 20 gives an outer radius of 18.5, a hole radius of 11 and a
                // thickness of 4.
                case 20:
                    thick = 4;
                    W = 37;
                    dh = 22;
                    break;

                case 22:
                    thick = 4;
                    W = 39;
                    dh = 24;
                    break;

                case 24:
                    thick = 4;
                    W = 44;
                    dh = 26;
                    break;

                case 27:
                    thick = 5;
                    W = 50;
                    dh = 30;
                    break;

                case 30:
                    thick = 5;
                    W = 56;
                    dh = 33;
                    break;

                case 36:
                    thick = 6;
                    W = 66;
                    dh = 39;
                    break;


                default:
                    return null;
            }

            Region a = Region.CreateCircle(W / 2);
            Region b = Region.CreateCircle(dh / 2);
            // Subtracting the hole circle from the outer circle leaves one ring; its first region
            // is meshed and extruded along Z by the thickness.
            Region[] temp = Region.Difference(a, b);
            Mesh m = temp[0].ConvertToMesh(0.15);
            m.ExtrudePlanar(new Vector3D(0, 0, thick));
            return m;
        }
        #endregion

    }
}
