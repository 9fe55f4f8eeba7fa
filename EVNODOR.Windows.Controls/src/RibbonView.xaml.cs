/*
 * Code-behind for a ribbon control bound to a RibbonViewModel: it keeps three buttons' command
 * parameter in step with the view model's Position, filters and commits text input, and handles
 * ribbon menu actions such as culture change, registration, update check, closing, links and help.
 * Report and CAD export look up a 3D viewport layout by walking the main window's logical tree
 * once, then cache it in the diagram field. Focus changes are forwarded to the view controller as
 * synthetic property names.
 */
using HDFrame.Measurement;
using EVNODOR.ViewModel;
using EVNODOR.Windows.Commands;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// Interaction logic for RibbonView.xaml
    /// </summary>
    public partial class RibbonView : InputControlBase<RibbonViewModel>
    {

        /// <summary>
        /// Cached viewport layout found by get3DGraphicControl; stays null until a search succeeds,
        /// so each report or export click retries the search while it is missing.
        /// </summary>
        Graphic3DViewportLayout diagram = null;
        public RibbonView():base()
        {
            this.InitializeComponent();
            // The view model may already exist after InitializeComponent, so the buttons get the
            // current Position here; later changes arrive through OnPropertyChanged.
            if (this.ViewModel != null)
            {
                refreshButtonCommand(this.MergedReportButton, this.ViewModel.Position);
                refreshButtonCommand(this.btnApply, this.ViewModel.Position);
                refreshButtonCommand(this.btnCalc, this.ViewModel.Position);
            }

        }
      
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only "Position" is acted on; every other property change is ignored by this view.
            switch (e.PropertyName)
            {
                case "Position":
                    refreshButtonCommand(this.MergedReportButton, this.ViewModel.Position);
                    refreshButtonCommand(this.btnApply, this.ViewModel.Position);
                    refreshButtonCommand(this.btnCalc, this.ViewModel.Position);
                    break;
            }
        }
        private void refreshButtonCommand(Button target, object parameter)
        {
            // The parameter is set before the command is reassigned so the re-evaluation below
            // already sees the new value.
            target.CommandParameter = parameter;
            ICommand Command = target.Command;
            // Clearing and restoring the same command makes the button drop and re-attach it,
            // which re-queries CanExecute with the new parameter and updates IsEnabled.
            target.Command = null;
            target.Command = Command;
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            string PropertyName = "";
            if (sender is TextBox)
                PropertyName = ((Control)sender).GetBindingExpression(TextBox.TextProperty).ResolvedSourcePropertyName;
            else if (sender is RadMaskedNumericInput)
                PropertyName = ((Control)sender).GetBindingExpression(RadMaskedNumericInput.ValueProperty).ResolvedSourcePropertyName;

            // A box bound to "Width" produces "FOCUSED_WIDTH"; a sender of any other type yields
            // just "FOCUSED_".
            PropertyName = "FOCUSED_" + PropertyName.ToUpper();
            this.ViewModel.ViewController.ModelPropertyChanged(this, new PropertyChangedEventArgs(PropertyName));

        }

        private void TextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                    tb.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            }
        }


        private void Digit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The check assumes the new input is appended at the end of the current text,
            // regardless of caret or selection.
            string text = ((TextBox)sender).Text + e.Text;
            text = text.TrimStart('∞');
            // Digits with an optional single dot and optional trailing digits: "3.1" plus "4"
            // gives "3.14" and passes, "3." passes, "3.." or a leading "." is rejected. A leading
            // ∞ is stripped first.
            string pattern = @"^[0-9]+[.]?([0-9]+)?$";
            Regex regex = new Regex(pattern);
            e.Handled = (!regex.IsMatch(text));
        }

        private void Flag_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RadGallery selector = sender as RadGallery;
            if (selector.SelectedItem != null)
            {
                // The gallery item's Tag holds the culture name, "de-DE" or "en-GB" in the XAML.
                CultureInfo newCulture = new CultureInfo(((RadGalleryItem)selector.SelectedItem).Tag.ToString());
                // The culture change runs only when the shared command allows it; the selected
                // index is stored afterwards either way.
                if (CommandProvider.cmdCultureChange.CanExecute(newCulture))
                    CommandProvider.cmdCultureChange.Execute(newCulture);
                this.ViewModel.SelectedFlagIndex = selector.SelectedIndex;

            }
        }

        private void get3DGraphicControl()
        {
            if (Application.Current == null)
                return;
            Window mainwindow = Application.Current.MainWindow;
            if (mainwindow == null)
                return;
            // Search path: main window, then its Grid children, then the first ClientPage in each
            // grid, then Grids inside its graphic3d element, then a Graphic3DViewportLayout among
            // their children.
            foreach (object o in LogicalTreeHelper.GetChildren(mainwindow))
            {
                if (o == null) continue;
                if (o is Grid)
                {
                    Grid grid = o as Grid;
                    foreach (object obj in LogicalTreeHelper.GetChildren(grid))
                    {
                        if (obj == null) continue;
                        if(obj is ClientPage)
                        {
                            ClientPage page = obj as ClientPage;
                            foreach (object ctrl in LogicalTreeHelper.GetChildren(page.graphic3d))
                            {
                                if (ctrl == null) continue;
                                if(ctrl is Grid)
                                {
                                    Grid gd = ctrl as Grid;
                                    foreach(object gc in LogicalTreeHelper.GetChildren(gd))
                                    {
                                        if (gc == null) continue;
                                        if(gc is Graphic3DViewportLayout)
                                        {
                                            diagram = gc as Graphic3DViewportLayout;
                                            // This break leaves only the innermost loop; the break
                                            // below stops scanning a grid after its first
                                            // ClientPage.
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }

        private void ReportButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Preview phase, so the default image is requested before the button's own click
            // handling.
            if (this.diagram == null)
                get3DGraphicControl();
            if (diagram != null)
                diagram.GetDefaultImage();
        }

        #region SoftReg
        private void RadRibbonBackstageItem_RegisterClick(object sender, RoutedEventArgs e)
        {
            HDFrame.SoftReg.IHDSoftReg iHDReg = HDFrame.SoftReg.SRFactory.SoftReg("2C2", "Sparta");
            HDFrame.SoftReg.Auto.RegistrationWindow iHDRegWin = new HDFrame.SoftReg.Auto.RegistrationWindow(iHDReg, false, false, true, false, "");
            iHDRegWin.ShowDialog();
        }
        #endregion

        #region Update
        private void RadRibbonBackstageItem_UpdateClick(object sender, RoutedEventArgs e)
        {
            HDFrame.Update.WpfDialog.BackgroundUpdateCheck search = new HDFrame.Update.WpfDialog.BackgroundUpdateCheck();
            WaitingUpdate.Visibility = Visibility.Visible;
            search.UpdateSearchCompleted += delegate (object o, EventArgs e1)
            {
                // Keeps the waiting indicator visible for an extra 1.5 seconds after the search
                // reports completion.
                Thread.Sleep(1500);
                WaitingUpdate.Visibility = Visibility.Collapsed;
            };
            search.Start("EVNODOR");
        }
        #endregion

        private void RadRibbonBackstageItem_CloseClick(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.Close();
        }

        void MailHyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The hyperlink's first inline run holds the visible address, which is passed on as
            // the mail target.
            HDFrame.EMail.Start(((Run)((Hyperlink)sender).Inlines.FirstInline).Text);
        }
        void InternetHyperlink_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the shell open the URL text with the default handler instead of
            // treating it as an executable.
            Process.Start(new ProcessStartInfo(((Run)((Hyperlink)sender).Inlines.FirstInline).Text) { UseShellExecute = true });
        }

        private void EVNODOR_HelpRequested(object sender, RadRoutedEventArgs e)
        {
            // Routes the ribbon's help request to the standard Help command with this control as
            // the target.
            ApplicationCommands.Help.Execute(null, this);
        }

        private void Tab_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonTab tab = (RadRibbonTab)sender;
            // A selected tab whose visibility changes is deselected, and the ribbon item at index
            // 1 is selected instead; the count check keeps that index in range.
            if (tab != null && tab.IsSelected)
            {
                tab.IsSelected = false;
                RadRibbonView ribbon = tab.Parent as RadRibbonView;
                if (ribbon != null && ribbon.Items.Count > 1)
                {
                    RadRibbonTab homeTab = ribbon.Items[1] as RadRibbonTab;
                    if (homeTab != null)
                        homeTab.IsSelected = true;
                }
            }
        }

        private void buttonDWG_Click(object sender, RoutedEventArgs e)
        {
            if (this.diagram == null)
                get3DGraphicControl();
            if (diagram != null)
            {
                System.Windows.Forms.SaveFileDialog saveFile = new System.Windows.Forms.SaveFileDialog();
                // Both filter choices lead to the same writer below; only the chosen file name
                // differs.
                saveFile.Filter = "CAD drawings(*.dwg)| *.dwg|Drawing Exchange Format (*.dxf)|*.dxf";
                saveFile.AddExtension = true;
                saveFile.Title = "Export";
                saveFile.CheckPathExists = true;
                System.Windows.Forms.DialogResult dr = saveFile.ShowDialog();
                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    bool writeSolidTriFaces = false;
                    // The viewport layout is passed as the model to export, with solid triangle
                    // faces turned off and a scale factor of 1.
                    devDept.Eyeshot.Translators.WriteAutodeskParams p1 = new devDept.Eyeshot.Translators.WriteAutodeskParams(diagram as devDept.Eyeshot.Model, null, false, writeSolidTriFaces, 1d);
                    devDept.Eyeshot.Translators.WriteAutodesk v1 = new devDept.Eyeshot.Translators.WriteAutodesk(p1, saveFile.FileName);
                    // The writer is handed to the viewport to run as its work unit rather than
                    // being called directly.
                    diagram.StartWork(v1);

                }
            }
        }
    }
}
