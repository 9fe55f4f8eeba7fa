/*
 * Sets up a three-viewport 3D graphics pane and sends its toolbar clicks to the application's
 * Apply and Calculate commands. The constructor loads the XAML layout and then configures
 * viewportLayout1: its grid, rendering options and toolbars. Each of the three viewports gets
 * Apply and Calculate buttons, and all of them are wired to the same two handlers. Those handlers
 * pass the model's Position to commands held by CommandProvider. ZoomGraphic3d rebuilds the model
 * and fixes the camera of each viewport.
 */
using System;
using devDept.Geometry;
using devDept.Eyeshot;
using EVNODOR.ViewModel;
using EVNODOR.ViewModel.Resources;
using EVNODOR.Windows.Commands;
using System.Windows.Media.Imaging;
using System.Windows;
using devDept.Graphics;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// GraphicPane3D.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GraphicPane3D : System.Windows.Controls.UserControl
    {
        public GraphicPane3D()
        {
            InitializeComponent();
            // InitializeComponent must run first because it creates viewportLayout1 from the XAML,
            // and initializeViewport then configures it.
            initializeViewport();
        }

        private void initializeViewport()
        {
            try
            {
                this.viewportLayout1.ActiveViewport.Grid.Visible = true;
                this.viewportLayout1.ActiveViewport.Grid.AutoSize = true;
                // With AutoStep off, grid lines stay at the fixed Step of 50 set on the next line.
                this.viewportLayout1.ActiveViewport.Grid.AutoStep = false;
                this.viewportLayout1.ActiveViewport.Grid.Step = 50;
                this.viewportLayout1.Viewports[0].ToolBars[0].Position = ToolBar.positionType.TopLeft;

                // The origin symbol is hidden only when the active viewport has one.
                if (this.viewportLayout1.ActiveViewport.OriginSymbol != null)
                    this.viewportLayout1.ActiveViewport.OriginSymbol.Visible = false;

                this.viewportLayout1.DisplayMode = displayType.Rendered;
                this.viewportLayout1.Rotate.RotationCenter = rotationCenterType.ModelCenter;
                this.viewportLayout1.Rendered.EdgeThickness = 1.0f;
                this.viewportLayout1.Rendered.ShowEdges = false;
                this.viewportLayout1.Rendered.PlanarReflections = false;
                this.viewportLayout1.Viewports[0].ShowVertices = false;
                this.viewportLayout1.ShowCurveDirection = false;
                this.viewportLayout1.Viewports[0].SortLabels = false;
                this.viewportLayout1.AutoHideLabels = false;
                this.viewportLayout1.SelectionColor = System.Drawing.Color.Orange;
                this.viewportLayout1.Rendered.ShadowMode = devDept.Graphics.shadowType.None;
                this.viewportLayout1.ViewportsGap = 0; //view port 간격

                //# . Tool bar 버튼 추가하기
                ToolBarButtonList buttons = new ToolBarButtonList(this.viewportLayout1.Viewports[0].ToolBars[0]);
                // Viewport 0's first six stock buttons are copied to indices 0 to 5. The separator
                // therefore lands at 6, Apply at 7 and Calculate at 8.
                buttons.Add(this.viewportLayout1.Viewports[0].ToolBars[0].Buttons[0]);
                buttons.Add(this.viewportLayout1.Viewports[0].ToolBars[0].Buttons[1]);
                buttons.Add(this.viewportLayout1.Viewports[0].ToolBars[0].Buttons[2]);
                buttons.Add(this.viewportLayout1.Viewports[0].ToolBars[0].Buttons[3]);
                buttons.Add(this.viewportLayout1.Viewports[0].ToolBars[0].Buttons[4]);
                buttons.Add(this.viewportLayout1.Viewports[0].ToolBars[0].Buttons[5]);

                buttons.Add(new ToolBarButton(null, "Separator", "", ToolBarButton.styleType.Separator, true));  //Separator

                // Tooltips come from the model's labels. The two images are reused below for the
                // buttons of viewports 1 and 2.
                string applytooltip = this.viewportLayout1.model.Apply_label;
                BitmapImage applyImg = new BitmapImage(new Uri("pack://application:,,,/EVNODOR.Windows.Controls;component/Images/apply64_black.png"));
                buttons.Add(new ToolBarButton(applyImg, "Apply", applytooltip, ToolBarButton.styleType.Button, true));  //ApplyButton

                string calculatetooltip = this.viewportLayout1.model.Calculate_label;
                BitmapImage calculateImg = new BitmapImage(new Uri("pack://application:,,,/EVNODOR.Windows.Controls;component/Images/calculater64.png"));
                buttons.Add(new ToolBarButton(calculateImg, "Calculate", calculatetooltip, ToolBarButton.styleType.Button, true));  //CalculateButton

                // The rebuilt list replaces the toolbar's buttons. Click handlers are attached
                // only afterwards, to the buttons in the live list.
                this.viewportLayout1.Viewports[0].ToolBars[0].Buttons = buttons;

                // Indices 7 and 8 must match the build order above. Copying one more or one fewer
                // stock button shifts Apply and Calculate, and these handlers then attach to the
                // wrong buttons.
                this.viewportLayout1.Viewports[0].ToolBars[0].Buttons[7].Click += new ToolBarButton.ClickEventHandler(ApplyPushButtonClickEventHandler);
                this.viewportLayout1.Viewports[0].ToolBars[0].Buttons[8].Click += new ToolBarButton.ClickEventHandler(CalculatePushButtonClickEventHandler);


                // Viewports 1 and 2 keep their stock buttons, and a separator, Apply and Calculate
                // are appended to each.
                this.viewportLayout1.Viewports[1].ToolBars[0].Buttons.Add(new ToolBarButton(null, "Separator", "", ToolBarButton.styleType.Separator, true)); //Seperator
                this.viewportLayout1.Viewports[1].ToolBars[0].Buttons.Add(new ToolBarButton(applyImg, "Apply", applytooltip, ToolBarButton.styleType.Button, true)); //Apply Button
                this.viewportLayout1.Viewports[1].ToolBars[0].Buttons.Add(new ToolBarButton(calculateImg, "Calculate", calculatetooltip, ToolBarButton.styleType.Button, true)); //Calculate Button

                // Indices 5 and 6 hit Apply and Calculate only if this toolbar held four buttons
                // before the appends. In that case the separator is at 4, Apply at 5 and Calculate
                // at 6. The same rule holds for viewport 2.
                this.viewportLayout1.Viewports[1].ToolBars[0].Buttons[5].Click += new ToolBarButton.ClickEventHandler(ApplyPushButtonClickEventHandler);
                this.viewportLayout1.Viewports[1].ToolBars[0].Buttons[6].Click += new ToolBarButton.ClickEventHandler(CalculatePushButtonClickEventHandler);

                this.viewportLayout1.Viewports[1].ToolBars[0].Position = ToolBar.positionType.TopRight;

                this.viewportLayout1.Viewports[2].ToolBars[0].Buttons.Add(new ToolBarButton(null, "Separator", "", ToolBarButton.styleType.Separator, true)); //Seperator

                this.viewportLayout1.Viewports[2].ToolBars[0].Buttons.Add(new ToolBarButton(applyImg, "Apply", applytooltip, ToolBarButton.styleType.Button, true)); //Apply Button
                this.viewportLayout1.Viewports[2].ToolBars[0].Buttons.Add(new ToolBarButton(calculateImg, "Calculate", calculatetooltip, ToolBarButton.styleType.Button, true)); //Calculate Button

                this.viewportLayout1.Viewports[2].ToolBars[0].Buttons[5].Click += new ToolBarButton.ClickEventHandler(ApplyPushButtonClickEventHandler);
                this.viewportLayout1.Viewports[2].ToolBars[0].Buttons[6].Click += new ToolBarButton.ClickEventHandler(CalculatePushButtonClickEventHandler);

                this.viewportLayout1.Viewports[2].ToolBars[0].Position = ToolBar.positionType.TopRight;

                // Called only after all three toolbars hold their Apply and Calculate buttons.
                this.viewportLayout1.setCalcButtonBinding();

                // Invalidate forces a redraw so the settings above take effect on screen.
                this.viewportLayout1.Invalidate();

            }
            catch(Exception)
            {
                throw;
            }
        }




        /// <summary>
        /// Apply button event
        /// 툴바 버튼 클릭시 이벤트 처리 로직
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ApplyPushButtonClickEventHandler(object sender, EventArgs e)
        {
            // The cast requires CommandProvider.cmdApply to be a PositionApplyCommand; otherwise
            // it throws InvalidCastException. SetSilence(true) is set before Execute runs.
            PositionApplyCommand appCmd = (PositionApplyCommand)CommandProvider.cmdApply;
            appCmd.SetSilence(true);
            // The model must be a ViewModelBase. Its Position is the command parameter, the same
            // value Calculate receives.
            CommandProvider.cmdApply.Execute(((ViewModel.ViewModelBase)this.viewportLayout1.model).Position);

        }

        /// <summary>
        /// Calculate button event
        /// 툴바 버튼 클릭시 이벤트 처리 로직
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CalculatePushButtonClickEventHandler(object sender, EventArgs e)
        {
            // The model is cast to ViewModelBase and its Position is passed, as in the Apply
            // handler, but no SetSilence call comes first.
            CommandProvider.cmdCalculation.Execute(((ViewModel.ViewModelBase)this.viewportLayout1.model).Position);

        }

        /// <summary>
        /// Graphic 3D zoome 
        /// </summary>
        public void ZoomGraphic3d()
        {
            // The model is rebuilt before any ZoomFit so each fit measures the current geometry.
            this.viewportLayout1.Rebuild3dModel();
            viewportLayout1.Viewports[0].SetView(viewType.Trimetric);
            viewportLayout1.Viewports[0].ZoomFit(50);
            viewportLayout1.Viewports[0].InitialView = viewType.Trimetric;

            viewportLayout1.Viewports[1].SetView(viewType.Top);
            // Viewport 1 looks from the top, turned 90 degrees about the Z axis, with an
            // orthographic camera.
            viewportLayout1.Viewports[1].RotateCamera(Vector3D.AxisZ, 90, false);
            viewportLayout1.Viewports[1].Camera.ProjectionMode = projectionType.Orthographic;
            viewportLayout1.Viewports[1].ZoomFit(70);

            // Viewport 2 gives an orthographic left view. Viewport 0 keeps the trimetric view,
            // which is also its InitialView.
            viewportLayout1.Viewports[2].SetView(viewType.Left);
            viewportLayout1.Viewports[2].Camera.ProjectionMode = projectionType.Orthographic;
            viewportLayout1.Viewports[2].ZoomFit(50);

            // Focus goes back to viewport 0, the trimetric view.
            this.viewportLayout1.Viewports[0].Focus();

            //Rotate Setting off ( Only LeftMouse )
            RotateSettings rotateOff = new RotateSettings();
            // A single disabled RotateSettings instance is assigned to viewports 1 and 2, so only
            // viewport 0 keeps its rotation settings.
            rotateOff.Enabled = false;
            viewportLayout1.Viewports[1].Rotate = rotateOff;
            viewportLayout1.Viewports[2].Rotate = rotateOff;
        }

       
    }
}
