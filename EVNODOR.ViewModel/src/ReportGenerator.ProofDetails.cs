/*
 * Builds the proof-details part of a report: a title chosen by the position's application type,
 * then a fixed sequence of proof and layout sections. The stirrup table writer reads geometry,
 * anchor dimensions and calculated results from pos2report / Pos2Report and the passed results.
 * From these it derives stirrup counts and leg lengths, shortening legs that reach into the sloped
 * part of a corbel. It emits each table through WriteTableBlock, reusing one row list that is
 * cleared after every table. Lengths are read in millimetres via Linear.mm, and all table values
 * are formatted as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using HDFrame.Measurement;
using EVNODOR.ViewModel.Resources;
using EVNODOR.Contracts;

namespace EVNODOR.ViewModel
{
	public partial class ReportGenerator : ResultViewModelBase
	{
        /// <summary>
        /// Writes a hint block and then the EVNODOR hanger table. Next come either the corbel
        /// option tables (corbel with K1 &lt;= 0.5) or a vertical stirrup table. For corbels it
        /// adds the column stirrup tables last. Lengths are only shortened when both the slope
        /// length L and height d are positive, so rectangular cases keep the result lengths
        /// unchanged.
        /// </summary>
        private void AddStirrupSelectionText(IResults results)
        {
            string colour = "Black";
            string cBorder = "Black";
            string cShade = "LightGray";
            // Row counts are multiplied by this factor in most tables, so a double corbel reports
            // twice the stirrups of a single one.
            int DCorbel = (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel && pos2report.ConstructiveSpec.IsDoubleCorbel) ? 2 : 1; //Is Double Corbel
            List<string> row;

            WriteFTextBlock(GeneralResource.RSStirrupOutput, new List<string> { GeneralResource.RSSirrupHint });

            #region Set Table Headers

            // Each row built below has six cells, one per header: label, count, Ø, first leg,
            // second leg and spacing.
            List<string> Headers = new List<string>() { "", GeneralResource.RSCount, "Ø[mm]", "L" + Subscript("1") + "[mm]", "L" + Subscript("2") + "[mm]", "sw[mm]" };
            List<int> Col_Wths = new List<int>() { 150, 100, 100, 100, 100, 70, 70 }; // Width of columns
            // This one list holds the rows of whichever table is being built. Every
            // WriteTableBlock call is followed by Clear so rows never leak into the next table.
            List<List<string>> SW_Output = new List<List<string>>();

            #endregion

            #region Get Stirrups

            // All geometry values are taken in millimetres so the comparisons and slope ratios
            // below mix consistent units.
            double Hc = Pos2Report.Geometry.Hc[Linear.mm];
            double Lc = Pos2Report.Geometry.Lc[Linear.mm];
            double d = Pos2Report.Geometry.Evnodor[Linear.mm];
            double L = Pos2Report.Geometry.Lsc[Linear.mm];
            double Ac = Pos2Report.Geometry.Ac[Linear.mm];
            double cvBst = Pos2Report.Results.VCALPAR.CvBst;
            double cv_eEVNODOR = Pos2Report.Results.VCALPAR.CvEVNODORKopf_o;
            double eEVNODOR = Pos2Report.EVNODORAnchor.E_EVNODOR;
            double fEVNODOR = Pos2Report.EVNODORAnchor.F_EVNODOR;
            double gEVNODOR = Pos2Report.EVNODORAnchor.G_EVNODOR;
            double hEVNODOR = Pos2Report.EVNODORAnchor.H_EVNODOR;
            string EVNODORHead = Pos2Report.Results.VHSCCS.EVNODORHead;
            // The head type "V" takes its offset from G_EVNODOR, and every other head type takes it
            // from F_EVNODOR. The value feeds the hanger height below.
            double EVNODOR_Offset = (EVNODORHead == "V" ? gEVNODOR : fEVNODOR);
            // Dswh and Dswv are the values printed under Ø for horizontal and vertical stirrups.
            // Half of each is used below to reach a bar centre line.
            double Dsw_x = results.VSC.Dswh;
            double SW_1layH = results.VSC.Dswv;
            // Local copies of the second-leg lengths are made so the slope reduction below changes
            // only the hanger rows, not results.VSC.
            double lsw_1layHLn_b = results.VSC.LswVer_b;
            double lsw_2layHLn_b = results.VSC.LswVer_b2;

            // Both values must be positive because the reduction divides by L and the ratio d/L
            // describes the slope.
            if (L > 0 && d > 0)
            {
                // Top of the first EVNODOR stirrup layer measured from the column face: cover, EVNODOR
                // dimension hEVNODOR and half the vertical stirrup diameter. If it reaches into the
                // sloped part of the corbel (beyond Lc - L), the second leg is shortened in
                // proportion to the slope d/L.
                var dimToEVNODOR = Lc - cvBst - hEVNODOR - SW_1layH / 2;
                // Worked example: Lc = 600, L = 400, dimToEVNODOR = 300 gives 300 - 200 = 100 mm into
                // the slope. With d = 200 that removes 100 * 200 / 400 = 50 mm.
                if (dimToEVNODOR > Lc - L)
                    lsw_1layHLn_b -= (dimToEVNODOR - (Lc - L)) * d / L;
                // The second layer gets the same reduction as the first, because dimToEVNODOR only
                // depends on the first layer's position.
                if (results.VHSCCS.nLayer == 2 && dimToEVNODOR > Lc - L)
                    lsw_2layHLn_b -= (dimToEVNODOR - (Lc - L)) * d / L;
            }
			//Hanger stirrups
			row = new List<string>() { "1. EVNODOR-" + GeneralResource.RSLayer, DCorbel.ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), lsw_1layHLn_b.ToString("#"), "-" };
			// The "#" format rounds to a whole number and prints zero as an empty cell.
			SW_Output.Add(row);
			// A second hanger row is only added when the calculation uses two EVNODOR layers.
			if (results.VHSCCS.nLayer == 2)
            {
	            row = new List<string>() { "2. EVNODOR-" + GeneralResource.RSLayer, DCorbel.ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), lsw_2layHLn_b.ToString("#"), "-" };
	            SW_Output.Add(row);
			}
            WriteTableBlock(6, GeneralResource.RSStirrupEVNODORHead, Headers, SW_Output, cShade, null, colour, cBorder, false, Col_Wths);
            SW_Output.Clear();

            // SeparateCorbelStirrup selects option 2 (two layers) below, otherwise option 1.
            bool do2Layer = Pos2Report.ConstructiveSpec.SeparateCorbelStirrup;
            int layers = do2Layer ? 2 : 1;

            //Horizontal
            double HColumn = pos2report.Geometry.Hc[Linear.mm];
            // When a column edge distance is non-negative but smaller than the cover, the usable
            // height loses the shortfall plus half a bar. Example: Hc = 500, CvBst = 40, L1col =
            // 10, Dswh = 12 gives 500 - (30 + 6) = 464.
            if (pos2report.Geometry.L1col[Linear.mm] >= 0 && pos2report.Geometry.L1col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
                HColumn -= (pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L1col[Linear.mm] + results.VSC.Dswh / 2);
            if (pos2report.Geometry.L2col[Linear.mm] >= 0 && pos2report.Geometry.L2col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
                HColumn -= (pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L2col[Linear.mm] + results.VSC.Dswh / 2);

            // Layer counts from spacing, with the end layer counted once. With HColumn = 464, Sw =
            // 100 and SwShear = 150, the first is floor(5.64) = 5 and the second is ceil(4.09) =
            // 5. totalLayers is then max(5 + nHanger, 5).
            int maxLayers = (int)Math.Floor(HColumn / pos2report.ConstructiveSpec.Sw[Linear.mm] + 1);
            int maxLayersShear = (int)Math.Ceiling(HColumn / pos2report.ConstructiveSpec.SwShear[Linear.mm] + 1);
            int nHanger = pos2report.Results.VSC.nSwerfH;
            int totalLayers = Math.Max(maxLayers + nHanger, maxLayersShear);
            double horSpacing = 0;
            // For a single layer the spacing stays 0, which avoids dividing by zero. Otherwise it
            // is the smaller of the result spacing and an even spread over HColumn.
            if (totalLayers > 1)
                horSpacing = Math.Min(results.VSC.Swhor, HColumn / (totalLayers - 1));
            int calcNumVert = results.VSC.nSwerfV;
            // Only corbels with K1 <= 0.5 get the option tables. All other cases fall to the
            // vertical stirrup table in the else branch.
            if ((pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel) && results.VSC.K1 <= 0.5)
            {
	            // Corbel type "M" adds no corner edge to the two-layer hanger height.
	            double cornerEdge = pos2report.ConstructiveSpec.CorbelType == "M" ? 0 : eEVNODOR;
				// Height taken by the hanger zone: cover, the head-dependent offset and half a
				// horizontal bar. With two layers the offset counts twice and the corner edge is
				// added.
				double hangerHeight = cv_eEVNODOR + EVNODOR_Offset + Dsw_x / 2;
	            if (pos2report.Results.VHSCCS.nLayer == 2)
		            hangerHeight = cv_eEVNODOR + 2 * EVNODOR_Offset + cornerEdge + Dsw_x / 2;
				double firstHorLayerHeight = cvBst + Dsw_x / 2 + SW_1layH;
                // Splits the height left after the hanger zone, the first horizontal layer and the
                // hanger spacing evenly in two. horelement is the resulting level, used as is by
                // option 2 and recomputed by option 1.
                double firstLayerHeight = (Hc - hangerHeight - firstHorLayerHeight - horSpacing * (nHanger - 1)) / 2;
                double horelement = Hc - hangerHeight - firstLayerHeight;
                //Option 1
                if (layers == 1)
                {
                    if (L > 0 && d > 0)
                    {
                        int layer = 1;
                        // Counts how many further spacings fit below the hangers while the
                        // remaining height stays at least hangerHeight. The loop ends as soon as
                        // the spacing is too small for cover plus bars.
                        while (horSpacing >= cvBst + SW_1layH + Dsw_x / 2 && Hc - nHanger * horSpacing - layer * horSpacing >= hangerHeight)
                        {
                            layer++;
                        }

                        // Example: nHanger = 3, layer = 1 and horSpacing = 100 give horelement =
                        // 300.
                        horelement = nHanger * horSpacing + (layer - 1) * horSpacing;
                        // Walks from the top hanger downward. Each stirrup whose level lies within
                        // d of horelement gets its own row with a shortened leg. The first one
                        // outside that band gets the remaining count i + 1 at full length, and the
                        // loop stops.
                        for (int i = nHanger - 1; i >= 0; i--)
                        {
                            if (Math.Abs(horelement - horSpacing * i) < d)
                            {
                                // Reduction proportional to the slope. With d = 200, L = 400,
                                // horelement = 300, horSpacing = 100 and i = 2: (200 - 100) * 400
                                // / 200 = 200 mm. A double corbel doubles it instead of doubling
                                // the row count.
                                double hor_coll_adj = ((d - (horelement - horSpacing * i)) * L / d);
                                if (pos2report.ConstructiveSpec.IsDoubleCorbel)
                                    hor_coll_adj *= 2;
                                row = new List<string> { GeneralResource.RSHorizontal, "1", results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), (results.VSC.LswHor_bcolc - hor_coll_adj).ToString("#"), nHanger == 1 ? "-" : results.VSC.Swhor.ToString("#") };
                                SW_Output.Add(row);
                            }
                            else
                            {
                                row = new List<string> { GeneralResource.RSHorizontal, (i + 1).ToString("#"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bcolc.ToString("#"), nHanger == 1 ? "-" : results.VSC.Swhor.ToString("#") };
                                SW_Output.Add(row);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without a valid slope all hangers fit in one full-length row. "F0"
                        // prints 0 as "0", unlike "#".
                        row = new List<string> { GeneralResource.RSHorizontal, results.VSC.nSwerfH.ToString("F0"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bcolc.ToString("#"), nHanger == 1 ? "-" : results.VSC.Swhor.ToString("#") };
                        SW_Output.Add(row);
                    }
                    string text2 = GeneralResource.RSStirrupOpt1;
                    WriteTableBlock(6, text2, Headers, SW_Output, cShade, null, colour, cBorder, false, Col_Wths);
                    SW_Output.Clear();
                }
                //Option 2
                else
                {
                    // Same walk as option 1, but it uses horelement from the split above and the
                    // LswHor_bc length, and multiplies counts by DCorbel.
                    if (L > 0 && d > 0)
                    {
                        for (int i = nHanger - 1; i >= 0; i--)
                        {
                            if (Math.Abs(horelement - horSpacing * i) < d)
                            {
                                double adjustment = (d - (horelement - horSpacing * i)) * L / d;
                                row = new List<string> { GeneralResource.RSHorizontal, DCorbel.ToString("#"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), (results.VSC.LswHor_bc - adjustment).ToString("#"), nHanger == 1 ? "-" : results.VSC.Swhor.ToString("#") };
                                SW_Output.Add(row);
                            }
                            else
                            {
                                row = new List<string> { GeneralResource.RSHorizontal, ((i + 1) * DCorbel).ToString("#"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bc.ToString("#"), nHanger == 1 ? "-" : results.VSC.Swhor.ToString("#") };
                                SW_Output.Add(row);
                                break;
                            }
                        }
                    }
                    else
                    {
                        row = new List<string> { GeneralResource.RSHorizontal, (results.VSC.nSwerfH * DCorbel).ToString("F0"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bc.ToString("#"), nHanger == 1 ? "-" : results.VSC.Swhor.ToString("#") };
                        SW_Output.Add(row);
                    }

                    // Option 2 only lists vertical stirrups when K2 exceeds 0.3.
                    if (results.VSC.K2 > 0.3)
                    {
                        if (L > 0 && d > 0)
                        {
                            // The position of the i-th vertical stirrup is |SwVer * i - Ac|.
                            // Stirrups beyond Lc - L sit under the slope and get a shortened
                            // second leg. The first one inside gets the remaining count nSwerfV -
                            // i. Example: Ac = 300, SwVer = 100, Lc = 600, L = 400: i = 0 is at
                            // 300 > 200 and is cut by 100 * d / L, while i = 1 at 200 takes the
                            // rest.
                            var lFactor = -Ac;
                            var swV = results.VSC.SwVer;
                            for (int i = 0; i < results.VSC.nSwerfV; i++)
                            {
                                if (Math.Abs(lFactor + swV * i) > Lc - L)
                                {
                                    // Overwriting lsw_1layHLn_b here is harmless to the hanger
                                    // rows, because their table has already been written.
                                    lsw_1layHLn_b = results.VSC.LswVer_b - (Math.Abs(lFactor + swV * i) - (Lc - L)) * d / L;
                                    row = new List<string> { GeneralResource.RSVertical, DCorbel.ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), lsw_1layHLn_b.ToString("#"), calcNumVert == 1 ? "-" : results.VSC.SwVer.ToString("#") };
                                    SW_Output.Add(row);
                                }
                                else
                                {
                                    row = new List<string> { GeneralResource.RSVertical, ((results.VSC.nSwerfV - i) * DCorbel).ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), calcNumVert == 1 ? "-" : results.VSC.SwVer.ToString("#") };
                                    SW_Output.Add(row);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            row = new List<string> { GeneralResource.RSVertical, (results.VSC.nSwerfV * DCorbel).ToString("F0"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), calcNumVert == 1 ? "-" : results.VSC.SwVer.ToString("#") };
                            SW_Output.Add(row);
                        }
                    }

                    string text2 = GeneralResource.RSStirrupOpt2;
                    WriteTableBlock(6, text2, Headers, SW_Output, cShade, null, colour, cBorder, false, Col_Wths);
                    SW_Output.Clear();
                }
            }
            else
            {
	            // Same vertical-stirrup walk as in option 2, applied to corbels outside the option
	            // branch when the slope is valid.
	            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel && L > 0 && d > 0)
	            {
		            double lFactor = -Ac;
		            var swV = results.VSC.SwVer;
		            for (int i = 0; i < results.VSC.nSwerfV; i++)
		            {
			            if (Math.Abs(lFactor + swV * i) > Lc - L)
			            {
				            lsw_1layHLn_b = results.VSC.LswVer_b - (Math.Abs(lFactor + swV * i) - (Lc - L)) * d / L;
				            row = new List<string> { GeneralResource.RSVertical, DCorbel.ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), lsw_1layHLn_b.ToString("#"), calcNumVert == 1 ? "-" : results.VSC.SwVer.ToString("#") };
				            SW_Output.Add(row);
			            }
			            else
			            {
				            row = new List<string> { GeneralResource.RSVertical, ((results.VSC.nSwerfV - i) * DCorbel).ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), calcNumVert == 1 ? "-" : results.VSC.SwVer.ToString("#") };
				            SW_Output.Add(row);
				            break;
			            }
		            }
	            }
	            else
	            {
		            // Without a slope every vertical stirrup fits in one full-length row,
		            // multiplied by DCorbel.
		            row = new List<string> { GeneralResource.RSVertical, (results.VSC.nSwerfV * DCorbel).ToString("F0"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), calcNumVert == 1 ? "-" : results.VSC.SwVer.ToString("#") };
		            SW_Output.Add(row);
	            }

                // Beams and slabs get a caption containing VCALPAR.d, formatted
                // culture-independently. The table is skipped when there are no vertical stirrups.
                // Every other type always gets the corbel caption.
                if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam ||
                    pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab)
                {
                    if (results.VSC.nSwerfV > 0)
                    {
                        string description = string.Format(GeneralResource.RSStirrupVBeam, pos2report.Results.VCALPAR.d.ToString("#", CultureInfo.InvariantCulture));
                        WriteTableBlock(6, description, Headers, SW_Output, cShade, null, colour, cBorder, false, Col_Wths);
                    }
                }
				else
                    WriteTableBlock(6, GeneralResource.RSStirrupVCorbel, Headers, SW_Output, cShade, null, colour, cBorder, false, Col_Wths);
                // The list is cleared even when the beam or slab table was skipped, so its row
                // does not reach the column tables.
                SW_Output.Clear();
            }

            //Column Reinforcements
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel)
            {
	            // Overwrites the earlier spacing with the even spread alone, without the Swhor
	            // cap. This is the spacing printed in the column rows.
	            horSpacing = (HColumn / (totalLayers - 1));
	            // Layers beyond the spacing and hanger counts are reported as a third row, clamped
	            // at zero. The row is left out when none remain.
	            int vl = totalLayers - maxLayers - nHanger;
	            int vertLay = vl > 0 ? vl : 0;
	            // Stirrup widths inside the column are the column dimensions minus the cover on
	            // both sides.
	            double wHor = pos2report.Geometry.Hcol[Linear.mm] - 2 * Pos2Report.Results.VCALPAR.CvBst;
	            double wVert = pos2report.Geometry.Bcol[Linear.mm] - 2 * Pos2Report.Results.VCALPAR.CvBst;
	            row = new List<string> { GeneralResource.RSStirrupCol1, maxLayers.ToString("F0"), results.VSC.Dswh.ToString("#"), wVert.ToString("#"), wHor.ToString("#"), horSpacing.ToString("#") };
	            SW_Output.Add(row);
	            row = new List<string> { GeneralResource.RSStirrupCol2, nHanger.ToString("F0"), results.VSC.Dswh.ToString("#"), wVert.ToString("#"), wHor.ToString("#"), horSpacing.ToString("#") };
	            SW_Output.Add(row);
	            if (vertLay > 0)
	            {
		            row = new List<string> { GeneralResource.RSStirrupCol3, vertLay.ToString("F0"), results.VSC.Dswh.ToString("#"), wVert.ToString("#"), wHor.ToString("#"), horSpacing.ToString("#") };
		            SW_Output.Add(row);
	            }
	            WriteTableBlock(6, GeneralResource.RSStirrupHColumn, Headers, SW_Output, cShade, null, colour, cBorder, false, Col_Wths);
	            SW_Output.Clear();
                // Only these two EVNODOR types need overlap stirrups. nSw0 is split evenly into start
                // and end rows by integer division, so an odd count loses one.
                if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
                {
                    row = new List<string> { string.Format(GeneralResource.RSStirrupOverlapS, Subscript("0")), (results.VHSCCS.nSw0 / 2).ToString("F0"), results.VSC.Dswh.ToString("#"), wVert.ToString("#"), wHor.ToString("#"), results.VHSCCS.Sw0.ToString("#") };
                    SW_Output.Add(row);
                    row = new List<string> { string.Format(GeneralResource.RSStirrupOverlapE, Subscript("0")), (results.VHSCCS.nSw0 / 2).ToString("F0"), results.VSC.Dswh.ToString("#"), wVert.ToString("#"), wHor.ToString("#"), results.VHSCCS.Sw0.ToString("#") };
                    SW_Output.Add(row);
                    WriteTableBlock(6, GeneralResource.RSStirrupOColumn, Headers, SW_Output, cShade, null, colour, cBorder, false, Col_Wths);
                    SW_Output.Clear();
                }
            }
            #endregion
        }

         /// <summary>
         /// Writes the proof title for corbel, frame corner, beam or slab; any other application
         /// type gets no title. Then it appends the sections in a fixed order, and that call order
         /// is the order they appear in the document.
         /// </summary>
         public void AddProofDetailsToReport(IResults results)
        {

            #region Add Input Details To Document

			if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel)
				WriteFLine(String.Format(GeneralResource.RSProofTitle, GeneralResource.RSCorbel), "Black", true, "", "16");
			else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FrameCorner)
				WriteFLine(String.Format(GeneralResource.RSProofTitle, GeneralResource.RSFrameCorner), "Black", true, "", "16");
			else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam)
				WriteFLine(String.Format(GeneralResource.RSProofTitle, GeneralResource.RSBeamSupport), "Black", true, "", "16");
			else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab)
				WriteFLine(String.Format(GeneralResource.RSProofTitle, GeneralResource.RSSlabSupport), "Black", true, "", "16");

			#endregion

            // Each section writer receives the same results object. None of them returns a value,
            // so their output reaches the document only through their own writes.
            AddProofOfShearResistanceCorbel(results);

            AddEVNODORReinforcement(results);

            AddProofOfShearJoint(results);

            AddProofOfConcreteCompression(results);

            AddProofOfEVNODORAnchorageInCorbel(results);
            
            AddStirrupsLayouts(results);

            AddProofOfEVNODORAnchorageInColumn(results);
            
            AddProofOfCrackWidth(results);
        }
    }

}
