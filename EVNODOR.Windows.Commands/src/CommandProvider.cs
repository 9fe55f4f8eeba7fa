/*
 * Holds the application's single instances of its commands as static readonly fields, so every
 * menu, button and command binding that names one of them shares the same object. The fields are
 * created once, the first time the class is touched. At that point the PositionApplyCommand and
 * CalculationCommand constructors look up their services through ApplicationServices, and
 * cmdMergedReport receives its report service the same way, so those services must be registered
 * first. Otherwise CalculationCommand keeps a null service and can never execute, and
 * cmdMergedReport stays disabled. cmdCalculation and cmdMergedReport both cast cmdApply to
 * PositionApplyCommand and call SetSilence(true) before running it, so cmdApply must keep that
 * type.
 */
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;

namespace EVNODOR.Windows.Commands
{
    /// <summary>
    /// Creates command-objects and featches their observed position
    /// </summary>
    public static class CommandProvider
    {
        #region command object accessors

        /// <summary>the command to change the current culture.</summary>
        public static readonly HDFrame.WPF.Controlls.ILanguageChangeCommand cmdCultureChange = new LanguageChangeCommand();

        /// <summary>Save the current <see cref="IPosition">IPositions</see> into the list of <see cref="IDataElementService"/> </summary>
        public static readonly ICommand cmdApply = new PositionApplyCommand();

        /// <summary>send the current data to the calculation service to start the calculation</summary>
        public static readonly ICommand cmdCalculation = new CalculationCommand();

        /// <summary>
        /// A RoutedUICommand only carries a display text and a name. What it does is decided by
        /// whichever CommandBinding up the element tree is registered for this exact instance.
        /// </summary>
        public static readonly RoutedUICommand cmdReportList = new RoutedUICommand("ReportList", "cmdReportList", typeof(CommandProvider));

        /// <summary>
        /// Like cmdReportList, this needs a CommandBinding somewhere in the tree; without one WPF
        /// reports it as unable to execute.
        /// </summary>
        public static readonly RoutedUICommand cmdResetLayout = new RoutedUICommand("Reset Window Layout", "cmdResetLayout", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdBom = new RoutedUICommand("bill of material", "cmdBom", typeof(CommandProvider));

        /// <summary>Combines all reports of generated position and the project calculation report to one report </summary>
        public static readonly ICommand cmdMergedReport = new MergeReportCommand(EVNODOR.Services.ApplicationServices.getService<EVNODOR.Contracts.IMergedReportService>());

        /// <summary>
        /// Starts the modification of DSTV paramters
        /// </summary>
        public static readonly RoutedUICommand cmdEditDSTV = new RoutedUICommand("edit DSTV parameters", "cmdEditDSTV", typeof(CommandProvider));

        #endregion

        #region EVNODOR Visions links

        /// <summary>
        /// Each link command below is matched by object identity in bindings, so the first
        /// constructor argument only sets the text that menus show.
        /// </summary>
        public static readonly RoutedUICommand cmdContacts = new RoutedUICommand("Contacts", "cmdContacts", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdDalnonoHome = new RoutedUICommand("DALNONO-Home", "cmdDalnonoHome", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdTenderText = new RoutedUICommand("Tender Text", "cmdTenderText", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdCADLib = new RoutedUICommand("CAD Library", "cmdCADLib", typeof(CommandProvider));
        /// <summary>
        /// Uses the text "CAD Library" like cmdCADLib and cmdPartcommunityHUC. Bindings tell the
        /// three apart by instance, but a menu showing only the text shows them alike.
        /// </summary>
        public static readonly RoutedUICommand cmdPartcommunityEVNODOR = new RoutedUICommand("CAD Library", "cmdPartcommunityEVNODOR", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdPartcommunityHUC = new RoutedUICommand("CAD Library", "cmdCAcmdPartcommunityHSCDLib", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdApproval = new RoutedUICommand("EVNODOR Approval", "cmdApproval", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdInstallation = new RoutedUICommand("EVNODOR Installation", "cmdInstallation", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdApprovalHSCB = new RoutedUICommand("HSCB Approval", "cmdApprovalHSCB", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdApprovalHSCC = new RoutedUICommand("HSCC Approval", "cmdApprovalHSCC", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdInstallationHUC = new RoutedUICommand("HUC Installation", "cmdInstallationHUC", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdTenderTextHUC = new RoutedUICommand("Tender Text HUC", "cmdTenderTextHUC", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdKatalog = new RoutedUICommand("EVNODOR Katalog", "cmdKatalog", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdKatalogHUC = new RoutedUICommand("HUC Katalog", "cmdKatalogHUC", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdApprovalETA = new RoutedUICommand("ETA Approval", "cmdApprovalETA", typeof(CommandProvider));

        /// <summary>
        /// Like every field here, this is readonly and created once at class initialization, so
        /// handlers can safely compare against it by reference.
        /// </summary>
        public static readonly RoutedUICommand cmdHSCDOP = new RoutedUICommand("Declaration of Performance", "cmdHSCDOP", typeof(CommandProvider));

        #endregion
    }
}
