/*
 * Keeps the ribbon's report commands and anchor selection in step with calculation events, and
 * validates edited inputs one property at a time through IDataErrorInfo. The string indexer is
 * where the WPF binding engine asks for a property's error text; besides returning that text, it
 * removes and re-adds the matching entries in Position.ResultsHSCB or ResultsHSCC, so those lists
 * stay in step with the latest edit. Most range checks apply only when the application type is
 * HUC_SteelToConcrete. The remaining classes are plain data holders that fill the backstage help
 * pages with titles, images and commands.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using System.ComponentModel;

using HDFrame.Common;
using HDFrame.Globalization;
using HDFrame.SoftReg;
using EVNODOR.Contracts;
using EVNODOR.Windows.Commands;

using Telerik.Windows.Controls;

using HDFrame.Data;
using HDFrame.Measurement;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Collections.Generic;
using System.Windows.Markup;
using HDFrame;
using HDFrame.Update.WpfDialog;

namespace EVNODOR.ViewModel
{
    public sealed partial class RibbonViewModel : ViewModelBase, IView, ICalculationCalculatedListener, ICalculationServiceListener, IServiceListener, ICalculationClearedListener, ICalculationStartedListener, IDataErrorInfo
    {
        /// <summary>
        /// After a calculation is cleared, each report command is asked to requery CanExecute so
        /// bound buttons update their enabled state; the cast to ActionCommand throws if one of
        /// these fields holds another ICommand type.
        /// </summary>
        public void OnCleared(object sender, EventArgs e)
        {
            ((ActionCommand)cmdPDFReport).RaiseCanExecuteChanged();
            ((ActionCommand)cmdXPSReport).RaiseCanExecuteChanged();
            ((ActionCommand)cmdPreviewReport).RaiseCanExecuteChanged();
            ((ActionCommand)cmdPrintReport).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs when a calculation starts, before results exist, so the anchor and provision number
        /// it sets are what that calculation sees.
        /// </summary>
        public void OnStarted(object sender, EventArgs e)
        {
            // Only application types ordered before HUC_SteelToConcrete in the enum pick an anchor
            // by thread size; the 0.001 mm tolerance absorbs floating-point noise, and
            // FirstOrDefault yields null when no thread matches DAnker.
            if (Position.ConstructiveSpec.ApplicationTyp < EApplicationTyp.HUC_SteelToConcrete)
                Position.EVNODORAnchor = availableEVNODOR.FirstOrDefault((obj) => Math.Abs(obj.Thread - Position.ConstructiveSpec.DAnker[Linear.mm]) < 0.001);
            // The provision number is reset to 0 unless the position is verify-only, a beam or
            // slab, or a frame corner.
            if (!IsVerifyOnly && !IsBeamOrSlap && !IsFrameCorner)
                Position.ConstructiveSpec.EVNODORProvNum = 0;
        }

        /// <summary>
        /// A null object-level error means only per-property messages from the indexer are shown.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Returns the error text for the named property, or null when it passes; when several
        /// checks fail in one branch, the message of the last failing check is returned while every
        /// failing check adds its own entry to the result lists.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // Stays null for any property name not matched below, which reports that property
                // as valid.
                string resultMessage = null;
                if (columnName == nameof(PositionName))
                {
                    // With a single element in the root list there is nothing to collide with, so
                    // the duplicate-name scan is skipped.
                    if (Services.ApplicationServices.getService<IDataElementService>().Root.RootComponent.List.Count > 1)
                    {
                        // The foreach casts each list entry to StructureElement, so an entry of
                        // another type would throw here.
                        foreach (StructureElement o in Services.ApplicationServices.getService<IDataElementService>().Root.RootComponent.List)
                        {
                            // The selected element is excluded so a position never conflicts with
                            // its own name; the first match ends the scan.
                            if (o.Text == PositionName &&
                                Services.ApplicationServices.getService<IDataElementService>().Root.SelectedElement != o)
                            {
                                resultMessage = ViewModel.Resources.GeneralResource.ValidPosNameTip;
                                break;
                            }
                        }
                    }
                }
                else if (columnName == "E1" || columnName == "E2" || columnName == "CheckMaxHoleDist")
                {
                    // E1, E2 and CheckMaxHoleDist share Errors 25 to 27, so all three are cleared
                    // first and rebuilt from the current values; without this, a corrected value
                    // would leave its old error in the list.
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error25, "");
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error26, "");
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error27, "");
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC_SteelToConcrete)
                    {
                        // Example with HC = 200 and TC = 10: HminEo = 60, EoMax = 80 and HC/2 =
                        // 100, so Y0 = 70 passes the first two checks but fails the 0.3·HC limit
                        // and gets the EoHint message with 60.
                        double HminEo = 0.3 * HC;
                        double EoMax = 4.0 * TC + 40.0;
                        double EoMin = 15.6;
                        // The hint's upper bound is the smaller of HC/2 and 4·TC + 40; with HC =
                        // 200 and TC = 10 that is min(100, 80) = 80.
                        string msg = string.Format(ViewModel.Resources.GeneralResource.E1Hint, 15.6, Math.Min(HC / 2.0, EoMax));
                        if (Position.HUC.Y0[Linear.mm] < 15.6 || Position.HUC.Y0[Linear.mm] > HC / 2.0)
                        {
                            msg = string.Format(Resources.GeneralResource.E1Hint, 15.6, Math.Min(HC / 2.0, EoMax));
                            resultMessage = msg;
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error25, msg);
                        }
                        // Since && binds tighter than ||, this reads as (Y0 < EoMin or Y0 > EoMax)
                        // and CheckMaxHoleDist, so the 4·TC + 40 limit applies only when the
                        // maximum hole distance check is on.
                        if (Position.HUC.Y0[Linear.mm] < EoMin && Position.HUC.CheckMaxHoleDist || Position.HUC.Y0[Linear.mm] > EoMax && Position.HUC.CheckMaxHoleDist)
                        {
                            msg = string.Format(ViewModel.Resources.GeneralResource.E1Hint, EoMin, Math.Min(4.0 * TC + 40.0, EoMax));
                            resultMessage = msg;
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error25, msg);
                        }
                        // This check runs regardless of CheckMaxHoleDist and may overwrite a
                        // message set by the checks above.
                        if (Position.HUC.Y0[Linear.mm] > HminEo)
                        {
                            msg = string.Format(ViewModel.Resources.GeneralResource.EoHint, HminEo);
                            resultMessage = msg;
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error25, msg);
                        }

                        // The lower edge distance U0 follows the same three checks as Y0, with a
                        // minimum of 21 and results under Error26.
                        double HminEu = 0.3 * HC;
                        double EuMax = 4.0 * TC + 40.0;
                        int EuMin = 21;
                        // The hint's upper bound also keeps room for the hole pitch: with HC = 200
                        // and E1 = 40, HC − E1 − 28.6 = 131.4, so min(100, 131.4) = 100.
                        msg = string.Format(ViewModel.Resources.GeneralResource.E2Hint, 21, Math.Min(HC / 2.0, HC - E1 - 28.6));
                        if (Position.HUC.U0[Linear.mm] < 21 || Position.HUC.U0[Linear.mm] > HC / 2.0)
                        {
                            msg = string.Format(Resources.GeneralResource.E2Hint, 21, Math.Min(HC / 2.0, HC - E1 - 28.6));
                            resultMessage = msg;
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error26, msg);
                        }
                        if (Position.HUC.U0[Linear.mm] < EuMin && Position.HUC.CheckMaxHoleDist || Position.HUC.U0[Linear.mm] > EuMax && Position.HUC.CheckMaxHoleDist)
                        {
                            msg = string.Format(ViewModel.Resources.GeneralResource.E2Hint, EuMin, Math.Min(4.0 * TC + 40.0, EuMax));
                            resultMessage = msg;
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error26, msg);
                        }
                        if (Position.HUC.U0[Linear.mm] > HminEu)
                        {
                            msg = string.Format(ViewModel.Resources.GeneralResource.EuHint, HminEu);
                            resultMessage = msg;
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error26, msg);
                        }

                        // The pitch is what remains of HC after both edge distances; with TC = 10,
                        // DPmax = min(140, 200) = 140, and HC = 200, E1 = 40, E2 = 30 gives 130,
                        // which passes.
                        double DPmax = Math.Min(14 * TC, 200);
                        double DPmin = 28.6;
                        msg = string.Format(ViewModel.Resources.GeneralResource.P1Hint, DPmax);
                        // Precedence makes the 28.6 minimum apply always, while the DPmax maximum
                        // applies only when CheckMaxHoleDist is set.
                        if (HC - E1 - E2 < DPmin || HC - E1 - E2 > DPmax && Position.HUC.CheckMaxHoleDist)
                        {
                            resultMessage = msg;

                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error27, msg);
                        }
                    }
                }
                else if (columnName == "HC")
                {
                    // Changing HC moves the pitch, so Error27 is rebuilt here as well as in the
                    // E1/E2 branch; Error28 is removed only where its text is the shared
                    // plate-size message.
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error27, "");
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error28, Resources.GeneralResource.InvalidFPSize);
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC_SteelToConcrete)
                    {
                        // Same pitch rule as in the E1/E2 branch, repeated so a change to HC alone
                        // refreshes it.
                        double DPmax = Math.Min(14 * TC, 200);
                        double DPmin = 28.6;
                        string msg = string.Format(ViewModel.Resources.GeneralResource.P1Hint, DPmax);
                        if (HC - E1 - E2 < DPmin || HC - E1 - E2 > DPmax && Position.HUC.CheckMaxHoleDist)
                        {
                            resultMessage = msg;

                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error27, msg);
                        }

                        // HC outside 0..1200 returns a range hint to the binding but records only
                        // the shared plate-size text under Error28.
                        if (HC < 0 || HC > 1200)
                        {
                            resultMessage = string.Format(ViewModel.Resources.GeneralResource.DimValidValHint, "0", "1200");
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error28, Resources.GeneralResource.InvalidFPSize);
                        }
                        // BC's range error has the same text and was removed with HC's.
                        if (BC < 0 || BC > 900)
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error28, Resources.GeneralResource.InvalidFPSize);
                    }
                }
                else if (columnName == "BC")
                {
                    // Error28 entries are cleared and then rebuilt from the BC range checks below
                    // and HC's range check.
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error28, "");
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC_SteelToConcrete)
                    {
                        // The plate must be at least 32 and at most 10 less than BCol; with BCol =
                        // 200 the valid range is 32 to 190, and the list entry carries the
                        // RSFaceplateB label.
                        if (BC > BCol - 10 || BC < 32)
                        {
                            resultMessage = string.Format(ViewModel.Resources.GeneralResource.DimValidValHint, 32, BCol - 10);
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error28, $"{Resources.GeneralResource.RSFaceplateB}: {resultMessage}");
                        }

                        // For BC outside 0..900 this hint replaces the one set just above, so the
                        // binding shows the wider range message.
                        if (BC < 0 || BC > 900)
                        {
                            resultMessage = string.Format(ViewModel.Resources.GeneralResource.DimValidValHint, "32", "900");
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error28, Resources.GeneralResource.InvalidFPSize);
                        }
                        // HC's range error shares Error28 and was removed with BC's.
                        if (HC < 0 || HC > 1200)
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error28, Resources.GeneralResource.InvalidFPSize);
                    }
                }
                else if (columnName == "BP")
                {
                    // Clears the previous BP error so only the current value decides whether
                    // Error32 is present.
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error32, "");
                    // For HUC_SteelToConcrete the plate size must lie between 42 and BCol; with
                    // BCol = 200 that is 42 to 200, and any other application type returns no
                    // message.
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC_SteelToConcrete &&
                        (BP > BCol || BP < 42)
                        )
                    {
                        resultMessage = string.Format(ViewModel.Resources.GeneralResource.DimValidValHint, 42, BCol);
                        Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error32, $"{Resources.GeneralResource.RSPosPlateSize}: {resultMessage}");
                    }
                }
                else if (columnName == "MED")
                {
                    // MED and NED share Error29 with the same text, so validating either one
                    // removes a load error the other may have added and adds it back while the
                    // other load is out of range.
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error29, Resources.GeneralResource.InvalidLoad);
                    // The load limits are 0..1500 for MED and 0..4000 for NED.
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC_SteelToConcrete)
                    {
                        if (MED < 0 || MED > 1500)
                        {
                            resultMessage = string.Format(ViewModel.Resources.GeneralResource.DimValidValHint, "0", "1500");
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error29, Resources.GeneralResource.InvalidLoad);
                        }
                        if (NED < 0 || NED > 4000)
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error29, Resources.GeneralResource.InvalidLoad);
                    }
                }
                else if (columnName == "NED")
                {
                    // Mirrors the MED branch: NED is checked against its own range, then MED's
                    // range error is restored if it still applies.
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error29, Resources.GeneralResource.InvalidLoad);
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC_SteelToConcrete)
                    {
                        if (NED < 0 || NED > 4000)
                        {
                            resultMessage = string.Format(ViewModel.Resources.GeneralResource.DimValidValHint, "0", "4000");
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error29, Resources.GeneralResource.InvalidLoad);
                        }
                        if (MED < 0 || MED > 1500)
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error29, Resources.GeneralResource.InvalidLoad);
                    }
                }
                else if (columnName == "L1Col")
                {
                    // The L1Col error can live in either result list depending on the application
                    // type, so it is cleared from both before the check.
                    Position.ResultsHSCC.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error31, "");
                    Position.ResultsHSCC.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.Warning31, "");
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error31, "");
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.Warning31, "");

                    // Application types without a case keep a minimum of 0, and since the check
                    // below needs L1col to be both below the minimum and not negative, they never
                    // raise this error.
                    double L1ColMin = 0;
                    switch (Position.ConstructiveSpec.ApplicationTyp)
                    {
                        case EApplicationTyp.HUC_SteelToConcrete:
                            // The minimum depends on Cnom and the top edge distance Y0: with Cnom
                            // = 30 and Y0 = 40 it is 30 + 18 − 40 = 8.
                            L1ColMin = Position.ConstructiveSpec.Cnom[Linear.mm] + 18 - Position.HUC.Y0[Linear.mm];
                            break;

                        case EApplicationTyp.HUC_WideBeam:
                            L1ColMin = 5.0;
                            break;

                        case EApplicationTyp.HUC_PrecastPlanks:
                            // With Cnom = 30 this gives 30 + 20 + 12.5 − 56 = 6.5, which the next
                            // line raises to the floor of 10.
                            L1ColMin = Position.ConstructiveSpec.Cnom[Linear.mm] + 20 + 12.5 - 56;
                            L1ColMin = Math.Max(10, L1ColMin);
                            break;

                        default: break;
                    }
                    // A negative L1col is skipped rather than reported.
                    if (Position.Geometry.L1col[Linear.mm] < L1ColMin && Position.Geometry.L1col[Linear.mm] >= 0)
                    {
                        string msg = string.Format(Resources.GeneralResource.L1ColMin, L1ColMin);
                        resultMessage = msg;
                        // Precast planks report to ResultsHSCC and all other types to ResultsHSCB.
                        if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC_PrecastPlanks)
                            Position.ResultsHSCC.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error31, msg);
                        else
                            Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error31, msg);
                    }
                }
                else if (columnName == "L2Col")
                {
                    // Error18 and Warning18 are cleared so the checks below alone decide what
                    // remains.
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error18, "");
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.Warning18, "");
                    // A negative L2col skips every check in this branch and leaves the property
                    // reported as valid.
                    if (Position.Geometry.L2col[Linear.mm] >= 0)
                    {
                        string msg = ViewModel.Resources.GeneralResource.L2ColHint;
                        switch (Position.ConstructiveSpec.ApplicationTyp)
                        {
                            case EApplicationTyp.HUC_SteelToConcrete:
                            case EApplicationTyp.HUC_WideBeam:
                            case EApplicationTyp.HUC_PrecastPlanks:
                                // L2col below 200 is an error for these three application types.
                                if (Position.Geometry.L2col[Linear.mm] < 200)
                                {
                                    resultMessage = Resources.GeneralResource.L2ColMin;
                                    Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error18, Resources.GeneralResource.L2ColMin);
                                }

                                if (Position.Geometry.L1col[Linear.mm] >= 0)
                                {
                                    //7.3.4 Notes ETAG020-Pt1 2018/11: The distance from the centre of the bottom row of stud anchors
                                    //to the bottom edge of the end plate
                                    //has to be less than or equal to
                                    //1 300/fbd + cnom mm but shall not be less than cnom.
                                    double L1ColMin1 = 1304.3478260869567 / Position.Fbd + Position.ConstructiveSpec.Cnom[Linear.mm];
                                    // The error is raised only when both L1col and L2col are below
                                    // the limit; if either one reaches it, the plate passes this
                                    // check.
                                    if (Position.Geometry.L1col[Linear.mm] < L1ColMin1 && Position.Geometry.L2col[Linear.mm] < L1ColMin1)
                                    {
                                        // This message is a fixed English text, unlike the
                                        // resource-based messages elsewhere, and it prints the
                                        // limit unrounded.
                                        msg = string.Format("min. bottom edge distance of end plate is: {0} mm", L1ColMin1);
                                        resultMessage = msg;
                                        Position.ResultsHSCB.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error18, msg);
                                    }
                                }
                                break;

                            default: break;
                        }
                    }
                }
                // Null means the property is valid; any other value is shown by the binding as
                // that property's error.
                return resultMessage;
            }
        }

        /// <summary>
        /// Builds a path inside the EVNODOR.Windows.Controls assembly; for example, countryID "de"
        /// gives .../Images/Flag/de_32.png.
        /// </summary>
        public string GetImageSource(string countryID)
        {
            return "/EVNODOR.Windows.Controls;component/Images/Flag/" + countryID + "_32.png";
        }

        /// <summary>
        /// Returns the ID unchanged, so callers display the country code itself as the name.
        /// </summary>
        public string GetCountryName(string countryID)
        {
            return countryID;
        }
    }

    /// <summary>
    /// Bindable list of backstage help entries; the parameterless constructor builds the top-level
    /// page and the numbered one builds a sub-page.
    /// </summary>
    public class HelpItems : System.Collections.ObjectModel.ObservableCollection<DataItem>
    {
        /// <summary>
        /// Top-level page with seven entries, each opening one topic through its command.
        /// </summary>
        public HelpItems()
        {
            Add(new DataItem(ViewModel.Resources.MenuResource.Help, "", ViewModel.Resources.MenuResource.HelpDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/Help64.png", "", ApplicationCommands.Help));
            Add(new DataItem(ViewModel.Resources.MenuResource.Approvals, "", ViewModel.Resources.MenuResource.ApprovalsDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/evnodor-approval.png", "", CommandProvider.cmdApproval));
            Add(new DataItem(ViewModel.Resources.MenuResource.Installation, "", ViewModel.Resources.MenuResource.InstallationDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/evnodor-installation.png", "", CommandProvider.cmdInstallation));
            Add(new DataItem(ViewModel.Resources.MenuResource.TenderText, "", "", "/EVNODOR.Windows.Controls;component/Images/Backstage/hsctendertext.png", "", CommandProvider.cmdTenderText));
            Add(new DataItem(ViewModel.Resources.MenuResource.CADLib, "", "", "/EVNODOR.Windows.Controls;component/Images/Backstage/hsccadlib.png", "", CommandProvider.cmdCADLib));
            Add(new DataItem(ViewModel.Resources.MenuResource.ContactUs, "", ViewModel.Resources.MenuResource.ContactUSDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/ContactUs.png", "", CommandProvider.cmdContacts));
            Add(new DataItem(ViewModel.Resources.MenuResource.MoreDalnono, "", ViewModel.Resources.MenuResource.MoreDalnonoDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/Meldator_logo64.png", "", CommandProvider.cmdDalnonoHome));
        }

        /// <summary>
        /// nr selects a sub-page from 1 to 6; any other value leaves the collection empty.
        /// </summary>
        public HelpItems(int nr)
        {
            if (nr == 1)
            {
                Add(new DataItem(ViewModel.Resources.MenuResource.Help, "", ViewModel.Resources.MenuResource.HelpDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/Help64.png", "", ApplicationCommands.Help));
                Add(new DataItem(ViewModel.Resources.MenuResource.ContactUs, "", ViewModel.Resources.MenuResource.ContactUSDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/ContactUs.png", "", CommandProvider.cmdContacts));
                Add(new DataItem(ViewModel.Resources.MenuResource.MoreDalnono, "", ViewModel.Resources.MenuResource.MoreDalnonoDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/Meldator_logo64.png", "", CommandProvider.cmdDalnonoHome));
            }
            else if (nr == 2)
            {
                // Both general and product-specific approvals are listed here, each with its own
                // description, image and command.
                Add(new DataItem(ViewModel.Resources.MenuResource.Approvals, "", ViewModel.Resources.MenuResource.ApprovalsDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/evnodor-approval.png", "", CommandProvider.cmdApproval));
                Add(new DataItem(ViewModel.Resources.MenuResource.Approvals, "", ViewModel.Resources.MenuResource.ApprovalsDescHSCB, "/EVNODOR.Windows.Controls;component/Images/Backstage/hscb-approval.png", "", CommandProvider.cmdApprovalHSCB));
                Add(new DataItem(ViewModel.Resources.MenuResource.TypenStatik, "", ViewModel.Resources.MenuResource.ApprovalsDescHSCC, "/EVNODOR.Windows.Controls;component/Images/Backstage/hscc-approval.png", "", CommandProvider.cmdApprovalHSCC));
                Add(new DataItem(ViewModel.Resources.MenuResource.ETA, "", ViewModel.Resources.MenuResource.ETADesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/eta-approval.png", "", CommandProvider.cmdApprovalETA));
                Add(new DataItem(ViewModel.Resources.MenuResource.DOP, "", ViewModel.Resources.MenuResource.DOPDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/dop_evnodor.png", "", CommandProvider.cmdHSCDOP));
            }
            else if (nr == 3)
            {
                // The general and HUC installation guides share the Installation title and differ
                // in description, image and command.
                Add(new DataItem(ViewModel.Resources.MenuResource.Installation, "", ViewModel.Resources.MenuResource.InstallationDesc, "/EVNODOR.Windows.Controls;component/Images/Backstage/evnodor-installation.png", "", CommandProvider.cmdInstallation));
                Add(new DataItem(ViewModel.Resources.MenuResource.Installation, "", ViewModel.Resources.MenuResource.InstallationDescHUC, "/EVNODOR.Windows.Controls;component/Images/Backstage/huc-installation.png", "", CommandProvider.cmdInstallationHUC));
            }
            else if (nr == 4)
            {
                Add(new DataItem(ViewModel.Resources.MenuResource.CADLib, "", "", "/EVNODOR.Windows.Controls;component/Images/Backstage/hsccadlib.png", "", CommandProvider.cmdCADLib));
                // Two PartCommunity entries share a title and image and are told apart by their
                // description and command.
                Add(new DataItem(ViewModel.Resources.MenuResource.PartCommunity, "", "Dalnono EVNODOR Stud Connector", "/EVNODOR.Windows.Controls;component/Images/Backstage/Cadenas.png", "", CommandProvider.cmdPartcommunityEVNODOR));
                Add(new DataItem(ViewModel.Resources.MenuResource.PartCommunity, "", ViewModel.Resources.MenuResource.ConcreteSteelConnection, "/EVNODOR.Windows.Controls;component/Images/Backstage/Cadenas.png", "", CommandProvider.cmdPartcommunityHUC));
            }
            else if (nr == 5)
            {
                Add(new DataItem(ViewModel.Resources.MenuResource.TenderText, "", "", "/EVNODOR.Windows.Controls;component/Images/Backstage/hsctendertext.png", "", CommandProvider.cmdTenderText));
                Add(new DataItem(ViewModel.Resources.MenuResource.TenderText, "", "", "/EVNODOR.Windows.Controls;component/Images/Backstage/huckatalog.png", "", CommandProvider.cmdTenderTextHUC));
            }
            else if (nr == 6)
            {
                Add(new DataItem(ViewModel.Resources.MenuResource.Catalogue, "", "Dalnono EVNODOR Stud Connector", "/EVNODOR.Windows.Controls;component/Images/Backstage/hsckatalog.png", "", CommandProvider.cmdKatalog));
                Add(new DataItem(ViewModel.Resources.MenuResource.Catalogue, "", "Dalnono HUC Universal Connection", "/EVNODOR.Windows.Controls;component/Images/Backstage/huckatalog.png", "", CommandProvider.cmdKatalogHUC));
            }
        }
    }

    /// <summary>
    /// One backstage tile: texts and image path for display plus the command it runs when chosen.
    /// </summary>
    public class DataItem
    {
        /// <summary>
        /// Without a command argument, HelpCommand gets a DelegateCommand whose handler does
        /// nothing, so binding it never fails on null.
        /// </summary>
        public DataItem()
        {
            HelpCommand = new DelegateCommand(HelpCommandExecute);
        }

        public string Header { get; set; }
        public string Description { get; set; }
        public string Folder { get; set; }
        public string ImageSource { get; set; }
        public string NavigateUri { get; set; }
        public ICommand HelpCommand { get; set; }

        void HelpCommandExecute(object obj)
        {
        }

        /// <summary>
        /// The parameter order is header, folder, description; the second argument is stored as
        /// Folder, not Description, and the given command replaces the default, because this
        /// constructor does not call the parameterless one.
        /// </summary>
        public DataItem(string header, string folder, string description, string imageSource, string navigateUri, ICommand command)
        {
            Header = header;
            Description = description;
            Folder = folder;
            ImageSource = imageSource;
            NavigateUri = navigateUri;
            HelpCommand = command;
        }
    }

    /// <summary>
    /// Pairs a design code's display name with its image string.
    /// </summary>
    public class DesigncodeItem
    {
        public string Name { get; set; }
        public string Image { get; set; }

        [System.ComponentModel.TypeConverter(typeof(UriTypeConverter))]

        public DesigncodeItem(string n, string i)
        {
            Name = n; Image = i;
        }
    }

    /// <summary>
    /// Plain data for one contact entry: country, address and flag image path, all set by the
    /// caller.
    /// </summary>
    public class ContactItem
    {
        public string Country { get; set; }
        public string Address { get; set; }
        public string FlagImage { get; set; }
    }
}
