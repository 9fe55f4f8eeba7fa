/*
 * Appends the input section of the report to the shared sb builder, reading mostly from pos2report
 * and partly from the results argument. A red hint paragraph may come first, followed by a series
 * of three-column tables: a label, an optional formula symbol built with Subscript, and a value
 * formatted with its unit. All tables are built in one row list, tblInhalt. Each table is handed
 * to WriteTableBlock and the list is then cleared, so that call must come before the Clear and
 * before the next table starts. ApplicationTyp selects the tables: Undefined gets the corbel,
 * joint and corbel-load tables, while Beam and Bracing get the anchor bar and bearing tables. The
 * load table is wrapped in hand-written Paragraph and Figure markup.
 */
using EVNODOR.Contracts;
using EVNODOR.DataSet;
using EVNODOR.ViewModel.Resources;
using HDFrame.Common;
using HDFrame.Contact;
using HDFrame.Globalization;
using HDFrame.Measurement;
using HDFrame.SoftReg;
using HDFrame.Update.WpfDialog;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls;
using EVNODOR.Services;
using HDFrame.Data;
using HDFrame.PdfViewer;
using devDept.Geometry;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Most values come from pos2report. The joint-type strings and the anchor bar counts come
        /// from the results argument instead, so both objects must describe the same design.
        /// Lengths are read through the [Linear.mm] indexer and loads through the kN indexers
        /// before they are formatted.
        /// </summary>
        public void AddInputsToReport(IResults results)
        {
            #region Table2_CommonParameter

            // DA is compared with a tolerance rather than with ==, because it is a floating-point
            // value. For example, DA = 22.0 gives |22 − 22| = 0 < TOLERANCE, so the hint is
            // written, while DA = 20 matches none of 18, 22 or 26 and the hint is skipped.
            if (Math.Abs(pos2report.Results.VHSCCS.DA - 18) < TOLERANCE || Math.Abs(pos2report.Results.VHSCCS.DA - 22) < TOLERANCE || Math.Abs(pos2report.Results.VHSCCS.DA - 26) < TOLERANCE)
            {
                // strings and lngs are parallel lists passed to WriteFTextBlock, with one entry in
                // each for the single hint text.
                List<string> strings = new List<string>();
                List<int> lngs = new List<int>();
                strings.Add(GeneralResource.RSApprovalHint);
                lngs.Add(0);
                // The hint is written in red as its own block, ahead of every table.
                WriteFTextBlock("", strings, lngs, "Red", false);
            }


            //neue Merkmale
            // Table header
            List<List<string>> tblInhalt = new List<List<string>>();
            // Table content
            List<string> strlTablecontent = new List<string>() { GeneralResource.Designcode, "", GeneralResource.RSDesignCodeNoEVNODOR };
            // Every row has three cells: label, symbol and value. An empty middle cell means the
            // row has no formula symbol.
            tblInhalt.Add(strlTablecontent);
            // The concrete strength class comes from the spec, but the partial factor is fixed
            // text, so it reads 1.5 whatever the input.
            strlTablecontent = new List<string>() { GeneralResource.Concrete, "", GeneralResource.RSStrengthclass + " " + pos2report.ConstructiveSpec.Concrete + ",  γ" + Subscript("c", "", false) + " = 1.5" };
            tblInhalt.Add(strlTablecontent);
            // Reinforcement is always printed as B500 with fixed fyk and γs. Nothing in the spec
            // feeds this row.
            strlTablecontent = new List<string>() { GeneralResource.RSReimforcement, "", "B500, f" + Subscript("yk", "", false) + " = 500 N/mm²,  γ" + Subscript("s", "", false) + " = 1.15" };
            tblInhalt.Add(strlTablecontent);
            // BondCondition 0 selects BondCondition1, and any other value, not just 1, selects
            // BondCondition2.
            strlTablecontent = new List<string>() { GeneralResource.RSBondCondition, "", pos2report.ConstructiveSpec.BondCondition == 0 ? GeneralResource.BondCondition1 : GeneralResource.BondCondition2 };
            tblInhalt.Add(strlTablecontent);
            // An exposure class of NA prints "-". Every other value prints the enum member's name
            // through ToString.
            string s = pos2report.ConstructiveSpec.Expositionsklasse==EExposureClass.NA ? "-" : pos2report.ConstructiveSpec.Expositionsklasse.ToString();
            strlTablecontent = new List<string>() { GeneralResource.Expositionsklasse, "", s };
            tblInhalt.Add(strlTablecontent);
            // Cnom is shown in millimetres with one decimal, using invC. For example, 35 becomes
            // "35.0 [mm]".
            strlTablecontent = new List<string>() { GeneralResource.ConcretCover, "c" + Subscript("nom", "", false), pos2report.ConstructiveSpec.Cnom[Linear.mm].ToString("0.0", invC) + " [mm]" };
            tblInhalt.Add(strlTablecontent);
            // Only ReducedDeltaCdev == 1 counts as Yes. Zero or any other number prints No.
            strlTablecontent = new List<string>() { GeneralResource.ReduceDeltaCdev, "", pos2report.ConstructiveSpec.ReducedDeltaCdev == 1 ? GeneralResource.Yes : GeneralResource.No};
            tblInhalt.Add(strlTablecontent);

            // The same lngDivide list and the same x value are passed unchanged to every
            // WriteTableBlock call in this method.
            List<int> lngDivide = new List<int>() { 250, 100 };
            int x = 3;
            // This common-parameter table is written for every application type. Its rows are
            // cleared right after so the next table starts empty.
            WriteTableBlock(x, GeneralResource.RSCommonParameter, null, tblInhalt, "", "", "", "", false, lngDivide, null, "Center", "Left", "Left", "Left", null, null);
            tblInhalt.Clear();
            //neue Merkmale end
            #endregion
            #region Table3_Column
            if (!(pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bracing))
            {
                // Table header
                // Table content
                strlTablecontent = new List<string>() { GeneralResource.RSColumnB, "b" + Subscript("col", "", false), pos2report.Geometry.Bcol[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSColumnH, "h" + Subscript("col", "", false), pos2report.Geometry.Hcol[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                // This branch is reached only for types other than Beam and Bracing. The L1 row
                // appears only for Undefined or Column, and only when L1col is zero or positive,
                // so a negative length leaves the row out.
                if ((pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Undefined || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column) && pos2report.Geometry.L1col[Linear.mm] >= 0)
                {
                    // "F0", unlike "#", prints "0" for zero, so a length of 0 still shows as "0
                    // [mm]".
                    strlTablecontent = new List<string>() { GeneralResource.RSColumnL1, "L" + Subscript("col,1", "", false), pos2report.Geometry.L1col[Linear.mm].ToString("F0", invC) + " [mm]" };
                    tblInhalt.Add(strlTablecontent);
                }
                // The same rule as for L1 applies to L2: a negative L2col hides its row.
                if ((pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Undefined || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column) && pos2report.Geometry.L2col[Linear.mm] >= 0)
                {
                    strlTablecontent = new List<string>() { GeneralResource.RSColumnL2, "L" + Subscript("col,2", "", false), pos2report.Geometry.L2col[Linear.mm].ToString("F0", invC) + " [mm]" };
                    tblInhalt.Add(strlTablecontent);
                }

                // Column longitudinal bar and stirrup diameters come from ConstructiveSpec rather
                // than Geometry.
                strlTablecontent = new List<string>() { GeneralResource.RSColReL + " Ø", "d" + Subscript("col,L", "", false), pos2report.ConstructiveSpec.ColReDs[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSStirrup + " Ø", "d" + Subscript("col,w", "", false), pos2report.ConstructiveSpec.Dsw[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                // Bar counts per side are listed only for Column. An Undefined corbel design shows
                // the column dimensions without them.
                if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column)
                {
                    // The counts are printed with "F0" and no unit.
                    strlTablecontent = new List<string>() { GeneralResource.RSColReL1, "n" + Subscript("sL1", "", false), pos2report.ConstructiveSpec.ColReCount1.ToString("F0", invC) };
                    tblInhalt.Add(strlTablecontent);
                    strlTablecontent = new List<string>() { GeneralResource.RSColReL2, "n" + Subscript("sL2", "", false), pos2report.ConstructiveSpec.ColReCount2.ToString("F0", invC) };
                    tblInhalt.Add(strlTablecontent);
                }
                // Two stirrup spacings are always listed for the column, Sw and SwShear, under
                // separate symbols.
                strlTablecontent = new List<string>() { GeneralResource.RSColSw, "s" + Subscript("col,w", "", false), pos2report.ConstructiveSpec.Sw[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSColSwKS, "s" + Subscript("col,w,hc", "", false), pos2report.ConstructiveSpec.SwShear[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);

                WriteTableBlock(x, GeneralResource.RSColumnParameter, null, tblInhalt, "", "", "", "", false, lngDivide, null, "Center", "Left", "Left", "Left", null, null);
                tblInhalt.Clear();
            }
            #endregion
            #region Table4_Corbel
            // The corbel table is written only for the Undefined application type.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Undefined)
            {
                // Table header
                // Table content
                strlTablecontent = new List<string>() { GeneralResource.RSCorbelB, "b" + Subscript("c", "", false), pos2report.Geometry.Bc[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSCorbelL, "l" + Subscript("c", "", false), pos2report.Geometry.Lc[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSCorbelH, "h" + Subscript("c", "", false), pos2report.Geometry.Hc[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                // The H'c and L'c rows are added only when both Evnodor and Lsc differ from zero
                // by more than TOLERANCE. If either one is zero, both rows are left out together.
                if (Math.Abs(pos2report.Geometry.Evnodor[Linear.mm]) > TOLERANCE && Math.Abs(pos2report.Geometry.Lsc[Linear.mm]) > TOLERANCE)
                {
                    // Evnodor is printed under the H'c label and Lsc under L'c, each rounded with
                    // "F0".
                    strlTablecontent = new List<string>() { GeneralResource.RSCorbelHc, "H'" + Subscript("c", "", false), pos2report.Geometry.Evnodor[Linear.mm].ToString("F0", invC) + " [mm]" };
                    tblInhalt.Add(strlTablecontent);
                    strlTablecontent = new List<string>() { GeneralResource.RSCorbelLc, "L'" + Subscript("c", "", false), pos2report.Geometry.Lsc[Linear.mm].ToString("F0", invC) + " [mm]" };
                    tblInhalt.Add(strlTablecontent);
                }
                // Only the exact string "V" prints Vertical. Any other value, including an empty
                // string, prints Horizontal.
                strlTablecontent = new List<string>() { GeneralResource.RSHSCHead, "", pos2report.Results.VHSCCS.EVNODORHead == "V" ? GeneralResource.RSVertical : GeneralResource.RSHorizontal };
                tblInhalt.Add(strlTablecontent);
                // Any CorbelType other than "M" counts as having a joint design. The joint table
                // below uses the same test.
                strlTablecontent = new List<string>() { GeneralResource.RSJointDesign, "", pos2report.ConstructiveSpec.CorbelType != "M" ? GeneralResource.Yes : GeneralResource.No };
                tblInhalt.Add(strlTablecontent);
                // The explicit == true comparison means that any value other than true prints No.
                strlTablecontent = new List<string>() { GeneralResource.StirrupLayout2, "", pos2report.ConstructiveSpec.SeparateCorbelStirrup == true ? GeneralResource.Yes : GeneralResource.No };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSDoubleCorbel, "", pos2report.ConstructiveSpec.IsDoubleCorbel ? GeneralResource.Yes : GeneralResource.No };
                tblInhalt.Add(strlTablecontent);
                // The load distance ac and the bearing dimensions use "F0", so zero values still
                // print as "0 [mm]".
                strlTablecontent = new List<string>() { GeneralResource.RSLoadAc, "a" + Subscript("c", "", false), pos2report.Geometry.Ac[Linear.mm].ToString("F0", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSBearingL, "a" + Subscript("L", "", false), pos2report.Geometry.A_L[Linear.mm].ToString("F0", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSBearingB, "b" + Subscript("L", "", false), pos2report.Geometry.B_L[Linear.mm].ToString("F0", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSBearingT, "d" + Subscript("L", "", false), pos2report.Geometry.D_L[Linear.mm].ToString("F0", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);

                WriteTableBlock(x, GeneralResource.RSCorbelParameter, null, tblInhalt, "", "", "", "", false, lngDivide, null, "Center", "Left", "Left", "Left", null, null);
                tblInhalt.Clear();
            }
            #endregion
            #region Table5_Joint
            // The joint table needs both the Undefined type and a CorbelType other than "M".
            // Otherwise no joint table is written.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Undefined)
            {
                if (pos2report.ConstructiveSpec.CorbelType != "M")
                {
                    // Table header
                    // Table content
                    string s1;
                    // The switch turns the one-letter CorbelType code into a label. For example,
                    // "K" gives Type A indented and "T" gives Type B simple key, and any code not
                    // listed falls back to the monolithic label.
                    switch (pos2report.ConstructiveSpec.CorbelType)
                    {
                        case "M":
                            s1 = GeneralResource.RSMonoJoint;
                            break;
                        case "K":
                            s1 = GeneralResource.RSType + " A - " + GeneralResource.RSIndentedJoint;
                            break;
                        case "T":
                            s1 = GeneralResource.RSType + " B - " + GeneralResource.RSSimpleKeyJoint;
                            break;
                        case "R":
                            s1 = GeneralResource.RSRoughJoint;
                            break;
                        case "G":
                            s1 = GeneralResource.RSSmoothJoint;
                            break;
                        case "S":
                            s1 = GeneralResource.RSVerySmoothJoint;
                            break;
                        default:
                            s1 = GeneralResource.RSMonoJoint;
                            break;
                    }
                    strlTablecontent = new List<string>() { GeneralResource.RSJointDesign, "", s1 };
                    tblInhalt.Add(strlTablecontent);
                    // The column and corbel anchor entries join a type value and DA with a hyphen.
                    // A type T with DA 22 gives "T-22".
                    strlTablecontent = new List<string>() { GeneralResource.RSHSCInColumn, "", string.Format("{0}-{1}", results.VHSCCS.EVNODORType, results.VHSCCS.DA) };
                    tblInhalt.Add(strlTablecontent);
                    strlTablecontent = new List<string>() { GeneralResource.RSHSCInCorbel, "", string.Format("{0}-{1}", results.VHSCCS.EVNODORType2, results.VHSCCS.DA) };
                    tblInhalt.Add(strlTablecontent);
                    if (pos2report.ConstructiveSpec.CorbelType != "M")
                    {
                        string s2;
                        // The Two, Three and One members each map to their own accessory label,
                        // and any other value prints the no-accessory label.
                        switch (pos2report.Results.VHSCCS.FormworkAccessories)
                        {
                            case EFormworkAccessories.Two:
                                s2 = GeneralResource.RSFA6365;
                                break;
                            case EFormworkAccessories.Three:
                                s2 = GeneralResource.RSFA3916;
                                break;
                            case EFormworkAccessories.One:
                                s2 = GeneralResource.RSFA3905;
                                break;
                            default:
                                s2 = GeneralResource.RSFANo;
                                break;
                        }
                        strlTablecontent = new List<string>() { GeneralResource.RSFA, "", s2 };
                        tblInhalt.Add(strlTablecontent);
                    }
                    if (pos2report.ConstructiveSpec.CorbelType != "M")
                    {
                        // The coefficients c, μ and νi are printed with "F1" but without invC, so
                        // the decimal separator follows the current culture. Under a German
                        // culture, 0.5 prints as "0,5".
                        strlTablecontent = new List<string>() { GeneralResource.RSVSCOEFF, "c", pos2report.Results.VSJ.c.ToString("F1") };
                        tblInhalt.Add(strlTablecontent);
                        strlTablecontent = new List<string>() { "", SymbolCodes.mu, pos2report.Results.VSJ.miu.ToString("F1") };
                        tblInhalt.Add(strlTablecontent);
                        strlTablecontent = new List<string>() { "", SymbolCodes.nu + Subscript("i", "", false), pos2report.Results.VSJ.ny.ToString("F1") };
                        tblInhalt.Add(strlTablecontent);
                    }
                    // Joint geometry (r, dz and u) is listed only for the keyed types K and T, not
                    // for rough, smooth or very smooth joints.
                    if (pos2report.ConstructiveSpec.CorbelType == "K" || pos2report.ConstructiveSpec.CorbelType == "T")
                    {
                        strlTablecontent = new List<string>() { GeneralResource.RSJointRj, "r", pos2report.Geometry.Rj[Linear.mm].ToString("F0", invC) + " [mm]" };
                        tblInhalt.Add(strlTablecontent);
                        strlTablecontent = new List<string>() { GeneralResource.RSJointTj, "d" + Subscript("z", "", false), pos2report.Geometry.Tj[Linear.mm].ToString("F0", invC) + " [mm]" };
                        tblInhalt.Add(strlTablecontent);
                        strlTablecontent = new List<string>() { GeneralResource.RSJointUj, "u", pos2report.Geometry.Uj[Linear.mm].ToString("F0", invC) + " [mm]" };
                        tblInhalt.Add(strlTablecontent);
                    }

                    WriteTableBlock(x, GeneralResource.RSJointDesign, null, tblInhalt, "", "", "", "", false, lngDivide, null, "Center", "Left", "Left", "Left", null, null);
                    tblInhalt.Clear();
                }
            }
            #endregion
            #region Table6_Beam
            // The beam table is written for every type except Undefined, so Column designs also
            // get it, alongside their column table.
            if (pos2report.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Undefined)
            {
                // Table header
                // Table content
                strlTablecontent = new List<string>() { GeneralResource.RSBeamB, "b", pos2report.Geometry.Bc[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSBeamH, "h", pos2report.Geometry.Hc[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSStirrup, "d" + Subscript("sw", "", false), pos2report.ConstructiveSpec.Dsw[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                // The head orientation uses the same "V" test as the corbel table.
                strlTablecontent = new List<string>() { GeneralResource.RSHSCHead, "", pos2report.Results.VHSCCS.EVNODORHead == "V" ? GeneralResource.RSVertical : GeneralResource.RSHorizontal };
                tblInhalt.Add(strlTablecontent);

                WriteTableBlock(x, GeneralResource.RSBeamParameter, null, tblInhalt, "", "", "", "", false, lngDivide, null, "Center", "Left", "Left", "Left", null, null);
                tblInhalt.Clear();
            }
            #endregion
            #region Table7_Anchorbars
            // The anchor bar table appears only for Beam and Bracing, with one row per layer.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bracing)
            {
                // Table header
                // Table content
                strlTablecontent = new List<string>() { GeneralResource.RSAnchorBarHeaded + " 1. " + GeneralResource.RSLayer, "", string.Format("{0} x Ø{1}", results.VCD.nEVNODOR1, results.VHSCCS.DA) };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSAnchorBarHeaded + " 2. " + GeneralResource.RSLayer, "", string.Format("{0} x Ø{1}", results.VCD.nEVNODOR2, results.VHSCCS.DA) };
                tblInhalt.Add(strlTablecontent);

                WriteTableBlock(x, GeneralResource.RSHSCInput, null, tblInhalt, "", "", "", "", false, lngDivide, null, "Center", "Left", "Left", "Left", null, null);
                tblInhalt.Clear();
            }
            #endregion
            #region Table8_Bearing
            // The bearing table appears only for Beam and Bracing.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bracing)
            {
                // Table header
                // Table content
                strlTablecontent = new List<string>() { GeneralResource.Elastomerlager, "", pos2report.ConstructiveSpec.UseElastomerlager ? GeneralResource.Yes : GeneralResource.No };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSBearingA, "t" + Subscript("a", "", false), pos2report.Geometry.A[Linear.mm].ToString("#", invC) + " [mm]" };
                tblInhalt.Add(strlTablecontent);
                // The three bearing dimensions are added only when an elastomer bearing is used,
                // so without one the table has just two rows.
                if (pos2report.ConstructiveSpec.UseElastomerlager)
                {
                    strlTablecontent = new List<string>() { GeneralResource.RSBearingL, "a" + Subscript("L", "", false), pos2report.Geometry.A_L[Linear.mm].ToString("#", invC) + " [mm]" };
                    tblInhalt.Add(strlTablecontent);
                    strlTablecontent = new List<string>() { GeneralResource.RSBearingB, "b" + Subscript("L", "", false), pos2report.Geometry.B_L[Linear.mm].ToString("#", invC) + " [mm]" };
                    tblInhalt.Add(strlTablecontent);
                    // A_L2 uses "F0" while A_L and B_L use "#", so only A_L2 prints "0" for a zero
                    // length.
                    strlTablecontent = new List<string>() { GeneralResource.RSBearingAL2, "a" + Subscript("L2", "", false), pos2report.Geometry.A_L2[Linear.mm].ToString("F0", invC) + " [mm]" };
                    tblInhalt.Add(strlTablecontent);
                }

                WriteTableBlock(x, GeneralResource.RSBearingParameter, null, tblInhalt, "", "", "", "", false, lngDivide, null, "Center", "Left", "Left", "Left", null, null);
                tblInhalt.Clear();
            }
            #endregion
            #region Table9_Load
            // Rows for the load table are gathered here, but the table is written further down,
            // after the markup around it is opened.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Undefined)
            {
                // Table header
                // Table content
                strlTablecontent = new List<string>() { GeneralResource.RSLoadFEd, "F" + Subscript("Ed", "", false), pos2report.DesignLoad.Fed[Pointload.kN].ToString("0.0", invC) + " [kN]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSLoadHEd, "H" + Subscript("Ed", "", false), pos2report.DesignLoad.Hed[Pointload.kN].ToString("0.0", invC) + " [kN]" };
                tblInhalt.Add(strlTablecontent);
                // ObstructedBearing is a format string whose {0} is filled with the "Ed" subscript
                // markup.
                strlTablecontent = new List<string>() { string.Format(GeneralResource.ObstructedBearing, Subscript("Ed", "", false)), "", pos2report.ConstructiveSpec.IsObstructedBearing ? GeneralResource.Yes : GeneralResource.No };
                tblInhalt.Add(strlTablecontent);
            }
            else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Bracing)
            {
                strlTablecontent = new List<string>() { GeneralResource.RSLoadVEd, "V" + Subscript("Ed", "", false), pos2report.DesignLoad.Ved[Pointload.kN].ToString("0.0", invC) + " [kN]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSLoadNEd, "N" + Subscript("Ed", "", false), pos2report.DesignLoad.Ned[Pointload.kN].ToString("0.0", invC) + " [kN]" };
                tblInhalt.Add(strlTablecontent);
                // The distributed load is read through the kN/m indexer, unlike the point loads
                // above it.
                strlTablecontent = new List<string>() { GeneralResource.RSLoadPd, "p" + Subscript("Ed", "", false), pos2report.DesignLoad.Pd[Lineload.kN_m].ToString("0.0", invC) + " [kN/m]" };
                tblInhalt.Add(strlTablecontent);
            }
            else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column)
            {
                // Column reuses Ved and Ned but labels them with the "Ed,col,o" subscript.
                strlTablecontent = new List<string>() { GeneralResource.RSLoadVEd, "V" + Subscript("Ed,col,o", "", false), pos2report.DesignLoad.Ved[Pointload.kN].ToString("0.0", invC) + " [kN]" };
                tblInhalt.Add(strlTablecontent);
                strlTablecontent = new List<string>() { GeneralResource.RSLoadNEd, "N" + Subscript("Ed,col,o", "", false), pos2report.DesignLoad.Ned[Pointload.kN].ToString("0.0", invC) + " [kN]" };
                tblInhalt.Add(strlTablecontent);
            }

            //Add body
            sb.Append("<Paragraph KeepTogether=\"True\">");
            // The Paragraph with KeepTogether and the Figure are opened as raw markup, so the load
            // table and its hint are placed as one block. Both elements must be closed in reverse
            // order further down.
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            // This is the only WriteTableBlock call that passes a trailing true, and it writes
            // inside the open Figure. For any type outside the three load branches above, the
            // table is written with no rows.
            WriteTableBlock(x, GeneralResource.RSLoad, null, tblInhalt, "", "", "", "", false, lngDivide, null, "Center", "Left", "Left", "Left", null, null, true);
            tblInhalt.Clear();
            // The horizontal-load hint follows the table only for Undefined, still inside the
            // Figure.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Undefined)
                WriteFLine(GeneralResource.RSHintHed);

            // The Figure is closed before the Paragraph, matching the order in which they were
            // opened, so the generated markup stays well nested.
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
            
            #endregion
        }
    }
}
