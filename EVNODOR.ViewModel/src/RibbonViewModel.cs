/*
 * Part of the ribbon view model, which feeds localized captions, option lists, report commands and
 * position settings to the ribbon. The constructor subscribes to the plus service's property
 * changes and registers the instance with the view controller and the calculation service. It then
 * fills the fixed option lists, creates and fills the anchor, HSCC, HSCB and DSTV lists, and hands
 * the first three to the calculation service. The report and DSTV commands are built only when a
 * Position exists. Most setters below write through to Position and then raise a property-changed
 * notification so the bound ribbon controls refresh.
 */
using EVNODOR.Contracts;
using EVNODOR.Services;
using EVNODOR.ViewModel.Resources;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using HDFrame;
using EVNODOR.Windows.Commands;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Windows.Media;
using PdfSharp.Drawing;
using PdfSharp.Pdf;


using comdev = devDept.Geometry;


using Visibility = System.Windows.Visibility;
using SaveOptions = System.Xml.Linq.SaveOptions;
using System.Diagnostics.Contracts;
using PdfSharp.Xps;

namespace EVNODOR.ViewModel
{
    public sealed partial class RibbonViewModel:ViewModelBase, HDFrame.Common.IView, ICalculationCalculatedListener, ICalculationServiceListener, IServiceListener, ICalculationClearedListener, ICalculationStartedListener, IDataErrorInfo
    {
        /// <summary>
        /// One flag holds the report mode: true selects the full report, false the short one, and
        /// IsFullReport and IsShortReport are two views of it.
        /// </summary>
        private bool bFull = true;
        private Visibility waitingVisibility = Visibility.Hidden;
        /// <summary>
        /// Read once from the "Update"/"CheckUpdate" setting as a field initializer, defaulting to
        /// true when the setting is absent; later changes to the setting do not reach an existing
        /// instance.
        /// </summary>
        private bool bUpdateOnStart = HDFrame.Setting.GetValue<bool>("Update", "CheckUpdate", true); // NOSONAR        
        /// <summary>
        /// Page numbering starts at 1 with an empty prefix and suffix unless changed.
        /// </summary>
        private int pageStartNr = 1;
        private string pageNrPrefix = "";
        private string pageNrSuffix = "";

        /// <summary>
        /// Starts at 2.
        /// </summary>
        private int screwclass = 2;       
        private double TOLERANCE = 0.01;
        
        /// <summary>
        /// One report generator per view model, created by the field initializer before the
        /// constructor body runs.
        /// </summary>
        private readonly ReportGenerator rg = new ReportGenerator();
        #region Constructors
        /// <summary>
        /// Order matters here: the lists are created and filled before they are handed to the
        /// calculation service, and supportmat is set last.
        /// </summary>
        public RibbonViewModel() : base()
        {
            // getService can come back null; then the handler is never hooked up and changes in
            // the plus service are not seen by this view model.
            var ps = ApplicationServices.getService<IPlusService>();            
            if (ps is not null) ps.PropertyChanged += new PropertyChangedEventHandler(plusService_PropertyChanged);
            
            // The null-conditional calls skip registration when no view controller or calculation
            // service is available.
            ViewController?.Attach(this);
            CalculationService?.attach(this);
            // The ten concrete grades run from C20/25 to C70/85; the default support material set
            // at the end of the constructor, "C30/37", is one of them.
            cList = new List<string>() { "C20/25", "C25/30", "C30/37", "C35/45", "C40/50", "C45/55", "C50/60", "C55/67", "C60/75", "C70/85" };
            bstList = new List<string>() { "B500B", "B500B NR" };
            // The first entry is the localized user-defined choice, followed by the exposure
            // classes from X0 to XS3.
            expoList = new List<string>() { GeneralResource.UserDef, "X0", "XC1", "XC2", "XC3", "XC4", "XD1", "XD2", "XD3", "XS1", "XS2", "XS3" };

            // Each available list is created empty directly before its init call, so the init
            // method fills a fresh list.
            availableEVNODOR = new List<IHSCAnchor>();
            initAvailableEVNODOR();

            availableHSCC = new List<IHSCC_Data>();
            initAvailableHSCC();

            availableHSCB = new List<IHSCB_Data>();
            initAvailableHSCB();

            // The DSTV list is filled here like the others but is not among the lists handed to
            // the calculation service below.
            availableDSTV = new List<XElement>();
            initAvailableDSTV();

            // The calculation service is handed these same list instances, not copies. Anything
            // later added to or removed from availableEVNODOR, availableHSCB or availableHSCC is
            // visible to the service as well.
            CalculationService.AvailableEVNODORAnchor = availableEVNODOR;
            CalculationService.AvailableHSCB = availableHSCB;
            CalculationService.AvailableHSCC = availableHSCC;            
            // Without a Position the command fields keep their default value; each command pairs
            // an execute method with its can-execute check.
            if (Position is not null)
            {
                cmdPDFReport = new ActionCommand(PDFReport, canPDFReport);
                cmdXPSReport = new ActionCommand(XPSReport, canXPSReport);
                cmdPreviewReport = new ActionCommand(PreviewReport, canPreviewReport);
                cmdPrintReport = new ActionCommand(PrintReport, canPrintReport);
                cmdDSTVEdit = new ActionCommand(DSTVEdit, canDSTVEdit);
            }

            // Set after everything else in the constructor, so the support material starts as
            // "C30/37".
            supportmat = "C30/37";
        }

        /// <summary>
        /// Assigned only in the constructor and never replaced afterwards.
        /// </summary>
        private readonly List<string> cList;
        private readonly List<string> bstList;
        private readonly List<string> expoList;

        #endregion
        #region ICommand
        /// <summary>
        /// The setter notifies "DSTVEditImage", not its own name, so bindings to the icon path
        /// refresh, while a binding to this flag itself gets no notification.
        /// </summary>
        public bool DSTVEditRegiured
        {
            get => dstvEditRequired;
            set { dstvEditRequired = value; firePropertyChangedEvent("DSTVEditImage"); }
        }
        /// <summary>
        /// Returns the pack URI of the red editor icon while an edit is required and the plain
        /// editor icon otherwise.
        /// </summary>
        public string DSTVEditImage =>  DSTVEditRegiured ? "/EVNODOR.Windows.Controls;component/Images/EditorRed.png" : "/EVNODOR.Windows.Controls;component/Images/Editor.png";
    
        /// <summary>
        /// The getter ORs the stored flag with IsPlusVersionEnabled, so with the plus version
        /// enabled it reads true even after false was assigned; the setter only changes the stored
        /// flag.
        /// </summary>
        public bool DSTVEditEnabled
        {
            get => dstvEditEnabled || IsPlusVersionEnabled;
            set { dstvEditEnabled = value; firePropertyChangedEvent("DSTVEditEnabled"); }
        }
        #endregion   
        #region IRibbonViewModel
        
        /// <summary>
        /// Both report properties raise both notifications because they share bFull; for example,
        /// setting IsShortReport to true stores false, so IsFullReport then reads false.
        /// </summary>
        public bool IsFullReport { get => bFull; set { bFull = value; firePropertyChangedEvent("IsFullReport"); firePropertyChangedEvent("IsShortReport"); } }
        public bool IsShortReport { get => !bFull; set { bFull = !value; firePropertyChangedEvent("IsFullReport"); firePropertyChangedEvent("IsShortReport"); } }
       
        /// <summary>
        /// A new array is built on each get, so the captions come from the resources at the time of
        /// the call; the position of an entry is its only link to its text, so inserting or
        /// reordering shifts every later entry.
        /// </summary>
        public string[] TabNameArray { get => new string[] { MenuResource.TabNameHome,
                                                             MenuResource.TabNameView,
                                                             MenuResource.TabNameGeneral,
                                                             MenuResource.TabNameColumn,
                                                             MenuResource.GrpNameCorbel,
                                                             MenuResource.TabNameLoads,
                                                             MenuResource.TabNameResult,
                                                            MenuResource.GrpNameBeam,
                                                             MenuResource.TabNameHSCB,
                                                             MenuResource.TabNameHSCC}; }
        /// <summary>
        /// The last entry joins the concrete and column group names with " &amp; ".
        /// </summary>
        public string[] GrpNameArray { get => new string[] { MenuResource.GrpNameGeneral,
                                                             MenuResource.GrpNameFile,
                                                             MenuResource.GrpNameLayout,
                                                             MenuResource.GrpNameLanguage,
                                                             MenuResource.GrpNameZoom,
                                                             MenuResource.GrpNameTools,
                                                             MenuResource.GrpNameColumn,
                                                             MenuResource.GrpNameCorbel,
                                                             MenuResource.GrpNameBearing,
                                                             MenuResource.GrpNamePlusVersion,
                                                             MenuResource.GrpNameConcrete,
                                                             MenuResource.GrpNameReporting,
                                                             MenuResource.GrpNameEVNODOR,
                                                             MenuResource.GrpNameColRe,
                                                             MenuResource.GrpNamePos,
                                                             MenuResource.GrpNameFatique,
                                                             MenuResource.GrpNamePageNr,
                                                             MenuResource.GrpNameApplicationTyp,
                                                             MenuResource.GrpNameMaterial,
                                                             MenuResource.GrpNameDimension,
                                                             MenuResource.GrpNameJoint,
                                                             MenuResource.GrpNameReinforcement,
                                                             MenuResource.GrpNamePartlist,
                                                             MenuResource.GrpNameStirrupLayout,
                                                             MenuResource.GrpDesignValue,
                                                             MenuResource.GrpBearingPressure,
                                                             MenuResource.GrpNameSupport, //Auflager
                                                             MenuResource.GrpNaneShearRe,   //Querkraftbewehrung   
                                                             MenuResource.GrpNaneAdProofs,   //Statische Nachweise    
                                                             MenuResource.GrpNameHSCB,
                                                             MenuResource.GrpNameHSCC,
                                                             MenuResource.GrpNameFaceP,
                                                             MenuResource.GrpNamePosP,
                                                             MenuResource.GrpNameDSTV,
                                                             GeneralResource.RSBolts,
                                                             MenuResource.GrpNameConcrete+" & "+MenuResource.GrpNameColRe
        }; }
        /// <summary>
        /// The last caption is a fixed literal and is not taken from the resources.
        /// </summary>
        public string[] BtNameArray { get => new string[] { MenuResource.BtNameReset,
                                                            MenuResource.BtNamePrint,
                                                            MenuResource.BtNameLongReport,
                                                            MenuResource.BtNameShortReport,
                                                            MenuResource.BtNamePreview,
                                                            MenuResource.BtNameXPSOutput,
                                                            MenuResource.MultiPosReport,
                                                            MenuResource.BtNamePDFOutput,
                                                            "DWG Export"}; }
        /// <summary>
        /// Same positional pattern: the first entry is the menu title, followed by its items.
        /// </summary>
        public string[] FileMenuArray { get => new string[] { MenuResource.FileMenuFile,
                                                              MenuResource.FileMenuNew,
                                                              MenuResource.FileMenuOpen,
                                                              MenuResource.FileMenuSave,
                                                              MenuResource.FileMenuSaveAs,
                                                              MenuResource.FileMenuPreview,
                                                              MenuResource.FileMenuPrint,
                                                              MenuResource.FileMenuClose}; }
        public string[] ToolsMenuArray { get => new string[] { MenuResource.ToolsMenuTools,
                                                               MenuResource.ToolsMenuRegistration,
                                                               MenuResource.ToolsMenuOptions,
                                                               MenuResource.ToolsMenuUpdate  }; }   
        /// <summary>
        /// TypenStatik appears twice, once joined with Approvals through " &amp; " and once on its
        /// own at the end.
        /// </summary>
        public string[] HelpMenuArray { get => new string[] {MenuResource.HelpMenuHelp,
                                                             MenuResource.HelpMenuSearch,
                                                             MenuResource.HelpMenuIndex,
                                                             MenuResource.HelpMenuContent,
                                                             MenuResource.HelpMenuContacts,
                                                             MenuResource.HelpMenuAbout,
                                                             MenuResource.HelpMenuUpdate,

                                                             MenuResource.Document,
                                                             MenuResource.Approvals + " & " + MenuResource.TypenStatik,
                                                             MenuResource.Installation,
                                                             MenuResource.CADLib,
                                                             MenuResource.TenderText,
                                                             MenuResource.TecDocs,
                                                             MenuResource.TypenStatik
            }; }
        /// <summary>
        /// Entries five to eight put the head caption and ": " in front of the specific connection
        /// type.
        /// </summary>
        public string[] ToolTipArray { get => new string[] {MenuResource.ToolTipCalculate,
                                                            MenuResource.ToolTipApply,
                                                            MenuResource.ToolTipNew,
                                                            MenuResource.ToolTipOpen,
                                                            MenuResource.ToolTipSave,
                                                            GeneralResource.RSHead + ": " + GeneralResource.RSCorbel,
                                                            GeneralResource.RSHead + ": " + GeneralResource.RSFrameCorner,
                                                            GeneralResource.RSHead + ": " + GeneralResource.RSBeamSupport,
                                                            GeneralResource.RSHead + ": " + GeneralResource.RSSlabSupport,
                                                            GeneralResource.RSMonoJoint,
                                                            GeneralResource.RSIndentedJoint,
                                                            GeneralResource.RSSimpleKeyJoint,
                                                            GeneralResource.RSRoughJoint,
                                                            GeneralResource.RSSmoothJoint,
                                                            GeneralResource.RSVerySmoothJoint,
                                                            GeneralResource.RSFANo,
                                                            GeneralResource.RSFA3905,
                                                            GeneralResource.RSFA6365,
                                                            GeneralResource.RSFA3916,
                                                            GeneralResource.RSFA,
                                                            GeneralResource.RSSJCoeff,
                                                            MenuResource.ToolTipRj,
                                                            MenuResource.ToolTipTj,
                                                            MenuResource.ToolTipUj,
                                                            MenuResource.ToolTipHSCB,
                                                            MenuResource.ToolTipHSCC,
                                                            MenuResource.ToolTipDeltaT,
                                                            MenuResource.ToolTipDSTV,
                                                            MenuResource.ToolTipTP
            }; }
        
        /// <summary>
        /// Needs a non-null Position; Beam and Slab each get their own support caption, and any
        /// other application type falls back to the beam group name.
        /// </summary>
        public string BeamSlabHeader
        {
            get
            {
                if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam) return GeneralResource.RSBeamSupport;
                else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab) return GeneralResource.RSSlabSupport;
                else return MenuResource.GrpNameBeam; 
            }
        }
        public string PositionLabel { get => MenuResource.GrpNamePos; }
        public string CountLabel { get => GeneralResource.Number; }
        public string Remarklable { get => GeneralResource.Remark; }
        public string BetonKlasseLabel { get => MenuResource.ConcreteStrength; }
        public string ExposionKlasseLabel { get => GeneralResource.Expositionsklasse; }
        public string LayerLabel { get => GeneralResource.EVNODORLayerNumber; }
        public string EVNODORHeadLabel { get => GeneralResource.RSHSCHead; }
        public string VerticalLabel { get => GeneralResource.RSVertical; }
        public string HorizontalLabel { get => GeneralResource.RSHorizontal; }
        public string StirrupLabel { get => GeneralResource.RSStirrup; }
        /// <summary>
        /// The caption switches on IsHUC between the double-connection anchorage text and the
        /// double corbel text.
        /// </summary>
        public string DoublesidecorbelLabel => IsHUC ? GeneralResource.RSAnchorageDoubleConnect : GeneralResource.RSDoubleCorbel;
        
        public string PageNrStartWith_label { get => MenuResource.PageNrStartWith; }
        public string PageNrPrefix_Label { get => MenuResource.PageNrPrefix; }
        public string PageNrSuffix_Label { get => MenuResource.PageNrSuffix; }
        public string CPSleeveLabel { get => MenuResource.CPSleeveLabel; }
        /// <summary>
        /// The e1 and e2 distance labels are fixed literals in millimetres and are not localized.
        /// </summary>
        public string TopDistLabel { get => "e1 [mm]"; }
        public string BottomDistLabel { get => "e2 [mm]"; }
        public string ScrewClassLabel { get => MenuResource.ScrewClassLabel; }
        public string FrictionLabel { get => MenuResource.FrictionLabel; }
        public string Formwork1Label { get => MenuResource.FormworkLabel; }
        
        public string RebarMat { get => MenuResource.RebarMat; }
        #endregion


        #region Actions		
        /// <summary>
        /// Starts false, so the ribbon first shows the plain editor icon.
        /// </summary>
        private bool dstvEditRequired = false;

        #endregion
        #region ViewModel Parameter
       
        /// <summary>
        /// The getter gives the enum's numeric value minus one; the setter maps 0 to EC_2 and any
        /// other value, such as 1 or 5, to MC10, and it writes and notifies only when the new index
        /// differs from the current one.
        /// </summary>
        public int Designcode { get => (int)Position.Common.DesignCode-1; set { if (Designcode != value) { Position.Common.DesignCode = value == 0 ? EDesignCode.EC_2 : EDesignCode.MC10; firePropertyChangedEvent("Designcode");} } }
        /// <summary>
        /// These setters always write and notify, even when the value is unchanged.
        /// </summary>
        public string PositionName { get => Position.Name; set { Position.Name = value; firePropertyChangedEvent("PositionName");} }
        public string Remark { get => Position.Common.Remark; set { Position.Common.Remark = value; firePropertyChangedEvent("Remark"); } }
        /// <summary>
        /// Count is exposed as text; "12" stores 12 and notifies, while input that does not parse,
        /// such as "abc" or "", is dropped without a notification and leaves the stored count as it
        /// was.
        /// </summary>
        public string Count { get => Position.Common.Count.ToString(); set { if (Int32.TryParse(value, out int v)) { Position.Common.Count = v; firePropertyChangedEvent("Count"); } } }
        
        int selectedFlagIndex;
        bool bVerifyOnly;
        string supportmat;
        /// <summary>
        /// Starts true; the value read through DSTVEditEnabled can still be true while this is
        /// false, when the plus version is enabled.
        /// </summary>
        bool dstvEditEnabled = true;

        int barmat;
        #endregion ViewModel Parameter
        #region ViewModel Property

        /// <summary>
        /// Fixed at 0.01.
        /// </summary>
        double EPSILON = 0.01;

        #endregion ViewModel Property
        #region Anchor Type

        /// <summary>
        /// The constructor hands these three instances to the calculation service, which then holds
        /// the same lists.
        /// </summary>
        List<IHSCAnchor> availableEVNODOR;
        List<IHSCC_Data> availableHSCC;
        List<IHSCB_Data> availableHSCB;

        /// <summary>
        /// Filled in the constructor and kept only here.
        /// </summary>
        List<XElement> availableDSTV;

        /// <summary>
        /// Backing fields for the contact entries and the selected contact.
        /// </summary>
        ObservableCollection<ContactItem> _ContactItems;
        ContactItem _ContactItem;

        #endregion
    }
}
