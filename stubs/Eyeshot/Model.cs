// Stand-in for the devDept Eyeshot CAD/3D engine (namespace devDept.Eyeshot), written from the callers.
// The Model control keeps its viewports, entities, layers, materials, text styles, blocks and labels;
// nothing is rendered. WriteToFileRaster writes a blank PNG image of the viewport's size. Unlock accepts no key.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using DColor = System.Drawing.Color;
using DPoint = System.Drawing.Point;
using DSize = System.Drawing.Size;

[assembly: XmlnsDefinition("http://schemas.devdept.com/winfx/2008/xaml/control", "devDept.Eyeshot")]
[assembly: XmlnsDefinition("http://schemas.devdept.com/winfx/2008/xaml/control", "devDept.Eyeshot.Entities")]
[assembly: XmlnsDefinition("http://schemas.devdept.com/winfx/2008/xaml/control", "devDept.Eyeshot.Labels")]
[assembly: XmlnsDefinition("http://schemas.devdept.com/winfx/2008/xaml/control", "devDept.Graphics")]
[assembly: XmlnsDefinition("http://schemas.devdept.com/winfx/2008/xaml/control", "devDept.Geometry")]
[assembly: XmlnsPrefix("http://schemas.devdept.com/winfx/2008/xaml/control", "ddes")]

namespace devDept.Eyeshot
{
    public enum backfaceColorMethodType { Cull, EntityColor }
    public enum elementPositionType { Inside, Outside }
    public enum arrowheadType { ArrowFilled, Tick }
    public enum sweepMethodType { FrenetSerretFrame, RotationMinimizing, RotationMinimizingFrames }
    public enum textureMappingType { Cubic }
    public enum viewType { Top, Bottom, Front, Rear, Left, Right, Dimetric, Trimetric, Axonometric }
    public enum projectionType { Perspective, Orthographic }
    public enum displayType { Shaded, Rendered }
    public enum rotationCenterType { CursorLocation, ViewportCenter, ModelCenter }
    public enum actionType { None }

    /// <summary>A named layer.</summary>
    public class Layer
    {
        public string Name { get; set; }
        public DColor Color { get; set; }
        public bool Visible { get; set; } = true;

        public Layer(string name) : this(name, DColor.Black, true) { }
        public Layer(string name, DColor color, bool visible = true) { Name = name; Color = color; Visible = visible; }
        public override string ToString() { return Name; }
    }

    /// <summary>The layers of a model, by index and by name. Index 0 is "Default".</summary>
    public class LayerKeyedCollection : Collection<Layer>
    {
        public LayerKeyedCollection() { Add(new Layer("Default")); }

        /// <summary>Adds a layer (or replaces the one of that name) and returns its index.</summary>
        public int Add(string name, DColor color, bool visible = true)
        {
            return AddLayer(new Layer(name, color, visible));
        }

        private int AddLayer(Layer layer)
        {
            int i = IndexOf(layer.Name);
            if (i >= 0) { this[i] = layer; return i; }
            base.Add(layer);
            return Count - 1;
        }

        public new void Add(Layer layer) { AddLayer(layer); }

        public int IndexOf(string name) { for (int i = 0; i < Count; i++) if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i; return -1; }
        public bool Contains(string name) { return IndexOf(name) >= 0; }

        /// <summary>The layer of that name; throws when it is missing.</summary>
        public Layer this[string name]
        {
            get
            {
                int i = IndexOf(name);
                if (i < 0) throw new KeyNotFoundException("Layer '" + name + "' not found.");
                return this[i];
            }
        }
    }

    /// <summary>The entities of a model or a block.</summary>
    public class EntityList : List<Entity>
    {
        /// <summary>Adds the entity on the named layer.</summary>
        public void Add(Entity entity, string layerName)
        {
            if (entity == null) return;
            if (layerName != null) entity.LayerName = layerName;
            base.Add(entity);
        }

        /// <summary>Adds the entity on the named layer with its own colour.</summary>
        public void Add(Entity entity, string layerName, DColor color)
        {
            if (entity == null) return;
            entity.Color = color;
            entity.ColorMethod = colorMethodType.byEntity;
            Add(entity, layerName);
        }

        public void Add(Entity entity, DColor color)
        {
            Add(entity, (string)null, color);
        }

        public new void Add(Entity entity) { if (entity != null) base.Add(entity); }

        public void ClearSelection() { foreach (var e in this) e.Selected = false; }

        /// <summary>Bounding box of the (non-null) entity boxes.</summary>
        public void UpdateBoundingBox()
        {
            var mins = this.Select(e => e.BoxMin).Where(p => p != null).ToList();
            var maxs = this.Select(e => e.BoxMax).Where(p => p != null).ToList();
            if (mins.Count == 0) { BoxMin = null; BoxMax = null; return; }
            BoxMin = new Point3D(mins.Min(p => p.X), mins.Min(p => p.Y), mins.Min(p => p.Z));
            BoxMax = new Point3D(maxs.Max(p => p.X), maxs.Max(p => p.Y), maxs.Max(p => p.Z));
        }

        public Point3D BoxMin { get; private set; }
        public Point3D BoxMax { get; private set; }
    }

    /// <summary>Block definitions by name.</summary>
    public class BlockKeyedCollection : Collection<Block>
    {
        public int IndexOf(string name) { for (int i = 0; i < Count; i++) if (this[i].Name == name) return i; return -1; }
        public bool Contains(string name) { return IndexOf(name) >= 0; }

        public void AddOrReplace(Block block)
        {
            int i = IndexOf(block.Name);
            if (i >= 0) this[i] = block; else Add(block);
        }
    }

    /// <summary>Materials by name.</summary>
    public class MaterialKeyedCollection : Collection<Material>
    {
        public int IndexOf(string name) { for (int i = 0; i < Count; i++) if (this[i].Name == name) return i; return -1; }
        public new void Add(Material m) { int i = IndexOf(m.Name); if (i >= 0) this[i] = m; else base.Add(m); }
    }

    /// <summary>A text style: a name and a font.</summary>
    public class TextStyle
    {
        public string Name { get; set; }
        public string FontFamilyName { get; set; }
        public System.Drawing.FontStyle Style { get; set; }
        public double WidthFactor { get; set; } = 1;

        public TextStyle(string name, string fontFamilyName, System.Drawing.FontStyle style, double widthFactor = 1)
        {
            Name = name; FontFamilyName = fontFamilyName; Style = style; WidthFactor = widthFactor;
        }

        public override string ToString() { return Name; }
    }

    /// <summary>Text styles by name.</summary>
    public class TextStyleKeyedCollection : Collection<TextStyle>
    {
        public TextStyleKeyedCollection() { Add(new TextStyle("Default", "Arial", System.Drawing.FontStyle.Regular, 1)); }
        public int IndexOf(string name) { for (int i = 0; i < Count; i++) if (this[i].Name == name) return i; return -1; }
        public new void Add(TextStyle t) { int i = IndexOf(t.Name); if (i >= 0) this[i] = t; else base.Add(t); }
    }

    /// <summary>The labels of a viewport.</summary>
    public class LabelList : List<Labels.Label>
    {
        public void ClearSelection() { foreach (var l in this) l.Selected = false; }
    }

    public class RotateSettings
    {
        public bool Enabled { get; set; } = true;
        public rotationCenterType RotationCenter { get; set; } = rotationCenterType.CursorLocation;
    }

    public class RenderedSettings
    {
        public float EdgeThickness { get; set; } = 1f;
        public bool ShowEdges { get; set; } = true;
        public bool PlanarReflections { get; set; }
        public shadowType ShadowMode { get; set; } = shadowType.Realistic;
    }

    public class BackfaceSettings
    {
        public backfaceColorMethodType ColorMethod { get; set; } = backfaceColorMethodType.Cull;
    }

    /// <summary>The viewport grid.</summary>
    public class Grid
    {
        public bool Visible { get; set; } = true;
        public bool AutoSize { get; set; } = true;
        public bool AutoStep { get; set; } = true;
        public double Step { get; set; } = 10;
    }

    public class Camera
    {
        public projectionType ProjectionMode { get; set; } = projectionType.Perspective;
    }

    public class CoordinateSystemIcon { public bool Visible { get; set; } = true; }
    public class OriginSymbol { public bool Visible { get; set; } = true; }

    /// <summary>Passed to <see cref="Model.DrawViewport"/>.</summary>
    public class DrawSceneParams
    {
        public DrawSceneParams(Viewport viewport) { Viewport = viewport; }
        public object Viewport { get; set; }
    }

    /// <summary>A job run by <see cref="Model.StartWork"/>.</summary>
    public abstract class WorkUnit
    {
        /// <summary>Does the job (synchronously in the stand-in).</summary>
        protected internal abstract void DoWork(Model model);
    }

    /// <summary>
    /// The CAD control: a WPF control that also offers the WinForms-style members the callers use
    /// (OnHandleCreated, OnDoubleClick, CreateControl, Size). Nothing is drawn.
    /// </summary>
    [ContentProperty("Viewports")]
    public class Model : System.Windows.Controls.Control, IDisposable
    {
        private DSize size = new DSize(800, 600);
        private bool handleCreated;

        public Model()
        {
            Viewports = new ViewportList(this);
            Loaded += (s, e) => CreateControl();
            MouseDoubleClick += (s, e) => OnDoubleClick(EventArgs.Empty);
            SizeChanged += (s, e) =>
            {
                Size = new DSize(Math.Max(1, (int)e.NewSize.Width), Math.Max(1, (int)e.NewSize.Height));
            };
        }

        // ---- licence ----

        /// <summary>Accepts no key: the stand-in stays unlicensed whatever is passed.</summary>
        public void Unlock(string serialNumber) { }

        // ---- collections ----

        public ViewportList Viewports { get; private set; }
        public EntityList Entities { get; } = new EntityList();
        public LayerKeyedCollection Layers { get; } = new LayerKeyedCollection();
        public MaterialKeyedCollection Materials { get; } = new MaterialKeyedCollection();
        public TextStyleKeyedCollection TextStyles { get; } = new TextStyleKeyedCollection();
        public BlockKeyedCollection Blocks { get; } = new BlockKeyedCollection();

        /// <summary>The labels of the active viewport.</summary>
        public LabelList Labels { get { return ActiveViewport.Labels; } }

        // ---- settings ----

        public actionType ActionMode { get; set; } = actionType.None;
        public bool AutoHideLabels { get; set; } = true;
        public BackfaceSettings Backface { get; set; } = new BackfaceSettings();
        public displayType DisplayMode { get; set; } = displayType.Shaded;
        public RenderedSettings Rendered { get; set; } = new RenderedSettings();
        public RotateSettings Rotate { get; set; } = new RotateSettings();
        public DColor SelectionColor { get; set; } = DColor.Yellow;
        public bool ShowCurveDirection { get; set; }
        public int ViewportsGap { get; set; } = 1;

        private int activeIndex;

        /// <summary>The active viewport; a first viewport is created when there is none.</summary>
        public Viewport ActiveViewport
        {
            get
            {
                if (Viewports.Count == 0) InitializeViewports();
                if (activeIndex >= Viewports.Count) activeIndex = 0;
                return Viewports[activeIndex];
            }
            set { int i = Viewports.IndexOf(value); if (i >= 0) activeIndex = i; }
        }

        /// <summary>Control size in pixels (WinForms style). Setting it lays out the viewports once the control exists.</summary>
        public DSize Size
        {
            get { return size; }
            set
            {
                if (size == value) return;
                size = value;
                if (handleCreated) UpdateViewportsSizeAndLocation();
            }
        }

        /// <summary>Ensures there is at least one viewport.</summary>
        public virtual void InitializeViewports()
        {
            if (Viewports.Count == 0) Viewports.Add(new Viewport());
        }

        /// <summary>Creates the "handle" once: raises <see cref="OnHandleCreated"/>.</summary>
        public void CreateControl()
        {
            if (handleCreated) return;
            OnHandleCreated(EventArgs.Empty);
        }

        protected virtual void OnHandleCreated(EventArgs e)
        {
            handleCreated = true;
            InitializeViewports();
            UpdateViewportsSizeAndLocation();
        }

        protected virtual void OnDoubleClick(EventArgs e) { }

        /// <summary>Default layout: viewports side by side across the control.</summary>
        public virtual void UpdateViewportsSizeAndLocation()
        {
            int n = Viewports.Count;
            if (n == 0) return;
            int w = Math.Max(1, (Size.Width - ViewportsGap * (n - 1)) / n);
            for (int i = 0; i < n; i++)
            {
                Viewports[i].Size = new DSize(w, Size.Height);
                Viewports[i].Location = new DPoint(i * (w + ViewportsGap), 0);
            }
        }

        /// <summary>Called for each viewport when it is "drawn" (by <see cref="Viewport.WriteToFileRaster(float,string,System.Drawing.Imaging.ImageFormat,bool)"/>).</summary>
        protected virtual void DrawViewport(DrawSceneParams myParams) { }

        internal void DrawViewportInternal(Viewport viewport) { DrawViewport(new DrawSceneParams(viewport)); }

        /// <summary>Asks for a redraw; nothing is drawn in the stand-in.</summary>
        public void Invalidate() { InvalidateVisual(); }

        // ---- mouse helpers ----

        public System.Windows.Point GetMousePosition(System.Windows.Input.MouseEventArgs e) { return e.GetPosition(this); }

        /// <summary>No picking in the stand-in: always -1 (nothing under the cursor).</summary>
        public int GetEntityUnderMouseCursor(DPoint mousePosition) { return -1; }

        /// <summary>No picking in the stand-in: always -1 (nothing under the cursor).</summary>
        public int GetLabelUnderMouseCursor(DPoint mousePosition) { return -1; }

        public Point3D WorldToScreen(Point3D p) { return ActiveViewport.WorldToScreen(p); }

        // ---- work ----

        /// <summary>Runs the job synchronously.</summary>
        public void StartWork(WorkUnit workUnit)
        {
            // Eyeshot runs a work unit on a background thread and returns before the unit
            // finishes. This stub instead calls DoWork on the caller's thread, so the job has
            // ended, or its exception has propagated, by the time StartWork returns; it reports no
            // progress and no completion.
            workUnit.DoWork(this);
        }

        public void Clear()
        {
            Entities.Clear();
            Blocks.Clear();
            foreach (var v in Viewports) v.Labels.Clear();
        }

        public virtual void Dispose()
        {
            Clear();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>The viewports of a model (XAML adds to it).</summary>
    public class ViewportList : ObservableCollection<Viewport>
    {
        private readonly Model owner;
        internal ViewportList(Model owner) { this.owner = owner; }

        protected override void InsertItem(int index, Viewport item)
        {
            if (item != null) item.Owner = owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Viewport item)
        {
            if (item != null) item.Owner = owner;
            base.SetItem(index, item);
        }
    }

    /// <summary>The toolbars of a viewport.</summary>
    public class ToolBarList : ObservableCollection<ToolBar> { }

    /// <summary>
    /// A view into the model. Keeps a camera (view direction, zoom) so that <see cref="WorldToScreen"/>
    /// is a real orthographic projection; nothing is drawn.
    /// </summary>
    [ContentProperty("ToolBars")]
    public class Viewport : FrameworkElement
    {
        // world -> view rotation (rows: right, up, toward the viewer)
        private Transformation view = new Transformation();
        private double scale = 1;          // pixels per model unit
        private Point2D center = new Point2D(0, 0); // view-plane point at the viewport centre

        public Viewport()
        {
            ToolBars = new ToolBarList();
            Grids = new List<Grid> { new Grid() };
            SetView(viewType.Trimetric);
        }

        public Model Owner { get; internal set; }

        public ToolBarList ToolBars { get; set; }
        public LabelList Labels { get; } = new LabelList();
        public List<Grid> Grids { get; private set; }
        public Grid Grid
        {
            get { if (Grids.Count == 0) Grids.Add(new Grid()); return Grids[0]; }
            set { if (Grids.Count == 0) Grids.Add(value); else Grids[0] = value; }
        }

        public Camera Camera { get; set; } = new Camera();
        public CoordinateSystemIcon CoordinateSystemIcon { get; set; } = new CoordinateSystemIcon();
        public OriginSymbol OriginSymbol { get; set; } = new OriginSymbol();
        public RotateSettings Rotate { get; set; } = new RotateSettings();
        public viewType InitialView { get; set; } = viewType.Trimetric;
        public bool ShowLabels { get; set; } = true;
        public bool ShowVertices { get; set; }
        public bool SortLabels { get; set; } = true;
        public DSize Size { get; set; } = new DSize(400, 300);
        public DPoint Location { get; set; } = new DPoint(0, 0);
        public DColor BackgroundColor { get; set; } = DColor.White;

        public void Invalidate() { InvalidateVisual(); }

        /// <summary>Sets the view direction.</summary>
        public void SetView(viewType type)
        {
            Vector3D right, up;
            switch (type)
            {
                case viewType.Top: right = Vector3D.AxisX; up = Vector3D.AxisY; break;
                case viewType.Bottom: right = Vector3D.AxisX; up = new Vector3D(0, -1, 0); break;
                case viewType.Front: right = Vector3D.AxisX; up = Vector3D.AxisZ; break;
                case viewType.Rear: right = new Vector3D(-1, 0, 0); up = Vector3D.AxisZ; break;
                case viewType.Left: right = new Vector3D(0, -1, 0); up = Vector3D.AxisZ; break;
                case viewType.Right: right = Vector3D.AxisY; up = Vector3D.AxisZ; break;
                default:
                    {
                        // Looking from (-x, -y, +z) towards the origin (isometric-like); trimetric/dimetric use unequal angles.
                        Vector3D toViewer = type == viewType.Trimetric ? new Vector3D(-0.6, -1.0, 0.75)
                                          : type == viewType.Dimetric ? new Vector3D(-1, -1, 0.6)
                                          : new Vector3D(-1, -1, 1);
                        toViewer.Normalize();
                        right = Vector3D.Cross(Vector3D.AxisZ, toViewer); right.Normalize();
                        up = Vector3D.Cross(toViewer, right); up.Normalize();
                        break;
                    }
            }
            var n = Vector3D.Cross(right, up);
            view = new Transformation(new double[,]
            {
                { right.X, right.Y, right.Z, 0 },
                { up.X, up.Y, up.Z, 0 },
                { n.X, n.Y, n.Z, 0 },
                { 0, 0, 0, 1 },
            });
        }

        /// <summary>Turns the camera about a world axis through the origin by an angle in degrees.</summary>
        public void RotateCamera(Vector3D axis, double angleInDegrees, bool relative = false, bool updateNow = false)
        {
            view = view * new Rotation(-Utility.DegToRad(angleInDegrees), axis);
        }

        private IEnumerable<Point3D> VisiblePoints()
        {
            if (Owner == null) yield break;
            foreach (var e in Owner.Entities)
            {
                if (!e.Visible) continue;
                if (Owner.Layers.Contains(e.LayerName) && !Owner.Layers[e.LayerName].Visible) continue;
                var a = e.BoxMin; var b = e.BoxMax;
                if (a == null || b == null) continue;
                yield return a; yield return b;
                yield return new Point3D(a.X, a.Y, b.Z); yield return new Point3D(a.X, b.Y, a.Z); yield return new Point3D(b.X, a.Y, a.Z);
                yield return new Point3D(b.X, b.Y, a.Z); yield return new Point3D(b.X, a.Y, b.Z); yield return new Point3D(a.X, b.Y, b.Z);
            }
        }

        /// <summary>Fits the visible entities into the viewport, leaving a margin in pixels.</summary>
        public void ZoomFit(int marginInPixels = 0)
        {
            var pts = VisiblePoints().Select(p => view.Apply(p)).ToList();
            if (pts.Count == 0) { center = new Point2D(0, 0); scale = 1; return; }
            double minX = pts.Min(p => p.X), maxX = pts.Max(p => p.X), minY = pts.Min(p => p.Y), maxY = pts.Max(p => p.Y);
            center = new Point2D((minX + maxX) / 2, (minY + maxY) / 2);
            double w = Math.Max(1, Size.Width - 2 * marginInPixels), h = Math.Max(1, Size.Height - 2 * marginInPixels);
            double dx = Math.Max(maxX - minX, 1e-9), dy = Math.Max(maxY - minY, 1e-9);
            scale = Math.Min(w / dx, h / dy);
        }

        /// <summary>Zooms so the window between the two points (viewport pixels, origin top-left) fills the viewport.</summary>
        public void ZoomWindow(DPoint p1, DPoint p2)
        {
            double x1 = Math.Min(p1.X, p2.X), x2 = Math.Max(p1.X, p2.X), y1 = Math.Min(p1.Y, p2.Y), y2 = Math.Max(p1.Y, p2.Y);
            if (x2 - x1 < 1 || y2 - y1 < 1) return;
            // window centre in view-plane coordinates
            double cx = center.X + ((x1 + x2) / 2 - Size.Width / 2.0) / scale;
            double cy = center.Y - ((y1 + y2) / 2 - Size.Height / 2.0) / scale;
            center = new Point2D(cx, cy);
            scale *= Math.Min(Size.Width / (x2 - x1), Size.Height / (y2 - y1));
        }

        /// <summary>
        /// Screen position of a world point: X from the control's left edge (the viewport's
        /// Location included), Y from the control's bottom edge, Z the depth towards the viewer.
        /// </summary>
        public Point3D WorldToScreen(Point3D p)
        {
            var v = view.Apply(p);
            int controlHeight = Owner != null ? Owner.Size.Height : Location.Y + Size.Height;
            double x = Location.X + Size.Width / 2.0 + (v.X - center.X) * scale;
            double yFromViewportBottom = Size.Height / 2.0 + (v.Y - center.Y) * scale;
            double y = controlHeight - (Location.Y + Size.Height) + yFromViewportBottom;
            return new Point3D(x, y, v.Z);
        }

        /// <summary>Writes a blank image (background colour) of the viewport size times the factor.</summary>
        public void WriteToFileRaster(float multiplier, string fileName, System.Drawing.Imaging.ImageFormat format, bool transparentBackground)
        {
            WriteToFileRaster(multiplier, fileName, format, transparentBackground, false);
        }

        public void WriteToFileRaster(float multiplier, string fileName, System.Drawing.Imaging.ImageFormat format, bool transparentBackground, bool drawOverlay)
        {
            Owner?.DrawViewportInternal(this);
            int w = Math.Max(1, (int)Math.Round(Size.Width * multiplier));
            int h = Math.Max(1, (int)Math.Round(Size.Height * multiplier));
            var dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            var bg = transparentBackground ? DColor.FromArgb(0, BackgroundColor) : BackgroundColor;
            // The image is always PNG-encoded, whatever format is passed, and drawOverlay is not
            // used. Eyeshot renders the scene into the file in the requested format; this stub
            // writes only a uniform fill of the background colour, with alpha zero when a
            // transparent background is asked for, so the file's contents need not match its
            // extension.
            File.WriteAllBytes(fileName, PlainImage.Png(w, h, bg));
        }
    }

    /// <summary>A viewport toolbar.</summary>
    [ContentProperty("Buttons")]
    public class ToolBar : FrameworkElement
    {
        public enum positionType { TopLeft, TopCenter, TopRight }

        public ToolBar() { Buttons = new ToolBarButtonList(this); }

        public ToolBarButtonList Buttons { get; set; }
        public positionType Position { get; set; } = positionType.TopCenter;

        /// <summary>Screen rectangle of the toolbar (nominal, from Position and button count).</summary>
        public System.Drawing.Rectangle Bounds { get; set; }

        /// <summary>True when the point lies in <see cref="Bounds"/>.</summary>
        public bool Contains(DPoint p) { return Bounds.Contains(p); }
    }

    /// <summary>The buttons of a toolbar.</summary>
    public class ToolBarButtonList : ObservableCollection<ToolBarButton>
    {
        public ToolBarButtonList(ToolBar owner) { Owner = owner; }
        public ToolBar Owner { get; private set; }
    }

    /// <summary>A toolbar button.</summary>
    public class ToolBarButton : FrameworkElement
    {
        public enum styleType { PushButton, ToggleButton, Separator, Button }
        public delegate void ClickEventHandler(object sender, EventArgs e);

        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.Register("Enabled", typeof(bool), typeof(ToolBarButton), new PropertyMetadata(true));

        public ToolBarButton(System.Windows.Media.ImageSource image, string name, string toolTipText, styleType style, bool visible)
        {
            Image = image;
            Name = name ?? "";
            ToolTipText = toolTipText;
            Style = style;
            Visible = visible;
        }

        public System.Windows.Media.ImageSource Image { get; set; }
        public string ToolTipText { get; set; }
        public new styleType Style { get; set; } = styleType.PushButton;
        public bool Visible { get; set; } = true;

        public event ClickEventHandler Click;
    }

    public class HomeToolBarButton : ToolBarButton { public HomeToolBarButton() : base(null, "Home", "Home", styleType.PushButton, true) { } }
    public class ZoomWindowToolBarButton : ToolBarButton { public ZoomWindowToolBarButton() : base(null, "ZoomWindow", "Zoom Window", styleType.ToggleButton, true) { } }
    public class ZoomToolBarButton : ToolBarButton { public ZoomToolBarButton() : base(null, "Zoom", "Zoom", styleType.ToggleButton, true) { } }
    public class PanToolBarButton : ToolBarButton { public PanToolBarButton() : base(null, "Pan", "Pan", styleType.ToggleButton, true) { } }
    public class RotateToolBarButton : ToolBarButton { public RotateToolBarButton() : base(null, "Rotate", "Rotate", styleType.ToggleButton, true) { } }
    public class ZoomFitToolBarButton : ToolBarButton { public ZoomFitToolBarButton() : base(null, "ZoomFit", "Zoom Fit", styleType.PushButton, true) { } }

    /// <summary>Minimal PNG writer for a single-colour image (no System.Drawing or WPF needed).</summary>
    internal static class PlainImage
    {
        public static byte[] Png(int w, int h, DColor c)
        {
            using var ms = new MemoryStream();
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BE(ihdr, 0, (uint)w); BE(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = 6; // 8-bit RGBA
            Chunk(ms, "IHDR", ihdr);
            var raw = new byte[h * (1 + 4 * w)];
            for (int y = 0; y < h; y++)
            {
                int o = y * (1 + 4 * w);
                raw[o] = 0;
                for (int x = 0; x < w; x++) { int p = o + 1 + 4 * x; raw[p] = c.R; raw[p + 1] = c.G; raw[p + 2] = c.B; raw[p + 3] = c.A; }
            }
            using (var z = new MemoryStream())
            {
                using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
                Chunk(ms, "IDAT", z.ToArray());
            }
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        private static void BE(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4]; BE(len, 0, (uint)data.Length); s.Write(len);
            var t = System.Text.Encoding.ASCII.GetBytes(type); s.Write(t); s.Write(data);
            uint crc = Crc(Crc(0xFFFFFFFFu, t), data) ^ 0xFFFFFFFFu;
            var cb = new byte[4]; BE(cb, 0, crc); s.Write(cb);
        }

        private static readonly uint[] table = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        private static uint Crc(uint crc, byte[] data)
        {
            foreach (var d in data) crc = table[(crc ^ d) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }
}
