/*
 * Writes two proof sections of a report for the position held in pos2report: the node shear
 * resistance and the crack width. Each method first checks the application type or options, and
 * returns without writing anything when the proof does not apply. It then fills a list of
 * four-cell rows: symbol, formula, formula with numbers filled in, and result. It hands that list
 * to WriteTableBlock with fixed column widths. Most numbers are read from precomputed result
 * objects and only formatted with invC, some after scaling, such as dividing by 1000 for values
 * labelled kN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Automation.Peers;
using EVNODOR.Contracts;
using HDFrame.Measurement;
using Res = EVNODOR.ViewModel.Resources.GeneralResource;
using RPT = EVNODOR.ViewModel.ReportGenerator;
using System.Printing;

namespace EVNODOR.ViewModel
{
  public partial class ReportGenerator : ResultViewModelBase
  {
    #region Verify

    /// <summary>
    /// Writes the node resistance proof for column and beam application types only. Every row shows
    /// stored results, except the row for the first maximum-resistance limit and the row for the
    /// second, which are computed here.
    /// </summary>
    public void AddProofOfNodeResistance(IResults results)
    {
      if (pos2report.ConstructiveSpec.ApplicationTyp != EApplicationTyp.ApplicationCol && pos2report.ConstructiveSpec.ApplicationTyp != EApplicationTyp.ApplicationBeam)
        return;

      // Holds one four-cell list per table row; the cell order must match the four widths in cols.
      List<List<string>> v = new List<List<string>>();

      // Widths for the symbol, formula, substituted values and result columns, in that order.
      List<int> cols = new List<int>() { 70, 310, 260, 115 };

      WriteFLine(Res.RSProofTitle35, "Black", true, "", "14");

      //=> 3.5

      List<string> ze;

      //Vjh/Vjrd, Vjh/Vjrdmax

      double Ratio = pos2report.Results.VSRN.Vjh / pos2report.Results.VSRN.Vjrd;

      // Ratio is the utilization; a value above 1 is wrapped in a red Span. The "P" format with
      // the invariant culture turns 1.2 into "120.00 %".
      ze = new List<string>
              {
                  $"V{Subscript("jh")} / V{Subscript("j,Rd")}",
                  "",
                  $"= {(pos2report.Results.VSRN.Vjh / 1000).ToString("0.0", invC)} / {(pos2report.Results.VSRN.Vjrd / 1000).ToString("0.0", invC)}",
                  Ratio > 1 ? $"= <Span Foreground=\"Red\">{Ratio.ToString("P", invC)}</Span>" : $"= {Ratio.ToString("P", invC)}"
              };
      v.Add(ze);
      // Ratio is reused for the second check, against the maximum resistance instead of the design
      // resistance.
      Ratio = pos2report.Results.VSRN.Vjh / pos2report.Results.VSRN.Vjrdmax;

      ze = new List<string>
              {
                  $"V{Subscript("jh")} / V{Subscript("j,Rd,max")}",
                  "",
                  $"= {(pos2report.Results.VSRN.Vjh / 1000).ToString("0.0", invC)} / {(pos2report.Results.VSRN.Vjrdmax / 1000).ToString("0.0", invC)}",
                  Ratio > 1 ? $"= <Span Foreground=\"Red\">{Ratio.ToString("P", invC)}</Span>" : $"= {Ratio.ToString("P", invC)}"
              };
      v.Add(ze);

      //V jh design
      if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ApplicationCol)
      {
        // In the column case, Vjh is shown as equal to the tension force Zed from VHSCCS, with no
        // substituted-values cell.
        ze = new List<string>
        {
            $"V{Subscript("jh")}",
            $"= Z{Subscript("Ed,EVNODOR")}",
            "",
            $"= {(pos2report.Results.VHSCCS.Zed / 1000).ToString("0.0", invC)} kN",
        };
      }
      else
      {
        // In the beam case, the middle cells print As, fyd and Ved as terms. The result cell reads
        // Vrdj from VSJ and does not evaluate those printed terms.
        ze = new List<string>
        {
            $"V{Subscript("jh")}",
            $"= A{Subscript("s,EVNODOR")} * f{Subscript("yd")} - V{Subscript("Ed,col,o")}",
            $"= {(pos2report.Results.VHSCCS.AsHSCvorh / 100).ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fyd / 10).ToString("0.0", invC)} - {pos2report.DesignLoad.Ved[Pointload.kN].ToString("0.0", invC)}",
            $"= {(pos2report.Results.VSJ.Vrdj / 1000).ToString("0.0", invC)} kN"
        };
      }
      v.Add(ze);

      //V jrd design

      ze = new List<string>
              {
                  $"V{Subscript("j,Rd")}",
                  $"= V{Subscript("j,cd")} + 0.475 * A{Subscript("sj,eff")} * f{Subscript("yd")}",
                  $"= {(pos2report.Results.VSRN.Vjcd / 1000).ToString("0.0", invC)} + 0.475 * {(pos2report.Results.VSRN.Asjeff / 100).ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fyd / 10).ToString("0.0", invC)}",
                  $"= {(pos2report.Results.VSRN.Vjrd / 1000).ToString("0.0", invC)} kN"
              };
      v.Add(ze);

      //V jcd

      double ChCol = pos2report.Geometry.Hc[Linear.mm] / pos2report.Geometry.Hcol[Linear.mm];
      // Min before Max keeps the order of the bounds; swapping the two calls gives the same
      // result, since 1 < 2.
      ChCol = Math.Min(ChCol, 2);
      ChCol = Math.Max(ChCol, 1);

      // AsSchl is the total bar area of the column reinforcement in mm², and AcCol holds the first
      // maximum-resistance limit in N.
      double AsSchl;
      double AcCol;

      // The substituted-values cell shows beff and hcol in cm and fck divided by 10. The result is
      // the stored Vjcd, not a value computed from these printed numbers.
      ze = new List<string>
                {
                    $"V{Subscript("j,cd")}",
                    $"= 1.55 * (1.2 - 0.3 * f{Subscript("v")}) * (1 + ({SymbolCodes.rho}{Subscript("col")} - 0.5) / 7.5) * b{Subscript("eff")} * h{Subscript("col")} * (f{Subscript("ck")} / {SymbolCodes.gamma}{Subscript("c")}){Superscript(SymbolCodes.Quarter)}",
                    $"= 1.55 * (1.2 - 0.3 * {ChCol.ToString("0.000", invC)}) * (1 + ({pos2report.Results.VSRN.Rho.ToString("0.0", invC)} - 0.5) / 7.5) * {(pos2report.Results.VSRN.Beff / 10).ToString("0.0", invC)} * {pos2report.Geometry.Hcol[Linear.cm].ToString("0.0", invC)} * ({(pos2report.Results.VCALPAR.fck / 10).ToString("0.0", invC)} / 1.5){Superscript(SymbolCodes.Quarter)}",
                    $"= {(pos2report.Results.VSRN.Vjcd / 1000).ToString("0.0", invC)} kN"
                };
      v.Add(ze);

      ze = new List<string>
                {
                    $"f{Subscript("v")}",
                    $"= [1 {SymbolCodes.LessThanEqual} h{Subscript("c")} / h{Subscript("col")} {SymbolCodes.LessThanEqual} 2]",
                    "",
                    $"= {(ChCol).ToString("0.000", invC)}"
                };
      v.Add(ze);

      //Rho

      AsSchl = pos2report.ConstructiveSpec.ColReCount1 * Math.PI * Math.Pow(pos2report.ConstructiveSpec.ColReDs[Linear.mm], 2) / 4;

      // AsSchl, computed just above, is the bar count times π·ds²/4. For example, 4 bars of 20 mm
      // give 1256.6 mm², printed as 12.6 after dividing by 100. The result cell shows the stored
      // Rho.
      ze = new List<string>
                {
                    $"{SymbolCodes.rho}{Subscript("As1,col")}",
                    $"= [0.5 {SymbolCodes.LessThanEqual} 100 * A{Subscript("s1,col")} / (b{Subscript("col")} * h{Subscript("col")}) {SymbolCodes.LessThanEqual} 2]",
                    $"= [0.5 {SymbolCodes.LessThanEqual} 100 * {(AsSchl / 100).ToString("0.0", invC)} / ({pos2report.Geometry.Bcol[Linear.cm].ToString("0.0", invC)} * {pos2report.Geometry.Hcol[Linear.cm].ToString("0.0", invC)}) {SymbolCodes.LessThanEqual} 2]",
                    $"= {pos2report.Results.VSRN.Rho.ToString("0.000", invC)}"
                };
      v.Add(ze);

      // The printed formula takes the smaller of the mean of the two widths and the column width;
      // the value shown is the stored Beff in cm.
      ze = new List<string>
                {
                    $"b{Subscript("eff")}",
                    $"= min [({sBc} + b{Subscript("col")}) / 2; b{Subscript("col")}]",
                    $"= min [({pos2report.Geometry.Bc[Linear.cm].ToString("0.0", invC)} + {pos2report.Geometry.Bcol[Linear.cm].ToString("0.0", invC)}) / 2; {pos2report.Geometry.Bcol[Linear.cm].ToString("0.0", invC)}]",
                    $"= {(pos2report.Results.VSRN.Beff / 10).ToString("0.0", invC)} cm"
                };
      v.Add(ze);

      //V jrdmax

      ze = new List<string>
              {
                  $"V{Subscript("j,Rd,max")}",
                    $"= min [V{Subscript("j,Rd,max,1")}; V{Subscript("j,Rd,max,2")}]",
                  "",
                    $"= {(pos2report.Results.VSRN.Vjrdmax / 1000).ToString("0.0", invC)} kN"
              };
      // Only the governing minimum is printed here. The two candidate limits follow in their own
      // rows below.
      v.Add(ze);

      // Computed here in N from mm-based inputs. For example, with both gamma factors at 1.0, fck
      // 30, Beff 300 and Hcol 300: 0.3 · 20 · 300 · 300 = 540000, shown as 540.0 kN.
      AcCol = pos2report.Results.VSRN.GammaN1 * pos2report.Results.VSRN.GammaN2 * 0.3 * (pos2report.Results.VCALPAR.fck / 1.5) * pos2report.Results.VSRN.Beff * pos2report.Geometry.Hcol[Linear.mm];

      ze = new List<string>
                {
                    $"V{Subscript("j,Rd,max,1")}",
                    $"= {SymbolCodes.gamma}{Subscript("N1")} * {SymbolCodes.gamma}{Subscript("N2")} * 0.3 * (f{Subscript("ck")} / {SymbolCodes.gamma}{Subscript("c")}) * b{Subscript("eff")} * h{Subscript("col")}",
                    $"= {pos2report.Results.VSRN.GammaN1.ToString("0.0", invC)} * {pos2report.Results.VSRN.GammaN2.ToString("0.0", invC)} * 0.3 * ({(pos2report.Results.VCALPAR.fck / 10).ToString("0.0", invC)} / 1.5) * {(pos2report.Results.VSRN.Beff / 10).ToString("0.0", invC)} * {pos2report.Geometry.Hcol[Linear.cm].ToString("0.0", invC)}",
                    $"= {(AcCol / 1000).ToString("0.0", invC)} kN"
                };
      v.Add(ze);

      // The second limit is also computed inline, as twice the stored Vjcd.
      ze = new List<string>
                {
                    $"V{Subscript("j,Rd,max,2")}",
                    $"= 2 * V{Subscript("j,cd")}",
                    $"= 2 * {(pos2report.Results.VSRN.Vjcd / 1000).ToString("0.0", invC)}",
                    $"= {(2 * pos2report.Results.VSRN.Vjcd / 1000).ToString("0.0", invC)} kN"
                };
      v.Add(ze);

      //3.5 GammaN1 GammaN2

      ze = new List<string>
                {
                    $"{SymbolCodes.gamma}{Subscript("N1")}",
                    $"= min [1.5 * (1 + 0.8 * N{Subscript("Ed,col")} / (b{Subscript("col")} * h{Subscript("col")} * f{Subscript("ck")})); 1.0]",
                    $"= min [1.5 * (1 + 0.8 * {(pos2report.Results.VSRN.Nedcol / 1000).ToString("0.0", invC)} / ({pos2report.Geometry.Bcol[Linear.cm].ToString("0.0", invC)} * {pos2report.Geometry.Hcol[Linear.cm].ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fck / 10).ToString("0.0", invC)})); 1.0]",
                    $"= {pos2report.Results.VSRN.GammaN1.ToString("0.00", invC)}"
                };
      // The gamma factors are printed from stored results; their formulas are shown only as text
      // with substituted inputs.
      v.Add(ze);

      ze = new List<string>
                {
                    $"{SymbolCodes.gamma}{Subscript("N2")}",
                    $"= min [1.9 - 0.6 * {sHc} /  h{Subscript("col")}; 1.0]",
                    $"= min [1.9 - 0.6 * {pos2report.Geometry.Hc[Linear.cm].ToString("0.0", invC)} / {pos2report.Geometry.Hcol[Linear.cm].ToString("0.0", invC)}; 1.0]",
                    $"= {pos2report.Results.VSRN.GammaN2.ToString("0.00", invC)}"
                };
      v.Add(ze);

      // Füge die Versuchstabelle ein
      WriteTableBlock(4, "", null, v, "", "", "", "", false, cols);

      // Empties the rows once WriteTableBlock has written them.
      v.Clear();
    }

    public void AddProofOfCrackWidth(IResults results)
    {
      // The crack-width proof needs both the extended edition and the crack-width option on the
      // position. The EVNODOR and UW application types are then left out as well.
      if (!IsPlusVersionEnabled || !pos2report.IsCW2Verify)
        return;

      if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ApplicationEVNODOR || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ApplicationUW)
        return;

      // Rows for the crack-width table, in the same four-cell layout as the node proof.
      List<List<string>> v = new List<List<string>>();

      // Same layout as the node table, except the first column is 65 wide instead of 70.
      List<int> cols = new List<int>() { 65, 310, 260, 115 };

      // A KeepTogether paragraph and a Figure are opened before the title and the hint, so that
      // the title, hint and table are placed as one block. The closing tags appended at the end
      // must stay paired with these two appends.
      sb.Append("<Paragraph KeepTogether=\"True\">");
      sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
      WriteFLine(Res.RSProofTitleCW, "Black", true, "", "14");
      WriteFLine(Res.RSProofHintCW, "Black");

      List<string> ze;

      // Shows the stored DAlim as the governing limit. DA1 and DA2 below are computed only for
      // display and do not feed this value.
      ze = new List<string>
              {
                  $"d{Subscript("A,lim")}",
                  $"= min [d{Subscript("A,lim,1")}; d{Subscript("A,lim,2")}]",
                  "",
                  $"= {pos2report.Results.VCW.DAlim.ToString("0.0", invC)} mm"
              };
      v.Add(ze);

      // The first diameter limit is computed from the stored Dslim, SigmaS and provided area, and
      // from the geometry in mm. The inputs are printed without unit scaling, unlike the node
      // proof.
      var DA1 = pos2report.Results.VCW.Dslim * pos2report.Results.VCW.SigmaS * pos2report.Results.VHSCCS.AsHSCvorh / (4 * (pos2report.Geometry.Hc[Linear.mm] - pos2report.Results.VCALPAR.d) * pos2report.Geometry.Bc[Linear.mm] * 2.9);

      ze = new List<string>
              {
                  $"d{Subscript("A,lim,1")}",
                  $"= d{Superscript("*")}{Subscript("s,grenz")} * {SymbolCodes.sigma}{Subscript("s,perm")} * A{Subscript("s,EVNODOR,prov")} / (4 * ({sHc} - d) * {sBc} * 2.9)",
                  $"= {pos2report.Results.VCW.Dslim.ToString("0.0", invC)} * {pos2report.Results.VCW.SigmaS.ToString("0.0", invC)} * {pos2report.Results.VHSCCS.AsHSCvorh.ToString("0.0", invC)} / (4 * ({pos2report.Geometry.Hc[Linear.mm].ToString("0.0", invC)} - {pos2report.Results.VCALPAR.d.ToString("0.0", invC)}) * {pos2report.Geometry.Bc[Linear.mm].ToString("0.0", invC)} * 2.9)",
                  $"= {DA1.ToString("0.0", invC)} mm"
              };
      v.Add(ze);

      // For example, a Dslim of 20 with an fcteff of 2.9 gives 20 · 2.9 / 2.9 = 20.0 mm.
      var DA2 = pos2report.Results.VCW.Dslim * pos2report.Results.VCW.fcteff / 2.9;

      ze = new List<string>
              {
                  $"d{Subscript("A,lim,2")}",
                  $"= d{Superscript("*")}{Subscript("s,grenz")} * f{Subscript("ct,eff")} / 2.9",
                  $"= {pos2report.Results.VCW.Dslim.ToString("0.0", invC)} * {pos2report.Results.VCW.fcteff.ToString("0.0", invC)} / 2.9",
                  $"= {DA2.ToString("0.0", invC)} mm"
              };
      v.Add(ze);

      // Prints the stored stress next to the tension force and area it is derived from; no
      // division is done here.
      ze = new List<string>
              {
                  $"{SymbolCodes.sigma}{Subscript("s,perm")}",
                  $"= Z{Subscript("Ed,perm")} / A{Subscript("s,EVNODOR,prov")}",
                  $"= {pos2report.Results.VCW.Zedperm.ToString("0.0", invC)} / {pos2report.Results.VHSCCS.AsHSCvorh.ToString("0.0", invC)}",
                  $"= {pos2report.Results.VCW.SigmaS.ToString("0.0", invC)} N/mm²"
              };
      v.Add(ze);

      ze = new List<string>
              {
                  $"f{Subscript("ct,eff")}",
                  $"= f{Subscript("ctm")}",
                  "",
                  $"= {pos2report.Results.VCW.fcteff.ToString("0.0", invC)} N/mm²"
              };
      v.Add(ze);

      ze = new List<string>
              {
                  $"d{Superscript("*")}{Subscript("s,grenz")}",
                  $"= f(w{Subscript("k")}, {SymbolCodes.sigma}{Subscript("s,perm")})",
                  "",
                  $"= {pos2report.Results.VCW.Dslim.ToString("0.0", invC)} mm"
              };
      v.Add(ze);

      // wk is shown only as a value, with both formula cells left empty.
      ze = new List<string>
              {
                  $"w{Subscript("k")}",
                  "",
                  "",
                  $"= {pos2report.Results.VCW.Wk.ToString("0.0", invC)} mm"
              };
      v.Add(ze);

      // The middle cell prints DA over DAlim, but the percentage and the red highlight come from
      // the stored Beta.
      ze = new List<string>
              {
                  $"d{Subscript("A")} / d{Subscript("A,lim")}",
                  "",
                  $"= {pos2report.Results.VHSCCS.DA.ToString("0.0", invC)} / {pos2report.Results.VCW.DAlim.ToString("0.0", invC)}", 
                  pos2report.Results.VCW.Beta > 1
                    ? $"= <Span Foreground=\"Red\">{pos2report.Results.VCW.Beta.ToString("P", invC)}</Span>"
                    : $"= {pos2report.Results.VCW.Beta.ToString("P", invC)}"
              };
      v.Add(ze);

      // Füge die Versuchstabelle ein
      WriteTableBlock(4, "", null, v, "", "", "", "", false, cols);

      v.Clear();

      // Closes the Figure and then the Paragraph opened at the start of this method, in reverse
      // order.
      sb.Append("</Figure>");
      sb.Append("</Paragraph>");
    }
    #endregion

  }
}
