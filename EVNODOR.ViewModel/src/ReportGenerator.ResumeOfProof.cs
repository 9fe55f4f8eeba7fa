/*
 * Writes two report sections, a proof summary and a connector description, by appending
 * flow-document markup to the shared sb builder through the class's table and line helpers. The
 * summary picks its checks from the application type. Corbels get one sequence, beams and wall
 * beams another, and any other type gets only the heading inside the figure. Each check fills the
 * shared res, titles and resume lists, writes them as one table, then clears resume so the next
 * check starts empty. Where a check tests results.SolutionName and finds it empty, it writes
 * placeholder rows with n/a instead of computed values.
 */
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;
using System;
using System.Collections.Generic;


namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Text section : EVNODOR : Resume of Prove
        /// </summary>
        void ResumeOfProofText(IResults results)
        {
            // Both colours are passed unchanged to every summary table as the helper's two colour
            // arguments.
            string fColor = "Black";
            string tColor = "Black";

            // The concrete type is the key for the minimum-dimension lookups in the anchorage
            // checks of both branches.
            var concrType = pos2report.ConstructiveSpec.Concrete;

            // Lc in millimetres; the corbel anchorage check compares it against the minimum taken
            // from MinLcDict.
            double bC = pos2report.Geometry.Lc[Linear.mm];
            // Template row for placeholders. Index 0 is overwritten with each check's label and
            // the other three cells read n/a, so a copy of it is the row shown when there is no
            // solution name.
            List<string> res = new List<string>() { "", "n/a", "n/a", "n/a" };
            // The paragraph and figure opened here are closed at the end of the method after every
            // branch, so all tables written in between sit inside one figure that is kept
            // together.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            WriteFLine(Resources.GeneralResource.RSResumeTitle, "Black", true, "", "14", false);
            // Header row shared by the four-column tables. Checks overwrite entries 1 and 2 before
            // writing, so a check that sets only one entry inherits the other from the initial
            // list or from the previous check.
            var titles = new List<string>() { "",
                                     "F" + Subscript("Ed") + "[kN]",
                                     "F" + Subscript("Rd,LP") + "[kN]",
                                     Resources.GeneralResource.RSUtilisation
                                    };
            // Widths in the same order as the four cells of each row.
            var columnWidth = new List<int>() { 250, 150, 150, 150 };
            // Rows collected for the table being built; cleared after every write so rows never
            // carry into the next table.
            List<List<string>> resume = [];

            ////corbel  K, T, M
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel)
            {// corbel M  remove vrdj
                // Corbel shear check of the design force against VRd,max. Only titles[2] is set,
                // so titles[1] still reads F_Ed from the initial list at this point.
                if (results.VSRC != null)
                {   // corbel verify VrdMax
                    res[0] = Resources.GeneralResource.RSCorbelShear;
                    titles[2] = "V" + Subscript("Rd,max") + "[kN]";
                    if (results.SolutionName == "")
                        resume.Add(new List<string>(res));
                    else
                    {
                        // Resistances are held in N and divided by 1000 for kN, so a VRdmax of
                        // 245300 becomes "245.3". A Beta over 1 is wrapped in a red span, and a
                        // Beta of 0.853 prints as 85.30 % with the invariant culture.
                        var r = new List<string>() { res[0],
                                       pos2report.DesignLoad.Fed[Pointload.kN].ToString("F1"),
                                       (results.VSRC.VRdmax / 1000.0).ToString("F1"),
                                       results.VSRC.Beta > 1? "<Span Foreground=\"Red\">" + results.VSRC.Beta.ToString("P", invC) + "</Span>":  results.VSRC.Beta.ToString("P", invC)
                        };
                        resume.Add(r);
                    }
                    // The alignments and widths here are the same ones used by the other
                    // four-column checks in this method.
                    WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                    resume.Clear();
                }
                // Tension check of the corbel, comparing Zed with a resistance built from the
                // provided area, both shown in kN.
                if (results.VHSCCS != null)
                {   // corbel tension force    remove aszrd
                    res[0] = Resources.GeneralResource.RSHSCTension;
                    titles[1] = "Z" + Subscript("Ed") + "[kN]";
                    titles[2] = "Z" + Subscript("Rd") + "[kN]";
                    if (results.SolutionName == "")
                        resume.Add(new List<string>(res));
                    else
                    {
                        // Zrd is derived here as AsHSCvorh times fyd rather than read from the
                        // results. With 452 mm² and 435 N/mm² that is 196620 N, shown as 196.6.
                        var r = new List<string>() { res[0],
                                       (results.VHSCCS.Zed / 1000.0).ToString("F1"),
                                       (results.VHSCCS.AsHSCvorh * results.VCALPAR.fyd / 1000.0).ToString("F1"),
                                       results.VHSCCS.Beta > 1?"<Span Foreground=\"Red\">"+results.VHSCCS.Beta.ToString("P", invC)+"</Span>": results.VHSCCS.Beta.ToString("P", invC)
                        };
                        resume.Add(r);
                    }
                    WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                    resume.Clear();
                }
                // Corbel JointShear  remove vdj
                if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel && pos2report.ConstructiveSpec.CorbelType != "M")
                {
                    if (results.VSJ != null)
                    {
                        // Types T and K report joint shear as forces in kN, with the design force
                        // taken from Fed.
                        if (pos2report.ConstructiveSpec.CorbelType == "T" || pos2report.ConstructiveSpec.CorbelType == "K")
                        {
                            res[0] = Resources.GeneralResource.RSShearJoint;
                            titles[1] = "V" + Subscript("Ed") + "[kN]";
                            titles[2] = "V" + Subscript("Rdj") + "[kN]";
                            if (results.SolutionName == "")
                                resume.Add(new List<string>(res));
                            else
                            {
                                // Beta is formatted without invC, so the percent text follows the
                                // current culture, and values over 1 get no red span in this
                                // check.
                                var r = new List<string>() { res[0],
                                       pos2report.DesignLoad.Fed[Pointload.kN].ToString("F1"),
                                       (results.VSJ.Vrdj / 1000.0).ToString("F1"),
                                       results.VSJ.Beta.ToString("P")
                                };
                                resume.Add(r);
                            }
                        }
                        else
                        {
                            // Other corbel types report joint shear as stresses in N/mm², using
                            // Vedj and Vrdj without scaling.
                            res[0] = Resources.GeneralResource.RSShearJoint;
                            titles[1] = "V" + Subscript("Ed") + "[N/mm²]";
                            titles[2] = "V" + Subscript("Rdi") + "[N/mm²]";
                            if (results.SolutionName == "")
                                resume.Add(new List<string>(res));
                            else
                            {
                                var r = new List<string>() { res[0],
                                            results.VSJ.Vedj.ToString("F1"),
                                            results.VSJ.Vrdj.ToString("F1"),
                                            results.VSJ.Beta.ToString("P")
                                };
                                resume.Add(r);
                            }
                        }
                        // One table is written per joint-shear result, whichever unit pair was
                        // chosen above.
                        WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                        resume.Clear();
                    }
                }
                // Local compression under the load plane, comparing Fed with FRdLP. Both header
                // entries are reset because the tension or joint checks may have changed them.
                if (results.VCCF != null)
                {   // Concentrated force LoadPlane
                    titles[1] = "F" + Subscript("Ed") + "[kN]";
                    titles[2] = "F" + Subscript("Rd,LP") + "[kN]";
                    res[0] = Resources.GeneralResource.RSConComp;
                    if (results.SolutionName == "")
                        resume.Add(new List<string>(res));
                    else
                    {
                        var r = new List<string>() { res[0],
                                       pos2report.DesignLoad.Fed[Pointload.kN].ToString("F1"),
                                       (results.VCCF.FRdLP / 1000.0).ToString("F1"),
                                       results.VCCF.Beta > 1?"<Span Foreground=\"Red\">"+results.VCCF.Beta.ToString("P",invC)+"</Span>":results.VCCF.Beta.ToString("P",invC)
                        };
                        resume.Add(r);
                    }
                    WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                    resume.Clear();
                }
                if (results.VHSCAC != null)
                {
                    // The minimum corbel dimensions for the current concrete type decide whether
                    // the anchorage is shown as a force check or as an overlap check.
                    var minBc = pos2report.EVNODORAnchor.MinBcDict[concrType];
                    var minLc = pos2report.EVNODORAnchor.MinLcDict[concrType];
                    res[0] = Resources.GeneralResource.RSHSCAnchorage;
                    
                    // The force check is chosen when there is more than one layer, when Bc is
                    // below minBc, or when bC is below minLc. Take nLayer 1, Bc 300 against minBc
                    // 250, and bC 200 against minLc 180: the condition is false, so the overlap
                    // row is written.
                    if (!(pos2report.Results.VHSCCS.nLayer <= 1 && !(Bc < minBc)) || bC < minLc)
                    {
                        titles[1] = "Z" + Subscript("Ed") + "[kN]";
                        titles[2] = "Z" + Subscript("Rd") + "[kN]";
                        if (results.SolutionName == "")
                            resume.Add(new List<string>(res));
                        else
                        { // anchorage zrd>zed
                            var r = new List<string>() { res[0],
                                    (results.VHSCAC.Zed / 1000.0).ToString("F1"),
                                    (results.VHSCAC.Zrd / 1000.0).ToString("F1"),
                                    results.VHSCAC.Beta > 1?"<Span Foreground=\"Red\">"+results.VHSCAC.Beta.ToString("P",invC)+"</Span>":results.VHSCAC.Beta.ToString("P",invC)
                            };
                            resume.Add(r);
                        }
                        WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                    }
                    else
                    {
                        // In the overlap case the row carries a verdict text instead of numbers,
                        // and the table gets null in place of headers and centred first columns.
                        titles[1] = "ü" + Subscript("min") + " [mm]";
                        titles[2] = "ü [mm]";
                        if (results.SolutionName == "")
                            resume.Add(new List<string>() { res[0], "", "n/a", "" });
                        else
                        { // anchorage einbindetiefe insufficient
                            // The verdict is not verified when Uemin exceeds Ue. Uemin 120 and Ue
                            // 100 give a ratio of 1.2, which is shown as the red not-verified
                            // text.
                            var r = new List<string>() { res[0],
                                "",
                                results.VHSCAC.Uemin / results.VHSCAC.Ue > 1? "<Span Foreground=\"Red\">"+Resources.GeneralResource.RSNotVerified+"</Span>":Resources.GeneralResource.RSVerified,
                                ""
                            };
                            resume.Add(r);
                        }
                        WriteTableBlock(titles.Count, "", null, resume, null, null, fColor, tColor, false, columnWidth, null, "Center", "Center", "Left", "Center");
                    }
                    resume.Clear();
                }
                if (results.VHSCACOL != null)
                {   // anchorage in column
                    // Anchorage in the column is reported only as a verdict, with the first and
                    // last value cells left empty.
                    res[0] = Resources.GeneralResource.RSHSCAnchorageColumn;
                    titles[1] = "rqd. n" + Subscript("col,w");
                    titles[2] = "prov. n" + Subscript("col,w");
                    if (results.SolutionName == "")
                        resume.Add(new List<string>() { res[0], "", "n/a", "" });
                    else
                    { // anchorage transverse reinforcement
                        // A Beta over 1 gives a red not-verified text. A comment that exactly
                        // matches the text on the next line replaces the verdict with the red
                        // RSRqdVerifyM message, whatever Beta was.
                        string cTx = results.VHSCACOL.Beta > 1? "<Span Foreground=\"Red\">"+Resources.GeneralResource.RSNotVerified+"</Span>": Resources.GeneralResource.RSVerified;
                        if (results.VHSCACOL.Comment == "invalid column size for HBS-05-SG")
                            cTx = "<Span Foreground=\"Red\">" + Resources.GeneralResource.RSRqdVerifyM + "</Span>";
                        var r = new List<string>() { res[0],
                                "",
                                cTx,
                                ""
                            };
                        resume.Add(r);
                    }
                    // Narrow outer columns and a wide third column leave room for the verdict
                    // text. This list is local, so columnWidth keeps its value.
                    var columnWidthCol = new List<int>() { 250, 50, 350, 50 };
                    WriteTableBlock(titles.Count, "", null, resume, null, null, fColor, tColor, false, columnWidthCol, null, "Center", "Center", "Left", "Center");
                    resume.Clear();
                }
                // Dimension proposals appear only when the VCD utilisation exceeds 1. Width and
                // height are then tested separately, so zero, one or two rows may be written.
                if (results.VCD != null && results.VCD.Beta > 1)
                {   // width need to be extended
                    // The width proposal prints the required width Bcerf rounded to whole
                    // millimetres when it exceeds Bc.
                    if (results.VCD.Bcerf > Bc)
                    {
                        res[0] = Resources.GeneralResource.RSCorbelB;
                        var r = new List<string>() { res[0],
                                "<Span Foreground=\"Red\">"+Resources.GeneralResource.RSNotVerified+"</Span>",
                                Resources.GeneralResource.RSProposalCorbelB+" b" + Subscript("c")+" = "+ results.VCD.Bcerf.ToString("F0")+"mm",
                            };
                        resume.Add(r);
                    }
                    // height need to be extended
                    if (results.VCD.Hcerf > Hc - pos2report.Geometry.Evnodor[Linear.mm])
                    {
                        // Height is compared against Hc minus the Evnodor dimension. With Hc 400
                        // and 50 that leaves 350, so an Hcerf of 380 produces this row.
                        res[0] = Resources.GeneralResource.RSCorbelH;
                        var r = new List<string>() { res[0],
                            "<Span Foreground=\"Red\">"+Resources.GeneralResource.RSNotVerified+"</Span>",
                            Resources.GeneralResource.RSProposalCorbelH+" h" + Subscript("c") +":"+ results.VCD.Hcerf.ToString("F0")+"mm",
                        };
                        resume.Add(r);
                    }
                    // These rows have three cells, so the width list is replaced with three
                    // entries. columnWidth keeps this value for any later table in this method
                    // that passes it.
                    columnWidth = new List<int>() { 250, 150, 300 };
                    WriteTableBlock(3, "", null, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                    resume.Clear();
                    if (results.VCD.Bcerf > Bc && pos2report.ConstructiveSpec.CorbelType != "M")
                    {
                        // The width hint follows the table only for a width shortfall and only for
                        // corbel types other than M.
                        WriteFLine(Resources.GeneralResource.RSVCDBcHint);
                    }
                }
                // VHSCCS is null-checked here, as in the blocks above. Line 151 still assumes
                // tension results exist for every corbel.
                if (results.VHSCCS != null && results.VHSCCS.BL_vorh < results.VHSCCS.BL_min)
                {
                    // Two-cell row: the label, then a red hint formatted with the minimum bearing
                    // length rounded to whole millimetres.
                    var v = new List<string>() { Resources.GeneralResource.RSBearingB, "<Span Foreground=\"Red\">"+string.Format(Resources.GeneralResource.RSMinBLHint2, Position.Results.VHSCCS.BL_min.ToString("F0"))+"</Span>"};
                    resume.Add(v);
                    columnWidth = new List<int>() { 250, 450 };
                    WriteTableBlock(2, "", null, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                    resume.Clear();
                }
                // if CW selected
                if (results.VCW != null)
                {   // crack width
                    // Crack width is reported only when the plus version is enabled and the
                    // position asks for this check, even if VCW exists.
                    if (IsPlusVersionEnabled && pos2report.IsCW2Verify)
                    {
                        res[0] = Resources.GeneralResource.RSCrackWidth;
                        titles[1] = "d" + Subscript("A") + "[mm]";
                        titles[2] = "d" + Subscript("A,lim") + "[mm]";
                        if (results.SolutionName == "")
                            resume.Add(new List<string>(res));
                        else
                        {
                            // The diameter comes from the tension results. Without VHSCCS no row
                            // is added, and the table below is written with headers and no row.
                            if (results.VHSCCS is not null)
                            {
                                var r = new List<string>() { res[0],
                                results.VHSCCS.DA.ToString("F1"),
                                results.VCW.DAlim.ToString("F1"),
                                results.VCW.Beta > 1? "<Span Foreground=\"Red\">"+results.VCW.Beta.ToString("P",invC)+"</Span>":results.VCW.Beta.ToString("P",invC)
                            };
                                resume.Add(r);
                            }
                        }
                        WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                        resume.Clear();
                    }
                }
            }
            // Beam VE or Wallbeam Vc
            else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallBeam) //  Beam
            {
                // Beam and wall-beam anchorage uses the beam minimum dimensions for the concrete
                // type.
                if (results.VHSCAC != null)
                {
                    double minBc = pos2report.EVNODORAnchor.MinBcbeamDict[concrType];
                    double minHc = pos2report.EVNODORAnchor.MinHcbeamDict[concrType];
                    res[0] = Resources.GeneralResource.RSHSCAnchorageBearing;
                    // The force check is used when Bc or Hc is below its minimum or there is more
                    // than one layer. Otherwise the provided and required anchorage lengths are
                    // compared.
                    if (minBc > pos2report.Geometry.Bc[Linear.mm] || minHc > pos2report.Geometry.Hc[Linear.mm] || results.VHSCCS.nLayer > 1)
                    {
                        titles[1] = "Z" + Subscript("Ed") + "[kN]";
                        titles[2] = "Z" + Subscript("Rd") + "[kN]";
                        // The utilisation is computed here as Zed divided by Zrd instead of being
                        // read from Beta, and the cell is prefixed with "= ".
                        var ratio = results.VHSCAC.Zed / results.VHSCAC.Zrd;
                        var r = new List<string>() { res[0],
                                (results.VHSCAC.Zed / 1000.0).ToString("F1"),
                                (results.VHSCAC.Zrd / 1000.0).ToString("F1"),
                                ratio>1?"= <Span Foreground=\"Red\">"+ratio.ToString("P",invC)+"</Span>":"= "+ratio.ToString("P",invC)
                            };
                        resume.Add(r);
                        WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                        resume.Clear();
                    }
                    else
                    {
                        titles[1] = "l" + Subscript("bd,prov") + "[mm]";
                        titles[2] = "l" + Subscript("bd,rqd") + "[mm]";
                        // The required length is the larger of Uemin plus AL and 6.7 times the
                        // thread size. With Uemin 150, AL 40 and thread 20 this is max(190, 134) =
                        // 190.
                        var ld6 = Math.Max(results.VHSCAC.Uemin + results.VHSCAC.AL, 6.7 * pos2report.EVNODORAnchor.Thread);
                        var elastomerLength = pos2report.ConstructiveSpec.UseElastomerlager ? pos2report.Geometry.A_L2[Linear.mm] : 0;
                        // The provided length is A minus CvBst, less A_L2 when an elastomer
                        // bearing is used. With A 300, CvBst 30 and no elastomer the length is
                        // 270, so the utilisation is 190/270, printed as 70.37 %.
                        var ef = pos2report.Geometry.A[Linear.mm] - results.VCALPAR.CvBst - elastomerLength;
                        var utilisation = ld6 / ef;
                        var r = new List<string>() { res[0],
                                ef.ToString("F1"),
                                ld6.ToString("F1"),
                                utilisation>1?"<Span Foreground=\"Red\">"+utilisation.ToString("P",invC)+"</Span>":utilisation.ToString("P",invC)
                        };
                        resume.Add(r);

                        WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                        resume.Clear();
                    }
                    // 2.d --> Verankerungstiefe
                    var ut = pos2report.Results.VHSCAC.Uemin / pos2report.Results.VHSCAC.Ue;
                    // The overlap row is written only when Uemin/Ue exceeds 1 or is negative, and
                    // its label cell stays empty. A negative ratio prints as a red infinity sign
                    // instead of a percentage.
                    if (ut > 1 || ut < 0)
                    {
                        titles[1] = "ü" + Subscript("min") + "[mm]";
                        titles[2] = "ü" + Subscript("prov") + "[mm]";
                        var r = new List<string>() { "",
                                results.VHSCAC.Uemin.ToString("F0", invC),
                                results.VHSCAC.Ue.ToString("F0", invC),
                                ut < 0? "<Span Foreground=\"Red\">"+"\u221e"+"</Span>":ut>1? "<Span Foreground=\"Red\">"+ut.ToString("P",invC)+"</Span>":ut.ToString("P",invC)
                        };
                        resume.Add(r);
                        WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                        resume.Clear();
                    }
                }

                // Clearing here keeps the shear table empty whichever anchorage path ran.
                resume.Clear();
                // VEd design shear loading
                if (results.VSRC != null)
                {// Beam/Wallbeam  remove vrdj
                    res[0] = Resources.GeneralResource.RSBeamShear;
                    titles[1] = "V" + Subscript("Ed") + "[kN]";
                    titles[2] = "V" + Subscript("Rd,max") + "[kN]";
                    // When VEdred divided by VRdc is at most 1, the table reports against VRd,c
                    // with that ratio, so 80000 over 100000 prints 80.00 %. Otherwise it reports
                    // against VRd,max with Beta, in red above 1.
                    if (results.VSRC.VEdred / results.VSRC.VRdc <= 1)
                    {
                        titles[2] = "V" + Subscript("Rd,c") + "[kN]";
                        var r = new List<string>() { res[0],
                                       pos2report.DesignLoad.Ved[Pointload.kN].ToString("F1"),
                                       (results.VSRC.VRdc / 1000.0).ToString("F1"),
                                       (results.VSRC.VEdred / results.VSRC.VRdc).ToString("P",invC)
                        };
                        resume.Add(r);
                    }
                    else
                    {
                        var r = new List<string>() { res[0],
                                       pos2report.DesignLoad.Ved[Pointload.kN].ToString("F1"),
                                       (results.VSRC.VRdmax / 1000.0).ToString("F1"),
                                       results.VSRC.Beta > 1? "<Span Foreground=\"Red\">" + results.VSRC.Beta.ToString("P",invC) + "</Span>" : results.VSRC.Beta.ToString("P",invC)
                        };
                        resume.Add(r);
                    }
                    WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                }
                resume.Clear();
                // local distribution in beam MRd
                if (results.VCCF != null && results.VCCF.Relevant)
                {   //fed for corbel, ved for beam/wallbeam 
                    // Picks Fed or Ved as the design value for the first value column, depending
                    // on the application type.
                    var isRcorbel = pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel;
                    var Ed = isRcorbel ? pos2report.DesignLoad.Fed[Pointload.kN] : pos2report.DesignLoad.Ved[Pointload.kN];
                    titles[1] = (isRcorbel)? "F" : "V" + Subscript("Ed") + "[kN]";
                    // The resistance column shows FRdLP converted to kN under the F_Rd,u header.
                    titles[2] = "F" + Subscript("Rd,u") + "[kN]";
                    res[0] = Resources.GeneralResource.RSConComp;
                    if (results.SolutionName == "")
                        resume.Add(new List<string>(res));
                    else
                    {
                        var r = new List<string>() { res[0],
                                       Ed.ToString("F1"),
                                       (results.VCCF.FRdLP / 1000.0).ToString("F1"),
                                       results.VCCF.Beta > 1? "<Span Foreground=\"Red\">" + results.VCCF.Beta.ToString("P",invC) + "</Span>" : results.VCCF.Beta.ToString("P",invC)
                        };
                        resume.Add(r);
                    }
                   
                    WriteTableBlock(titles.Count, "", titles, resume, null, null, fColor, tColor, false, columnWidth, null, "Right", "Right", "Left", "Center");
                    resume.Clear();
                }
                // anchorage in column
                res[0] = Resources.GeneralResource.RSDesignRules;
                if (results.SolutionName == "")
                    resume.Add(new List<string>() { res[0], "", "n/a", "" });
                else
                { // anchorage transverse reinforcement
                    string cTx = results.VHSCACOL.Beta > 1? "<Span Foreground=\"Red\">" + Resources.GeneralResource.RSNotVerified + "</Span>" : Resources.GeneralResource.RSVerified;
                    if (results.VHSCACOL.Comment == "invalid column size for HBS-05-SG")
                        cTx = "<Span Foreground=\"Red\">" + Resources.GeneralResource.RSRqdVerifyM + "</Span>";
                    var r = new List<string>() { res[0],
                                "",
                                cTx,
                                ""
                            };
                    resume.Add(r);
                }
                // columnWidth is replaced with the verdict layout, and null is passed in place of
                // headers.
                columnWidth = new List<int>() { 250, 50, 350, 50 };
                WriteTableBlock(titles.Count, "", null, resume, null, null, fColor, tColor, false, columnWidth, null, "Center", "Center", "Left", "Center");
                resume.Clear();
            }
            // Closes the figure and paragraph in reverse order of their opening at the start of
            // the method.
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
        }

        /// <summary>
        /// DalnonoStudConnectDesc
        /// </summary>
        void DalnonoStudConnectDesc()
        {
            // Connector description as seven label-value rows of three cells each, with the middle
            // cell empty, written as one titled table.
            List<List<string>> t2w = [];
            var rows = new List<string>() { Resources.GeneralResource.RSAnchorSys, "", "Dalnono Stud Connector EVNODOR" };
            t2w.Add(rows);
            // The type label is built as type-diameter, with a second type appended when EVNODORType2
            // is not empty. Both parts use the same diameter DA.
            string evnodorTxt = $"{pos2report.Results.VHSCCS.EVNODORType}-{pos2report.Results.VHSCCS.DA}";
            if (pos2report.Results.VHSCCS.EVNODORType2 != "")
                evnodorTxt += $" + {pos2report.Results.VHSCCS.EVNODORType2}-{pos2report.Results.VHSCCS.DA}";
            rows = new List<string>() { Resources.GeneralResource.RSItemName + "/" + Resources.GeneralResource.RSType, "", evnodorTxt };
            t2w.Add(rows);
            // The "#" format prints the diameter without decimals, so 16.0 prints as 16.
            List<string> row =
            [
                Resources.GeneralResource.RSNominalDia,
                "",
                "Ød" +Subscript("a")+ " = " + pos2report.Results.VHSCCS.DA.ToString("#")+ " mm"
            ];
            t2w.Add(row);
            rows = new List<string>() { Resources.GeneralResource.RSAnchorForm, "", Resources.GeneralResource.RSAnchorFormEVNODOR };
            t2w.Add(rows);
            // The material row writes yield strength 500 N/mm² and partial factor 1.15 as literal
            // text beside the anchor's material name.
            row =
            [
                Resources.GeneralResource.RSMat,
                "",
                $"{pos2report.EVNODORAnchor.Material}, f{Subscript("yk")} = 500 N/mm², γ{Subscript("s")} = 1.15"
            ];
            t2w.Add(row);
            // The two approval texts are joined with a line break so they share one cell.
            rows = new List<string>() { Resources.GeneralResource.RSApprovals, "", $"{Resources.GeneralResource.RSApprovalEVNODOR}<LineBreak/>{Resources.GeneralResource.RSApproval2167}" };
            t2w.Add(rows);
            rows = new List<string>() { Resources.GeneralResource.RSDoP, "", Resources.GeneralResource.RSDoPNo };
            t2w.Add(rows);
            // Only two widths are given for the three-column table.
            List<int> colWidth = [250, 100];
            // Empty strings replace the colours used by the summary tables, and the section title
            // is passed as the table title.
            WriteTableBlock(3, Resources.GeneralResource.RSReportTitleEVNODOR, null, t2w, "", "", "", "", false, colWidth, null, "Center", "Left", "Left", "Left");
            // Clears the local rows once they are written; t2w is used only inside this method.
            t2w.Clear();
        }

       
    }
}
