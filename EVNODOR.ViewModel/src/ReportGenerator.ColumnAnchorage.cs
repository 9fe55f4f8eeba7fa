/*
 * Writes the column anchorage section of the report as flow-document markup into the shared
 * builder sb, but only when the position's application type is Column. The EVNODOR type picks one
 * of three proof layouts: H-G and HBS-05-SG get design-rule and overlap tables, SD without corbel
 * type M gets a title and hint only, and all others get a column-size table. A stirrup count table
 * follows unless the column comment flags an invalid size. Then a sketch with numbered hints is
 * written, except for SD without corbel M. A paragraph and figure opened at the start stay open
 * through all of this and close in that final branch. An optional second paragraph lists
 * U-stirrups for a column head connection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Packaging;
using System.Linq;
using System.Printing;
using System.Reflection.Emit;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EVNODOR.Contracts;
using EVNODOR.Services;
using devDept.Geometry;
using HDFrame.Measurement;
using System.Windows.Media;
using EVNODOR.Windows.Commands;
using HDFrame;
using HDFrame.Contact;
using static System.Math;






namespace EVNODOR.ViewModel
{
	public partial class ReportGenerator : ResultViewModelBase
	{
		/// <summary>
		/// Reads the shared pos2report position together with the passed results. Nothing is
		/// written when the application type is not Column.
		/// </summary>
		public void AddProofOfEVNODORAnchorageInColumn(IResults results)
		{

			// One row list is reused for every table. Each WriteTableBlock call is followed by
			// Clear, so rows of one table do not carry over into the next.
			List<List<string>> tableinput = new List<List<string>>();
			// The four widths serve every table: symbol, value or formula, limit or substituted
			// expression, and result.
			List<int> widths = new List<int>(new int[] { 65, 310, 260, 115 });

			if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column)
			{

				// The paragraph and figure opened here stay open across the branches. Both arms of
				// the EVNODOR-SD check below must close them, or the generated markup is unbalanced.
				sb.Append("<Paragraph KeepTogether=\"True\">");        // start paragraph
				sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");        // start figure

				// Declared outside the branches because both are used in later sections. imageKey
				// is only assigned in the sketch branch.
				List<string> row;
				string imageKey;
				// The same two literal type names are tested again for the sketch and its markers,
				// so all three checks must be kept in step.
				if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
				{
					// proof of EVNODOR anchorage
					WriteFLine(Resources.GeneralResource.RSProofTitle411, "Black", true, "", "14");
					WriteFLine("");

					double L1col = pos2report.ConstructiveSpec.ColReDs[Linear.mm];
					double Lw = pos2report.ConstructiveSpec.Dsw[Linear.mm];
					double Lsw2 = pos2report.ConstructiveSpec.SwShear[Linear.mm];
					// Minimum cover is the larger of 50 mm and three bar diameters. DA = 20 gives
					// 60 mm, and DA = 12 gives max(50, 36) = 50 mm.
					double LTeiler1 = Math.Max(50, 3 * results.VHSCCS.DA);

					WriteFLine(Resources.GeneralResource.RSValidationDesignRules);

					// The bend diameter is shown as 15·DA and checked against 10·DA. For DA = 20
					// that prints 300 against a minimum of 200.
					row = new List<string> { $"D{Subscript("br","",false)}", $"= {(15*results.VHSCCS.DA).ToString("#",invC)}", $"≥ min D ≥ 10Ød{Subscript("a", "", false)} = {(10 * results.VHSCCS.DA).ToString("#", invC)} mm", "" };
					tableinput.Add(row);

					// The value is formatted without invC, so its decimal separator follows the
					// current culture, while the DA rows use invC.
					row = new List<string> { $"d{Subscript("col,L", "", false)}", $"= {L1col.ToString("0.0")}", $"≥ min d{Subscript("col,L", "", false)} = {pos2report.EVNODORAnchor.DsLcol} mm", "" };
					tableinput.Add(row);

					row = new List<string> { $"d{Subscript("col,w", "", false)}", $"= {Lw.ToString("0.0")}", $"≥ min d{Subscript("col,w", "", false)} = {pos2report.EVNODORAnchor.Dswcol} mm", "" };
					tableinput.Add(row);

					// The 100 mm maximum spacing is fixed text, not computed.
					row = new List<string> { $"s{Subscript("col,w,hc", "", false)}", $"= {Lsw2.ToString("0.0")}", $"≤ max s{Subscript("col,w,hc", "", false)} = {"100"} mm", "" };
					tableinput.Add(row);
					
					row = new List<string> { $"c{Subscript("sc,col,Bieg", "", false)}", $"= {results.VCALPAR.CvEVNODOR.ToString("0.0")}", $"≥ min c{Subscript("sc,col,Bieg", "", false)}{Superscript("1)", "", false)} = {LTeiler1.ToString("#")} mm", "" };
					tableinput.Add(row);

					WriteTableBlock(4, "", null, tableinput, "", "", "", "", false, widths, null, "Center", "Left", "Left", "Center", null, null, false);
					tableinput.Clear();

					WriteFLine(Resources.GeneralResource.RSMinCnomSideDbr15);

					//  O v e r -LapPInG with Column Re
					double DA = results.VHSCCS.DA;
					WriteFLine(Resources.GeneralResource.RSOverlapInColumn);
					WriteFLine("");

					WriteFLine(Resources.GeneralResource.RSOverlapInColumnHint);
					// Steel stress is Zed over the provided area, shown in N/mm². Under double
					// division a zero area gives infinity or NaN instead of throwing.
					double sigmaSd = results.VHSCCS.Zed / results.VHSCCS.AsHSCvorh;
					// Required basic length is DA/4 · σsd/fbd. With DA = 20, σsd = 400 and fbd =
					// 2.7 this is 5 · 148.1 ≈ 740.7.
					double lb_over2 = DA /4 * (sigmaSd / results.VCALPAR.fbd);
					// Lower bound of the basic length. With DA = 20, fyd = 435 and fbd = 2.7: 0.3
					// · 5 · 161.1 ≈ 241.7, which beats 10·DA = 200.
					double lb_over3 = Math.Max(10 * DA, 0.3 * (DA / 4) * (results.VCALPAR.fyd / results.VCALPAR.fbd));
					double lb_over1 = Math.Max(lb_over3, lb_over2);
					// alpha6 is 1.4 for diameters below 16 and 2.0 from 16 upward.
					double alpha6 = DA < 16 ? 1.4 : 2.0;
					// Minimum lap is the largest of the alpha6-scaled term, 15·DA and 200. For DA
					// = 20: 483.3, 300 and 200 give 483.3.
					double altern4 = Math.Max(0.3 * alpha6 * (DA / 4) * (results.VCALPAR.fyd / results.VCALPAR.fbd), 15 * DA);
					altern4 = Math.Max(200, altern4);
					// Continuing the example, lb_over1 = max(241.7, 740.7) = 740.7. Times alpha6 =
					// 2.0 that is 1481.5, which exceeds 483.3, so the lap is 1481.5.
					double lb_over0 = Math.Max(alpha6 * lb_over1, altern4);
					// y adds DA and half the bend diameter (7.5·DA) to the lap: 20 + 150 + 1481.5
					// = 1651.5, printed with F0 as a whole number.
					double y = DA + 15 * DA / 2 + lb_over0;

					row = new List<string> { $"y", $"= d{Subscript("a", "", false)} + D{Subscript("br","",false)} / 2 + l{Subscript("0", "", false)}", "", $"= {y.ToString("F0",invC)} mm" };
					tableinput.Add(row);

					
					// alpha1 appears in the printed formula and is shown as 1.0, but it does not
					// enter the computation above.
					row = new List<string> { $"l{Subscript("0", "", false)}", $"= {SymbolCodes.aplha}{Subscript("1", "", false)} * {SymbolCodes.aplha}{Subscript("6", "", false)} * l{Subscript("bd", "", false)}", $"≥ l{Subscript("0,min", "", false)}", $"= {lb_over0.ToString("F0",invC)} mm" };
					tableinput.Add(row);

					row = new List<string> { $"l{Subscript("0,min", "", false)}", $"= max[0.3 * {SymbolCodes.aplha}{Subscript("1", "", false)} * {SymbolCodes.aplha}{Subscript("6", "", false)} * (d{Subscript("A", "", false)} / 4) * (f{Subscript("yd", "", false)} / f{Subscript("bd", "", false)}); 15 * d{Subscript("A", "", false)}; 200]", "", $"= {altern4.ToString("F0",invC)} mm" };
					tableinput.Add(row);

					row = new List<string> { $"{SymbolCodes.aplha}{Subscript("1","",false)}", "", "", "= 1.0" };
					tableinput.Add(row);

					row = new List<string> { $"{SymbolCodes.aplha}{Subscript("6","",false)}", "", "", $"= {alpha6.ToString("0.0", invC)}" };
					tableinput.Add(row);

					// Only lb_over2 is printed as lb,rqd. The intermediate maxima lb_over3 and
					// lb_over1 are not shown separately.
					row = new List<string> { $"l{Subscript("b,rqd", "", false)}", $"= (d{Subscript("a", "", false)} / 4) * ({SymbolCodes.sigma}{Subscript("sd", "", false)} / f{Subscript("bd", "", false)})", "", $"= {lb_over2.ToString("F0", invC)} mm" };
					tableinput.Add(row);

					row = new List<string> { $"{SymbolCodes.sigma}{Subscript("sd","",false)}", $"= Z{Subscript("Ed","",false)} / A{Subscript("s,sc,T","",false)}", "", $"= {sigmaSd.ToString("0.0", invC)} N/mm²" };
					tableinput.Add(row);

					WriteTableBlock(4, "", null, tableinput, "", "", "", "", false, widths, null, "Center", "Left", "Left", "Center", null, null, false);
					tableinput.Clear();

					WriteFLine(Resources.GeneralResource.RSColReOverLappingHint);
				}
				else if (results.VHSCCS.EVNODORType == "EVNODOR-SD" && pos2report.ConstructiveSpec.CorbelType != "M")
				{
					// This branch writes no table. The open figure is closed later in the matching
					// SD branch.
					WriteFLine(Resources.GeneralResource.RSProofTitle410_HSCHD, "Black", true, "", "14");
					WriteFLine("");

					WriteFLine(Resources.GeneralResource.RSProofHint410_HSCHD);
				}
				else
				{
					// proof of EVNODOR anchorage
					WriteFLine(Resources.GeneralResource.RSProofTitle410, "Black", true, "", "14");
					WriteFLine("");

					double Lc = pos2report.Geometry.Bcol[Linear.mm];
					double Hc = pos2report.Geometry.Hcol[Linear.mm];
					double L1col = pos2report.ConstructiveSpec.ColReDs[Linear.mm];
					double Lw = pos2report.ConstructiveSpec.Dsw[Linear.mm];
					double Lsw2 = pos2report.ConstructiveSpec.SwShear[Linear.mm];
					string conGrade = pos2report.ConstructiveSpec.Concrete;
					// Minimum column width and height are looked up by the concrete grade string
					// of the position.
					double minLc = pos2report.EVNODORAnchor.MinBcolDict[conGrade];
					double minHc = pos2report.EVNODORAnchor.MinHcolDict[conGrade];

					WriteFLine(Resources.GeneralResource.RSValidationDesignRules);

					// The column width is written with default formatting, unlike the fixed-format
					// rows.
					row = new List<string> { $"b{Subscript("col","",false)}", $"= {Lc}", $"≥ min b{Subscript("col", "", false)} = {minLc} mm", "" };
					tableinput.Add(row);

					row = new List<string> { $"h{Subscript("col","",false)}", $"= {Hc}", $"≥ min h{Subscript("col", "", false)} = {minHc} mm", "" };
					tableinput.Add(row);

					row = new List<string> { $"d{Subscript("col,L", "", false)}", $"= {L1col.ToString("0.0")}", $"≥ min d{Subscript("col,L", "", false)} = {pos2report.EVNODORAnchor.DsLcol} mm", "" };
					tableinput.Add(row);

					row = new List<string> { $"d{Subscript("col,w", "", false)}", $"= {Lw.ToString("0.0")}", $"≥ min d{Subscript("col,w", "", false)} = {pos2report.EVNODORAnchor.Dswcol} mm", "" };
					tableinput.Add(row);

					// Here the spacing prints with "#", while the first branch prints the same
					// value with "0.0".
					row = new List<string> { $"s{Subscript("col,w,hc", "", false)}", $"= {Lsw2.ToString("#")}", $"≤ max s{Subscript("col,w,hc", "", false)} = {"100"} mm", "" };
					tableinput.Add(row);

					WriteTableBlock(4, "", null, tableinput, "", "", "", "", false, widths, null, "Center", "Left", "Left", "Center", null, null, false);
					tableinput.Clear();
				}

				// This check runs for every type, SD included, and compares the comment text
				// exactly.
				if (results.VHSCACOL.Comment == "invalid column size for HBS-05-SG")
				{
					WriteFLine("");
					WriteFLine("<Span Foreground=\"Red\">" + Resources.GeneralResource.RSInvalidL1ColHcol + "</Span>");
				}
				else
				{
					WriteFLine("");
					WriteFLine(Resources.GeneralResource.RSProofHint411_0);

					row = new List<string> { $"Ø{Subscript("col,w", "", false)}", $"= {pos2report.ConstructiveSpec.Dsw[Linear.mm].ToString("#", invC)} mm", "", "≥ 8 mm" };
					tableinput.Add(row);
					// The usable height starts at Hc and shrinks for each edge distance that lies
					// between 0 and CvBst. Hc 400, CvBst 50 and L1col 30 give 380; a negative
					// L2col is skipped.
					double testHc = pos2report.Geometry.Hc[Linear.mm];
					if (pos2report.Geometry.L1col[Linear.mm] >= 0.0 && pos2report.Geometry.L1col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
					{
						testHc -= (pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L1col[Linear.mm]);
					}
					if (pos2report.Geometry.L2col[Linear.mm] >= 0.0 && pos2report.Geometry.L2col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
					{
						testHc -= (pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L2col[Linear.mm]);
					}
					// When Item1 of the extra column reinforcement is positive, the provided
					// stirrup count is forced to 0 and its formula cells stay blank.
					var addREInCol = GetAdditionalColRe(results);
					// Provided count is floored and required count is ceilinged. With height 380,
					// Sw 150 and SwShear 100: floor(3.53) = 3 provided, ceil(4.8) = 5 required.
					int nswrq = addREInCol.Item1 > 0 ? 0 : (int)Math.Floor(testHc / pos2report.ConstructiveSpec.Sw[Linear.mm] + 1.0);
					int nshq = (int)Math.Ceiling(testHc / pos2report.ConstructiveSpec.SwShear[Linear.mm] + 1.0);
					int nswh = pos2report.Results.VSC.nSwerfH;
					// Extra stirrups cover whatever the provided and head stirrups leave short.
					// With nswh = 1: max(3 + 1, 5) = 5, so nextra = 1.
					int n = Math.Max(nswrq + nswh, nshq);
					int nextra = n - nswrq - nswh;
					int nextraouput = nextra > 0 ? nextra : 0;
					// The printed substitution uses the unreduced Hc, so it can differ from the
					// count computed from the reduced height.
					row = new List<string> { $"n{Subscript("col,w,rqd","",false)}", $"= h{Subscript("c","",false)} / s{Subscript("col,w,hc","",false)} + 1", $"= {pos2report.Geometry.Hc[Linear.mm].ToString("#",invC)} / {pos2report.ConstructiveSpec.SwShear[Linear.mm].ToString("#",invC)} + 1", $"= {nshq}" };
					tableinput.Add(row);

					row = new List<string> { $"n{Subscript("col,w,prov", "", false)}", addREInCol.Item1 > 0 ? "" : $"= h{Subscript("c", "", false)} / s{Subscript("col,w", "", false)} + 1", addREInCol.Item1 > 0 ? "" : $"= {pos2report.Geometry.Hc[Linear.mm].ToString("#", invC)} / {pos2report.ConstructiveSpec.Sw[Linear.mm].ToString("#", invC)} + 1", $"= {nswrq}" };
					tableinput.Add(row);

					row = new List<string> { $"n{Subscript("sw,c,h","",false)}", $"= ({Resources.GeneralResource.RSStirrupCol2})", "", $"= {nswh}" };
					tableinput.Add(row);

					// The extra row only appears when at least one additional stirrup is needed.
					if (nextraouput > 0)
					{					
					row = new List<string> { $"n{Subscript("col,w,extra", "", false)}", $"= max [n{Subscript("col,w,rqd", "", false)} - n{Subscript("col,w,prov", "", false)} - n{Subscript("sw,c,h", "", false)}; 0]", "", $"= {nextraouput}" };
					tableinput.Add(row);
					}
					WriteTableBlock(4, "", null, tableinput, "", "", "", "", false, widths, null, "Center", "Left", "Left", "Center", null, null, false);
					tableinput.Clear();
				}


				// EVNODOR-SD without corbel type M gets no sketch. The figure is closed directly here
				// and the U-stirrup section is skipped.
				if (results.VHSCCS.EVNODORType == "EVNODOR-SD" && pos2report.ConstructiveSpec.CorbelType != "M")
				{
					sb.Append("</Figure>");        // end figure
					sb.Append("</Paragraph>");        // end paragraph
				}
				else
				{
					// The first sketch is the default. The two overlap types switch to the second
					// sketch and also get an extra hint line.
					imageKey = "pack://application:,,,/EVNODOR.Windows.Controls;component/Images/EVNODOR-Skizze1.PNG";
					// EVNODOR-H-G and HBS-05-SG use the second sketch and two numbered markers. All
					// other types use the first sketch with one marker.
					if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
					{
						imageKey = "pack://application:,,,/EVNODOR.Windows.Controls;component/Images/EVNODOR-Skizze2.PNG";
						WriteFLine(Resources.GeneralResource.RSProofHint410_2);
					}

					// A one-row, two-cell table puts the hint text on the left and the image on
					// the right inside the still-open figure.
					sb.Append("<Table>");		// start outer table
					sb.Append("<TableRowGroup>");

					sb.Append("<TableRow>");
					sb.Append("<TableCell>");

					if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
					{
						// The circled digits fill the placeholders of the resource strings, so the
						// marker count must match the chosen sketch.
						WriteFLine(string.Format(Resources.GeneralResource.RSProofHint410_3, "①", "②"), "Left");
						WriteFLine(Resources.GeneralResource.RSProofHint410_4, "Left");
					}
					else
					{
						WriteFLine(string.Format(Resources.GeneralResource.RSProofHint410_1, "①"), "Left");
						WriteFLine(Resources.GeneralResource.RSProofHint410_5, "Left");
					}

					sb.Append("</TableCell>");
					sb.Append("<TableCell>");

					sb.Append("<BlockUIContainer>");
					// The image is embedded at 300 × 300 from a pack URI in the controls assembly.
					sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>", imageKey, 300, 300));
					sb.Append("</BlockUIContainer>");

					sb.Append("</TableCell>");
					sb.Append("</TableRow>");

					sb.Append("</TableRowGroup>");
					sb.Append("</Table>");// end outer table
					// These close the figure and paragraph opened at the start of the Column
					// block.
					sb.Append("</Figure>");        // end figure
					sb.Append("</Paragraph>");        // end paragraph

					// 25.28 additional U Stirrup in Column
					#region 25.28
					if (results.VCALPAR.IsColumnHeadConnection == true)
					{
						// The head-connection part opens its own paragraph and figure and closes
						// both within this block.
						sb.Append("<Paragraph KeepTogether=\"True\">");        // start paragraph
						sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");        // start figure

						WriteFLine(Resources.GeneralResource.RSUStirrupColHead, "Black", true, "", "14");
						WriteFLine("");

						// The bend diameter label is 7d above a 16 mm diameter and 4d otherwise:
						// Ø20 gives 7d, Ø16 gives 4d.
						string bendDiameterLabel = results.VUSD.StirrupU1_Ds > 16 ? "7d" : "4d";
						WriteFLine(Resources.GeneralResource.RSUStirrupHint1);
						WriteFLine("");
						WriteFLine($"- {Resources.GeneralResource.RSVerUBar}: Ø{results.VUSD.StirrupU1_Ds} / {results.VUSD.StirrupU1_Count} {Resources.GeneralResource.RSPiece} (D = {bendDiameterLabel})");
						WriteFLine("");

						// The label is recomputed because the second U-stirrup may have a
						// different diameter.
						bendDiameterLabel = results.VUSD.StirrupU2_Ds > 16 ? "7d" : "4d";
						WriteFLine(Resources.GeneralResource.RSUStirrupHint2);
						WriteFLine("");
						WriteFLine($"- {Resources.GeneralResource.RSVerUBar}: Ø{results.VUSD.StirrupU2_Ds} / {results.VUSD.StirrupU2_Count} {Resources.GeneralResource.RSPiece} (D = {bendDiameterLabel})");

						sb.Append("</Figure>");        // end figure
						sb.Append("</Paragraph>");        // end paragraph
					}
								#endregion
				}
			}
		}
	}
}
