/*
 * Writes the reinforcement chapter of the report from one IResultsHSCC result set, using geometry
 * and design data read from pos2report/Pos2Report. It runs in four parts: splitting reinforcement,
 * other minimum and anchorage reinforcement, a column reinforcement overview, and the derivation
 * of the anchor rod length. Each table is built the same way. Rows are collected in the shared
 * tableRows list and handed to WriteTableBlock together with headers and column widths, then the
 * list is cleared so the next table starts empty. Several values worked out early
 * (splittingEffectiveThickness, maxNumber, maxNumberSec, MinDist, dsw) are used again in later
 * tables, so reordering the parts can change the printed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using XpsDocument = System.Windows.Xps.Packaging.XpsDocument;
using Geo = devDept.Geometry;
using System.Windows.Xps.Serialization;
using HDFrame.Common;
using EVNODOR.Contracts;
using EVNODOR.DataSet;
using HDFrame.Data;
using HDFrame;
using HDFrame.Measurement;
using EVNODOR.ViewModel.Resources;
using System.Runtime.CompilerServices;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        #region Variables
        #endregion

        #region Private methods

        /// <summary>
        /// Emits all reinforcement sections in a fixed order into the report buffer and the table
        /// writer. Headers, content and columnWidths are reassigned for each table, so a table only
        /// sees the values set just before its WriteTableBlock call.
        /// </summary>
        private void AddReinforcementToReport(IResultsHSCC results)
        {
            // A single row list is reused by every table in this method. Each WriteTableBlock call
            // is followed by Clear, and skipping a Clear would carry rows into the next table.
            var tableRows = new List<List<string>>();
            List<int> columnWidths = new List<int> { 180, 430, 10, 80 };

            //sections_splitting_start
            sb.Append("<Section BreakPageBefore=\"true\">");
            // The section is opened and closed at once, so it carries nothing but the page break
            // before the splitting chapter.
            sb.Append("</Section>");
            WriteFLine(GeneralResource.RSProofTitleMinRe, "black", true, "", "14");
            WriteFTextBlock(GeneralResource.RSSplitRe1, null);
            WriteFLine(GeneralResource.RSSplitReHint ?? "");


            //Geometrie und Last
            List<string> content;
            // The width is cast to int before the integer division, so the fraction is dropped
            // before multiplying. For example, 350 gives 350 / 3 = 116 and then 116 * 2 = 232 mm.
            double splittingEffectiveThickness = ((int)results.HSCC.KonsolBreite) / 3 * 2;
            var remainder = (int)results.HSCC.KonsolBreite % 3;
            double delta = remainder >= 10 ? 10 : 0;
            splittingEffectiveThickness = splittingEffectiveThickness + delta;
            // This single row shows d_s2, the value that is later printed as h_sp in the remark of
            // the secondary splitting stirrups.
            content = new List<string> { GeneralResource.RSReSplitDs2, "d" + Subscript("s2", "", false), "=", string.Format("{0:F1} mm", splittingEffectiveThickness) };
            tableRows.Add(content);
            columnWidths = new List<int> { 400, 210, 10, 80 };
            // This table has no header and is written with false and explicit alignments for each
            // column, unlike the bordered tables that follow.
            WriteTableBlock(4, "", null, tableRows, "", "", "", "", false, columnWidths, null, TextAlignment.Center.ToString(), TextAlignment.Right.ToString(), TextAlignment.Left.ToString(), TextAlignment.Center.ToString());
            tableRows.Clear();

            //unterteilung in Fenster Zug- und Druck links und rechts

            List<string> headers = new List<string>
            {
                GeneralResource.RSRqd + " " + GeneralResource.RSSplitRe1,
                "min d" +Subscript("sw, min, pos4", "", false) + " [mm]",
                "rqd. A" + Subscript("sw,1", "", false) + " [cm²]" ,
                "rqd. A" + Subscript("sw,2", "", false) + " [cm²]"
            };

            // row ends up as the index of the first width entry that is at least the column width.
            // If the column is wider than every entry, row equals Count and the secondary values
            // are used instead.
            int row = 0;
            // Example: for entries 300, 400 and 500 and a column width of 450, the loop counts two
            // smaller entries and then breaks, so row = 2. The loop also stops at the first match,
            // so the entries are assumed to be in ascending order for this lookup to pick the
            // nearest width.
            for (int i = 0; i < results.HSCC.SpaltzugBew_Bcol.Count; i++)
            {
                if (pos2report.Geometry.Bcol[Linear.mm] <= results.HSCC.SpaltzugBew_Bcol[i])
                    break;
                else
                    row++;
            }

            // SpaltzugBew_Zug and SpaltzugBew_Druck are read at the same index as
            // SpaltzugBew_Bcol, so these lists are treated as parallel. When row is past the end,
            // the secondary tension and compression values are shown instead.
            string spaltzugMindestWertLinks = row < results.HSCC.SpaltzugBew_Bcol.Count ? string.Format("{0:F2}", results.HSCC.SpaltzugBew_Zug[row]) : string.Format("{0:F2}", results.HSCC.SpaltzugbewehrungSekundaerZug);
            string spaltzugMindestWertRechts = row < results.HSCC.SpaltzugBew_Bcol.Count ? string.Format("{0:F2}", results.HSCC.SpaltzugBew_Druck[row]) : string.Format("{0:F2}", results.HSCC.SpaltzugbewehrungSekundaerDruck);

            // The tension and compression rows share the same minimum diameter and the same
            // primary area. They differ only in the last column, which takes the left or right
            // value chosen above.
            content = new List<string>
            {
                GeneralResource.RSTensionFlange ,
                string.Format("{0:F0}", results.HSCC.MinDSW2) ,
                string.Format("{0:F2}", results.HSCC.SpaltzugbewehrungPrimaer),
                spaltzugMindestWertLinks
            };
            tableRows.Add(content);
            content = new List<string> {
                GeneralResource.RSCompressFlange,
                string.Format("{0:F0}", results.HSCC.MinDSW2),
                string.Format("{0:F2}", results.HSCC.SpaltzugbewehrungPrimaer),
                spaltzugMindestWertRechts
            };
            tableRows.Add(content);
            columnWidths = new List<int> { 300, 100, 100, 100 };
            // Both flange rows go under a header that lists the minimum diameter and the required
            // areas A_sw,1 and A_sw,2.
            WriteTableBlock(4, "", headers, tableRows, null, null, "Black", "Black", true, columnWidths);
            tableRows.Clear();

            //ausgewaehlte Bewehrung Zug und Druck
            headers = new List<string> {
                GeneralResource.RSSelectedRe,GeneralResource.RSReArt,
                GeneralResource.RSSectionFromTo + " [mm]", "Ø" + Subscript("sw", "", false) + " [mm]", GeneralResource.NumberShort,
                "A" +Subscript("sw,prov", "", false) + " [cm²]"};

            // The larger of the tension and compression bar counts is used, so both flanges get
            // the same number. This maxNumber is printed again later as "2 x" in the column
            // overview.
            int maxNumber = Math.Max(results.VHSCBPFVAL.PrimSpaltzugZug_Nsw, results.VHSCBPFVAL.PrimSpaltzugDruck_Nsw);
            // Area in cm² is π/4 · d² · n / 100, since mm² divided by 100 gives cm². For example,
            // d = 12 and n = 4 gives 113.1 · 4 / 100 = 4.52 cm².
            double AreaBar = Math.PI / 4 * Math.Pow(results.VHSCBPFVAL.SpaltzugZug_Dsw, 2) * maxNumber / 100;

            // The primary splitting stirrups are listed with a fixed "0 / 20" section range.
            content = new List<string>
            {
                GeneralResource.RSSplittingPRe +" A" + Subscript("sw,1", "", false) ,
                GeneralResource.Stirrup, "0 / 20",
                string.Format("{0:F0}", results.VHSCBPFVAL.SpaltzugZug_Dsw),
                string.Format("{0}", maxNumber),
                string.Format("{0:F2}", AreaBar)
            };
            tableRows.Add(content);

            // The secondary count is the larger of its two counts, in the same way as the primary
            // count. Its area uses the tension diameter SpaltzugZug_Dsw for both rows.
            int maxNumberSec = Math.Max(results.VHSCBPFVAL.SecSpaltzugZug_Nsw, results.VHSCBPFVAL.SecSpaltzugDruck_Nsw);
            AreaBar = Math.PI / 4 * Math.Pow(results.VHSCBPFVAL.SpaltzugZug_Dsw, 2) * maxNumberSec / 100;

            // The section range of the secondary row ends at splittingEffectiveThickness, so it
            // follows the effective thickness computed above.
            content = new List<string>
            {
                GeneralResource.RSSplittingSRe +" A" + Subscript("sw,2", "", false),
                GeneralResource.Stirrup,
                string.Format("50 / {0:F0}", splittingEffectiveThickness),
                string.Format("{0:F0}", results.VHSCBPFVAL.SpaltzugZug_Dsw),
                string.Format("{0}", maxNumberSec),
                string.Format("{0:F2}", AreaBar)
            };
            tableRows.Add(content);
            columnWidths = new List<int> { 300, 100, 100, 50, 50, 100 };
            // This table writes six columns, to match the six headers and the six cells in each
            // row.
            WriteTableBlock(6, "", headers, tableRows, null, null, "Black", "Black", true, columnWidths);
            tableRows.Clear();

            //sections_splitting_end

            var MinDist = results.HSCB.Durchmesser == 20 && results.HSCB.Type == EHSCBType.Firescue ? results.HSCB.Laengsbewehrung : results.HSCC.MinDSLEdge;

            //sections_other reinforcement_start


            WriteFTextBlock(GeneralResource.RSProofTitleOtherRe, null);
            // A null resource string becomes an empty line here, so the call always gets a string.
            WriteFLine(GeneralResource.RSOtherReHint ?? "");

            // These headers are also used later by the anchorage table, which is written with the
            // same four columns.
            headers = new List<string> {
                GeneralResource.RSRqd + " " + GeneralResource.RSReimforcement,
                GeneralResource.RSReArt,
                "min d" +Subscript("s", "", false) + " [mm]", "Anz."};

            // MinDist is the longitudinal bar value when the anchor diameter is 20 and the type is
            // Firescue; otherwise it is MinDSLEdge. It gives the edge bar diameter here and in the
            // anchorage table.
            content = new List<string> {
                GeneralResource.RSMinRe + " A" +Subscript("sl,Edge", "", false),
                GeneralResource.RSRodRe ,
                string.Format("{0:F0}", MinDist),
                string.Format("{0}", results.VHSCBPFVAL.AnzahlLaengsEdge ) };
            tableRows.Add(content);
            content = new List<string>
            {
                GeneralResource.RSMinRe +" A" + Subscript("sl,between", "", false),
                GeneralResource.RSRodRe,
                string.Format("{0:F0}", results.HSCC.MinDSLBetween),
                string.Format("{0}", results.VHSCBPFVAL.AnzahlLaengsBetween)
            };
            tableRows.Add(content);
            columnWidths = new List<int> { 300, 100, 50, 50 };
            // The minimum reinforcement table is the only one in this part that carries a title,
            // RSMinReTitle.
            WriteTableBlock(4, GeneralResource.RSMinReTitle, headers, tableRows, null, null, "Black", "Black", true, columnWidths);
            tableRows.Clear();

            //anchorage reinforcement HSCB
            if (results.HSCB.Type == EHSCBType.Firefighter)
                WriteFTextBlock(GeneralResource.RSAnchorageHSCB_SD, null);
            else
                WriteFTextBlock(GeneralResource.RSAnchorageHSCB, null);

            // The longitudinal bar count in the anchorage table is fixed at 4.
            content = new List<string>
            {
                GeneralResource.RSLongitudinalReHSCB ,
                GeneralResource.RSRodRe ,
                string.Format("{0:F0}", MinDist),
                string.Format("{0}", 4)
            };
            tableRows.Add(content);
            // The stirrup diameter is fixed at 8. The count is this.Hc divided by 100 and rounded
            // up, so a value of 350 gives 4.
            content = new List<string>
            {
                "min. " + GeneralResource.RSStirrupOutput + " a" +Subscript("sw", "", false),
                GeneralResource.Stirrup ,
                string.Format("{0:F0}", 8.0),
                string.Format("{0:F0}", Math.Ceiling(this.Hc / 100.0))
            };
            tableRows.Add(content);

            // The explanatory lines depend on the type: Firescue, Firefighter and Corner each add
            // three lines. The _c and _d lines are added for every type, including types that
            // match none of the branches.
            var AnchorageReDesignText = new List<string>();
            if (results.HSCB.Type == EHSCBType.Firescue)
            {
                AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSH);
                AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSH_a);
                AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSH_b);
            }
            else if (results.HSCB.Type == EHSCBType.Firefighter)
            {
                AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSD);
                AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSD_a);
                AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSD_b);
            }
            else if (results.HSCB.Type == EHSCBType.Corner)
            {
                AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSB);
                AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSB_a);
                AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSB_b);
                // Only the Corner type adds a third row to the anchorage table: a two-cell row
                // holding the overlap length and its hint.
                content = new List<string>
                {
                    GeneralResource.RSOverlapLenHSCBSB,
                    GeneralResource.RSOverlapHint
                };
                tableRows.Add(content);
            }
            AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSH_c);
            AnchorageReDesignText.Add(GeneralResource.RSAnchorageHSCBSH_d);
            WriteFTextBlock(null, AnchorageReDesignText);

            // The third merge entry, { 1, 3, 1, 1 }, belongs to the two-cell overlap row that only
            // the Corner type adds. For other types only the first two entries have a matching
            // row.
            var mergeCells = new List<List<int>>
            {
                new List<int> { 1, 1, 1, 1 },
                new List<int> { 1, 1, 1, 1 },
                new List<int> { 1, 3, 1, 1 }
            };

            columnWidths = new List<int> { 300, 100, 50, 50 };
            WriteTableBlock(4, GeneralResource.RSMinReAnchorageTitle, headers, tableRows, null, null, "Black", "Black", true, columnWidths, mergeCells);
            tableRows.Clear();

            // This closing hint is written after the anchorage table for every type.
            WriteFLine(GeneralResource.RSAnchorageHSCBHint);
            //sections_other reinforcement_end
            //sections_column_start
            sb.Append("<Section BreakPageBefore=\"true\"/>");

            headers = new List<string> {
                GeneralResource.RSSelectedRe,  GeneralResource.RSReArt,
                "Ø [mm]", GeneralResource.NumberShort, GeneralResource.RSRemark};

            // The leg diameter is the larger of the column bar diameter and MinDist. It may be
            // reset to MinDist further down when the free edge distance is large.
            double colWidthReSectionLeg = Math.Max(pos2report.ConstructiveSpec.ColReDs[Linear.mm], MinDist);
            double cnom = pos2report.ConstructiveSpec.Cnom[Linear.mm];
            // dsw is the largest of the specified stirrup diameter, MinDSW2 and the splitting
            // stirrup diameter. Both splitting rows in the overview print this value.
            double dsw = Math.Max(pos2report.ConstructiveSpec.Dsw[Linear.mm], results.HSCC.MinDSW2);
            dsw = Math.Max(pos2report.ResultsHSCC.VHSCBPFVAL.SpaltzugZug_Dsw, dsw);
            // The bend allowance is 4·dsw below 20 mm and 7·dsw from 20 mm up. This is the same
            // threshold used for the printed "4d" / "7d" shape codes.
            double hsp = dsw < 20.0 ? (4.0 * dsw) : (7.0 * dsw);
            // sin(0.7854) is sin of about 45°, roughly 0.7071. Example: cnom = 30, dsw = 12 and
            // leg = 20 give hsp = 48. The result is then 30 + 12 + 24 − (24 − 10)·0.7071 ≈ 56.1
            // mm.
            double stirrupCenterClear = cnom + dsw + (hsp / 2.0) - ((hsp / 2.0) - (colWidthReSectionLeg / 2)) * Math.Sin(0.7854);
            // The margin is half the difference between the column width and the plate width,
            // meaning the free width on each side of a centred plate.
            double ColumnMargin = (pos2report.Geometry.Bcol[Linear.mm] - results.HSCC.PPlateWidth) / 2;
            double Distance_AD_Column = results.HSCC.PPlateDistanceLeft;
            // If the free distance from the stirrup to the plate edge exceeds 200 mm, the leg
            // diameter drops back to MinDist instead of the larger column bar diameter.
            if ((ColumnMargin + Distance_AD_Column - stirrupCenterClear) > 200)
                colWidthReSectionLeg = MinDist;
            // A double corbel doubles the count of longitudinal bars placed between the sockets in
            // the overview.
            int SocketCount = pos2report.ConstructiveSpec.IsDoubleCorbel ? 2 : 1;

            WriteFLine(GeneralResource.RSReOverview, "Black", true, "", "14");
            List<string> headersOverview = new List<string>{
                    GeneralResource.RSReimforcement,"Ø [mm]",
                    GeneralResource.RSCount,GeneralResource.RSReSection,
                    "L1 [mm]","L2 [mm]","D",GeneralResource.RSRemark
                };

            tableRows = new List<List<string>>();
            // The default bar length is column height minus cover minus T_Plate, where T_Plate is
            // DeltaT plus the plate thickness. Example: 400 − 40 − (10 + 20) = 330 mm.
            var h_column = Pos2Report.Geometry.Hcol[Linear.mm];
            double d_Anchor = results.HSCB.Durchmesser;
            var T_Plate = Pos2Report.Geometry.DeltaT[Linear.mm] + results.HSCC.PPlateThickness;
            var l1_AnchorCenter = h_column - results.VCALPAR.CvBst - T_Plate;

            // l2 and the bend diameter stay 0 unless the type is Corner. A zero l2 makes the L2
            // and D cells print "-".
            var l2_Anchorend = 0.0;
            var d_Bend = 0.0;

            // Only Item1 of the returned tuple is used, as the prefix of the remark in both steel
            // socket bar rows.
            var redesignText = getHSCBBez(results.HSCB);
            var ankerFirescueType = redesignText.Item1;

            // Corner takes its lengths and bend diameter from VHSCBPFVAL. Firefighter subtracts
            // T_Plate twice and no cover. Nail takes TatStablaengeS. Every other type keeps the
            // default length.
            if (results.HSCB.Type == EHSCBType.Corner)
            {
                d_Bend = results.VHSCBPFVAL.Biegrollendurchmesser;
                l1_AnchorCenter = results.VHSCBPFVAL.TatStablaengeSBX;
                l2_Anchorend = results.VHSCBPFVAL.TatStablaengeSBY;
            }
            else if (results.HSCB.Type == EHSCBType.Firefighter)
            {
                l1_AnchorCenter = h_column - T_Plate - T_Plate;
            }
            else if (results.HSCB.Type == EHSCBType.Nail)
            {
                l1_AnchorCenter = results.VHSCBPFVAL.TatStablaengeS;
            }

            // The tension row counts ZuggurtPts and the compression row counts DruckgurtPts, so
            // each row shows as many bars as there are points.
            content = new List<string>
            {
                GeneralResource.RSSteelSocketBar + " / T",
                String.Format("{0:F0}",d_Anchor),
                String.Format("{0:F0}",results.HSCB.ZuggurtPts.Count()),
                "1",
                String.Format("{0:F0}",l1_AnchorCenter),
                l2_Anchorend  == 0 ? "-" : String.Format("{0:F0}",l2_Anchorend),
                l2_Anchorend  == 0 ? "-" : String.Format("{0:F0}",d_Bend),
                string.Format("{0} {1:F0}", ankerFirescueType, d_Anchor)
            };
            tableRows.Add(content);

            // When l2 is set, the compression bar length is shortened by one anchor diameter. For
            // example, 500 with d = 20 is printed as 480.
            content = new List<string>
            {
                GeneralResource.RSSteelSocketBar + " / C",
                String.Format("{0:F0}",d_Anchor),
                String.Format("{0:F0}",results.HSCB.DruckgurtPts.Count()),
                "1",
                l2_Anchorend  == 0 ? String.Format("{0:F0}",l1_AnchorCenter) : String.Format("{0:F0}",(l1_AnchorCenter - d_Anchor)),
                l2_Anchorend == 0 ? "-" : String.Format("{0:F0}",l2_Anchorend),
                l2_Anchorend == 0 ? "-" : String.Format("{0:F0}",d_Bend),
                string.Format("{0} {1:F0}", ankerFirescueType, d_Anchor)
            };
            tableRows.Add(content);

            // Two stirrups are added for each side whose gap is larger than 200 mm. The left gap
            // runs from the stirrup line to the first tension point, and the right gap runs from
            // the last tension point to the far plate edge. ZuggurtPts must hold at least one
            // point, because [0] is read directly.
            int numStirrups = 0;
            if (results.HSCB.ZuggurtPts[0] - stirrupCenterClear > 200.0)
                numStirrups += 2;

            if (ColumnMargin + this.Bc - results.HSCB.ZuggurtPts.Last() > 200.0)
                numStirrups += 2;

            //column reinforcement		
            content = new List<string>
            {
                GeneralResource.RSColRePrev,
                Pos2Report.ConstructiveSpec.ColReDs[Linear.mm].ToString("#"),
                "4",
                "1",
                "-",
                "-",
                "-",
                "1 " + GeneralResource.RSBarProCorner
            };
            tableRows.Add(content);

            //2.Stirrups Side H
            content = new List<string>
            {
                GeneralResource.RSColReAdditional,
                string.Format("{0:F0}",colWidthReSectionLeg),
                string.Format("{0}",numStirrups),
                "1",
                "-",
                "-",
                "-",
                "1 " + GeneralResource.RSRod + " " + GeneralResource.RSEachCorner
            };
            // The extra corner bar row is left out when neither side gap added stirrups.
            if (numStirrups > 0)
                tableRows.Add(content);

            //3.Between socket y
            content = new List<string>
            {
                GeneralResource.RSColReAdditional + " " + GeneralResource.RSBetweenSocket,
                string.Format("{0:F0}",results.HSCB.DslBetween),
                string.Format("{0}",(SocketCount * results.VHSCBPFVAL.AnzahlLaengsBetween)),
                "1",
                "-",
                "-",
                "-",
                GeneralResource.RSColReBetweenAnchorageHint
            };
            tableRows.Add(content);

            //4.Stirrup splitting 		
            content = new List<string>
            {
                GeneralResource.RSSplittingPRe ?? "",
                string.Format("{0:F0}",dsw),
                "2 x " + string.Format("{0}",maxNumber),
                "2",
                string.Format("{0:F0}",results.VHSCBPFVAL.Stirrup_B),
                string.Format("{0:F0}",results.VHSCBPFVAL.Stirrup_H),
                dsw < 20 ? "4d" : "7d",
                GeneralResource.RSSplitReRemark
            };
            tableRows.Add(content);

            content = new List<string>
            {
                GeneralResource.RSSplittingSRe ?? "",
                string.Format("{0:F0}",dsw),
                "2 x " + string.Format("{0}",maxNumberSec),
                "2",
                string.Format("{0:F0}",results.VHSCBPFVAL.Stirrup_B),
                string.Format("{0:F0}",results.VHSCBPFVAL.Stirrup_H),
                dsw < 20 ? "4d" : "7d",
                string.Format(GeneralResource.RSSplitReSecRemark,"h" + Subscript("sp", "", false) + " = " +  string.Format("{0:F0}",splittingEffectiveThickness),maxNumberSec)
            };
            tableRows.Add(content);

            //6.Normal column stirrups
            //Hc_sw normal column stirrups.
            double hcSW = pos2report.Geometry.Hc[Linear.mm];
            // dsw is recomputed for the normal column stirrups as the larger of the specified
            // diameter and Dsw2. The splitting rows above already used the earlier value.
            dsw = Math.Max(pos2report.ConstructiveSpec.Dsw[Linear.mm], results.HSCB.Dsw2);

            //cnom_l1_2
            if (pos2report.Geometry.L1col[Linear.mm] >= 0 && pos2report.Geometry.L1col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
            {
                hcSW -= pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L1col[Linear.mm] + dsw / 2;
            }
            if (pos2report.Geometry.L2col[Linear.mm] >= 0 && pos2report.Geometry.L2col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
            {
                hcSW -= pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L2col[Linear.mm] + dsw / 2;
            }
            // The spacing-based count is rounded down and the shear-based count is rounded up, and
            // each adds 1 for the end stirrup. Example: hcSW = 365, Sw = 100 and SwShear = 80 give
            // 4 and 6.
            int anzSwColH = (int)Math.Floor(hcSW / pos2report.ConstructiveSpec.Sw[Linear.mm] + 1);
            int anzSwColV = (int)Math.Ceiling(hcSW / pos2report.ConstructiveSpec.SwShear[Linear.mm] + 1);
            int anzNormalSw = pos2report.Results.VSC.nSwerfH;
            // The total is the larger of (spacing count + nSwerfH) and the shear count. Any
            // shortfall becomes extra field stirrups, and it is floored at zero. Continuing the
            // example with nSwerfH = 1: max(5, 6) = 6, so one extra stirrup is added.
            int anzSw = Math.Max(anzSwColH + anzNormalSw, anzSwColV);
            int anzExtraShearReinforcements = anzSw - anzSwColH - anzNormalSw;
            int anzSwReFeld = anzExtraShearReinforcements > 0 ? anzExtraShearReinforcements : 0;

            var swPitch = 0.0;
            // The guard keeps the pitch at 0 when there is at most one stirrup, which avoids
            // dividing by zero. Otherwise the pitch is capped at 100 mm. In the example, 365 / 5 =
            // 73 mm.
            if (anzSw > 1)
                swPitch = Math.Min(100.0, (hcSW / (anzSw - 1)));

            //C_2
            content = new List<string>
            {
                GeneralResource.RSColStirrupPrev ?? "",
                string.Format("{0:F0}",dsw),
                string.Format("{0}",anzSwColH),
                "2",
                string.Format("{0:F0}",results.VHSCBPFVAL.Stirrup_B),
                string.Format("{0:F0}",results.VHSCBPFVAL.Stirrup_H),
                dsw < 20.0 ? "4d" : "7d",
                "s = " + swPitch.ToString("F0") + " mm"
            };
            tableRows.Add(content);

            // The additional row combines the normal extra stirrups with the shear shortfall. The
            // "#" format prints a sum of 0 as an empty cell.
            content = new List<string>
            {
                GeneralResource.RSColStirrupAdditional ?? "",
                string.Format("{0:F0}",dsw),
                (anzNormalSw + anzSwReFeld).ToString("#"),
                "2",
                string.Format("{0:F0}",results.VHSCBPFVAL.Stirrup_B),
                string.Format("{0:F0}",results.VHSCBPFVAL.Stirrup_H),
                dsw < 20.0 ? "4d" : "7d",
                "s = " + swPitch.ToString("F0") + " mm"
            };
            tableRows.Add(content);

            var ls = Pos2Report.Geometry.L2col[Linear.mm];
            // The suspension row appears when L2col lies between 0 and 15 times Muffenlaenge, both
            // ends included. Required area = Fed · 1000 / fyd, so 200 kN with fyd = 435 gives
            // about 459.8.
            if (ls >= 0 && ls <= (15.0f * results.HSCB.Muffenlaenge))
            {
                //Suspension reinforcement
                content = new List<string>
                {
                    GeneralResource.RSSusRe ?? "",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "rqd. A" + Subscript("s,sup", "", false) + string.Format(" = {0:F1} mm²",(pos2report.DesignLoad.Fed[Pointload.kN] * 1000.0 / results.VCALPAR.fyd))
                };
                tableRows.Add(content);
            }

            // U-bar rows are added only for column head connections. Their shape code switches to
            // "7d" above 16 mm, not at the 20 mm threshold used for the stirrups.
            if (results.VCALPAR.IsColumnHeadConnection)
            {
                //Reinforcement top U-bars
                var u_bar_anchorage_type = results.VUSD.StirrupU1_Ds > 16.0 ? "7d" : "4d";
                content = new List<string>
                {
                    GeneralResource.RSVerUBar + " " + GeneralResource.RSOverlapColBar,
                    results.VUSD.StirrupU1_Ds.ToString("#"),
                    results.VUSD.StirrupU1_Count.ToString("#"),
                    "2",
                    results.VUSD.StirrupU1_B.ToString("#"),
                    results.VUSD.StirrupU1_H.ToString("#"),
                    u_bar_anchorage_type,
                    GeneralResource.RSOverlapLongitudinalBar
                };
                tableRows.Add(content);

                // The U2 row prints its spacing as StirrupU2_S divided by StirrupU2_Count.
                u_bar_anchorage_type = results.VUSD.StirrupU2_Ds > 16.0 ? "7d" : "4d";
                content = new List<string>
                {
                    GeneralResource.RSVerUBar ?? "",
                    results.VUSD.StirrupU2_Ds.ToString("#"),
                    results.VUSD.StirrupU2_Count.ToString("#"),
                    "2",
                    results.VUSD.StirrupU2_B.ToString("#"),
                    results.VUSD.StirrupU2_H.ToString("#"),
                    u_bar_anchorage_type,
                    "s = " + (results.VUSD.StirrupU2_S / results.VUSD.StirrupU2_Count).ToString("F0") + " mm"
                };
                tableRows.Add(content);
            }
            //column reinforcement Table end

            var color = "Black";
            columnWidths = new List<int> { 270,50, 50,90,50,50,50,100 };
            // The overview table has eight columns, matching headersOverview; every row above
            // supplies eight cells.
            WriteTableBlock(8, "", headersOverview, tableRows, "", "", "", color, true, columnWidths);
            tableRows.Clear();

            //Stirrup HINT
            WriteFTextBlock(null, new List<string> { GeneralResource.RSSirrupHint, GeneralResource.RSColumnReHint });

            //insert Reinforcement in Socket-Gap
            if (pos2report.Geometry.L2col[Linear.mm] < results.HSCC.SocketLength * 15.0 && pos2report.Geometry.L2col[Linear.mm] > 0)
            {
                WriteFLine(GeneralResource.RSSusReExtra ?? "");

                headers = new List<string> { GeneralResource.RSSelectedRe, GeneralResource.RSRemark };

                content = new List<string> { GeneralResource.RSSusRe, GeneralResource.RSSusReLayout };
                tableRows.Add(content);
                content = new List<string> { GeneralResource.RSSusReOverlap, GeneralResource.RSOverlapProofHint };
                tableRows.Add(content);
                content = new List<string> { GeneralResource.RSHSCBOverlap, GeneralResource.RSOverlapProofHint };
                tableRows.Add(content);
                columnWidths = new List<int> { 300, 400 };
                WriteTableBlock(2, "", headers, tableRows, null, null, "Black", "Black", true, columnWidths);
                tableRows.Clear();
            }

            //sections_column_end
            //sections_anchoragebolts_start

            WriteFLine(GeneralResource.RSAnchorAndBoltTitle, "black", true, "", "14");

            // The formwork fixing text depends only on whether DeltaT is positive.
            content = new List<string> { GeneralResource.RSAnchorForworkFix, Pos2Report.Geometry.DeltaT[Linear.mm] > 0 ? GeneralResource.RSAnchorFormWorkFix2 : GeneralResource.RSAnchorFormWorkFix1 };
            tableRows.Add(content);
            content = new List<string> { GeneralResource.RSAnchorLenCal, "" };
            tableRows.Add(content);

            var tmpHc = Pos2Report.Geometry.Hcol[Linear.mm];
            var cAnchorSide = results.VCALPAR.CvBst;
            // The base length is column height minus cover minus Tp. Firescue subtracts DeltaT
            // only in the printed result when DeltaT > 0, and length itself is left unchanged.
            var length = tmpHc - cAnchorSide - Tp;
            double d_AD = results.HSCB.Durchmesser;
            var deltaT = Pos2Report.Geometry.DeltaT[Linear.mm];

            if (results.HSCB.Type == EHSCBType.Firescue)
            {
                List<string> t1;
                t1 = new List<string>();
                t1.Add(GeneralResource.RSRodLength);
                t1.Add(deltaT > 0 ? string.Format("L = h{0} - c{1} - t{2} - Δt = {3:F0} - {4:F0} - {5:F0} - {6:F0} = {7:F0} mm", Subscript("col", "", false), Subscript("v", "", false), Subscript("p", "", false), tmpHc, cAnchorSide, Tp, deltaT, length - deltaT)
                    : string.Format("L = h{0} - c{1} - t{2} = {3:F0} - {4:F0} - {5:F0} = {6:F0} mm", Subscript("col", "", false), Subscript("v", "", false), Subscript("p", "", false), tmpHc, cAnchorSide, Tp, length));
                content = t1;
                tableRows.Add(content);
            }
            else if (results.HSCB.Type == EHSCBType.Firefighter)
            {
                // Firefighter replaces the base length with height minus 2·Tp and subtracts
                // 2·DeltaT in the printed result. Example: 400 − 40 = 360, and with DeltaT = 10
                // the result is 340 mm.
                length = tmpHc - 2 * Tp;
                List<string> t1;
                t1 = new List<string>();
                t1.Add(GeneralResource.RSRodLength);
                t1.Add(pos2report.Geometry.DeltaT[Linear.mm] > 0 ? string.Format("L = h{0} - 2 x t{1} - 2 x Δt = {2:F0} - {3:F0} - {4:F0} = {5:F0} mm", Subscript("col", "", false), Subscript("p", "", false), tmpHc, 2 * Tp, 2 * deltaT, length - 2 * deltaT)
                     : string.Format("L = h{0} - 2 x t{1} = {2:F0} - {3:F0} = {4:F0} mm", Subscript("col", "", false), Subscript("p", "", false), tmpHc, 2 * Tp, length));
                content = t1;
                tableRows.Add(content);
            }
            else if (results.HSCB.Type == EHSCBType.Nail)
            {
                // Nail prints TatStablaengeS directly and shows no formula terms.
                content = new List<string> { GeneralResource.RSRodLength, string.Format("L = {0:F0} mm", results.VHSCBPFVAL.TatStablaengeS) };
                tableRows.Add(content);
            }
            else if (results.HSCB.Type == EHSCBType.Corner)
            {
                // Corner prints the x and y formulas symbolically, and the numbers come from the
                // computed lengths TatStablaengeSBX and TatStablaengeSBY.
                var l_x = results.VHSCBPFVAL.TatStablaengeSBX;
                var h_y = results.VHSCBPFVAL.TatStablaengeSBY;
                List<string> t1;
                t1 = new List<string>();
                t1.Add(GeneralResource.RSRodLength + " x " + GeneralResource.RSAtSocket);
                t1.Add(string.Format("x = h{0} - c{1} - d{2} - t{3} - Δt ={4:F0} mm", Subscript("col", "", false), Subscript("v", "", false), Subscript("col,w", "", false), Subscript("p", "", false), l_x));
                content = t1;
                tableRows.Add(content);
                t1 = new List<string>();
                t1.Add(GeneralResource.RSRodLength + " y " + GeneralResource.RSAnchorageSide);
                t1.Add(string.Format("y = d{0} + D{1}/2 + l{2} = {3:F0} mm", Subscript("a", "", false), Subscript("br", "", false), Subscript("0", "", false), h_y));
                content = t1;
                tableRows.Add(content);
            }

            // The rows that follow form a legend with a blank first cell. They list the symbol
            // values used in the formulas above.
            content = new List<string> { "", GeneralResource.RSWith };
            tableRows.Add(content);
            content = new List<string> { "", string.Format("- {0}  h{1} = {2:F0} mm", GeneralResource.RSStructT, Subscript("col", "", false), tmpHc) };
            tableRows.Add(content);
            content = new List<string> { "", string.Format("- {0}  c{1} = {2:F0} mm", GeneralResource.ConcretCover, Subscript("v", "", false), cAnchorSide) };
            tableRows.Add(content);
            content = new List<string> { "", string.Format("- {0}  t{1} = {2:F0} mm", GeneralResource.RSHSCBPP_T, Subscript("p", "", false), Tp) };
            tableRows.Add(content);
            content = new List<string> { "", "- " + GeneralResource.RSConnectLevelDeltaT + " Δt = " + Pos2Report.Geometry.DeltaT[Linear.mm].ToString("#") + " mm" };
            // The DeltaT legend row is always built but is added only when DeltaT is positive.
            if (pos2report.Geometry.DeltaT[Linear.mm] > 0)
                tableRows.Add(content);

            if (results.HSCB.Type == EHSCBType.Corner)
            {
                var diameter_Bend = results.VHSCBPFVAL.Biegrollendurchmesser;
                content = new List<string> { "", string.Format("- {0}  d{1} = {2:F0} mm", GeneralResource.RSAnchorD, Subscript("a", "", false), d_AD) };
                tableRows.Add(content);
                content = new List<string> { "", string.Format("- {0}  D{1} = {2:F0} mm", GeneralResource.RSBendingD, Subscript("br", "", false), diameter_Bend) };
                tableRows.Add(content);
                // l0 reverses the y formula: y − D_br/2 − d_a. Example: 600 − 80 − 20 = 500 mm.
                content = new List<string> { "", string.Format("- {0}  l{1} = {2:F0} mm", GeneralResource.RSOverlapTensionRod, Subscript("0", "", false), results.VHSCBPFVAL.TatStablaengeSBY - (diameter_Bend / 2) - d_AD) };
                tableRows.Add(content);
            }

            //Geometry table

            //For Firescue Type
            //l = a_h - c_h - t - deltaT
            //For Firefigher Type
            //heightConnectAd e2 = a_h - 2 x t - 2 x deltaT
            //Nail Type
            //l = a_tatsta

            columnWidths = new List<int> { 300, 400 };
            // The legend table is written without headers and with false, in the same way as the
            // d_s2 table at the start.
            WriteTableBlock(2, "", null, tableRows, "", "", "", "", false, columnWidths, null, TextAlignment.Center.ToString(), TextAlignment.Left.ToString(), TextAlignment.Left.ToString(), TextAlignment.Center.ToString());
            tableRows.Clear();

            // The socket thread hint closes the chapter and is written for every type.
            WriteFLine(GeneralResource.RSSocketThreadHint);

            //sections_anchoragebolts_end
        }
        #endregion
    }
}
