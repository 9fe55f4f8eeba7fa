/*
 * Writes the shear-joint proof of a corbel into the report's markup buffer sb, but only for
 * industrial applications whose corbel type is not "M". Corbel types "T" and "K" get a capacity
 * proof in kN, built from the VSJ and VCALPAR results and the geometry of pos2report. Any other
 * type gets a stress proof in N/mm². Each branch fills a list of four-cell rows (symbol, formula,
 * substituted values, result), and one WriteTableBlock call renders them; type "K" then writes a
 * second table proposing tooth heights. The opening Paragraph and Figure tags are appended first
 * and closed last, so all text and tables written in between land inside that figure.
 */
namespace EVNODOR.ViewModel
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Documents;
  using System.Windows.Markup;
  using HDFrame.Common;
  using HDFrame.Data;
  using HDFrame.Measurement;
  using EVNODOR.Contracts;
  using EVNODOR.ViewModel.Resources;

  public partial class ReportGenerator : ResultViewModelBase
  {
    #region Public Methods

    /// <summary>
    /// Reads every value from the pos2report field and appends nothing at all when the guard below
    /// fails.
    /// </summary>
    public void AddProofOfShearJoint(IResults results)
    {
      List<List<string>> rows = new List<List<string>>();
      // One width per table column. The count of four must match the four cells of every row built
      // below, and the same list is reused for the tooth table.
      List<int> colWidths = new List<int> { 120, 260, 260, 115 };

      if ((pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Industrial) && (pos2report.ConstructiveSpec.CorbelType != "M"))
      {
        // KeepTogether stops a page break inside the proof. The Figure is anchored at the left
        // column edge with CanDelayPlacement off, so it stays at this point in the flow. Both tags
        // stay open until the closing appends at the end of the method.
        this.sb.Append("<Paragraph KeepTogether=\"True\">");
        this.sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

        // Types "T" and "K" share the capacity-based layout; only a few rows inside it differ
        // between them.
        if ((pos2report.ConstructiveSpec.CorbelType == "T") || (pos2report.ConstructiveSpec.CorbelType == "K"))
        {
          this.WriteFLine(GeneralResource.RSProofTitleSJ, "Black", true, "", "14", false);
          // The header is chosen twice from the same test: "T" yields the type B simple key joint
          // title and description, and "K" yields the type A indented joint pair.
          string header = (pos2report.ConstructiveSpec.CorbelType == "T") ? GeneralResource.RSType + " B - " + GeneralResource.RSSimpleKeyJoint + " " : GeneralResource.RSType + " A - " + GeneralResource.RSIndentedJoint + " ";
          header += (pos2report.ConstructiveSpec.CorbelType == "T") ? GeneralResource.RSSimpleKeyJointDesc : GeneralResource.RSIndentedJointDesc;
          this.WriteFLine("");
          this.WriteFLine(header);

          List<string> row = new List<string>
            {
                string.Format("V{0}", this.Subscript("Ed")),
                $"= F{this.Subscript("Ed")}",
                "",
                $"= {pos2report.DesignLoad.Fed[Pointload.kN].ToString("0.0", invC)} kN",
            };
          rows.Add(row);


          // calculate shear joint capacity
          row = new List<string>
            {
                $"V{this.Subscript("Rd,ircc")}",
                $"= min [V{this.Subscript("Rd,i")}; V{this.Subscript("Rd,i,max")}]",
                "",
                $"= {(pos2report.Results.VSJ.Vrdj /1000).ToString("0.0", invC)} kN",
            };
          // Vrdj is divided by 1000 here and in the beta row, so in this branch it is read as
          // newtons. The else branch prints the same field unscaled, as a stress in N/mm².
          rows.Add(row);

          if (pos2report.ConstructiveSpec.CorbelType == "T")
          {
            // calc1 rebuilds V_Rd,i in newtons from mm and N/mm² inputs for display. For example,
            // c 0.2, fctd 1.2, Bj 300, Xjsz 400, miu 0.7, Asj 500 and fyd 435 give 28800 + 182700
            // = 211500 N, printed as 211.5 kN.
            double calc1 = pos2report.Results.VSJ.c * pos2report.Results.VCALPAR.fctd * pos2report.Results.VSJ.Bj * pos2report.Results.VSJ.Xjsz + 1.2 * pos2report.Results.VSJ.miu * pos2report.Results.VSJ.Asj * pos2report.Results.VCALPAR.fyd;
            // The substituted values are printed in centimetre units. Stresses divided by 10
            // become kN/cm², lengths divided by 10 become cm, and Asj divided by 100 becomes cm².
            // The printed factors therefore multiply to kN and match calc1 / 1000; fctd gets two
            // decimals because 1.2 shows as 0.12.
            row = new List<string>
                {
                    $"V{this.Subscript("Rd,i")}",
                    $"= c * f{this.Subscript("ctd")} * b{this.Subscript("i")} * x{this.Subscript("i")} + 1.2 * {SymbolCodes.mu} * A{this.Subscript("s,i")} * f{this.Subscript("yd")}",
                    $"= {pos2report.Results.VSJ.c.ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fctd / 10).ToString("0.00", invC)} * {(pos2report.Results.VSJ.Bj / 10).ToString("0.0", invC)} * {(pos2report.Results.VSJ.Xjsz / 10).ToString("0.0", invC)} + 1.2 * {pos2report.Results.VSJ.miu.ToString("0.0", invC)} * {(pos2report.Results.VSJ.Asj / 100).ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fyd / 10).ToString("0.0", invC)}",
                    $"= {(calc1 / 1000).ToString("0.0", invC)} kN",
                };
            rows.Add(row);

            // Only the displayed formula is assembled here. The result is the precomputed Vrdjmax
            // from the results, with HceffSZ printed as h_i.
            row = new List<string>
                {
                    $"V{this.Subscript("Rd,i,max")}",
                    $"= 0.5  * {SymbolCodes.nu}{this.Subscript("i")} * f{this.Subscript("cd")} * b{this.Subscript("i")} * h{this.Subscript("i")}",
                    $"= 0.5  * {pos2report.Results.VSJ.ny.ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fcd / 10).ToString("0.0", invC)} * {(pos2report.Results.VSJ.Bj / 10).ToString("0.0", invC)} * {(pos2report.Results.VSJ.HceffSZ / 10).ToString("0.0", invC)}",
                    $"= {(pos2report.Results.VSJ.Vrdjmax / 1000).ToString("0.0", invC)} kN",
                };
            rows.Add(row);

            // sets out
            row = new List<string>
                {
                    $"b{this.Subscript("i")}",
                    $"= {sBc} - 2 * r",
                    $"= {pos2report.Geometry.Bc[Linear.mm].ToString("0.0", invC)} - 2 * {pos2report.Geometry.Rj[Linear.mm].ToString("0.0", invC)}",
                    $"= {(pos2report.Results.VSJ.Bj).ToString("0.0", invC)} mm",
                };
            // The set-out rows document the inputs above. The printed Bj comes from the results
            // and is not recomputed here from Bc and Rj.
            rows.Add(row);

            row = new List<string>
                {
                    $"x{this.Subscript("i")}",
                    $"= min [x{this.Subscript("c")} - u; 500]",
                    "",
                    $"= {pos2report.Results.VSJ.Xjsz.ToString("0.0", invC)} mm",
                };
            // x_i is the stored Xjsz. The min against 500 and the x_c row that follows appear only
            // as formula text.
            rows.Add(row);

            row = new List<string>
                {
                    $"x{this.Subscript("c")}",
                    $"= 2 * (d - z{this.Subscript("0")})",
                    "",
                    $"= {pos2report.Results.VSJ.Xc.ToString("0.0", invC)} mm",
                };
            rows.Add(row);

            row = new List<string>
                {
                    $"h{this.Subscript("i")}",
                    $"= min [{sHc} - u; 500]",
                    "",
                    $"= {pos2report.Results.VSJ.HceffSZ.ToString("0.0", invC)} mm",
                };
            // h_i for type "T" is HceffSZ, the same value used in the V_Rd,i,max substitution.
            rows.Add(row);

            row = new List<string>
                {
                    $"G{this.Subscript("d,c")}",
                    "",
                    "",
                    $"= {pos2report.Results.VSJ.Gd.ToString("0.0", invC)} kN",
                };
            // G_d,c has no formula or substitution, only VSJ.Gd. The beta row below adds it to
            // V_Ed.
            rows.Add(row);
          }
          else if (pos2report.ConstructiveSpec.CorbelType == "K")
          {
            // Type "K" uses the full corbel height Hc in mm as x_i instead of Xjsz. With Hc 400
            // mm, the type "T" example figures give the same 211.5 kN.
            double calc1 = pos2report.Results.VSJ.c * pos2report.Results.VCALPAR.fctd * pos2report.Results.VSJ.Bj * pos2report.Geometry.Hc[Linear.mm] + 1.2 * pos2report.Results.VSJ.miu * pos2report.Results.VSJ.Asj * pos2report.Results.VCALPAR.fyd;
            // Hc is printed through Linear.cm rather than divided by 10, which gives the same
            // centimetre scale as the other lengths.
            row = new List<string>
                {
                    $"V{this.Subscript("Rd,i")}",
                    $"= c * f{this.Subscript("ctd")} * b{this.Subscript("i")} * x{this.Subscript("i")} + 1.2 * {SymbolCodes.mu} * A{this.Subscript("s,i")} * f{this.Subscript("yd")}",
                    $"= {pos2report.Results.VSJ.c.ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fctd / 10).ToString("0.00", invC)} * {(pos2report.Results.VSJ.Bj / 10).ToString("0.0", invC)} * {pos2report.Geometry.Hc[Linear.cm].ToString("0.0", invC)} + 1.2 * {pos2report.Results.VSJ.miu.ToString("0.0", invC)} * {(pos2report.Results.VSJ.Asj / 100).ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fyd / 10).ToString("0.0", invC)}",
                    $"= {(calc1 / 1000).ToString("0.0", invC)} kN",
                };
            rows.Add(row);

            row = new List<string>
                {
                    $"V{this.Subscript("Rd,i,max")}",
                    $"= 0.5  * {SymbolCodes.nu}{this.Subscript("i")} * f{this.Subscript("cd")} * b{this.Subscript("i")} * h{this.Subscript("i")}",
                    $"= 0.5  * {pos2report.Results.VSJ.ny.ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fcd / 10).ToString("0.0", invC)} * {(pos2report.Results.VSJ.Bj / 10).ToString("0.0", invC)} * {pos2report.Geometry.Hc[Linear.cm].ToString("0.0", invC)}",
                    $"= {(pos2report.Results.VSJ.Vrdjmax / 1000).ToString("0.0", invC)} kN",
                };
            rows.Add(row);

            // sets out
            row = new List<string>
                {
                    $"b{this.Subscript("i")}",
                    $"= {sBc} - 2 * r",
                    $"= {pos2report.Geometry.Bc[Linear.mm].ToString("0.0", invC)} - 2 * {pos2report.Geometry.Rj[Linear.mm].ToString("0.0", invC)}",
                    $"= {(pos2report.Results.VSJ.Bj).ToString("0.0", invC)} mm",
                };
            rows.Add(row);

            // For type "K", x_i and h_i both print Hc in mm, matching the height used in both
            // resistance rows.
            row = new List<string>
                {
                    $"x{this.Subscript("i")}",
                    $"= h{this.Subscript("c")}",
                    "",
                    $"= {pos2report.Geometry.Hc[Linear.mm].ToString("0.0", invC)} mm",
                };
            rows.Add(row);

            row = new List<string>
                {
                    $"h{this.Subscript("i")}",
                    $"= {sHc}",
                    "",
                    $"= {pos2report.Geometry.Hc[Linear.mm].ToString("0.0", invC)} mm",
                };
            rows.Add(row);
          }

          // Rows from here through the beta row are shared by types "T" and "K".
          row = new List<string>
            {
                $"A{this.Subscript("s,i")}",
                $"= A{this.Subscript("s,sc,T")}",
                "",
                $"= {pos2report.Results.VSJ.Asj.ToString("0.0", invC)} mm²",
            };
          rows.Add(row);

          // The divisor 1.8 exists only in the printed text. The result is the fctd already stored
          // in VCALPAR, and both sides stay in N/mm², unlike the scaled capacity rows.
          row = new List<string>
            {
                $"f{this.Subscript("ctd")}",
                $"= f{this.Subscript("ctk,0.05")} / {SymbolCodes.gamma}{this.Subscript("ct")}",
                $"= {pos2report.Results.VCALPAR.fctk005.ToString("0.0", invC)} / 1.8",
                $"= {pos2report.Results.VCALPAR.fctd.ToString("0.0", invC)} N/mm²",
            };
          rows.Add(row);

          // beta 
          row = new List<string>
            {
                $"(V{this.Subscript("Ed")} + G{this.Subscript("d,c")}) / V{this.Subscript("Rd,i,rcc")}",
                "",
                $"= ({pos2report.DesignLoad.Fed[Pointload.kN].ToString("0.0", invC)} + {pos2report.Results.VSJ.Gd.ToString("0.0", invC)}) / {(pos2report.Results.VSJ.Vrdj /1000).ToString("0.0", invC)}",
                (pos2report.Results.VSJ.Beta > 1) ? $"= <Span Foreground=\"Red\">{pos2report.Results.VSJ.Beta.ToString("P", invC)}</Span>" : $"= {pos2report.Results.VSJ.Beta.ToString("P", invC)}",
            };
          // Utilisation is printed with the "P" format, so a Beta of 0.85 shows as "85.00 %". Only
          // a Beta above 1 is wrapped in a red Span; exactly 1 stays black.
          rows.Add(row);
        }
        else
        {
          // The stress-based proof keeps resistances and actions in N/mm², so Vedj and Vrdj are
          // printed without scaling.
          this.WriteFLine(GeneralResource.RSProofTitleSJDINEN, "Black", true, "", "14", false);

          // The utilisation row opens the table as a summary, and an identical row closes it.
          List<string> row = new List<string>
            {
                $"V{this.Subscript("Ed")} / V{this.Subscript("Rdi")}",
                "",
                $"= {pos2report.Results.VSJ.Vedj.ToString("0.0", invC)} / {pos2report.Results.VSJ.Vrdj.ToString("0.0", invC)}",
                (pos2report.Results.VSJ.Beta > 1) ? $"= <Span Foreground=\"Red\">{pos2report.Results.VSJ.Beta.ToString("P", invC)}</Span>" : $"= {pos2report.Results.VSJ.Beta.ToString("P", invC)}",
            };
          rows.Add(row);

          // Fed is read in N, and d and Bj in mm, so V_Ed is a stress. For example, 200000 / (0.9
          // * 300 * 300) gives 2.47 N/mm².
          row = new List<string>
            {
                $"V{this.Subscript("Ed")}",
                $"= F{this.Subscript("Ed")} / (0.9d * b{this.Subscript("i")})",
                $"= {pos2report.DesignLoad.Fed[Pointload.N].ToString("0.0", invC)} / (0.9 * {pos2report.Results.VCALPAR.d.ToString("0.0", invC)} * {pos2report.Results.VSJ.Bj.ToString("0.0", invC)})",
                $"= {pos2report.Results.VSJ.Vedj.ToString("0.00", invC)} N/mm²",
            };
          rows.Add(row);

          // sets out
          row = new List<string>
            {
                $"b{this.Subscript("i")}",
                $"= {sBc} - 2 * r",
                $"= {pos2report.Geometry.Bc[Linear.mm].ToString("0.0", invC)} - 2 * {pos2report.Geometry.Rj[Linear.mm].ToString("0.0", invC)}",
                $"= {(pos2report.Results.VSJ.Bj).ToString("0.0", invC)} mm",
            };
          rows.Add(row);

          row = new List<string>
            {
                $"V{this.Subscript("Rdi")}",
                $"= min [V{this.Subscript("Rdi,1")}; V{this.Subscript("Rdi,2")}]",
                "",
                $"= {pos2report.Results.VSJ.Vrdj.ToString("0.00", invC)} N/mm²",
            };
          rows.Add(row);

          // rci,1
          double calc1 = pos2report.Results.VSJ.c * pos2report.Results.VCALPAR.fctd + pos2report.Results.VSJ.Rho * pos2report.Results.VCALPAR.fyd * (1.2 * pos2report.Results.VSJ.miu * Math.Sin(Math.PI / 2) + Math.Cos(Math.PI / 2));
          // calc1 evaluates V_Rdi,1 with the angle fixed at 90°. The sine is 1 and the cosine is
          // near zero, so it reduces to c * fctd + Rho * fyd * 1.2 * miu. For example, c 0.2, fctd
          // 1.2, Rho 0.005, fyd 435 and miu 0.7 give 0.24 + 1.827, printed as 2.07 N/mm².
          row = new List<string>
            {
                $"V{this.Subscript("Rdi,1")}",
                $"= c * f{this.Subscript("ctd")} + {SymbolCodes.rho} * f{this.Subscript("yd")} * (1.2 * {SymbolCodes.mu} * sin{SymbolCodes.aplha} + cos{SymbolCodes.aplha})",
                $"= {pos2report.Results.VSJ.c.ToString("0.0", invC)} * {pos2report.Results.VCALPAR.fctd.ToString("0.0", invC)} + {pos2report.Results.VSJ.Rho.ToString("0.000", invC)} * {pos2report.Results.VCALPAR.fyd.ToString("0.0", invC)} * (1.2 * {pos2report.Results.VSJ.miu.ToString("0.0", invC)} * sin{"90°"} + cos{"90°"})",
                $"= {calc1.ToString("0.00", invC)} N/mm²",
            };
          rows.Add(row);

          // rho
          row = new List<string>
            {
                $"{SymbolCodes.rho}",
                $"= A{this.Subscript("s")} / (b{this.Subscript("i")} * {sHc})",
                $"= {pos2report.Results.VSJ.Asj.ToString("0.0", invC)} / ({pos2report.Results.VSJ.Bj.ToString("0.0", invC)} * {pos2report.Geometry.Hc[Linear.mm].ToString("0.0", invC)})",
                $"= {pos2report.Results.VSJ.Rho.ToString("0.000", invC)}",
            };
          // Rho comes from the results and is printed with three decimals; for example, 500 / (300
          // * 400) shows as 0.004.
          rows.Add(row);

          // rci,2
          double calc2 = 0.5 * pos2report.Results.VSJ.ny * pos2report.Results.VCALPAR.fcd;
          // calc2 is 0.5 * ny * fcd, the second term of the min in the V_Rdi row. For example, 0.5
          // * 0.6 * 20 prints as 6.00 N/mm².
          row = new List<string>
            {
                $"{SymbolCodes.nu}{this.Subscript("Rdi,2")}",
                $"= 0.5  * {SymbolCodes.nu} * f{this.Subscript("cd")}",
                $"= 0.5  * {pos2report.Results.VSJ.ny.ToString("0.0", invC)} * {pos2report.Results.VCALPAR.fcd.ToString("0.0", invC)}",
                $"= {calc2.ToString("0.00", invC)} N/mm²",
            };
          rows.Add(row);

          // beta 
          row = new List<string>
            {
                $"V{this.Subscript("Ed")} / V{this.Subscript("Rdi")}",
                "",
                $"= {pos2report.Results.VSJ.Vedj.ToString("0.0", invC)} / {pos2report.Results.VSJ.Vrdj.ToString("0.0", invC)}",
                (pos2report.Results.VSJ.Beta > 1) ? $"= <Span Foreground=\"Red\">{pos2report.Results.VSJ.Beta.ToString("P", invC)}</Span>" : $"= {pos2report.Results.VSJ.Beta.ToString("P", invC)}",
            };
          rows.Add(row);
        }

        // One call renders the rows gathered by whichever branch ran. The four alignments apply
        // per column, centring the symbol and the result.
        this.WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidths, null, "Center", "Left", "Left", "Center", null, null, false);
        // Clearing is needed because the type "K" tooth table reuses this list. Without it, the
        // proof rows would be printed again ahead of the tooth rows.
        rows.Clear();

        // shear joint hint
        if ((pos2report.ConstructiveSpec.CorbelType == "T") || (pos2report.ConstructiveSpec.CorbelType == "K"))
          this.WriteFLine(GeneralResource.RSJointHint);

        // Only type "K" gets the tooth proposal, written as a titled hint followed by its own
        // table.
        if (pos2report.ConstructiveSpec.CorbelType == "K")
        {
          this.WriteFLine("");
          this.WriteFLine(GeneralResource.RSJointToothProposal, "Black", true, "", "14", false);

          this.WriteFLine("");
          this.WriteFLine(GeneralResource.RSJointToothHint);

          // Both tooth heights are proposed as 5 * Tj and printed with no decimals, so Tj 12 mm
          // gives 60 mm. The third column states the 10 * d_z upper bound as text only.
          List<string> row = new List<string>
            {
                $"h{this.Subscript("1")}",
                $"= 5 * d{this.Subscript("z")}",
                $"≤ 10 * d{this.Subscript("z")}",
                $"= {(5 * pos2report.Geometry.Tj[Linear.mm]).ToString("F0", invC)} mm",
            };
          rows.Add(row);

          row = new List<string>
            {
                $"h{this.Subscript("2")}",
                $"= 5 * d{this.Subscript("z")}",
                $"≤ 10 * d{this.Subscript("z")}",
                $"= {(5 * pos2report.Geometry.Tj[Linear.mm]).ToString("F0", invC)} mm",
            };
          rows.Add(row);

          // Since h1 and h2 are set equal, their ratio is the fixed text 1.0. It is shown against
          // the lower limit 0.8 here and the upper limit 1.25 in the next row.
          row = new List<string>
            {
                $"h{this.Subscript("1")} / h{this.Subscript("2")}",
                "",
                "= 1.0",
                "≥ 0.8",
            };
          rows.Add(row);
          row = new List<string>
            {
                $"h{this.Subscript("1")} / h{this.Subscript("2")}",
                "",
                "= 1.0",
                "≤ 1.25",
            };
          rows.Add(row);

          // Renders the tooth rows with the same column widths and alignments as the proof table,
          // still inside the open Figure.
          this.WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidths, null, "Center", "Left", "Left", "Center", null, null, false);
        }

        // Closes the two tags opened at the start of the guarded block, in reverse order, so the
        // appended markup nests correctly.
        this.sb.Append("</Figure>");
        this.sb.Append("</Paragraph>");
      }
    }

    #endregion
  }
}
