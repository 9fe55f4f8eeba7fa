/*
 * Builds the installation part of a report as flow-document markup and renders a finished report
 * into an XPS file in the temp folder. AddInstToReport appends to the shared markup buffer sb
 * through the Write helpers, reads the sleeve code and geometry from pos2report, and builds three
 * tables in turn from one reused row list. CreateXpsReport and CreateXpsReportBackground pick a
 * detail report by application type and parse its markup into a FlowDocument. Each then paginates
 * it through DocumentPaginatorWrapper and writes it into a new XpsDocument, setting PageCount and
 * ReportFileName on the way. The background variant does the parse and write on Dispatcher, and
 * both return null when pos2report is null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using HDFrame.Measurement;
using EVNODOR.Contracts;
using System.Windows.Documents;
using EVNODOR.DataSet;
using System.Windows.Media.Media3D;
using HDFrame.Globalization;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Threading;

namespace EVNODOR.ViewModel
{
	public partial class ReportGenerator: ResultViewModelBase
    {	
        /// <summary>
        /// Appends the installation section to the report markup in sb, starting on a new page. It
        /// writes three tables: the HSCC corbel set, the EVNODOR-B anchor set and the plate data. Each
        /// table is flushed and the shared row list is cleared before the next table is built, so
        /// rows never carry over.
        /// </summary>
        private void AddInstToReport(IResultsHSCC results)
        {
            sb.Append($"<Section BreakPageBefore=\"true\"/>");

            WriteFLine(Resources.GeneralResource.RSInstTitleHSCB);
            
            List<List<String>> list = new List<List<String>>();

            // Thread label used in the sleeve text, the accessory row and the torque lookup:
            // diameter 25 maps to "M27" and any other diameter d gives "M" followed by d, so 16
            // gives "M16".
            string HSCB_2 = results.HSCB.Durchmesser == 25 ? "M27" : $"M{results.HSCB.Durchmesser}";
            List<int> colWidths = new List<int>() { 200, 500 };
            // temp is given a fresh list before each Add, so rows already held in list are never
            // changed when the next row is built.
            List<string> temp = new List<string>()
			{
				Resources.GeneralResource.RSCobelName,
				results.SolutionName
			};
			WriteTableBlock(2, "", temp, null, "", "", "", "Black", false, colWidths, null, "Left");
			WriteFTextBlock("Set 1 - " + Resources.GeneralResource.RSCorbel + " HSCC", null);

            temp = new List<string>()
            {
				Resources.GeneralResource.OrderNo,
                results.HSCC.BnrHSCC
            };
            list.Add(temp);

            // Sleeve length by diameter: 16 gives 40, 20 gives 50 and 25 gives 60. Any other
            // diameter, 12 included, keeps the starting value of 40.
            int SleeveLen = 40;
            switch (results.HSCB.Durchmesser)
			{
                case 16:SleeveLen = 40; break;
                case 20: SleeveLen = 50;break;
                case 25: SleeveLen = 60;break;
            }

            // Only the sleeve code "fv" gets the "10.9U" grade and the "- tZn" tail. For diameter
            // 20 with "fv", temp_Cobel reads "M20 - 10.9U - Ls = 50 mm  - tZn", with a double
            // space from the trailing space in TempSleeve. Any other code gives "M20 - 10.9 - Ls =
            // 50 mm " with a trailing blank.
            string TempSleeve = pos2report.HUC.CPSleeve == "fv" ? $"10.9U - Ls = {SleeveLen} mm " : $"10.9 - Ls = {SleeveLen} mm ";
            string TempZn = pos2report.HUC.CPSleeve == "fv" ? "- tZn" : "";
            string temp_Cobel = $"{HSCB_2} - {TempSleeve} {TempZn}";
            
            temp = new List<string>()
            {	
                Resources.GeneralResource.RSInhalt,
                string.Format(Resources.GeneralResource.RSInhaltHSCC, results.SolutionName, temp_Cobel)
            };
            list.Add(temp);
            

            WriteTableBlock(2, "", null, list, "", "", "", "", false, colWidths);
            list.Clear();
            

            WriteFTextBlock("Set 2 - EVNODOR-B " + Resources.GeneralResource.RSAnchor, null);

			temp = new List<string>()
			{
				Resources.GeneralResource.OrderNo,
				results.HSCC.BnrHSCB
			};
			list.Add(temp);

			temp = new List<string>()
			{
				Resources.GeneralResource.RSInhalt,
				Resources.GeneralResource.RSInhaltHSCB
			};
			list.Add(temp);

            // EVNODOR_P starts with "1060." and gets a three-digit suffix chosen by anchor type,
            // diameter and sleeve code. A diameter or type with no branch leaves it as just
            // "1060.", which is then printed in the anchor row as it is.
            string EVNODOR_P = "1060.";
            // EVNODOR_Acc gets a five-digit suffix per diameter. Any other diameter leaves it ending
            // in "1060.410.".
            string EVNODOR_Acc = "1060.410.";
            
            if (results.HSCB.Durchmesser == 12)
                EVNODOR_Acc += "00004";                
            else if (results.HSCB.Durchmesser == 16)
                EVNODOR_Acc += "00001";
            else if (results.HSCB.Durchmesser == 20)
                EVNODOR_Acc += "00002";
            else if (results.HSCB.Durchmesser == 25)
                EVNODOR_Acc += "00003";
            
            // In every type and diameter branch, "fv" and any unlisted sleeve code give the same
            // suffix, "A4" gives that value plus 10 and "gv" gives it plus 20. For example, type
            // SD, diameter 20 and code "gv" give "1060.260".
            if ( results.HSCB.Type == EHSCBType.SH)
            {
                if (results.HSCB.Durchmesser == 12)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "730"; break;
                        case "fv": EVNODOR_P += "710"; break;
                        case "A4": EVNODOR_P += "720"; break;
                        default: EVNODOR_P += "710"; break;
                    }
                    
                }
                else if(results.HSCB.Durchmesser == 16)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "030"; break;
                        case "fv": EVNODOR_P += "010"; break;
                        case "A4": EVNODOR_P += "020"; break;
                        default: EVNODOR_P += "010"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 20)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "060"; break;
                        case "fv": EVNODOR_P += "040"; break;
                        case "A4": EVNODOR_P += "050"; break;
                        default: EVNODOR_P += "040"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 25)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "090"; break;
                        case "fv": EVNODOR_P += "070"; break;
                        case "A4": EVNODOR_P += "080"; break;
                        default: EVNODOR_P += "070"; break;
                    }
                }

            }
            else if (results.HSCB.Type == EHSCBType.SD)
            {
                if (results.HSCB.Durchmesser == 12)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "790"; break;
                        case "fv": EVNODOR_P += "770"; break;
                        case "A4": EVNODOR_P += "780"; break;
                        default: EVNODOR_P += "770"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 16)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "230"; break;
                        case "fv": EVNODOR_P += "210"; break;
                        case "A4": EVNODOR_P += "220"; break;
                        default: EVNODOR_P += "210"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 20)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "260"; break;
                        case "fv": EVNODOR_P += "240"; break;
                        case "A4": EVNODOR_P += "250"; break;
                        default: EVNODOR_P += "240"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 25)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "290"; break;
                        case "fv": EVNODOR_P += "270"; break;
                        case "A4": EVNODOR_P += "280"; break;
                        default: EVNODOR_P += "270"; break;
                    }
                }
            }
            else if (results.HSCB.Type == EHSCBType.S)
            {
                if (results.HSCB.Durchmesser == 12)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "830"; break;
                        case "fv": EVNODOR_P += "810"; break;
                        case "A4": EVNODOR_P += "820"; break;
                        default: EVNODOR_P += "810"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 16)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "330"; break;
                        case "fv": EVNODOR_P += "310"; break;
                        case "A4": EVNODOR_P += "320"; break;
                        default: EVNODOR_P += "310"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 20)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "360"; break;
                        case "fv": EVNODOR_P += "340"; break;
                        case "A4": EVNODOR_P += "350"; break;
                        default: EVNODOR_P += "340"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 25)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "390"; break;
                        case "fv": EVNODOR_P += "370"; break;
                        case "A4": EVNODOR_P += "380"; break;
                        default: EVNODOR_P += "370"; break;
                    }
                }
            }
            else if (results.HSCB.Type == EHSCBType.SB)
            {
                if (results.HSCB.Durchmesser == 12)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "760"; break;
                        case "fv": EVNODOR_P += "740"; break;
                        case "A4": EVNODOR_P += "750"; break;
                        default: EVNODOR_P += "740"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 16)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "130"; break;
                        case "fv": EVNODOR_P += "110"; break;
                        case "A4": EVNODOR_P += "120"; break;
                        default: EVNODOR_P += "110"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 20)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "160"; break;
                        case "fv": EVNODOR_P += "140"; break;
                        case "A4": EVNODOR_P += "150"; break;
                        default: EVNODOR_P += "140"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 25)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv": EVNODOR_P += "190"; break;
                        case "fv": EVNODOR_P += "170"; break;
                        case "A4": EVNODOR_P += "180"; break;
                        default: EVNODOR_P += "170"; break;
                    }
                }
            }

            // The anchor count is the sum of AnzahlZuggurt and AnzahlDruckgurt, so 4 and 2 print
            // as "6 x". Each type reads its own length property, rounded by F0. A type outside
            // these four branches adds no anchor row.
            if(results.HSCB.Type == EHSCBType.SH)
            {
                temp = new List<string>(new string[] { Resources.GeneralResource.RSAnchor, $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} x EVNODOR-B SH {results.HSCB.Durchmesser}, L = {results.VHSCBPFVAL.TatStablaengeSH:F0} mm, {Resources.GeneralResource.OrderNo} {EVNODOR_P}" });
                list.Add(temp);
            }
            else if (results.HSCB.Type == EHSCBType.SD)
            {
                temp = new List<string>(new string[] { Resources.GeneralResource.RSAnchor, $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} x EVNODOR-B SD {results.HSCB.Durchmesser}, L = {results.VHSCBPFVAL.TatStablaenge:F0} mm, {Resources.GeneralResource.OrderNo} {EVNODOR_P}" });
                list.Add(temp);
            }
            else if (results.HSCB.Type == EHSCBType.S)
            {
                temp = new List<string>(new string[] { Resources.GeneralResource.RSAnchor, $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} x EVNODOR-B S {results.HSCB.Durchmesser}, L = {results.VHSCBPFVAL.TatStablaengeS:F0} mm, {Resources.GeneralResource.OrderNo} {EVNODOR_P}" });
                list.Add(temp);

            }
            else if (results.HSCB.Type == EHSCBType.SB)
            {
                // SB is the only type that prints two lengths, x and y. Its dBr value is ten times
                // the diameter, so diameter 16 prints "dBr = 160 mm".
                temp = new List<string>(new string[] { Resources.GeneralResource.RSAnchor, $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} x EVNODOR-B SB {results.HSCB.Durchmesser} / x = {results.VHSCBPFVAL.TatStablaengeSBX:F0} mm / y = {results.VHSCBPFVAL.TatStablaengeSBY:F0} mm / dBr = {results.HSCB.Durchmesser * 10:F0} mm - 90°, {Resources.GeneralResource.OrderNo} {EVNODOR_P}" });
                list.Add(temp); 
            }
            
            // The empty first cell makes this row read as a continuation of the anchor row above
            // it. Both depths print with one decimal place.
            temp = new List<string>(new string[] { "", $"{Resources.GeneralResource.RSScrewInDepthSocket} min / max = {results.HSCB.MinEinschraubtief:F1} mm / {results.HSCB.MaxEinschraubtief:F1} mm" });
            list.Add(temp);

            // SD needs two accessory parts per anchor. Six SD anchors therefore print "12 x",
            // while six of any other type print "6 x".
            int acc1 = results.HSCB.Type == EHSCBType.SD ? 2 : 1;
            
            // The three accessory rows appear only when DeltaT is above zero in millimetres. The
            // same test, repeated below, picks the second formwork-fixing text instead of the
            // first.
            if (pos2report.Geometry.DeltaT[Linear.mm] > 0)
            {
                temp = new List<string>(new string[] { Resources.GeneralResource.RSAccessories, $"{(results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt) * acc1} x {Resources.GeneralResource.RSHSCBFlachkopf}" });
                list.Add(temp);

                temp = new List<string>(new string[] { "", $"{HSCB_2}, {Resources.GeneralResource.OrderNo} {EVNODOR_Acc}" });
                list.Add(temp);

                temp = new List<string>(new string[] { "", Resources.GeneralResource.RSAccessoriesSeal });
                list.Add(temp);
            }

            temp = new List<string>(new string[] { Resources.GeneralResource.RSAnchorForworkFix, pos2report.Geometry.DeltaT[Linear.mm] > 0 ? Resources.GeneralResource.RSAnchorFormWorkFix2 : Resources.GeneralResource.RSAnchorFormWorkFix1 });
            list.Add(temp);

            temp = new List<string>(new string[] { Resources.GeneralResource.RSInstInstruct, Resources.GeneralResource.RSInstDoc });
            list.Add(temp);

            temp = new List<string>(new string[] { "", Resources.GeneralResource.RSInstReHint });
            list.Add(temp);

            // The extra reinforcement hint needs L2col to be above zero and below fifteen times
            // the socket length. A socket length of 20 puts the limit at 300 on L2col's millimetre
            // value, and an L2col of zero skips the row.
            if (pos2report.Geometry.L2col[Linear.mm] < results.HSCC.SocketLength * 15 && pos2report.Geometry.L2col[Linear.mm] > 0)
            {
                temp = new List<string>(new string[] { "", Resources.GeneralResource.RSInstSusReHint });
                list.Add(temp);
            }
                

            if(results.HSCB.Type == EHSCBType.SB)
            {
                temp = new List<string>(new string[] { "", Resources.GeneralResource.RSInstSBHReint });
                list.Add(temp);
            }
               
            // Torque is looked up from the thread label, so diameter 12 gives 35, 16 gives 90, 20
            // gives 180 and 25 (shown as "M27") gives 420. The "M14" case is reached only for
            // diameter 14, and any unlisted label keeps 35.
            int torque = 35;
            switch (HSCB_2)
            {
                case "M12": torque = 35;break;
                case "M14": torque = 60; break;
                case "M16": torque = 90; break;
                case "M20": torque = 180; break;
                case "M27": torque = 420; break;
            }
            // The torque value and the subscripted "A,Handfest" label are format arguments 0 and 1
            // of the torque hint resource.
            temp = new List<string>(new string[] { Resources.GeneralResource.RSInstTorque, string.Format(Resources.GeneralResource.RSInstTorqueHint, torque, Subscript("A,Handfest"))});
            list.Add(temp);

            if (results.HSCB.Type == EHSCBType.SD)
            {
                temp = new List<string>(new string[] { Resources.GeneralResource.RSInstSD, Resources.GeneralResource.RSInstSDHint });
                list.Add(temp);
            }
            
            temp = new List<string>(new string[] { Resources.GeneralResource.RSNote, Resources.GeneralResource.RSCorrosionHint });
            list.Add(temp);
            

            WriteTableBlock(2, "", null, list, "", "", "", "", false, colWidths);
            list.Clear();

            string cp = pos2report.HUC.CPSleeve;
            // The hole diameter follows the same 25-to-27 mapping as the thread label. Because
            // HSCC_Dur is an int, F0 simply prints it as a whole number.
            int HSCC_Dur = results.HSCB.Durchmesser == 25 ? 27 : results.HSCB.Durchmesser;
            string temp1 = $"{HSCC_Dur:F0}";
            // Sleeve codes "fv" and "gv" add a decimal part and a tolerance written as a "+0"
            // superscript over a subscript lower bound. Diameter 16 with "fv" prints "16.31"
            // followed by +0 over -0.26. "A4" and any other code print only "16".
            if(cp == "fv") {
				temp1 = $"{HSCC_Dur:F0}.31 {Superscript("+0")}{Subscript("-0.26")}";
            }
            else if (cp == "gv")
            {
				temp1 = $"{HSCC_Dur:F0}.20 {Superscript("+0")}{Subscript("-0.20")}";
			}

			WriteFTextBlock(Resources.GeneralResource.RSHSCBPP, null);
			temp = new List<string>()
			{
				Resources.GeneralResource.RSOrder,
				results.HSCC.BnrPP
			};
			list.Add(temp);

			// Bp, Hp and Tp come from the generator's own state and are rounded to whole numbers
			// with F0.
			temp = new List<string>()
			{
				Resources.GeneralResource.RSPosPlateSize,
				$"b{Subscript("p")} = {Bp:F0} x h{Subscript("p")} = {Hp:F0} x t{Subscript("p")} = {Tp:F0} mm ({Resources.GeneralResource.RSPosPlateTHint})"
			};
			list.Add(temp);

            temp = new List<string>()
            {
                Resources.GeneralResource.RSHoleDia,
                $"d{Subscript("0")} = {temp1} mm"
			};
			list.Add(temp);

			WriteTableBlock(2, "", null, list, "", "", "", "", false, colWidths);
			list.Clear();
		}

        /// <summary>
        /// Returns the XpsDocument still open, after the report has been written into it, so the
        /// caller is left holding it. ReportFileName points at the file behind it.
        /// </summary>
        public XpsDocument CreateXpsReport()
        {
            try
            {
                // A null pos2report returns null before any temp file is created.
                if (pos2report == null) return null;

                // GetRandomFileName supplies a random name in the temp folder. Appending ".xps"
                // leaves that name's own extension in place, so the file ends in two extensions.
                string FileName = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();

                FileName += ".xps";

				XpsDocument xpsd = new XpsDocument(FileName, System.IO.FileAccess.ReadWrite);
				XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsd);
				
				String report;
                // HSCB and DSTV use the HSCB report and HSCC uses the HSCC report. Everything else
                // here uses DetailReportETA, whereas the background variant uses DetailReport.
                if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
                    report = DetailReportHSCBETA();
                else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                    report = DetailReportHSCCETA();
                else
                    report = DetailReportETA();

				System.IO.StringReader stringReader = new System.IO.StringReader(report);
				// XamlReader reads the report through this XmlReader, so the report string must be
				// well-formed XAML whose root becomes a FlowDocument.
				System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(stringReader);

				FlowDocument tmpDoc = System.Windows.Markup.XamlReader.Load(xmlReader) as FlowDocument;
                // If the parsed root is not a FlowDocument, tmpDoc is null, and the
                // null-conditional access yields a null paginator that is handed to the wrapper as
                // it is.
                DocumentPaginator paginator = ((IDocumentPaginatorSource)tmpDoc)?.DocumentPaginator;

                // The wrapper takes the page size, the margin, the page-numbering start, prefix
                // and suffix, the address text and the watermark flag. Every page written below
                // passes through it.
                paginator = new DocumentPaginatorWrapper(paginator, new Size(794, 1123), new Size(24, 24), Pos2Report, PageStartNr, PageNrPrefix, PageNrSuffix, countryaddress, Showwatermaker);
                writer.Write(paginator);

                // PageCount is read from the wrapper only after Write has run over the whole
                // document.
                PageCount = paginator.PageCount;
                ReportFileName = FileName;
                
                stringReader.Dispose();
                xmlReader.Dispose();

                return xpsd;
            }
            catch (Exception e)
            {
                // Any failure, including one thrown while building the report string, comes out as
                // a plain Exception. It carries the original message text but not the original
                // exception as its inner exception.
                throw new Exception("unexpected Exception in ReportGenerator::CreateXpsReport().(" +e.Message + ")");
            }
		}

		/// <summary>
		/// Builds the report string on the calling thread but loads and writes it on the dispatcher
		/// thread. When pos2report is not an HSCB, DSTV or HSCC application, it uses DetailReport
		/// instead of DetailReportETA.
		/// </summary>
		public XpsDocument CreateXpsReportBackground()
        {
            try
            {
                if (pos2report == null) 
                    return null;

                string FileName = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();

                FileName += ".xps";

                XpsDocument xpsd = new XpsDocument(FileName, System.IO.FileAccess.ReadWrite);
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsd);

                String report;

                if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
                    report = DetailReportHSCBETA();
                else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                    report = DetailReportHSCCETA();
                else
                    report = DetailReport();

				System.IO.StringReader stringReader = new System.IO.StringReader(report);
                System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(stringReader);

                // Invoke runs the block synchronously on the Dispatcher's thread, so the WPF
                // objects made by XamlReader are created and paginated on one thread. When
                // Dispatcher is null the block is skipped, so nothing is written and PageCount
                // keeps its earlier value, but the file name is still set and the document is
                // still returned.
                Dispatcher?.Invoke(()=> {
					FlowDocument tmpDoc = System.Windows.Markup.XamlReader.Load(xmlReader) as FlowDocument;
					DocumentPaginator paginator = ((IDocumentPaginatorSource)tmpDoc)?.DocumentPaginator;

					paginator = new DocumentPaginatorWrapper(paginator, new Size(794, 1123), new Size(24, 24), Pos2Report, PageStartNr, PageNrPrefix, PageNrSuffix, countryaddress, Showwatermaker);
					writer.Write(paginator);

					PageCount = paginator.PageCount;
				});

                
                // ReportFileName is set outside the dispatcher block, once Invoke has returned.
                ReportFileName = FileName;
              
                return xpsd;
            }
            catch (Exception)
            {
				// Unlike CreateXpsReport, this message does not include the caught exception's
				// text.
				throw new Exception("unexpected Exception in ReportGenerator::CreateXpsReportBackground().");
            }
        }
    }
}
