// Stand-in for Telerik's WPF control library, written from the project's callers: the ribbon
// (RadRibbonView with tabs, groups, buttons, galleries, quick access toolbar and backstage) as plain
// subclasses of the matching WPF controls.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The ribbon: a tab control whose items are RadRibbonTab. It holds a QuickAccessToolBar and a
    /// Backstage as logical children and raises HelpRequested on F1. Its template shows, above the
    /// tab strip, a toggle that lays the backstage over the selected tab and the quick access
    /// toolbar; neither is one of the Items, so the tab indexes stay as in the XAML.
    /// </summary>
    public class RadRibbonView : TabControl
    {
        public RadRibbonView()
        {
            FrameworkElementFactory backstageToggle = new FrameworkElementFactory(typeof(ToggleButton), "BackstageToggle");
            backstageToggle.SetValue(ContentControl.ContentProperty, "\u2261");
            FrameworkElementFactory toolBar = new FrameworkElementFactory(typeof(ContentPresenter));
            toolBar.SetBinding(ContentPresenter.ContentProperty, new Binding("QuickAccessToolBar") { RelativeSource = RelativeSource.TemplatedParent });
            FrameworkElementFactory top = new FrameworkElementFactory(typeof(StackPanel));
            top.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            top.SetValue(DockPanel.DockProperty, Dock.Top);
            top.AppendChild(backstageToggle);
            top.AppendChild(toolBar);
            FrameworkElementFactory tabs = new FrameworkElementFactory(typeof(TabPanel));
            tabs.SetValue(Panel.IsItemsHostProperty, true);
            tabs.SetValue(DockPanel.DockProperty, Dock.Top);
            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter), "PART_SelectedContentHost");
            content.SetValue(ContentPresenter.ContentSourceProperty, "SelectedContent");
            FrameworkElementFactory backstage = new FrameworkElementFactory(typeof(ContentPresenter));
            backstage.SetBinding(ContentPresenter.ContentProperty, new Binding("Backstage") { RelativeSource = RelativeSource.TemplatedParent });
            backstage.SetBinding(VisibilityProperty, new Binding("IsChecked") { ElementName = "BackstageToggle", Converter = new BooleanToVisibilityConverter() });
            FrameworkElementFactory body = new FrameworkElementFactory(typeof(Grid));
            body.AppendChild(content);
            body.AppendChild(backstage);
            FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
            root.AppendChild(top);
            root.AppendChild(tabs);
            root.AppendChild(body);
            this.Template = new ControlTemplate(typeof(RadRibbonView)) { VisualTree = root };
        }

        public static readonly DependencyProperty QuickAccessToolBarProperty = DependencyProperty.Register(
            "QuickAccessToolBar", typeof(QuickAccessToolBar), typeof(RadRibbonView),
            new FrameworkPropertyMetadata(null, OnLogicalChildPropertyChanged));

        public static readonly DependencyProperty BackstageProperty = DependencyProperty.Register(
            "Backstage", typeof(RadRibbonBackstage), typeof(RadRibbonView),
            new FrameworkPropertyMetadata(null, OnLogicalChildPropertyChanged));

        public static readonly RoutedEvent HelpRequestedEvent = EventManager.RegisterRoutedEvent(
            "HelpRequested", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadRibbonView));

        public QuickAccessToolBar QuickAccessToolBar
        {
            get { return (QuickAccessToolBar)this.GetValue(QuickAccessToolBarProperty); }
            set { this.SetValue(QuickAccessToolBarProperty, value); }
        }

        public RadRibbonBackstage Backstage
        {
            get { return (RadRibbonBackstage)this.GetValue(BackstageProperty); }
            set { this.SetValue(BackstageProperty, value); }
        }

        /// <summary>Raised when the user asks for help (F1 inside the ribbon).</summary>
        public event EventHandler<RadRoutedEventArgs> HelpRequested
        {
            add { this.AddHandler(HelpRequestedEvent, value); }
            remove { this.RemoveHandler(HelpRequestedEvent, value); }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.F1 && !e.Handled)
            {
                RadRoutedEventArgs args = new RadRoutedEventArgs(HelpRequestedEvent, this);
                this.RaiseEvent(args);
                e.Handled = args.Handled;
            }
            base.OnKeyDown(e);
        }

        protected override IEnumerator LogicalChildren
        {
            get { return LogicalChildrenHelper.Append(base.LogicalChildren, this.QuickAccessToolBar, this.Backstage); }
        }

        private static void OnLogicalChildPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView rv = (RadRibbonView)d;
            if (e.OldValue != null) rv.RemoveLogicalChild(e.OldValue);
            if (e.NewValue != null) rv.AddLogicalChild(e.NewValue);
        }
    }

    /// <summary>
    /// A ribbon tab: its children (the RadRibbonGroup elements) go into Items, shown side by side as
    /// the tab's content.
    /// </summary>
    [ContentProperty("Items")]
    public class RadRibbonTab : TabItem
    {
        private readonly ItemsControl groupsHost;

        public RadRibbonTab()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            this.groupsHost = new ItemsControl { ItemsPanel = new ItemsPanelTemplate(panel) };
            this.Content = this.groupsHost;
        }

        /// <summary>The tab's groups.</summary>
        public ItemCollection Items
        {
            get { return this.groupsHost.Items; }
        }
    }

    /// <summary>A group of ribbon controls.</summary>
    public class RadRibbonGroup : HeaderedItemsControl
    {
    }

    /// <summary>A ribbon button.</summary>
    public class RadRibbonButton : RadButton
    {
    }

    /// <summary>A ribbon split button: a click opens a drop-down that shows DropDownContent.</summary>
    public class RadRibbonSplitButton : RadButton
    {
        private readonly Popup dropDown = new Popup { StaysOpen = false };

        public RadRibbonSplitButton()
        {
            this.dropDown.PlacementTarget = this;
            this.AddLogicalChild(this.dropDown);
        }

        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            "DropDownContent", typeof(object), typeof(RadRibbonSplitButton),
            new FrameworkPropertyMetadata(null, OnDropDownContentChanged));

        public object DropDownContent
        {
            get { return this.GetValue(DropDownContentProperty); }
            set { this.SetValue(DropDownContentProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            this.dropDown.IsOpen = true;
        }

        protected override IEnumerator LogicalChildren
        {
            get { return LogicalChildrenHelper.Append(base.LogicalChildren, this.dropDown); }
        }

        /// <summary>The content is the drop-down's child, so it stays in this button's logical tree.</summary>
        private static void OnDropDownContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadRibbonSplitButton)d).dropDown.Child = e.NewValue as UIElement;
        }
    }

    /// <summary>A gallery: a selector of RadGalleryItem.</summary>
    public class RadGallery : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadGalleryItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadGalleryItem;
        }
    }

    /// <summary>A gallery item.</summary>
    public class RadGalleryItem : ListBoxItem
    {
    }

    /// <summary>A gallery placed in a ribbon group.</summary>
    public class RadRibbonGallery : RadGallery
    {
    }

    /// <summary>The ribbon's quick access toolbar: a row of buttons.</summary>
    public class QuickAccessToolBar : ItemsControl
    {
        public QuickAccessToolBar()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            this.ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }

    /// <summary>The ribbon's backstage (application menu): a tab control of RadRibbonBackstageItem.</summary>
    public class RadRibbonBackstage : TabControl
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadRibbonBackstageItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadRibbonBackstageItem;
        }
    }

    /// <summary>A backstage entry; a mouse click on it raises Click.</summary>
    public class RadRibbonBackstageItem : TabItem
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadRibbonBackstageItem));

        public event RoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            this.RaiseEvent(new RoutedEventArgs(ClickEvent, this));
        }
    }
}
