// Stand-in for Telerik's WPF control library, written from the project's callers: RadTreeView and
// RadTreeViewItem as plain subclasses of the WPF tree view, with check states (option elements),
// Checked/Unchecked events, ExpandAll and a settable SelectedItem.
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using WpfTreeView = System.Windows.Controls.TreeView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Tree view whose containers are RadTreeViewItem. Checked and Unchecked bubble up from the
    /// items when their CheckState changes.
    /// </summary>
    public class RadTreeView : WpfTreeView
    {
        public static readonly DependencyProperty IsOptionElementsEnabledProperty = DependencyProperty.Register(
            "IsOptionElementsEnabled", typeof(bool), typeof(RadTreeView), new FrameworkPropertyMetadata(false));

        public static readonly RoutedEvent CheckedEvent = RadTreeViewItem.CheckedEvent.AddOwner(typeof(RadTreeView));
        public static readonly RoutedEvent UncheckedEvent = RadTreeViewItem.UncheckedEvent.AddOwner(typeof(RadTreeView));

        private bool expandAll;
        private object pendingSelection;

        /// <summary>When true the items carry a check state (CheckState) that the user can toggle with Space.</summary>
        public bool IsOptionElementsEnabled
        {
            get { return (bool)this.GetValue(IsOptionElementsEnabledProperty); }
            set { this.SetValue(IsOptionElementsEnabledProperty, value); }
        }

        public event EventHandler<RadRoutedEventArgs> Checked
        {
            add { this.AddHandler(CheckedEvent, value); }
            remove { this.RemoveHandler(CheckedEvent, value); }
        }

        public event EventHandler<RadRoutedEventArgs> Unchecked
        {
            add { this.AddHandler(UncheckedEvent, value); }
            remove { this.RemoveHandler(UncheckedEvent, value); }
        }

        /// <summary>
        /// The selected data item. Setting it selects the item's container, now if it exists or as
        /// soon as it is generated.
        /// </summary>
        public new object SelectedItem
        {
            get { return base.SelectedItem ?? this.pendingSelection; }
            set
            {
                this.pendingSelection = value;
                if (value == null)
                {
                    TreeViewItem selected = this.FindContainer(this, base.SelectedItem);
                    if (selected != null)
                        selected.IsSelected = false;
                    return;
                }
                TreeViewItem container = this.FindContainer(this, value);
                if (container != null)
                {
                    container.IsSelected = true;
                    this.pendingSelection = null;
                }
            }
        }

        /// <summary>Expands every item, including those whose containers are generated later.</summary>
        public void ExpandAll()
        {
            this.expandAll = true;
            ExpandContainers(this);
        }

        private static void ExpandContainers(ItemsControl parent)
        {
            foreach (object item in parent.Items)
            {
                TreeViewItem container = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (container != null)
                {
                    container.IsExpanded = true;
                    ExpandContainers(container);
                }
            }
        }

        private TreeViewItem FindContainer(ItemsControl parent, object item)
        {
            if (item == null)
                return null;
            TreeViewItem direct = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (direct != null)
                return direct;
            foreach (object child in parent.Items)
            {
                TreeViewItem c = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;
                if (c != null)
                {
                    TreeViewItem found = this.FindContainer(c, item);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>Applies ExpandAll and a pending SelectedItem to a newly prepared container.</summary>
        internal void OnContainerPrepared(RadTreeViewItem container, object item)
        {
            if (this.expandAll)
                container.IsExpanded = true;
            if (this.pendingSelection != null && Equals(item, this.pendingSelection))
            {
                this.pendingSelection = null;
                container.IsSelected = true;
            }
        }

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            this.expandAll = false;
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            RadTreeViewItem container = element as RadTreeViewItem;
            if (container != null)
                this.OnContainerPrepared(container, item);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadTreeViewAutomationPeer(this);
        }
    }

    /// <summary>
    /// Tree view item with a CheckState. A change of CheckState to On raises Checked, to Off raises
    /// Unchecked (as RadTreeViewCheckEventArgs; IsUserInitiated is true only for the Space key).
    /// </summary>
    public class RadTreeViewItem : TreeViewItem
    {
        public static readonly DependencyProperty CheckStateProperty = DependencyProperty.Register(
            "CheckState", typeof(ToggleState), typeof(RadTreeViewItem),
            new FrameworkPropertyMetadata(ToggleState.Off, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckStateChanged));

        public static readonly RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent(
            "Checked", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadTreeViewItem));

        public static readonly RoutedEvent UncheckedEvent = EventManager.RegisterRoutedEvent(
            "Unchecked", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadTreeViewItem));

        private bool userChange;

        public ToggleState CheckState
        {
            get { return (ToggleState)this.GetValue(CheckStateProperty); }
            set { this.SetValue(CheckStateProperty, value); }
        }

        public event EventHandler<RadRoutedEventArgs> Checked
        {
            add { this.AddHandler(CheckedEvent, value); }
            remove { this.RemoveHandler(CheckedEvent, value); }
        }

        public event EventHandler<RadRoutedEventArgs> Unchecked
        {
            add { this.AddHandler(UncheckedEvent, value); }
            remove { this.RemoveHandler(UncheckedEvent, value); }
        }

        /// <summary>The tree view this item belongs to, or null.</summary>
        internal RadTreeView ParentTreeView
        {
            get
            {
                ItemsControl parent = ItemsControl.ItemsControlFromItemContainer(this);
                while (parent != null && !(parent is RadTreeView))
                    parent = ItemsControl.ItemsControlFromItemContainer(parent);
                return parent as RadTreeView;
            }
        }

        private static void OnCheckStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeViewItem item = (RadTreeViewItem)d;
            ToggleState state = (ToggleState)e.NewValue;
            if (state == ToggleState.Indeterminate)
                return;
            RoutedEvent ev = state == ToggleState.On ? CheckedEvent : UncheckedEvent;
            item.RaiseEvent(new RadTreeViewCheckEventArgs(ev, item, item.userChange));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            RadTreeView tree = this.ParentTreeView;
            // In this stub, Space on the focused item is the only user input that toggles the
            // check state, and no check box is drawn. Telerik's tree view shows a check box that
            // the user can click when option elements are enabled.
            if (e.Key == Key.Space && !e.Handled && tree != null && tree.IsOptionElementsEnabled && e.OriginalSource == this)
            {
                this.userChange = true;
                try
                {
                    // Only this item's state changes here, and no state spreads to children or
                    // parents. Telerik's tree view does spread it when IsTriStateMode is set.
                    this.CheckState = this.CheckState == ToggleState.On ? ToggleState.Off : ToggleState.On;
                }
                finally
                {
                    this.userChange = false;
                }
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            RadTreeViewItem container = element as RadTreeViewItem;
            RadTreeView tree = this.ParentTreeView;
            if (container != null && tree != null)
                tree.OnContainerPrepared(container, item);
        }
    }

    /// <summary>Arguments of RadTreeView's Checked and Unchecked events.</summary>
    public class RadTreeViewCheckEventArgs : RadRoutedEventArgs
    {
        public RadTreeViewCheckEventArgs(RoutedEvent routedEvent, object source, bool isUserInitiated)
            : base(routedEvent, source)
        {
            this.IsUserInitiated = isUserInitiated;
        }

        /// <summary>True when the user changed the check state, false when code or a binding did.</summary>
        public bool IsUserInitiated { get; private set; }
    }
}

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>Automation peer of RadTreeView.</summary>
    public class RadTreeViewAutomationPeer : TreeViewAutomationPeer
    {
        public RadTreeViewAutomationPeer(RadTreeView owner) : base(owner) { }

        protected override string GetClassNameCore()
        {
            return "RadTreeView";
        }
    }
}
