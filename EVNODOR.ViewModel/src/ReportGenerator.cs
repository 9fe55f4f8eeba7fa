/*
 * Holds the settings and dimensions used to build a report for one position. Assigning a position
 * fills the console and plate dimensions and the two edge distances from one of three sources,
 * chosen by the application type. Page numbering, detail level, watermark and address can be set
 * one at a time through properties or together through InitOptions. XpsReport, ReportFileName,
 * PageCount and FrameMode only store what callers give them.
 */
using HDFrame.Measurement;
using HDFrame.Update;
using EVNODOR.Contracts;
using EVNODOR.DataSet;
using EVNODOR.Services;
using PdfSharp.Xps;
using System.IO.Packaging;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using Telerik.Windows.Controls;

namespace EVNODOR.ViewModel {
    public partial class ReportGenerator : ResultViewModelBase {

        IPosition pos2report;
        XpsDocument xpsReport;
        string reportFileName;
        int pagecount;

        int pagestartnr = 1;
        string pagenrprefix = "";
        string pagenrsuffix = "";
        bool detailreport = true;
        bool showwatermaker = true;
        int framemode = 0;
        string countryaddress = "";

        /// <summary>
        /// Measured once, from a throwaway Button, when the instance is built. Creating a WPF
        /// control needs an STA thread, so the generator must be constructed on a UI thread.
        /// </summary>
        double pixelperdip = VisualTreeHelper.GetDpi(new Button()).PixelsPerDip;
        /// <summary>
        /// All numbers use this culture, so decimal separators do not depend on the user's locale.
        /// The ToString("F1") call in the n_EVNODOR,rqd row is the only one that omits it.
        /// </summary>
        System.Globalization.CultureInfo invC = new System.Globalization.CultureInfo("");
        double TOLERANCE = 0.001;
        readonly SolidColorBrush handleBrush1 = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
        readonly SolidColorBrush handleBrush2 = new SolidColorBrush(Colors.DarkGray);
        readonly SolidColorBrush handleBrush3 = new SolidColorBrush(Color.FromArgb(255, 0, 0, 255));
        readonly SolidColorBrush handleBrush4 = new SolidColorBrush(Colors.Red);
        protected double dimtextscale = 1d;
        /// <summary>
        /// Labels for b and h with a "c" subscript, built in the constructor.
        /// </summary>
        string sBc, sHc;
        /// <summary>
        /// Millimetre values filled by the Pos2Report setter. They stay 0 until a position is
        /// assigned.
        /// </summary>
        double Bc, Hc, Tc, Bp, Hp, Tp, EO, EU;

        public ReportGenerator() {
            sBc = "b" + Subscript("c", "", false);
            sHc = "h" + Subscript("c","", false);
            // CultureInfo("") gives a writable copy of the invariant culture, so this change
            // sticks. With one percent digit, 0.1234 formatted with "P" shows one decimal, 12.3,
            // instead of the default two.
            System.Globalization.NumberFormatInfo nfi = invC.NumberFormat;
            nfi.PercentDecimalDigits = 1;
        }
        public ReportGenerator(IPosition pos) : this() {
            // this() runs first, so the subscript labels and number format exist before the setter
            // reads the position.
            Pos2Report = pos;
        }

        public override string HeaderText => Resources.GeneralResource.ResultsHeader;

        public IPosition Pos2Report {
            get {
                return pos2report;
            }
            // The new value is dereferenced at once, so passing null throws. A new assignment
            // overwrites all eight dimension fields.
            set {
                pos2report = value;
                // Deck offset takes its values from the DSTV results. The plate is the console
                // plus 10 in each direction, so Bc 200 gives Bp 210. Only the plate thickness
                // still comes from the geometry.
                if( pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DECK_OFFSET ) {
                    Bc = pos2report.ResultsHSCB.DSTV.Bc;
                    Hc = pos2report.ResultsHSCB.DSTV.Hc;
                    Tc = pos2report.ResultsHSCB.DSTV.Tc;
                    Bp = pos2report.ResultsHSCB.DSTV.Bc + 10.0;
                    Hp = pos2report.ResultsHSCB.DSTV.Hc + 10.0;
                    Tp = pos2report.Geometry.TP[HDFrame.Measurement.Linear.mm];
                    // HI_DRA_HC and HIR use e4 as the upper distance. Every other DSTV type uses
                    // e3.
                    EO = pos2report.HUC.DstvTyp == EDSTVTyp.HI_DRA_HC || pos2report.HUC.DstvTyp == EDSTVTyp.HIR ? pos2report.ResultsHSCB.DSTV.e4 : pos2report.ResultsHSCB.DSTV.e3;
                    EU = pos2report.ResultsHSCB.DSTV.e1;
                } else if( pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FRAME_FRICTION_BOLTS ) {
                    Bc = pos2report.ResultsHSCC.HSCC.KonsolBreite;
                    Hc = pos2report.ResultsHSCC.HSCC.KonsolHoehe;
                    Tc = pos2report.ResultsHSCC.HSCC.BackThickness;
                    Bp = pos2report.ResultsHSCC.HSCC.PPlateWidth;
                    Hp = pos2report.ResultsHSCC.HSCC.PPlateHeigth;
                    Tp = pos2report.ResultsHSCC.HSCC.PPlateThickness;
                    EO = pos2report.ResultsHSCC.HSCC.LochRandAbstandZugY0;
                    EU = pos2report.ResultsHSCC.HSCC.LochRandAbstandDruckU;
                } else {
                    Bc = pos2report.Geometry.Bc[HDFrame.Measurement.Linear.mm];
                    Hc = pos2report.Geometry.Hc[HDFrame.Measurement.Linear.mm];
                    Tc = pos2report.Geometry.TC[HDFrame.Measurement.Linear.mm];
                    Bp = pos2report.Geometry.BP[HDFrame.Measurement.Linear.mm];
                    Hp = pos2report.Geometry.HP[HDFrame.Measurement.Linear.mm];
                    Tp = pos2report.Geometry.TP[HDFrame.Measurement.Linear.mm];
                    EO = pos2report.HUC.Y0[HDFrame.Measurement.Linear.mm];
                    EU = pos2report.HUC.U0[HDFrame.Measurement.Linear.mm];
                }
            }
        }

        public XpsDocument XpsReport {
            get {
                return xpsReport;
            }
            set {
                xpsReport = value;
            }
        }

        public string ReportFileName {
            get {
                return reportFileName;
            }
            set {
                reportFileName = value;
            }
        }

        public int PageCount {
            get {
                return pagecount;
            }
            set {
                pagecount = value;
            }
        }

        public int PageStartNr {
            get {
                return pagestartnr;
            }
            set {
                pagestartnr = value;
            }
        }

        public string PageNrPrefix {
            get {
                return pagenrprefix;
            }
            set {
                pagenrprefix = value;
            }
        }

        public string PageNrSuffix {
            get {
                return pagenrsuffix;
            }
            set {
                pagenrsuffix = value;
            }
        }

        public string CountryAddress {
            get {
                return countryaddress;
            }
            set {
                countryaddress = value;
            }
        }

        /// <summary>
        /// Reads and writes the same detail flag that InitOptions sets from its full argument.
        /// </summary>
        public bool bFull {
            get {
                return detailreport;
            }
            set {
                detailreport = value;
            }
        }

        public bool Showwatermaker {
            get {
                return showwatermaker;
            }
            set {
                showwatermaker = value;
            }
        }

        public int FrameMode {
            get {
                return framemode;
            }
            set {
                framemode = value;
            }
        }

        /// <summary>
        /// Returns false when no IPlusService can be obtained, so a missing service counts as the
        /// plus version being off.
        /// </summary>
        public bool IsPlusVersionEnabled {
            get {
                IPlusService svc = getService<IPlusService>();
                if( svc != null ) {
                    return svc.Enabled;
                }
                return false;
            }
        }

        /// <summary>
        /// Always reports true; no condition is checked.
        /// </summary>
        public bool IsBoundaryConditionOK {
            get {
                return true;
            }
        }

        /// <summary>
        /// Sets every report option except the frame mode in one call. Because nowatermaker
        /// defaults to false, the watermark stays on unless the caller asks otherwise. For example,
        /// InitOptions(true, 3, "S. ", "", addr) gives a detailed report whose numbering starts at
        /// 3 with prefix "S. " and shows the watermark.
        /// </summary>
        public void InitOptions(bool full, int startPageNr, string prefix, string suffix, string address, bool nowatermaker=false) {
            detailreport = full;
            pagestartnr = startPageNr;
            pagenrprefix = prefix;
            pagenrsuffix = suffix;
            countryaddress = address;
            showwatermaker = !nowatermaker;
        }

    }
}
