/*
 * Builds Eyeshot blocks for HSCB connector assemblies from meshes such as a cylinder, a head, a
 * ring and a bolt, and caches each block in Blocks under a key made from its input dimensions, so
 * repeated calls with equal inputs return the stored key. The same partial class also holds
 * helpers for screen-space edge picking, dimension entities and red force and moment arrows. The
 * arrow helpers add meshes to Entities and value labels to Viewports[0], plus optional name labels
 * to Viewports[2]. They read shared fields such as cylRadius, cylLength, coneRadius, coneLength,
 * mRadius, labelvec and the label fonts and colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

using devDept.Eyeshot.Labels;
using System.Drawing;
using Label = devDept.Eyeshot.Labels.Label;
using Region = devDept.Eyeshot.Entities.Region;
using devDept.Graphics;
using System.ComponentModel;
using Component = devDept.Eyeshot.Entities.Component;


namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase:devDept.Eyeshot.Model
    {



        #region EVNODOR-.. Core
        
        /// <summary>
        /// Returns the key of a block holding the connector meshes for the given type, or an empty
        /// string when dA is not positive or any step throws. The type string decides the parts:
        /// "EVNODOR-B-SH" adds a head and shortens the cylinder, the three types "EVNODOR-B-SH",
        /// "EVNODOR-B-S" and "EVNODOR-B-SD" add a ring, and "EVNODOR-B-SD" also adds a second ring
        /// and a second bolt.
        /// </summary>
        public string HSCBConnector(double dA, double L,
                            double headB, double headH,
                            double offsetY,
                            string type = "EVNODOR-B-SH",
                             bool bSocketScrew = true)
        {
            try
            {
                // A non-positive diameter yields no block, and callers receive an empty key rather
                // than an exception.
                if (dA <= 0) return "";
                   
                double hexWidth = 4; // A
                double nutH = 6; // B
                double nutD = 5 * dA ; // D
                double nutT = dA; // S
                double nutT2 = dA / 2 + 2; // E
                double C = dA / 2; // C
               

                // The ladder picks table values by the first bound dA does not exceed, so dA = 15
                // takes the dA <= 16 row: nutH 8, nutD 48, nutT 14. Above 26 the defaults above
                // remain, so dA = 30 gives nutD 150 and nutT 30. nutT2 and C always stay derived
                // from dA.
                if (dA <= 12)
                {
                    hexWidth = 4;
                    nutH = 6;
                    nutD = 36;
                    nutT = 11;
                }
                else if (dA <= 14)
                {
                    hexWidth = 4;
                    nutH = 7;
                    nutD = 42;
                    nutT = 13;
                }
                else if (dA <= 16)
                {
                    hexWidth = 4;
                    nutH = 8;
                    nutD = 48;
                    nutT = 14;
                }
                else if (dA <= 18)
                {
                    hexWidth = 4;
                    nutH = 8;
                    nutD = 56;
                    nutT = 16;
                }
                else if (dA <= 20)
                {
                    hexWidth = 5;
                    nutH = 10;
                    nutD = 60;
                    nutT = 17;
                }
                else if (dA <= 22)
                {
                    hexWidth = 5;
                    nutH = 10;
                    nutD = 68;
                    nutT = 19;

                }
                else if (dA <= 25)
                {
                    hexWidth = 5;
                    nutH = 12.5;
                    nutD = 75;
                    nutT = 21;
                }
                else if (dA <= 26)
                {
                    hexWidth = 5;
                    nutH = 12.5;
                    nutD = 75;
                    nutT = 24;
                }


                // The key holds type, dA, L, head size, offsetY and screw kind, so a later call
                // that differs in any of them builds its own block.
                string key = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}", type, dA, L, headB, headH, offsetY, bSocketScrew);
                // An existing block with this key is reused unchanged, so later edits to the
                // building code do not reach blocks already in the model.
                if (Blocks.Contains(key)) return key;

                Block b = new Block(key);


                // Zylinder
                double len = (type == "EVNODOR-B-SH") ?(L - hexWidth):L;
                // For the head type the cylinder is shortened by hexWidth and then moved up by the
                // same amount, so with L = 200 and hexWidth = 4 it spans 4 to 200 and the space 0
                // to 4 is left for the head.
                Mesh cyl =  MakeCylinder(dA / 2, len, 64);

                if (type == "EVNODOR-B-SH")
                    cyl.Translate(0, 0, hexWidth);                

                // A quarter turn about X maps +Z to -Y, so parts built along Z end up running
                // along negative Y, which is why the ring and bolt are later moved to -L on Y.
                Rotation r = new Rotation(Math.PI/2,Vector3D.AxisX);
                cyl.TransformBy(r);

                cyl.ColorMethod = colorMethodType.byEntity;
                cyl.Color = Color.SteelBlue;
                cyl.LayerName = "HSCB_3D";

                b.Entities.Add(cyl);

                // Innengewinde Kopf hexagon mit Appendix
                if (type == "EVNODOR-B-SH")
                {
                    // The head mesh is centred on the origin in X and Y by the half-width and
                    // half-height shift before the same quarter turn is applied.
                    Mesh cyl2 = AnchorHeader(headH,headB,(dA / 2), hexWidth, nutH);
                    cyl2.Translate (-headB /2, -headH / 2, 0);
                    cyl2.TransformBy(r);

                    cyl2.ColorMethod = colorMethodType.byEntity;
                    cyl2.Color = Color.SteelBlue;
                    cyl2.MaterialName = metalMatName;
                    cyl2.LayerName = "HSCB_3D";
                    b.Entities.Add(cyl2);
                }


                // Gewindering
                if (type == "EVNODOR-B-SH" || type == "EVNODOR-B-S" || type == "EVNODOR-B-SD")
                {
                    Mesh c = Muffer_HSCB(nutD, nutT, nutT2, C);

                    c.ColorMethod = colorMethodType.byEntity;
                    c.Color = Color.SteelBlue;
                    c.MaterialName = metalMatName;
                    c.LayerName = "HSCB_3D";

                    if (type == "EVNODOR-B-SD")
                    {
                        // The clone is taken before the original ring is moved to -L, so the
                        // second ring stays at the origin end and gets only its own two rotations.
                        Mesh c2 = (Mesh)c.Clone();
                        c2.Rotate(Math.PI / 2, Vector3D.AxisY);                                                
                        c2.Rotate(Math.PI, Vector3D.AxisX);
                        c2.LayerName = "HSCB_3D";
                        b.Entities.Add(c2);
                    }


                    // The ring is moved along Y to -L, the far end of the rotated cylinder, and
                    // then turned about Y.
                    c.Translate(0, -L, 0);
                    c.Rotate(Math.PI / 2, Vector3D.AxisY);
                    b.Entities.Add(c);
                }
                          

                // bolzen
                double sH = (Math.Abs(dA - 25) < 0.1) ? 27 : dA; // B SW

                // The bolt size is 27 when dA is within 0.1 of 25 and dA otherwise, and the int
                // cast truncates, so dA = 12.5 asks for size 12.
                Mesh mb = bSocketScrew ?
                    InnenSechskantSchraube((int)sH, true, true, 0):
                    SechskantSchraube((int)sH, true, true, 0);
                mb.ColorMethod = colorMethodType.byEntity;
                mb.Color = bSocketScrew ?Color.DarkRed : Color.Red;

                if (type == "EVNODOR-B-SD")
                {
                    // The second bolt is cloned before the main bolt is transformed; the -90
                    // degree turn about X maps +Z to +Y, and the shift of +offsetY puts it on the
                    // opposite side from the main bolt.
                    Mesh c2 = (Mesh)mb.Clone();
                    c2.Rotate(-Math.PI / 2, Vector3D.AxisX);
                    c2.Translate(0, offsetY , 0);
                    b.Entities.Add(c2);
                }


                
                // The main bolt goes to Y = -L - offsetY, beyond the far ring by offsetY.
                mb.TransformBy(r);
                mb.Translate(0, -L - offsetY, 0);
                b.Entities.Add(mb);

                
                // AddOrReplace is reached only when the key was absent, after all meshes are in
                // the block.
                Blocks.AddOrReplace(b);

                return key;

            }
            catch (Exception)
            {
                // Any failure while building yields an empty key and no block is stored.
                return "";
            }
        }

        /// <summary>
        /// Builds a bent bar block: a straight run along Y, a quarter bend and a run down along -Z,
        /// swept with circular section dA/2, plus a ring and a bolt at the start. Returns the key,
        /// or an empty string if anything throws.
        /// </summary>
        public string HSCB_SB(double dA, double dBR,
                        double deltaX, double deltaY,
                        double headB, double headH,
                        double deltaY2Draw , 
                        double offsetY,
                        bool bSocketScrew = true)
        {
           
            try
            {
                    
                // The "#" format rounds to whole numbers and prints nothing for zero, so inputs
                // that differ by less than the rounding share one key and one block; the key
                // stores the derived reach values rather than deltaX and deltaY.
                string key = string.Format("EVNODOR-B-SB-{0:#}-{1:#}-{2:#}-{3:#}-{4}-{5}", dA, deltaX  + dBR/2 + dA, deltaY + dBR / 2 + dA, dBR, offsetY, bSocketScrew);
                // A suffix is added only when the drawn depth is shorter than deltaY, because only
                // then does the swept path differ from the full depth.
                if (deltaY2Draw < deltaY)
                    key += string.Format("({0:F0})", deltaY2Draw);

                if (Blocks.Contains(key)) return key;

                double nutW = dA;
                double nutH = 5 * dA;
                double nutT2 = dA / 2 + 2; // E
                double C = dA / 2;


                // Same size ladder as HSCBConnector: dA = 16 gives nutH 48 and nutW 14, and above
                // 26 the 5 * dA and dA defaults stay.
                if (dA <= 12)
                {
                    nutH = 36;
                    nutW = 11;
                }
                else if (dA <= 14)
                {
                    nutH = 42;
                    nutW = 13;
                }
                else if (dA <= 16)
                {
                    nutH = 48;
                    nutW = 14;
                }
                else if (dA <= 18)
                {
                    nutH = 56;
                    nutW = 16;
                }
                else if (dA <= 20)
                {
                    nutH = 60;
                    nutW = 17;
                }
                else if (dA <= 22)
                {
                    nutH = 68;
                    nutW = 19;

                }
                else if (dA <= 25)
                {
                    nutH = 75;
                    nutW = 21;
                }
                else if (dA <= 26)
                {
                    nutH = 75;
                    nutW = 24;
                }


                
                // nX is the bend radius to the bar axis, half the bend diameter plus half the bar
                // diameter; dBR = 64 and dA = 16 give 40.
                double nX = dBR / 2 + dA / 2;

                double deltaYS = nutH / 2;
                // The straight run is shortened by half the ring height and the sweep is later
                // moved +nutH/2 in Y, so the straight part still ends at the original deltaX; with
                // deltaX 200 and nutH 48 it runs from Y 24 to 200.
                deltaX -= deltaYS;

                // The path is the straight run along Y, a quarter arc in the YZ plane centred at
                // (0, deltaX, -nX), and a run down along -Z by the shorter of deltaY2Draw and
                // deltaY; in the example the bend ends at Y 240.
                Line l = new Line(0, 0, 0, 0, deltaX, 0);
                Arc a = new Arc(new Point3D(0, deltaX, -nX), new Point3D(0, deltaX, 0), new Point3D(0, deltaX + nX, -nX));
                Line l2 = new Line(0, deltaX + nX, -nX, 0, deltaX + nX, -nX - Math.Min(deltaY2Draw, deltaY));
                ICurve[] c = new ICurve[] { l, a, l2 };
                CompositeCurve cr = new CompositeCurve(c);

                // The section circle lies on the XZ plane, perpendicular to the first path
                // segment, and is swept along the composite path with a 0.1 tolerance.
                Circle cir = new Circle(Plane.XZ, new Point3D(0, 0, 0), dA / 2);
                Region re = new Region(cir);
                Mesh res = re.SweepAsMesh(cr, 0.1, sweepMethodType.FrenetSerretFrame, Mesh.natureType.Plain);


                res.ColorMethod = colorMethodType.byEntity;
                res.Color = Color.SteelBlue;
                res.LayerName = "HSCB_3D";


                Block b = new Block(key);


                res.Translate(0, nutH / 2 , 0 );
                b.Entities.Add(res);

                // Gewindering
                Mesh c2 = Muffer_HSCB(nutH, nutW, nutT2, C);

                c2.ColorMethod = colorMethodType.byEntity;
                c2.Color = Color.Gray;
                c2.MaterialName = metalMatName;
                c2.Translate(0, 0, 0);
                c2.LayerName = "HSCB_3D";

                b.Entities.Add(c2);

                // bolzen
                double sH = (Math.Abs(dA - 25) < 0.1) ? 27 : dA; // B SW
                // Bolt size and int truncation follow the same rule as in HSCBConnector; the bolt
                // is turned to -Y and set back by offsetY from the ring.
                Mesh mb = bSocketScrew ?
                    InnenSechskantSchraube((int)sH, true, true, 0 ):
                                        SechskantSchraube((int)sH, true, true, 0);

                Rotation r = new Rotation(Math.PI/2,Vector3D.AxisX);
                mb.TransformBy(r);
                mb.Translate(0, -offsetY, 0);
                mb.ColorMethod = colorMethodType.byEntity;
                mb.Color = bSocketScrew ? Color.DarkRed : Color.Red;
                b.Entities.Add(mb);

                             

                Blocks.AddOrReplace(b);

                return key;

            }
            catch (Exception)
            {
                return "";
            }


        }





        #endregion

        #region helper functions

        /// <summary>
        /// Returns the window's top-left corner. When it is maximized, the private _actualLeft and
        /// _actualTop fields are read by reflection instead of Left and Top.
        /// </summary>
        protected System.Windows.Point GetWindowActualPosition(System.Windows.Window window)
        {
            if (window.WindowState == System.Windows.WindowState.Maximized)
            {
                var leftField = typeof(System.Windows.Window).GetField("_actualLeft", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                var topField = typeof(System.Windows.Window).GetField("_actualTop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                // If either private field is not found, it falls through to Left and Top.
                if (leftField != null && topField != null)
                    return new System.Windows.Point((double)leftField.GetValue(window), (double)topField.GetValue(window));
            }
            return new System.Windows.Point(window.Left, window.Top);
            
        }


        /// <summary>
        /// Updates minDist and nearestEdge through ref only when an edge comes strictly closer, so
        /// the caller seeds minDist and on equal distances the earlier edge is kept. Each edge's
        /// endpoints are projected with WorldToScreen and compared in screen space; a null list
        /// leaves both values unchanged.
        /// </summary>
        protected void FindClosestEdge(Point2D mousePos, IList<IndexLine> edges, IList<Point3D> vertices, ref double minDist, ref Segment2D nearestEdge)
        {
            if (edges == null) return;

            foreach (IndexLine edge in edges)
            {
                // V1 and V2 index into vertices, so every index must be in range for the list
                // passed in.
                Point3D v1 = vertices[edge.V1];
                Point3D v2 = vertices[edge.V2];



                Point2D p1 = WorldToScreen(v1);



                Point2D p2 = WorldToScreen(v2);

                Segment2D edgeLine = new Segment2D(p1, p2);
                double closestU = edgeLine.ClosestPointTo(mousePos);

                // Only edges whose closest parameter lies within 0 to 1, where the foot of the
                // perpendicular falls on the segment, are considered; an edge nearest at an
                // endpoint beyond that is skipped.
                if (closestU >= 0 && closestU <= 1)
                {
                    Point2D closestPoint = edgeLine.PointAt(closestU);
                    double dist = Point2D.Distance(mousePos, closestPoint);

                    if (dist < minDist)
                    {
                        minDist = dist;
                        nearestEdge = edgeLine;
                    }
                }



            }



        }

        /// <summary>
        /// Returns false only when both segments exist and P0 and P1 match within 1e-6 in the same
        /// order; a reversed segment, or a null on either side, counts as different.
        /// </summary>
        protected bool Different(Segment2D seg1, Segment2D seg2)
        {
            if (seg1 != null && seg2 != null &&
               Math.Abs(seg1.P0.X - seg2.P0.X) < 1e-6 &&
               Math.Abs(seg1.P0.Y - seg2.P0.Y) < 1e-6 &&
               Math.Abs(seg1.P1.X - seg2.P1.X) < 1e-6 &&
               Math.Abs(seg1.P1.Y - seg2.P1.Y) < 1e-6) return false;
                return true;
        }

        /// <summary>
        /// Invokes an empty delegate at Background priority and waits, so queued dispatcher work of
        /// higher priority, such as rendering and input, runs first.
        /// </summary>
        public static void DoEvents()
        {
            if (System.Windows.Application.Current.Dispatcher != null)
                System.Windows.Application.Current.Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    new System.Threading.ThreadStart(delegate { }));
        }

        /// <summary>
        /// Builds a tick-ended linear dimension tagged "NamedDim". A negative istVal, the default,
        /// shows the infinity sign with text 10 units taller. A value below minVal is drawn red.
        /// </summary>
        protected NamedLinearDim MakeLinearDim(Plane dimPlane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, string propName = "", double minVal = -1 , double istVal = -1 , double textHeight = 12.0)
        {

            NamedLinearDim ret = new NamedLinearDim(dimPlane,extLine1,extLine2,dimLinePos,textHeight);
            ret.LeftArrowhead = arrowheadType.Tick;
            ret.RightArrowhead = arrowheadType.Tick;
            ret.ArrowheadSize = 15.0;
            ret.Simplify = false;
            ret.StyleName = "Arial";
            ret.Precision = 1;
            ret.EntityData = "NamedDim";
            
            if (propName != "") ret.NameProp = propName;

            // When istVal is negative the override check below cannot fire, because it also needs
            // istVal > 0, so the infinity sign stays.
            if (istVal < 0)
            {
                ret.TextOverride = "∞";
                ret.Height = textHeight + 10.0;
            }
            else if (istVal < minVal) 
            {
                ret.Color = System.Drawing.Color.Red;
                ret.ColorMethod = colorMethodType.byEntity;
            }
            
            // A positive istVal that differs from the measured distance by more than 0.01 replaces
            // the text: measured 250 and istVal 248.4 show "(248)". An istVal of zero keeps the
            // measured text.
            if ((Math.Abs(ret.Distance - istVal) > 0.01) && (istVal > 0))
            {
                ret.TextOverride = string.Format("({0:F0})",istVal);
            }
            
            ret.LineWeight = 0.1f;

            return ret;


        }

        /// <summary>
        /// Adds a vertical red force arrow and its value label near (offsetX, offsetY, offsetZ +
        /// deltaZ). The sign of val picks direction and placement; both labels sit at the top of
        /// the arrow's span.
        /// </summary>
        protected void createArrowFed(double offsetX, double offsetY, double offsetZ , double val , string label = "" , Vector2D labelV = null, Vector2D labelV2 =null , string layer = "Default")
        {

            Mesh arrowZ = Mesh.CreateArrow(cylRadius, cylLength, coneRadius, coneLength, 64,
                                            Mesh.natureType.Plain
                                            );
            // CreateArrow mesh is defined on XY plane and lying along X
            arrowZ.EdgeStyle = Mesh.edgeStyleType.Sharp;
            // The label "Ned,col" lifts the arrow start to 80 above offsetZ instead of 50.
            double deltaZ = 50;
            if (label == "Ned,col") deltaZ = 80;
            Translation tr = new Translation(offsetX, offsetY, offsetZ + deltaZ); // arrow start offset
            Rotation r = new Rotation(-Math.PI / 2, Vector3D.AxisY);

            // A -90 degree turn about Y maps the arrow's +X axis to +Z, pointing up from the base;
            // for val >= 0 a +90 degree turn points it down along -Z from a start raised by the
            // full arrow length, so its tip lands at the base.
            if (val >= 0) // if is tension
            {
                tr = new Translation(offsetX, offsetY, offsetZ + deltaZ + cylLength + coneLength); 
                r = new Rotation(Math.PI / 2, Vector3D.AxisY);
            }

            Transformation trans = tr * r;
           

           

           
            arrowZ.TransformBy(trans);
            arrowZ.EntityData = label;
            arrowZ.LineWeight = 0.1f;
            Entities.Add(arrowZ,layer ,  Color.Red);

            
           
            Point3D pt = new Point3D(offsetX, offsetY, offsetZ + deltaZ + cylLength + coneLength);

            // The label shows the magnitude only, with direction given by the arrow: val = -12.5
            // shows "12.50 kN", or "12.50 kN/m" when the label is "Ped".
            string sVal = Math.Abs(val).ToString("0.00") + ((label == "Ped") ? " kN/m" : " kN");
            // labelvec, a class field, is the default label offset when none is passed.
            if (labelV == null) labelV = labelvec;
            PropLabel pl1 = new PropLabel(pt, sVal, labelfont, labeltxtcolor, labelV);
            pl1.FillColor = Color.FromArgb(88, Color.White);
            pl1.NameProp = label;
            pl1.Selectable = true;

            Viewports[0].Labels.Add(pl1);


            // The name label goes to Viewports[2] only when a label text and a second offset are
            // both given, so that viewport must exist in that case.
            if (label != "" && (labelV2 != null))
            {
                PropLabel pl2 = new PropLabel(pt, label, labelfont2, labeltxtcolor, labelV2);
                pl2.FillColor = Color.FromArgb(88, Color.Gray);
                pl2.NameProp = label;
                pl2.Selectable = false;
                Viewports[2].Labels.Add(pl2);
            }




        }

        /// <summary>
        /// Adds a red arrow in the XY plane, 10 above offsetZ, for a horizontal force. posY and the
        /// sign of val choose which side of offsetY the arrow spans and which way it points.
        /// </summary>
        protected void createArrowHed(double offsetX, double offsetY, double offsetZ, double val , bool posY = false , string label = "", Vector2D labelV = null , Vector2D labelV2 = null , string layer = "Default")
        {

            Mesh arrowX = Mesh.CreateArrow(cylRadius, cylLength, coneRadius, coneLength, 64,
                                            Mesh.natureType.Plain
                                            );
            // CreateArrow mesh is defined on XY plane and lying along X
            arrowX.EdgeStyle = Mesh.edgeStyleType.Sharp;
            
            // The default case, val < 0 without posY, starts one arrow length below offsetY, and
            // the quarter turn about Z maps +X to +Y, so the tip ends at offsetY.
            Translation tr = new Translation(offsetX, offsetY - coneLength -cylLength, offsetZ + 10); 
            if (posY) tr = new Translation(offsetX, offsetY , offsetZ + 10); 
            Rotation r = new Rotation(Math.PI / 2, Vector3D.AxisZ);

            // The 3π/2 turn maps +X to -Y, so the arrow starts at offsetY and points away toward
            // -Y.
            if (val >= 0 && !posY ) // if is pos X
            {

                tr = new Translation(offsetX, offsetY  , offsetZ + 10);               
                r = new Rotation(3*Math.PI / 2, Vector3D.AxisZ);

            }

            // With posY a positive val keeps the start at offsetY pointing +Y; a negative val
            // starts one length beyond and points back to offsetY.
            if (val < 0 && posY ) // if is pos Y
            {

                tr = new Translation(offsetX, offsetY + coneLength + cylLength, offsetZ + 10);                
                r = new Rotation(3*Math.PI / 2, Vector3D.AxisZ);

            }
            

            Transformation trans = tr * r;
           
           

            arrowX.TransformBy(trans);
            arrowX.EntityData = label;
            arrowX.LineWeight = 0.1f;
            Entities.Add(arrowX, layer, Color.Red);

            

            // The label sits at the far end of the span: one arrow length below offsetY, or above
            // it with posY, whatever the sign.
            Point3D pt = new Point3D(offsetX , offsetY - cylLength - coneLength , offsetZ + 10);
            if (posY) pt = new Point3D(offsetX , offsetY + cylLength + coneLength , offsetZ + 10);

            // Only the magnitude with " kN" is shown; the unit does not depend on the label,
            // unlike createArrowFed.
            string sVal = Math.Abs(val).ToString("0.00") + " kN";
            if (labelV == null) labelV = labelvec;
            PropLabel pl1 = new PropLabel(pt, sVal, labelfont, labeltxtcolor, labelV);
            pl1.FillColor = Color.FromArgb(88, Color.White);
            pl1.NameProp = label;
            pl1.Selectable = true;

            Viewports[0].Labels.Add(pl1);


            if (label != "" && (labelV2 != null))
            {
                PropLabel pl2 = new PropLabel(pt, label, labelfont2, labeltxtcolor, labelV2);
                pl2.FillColor = Color.FromArgb(88, Color.Gray);
               
                pl2.Selectable = false;
                pl2.NameProp = label;
                Viewports[2].Labels.Add(pl2);
            }

        }

        /// <summary>
        /// Draws a moment symbol: a 270 degree tube of radius mRadius around (offsetX, offsetY,
        /// offsetZ + 10) in the YZ plane, with a cone at one end chosen by the sign of val, and a
        /// label with the signed value in kNm.
        /// </summary>
        protected void createArrowMx(double offsetX, double offsetY, double offsetZ, double val, string label = "", Vector2D labelV = null , Vector2D labelV2 =null,string layer = "Default" )
        {

            // A cylinder length of 0.001 leaves essentially only the cone, which serves as the
            // arrowhead on the tube.
            Mesh circL = Mesh.CreateArrow(cylRadius, 0.001, coneRadius, coneLength, 64,
                    Mesh.natureType.Plain
                                            );
           
            circL.EdgeStyle = Mesh.edgeStyleType.Sharp;
            Translation pref;
            // For val < 0 the cone is turned so +X maps to +Z and moved to -mRadius on Y;
            // otherwise +X maps to -Y and it moves to +mRadius on Z, the other end of the arc.
            if (val < 0) // if is mxy <0
            {
                circL.Rotate(Utility.DegToRad(-90), Vector3D.AxisY);
                pref = new Translation(0, -mRadius, 0);
                circL.TransformBy(pref);
            }
            else
            {
                circL.Rotate(Utility.DegToRad(-90), Vector3D.AxisZ);
                pref = new Translation(0, 0, mRadius);
                circL.TransformBy(pref);

            }


            Translation mv = new Translation(offsetX, offsetY, offsetZ + 10);
            circL.TransformBy(mv);
            // The 180 degree flip about X through the symbol centre is also applied to the tube
            // below, so head and tube stay aligned.
            circL.Rotate(Utility.DegToRad(180), Vector3D.AxisX, new Point3D(offsetX, offsetY, offsetZ + 10));
            circL.EntityData = label;

            Entities.Add(circL, layer, Color.Red);



            // meshcrc


            Circle c1 = new Circle(Plane.XY, cylRadius);
            Region cr = new Region(c1);
            // The disc of radius cylRadius is revolved 270 degrees about an X axis through (0,
            // -mRadius, 0), which gives a tube arc of radius mRadius.
            Mesh m = cr.ConvertToMesh(0.15, Mesh.natureType.NonUniform);
            m.RevolvePlanar(0, Utility.DegToRad(270), Vector3D.AxisX, new Point3D(0,-mRadius,0), 64, Mesh.natureType.Plain);
            m.EdgeStyle = Mesh.edgeStyleType.Sharp;
            

            // After the -180 degree turn the revolve centre lies at +mRadius on Y, so the -mRadius
            // shift below puts it at offsetY.
            m.Rotate(Utility.DegToRad(-180), Vector3D.AxisX);


            Translation tr = new Translation(offsetX, offsetY - mRadius, offsetZ + 10);
            m.TransformBy(tr);

            m.Rotate(Utility.DegToRad(180), Vector3D.AxisX, new Point3D(offsetX, offsetY, offsetZ + 10));
            m.EntityData = label;
          
            Entities.Add(m, layer, Color.Red);





            // The label anchor starts near the cone end for each sign; the flip below uses centre
            // offsetZ, not offsetZ + 10. For val >= 0, (x, y - coneLength, z + mRadius) becomes
            // (x, y + coneLength, z - mRadius + 10).
            Point3D pt = new Point3D(offsetX , offsetY - coneLength , offsetZ + mRadius);
            if (val < 0) pt = new Point3D(offsetX, offsetY - mRadius, offsetZ + coneLength + 10);

            Rotation rt = new Rotation(Utility.DegToRad(180), Vector3D.AxisX, new Point3D(offsetX, offsetY, offsetZ));

            pt.TransformBy(rt);
            pt.Z += 10;

            if (labelV == null) labelV = labelvec;
            // Unlike the force arrows the text keeps the sign of val, so -3.5 shows "-3.50 kNm".
            var pl1 = new PropLabel(pt, val.ToString("0.00") + " kNm", labelfont, labeltxtcolor, labelV);
            pl1.Alignment = ContentAlignment.BottomCenter;
            pl1.FillColor = Color.FromArgb(88, Color.White);
            pl1.Selectable = true;
            pl1.NameProp = label;
            Viewports[0].Labels.Add(pl1);

            // As in the force helpers, the name label is placed in Viewports[2] only with a label
            // text and a second offset.
            if (label != "" && (labelV2 != null))
            {
                var pl2 = new PropLabel(pt, label, labelfont2, labeltxtcolor, labelV2);
                pl2.Alignment = ContentAlignment.BottomCenter;
                pl2.FillColor = Color.FromArgb(88, Color.Gray);
                pl2.Selectable = false;
                pl2.NameProp = label;
                Viewports[2].Labels.Add(pl2);
            }


        }

        #endregion


    }
}
