// Stand-in for Telerik's WPF control library, written from the project's callers: the docking
// layout (RadDocking > RadSplitContainer > RadPaneGroup > RadPane) as plain subclasses of the
// matching WPF controls. The split containers are docked by InitialPosition in a DockPanel; there is
// no dragging or floating. SaveLayout/LoadLayout write and read the pane arrangement as XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq;
using Telerik.Windows.Controls.Docking;

namespace Telerik.Windows.Controls.Docking
{
    /// <summary>Where a split container or pane is docked.</summary>
    public enum DockState
    {
        DockedLeft,
        DockedBottom,
        DockedRight,
        DockedTop,
        FloatingDockable,
        FloatingOnly
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The docking host: its items are RadSplitContainer elements, laid out in a DockPanel by their
    /// InitialPosition (the last one fills the rest).
    /// </summary>
    public class RadDocking : ItemsControl
    {
        public RadDocking()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.SetValue(DockPanel.LastChildFillProperty, true);
            this.ItemsPanel = new ItemsPanelTemplate(panel);
        }

        private IEnumerable<RadSplitContainer> SplitContainers
        {
            get { return this.Items.OfType<RadSplitContainer>(); }
        }

        private IEnumerable<RadPaneGroup> PaneGroups
        {
            get { return this.SplitContainers.SelectMany(c => c.Items.OfType<RadPaneGroup>()); }
        }

        /// <summary>
        /// Writes the layout as UTF-8 XML: every split container (name, InitialPosition), its pane
        /// groups (name, selected index) and their panes (name, header text, IsHidden), in order.
        /// The stream is left open at the end of the written data.
        /// </summary>
        public void SaveLayout(Stream destination)
        {
            if (destination == null) throw new ArgumentNullException(nameof(destination));

            XElement root = new XElement("RadDocking");
            XElement containers = new XElement("SplitContainers");
            root.Add(containers);
            foreach (RadSplitContainer sc in this.SplitContainers)
            {
                XElement xsc = new XElement("RadSplitContainer",
                    new XAttribute("Name", sc.Name ?? ""),
                    new XAttribute("InitialPosition", sc.InitialPosition.ToString()));
                XElement groups = new XElement("Items");
                xsc.Add(groups);
                foreach (RadPaneGroup g in sc.Items.OfType<RadPaneGroup>())
                {
                    XElement xg = new XElement("RadPaneGroup",
                        new XAttribute("Name", g.Name ?? ""),
                        new XAttribute("SelectedIndex", g.SelectedIndex.ToString(CultureInfo.InvariantCulture)));
                    XElement panes = new XElement("Items");
                    xg.Add(panes);
                    foreach (RadPane p in g.Items.OfType<RadPane>())
                    {
                        panes.Add(new XElement("RadPane",
                            new XAttribute("Name", p.Name ?? ""),
                            new XAttribute("Header", p.Header as string ?? ""),
                            new XAttribute("IsHidden", p.IsHidden ? "True" : "False")));
                    }
                    groups.Add(xg);
                }
                containers.Add(xsc);
            }

            XmlWriterSettings settings = new XmlWriterSettings
            {
                Encoding = new UTF8Encoding(false),
                Indent = true,
                CloseOutput = false
            };
            using (XmlWriter w = XmlWriter.Create(destination, settings))
                new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(w);
        }

        /// <summary>
        /// Reads XML written by SaveLayout and applies it: containers get their InitialPosition,
        /// panes are moved into their saved group in the saved order (matched by Name) and get their
        /// IsHidden, groups get their selected index. Elements that are not found are skipped; pane
        /// headers are not changed. Throws on data that is not such a layout.
        /// </summary>
        public void LoadLayout(Stream source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            XDocument doc = XDocument.Load(source);
            if (doc.Root == null || doc.Root.Name.LocalName != "RadDocking")
                throw new InvalidDataException("Not a RadDocking layout.");

            List<RadSplitContainer> containers = this.SplitContainers.ToList();
            Dictionary<string, RadPane> panes = new Dictionary<string, RadPane>();
            foreach (RadPaneGroup g in this.PaneGroups)
                foreach (RadPane p in g.Items.OfType<RadPane>())
                    if (!string.IsNullOrEmpty(p.Name))
                        panes[p.Name] = p;

            XElement xcontainers = doc.Root.Element("SplitContainers");
            if (xcontainers == null)
                return;
            int ci = 0;
            foreach (XElement xsc in xcontainers.Elements("RadSplitContainer"))
            {
                RadSplitContainer sc = Find(containers, (string)xsc.Attribute("Name"), ci++);
                if (sc == null)
                    continue;
                DockState state;
                if (Enum.TryParse((string)xsc.Attribute("InitialPosition"), out state))
                    sc.InitialPosition = state;

                List<RadPaneGroup> groups = sc.Items.OfType<RadPaneGroup>().ToList();
                int gi = 0;
                foreach (XElement xg in xsc.Elements("Items").Elements("RadPaneGroup"))
                {
                    RadPaneGroup g = Find(groups, (string)xg.Attribute("Name"), gi++);
                    if (g == null)
                        continue;
                    int target = 0;
                    foreach (XElement xp in xg.Elements("Items").Elements("RadPane"))
                    {
                        RadPane p;
                        if (!panes.TryGetValue((string)xp.Attribute("Name") ?? "", out p))
                            continue;
                        MovePane(p, g, target++);
                        p.IsHidden = string.Equals((string)xp.Attribute("IsHidden"), "True", StringComparison.OrdinalIgnoreCase);
                    }
                    int selected;
                    if (int.TryParse((string)xg.Attribute("SelectedIndex"), NumberStyles.Integer, CultureInfo.InvariantCulture, out selected)
                        && selected >= -1 && selected < g.Items.Count)
                        g.SelectedIndex = selected;
                }
            }
        }

        /// <summary>By name when the saved element has one, otherwise by position.</summary>
        private static T Find<T>(List<T> list, string name, int index) where T : FrameworkElement
        {
            if (!string.IsNullOrEmpty(name))
                return list.FirstOrDefault(x => x.Name == name);
            return index < list.Count && string.IsNullOrEmpty(list[index].Name) ? list[index] : null;
        }

        private static void MovePane(RadPane pane, RadPaneGroup group, int index)
        {
            RadPaneGroup current = ItemsControl.ItemsControlFromItemContainer(pane) as RadPaneGroup ?? pane.Parent as RadPaneGroup;
            if (current == group && group.Items.IndexOf(pane) == index)
                return;
            if (current != null)
                current.Items.Remove(pane);
            if (index > group.Items.Count)
                index = group.Items.Count;
            group.Items.Insert(index, pane);
        }
    }

    /// <summary>A docked area holding pane groups; InitialPosition says which side it docks to.</summary>
    public class RadSplitContainer : ItemsControl
    {
        public static readonly DependencyProperty InitialPositionProperty = DependencyProperty.Register(
            "InitialPosition", typeof(DockState), typeof(RadSplitContainer),
            new FrameworkPropertyMetadata(DockState.DockedLeft, OnInitialPositionChanged));

        public RadSplitContainer()
        {
            DockPanel.SetDock(this, Dock.Left);
        }

        public DockState InitialPosition
        {
            get { return (DockState)this.GetValue(InitialPositionProperty); }
            set { this.SetValue(InitialPositionProperty, value); }
        }

        private static void OnInitialPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Dock dock;
            switch ((DockState)e.NewValue)
            {
                case DockState.DockedRight: dock = Dock.Right; break;
                case DockState.DockedTop: dock = Dock.Top; break;
                case DockState.DockedBottom: dock = Dock.Bottom; break;
                default: dock = Dock.Left; break;
            }
            DockPanel.SetDock((UIElement)d, dock);
        }
    }

    /// <summary>A group of panes shown as tabs.</summary>
    public class RadPaneGroup : TabControl
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadPane();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadPane;
        }
    }

    /// <summary>A pane: a tab holding content; IsHidden collapses it.</summary>
    public class RadPane : TabItem
    {
        public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register(
            "IsHidden", typeof(bool), typeof(RadPane),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsHiddenChanged));

        public bool IsHidden
        {
            get { return (bool)this.GetValue(IsHiddenProperty); }
            set { this.SetValue(IsHiddenProperty, value); }
        }

        private static void OnIsHiddenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadPane pane = (RadPane)d;
            bool hidden = (bool)e.NewValue;
            pane.Visibility = hidden ? Visibility.Collapsed : Visibility.Visible;
            if (hidden && pane.IsSelected)
                pane.IsSelected = false;
        }
    }
}
