// Stand-in for the vendor's HDFrame framework, written from its callers.
// A plain project explorer: the positions of a data tree in a list; choosing one selects it in the data tree.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using HDFrame.WPF.Controlls;

namespace HDFrame.Data.WPF
{
    public class ProjectExplorer : UserControl
    {
        private readonly StructureData data;
        private readonly ToolBar toolBar = new ToolBar();
        private readonly Button refreshButton = new Button();
        private readonly ListBox list = new ListBox { DisplayMemberPath = nameof(StructureElement.Text) };
        private ILanguageChangeCommand languageChangeCommand;
        private bool syncing;

        public ProjectExplorer(StructureData data)
        {
            this.data = data ?? throw new ArgumentNullException(nameof(data));
            refreshButton.Click += (s, e) => Refresh();
            toolBar.Items.Add(refreshButton);
            list.SelectionChanged += OnListSelectionChanged;
            var panel = new DockPanel();
            DockPanel.SetDock(toolBar, Dock.Top);
            panel.Children.Add(toolBar);
            panel.Children.Add(list);
            Content = panel;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            UpdateTexts();
            Refresh();
        }

        /// <summary>Whether the explorer's tool bar (with its refresh button) shows.</summary>
        public Visibility ToolBarVisibility
        {
            get { return toolBar.Visibility; }
            set { toolBar.Visibility = value; }
        }

        /// <summary>The program's language command: after a change the explorer's texts follow the new language.</summary>
        public ILanguageChangeCommand LanguageChangeCommand
        {
            get { return languageChangeCommand; }
            set
            {
                if (languageChangeCommand != null) languageChangeCommand.Executed -= OnLanguageChanged;
                languageChangeCommand = value;
                if (languageChangeCommand != null) languageChangeCommand.Executed += OnLanguageChanged;
            }
        }

        /// <summary>Reads the list of positions and the selected one again (e.g. after renaming a position).</summary>
        public void Refresh()
        {
            var positions = data.RootComponent.List;
            if (!ReferenceEquals(list.ItemsSource, positions)) list.ItemsSource = positions;
            else list.Items.Refresh();
            SyncSelection();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (data is INotifyPropertyChanged notifying) notifying.PropertyChanged += OnDataPropertyChanged;
            Refresh();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (data is INotifyPropertyChanged notifying) notifying.PropertyChanged -= OnDataPropertyChanged;
        }

        private void OnDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != nameof(StructureData.SelectedElement)) return;
            if (Dispatcher.CheckAccess()) SyncSelection();
            else Dispatcher.BeginInvoke(new Action(SyncSelection));
        }

        /// <summary>Shows the data tree's selected element as selected in the list.</summary>
        private void SyncSelection()
        {
            syncing = true;
            try
            {
                var selected = data.SelectedElement as StructureElement;
                list.SelectedItem = selected != null && list.Items.Contains(selected) ? selected : null;
            }
            finally { syncing = false; }
        }

        private void OnListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (syncing) return;
            if (list.SelectedItem is StructureElement element && !ReferenceEquals(data.SelectedElement, element))
                data.SelectedElement = element;
        }

        private void OnLanguageChanged(object sender, CultureInfo newCulture, CultureInfo oldCulture)
        {
            if (Dispatcher.CheckAccess()) UpdateTexts();
            else Dispatcher.BeginInvoke(new Action(UpdateTexts));
        }

        private void UpdateTexts()
        {
            refreshButton.Content = UiText.Pick("Aktualisieren", "Refresh");
        }
    }
}
