/*
 * Builds report sections as XAML FlowDocument markup appended to the shared StringBuilder sb,
 * reading input from the pos2report field and from the IResults passed in. DetailReportETA and
 * DetailReport each open the document with InitFlowDocument, call the section writers in a fixed
 * order, write a pass/fail banner, close with ExitFlowDocument and return the text of sb. Each
 * section writer wraps its content in a KeepTogether Paragraph holding a Figure, and derives its
 * image file names from Geometry.ImagePath by replacing ".png" with a view suffix.
 * ExportGeometryGroup writes a WPF geometry tree to XML, and SetUnderline underlines a
 * FormattedText.
 */
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

namespace EVNODOR.ViewModel
{
  public partial class ReportGenerator : ResultViewModelBase
  {
    /// <summary>
    /// Writes the sketch section: a heading, the top and left sketches side by side at 300 x 300,
    /// then hint lines chosen by application type, head connection and anchor type. The image names
    /// come from ImagePath with every ".png" replaced, so "a.png" becomes "a_Top.png" and
    /// "a_Left.png".
    /// </summary>
    private void AddReinforcementSketch(IResults results)
    {
      // Every section in this file uses this Paragraph plus Figure wrapper, and the two closing
      // tags at the end of the method must match these openings or the markup will not parse.
      this.sb.Append("<Paragraph KeepTogether=\"True\">");
      this.sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
      this.WriteFLine(GeneralResource.RSReSketch, "Black", true, "", "14", false);
      string imagePath1 = this.pos2report.Geometry.ImagePath;
      string newValue = imagePath1.Replace(".png", "_Top.png");
      string imagePath2 = this.pos2report.Geometry.ImagePath;
      string str1 = imagePath2.Replace(".png", "_Left.png");
      this.sb.Append("<Table>");
      this.sb.Append("<TableRowGroup>");
      this.sb.Append("<TableRow>");
      this.sb.Append("<TableCell>");
      this.sb.Append("<BlockUIContainer>");
      this.sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>", (object) newValue, (object) 300, (object) 300));
      this.sb.Append("</BlockUIContainer>");
      this.sb.Append("</TableCell>");
      this.sb.Append("<TableCell>");
      this.sb.Append("<BlockUIContainer>");
      this.sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>", (object) str1, (object) 300, (object) 300));
      this.sb.Append("</BlockUIContainer>");
      this.sb.Append("</TableCell>");
      this.sb.Append("</TableRow>");
      this.sb.Append("</TableRowGroup>");
      this.sb.Append("</Table>");
      // The column wording is the default; only Beam and Floor switch the word placed into the
      // RSHintReSketch text.
      string str2 = GeneralResource.RSColumnDesign;
      if (this.pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam)
        str2 = GeneralResource.RSBeamDesign;
      else if (this.pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Floor)
        str2 = GeneralResource.RSSlabDesign;
      this.WriteFLine(string.Format(GeneralResource.RSHintReSketch, (object) str2), "black", false, "", "", true);
      // This extra hint appears only for a column head connection on a single corbel.
      if (results.VCALPAR.IsColumnHeadConnection && !this.pos2report.ConstructiveSpec.IsDoubleCorbel)
        this.WriteFLine(GeneralResource.RSHintReSketch1, "black", false, "", "", true);
      // The two bent types tested here are the same pair that AddProductList treats as bent bars.
      if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
        this.WriteFLine(GeneralResource.RSHintReSketch2, "black", false, "", "", true);
      // Uses the one-argument WriteFLine overload, so this hint takes that overload's default
      // styling.
      if (results.VHSCCS.EVNODORType == "EVNODOR-SD" && this.pos2report.ConstructiveSpec.CorbelType != "M")
        this.WriteFLine(GeneralResource.RSHSCHDHint);
      this.sb.Append("</Figure>");
      this.sb.Append("</Paragraph>");
    }

    /// <summary>
    /// Matches the type string exactly and case-sensitively; an unknown or empty type yields an
    /// empty description, so the product row still prints with a blank cell.
    /// </summary>
    private string GetAnchorBarDescription(string type)
    {
      switch (type)
      {
        case "EVNODOR-HD":
          return GeneralResource.RSDescHSCHD;
        case "EVNODOR-H":
          return GeneralResource.RSDescHSCH;
        case "EVNODOR-A":
          return GeneralResource.RSDescHSCA;
        case "EVNODOR-SD":
          return GeneralResource.RSDescHSCSD;
        case "EVNODOR-S":
          return GeneralResource.RSDescHSCS;
        case "HBS-05-SG":
          return GeneralResource.RSDescHBS05SG;
        case "EVNODOR-H-G":
          return GeneralResource.RSDescHSCHG;
        default:
          return "";
      }
    }

    /// <summary>
    /// An unknown type or diameter returns an empty order number rather than failing, so the
    /// product row is still printed with a blank cell. Type "HBS-05-SG" has one number whatever the
    /// diameter, and "EVNODOR-H-G" has none.
    /// </summary>
    private string GetAnchorBarOrderNo(string type, int D)
    {
      switch (type)
      {
        case "EVNODOR-HD":
          switch (D)
          {
            case 12:
              return "0060.200";
            case 14:
              return "0060.240";
            case 16:
              return "0060.210";
            case 20:
              return "0060.220";
            case 25:
              return "0060.230";
            default:
              return "";
          }
        case "EVNODOR-H":
          switch (D)
          {
            case 12:
              return "0060.100";
            case 14:
              return "0060.140";
            case 16:
              return "0060.110";
            case 20:
              return "0060.120";
            case 25:
              return "0060.130";
            default:
              return "";
          }
        case "EVNODOR-A":
          switch (D)
          {
            case 12:
              return "0060.400";
            case 14:
              return "0060.440";
            case 16:
              return "0060.410";
            case 20:
              return "0060.420";
            case 25:
              return "0060.430";
            default:
              return "";
          }
        case "EVNODOR-SD":
          switch (D)
          {
            case 12:
              return "0060.500";
            case 14:
              return "0060.540";
            case 16:
              return "0060.510";
            case 20:
              return "0060.520";
            case 25:
              return "0060.530";
            default:
              return "";
          }
        case "EVNODOR-S":
          switch (D)
          {
            case 12:
              return "0060.300";
            case 14:
              return "0060.340";
            case 16:
              return "0060.310";
            case 20:
              return "0060.320";
            case 25:
              return "0060.330";
            default:
              return "";
          }
        case "HBS-05-SG":
          return "0053.220";
        case "EVNODOR-H-G":
          return "";
        default:
          return "";
      }
    }

    /// <summary>
    /// Builds the product table row by row with five columns (position, count, order number, item
    /// name, description): row 1 always, row 1a for a second layer of bent bars, row 2 for a second
    /// anchor type, row 3 for the bearing and row 4 for a formwork accessory, then writes it with
    /// one WriteTableBlock call.
    /// </summary>
    private void AddProductList(IResults results)
    {
      this.sb.Append("<Paragraph KeepTogether=\"True\">");
      this.sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
      this.WriteFLine(GeneralResource.RSProductOverview, "Black", true, "", "14", false);
      List<string> heads = new List<string>()
      {
        GeneralResource.RSPos,
        GeneralResource.RSCount,
        GeneralResource.OrderNo,
        GeneralResource.RSItemName,
        GeneralResource.RSDescription
      };
      // The planned bar count feeds row 1 and is the base for the counts in rows 2 and 4.
      int nhSCvorh1 = results.VHSCCS.nHSCvorh;
      // The multiplier is 2 only when a second anchor type exists and the corbel is double,
      // otherwise 1; with 4 bars on a double corbel, rows 2 and 4 show 8.
      int num1 = !(results.VHSCCS.EVNODORType2 != "") || !this.pos2report.ConstructiveSpec.IsDoubleCorbel ? 1 : 2;
      // flag marks the two bent types, which are described by x and y dimensions and a bend
      // diameter instead of a length, and which get a footnote under the table.
      bool flag = results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG";
      // The bend diameter is 15 times DA, so DA = 16 prints D = 240mm; the superscript "1)" ties
      // the y value to the footnote written after the table.
      string str1 = flag ? string.Format("{0}-{1}, x = {2:F0} mm, y{3} ≥ {4:F0} mm D = {5}mm 90°", (object) results.VHSCCS.EVNODORType, (object) results.VHSCCS.DA, (object) results.VHSCCS.XHSCBG, (object) this.Superscript("1)", "", false), (object) results.VHSCCS.YHSCBG, (object) (results.VHSCCS.DA * 15.0)) : string.Format("{0}-{1}, L = {2:F0} mm", (object) results.VHSCCS.EVNODORType, (object) results.VHSCCS.DA, (object) results.VHSCCS.L_EVNODOR);
      bool isBeamOrSlab = this.pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || this.pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Floor;
      // For beams and slabs the name is replaced by a length placeholder "...", whatever the type.
      if (isBeamOrSlab)
        str1 = string.Format("{0}-{1}, L = ... mm", (object) results.VHSCCS.EVNODORType, (object) results.VHSCCS.DA);
      int nhSC1 = results.VCD.nEVNODOR1;
      int nhsc2 = results.VCD.nEVNODOR2;
      List<List<string>> strsList = new List<List<string>>();
      // Row 1 counts the first-layer bars only for two layers of a bent type, otherwise the
      // planned count. The "#" format prints nothing for zero, and DA is truncated to int for the
      // order number lookup, so 12.0 becomes 12.
      List<string> stringList1 = new List<string>()
      {
        "1",
        results.VHSCCS.nLayer == 2 & flag ? nhSC1.ToString("#") : nhSCvorh1.ToString("#"),
        this.GetAnchorBarOrderNo(results.VHSCCS.EVNODORType, (int) results.VHSCCS.DA),
        str1,
        this.GetAnchorBarDescription(results.VHSCCS.EVNODORType)
      };
      strsList.Add(stringList1);
      // The second layer sits one bar diameter further in: with XHSCBG = 300, YHSCBG = 200 and DA
      // = 16, row 1a prints x = 284 mm and y ≥ 216 mm, counted from the second-layer bar number.
      if (flag && results.VHSCCS.nLayer == 2)
      {
        string str2 = string.Format("{0}-{1}, x = {2:F0} mm, y{3} ≥ {4:F0} mm D = {5}mm 90°", (object) results.VHSCCS.EVNODORType, (object) results.VHSCCS.DA, (object) (results.VHSCCS.XHSCBG - results.VHSCCS.DA), (object) this.Superscript("1)", "", false), (object) (results.VHSCCS.YHSCBG + results.VHSCCS.DA), (object) (results.VHSCCS.DA * 15.0));
        List<string> stringList2 = new List<string>()
        {
          "1a",
          nhsc2.ToString("#"),
          this.GetAnchorBarOrderNo(results.VHSCCS.EVNODORType, (int) results.VHSCCS.DA),
          str2,
          this.GetAnchorBarDescription(results.VHSCCS.EVNODORType)
        };
        strsList.Add(stringList2);
      }
      // The second anchor type reuses the first type's diameter DA, but takes its own length
      // L_EVNODOR_2.
      if (results.VHSCCS.EVNODORType2 != "")
      {
        List<string> stringList3 = new List<string>()
        {
          "2",
          (nhSCvorh1 * num1).ToString("#"),
          this.GetAnchorBarOrderNo(results.VHSCCS.EVNODORType2, (int) results.VHSCCS.DA),
          string.Format("{0}-{1}, L = {2:F0} mm", (object) results.VHSCCS.EVNODORType2, (object) results.VHSCCS.DA, (object) results.VHSCCS.L_EVNODOR_2),
          this.GetAnchorBarDescription(results.VHSCCS.EVNODORType2)
        };
        strsList.Add(stringList3);
      }
      // The bearing row has no order number; its count is 2 for a double corbel, and its size is
      // A_L, B_L and D_L in millimetres, formatted with invC.
      List<string> stringList4 = new List<string>()
      {
        "3",
        this.pos2report.ConstructiveSpec.IsDoubleCorbel ? "2" : "1",
        "",
        string.Format(GeneralResource.RSBearingSampleCorbel, (object) this.pos2report.Geometry.A_L[Linear.mm].ToString("F0", (IFormatProvider) this.invC), (object) this.pos2report.Geometry.B_L[Linear.mm].ToString("F0", (IFormatProvider) this.invC), (object) this.pos2report.Geometry.D_L[Linear.mm].ToString("F0", (IFormatProvider) this.invC)),
        GeneralResource.RSBearingDescCorbel
      };
      // Because & binds tighter than ||, this reads (elastomer bearing and beam or slab) or
      // corbel: corbels always list the bearing, beams and slabs only when the elastomer bearing
      // is used.
      if (this.pos2report.ConstructiveSpec.UseElastomerlager & isBeamOrSlab || this.pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel)
        strsList.Add(stringList4);
      // Row 4 is skipped when no accessory is chosen or the corbel type is "M"; its count uses the
      // same multiplier as row 2.
      if (results.VHSCCS.FormworkAccessories != EFormworkAccessories.Unused && this.pos2report.ConstructiveSpec.CorbelType != "M")
      {
        string str3 = "";
        string str4 = "";
        string str5 = "";
        // Box sets an order number only for DA 12, 14, 16 and 20, and Cross only for 12, 16 and
        // 20, so other diameters leave that cell empty. Cross uses D=55mm at DA 20 and D=40mm
        // otherwise, and the third case has one order number for every diameter. An enum value
        // outside these three leaves all three strings empty.
        switch (results.VHSCCS.FormworkAccessories)
        {
          case EFormworkAccessories.Box:
            str3 = string.Format("{0} 3905, HBS-05-{1}, D=60mm, H=10mm", (object) GeneralResource.RSFA3905, (object) results.VHSCCS.DA);
            switch (results.VHSCCS.DA)
            {
              case 12.0:
                str4 = "3000021643";
                break;
              case 14.0:
                str4 = "3000021644";
                break;
              case 16.0:
                str4 = "3000021645";
                break;
              case 20.0:
                str4 = "3000021646";
                break;
            }
            str5 = GeneralResource.RSDescFA3905;
            break;
          case EFormworkAccessories.Cross:
            str3 = results.VHSCCS.DA != 20.0 ? string.Format("{0} 6365, Ø{1}mm, D=40mm, H=12mm", (object) GeneralResource.RSFA6365, (object) results.VHSCCS.DA) : string.Format("{0} 6365, Ø{1}mm, D=55mm, H=12mm", (object) GeneralResource.RSFA6365, (object) results.VHSCCS.DA);
            switch (results.VHSCCS.DA)
            {
              case 12.0:
                str4 = "1000201451";
                break;
              case 16.0:
                str4 = "1000201451";
                break;
              case 20.0:
                str4 = "1000201451";
                break;
            }
            str5 = GeneralResource.RSDescFA6365;
            break;
          case EFormworkAccessories.EVNODOR:
            str3 = string.Format("{0} 3916, HBS-05-{1}, D=75mm, H=9mm", (object) GeneralResource.RSFA3916, (object) results.VHSCCS.DA);
            str4 = "1000201117";
            str5 = GeneralResource.RSDescFA3916;
            break;
        }
        List<string> stringList5 = new List<string>()
        {
          "4",
          (nhSCvorh1 * num1).ToString("#"),
          str4,
          str3,
          str5
        };
        strsList.Add(stringList5);
      }
      // Column widths match the five headers in order and total 700.
      List<int> widths1 = new List<int>() { 50, 50, 100, 250, 250 };
      this.WriteTableBlock(5, "", heads, strsList, "", "", "", "Black", true, widths1, (List<List<int>>) null, "Center", "Center", "Left", "Center", (List<string>) null, (List<int>) null, false);
      // The footnote explaining the superscript "1)" is written only for the bent types.
      if (flag)
        this.WriteFLine(this.Superscript("1)", "", false) + GeneralResource.RSHintYDimension);
      this.sb.Append("</Figure>");
      this.sb.Append("</Paragraph>");
    }

    /// <summary>
    /// Writes the installation section: head alignment, a table of covers, a table of depth,
    /// overlap and bar spacing, and the _TD and _LD detail images with their view titles.
    /// </summary>
    private void AddInstallDetails(IResults results)
    {
      this.sb.Append("<Paragraph KeepTogether=\"True\">");
      this.sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
      this.WriteFLine(GeneralResource.RSAnchorHeadDetail, "Black", true, "", "14", false);
      string headColor1 = "Black";
      string borderColor1 = "Black";
      List<List<string>> list1 = new List<List<string>>();
      // Only "V" selects the vertical text; any other value, including empty, prints the
      // horizontal one.
      string str1 = results.VHSCCS.EVNODORHead == "V" ? GeneralResource.RSAlignHeadVer : GeneralResource.RSAlignHeadHor;
      List<string> stringList1 = new List<string>() { GeneralResource.RSAlignHead, "", str1 };
      list1.Add(stringList1);
      List<int> widths2 = new List<int>() { 150, 150 };
      // The one list is reused for each table and cleared after each WriteTableBlock, so rows from
      // one table never carry into the next.
      this.WriteTableBlock(3, "", (List<string>) null, list1, (string) null, (string) null, headColor1, borderColor1, false, widths2, (List<List<int>>) null, "Left", "Left", "Left", "Center", (List<string>) null, (List<int>) null, false);
      list1.Clear();
      double dA = this.Pos2Report.Results.VHSCCS.DA;
      this.WriteFTextBlock(GeneralResource.RSHSCPlacement, (List<string>) null, false);
      // The five covers are printed with one decimal using the current culture, in the order of
      // the headers built below.
      List<string> stringList2 = new List<string>()
      {
        results.VCALPAR.CvBst.ToString("0.0"),
        results.VCALPAR.CvEVNODOR.ToString("0.0"),
        results.VCALPAR.CvEVNODORKopf.ToString("0.0"),
        results.VCALPAR.CvEVNODOR_o.ToString("0.0"),
        results.VCALPAR.CvEVNODORKopf_o.ToString("0.0")
      };
      list1.Add(stringList2);
      List<int> widths4 = new List<int>() { 150, 150, 150, 150, 150 };
      List<string> heads = new List<string>()
      {
        "C" + this.Subscript("v", "", false) + " [mm]",
        "C" + this.Subscript("nom,EVNODOR,side", "", false) + " [mm]",
        "C" + this.Subscript("nom,EVNODORHead,side", "", false) + " [mm]",
        "C" + this.Subscript("nom,EVNODOR,top", "", false) + " [mm]",
        "C" + this.Subscript("1", "", false) + " [mm]"
      };
      this.WriteTableBlock(5, "", heads, list1, (string) null, (string) null, headColor1, borderColor1, false, widths4, (List<List<int>>) null, "Left", "Left", "Left", "Center", (List<string>) null, (List<int>) null, false);
      list1.Clear();
      int nhSC1 = this.Pos2Report.Results.VCD.nEVNODOR1;
      int nhsc2 = this.Pos2Report.Results.VCD.nEVNODOR2;
      // Spacing is the clear width left after both side covers and one bar diameter, shared by the
      // gaps between bars in a layer. With Bc = 400, CvEVNODOR = 40 and dA = 20 over 5 bars, that is
      // (400 - 80 - 20) / 4 = 75.0 mm.
      double num1 = (this.Bc - 2.0 * results.VCALPAR.CvEVNODOR - dA) / (double) (nhSC1 - 1);
      // The second-layer spacing uses the same clear width over its own bar count; it is shown
      // only when that count exceeds 1, otherwise the cell reads "-".
      double num2 = (this.Bc - 2.0 * results.VCALPAR.CvEVNODOR - dA) / (double) (nhsc2 - 1);
      // The last cell, E_EVNODOR + G_EVNODOR − headL, is filled only with a second layer and a
      // corbel type other than "M"; with E = 100, G = 50 and headL = 30 it prints 120.0. The
      // header below uses the same test, so the column stays blank otherwise.
      List<string> stringList3 = new List<string>()
      {
        results.VCALPAR.d1.ToString("0.0"),
        results.VHSCAC.Ue.ToString("0.0"),
        num1.ToString("0.0"),
        nhsc2 <= 1 ? "-" : num2.ToString("0.0"),
        nhsc2 <= 1 || !(this.pos2report.ConstructiveSpec.CorbelType != "M") ? "" : (this.pos2report.EVNODORAnchor.E_EVNODOR + this.pos2report.EVNODORAnchor.G_EVNODOR - results.VCALPAR.headL).ToString("0.0")
      };
      list1.Add(stringList3);
      List<string> heads1 = new List<string>()
      {
        "d" + this.Subscript("1", "", false) + " [mm]",
        "Ü" + this.Subscript("prov", "", false) + " [mm]",
        "S" + this.Subscript("EVNODOR,La1", "", false) + " [mm]",
        "S" + this.Subscript("EVNODOR,La2", "", false) + " [mm]",
        nhsc2 <= 1 || !(this.pos2report.ConstructiveSpec.CorbelType != "M") ? "" : "e" + this.Subscript("EVNODOR", "", false) + " [mm]"
      };
      this.WriteTableBlock(5, "", heads1, list1, (string) null, (string) null, headColor1, borderColor1, false, widths4, (List<List<int>>) null, "Left", "Left", "Left", "Center", (List<string>) null, (List<int>) null, false);
      list1.Clear();
      // The detail images take the "_TD" and "_LD" suffixes and sit under a header row titled top
      // view and left view.
      string imagePath1 = this.pos2report.Geometry.ImagePath;
      string newValue = imagePath1.Replace(".png", "_TD.png");
      string imagePath2 = this.pos2report.Geometry.ImagePath;
      string str2 = imagePath2.Replace(".png", "_LD.png");
      this.sb.Append("<Table>");
      this.sb.Append("<TableRowGroup>");
      this.sb.Append("<TableRow>");
      this.sb.Append("<TableCell>");
      this.sb.Append("<Paragraph TextAlignment=\"Left\">");
      this.sb.Append("<Underline><Bold>");
      this.sb.Append(GeneralResource.RSTopView);
      this.sb.Append("</Bold></Underline>");
      this.sb.Append("</Paragraph>");
      this.sb.Append("</TableCell>");
      this.sb.Append("<TableCell>");
      this.sb.Append("<Paragraph TextAlignment=\"Left\">");
      this.sb.Append("<Underline><Bold>");
      this.sb.Append(GeneralResource.RSLeftView);
      this.sb.Append("</Bold></Underline>");
      this.sb.Append("</Paragraph>");
      this.sb.Append("</TableCell>");
      this.sb.Append("</TableRow>");
      this.sb.Append("<TableRow>");
      this.sb.Append("<TableCell>");
      this.sb.Append("<BlockUIContainer>");
      this.sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>", (object) newValue, (object) 300, (object) 300));
      this.sb.Append("</BlockUIContainer>");
      this.sb.Append("</TableCell>");
      this.sb.Append("<TableCell>");
      this.sb.Append("<BlockUIContainer>");
      this.sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>", (object) str2, (object) 300, (object) 300));
      this.sb.Append("</BlockUIContainer>");
      this.sb.Append("</TableCell>");
      this.sb.Append("</TableRow>");
      this.sb.Append("</TableRowGroup>");
      this.sb.Append("</Table>");
      this.sb.Append("</Figure>");
      this.sb.Append("</Paragraph>");
    }

    /// <summary>
    /// Builds the full report and returns its markup, or an empty string when there is no position
    /// or no results. Corbels get the corbel and column reinforcement sections and other types the
    /// beam and slab section; after the sketch, product list and install details, an empty Section
    /// with BreakPageBefore forces a new page, and proof details follow only when bFull is set.
    /// </summary>
    public string DetailReportETA()
    {
      IResults results = this.pos2report?.Results;
      if (results == null)
        return string.Empty;
      this.InitFlowDocument("Arial", "12", "650");
      string text = GeneralResource.RSReportTitle;
      if (this.pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam)
        text = GeneralResource.RSReportTitleBeam;
      else if (this.pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Floor)
        text = GeneralResource.RSReportTitleSlab;
      this.WriteFLine();
      this.WriteFLine(text, "Black", true, "", "16", false);
      this.WriteFLine(GeneralResource.RSHintLines1);
      this.DalnonoStudConnectDesc();
      this.AddInputsToReport(results);
      if (this.pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel)
      {
        this.AddReinforcementCorbel(results);
        this.AddColumnReinforcementOverCorbelHeight(results);
      }
      else
        this.AddReinforcementBeamSlab(results);
      this.AddReinforcementSketch(results);
      this.AddProductList(results);
      this.AddInstallDetails(results);
      this.sb.Append("<Section BreakPageBefore=\"true\">");
      this.sb.Append("</Section>");
      if (this.bFull)
        this.AddProofDetailsToReport(results);
      this.ResumeOfProofText(results);
      // The red banner shows when the calculation failed, when Ac_z0 lies outside 0.4 to 2.0, or
      // when B_L in mm is below BL_min; Ac_z0 = 2.1 gives red even with IsFailed false.
      // DetailReport repeats this test, so both must change together.
      if (this.pos2report.Results.IsFailed || this.pos2report.Results.VHSCCS.Ac_z0 < 0.4 || this.pos2report.Results.VHSCCS.Ac_z0 > 2.0 || this.pos2report.Geometry.B_L[Linear.mm] < results.VHSCCS.BL_min)
        this.WriteFLine(GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true, "Center", "16", false);
      else
        this.WriteFLine(GeneralResource.ProofsAreSuccessful, "Green", true, "Center", "16", false);
      // ExitFlowDocument must run before sb is read, so that the returned markup is complete.
      this.ExitFlowDocument();
      return this.sb.ToString();
    }

    /// <summary>
    /// Builds the shorter report: a title table with the calculation title beside the logo, the
    /// inputs, the anchor selection and the proofs, each block after the inputs starting a new
    /// page, ending with the same pass/fail banner as DetailReportETA.
    /// </summary>
    public string DetailReport()
    {
      IResults results = this.pos2report?.Results;
      if (results == null)
        return string.Empty;
      this.InitFlowDocument("Arial", "12", "650");
      this.WriteFLine();
      this.WriteFLine(GeneralResource.RSReportTitle, "Black", true, "", "16", false);
      this.sb.Append("<Table>");
      this.sb.Append("<Table.Columns>");
      this.sb.Append("<TableColumn Width=\"550\"/>");
      this.sb.Append("<TableColumn Width=\"100\"/>");
      this.sb.Append("<TableColumn Width=\"100\"/>");
      this.sb.Append("</Table.Columns>");
      this.sb.Append("<TableRowGroup>");
      this.sb.Append("<TableRow>");
      this.sb.Append("<TableCell>");
      this.WriteFLine(GeneralResource.RSCalcTitle, "Black", true, "", "12", false);
      this.sb.Append("</TableCell>");
      this.sb.Append("<TableCell>");
      this.sb.Append("<BlockUIContainer>");
      // The logo is loaded as a pack resource from the EVNODOR.Windows assembly, so that assembly must
      // be loaded when the document is parsed.
      this.sb.Append(string.Format("<Image Source=\"pack://application:,,,/EVNODOR.Windows;component/Images/EVNODOR_1973.png\" Width=\"{0}\" Height=\"{1}\" HorizontalAlignment=\"Left\"  VerticalAlignment=\"Top\" Margin=\"10,0\"/>", (object) 100, (object) 50));
      this.sb.Append("</BlockUIContainer>");
      this.sb.Append("</TableCell>");
      this.sb.Append("</TableRow>");
      this.sb.Append("</TableRowGroup>");
      this.sb.Append("</Table>");
      this.AddInputsToReport(results);
      this.sb.Append("<Section BreakPageBefore=\"true\">");
      this.sb.Append("</Section>");
      this.AddEVNODORSelectionText(results);
      this.sb.Append("<Section BreakPageBefore=\"true\">");
      this.sb.Append("</Section>");
      if (this.bFull)
        this.AddProofDetailsToReport(results);
      this.ResumeOfProofText(results);
      if (this.pos2report.Results.IsFailed || this.pos2report.Results.VHSCCS.Ac_z0 < 0.4 || this.pos2report.Results.VHSCCS.Ac_z0 > 2.0 || this.pos2report.Geometry.B_L[Linear.mm] < results.VHSCCS.BL_min)
        this.WriteFLine(GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true, "Center", "16", false);
      else
        this.WriteFLine(GeneralResource.ProofsAreSuccessful, "Green", true, "Center", "16", false);
      this.ExitFlowDocument();
      return this.sb.ToString();
    }

    /// <summary>
    /// Writes a GeometryGroup element into xParent and fills it from the children: nested groups
    /// recurse into the new element, and each PathGeometry becomes an element whose Figures
    /// attribute joins its figures with spaces. Other geometry kinds are skipped. The format info
    /// fixes "." as the decimal separator, whatever the current culture.
    /// </summary>
    protected void ExportGeometryGroup(
      XElement xParent,
      System.Windows.Media.GeometryGroup geometryGroup)
    {
      NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
      numberFormatInfo.NumberDecimalSeparator = ".";
      XElement content = new XElement((XName) "GeometryGroup");
      xParent.Add((object) content);
      foreach (System.Windows.Media.Geometry child in geometryGroup.Children)
      {
        if (child is System.Windows.Media.GeometryGroup)
          this.ExportGeometryGroup(content, child as System.Windows.Media.GeometryGroup);
        else if (child is PathGeometry)
        {
          StringBuilder stringBuilder = new StringBuilder();
          foreach (System.Windows.Media.PathFigure figure in (child as PathGeometry).Figures)
          {
            stringBuilder.Append(figure.ToString((IFormatProvider) numberFormatInfo));
            stringBuilder.Append(" ");
          }
          XElement xElement = new XElement((XName) "PathGeometry", (object) new XAttribute((XName) "Figures", (object) stringBuilder.ToString()));
          content.Add((object) xElement);
        }
      }
    }

    /// <summary>
    /// Underlines the whole text of formattedText, using a black pen when no brush is given; with
    /// FontRecommended, thick is a multiple of the font's own underline thickness, not a pixel
    /// width.
    /// </summary>
    private void SetUnderline(
      ref FormattedText formattedText,
      SolidColorBrush lineBrush = null,
      int thick = 1)
    {
      System.Windows.TextDecoration textDecoration = new System.Windows.TextDecoration();
      if (lineBrush == null)
        lineBrush = System.Windows.Media.Brushes.Black;
      textDecoration.Pen = new Pen((System.Windows.Media.Brush) lineBrush, (double) thick);
      textDecoration.PenThicknessUnit = TextDecorationUnit.FontRecommended;
      textDecoration.Location = System.Windows.TextDecorationLocation.Underline;
      TextDecorationCollection decorationCollection = new TextDecorationCollection();
      decorationCollection.Add(textDecoration);
      formattedText.SetTextDecorations(decorationCollection);
    }
  }
}
