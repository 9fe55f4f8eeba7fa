using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Markup;
using System.Windows.Media;

using EVNODOR.Contracts;
using EVNODOR.ViewModel;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using System.Drawing;

namespace EVNODOR.MergedReport
{
    /// <summary>
    /// Renders a position's 3D view off-screen on this object's dispatcher thread, as Eyeshot
    /// controls need their owning UI thread.
    /// </summary>
    public class GraphicImagen : DispatcherObject
    {
        private IPosition pos2draw;

        public GraphicImagen()
        { }

        public GraphicImagen(IPosition pos)
        {
            this.Pos2draw = pos;
        }

        #region properties

        public IPosition Pos2draw
        {
            get { return pos2draw; }
            set { pos2draw = value; }
        }

        public void CreateGraphicImageInBackground()
        {
            try
            {
                if (this.Pos2draw != null)
                {
                    // Invoke blocks until rendering finishes, so the image exists before the
                    // report for the same position is built.
                    this.Dispatcher.Invoke(new Action(() =>
                       {
                           Graphic3DHiddenViewport viewport = new Graphic3DHiddenViewport();

                           // Initializes the viewports
                           viewport.InitializeViewports();

                           // Defines a grid object
                           viewport.Viewports[0].Grids.Add(new devDept.Eyeshot.Grid());

                           #region From Telerik view

                           // Fixed render size in pixels; the default image is taken at this
                           // resolution.
                           viewport.Size = new System.Drawing.Size(1446, 859);

                           viewport.CreateControl();

                           viewport.ActiveViewport.Grid.Visible = false;

                           // Determines the rotation center
                           viewport.Rotate.RotationCenter = rotationCenterType.ViewportCenter;

                           // EdgeThickness is used to define how thick the feature edges should draw in Rendered mode.
                           viewport.Rendered.EdgeThickness = 1;

                           // Boolean value to hide or show feature edge curves during Rendered mode.
                           viewport.Rendered.ShowEdges = false;

                           // Disables planar reflections in Rendered mode.
                           viewport.Rendered.PlanarReflections = false;

                           // Hides the control vertices of all curves and surfaces in the viewport
                           viewport.Viewports[0].ShowVertices = false;

                           // Hides the curve direction
                           viewport.ShowCurveDirection = false;

                           #endregion

                           viewport.Pos2Draw = this.Pos2draw;
                           viewport.Rebuild3dModel();
                           viewport.RedrawEVNODORDimensions();
                           viewport.GetDefaultImage();

                           // Each call creates and disposes its own viewport, so no rendering
                           // state carries over between positions.
                           viewport.Dispose();
                       }));
                }
            }
            catch (Exception e)
            {

                throw e;
            }

        }
        #endregion
    }
}
