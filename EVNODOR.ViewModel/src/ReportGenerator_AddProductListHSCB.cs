/*
 * Builds the product overview table and the detail report for a bolted connection result, as flow
 * document markup appended to the shared builder sb. A lookup turns connection type, bar diameter
 * and sleeve code into an anchor bar order number. The product list takes geometry, proof values
 * and calculated parameters from either the corbel results or the plain results. From them it
 * derives lengths, counts and article text and writes a five-column table. The two public report
 * methods open the document, write the title, inputs and proof summary, add the detail sections
 * only when bFull is set, then close the document and return the builder's text. Every writer
 * appends to the same builder, so calls must run between opening and closing the document and in
 * the order the markup tags nest.
 */
using EVNODOR.Contracts;
using EVNODOR.Services;
using EVNODOR.ViewModel.Resources;
using HDFrame;
using HDFrame.Measurement;
using System;
using System.Linq;
using System.Collections.Generic;

namespace EVNODOR.ViewModel;

public partial class ReportGenerator : ResultViewModelBase
{
    /// <summary>
    /// Builds the anchor bar order number as a fixed prefix plus a three-digit suffix, chosen by
    /// type, then diameter dA, then the sleeve code. The sleeve code is matched exactly and
    /// case-sensitively. Any unmatched sleeve code gets the same suffix as "fv". Besides its
    /// arguments it reads pos2report.HUC.Material, so the report position must be set before
    /// calling it.
    /// </summary>
    private string GetHSCBAnchorBarOrderNo(EHSCBType type, int dA, string CPSleeve)
    {
        // Stays unchanged when the type is not FI, S, O or T, or dA is not 12, 14, 16, 20 or 25,
        // so the caller then receives only the prefix.
        string strSelection = "1060.";

        if (type == EHSCBType.FI)
        {
            if (dA == 12)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "730";
                        break;
                    case "fv":
                        strSelection += "710";
                        break;
                    case "A4":
                        // Only diameters 12 and 14 have a second "A4" suffix, picked when the
                        // material string equals "B500B NR" exactly. For example, FI, 12, "A4"
                        // with that material gives "1060.722", and with any other material
                        // "1060.720".
                        strSelection += (pos2report.HUC.Material == "B500B NR") ? "722" : "720";
                        break;
                    default:
                        strSelection += "710";
                        break;
                }
            }
            else if (dA == 14)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "860";
                        break;
                    case "fv":
                        strSelection += "840";
                        break;
                    case "A4":
                        strSelection += (pos2report.HUC.Material == "B500B NR") ? "852" : "850";
                        break;
                    default:
                        strSelection += "840";
                        break;
                }
            }
            else if (dA == 16)
            {
                // For 16 and larger the "A4" suffix does not depend on material. For example, FI,
                // 16, "gv" gives "1060.030".
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "030";
                        break;
                    case "fv":
                        strSelection += "010";
                        break;
                    case "A4":
                        strSelection += "020";
                        break;
                    default:
                        strSelection += "010";
                        break;
                }
            }
            else if (dA == 20)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "060";
                        break;
                    case "fv":
                        strSelection += "040";
                        break;
                    case "A4":
                        strSelection += "050";
                        break;
                    default:
                        strSelection += "040";
                        break;
                }
            }
            else if (dA == 25)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "090";
                        break;
                    case "fv":
                        strSelection += "070";
                        break;
                    case "A4":
                        strSelection += "080";
                        break;
                    default:
                        strSelection += "070";
                        break;
                }
            }
        }
        else if (type == EHSCBType.S)
        {
            if (dA == 12)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "790";
                        break;
                    case "fv":
                        strSelection += "770";
                        break;
                    case "A4":
                        strSelection += (pos2report.HUC.Material == "B500B NR") ? "782" : "780";
                        break;
                    default:
                        strSelection += "770";
                        break;
                }
            }
            else if (dA == 14)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "920";
                        break;
                    case "fv":
                        strSelection += "900";
                        break;
                    case "A4":
                        strSelection += (pos2report.HUC.Material == "B500B NR") ? "912" : "910";
                        break;
                    default:
                        strSelection += "900";
                        break;
                }
            }
            else if (dA == 16)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "230";
                        break;
                    case "fv":
                        strSelection += "210";
                        break;
                    case "A4":
                        strSelection += "220";
                        break;
                    default:
                        strSelection += "210";
                        break;
                }
            }
            else if (dA == 20)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "260";
                        break;
                    case "fv":
                        strSelection += "240";
                        break;
                    case "A4":
                        strSelection += "250";
                        break;
                    default:
                        strSelection += "240";
                        break;
                }
            }
            else if (dA == 25)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "290";
                        break;
                    case "fv":
                        strSelection += "270";
                        break;
                    case "A4":
                        strSelection += "280";
                        break;
                    default:
                        strSelection += "270";
                        break;
                }
            }
        }
        else if (type == EHSCBType.O)
        {
            if (dA == 12)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "830";
                        break;
                    case "fv":
                        strSelection += "810";
                        break;
                    case "A4":
                        strSelection += (pos2report.HUC.Material == "B500B NR") ? "822" : "820";
                        break;
                    default:
                        strSelection += "810";
                        break;
                }
            }
            else if (dA == 14)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "950";
                        break;
                    case "fv":
                        strSelection += "930";
                        break;
                    case "A4":
                        strSelection += (pos2report.HUC.Material == "B500B NR") ? "942" : "940";
                        break;
                    default:
                        strSelection += "930";
                        break;
                }
            }
            else if (dA == 16)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "330";
                        break;
                    case "fv":
                        strSelection += "310";
                        break;
                    case "A4":
                        strSelection += "320";
                        break;
                    default:
                        strSelection += "310";
                        break;
                }
            }
            else if (dA == 20)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "360";
                        break;
                    case "fv":
                        strSelection += "340";
                        break;
                    case "A4":
                        strSelection += "350";
                        break;
                    default:
                        strSelection += "340";
                        break;
                }
            }
            else if (dA == 25)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "390";
                        break;
                    case "fv":
                        strSelection += "370";
                        break;
                    case "A4":
                        strSelection += "380";
                        break;
                    default:
                        strSelection += "370";
                        break;
                }
            }
        }
        else if (type == EHSCBType.T)
        {
            if (dA == 12)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "760";
                        break;
                    case "fv":
                        strSelection += "740";
                        break;
                    case "A4":
                        strSelection += (pos2report.HUC.Material == "B500B NR") ? "752" : "750";
                        break;
                    default:
                        strSelection += "740";
                        break;
                }
            }
            else if (dA == 14)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "890";
                        break;
                    case "fv":
                        strSelection += "870";
                        break;
                    case "A4":
                        strSelection += (pos2report.HUC.Material == "B500B NR") ? "882" : "880";
                        break;
                    default:
                        strSelection += "870";
                        break;
                }
            }
            else if (dA == 16)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "130";
                        break;
                    case "fv":
                        strSelection += "110";
                        break;
                    case "A4":
                        strSelection += "120";
                        break;
                    default:
                        strSelection += "110";
                        break;
                }
            }
            else if (dA == 20)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "160";
                        break;
                    case "fv":
                        strSelection += "140";
                        break;
                    case "A4":
                        strSelection += "150";
                        break;
                    default:
                        strSelection += "140";
                        break;
                }
            }
            else if (dA == 25)
            {
                switch (CPSleeve)
                {
                    case "gv":
                        strSelection += "190";
                        break;
                    case "fv":
                        strSelection += "170";
                        break;
                    case "A4":
                        strSelection += "180";
                        break;
                    default:
                        strSelection += "170";
                        break;
                }
            }
        }

        // The suffix is appended at most once, because each branch is exclusive.
        return strSelection;
    }

    /// <summary>
    /// Writes the product overview table for the current position into sb, wrapped in a
    /// kept-together paragraph and figure. Rows are numbered consecutively through Pos. Anchor bars
    /// come first, one row or two for type T, then two rows common to all cases. After those come
    /// either the corbel-specific rows or the plate, bolt and washer rows.
    /// </summary>
    private void AddProductListHSCB()
    {
        // The corbel design application keeps its data under ResultsHSCC, while every other
        // application type reads ResultsHSCB. The next three lines pick the matching connection
        // data, proof values and calculated parameters from whichever applies.
        bool isHSCC = Pos2Report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.EVNODOR_Corbel_Design;
        IHSCB_Data hscb = isHSCC ? Pos2Report.ResultsHSCC.HSCB : Pos2Report.ResultsHSCB.HSCB;
        IProofOfHSCBValues hscbProofValues = isHSCC ? Pos2Report.ResultsHSCC.VHSCBPFVAL : Pos2Report.ResultsHSCB.VProofValues;
        ICalculatedParameter hscbCalculatedParameters = isHSCC ? Pos2Report.ResultsHSCC.VCALPAR : Pos2Report.ResultsHSCB.VCALPAR;

        sb.Append("<Paragraph KeepTogether=\"True\">");
        sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
        WriteFLine(GeneralResource.RSProductOverview, "Black", true, "", "14");

        List<string> strColNames = new List<string>() { GeneralResource.RSPos, GeneralResource.RSCount, GeneralResource.OrderNo, GeneralResource.RSItemName, GeneralResource.RSDescription };
        // Total bolt count over both chords, used for the single anchor bar row and, multiplied by
        // nProdCount, for the per-bolt rows. For example, 2 + 2 = 4, and with a double corbel the
        // bolt rows show 8.
        int nScrewCount = hscb.AnzahlZuggurt + hscb.AnzahlDruckgurt;
        int nProdCount = pos2report.ConstructiveSpec.IsDoubleCorbel ? 2 : 1;
        bool isTie = hscb.Type == EHSCBType.T;

        double dLColumn = Pos2Report.Geometry.Hcol[Linear.mm];
        double nDiameter = hscb.Durchmesser;
        // Plate thickness comes from the corbel result in the corbel case and from the geometry
        // otherwise. Together with DeltaT it forms dCoez, the amount removed from the column
        // height.
        double dTcol = isHSCC ? pos2report.ResultsHSCC.HSCC.PPlateThickness : Pos2Report.Geometry.TP[Linear.mm];
        double dCoez = Pos2Report.Geometry.DeltaT[Linear.mm] + dTcol;
        // Default bar length, kept for type FI. For example, Hcol 400, DeltaT 10, plate 20 gives
        // dCoez 30, and with CvBst 35 the length is 400 − 35 − 30 = 335.
        double dTATstablength = dLColumn - hscbCalculatedParameters.CvBst - dCoez;
        double dEinschraubtiefeY = 0;
        double radius = 0;
        // Diameter 25 is written as thread size M27, and every other diameter maps straight
        // across, such as 20 to "M20". This string also keys the order number lookups further
        // down.
        string str_M = nDiameter != 25 ? $"M{nDiameter}" : "M27";
        string str_CPSleeve = pos2report.HUC.CPSleeve;
        Tuple<string, string> hscbBez = getHSCBBez(hscb);
        string strBez = hscbBez.Item1;
        string strNorm = hscbBez.Item2;

        // Type T takes bar length X, depth Y and bend diameter D from the proof values. Type S
        // subtracts dCoez at both ends; with the numbers above, 400 − 2 × 30 = 340. Type O reads
        // its length from the proof values. Y and D stay 0 for every type except T.
        if (hscb.Type == EHSCBType.T)
        {
            radius = hscbProofValues.Biegrollendurchmesser;
            dTATstablength = hscbProofValues.TatStablaengeSBX;
            dEinschraubtiefeY = hscbProofValues.TatStablaengeSBY;
        }
        else if (hscb.Type == EHSCBType.S) dTATstablength = dLColumn - 2 * dCoez;
        else if (hscb.Type == EHSCBType.O) dTATstablength = hscbProofValues.TatStablaengeS;

        // Type T needs the X, Y and D form with a footnote marker and a 90° bend, and the other
        // types only need a length L. The footnote text is written under the table only for type
        // T.
        string str_DescriptionHSCB = isTie ? $"{strBez}-{nDiameter:F0}, X = {dTATstablength} mm, Y{Superscript("1)", "", false)} ≥ {dEinschraubtiefeY} mm, D = {radius} mm, 90°" : $"{strBez}-{nDiameter:F0}, L = {dTATstablength} mm";
        // Used only for the second type T row, with X shortened by the bar diameter. For example,
        // X = 500 and diameter 20 give X = 480.
        string str_DescriptionHSCBCBU = $"{strBez}-{nDiameter:F0}, X = {dTATstablength - nDiameter} mm, Y{Superscript("1)", "", false)} ≥ {dEinschraubtiefeY} mm, D = {radius} mm, 90°";
        // The diameter is cast to int, so a fractional value is truncated before the lookup.
        string str_OrderNoAnchorBar = GetHSCBAnchorBarOrderNo(hscb.Type, (int)nDiameter, Pos2Report.HUC.CPSleeve);
        string str_CPSleeve_Bez;
        // Maps the sleeve code to its localized name. Unknown codes fall back to the "fv" text, as
        // in the order number lookup.
        switch (pos2report.HUC.CPSleeve)
        {
            case "fv":
                str_CPSleeve_Bez = GeneralResource.CPSleeveFV;
                break;
            case "gv":
                str_CPSleeve_Bez = GeneralResource.CPSleeveGV;
                break;
            case "A4":
                str_CPSleeve_Bez = GeneralResource.CPSleeveA4;
                break;
            default:
                str_CPSleeve_Bez = GeneralResource.CPSleeveFV;
                break;
        }

        // Only the "fv" sleeve appends "U" to the screw class and adds the "- tZn " marker. Both
        // strings fill placeholders in the localized bolt and washer templates.
        string strNormScrew = pos2report.HUC.CPSleeve == "fv" ? pos2report.ConstructiveSpec.ScrewClass + "U" : pos2report.ConstructiveSpec.ScrewClass;
        string strTzn = pos2report.HUC.CPSleeve == "fv" ? "- tZn " : "";
        string str_BoltSample = string.Format(GeneralResource.RSBoltSample, str_M, strNormScrew, strTzn);
        // Format "#" rounds the hole diameter to a whole number with no decimals, and an exact
        // zero prints as an empty string.
        string str_WasherSample = string.Format(GeneralResource.RSWasherSample, hscb.Lochdurchmesser.ToString("#"), str_CPSleeve_Bez, strTzn);
        // A DSTV application with a hollow section changes the nut thickness below and leaves out
        // the FP plate row.
        bool isDstvTube = pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV && pos2report.HUC.DstvTyp == EDSTVTyp.Hohlprofil;
        double dEinschraubtiefe_max = hscb.MaxEinschraubtief;
        double dEinschraubtiefe_min = hscb.MinEinschraubtief;
        double dTDisc = hscb.DiscT;
        // Defaults to Tc. For a DSTV hollow section it is replaced by a fixed value per bolt size:
        // M16 gives 9, M20 gives 12 when DstvBez contains 'H' and 10 otherwise, and M24 or M27
        // give 12. Other sizes keep Tc.
        double dTmutt = Tc;
        if (isDstvTube)
        {
            int dSchraubeNenndurchmesser = Pos2Report.ResultsHSCB.DSTV.M;
            switch (dSchraubeNenndurchmesser)
            {
                case 16:
                    dTmutt = 9;
                    break;
                case 20:
                    dTmutt = pos2report.HUC.DstvBez.Contains('H') ? 12 : 10;
                    break;
                case 24:
                case 27:
                    dTmutt = 12;
                    break;
            }
        }
        // Screw length is screw-in depth plus nut, Tp and disc thickness, once with the maximum
        // and once with the minimum depth. For example, 30 + 10 + 20 + 4 = 64.
        double dTotal = dEinschraubtiefe_max + dTmutt + Tp + dTDisc;
        double dTotal_min = dEinschraubtiefe_min + dTmutt + Tp + dTDisc;
        string strDescriptionScrew = $"(L{Subscript("s,min", "", false)} = {dTotal_min} mm, L{Subscript("s,max", "", false)} = {dTotal}) mm";
        int Pos = 1;

        List<List<string>> strTableContent = new List<List<string>>();
        List<string> Line = new List<string>();

        // Type T lists the tension and compression chord bars separately, because their X lengths
        // differ. They share one order number. Format "#" leaves the count cell empty when it is
        // zero.
        if (isTie)
        {
            Line = new List<string>() {
                string.Format("{0}", Pos++),
                $"{hscb.AnzahlZuggurt:#}",
                str_OrderNoAnchorBar,
                str_DescriptionHSCB,
                $"{strBez} {strNorm} {GeneralResource.RSAnchorSocket} {str_CPSleeve_Bez}" };
            strTableContent.Add(Line);
            Line = new List<string>() {string.Format("{0}", Pos++),
                $"{hscb.AnzahlDruckgurt:#}",
                str_OrderNoAnchorBar,
                str_DescriptionHSCBCBU,
                $"{strBez} {strNorm} {GeneralResource.RSAnchorSocket} {str_CPSleeve_Bez}" };
            strTableContent.Add(Line);
        }
        else
        {
            Line = new List<string>() {string.Format("{0}", Pos++),
                $"{nScrewCount:#}",
                str_OrderNoAnchorBar,
                str_DescriptionHSCB,
                $"{strBez} {strNorm} {GeneralResource.RSAnchorSocket} {str_CPSleeve_Bez}" };
            strTableContent.Add(Line);
        }

        // Only M12, M14, M16, M20 and M27 have an order number, and any other size leaves the cell
        // empty.
        string strOrderNoM = "";
        switch (str_M)
        {
            case "M12": strOrderNoM = "3000021795"; break;
            case "M14": strOrderNoM = "3000021798"; break;
            case "M16": strOrderNoM = "3000021792"; break;
            case "M20": strOrderNoM = "3000021793"; break;
            case "M27": strOrderNoM = "3000021794"; break;
        }

        Line = new List<string>() { string.Format("{0}", Pos++), $"{nProdCount * nScrewCount}", strOrderNoM ?? "", $"EVNODOR-B F-{str_M}", $"EVNODOR-B FI {GeneralResource.RSHSCBFIDesc}" };
        strTableContent.Add(Line);

        // Count is twice the sum of Bp and Hp, divided by 1000 and rounded up, then multiplied by
        // nProdCount. For example, Bp 300 and Hp 400 give 1400 / 1000 = 1.4, which rounds to 2,
        // and a double corbel shows 4.
        int sep = (int)Math.Ceiling((Bp + Hp) * 2 / 1000d);
        Line = new List<string>() { string.Format("{0}", Pos++), $"{nProdCount * sep}", "3000021796", $"EVNODOR-B SE", $"EVNODOR-B SE {GeneralResource.RSCBSEDesc}" };
        strTableContent.Add(Line);

        // Corbel case: plate, corbel, screw, washer and bearing rows. Their article text is cut
        // from SolutionName, which therefore must hold at least 11 characters, or Substring
        // throws.
        if (isHSCC)
        {
            Line = new List<string>() { string.Format("{0}", Pos++),
                $"{nProdCount}",
                Pos2Report.ResultsHSCC.HSCC.BnrPP ?? "",
                "EVNODOR-B P-" + Pos2Report.ResultsHSCC.SolutionName.Substring(5, 6) + "-SK-, HDG",
                string.Format(GeneralResource.RSHSCCBPDesc, Pos2Report.ResultsHSCC.SolutionName.Substring(0, 11)) };
            strTableContent.Add(Line);
            Line = new List<string>() { string.Format("{0}", Pos++),
                $"{nProdCount}",
                Pos2Report.ResultsHSCC.HSCC.BnrHSCC ?? "",
                Pos2Report.ResultsHSCC.SolutionName.Substring(0, 11) + "-HDG STEEL CORBEL",
                string.Format(GeneralResource.RSHSCCDesc,Pos2Report.ResultsHSCC.SolutionName.Substring(0,11)) };
            strTableContent.Add(Line);

            int nLengthHSK = 40;
            string str_OrderNoHSK = "";
            string str_OrderNoUS = "";

            // Screw length and both order numbers depend on diameters 16, 20 and 25 only. Any
            // other diameter keeps length 40 and leaves both order numbers empty.
            switch (Pos2Report.ResultsHSCC.HSCB.Durchmesser)
            {
                case 16: nLengthHSK = 40; str_OrderNoHSK = "7000200337"; str_OrderNoUS = "7000200304"; break;
                case 20: nLengthHSK = 50; str_OrderNoHSK = "7000200340"; str_OrderNoUS = "7000200300"; break;
                case 25: nLengthHSK = 60; str_OrderNoHSK = "7000201748"; str_OrderNoUS = "7000200307"; break;
            }
            Line = new List<string>() { string.Format("{0}", Pos++),
                $"{nProdCount * nScrewCount}",
                str_OrderNoHSK,
                $"HSK {str_M} x {nLengthHSK}",
                string.Format(GeneralResource.RSHSKDesc, str_M, nLengthHSK) };
            strTableContent.Add(Line);
            Line = new List<string>() { string.Format("{0}", Pos++),
                $"{nProdCount * nScrewCount}",
                str_OrderNoUS,
                $"GA-SA W-US {str_M} HDG-DIN EN ISO 7089",
                string.Format(GeneralResource.RSUSDesc, str_M) };
            strTableContent.Add(Line);
            Line = new List<string>() { string.Format("{0}", Pos++),
                $"{nProdCount}",
                $"-",
                GeneralResource.RSBearingSample,
                GeneralResource.RSBearingDesc };
            strTableContent.Add(Line);
        }
        else
        {
            // The project number for the plate description comes from the data element service
            // root. This assumes the service and its project are available when the report is
            // built.
            IDataElementService deService = ApplicationServices.getService<IDataElementService>();
            HDFrame.IStructureProject project = deService.Root.Project;
            // Plate order number depends only on whether the sleeve code is "A4"; every other
            // code, including unknown ones, gets the second number.
            Line = new List<string>() { string.Format("{0}", Pos++),
                $"{nProdCount}",
                str_CPSleeve == "A4" ? "1000204675" : "1000204674",
                $"EVNODOR-B P, {str_CPSleeve}, b{Subscript("p", "", false)} x h{Subscript("p", "", false)} x t{Subscript("p", "", false)}  = {Bp:F0} x {Hp:F0} x {Tp:F0} mm, "
                + string.Format(GeneralResource.RSHSCBPPInfo, project.PrNr, pos2report.Name),
                $"EVNODOR-B P {GeneralResource.RSCBPDesc}, {GeneralResource.RSHDGSteel}" };
            strTableContent.Add(Line);
            // The hole diameter here is read from ResultsHSCB directly, not from the hscb picked
            // above, which is the same source in this non-corbel branch.
            Line = new List<string>() { string.Format("{0}", Pos++),
                $"{nProdCount}",
                "1000201544",
                $"EVNODOR-B FP, b{Subscript("plate", "", false)} x h{Subscript("plate", "", false)} x t{Subscript("plate", "", false)}  = {Bc:F0} x {Hc:F0} x {Tc:F0} mm, "
                +$"Ød{Subscript("0", "", false)} = {Pos2Report.ResultsHSCB.HSCB.Lochdurchmesser:F0} mm, "
                + $"{GeneralResource.RSHSCBFPInfo} (f{Subscript("u", "", false)} ≥ {pos2report.HUC.ZugfestigkeitFP} N/mm²)",
                $"EVNODOR-B FP {GeneralResource.RSHSCBFP}, {GeneralResource.RSMillFinishSteel}" };
            // Left out of the table for a DSTV hollow section, matching the nut thickness change
            // above.
            if (!isDstvTube) strTableContent.Add(Line);
            // Bolt and washer rows carry no order number, only a "-" placeholder, and the bolt
            // text appends the computed length range.
            Line = new List<string>() { string.Format("{0}", Pos++),
                $"{nProdCount * nScrewCount}",
                $"-",
                str_BoltSample + $" = {strDescriptionScrew}",
                GeneralResource.RAScrewDesc ?? "" };
            strTableContent.Add(Line);
            Line = new List<string>() { string.Format("{0}", Pos++),
                $"{nProdCount * nScrewCount}",
                $"-",
                str_WasherSample ?? "",
                GeneralResource.RSWasherDesc ?? ""};
            strTableContent.Add(Line);
        }
        
        string colColor = "Black";
        // Five widths, one per column in strColNames and in each row list. Rows must keep this
        // order and count of cells to line up with the headers.
        List<int> colWidths = new List<int>() { 50, 50, 100, 250, 250 };
        WriteTableBlock(5, "", strColNames, strTableContent, "", "", "", colColor, true, colWidths, null, "Center", "Center", "Left", "Center");
        // The footnote explains the superscript "1)" that appears only in the type T descriptions,
        // so it is written only for that type.
        if (isTie) WriteFLine(Superscript("1)", "", false) + GeneralResource.RSHintYDimension);
        // Closes the figure and paragraph opened at the start of the method, keeping the markup
        // nested.
        sb.Append("</Figure>");
        sb.Append("</Paragraph>");
    }

    /// <summary>
    /// Builds the full HSCB or DSTV detail report and returns it as markup text. It returns an
    /// empty string when no HSCB results exist, so pos2report being null is handled.
    /// </summary>
    public string DetailReportHSCB()
    {
        IResultsHSCB results = pos2report?.ResultsHSCB;
        if (results == null) return string.Empty;

        // Starts a new document in sb. Everything appended afterwards, up to ExitFlowDocument,
        // belongs to this report.
        InitFlowDocument("Arial", "12", "650");
        WriteFLine();
        // DSTV applications get their own title, and every other application type uses the HSCB
        // title.
        if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV) WriteFLine(GeneralResource.RSReportTitleDSTV, "Black", true, "", "16");
        else WriteFLine(GeneralResource.RSReportTitleHSCB, "Black", true, "", "16");
        // A three-column table sets the norm hint text beside an image from the application
        // resources. Only two cells are filled in its single row.
        sb.Append("<Table>");
        sb.Append("<Table.Columns>");
        sb.Append("<TableColumn Width=\"550\"/>");
        sb.Append("<TableColumn Width=\"100\"/>");
        sb.Append("<TableColumn Width=\"100\"/>");
        sb.Append("</Table.Columns>");
        sb.Append("<TableRowGroup>");
        sb.Append("<TableRow>");
        sb.Append("<TableCell>");
        WriteFLine(GeneralResource.RSREportHintNorm);
        sb.Append("</TableCell>");
        sb.Append("<TableCell>");
        sb.Append("<BlockUIContainer>");
        sb.Append($"<Image Source=\"pack://application:,,,/EVNODOR.Windows;component/Images/HSCB_1974.png\" Width=\"{100}\" Height=\"{50}\" HorizontalAlignment=\"Left\"  VerticalAlignment=\"Top\" Margin=\"10,0\"/>");
        sb.Append("</BlockUIContainer>");
        sb.Append("</TableCell>");
        sb.Append("</TableRow>");
        sb.Append("</TableRowGroup>");
        sb.Append("</Table>");
        // Input data follow the header, and after them the proof summary inside a kept-together
        // figure.
        AddHSCBInputsToReport(results);

        sb.Append("<Paragraph KeepTogether=\"True\">");
        sb.Append("<Figure CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
        ResumeOfProofText(results);
        // The closing verdict depends only on results.IsFailed: red when it is set, green
        // otherwise.
        if (results.IsFailed)
        {
            WriteFLine(GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true, "Center", "16");
        }
        else
        {
            WriteFLine(GeneralResource.ProofsAreSuccessful, "Green", true, "Center", "16");
        }

        sb.Append("</Figure>");
        sb.Append("</Paragraph>");

        // An empty section with a page break moves the following content to a new page for DSTV
        // only.
        if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
        {
            sb.Append("<Section BreakPageBefore=\"true\">");
            sb.Append("</Section>");
        }

        // Proof details and installation text are written only when the full report flag is set.
        if (bFull)
        {
            AddProofDetailsToReport(results);
            AddInstToReport(results);
        }
        
        // The selection text always starts on its own page, whichever sections came before.
        sb.Append("<Section BreakPageBefore=\"true\"/>");
        
        AddHSCBSelectionText(results);
        
        // Closes the document before the builder's text is read, so the returned string holds
        // complete markup.
        ExitFlowDocument();
        return sb.ToString();
    }

    /// <summary>
    /// Builds the ETA variant of the report with the same guard, title, inputs, verdict and page
    /// breaks as DetailReportHSCB. The norm hint is written as a plain line without the image
    /// table.
    /// </summary>
    public string DetailReportHSCBETA()
    {
        IResultsHSCB results = pos2report?.ResultsHSCB;
        if (results == null) return string.Empty;

        InitFlowDocument("Arial", "12", "650");
        WriteFLine();
        if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV) WriteFLine(GeneralResource.RSReportTitleDSTV, "Black", true, "", "16");
        else WriteFLine(GeneralResource.RSReportTitleHSCB, "Black", true, "", "16");
        // Written as a line of its own instead of inside the table used by the other report.
        WriteFLine(GeneralResource.RSREportHintNorm);
        AddHSCBInputsToReport(results);

        sb.Append("<Paragraph KeepTogether=\"True\">");
        sb.Append("<Figure CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
        ResumeOfProofText(results);
        if (results.IsFailed)
        {
            WriteFLine(GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true, "Center", "16");
        }
        else
        {
            WriteFLine(GeneralResource.ProofsAreSuccessful, "Green", true, "Center", "16");
        }

        sb.Append("</Figure>");
        sb.Append("</Paragraph>");

        if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
        {
            sb.Append("<Section BreakPageBefore=\"true\">");
            sb.Append("</Section>");
        }

        // In full mode this variant writes the ETA proof details and then the product overview
        // table. AddProductListHSCB appends to the same open document, so it must run before
        // ExitFlowDocument.
        if (bFull)
        {
            AddProofDetailsToReportETA(results);
            AddProductListHSCB();
        }
        
        sb.Append("<Section BreakPageBefore=\"true\"/>");

        AddHSCBSelectionText(results);
        
        ExitFlowDocument();
        return sb.ToString();
    }
}
