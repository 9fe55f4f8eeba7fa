/*
 * Runs the main window: the constructor binds the standard New, Open, Save and Save As commands
 * and the application commands to handlers on the window, and the class answers the load/save
 * callbacks of a LoadSave helper it creates with itself as owner. Save, Save As, BOM and window
 * closing first run the apply command on Position in silent mode, so pending position edits reach
 * the data tree before it is written, listed or checked for changes. Loading disables the view
 * controller and detaches its model while the data root is read, then recalculates each loaded
 * position, restores the shown model and updates the title. Many remaining handlers open a fixed
 * or culture-chosen address through the shell.
 */
using EVNODOR.Contracts;
using EVNODOR.Services;
using EVNODOR.Windows.Commands;
using EVNODOR.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using HDFrame;
using HDFrame.Common;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Documents;

namespace EVNODOR.Windows
{
  /// <summary>
  /// The ILoadSave members DataChanged, LoadFile and SaveFile come together with ICommand members
  /// whose CanExecute is fixed to true.
  /// </summary>
  class MainWindowViewModel : ViewModelBase, ICommand, ILoadSave
  {
    /// <summary>
    /// Holds the current file name and dialog filter; TitleText checks it for null, since it is
    /// read for the title.
    /// </summary>
    private LoadSave m_loadSave;
    /// <summary>
    /// Receives every command binding, the title and the wait or arrow cursor.
    /// </summary>
    private Window window;

    public MainWindowViewModel(Window window)
    {
      this.window = window;
      // This instance is handed over as ILoadSave, so the helper used by Open, Save, Save As and
      // the closing check is tied to this view model's data root.
      m_loadSave = new LoadSave(this,null);
      // Written in the description|pattern form of file dialog filters, so only files ending in
      // .EVNODOR are offered.
      m_loadSave.Filter = "EVNODOR (*.EVNODOR)|*.EVNODOR";

      // Only New gets its own CanExecute handler; the bindings live on the window, so the commands
      // are handled when routed from inside it.
      CommandBinding newCmdBinding = new CommandBinding(ApplicationCommands.New, NewCmd_Executed, NewCmd_CanExecute);
      window.CommandBindings.Add(newCmdBinding);

      CommandBinding loadCmdBinding = new CommandBinding(ApplicationCommands.Open, OpenCmd_Executed);
      window.CommandBindings.Add(loadCmdBinding);

      CommandBinding saveCmdBinding = new CommandBinding(ApplicationCommands.Save, SaveCmd_Executed);
      window.CommandBindings.Add(saveCmdBinding);

      CommandBinding saveAsCmdBinding = new CommandBinding(ApplicationCommands.SaveAs, SaveAsCmd_Executed);
      window.CommandBindings.Add(saveAsCmdBinding);

      // Application commands come from CommandProvider; a command not bound here is not handled by
      // this window.
      CommandBinding BOMCmdBinding = new CommandBinding(CommandProvider.cmdBom, Bom_Executed);
      window.CommandBindings.Add(BOMCmdBinding);

      CommandBinding DSTVCmdBinding = new CommandBinding(CommandProvider.cmdEditDSTV, EditDSTV_Executed);
      window.CommandBindings.Add(DSTVCmdBinding);

      CommandBinding ContactsCmdBinding = new CommandBinding(CommandProvider.cmdContacts, Contacts_Executed);
      window.CommandBindings.Add(ContactsCmdBinding);

      CommandBinding DalnonoHomeCmdBinding = new CommandBinding(CommandProvider.cmdDalnonoHome, DalnonoHome_Executed);
      window.CommandBindings.Add(DalnonoHomeCmdBinding);

      CommandBinding TenderTextCmdBinding = new CommandBinding(CommandProvider.cmdTenderText, TenderText_Executed);
      window.CommandBindings.Add(TenderTextCmdBinding);

      CommandBinding TenderTextHUCCmdBinding = new CommandBinding(CommandProvider.cmdTenderTextHUC, TenderTextHUC_Executed);
      window.CommandBindings.Add(TenderTextHUCCmdBinding);

      CommandBinding CADLibCmdBinding = new CommandBinding(CommandProvider.cmdCADLib, CADLib_Executed);
      window.CommandBindings.Add(CADLibCmdBinding);

      CommandBinding PartcommunityEVNODORCmdBinding = new CommandBinding(CommandProvider.cmdPartcommunityEVNODOR, cmdPartcommunityEVNODOR_Executed);
      window.CommandBindings.Add(PartcommunityEVNODORCmdBinding);

      CommandBinding PartcommunityHUCCmdBinding = new CommandBinding(CommandProvider.cmdPartcommunityHUC, cmdPartcommunityHUC_Executed);
      window.CommandBindings.Add(PartcommunityHUCCmdBinding);

      CommandBinding ApprovalCmdBinding = new CommandBinding(CommandProvider.cmdApproval, Approval_Executed);
      window.CommandBindings.Add(ApprovalCmdBinding);

      CommandBinding ApprovalHSCBCmdBinding = new CommandBinding(CommandProvider.cmdApprovalHSCB, ApprovalHSCB_Executed);
      window.CommandBindings.Add(ApprovalHSCBCmdBinding);

      CommandBinding ApprovalHSCCCmdBinding = new CommandBinding(CommandProvider.cmdApprovalHSCC, ApprovalHSCC_Executed);
      window.CommandBindings.Add(ApprovalHSCCCmdBinding);

      CommandBinding ApprovalETACmdBinding = new CommandBinding(CommandProvider.cmdApprovalETA, cmdApprovalETA_Executed);
      window.CommandBindings.Add(ApprovalETACmdBinding);

      CommandBinding HSCDOPCmdBinding = new CommandBinding(CommandProvider.cmdHSCDOP, cmdHSCDOP_Executed);
      window.CommandBindings.Add(HSCDOPCmdBinding);

      CommandBinding InstallationCmdBinding = new CommandBinding(CommandProvider.cmdInstallation, Installation_Executed);
      window.CommandBindings.Add(InstallationCmdBinding);

      CommandBinding InstallationHUCCmdBinding = new CommandBinding(CommandProvider.cmdInstallationHUC, InstallationHUC_Executed);
      window.CommandBindings.Add(InstallationHUCCmdBinding);

      CommandBinding KatalogCmdBinding = new CommandBinding(CommandProvider.cmdKatalog, Katalog_Executed);
      window.CommandBindings.Add(KatalogCmdBinding);

      CommandBinding KatalogHUCCmdBinding = new CommandBinding(CommandProvider.cmdKatalogHUC, KatalogHUC_Executed);
      window.CommandBindings.Add(KatalogHUCCmdBinding);

      // Called last so the title reflects the initial empty file name ("new.evnodor").
      SetWindowText();
    }

    /// <summary>
    /// Nothing is cleared unless SecurityQuestion returns true; then the data root, the file name,
    /// the title and the view controller are reset in that order.
    /// </summary>
    private void NewCmd_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if (m_loadSave.SecurityQuestion())
      {
        ApplicationServices.getService<IDataElementService>().Root.Clear();
        // Resetting the file name before SetWindowText makes the title fall back to "new.evnodor".
        m_loadSave.FileName = "";
        SetWindowText();
        ApplicationServices.getService<EVNODOR.Contracts.IViewController>().Clear();
      }
    }

    /// <summary>
    /// Always enabled, whatever the data state.
    /// </summary>
    private void NewCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void OpenCmd_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // Unlike Save, no pending position edits are applied before a load.
      m_loadSave.Load();
    }

    /// <summary>
    /// Silence is switched on before the apply command runs on Position, so the save works from the
    /// applied state of the position being edited.
    /// </summary>
    private void SaveCmd_Executed(object sender, ExecutedRoutedEventArgs e)
    {

      ((PositionApplyCommand)(CommandProvider.cmdApply)).SetSilence(true);
      CommandProvider.cmdApply.Execute(Position);

      m_loadSave.Save();
    }

    /// <summary>
    /// Same sequence as Save; only the final helper call differs.
    /// </summary>
    private void SaveAsCmd_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      ((PositionApplyCommand)(CommandProvider.cmdApply)).SetSilence(true);
      CommandProvider.cmdApply.Execute(Position);

      m_loadSave.SaveAs();
    }

    /// <summary>
    /// Position is applied the same way before the modal BOM dialog opens, which blocks until it is
    /// closed.
    /// </summary>
    private void Bom_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      ((PositionApplyCommand)(CommandProvider.cmdApply)).SetSilence(true);
      CommandProvider.cmdApply.Execute(Position);

      BOMWindow bomWin = new BOMWindow();
      bomWin.ShowDialog();
    }

    /// <summary>
    /// After a confirmed DSTV dialog, the list passed as command parameter gets the edited element
    /// in place of the one named after the DSTV code.
    /// </summary>
    private void EditDSTV_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      DSTVWindow dstvWindow = new DSTVWindow();
      dstvWindow.ShowDialog();

      // A cancelled or closed dialog leaves the list untouched; e.Parameter must be a
      // List<XElement>, otherwise the cast throws.
      if (dstvWindow.DialogResult.HasValue && dstvWindow.DialogResult.Value && e != null)
      {
        List<System.Xml.Linq.XElement> lstEdited = (List < System.Xml.Linq.XElement >)e.Parameter;
        // Spaces in the code become underscores to match element names: code "A B" matches element
        // A_B; with no match nothing is removed and the edited item is simply added.
        System.Xml.Linq.XElement xEl = lstEdited.FirstOrDefault(obj => obj.Name == (((DSTVWindowViewModel)dstvWindow.DataContext).DSTVCode.Replace(' ', '_')));
        if (xEl != null)
          lstEdited.Remove(xEl);

        // The edited item always goes to the end, so a replaced element moves to the last place.
        lstEdited.Add(((DSTVWindowViewModel)dstvWindow.DataContext).EditedItem);
      }
    }

    private void Contacts_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      HDFrame.Contact.DalnonoContact.Show();
    }

    /// <summary>
    /// The text read back from the Hyperlink's first inline is the same string put into the Run;
    /// UseShellExecute = true lets the shell open it with the default handler, since .NET Core and
    /// later default to false.
    /// </summary>
    private void DalnonoHome_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Run run = new Run("www.vendor.example");
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Same Run, Hyperlink and shell-open pattern with a fixed address.
    /// </summary>
    private void TenderText_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Run run = new Run("www.ausschreiben.de/katalog/vendor/position/1166");
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Same as the handler above, with its own fixed address.
    /// </summary>
    private void TenderTextHUC_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Run run = new Run("www.ausschreiben.de/katalog/vendor/position/1235");
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Read on each get: only en-GB and en-US switch to the English address; any other culture,
    /// e.g. fr-FR or en-AU, keeps the German default.
    /// </summary>
    public string HSCCADSource
    {
      get
      {
        string resultText = "www.vendor.example/de_DE/downloads/software-cad-bim/cad-bibliotheken-autocad";
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        switch (culture.Name)
        {
          case "de-DE":
            break;
          case "en-GB":
          case "en-US":
            resultText = "www.vendor.example/en_DE/downloads/software-cad-bim/cad-libraries-autocad";
            break;
          default:
            break;
        }

        return resultText;
      }
    }
    /// <summary>
    /// The address follows CurrentCulture at the moment the command runs, through HSCCADSource.
    /// </summary>
    private void CADLib_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Run run = new Run(HSCCADSource);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Fixed address with no culture switch, like the next handler.
    /// </summary>
    private void cmdPartcommunityEVNODOR_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Run run = new Run("https://vendor.partcommunity.example/3d-cad-models/konsolanschluss-vendor?info=vendor%2Fbewehrungssysteme%2Fkonsolanschluss_stud_connector&cwid=3282");
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    private void cmdPartcommunityHUC_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Run run = new Run("https://vendor.partcommunity.example/3d-cad-models/stahlbauanschluss-vendor?info=vendor%2Fbewehrungssysteme%2Fstahlbauanschluss&cwid=3282");
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Builds a path into the Help folder beside the entry assembly; de-DE picks the German file,
    /// and every other culture, listed or not, gets the same English file. E.g. an app folder
    /// C:\App with culture fr-FR gives C:\App\Help\Z_EVNODOR_11-12-E.pdf.
    /// </summary>
    public string EVNODORPdfSource
    {
      get
      {
        string resultText = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        switch (culture.Name)
        {
          case "de-DE":
            {
              resultText += "\\Help\\Z_EVNODOR_10-16.pdf";
            }
            break;
          case "en-GB":
          case "en-US":
            {
              resultText += "\\Help\\Z_EVNODOR_11-12-E.pdf";
            }
            break;
          default:
            resultText += "\\Help\\Z_EVNODOR_11-12-E.pdf";
            break;
        }

        return resultText;
      }
    }

    /// <summary>
    /// The culture switch is inline here: en-GB and en-US get the English page, all others the
    /// German one.
    /// </summary>
    private void Approval_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      string resultText = "www.vendor.example/de_DE/druckschriften/zulassungen";
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      switch (culture.Name)
      {
        case "de-DE":
          break;
        case "en-GB":
        case "en-US":
          {
            resultText = "www.vendor.example/en_DE/brochures/approval/f/4/16/5/2";
          }
          break;
        default:
          break;
      }
      Run run = new Run(resultText);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Shares its English address with Approval_Executed; only the German default differs.
    /// </summary>
    private void ApprovalHSCB_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      string resultText = "www.vendor.example/de_DE/druckschriften/zulassungen/f/4/16/5/2";
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      switch (culture.Name)
      {
        case "de-DE":
          break;
        case "en-GB":
        case "en-US":
          {
            resultText = "www.vendor.example/en_DE/brochures/approval/f/4/16/5/2";
          }
          break;
        default:
          break;
      }
      Run run = new Run(resultText);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Same culture rule, with its own pair of addresses.
    /// </summary>
    private void ApprovalHSCC_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      string resultText = "www.vendor.example/de_DE/druckschriften/typenpruefungen/f/4/16";
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      switch (culture.Name)
      {
        case "de-DE":
          break;
        case "en-GB":
        case "en-US":
          {
            resultText = "www.vendor.example/en_DE/brochures/type-approval";
          }
          break;
        default:
          break;
      }
      Run run = new Run(resultText);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Uses the same two addresses as Katalog_Executed.
    /// </summary>
    private void KatalogHUC_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      string resultText = "www.vendor.example/de_DE/druckschriften/technische-produktinformationen";
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      switch (culture.Name)
      {
        case "de-DE":
          break;
        case "en-GB":
        case "en-US":
          {
            resultText = "www.vendor.example/en_DE/brochures/technical-product-information";
          }
          break;
        default:
          break;
      }
      Run run = new Run(resultText);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Same culture rule as KatalogHUC_Executed, with identical addresses.
    /// </summary>
    private void Katalog_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      string resultText = "www.vendor.example/de_DE/druckschriften/technische-produktinformationen";
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      switch (culture.Name)
      {
        case "de-DE":
          break;
        case "en-GB":
        case "en-US":
          {
            resultText = "www.vendor.example/en_DE/brochures/technical-product-information";
          }
          break;
        default:
          break;
      }
      Run run = new Run(resultText);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Same culture rule; en-GB and en-US get the English product page.
    /// </summary>
    private void cmdApprovalETA_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      string resultText = "www.vendor.example/de_DE/produktbereiche/beton/bewehrungssysteme/stahlbauanschluesse-und-stahlkonsolen";
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      switch (culture.Name)
      {
        case "de-DE":
          break;
        case "en-GB":
        case "en-US":
          {
            resultText = "www.vendor.example/en_DE/product-ranges/concrete/reinforcement-systems/structural-steel-connections-and-steel-corbels";
          }
          break;
        default:
          break;
      }
      Run run = new Run(resultText);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Same culture rule, with its own pair of addresses.
    /// </summary>
    private void cmdHSCDOP_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      string resultText = "www.vendor.example/de_DE/druckschriften/leistungserklaerungen";
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      switch (culture.Name)
      {
        case "de-DE":
          break;
        case "en-GB":
        case "en-US":
          {
            resultText = "www.vendor.example/en_DE/brochures/declaration-of-performance";
          }
          break;
        default:
          break;
      }
      Run run = new Run(resultText);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Same addresses as InstallationHUC_Executed.
    /// </summary>
    private void Installation_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      string resultText = "www.vendor.example/de_DE/druckschriften/montageanleitungen/f/4/16/5/2";
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      switch (culture.Name)
      {
        case "de-DE":
          break;
        case "en-GB":
        case "en-US":
          {
            resultText = "www.vendor.example/en_DE/brochures/installation-instructions/f/4/16/5/2";
          }
          break;
        default:
          break;
      }
      Run run = new Run(resultText);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }

    /// <summary>
    /// Same culture rule and addresses as Installation_Executed.
    /// </summary>
    private void InstallationHUC_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      string resultText = "www.vendor.example/de_DE/druckschriften/montageanleitungen/f/4/16/5/2";
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      switch (culture.Name)
      {
        case "de-DE":
          break;
        case "en-GB":
        case "en-US":
          {
            resultText = "www.vendor.example/en_DE/brochures/installation-instructions/f/4/16/5/2";
          }
          break;
        default:
          break;
      }
      Run run = new Run(resultText);
      Hyperlink link = new Hyperlink(run);
      Process.Start(new ProcessStartInfo(((Run)(link.Inlines.FirstInline)).Text) { UseShellExecute = true });
    }




    /// <summary>
    /// Unsaved changes are judged only by the data root's Changed flag.
    /// </summary>
    public bool DataChanged()
    {
      return ApplicationServices.getService<IDataElementService>().Root.Changed;
    }

    /// <summary>
    /// An empty restoration name sends LoadFile(string) down the normal path, which reads the
    /// helper's FileName.
    /// </summary>
    public bool LoadFile()
    {
      return LoadFile(string.Empty);
    }

    /// <summary>
    /// A non-empty restorationFileName is read through LoadRestoration and then clears FileName, so
    /// the title falls back to new.evnodor; otherwise the helper's file is loaded.
    /// </summary>
    private bool LoadFile(string restorationFileName)
    {
      window.Cursor = Cursors.Wait;
      EVNODOR.Contracts.IViewController viewController = ApplicationServices.getService<EVNODOR.Contracts.IViewController>();
      IModel model = null;

      try
      {
        // The old model is kept in a local, so both the success path and the catch block can give
        // it back to the view.
        viewController.Enabled = false;
        model = viewController.Model;
        viewController.Model = null;
        if (restorationFileName.Length > 0)
        {
          ApplicationServices.getService<IDataElementService>().Root.LoadRestoration(restorationFileName);
          m_loadSave.FileName = string.Empty;
        }
        else
          ApplicationServices.getService<IDataElementService>().Root.Load(m_loadSave.FileName);

        // Model stays null here unless the load assigned one; only then is the previous model put
        // back.
        if (viewController.Model == null)
          viewController.Model = model;
        viewController.Enabled = true;
        viewController.Refresh();

        // The file holds no results that rebuild IsFailed: every loaded position is recalculated
        // as the merged report does, then the selected one is shown again.
        IModel shown = viewController.Model;
        ICalculationService calculator = ApplicationServices.getService<ICalculationService>();
        // Only positions directly in RootComponent.List are visited; each gets the anchor whose
        // Thread lies within 0.01 of its DAnker in mm. E.g. DAnker 16 matches Thread 16.005 but
        // not 16.02; with no match FirstOrDefault yields the default value.
        foreach (IPosition pos in ApplicationServices.getService<IDataElementService>().Root.RootComponent.List.OfType<IPosition>())
        {
          // calculator.Start takes no position, so each position is made the view model before its
          // anchor is set and Start runs.
          viewController.Model = pos;
          pos.EVNODORAnchor = calculator.AvailableEVNODORAnchor.FirstOrDefault(obj => Math.Abs(obj.Thread - pos.ConstructiveSpec.DAnker[HDFrame.Measurement.Linear.mm]) < 0.01);
          calculator.Start();
        }
        // Puts back the model current before the loop, so the view does not stay on the last
        // position.
        viewController.Model = shown;

        // A selected position is calculated once more when a calculation core is selected; a
        // missing service or core skips this.
        if (ApplicationServices.getService<IDataElementService>().Root.SelectedElement is IPosition)
        {
          ICalculationService calculation = ApplicationServices.getService<ICalculationService>();
            if (calculation != null)
            {
              if (calculation.SelectedCalculationCore != null)
              {
                calculation.Start();
              }
            }
        }


        // FileName may have changed or been cleared for a restoration, so the title is rebuilt.
        SetWindowText();

        window.Cursor = Cursors.Arrow;
        return true;
      }
      catch (Exception e)
      { 
        MessageBox.Show(e.Message);
        // A failed load gives the view its model back and enables it again.
        if (viewController.Model == null)
          viewController.Model = model;
        viewController.Enabled = true;
        window.Cursor = Cursors.Arrow;

        // false reports the failed load to the caller; the title is left as it was.
        return false;
      }
    }

    /// <summary>
    /// Writes the data root to the helper's FileName; exceptions are shown and turned into false,
    /// with the arrow cursor restored on both paths.
    /// </summary>
    public bool SaveFile()
    {
      window.Cursor = Cursors.Wait;

      try
      {
        ApplicationServices.getService<IDataElementService>().Root.Save(m_loadSave.FileName);
        // TitleText shows only names of files that exist, so a first save makes the new name
        // appear here.
        SetWindowText();

        window.Cursor = Cursors.Arrow;
        return true;
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
        window.Cursor = System.Windows.Input.Cursors.Arrow;
        return false;
      }
    }

    #region ICommand Members

    public bool CanExecute(object parameter)
    {
      return true;
    }


    /// <summary>
    /// Raises CanExecuteChanged with this as sender only when there are subscribers.
    /// </summary>
    private void fireCanExecuteChanged()
    {
      if (CanExecuteChanged != null)
        CanExecuteChanged(this, EventArgs.Empty);
    }

    public event EventHandler CanExecuteChanged;

    public void Execute(object parameter)
    {
    }

    #endregion

    /// <summary>
    /// Position is applied silently before SecurityQuestion, so the change check sees the applied
    /// edits; a false answer cancels closing.
    /// </summary>
    public void Window_Closing(object sender, CancelEventArgs e)
    {
      ((PositionApplyCommand)(CommandProvider.cmdApply)).SetSilence(true);
      CommandProvider.cmdApply.Execute(Position);

      e.Cancel = !m_loadSave.SecurityQuestion();
      if (!e.Cancel)
      {
        // Only when closing goes ahead are services destroyed, then helper settings and
        // application settings saved, in that order.
        ApplicationServices.Destroy();
        m_loadSave.SaveSettings();
        Setting.Save();
      }
    }



    /// <summary>
    /// Joins "EVNODOR", the entry assembly's description, " - " and the file name with no extra
    /// spaces: description D and existing file C:\Data\a.evnodor give "EVNODORD - a.evnodor"; an
    /// empty FileName gives "EVNODORD - new.evnodor".
    /// </summary>
    public string TitleText
    {
      get
      {
        // Reads the first AssemblyDescriptionAttribute of the entry assembly, not of this
        // assembly.
        string titleText = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
        string titleText1 = "EVNODOR" + titleText + " - ";
        if ((m_loadSave != null) && (m_loadSave.FileName.Length > 0))
        {
          // Only FileInfo.Name, the part without folder, goes into the title.
          FileInfo fInf = new FileInfo(m_loadSave.FileName);
          if (fInf.Exists)
            titleText1 += fInf.Name;
        }
        else titleText1 += "new.evnodor";
        return titleText1;
      }
    }


    /// <summary>
    /// Every title update in this class goes through here, so Title matches TitleText as computed
    /// at that call.
    /// </summary>
    private void SetWindowText()
    {
      window.Title = TitleText;
    }

  }
}
