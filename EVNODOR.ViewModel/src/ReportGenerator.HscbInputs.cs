/*
 * Builds the input and load-distribution part of a calculation report for one anchor result,
 * writing a series of report tables in a fixed order. Each table is gathered as rows of three or
 * four strings in one shared list, passed to WriteTableBlock, and then cleared so the next block
 * starts empty. Choices come from two places: the project state in pos2report (application type,
 * sleeve type, geometry, loads) and the passed results. Some values, such as the sleeve text and
 * the bolt size label, are worked out early and reused in later blocks, so their order matters.
 * The section ends with raw image markup appended to sb and two closing hints.
 */
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Documents;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        #region Screen No. of Results report..................................
        /// <summary>
        /// Writes the blocks in report order: the anchor system, optional DSTV joint data, the
        /// general input, the column parameters, the end plate design, and the loads. After these
        /// come the derived flange and friction forces, a per-anchor force table, the configuration
        /// images and the hints. Every value shown is read from results or pos2report; apart from
        /// the DSTV lever arms and the two flange shares, nothing is recalculated here.
        /// </summary>
        public void AddHSCBInputsToReport(IResultsHSCB results)
        {

            // One list is reused for every table in the method. Each inner list is one row: a
            // label, a symbol cell (often empty) and a value cell, plus an "=" cell in the
            // four-column load blocks.
            List<List<string>> tabledata = new List<List<string>>();

            List<string> data;

            data = new List<string>
            {
                Resources.GeneralResource.RSAnchorSys, "",
                Resources.GeneralResource.RSAnchorSysName
            };
            tabledata.Add(data);


            // Item1 is used as the designation for both flanges and Item2 as the shape name shown
            // in the anchor form row.
            Tuple<string, string> bez = getHSCBBez(results.HSCB);
            string cbez = bez.Item1;

            string sbez = bez.Item1;
            string shname = bez.Item2;

            // A diameter of 25 is labelled with thread size 27 and every other diameter keeps its
            // own number, so 25 gives "25 / M27" and 20 gives "20 / M20". With the "#" format a
            // value of 0 renders as an empty string.
            string strdiam = results.HSCB.Durchmesser == 25 ? "27" : results.HSCB.Durchmesser.ToString("#");
            string scrdiam = results.HSCB.Durchmesser.ToString("#");

            // When both designations match, the item name is a single "name diameter / Mthread"
            // entry; otherwise each flange is named separately with its tension or compression
            // tag.
            data = new List<string>
            {
                Resources.GeneralResource.RSItemName, "",
                (cbez == sbez) ? cbez + " " + scrdiam + @" / M" + @strdiam : cbez + " " + scrdiam + @" (" + Resources.GeneralResource.RSTensionFlange + @") / " + sbez + " " + scrdiam + @" (" + Resources.GeneralResource.RSCompressFlange + ")"
             };

             
            tabledata.Add(data);

          

            data = new List<string>
            {
                Resources.GeneralResource.RSNominalDia,
                "",
                @"Ød" + @Subscript("a") + @" = " + scrdiam + @" mm"
            };
            tabledata.Add(data);

            // If the designations match, a null shape name becomes an empty cell. In the combined
            // form, C# string concatenation also treats a null shname as empty.
            data = new List<string>
            {
                Resources.GeneralResource.RSAnchorForm, "",
                cbez == sbez ? shname ?? "" : shname + @"/" + @Resources.GeneralResource.RSHSCBSHDesc
            };
            tabledata.Add(data);

            // The rebar material text fixes f_yk at 500 N/mm² and γ_s at 1.15, whatever material
            // name results.HSCB.Material holds.
            data = new List<string>
            {
                Resources.GeneralResource.RSMat + @" " + Resources.GeneralResource.RSAnchorRebar, "",
                results.HSCB.Material + @", f" + @Subscript("yk") + @" = 500 N/mm², γ" + @Subscript("s") + @" = 1.15"
            };
            tabledata.Add(data);

            // These three strings are chosen once and used by several later blocks: the socket
            // material row, the corrosion row, the bolt rows and the washer rows.
            string ssleeve, ssleeveA4, screwMat;

            // An unrecognised sleeve code falls through to the same texts as "fv". Only "gv"
            // leaves ssleeveA4 empty, so its bolt line ends with nothing after the screw class.
            switch (pos2report.HUC.CPSleeve)
            {
                case "fv":
                    ssleeve = Resources.GeneralResource.CPSleeveFV;
                    ssleeveA4 = ssleeve;
                    screwMat = @"1.0715, R" + @Subscript("p0,2") + @" ≥ 440 N/mm²";
                    break;
                case "gv":
                    ssleeve = Resources.GeneralResource.CPSleeveGV;
                    ssleeveA4 = "";
                    screwMat = @"1.0715, R" + @Subscript("p0,2") + @" ≥ 440 N/mm²";
                    break;
                case "A4":
                    ssleeve = Resources.GeneralResource.CPSleeveA4;
                    ssleeveA4 = Resources.GeneralResource.CPScrewA4;
                    screwMat = @"1.4571, R" + @Subscript("p0,2") + @" ≥ 440 N/mm²";
                    break;
                default:
                    ssleeve = Resources.GeneralResource.CPSleeveFV;
                    ssleeveA4 = ssleeve;
                    screwMat = @"1.0715, R" + @Subscript("p0,2") + @" ≥ 440 N/mm²";
                    break;

            }

            data = new List<string>
            {
                Resources.GeneralResource.RSMat + @" " + Resources.GeneralResource.RSAnchorSocket,
                "",
                screwMat + ", " + ssleeve
            };
            tabledata.Add(data);

            // The three approval texts share one value cell and are joined by LineBreak element
            // tags.
            data = new List<string>
            {
                Resources.GeneralResource.RSApprovals,
                "",
                Resources.GeneralResource.RSApproval1974 + @"<LineBreak/>"
                +  Resources.GeneralResource.REETA230978 + @"<LineBreak/>"
                +  Resources.GeneralResource.RSApproval2167
            };
            tabledata.Add(data);

            data = new List<string>
            {
                Resources.GeneralResource.RSDoP, "", Resources.GeneralResource.RSDoPNo
            };
            tabledata.Add(data);

            // The first two columns are given widths; the third has no entry in this list.
            List<int> columnswidths = new List<int> { 200, 70 };
            // The leading 3 matches the three cells each row carries. The list is emptied right
            // after the call so that these rows do not carry over into the next block.
            WriteTableBlock(3, Resources.GeneralResource.RSHead, null, tabledata, "", "", "", "", false,
                    columnswidths, null, "Center", "Left", "Left", "Left", null, null, false);
            tabledata.Clear();

            // The profile series, profile height and connection name block appears only for the
            // DSTV application type. Otherwise no table is written between the anchor system block
            // and the general input block.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
            {
                data = new List<string>
                {
                    Resources.GeneralResource.RSProfilReihe, "",
                    pos2report.HUC.ProfilReihe
                };
                tabledata.Add(data);

                data = new List<string>
                {
                    Resources.GeneralResource.RSProfilHeight, "",
                    string.Format("{0}", pos2report.HUC.ProfilHeight)
                };
                tabledata.Add(data);

                data = new List<string>
                {
                    Resources.GeneralResource.RSDSTVBez, "",
                    results.DSTV.ConnectionName
                };
                tabledata.Add(data);

                WriteTableBlock(3, Resources.GeneralResource.RSDSTVJoint, null, tabledata, "", "", "", "", false,
                columnswidths, null, "Center", "Left", "Left", "Left", null, null, false);
                tabledata.Clear();

            }

            // The general input block always has exactly two rows: the design code and the screw
            // connection category.
            data = new List<string>
            {
                Resources.GeneralResource.Designcode, "", Resources.GeneralResource.RSDesignCodeNoHSCB
            };
            tabledata.Add(data);

            data = new List<string>
            {
               Resources.GeneralResource.RSScrewConnKat, "", Resources.GeneralResource.RSScrewConn
            };
            tabledata.Add(data);

            WriteTableBlock(3, Resources.GeneralResource.RSGeneralInput, null, tabledata, "", "", "", "", false,
            columnswidths, null, "Center", "Left", "Left", "Left", null, null, false);
            tabledata.Clear();


            // The concrete row combines the strength class from the constructive spec with a fixed
            // γ_c of 1.5.
            data = new List<string>
            {
               Resources.GeneralResource.Concrete, "",
               Resources.GeneralResource.RSStrengthclass + " " + pos2report.ConstructiveSpec.Concrete + @",  γ" + @Subscript("c") + " = 1.5"
            };
            tabledata.Add(data);

            data = new List<string>
            {
               Resources.GeneralResource.RSReimforcement, "",
               @"B500, f" + @Subscript("yk") + " = 500 N/mm²,  γ" + @Subscript("s") + " = 1.15"
            };
            tabledata.Add(data);

            // A BondCondition of 0 selects the first wording; any other value selects the second.
            data = new List<string>
            {
               Resources.GeneralResource.RSBondCondition, "",
               pos2report.ConstructiveSpec.BondCondition == 0 ? Resources.GeneralResource.BondCondition1 : Resources.GeneralResource.BondCondition2
            };
            tabledata.Add(data);

            // An undefined exposure class is shown as "-"; any other class is shown by its enum
            // name.
            string sexp = pos2report.ConstructiveSpec.Expositionsklasse == EExposureClass.Undefined ? "-" : pos2report.ConstructiveSpec.Expositionsklasse.ToString();
            data = new List<string>
            {
               Resources.GeneralResource.Expositionsklasse, "", sexp
            };
            tabledata.Add(data);

            // Cnom is read in millimetres and printed with one decimal using invC, for example 35
            // gives "35.0 mm".
            data = new List<string>
            {
               Resources.GeneralResource.ConcretCover, @"c" + @Subscript("nom"), pos2report.ConstructiveSpec.Cnom[Linear.mm].ToString("0.0",invC) + " mm"
            };
            tabledata.Add(data);

            // The reduced Δc_dev row is added only when no exposure class is set. A
            // ReducedDeltaCdev of 1 reads Yes, and any other value reads No.
            if (pos2report.ConstructiveSpec.Expositionsklasse == EExposureClass.Undefined)
            {
                data = new List<string>
                {
                    Resources.GeneralResource.ReduceDeltaCdev, "", pos2report.ConstructiveSpec.ReducedDeltaCdev == 1 ? Resources.GeneralResource.Yes : Resources.GeneralResource.No
                };
                tabledata.Add(data);
            }


            // Column dimensions are read in millimetres and formatted with "#", so fractions are
            // rounded to whole millimetres.
            data = new List<string>
            {
               Resources.GeneralResource.RSColumnB, @"b" + @Subscript("col"), pos2report.Geometry.Bcol[Linear.mm].ToString("#",invC) + " mm"
            };
            tabledata.Add(data);

            data = new List<string>
            {
               Resources.GeneralResource.RSColumnH, @"h" + @Subscript("col"), pos2report.Geometry.Hcol[Linear.mm].ToString("#",invC) + " mm"
            };
            tabledata.Add(data);

            // This row is always built but added only when L1col is zero or positive. A negative
            // length leaves the row out of the table; the L2col row below follows the same rule.
            data = new List<string>
            {
               Resources.GeneralResource.RSColumnL1Oben, @"L" + @Subscript("col,1"), pos2report.Geometry.L1col[Linear.mm].ToString("F0",invC) + " mm"
            };
            if (pos2report.Geometry.L1col[Linear.mm] >= 0) tabledata.Add(data);

            data = new List<string>
            {
               Resources.GeneralResource.RSColumnL2Unten, @"L" + @Subscript("col,2"), pos2report.Geometry.L2col[Linear.mm].ToString("F0",invC) + " mm"
            };
            if (pos2report.Geometry.L2col[Linear.mm] >= 0) tabledata.Add(data);


            // The rebar diameter, stirrup diameter and the two stirrup spacings show "[mm]" in
            // brackets, unlike the plain "mm" in the rows above.
            data = new List<string>
            {
               Resources.GeneralResource.RSColReL + " Ø" , @"d" + @Subscript("col,L"), pos2report.ConstructiveSpec.ColReDs[Linear.mm].ToString("#",invC) + @" [mm]"
            };
            tabledata.Add(data);

            data = new List<string>
            {
               Resources.GeneralResource.RSStirrup + " Ø", @"d" + @Subscript("col,w"), pos2report.ConstructiveSpec.Dsw[Linear.mm].ToString("#",invC) + @" [mm]"
            };
            tabledata.Add(data);

            data = new List<string>
            {
               Resources.GeneralResource.RSColSw , @"s" + @Subscript("col,w"), pos2report.ConstructiveSpec.Sw[Linear.mm].ToString("#",invC) + @" [mm]"
            };
            tabledata.Add(data);


            data = new List<string>
            {
               Resources.GeneralResource.RSColSwKS , @"s" + @Subscript("col,w,hc"), pos2report.ConstructiveSpec.SwShear[Linear.mm].ToString("#",invC) + @" [mm]"
            };
            tabledata.Add(data);


            WriteTableBlock(3, Resources.GeneralResource.RSColumnParameter, null, tabledata, "", "", "", "", false,
            columnswidths, null, "Center", "Left", "Left", "Left", null, null, false);
            tabledata.Clear();


            // This is the same 25 → 27 mapping as above, now with an "M" prefix, for example 16 →
            // "M16" and 25 → "M27". The torque switch further down relies on this exact text.
            string strdiam2 = results.HSCB.Durchmesser != 25 ? string.Format(@"M{0}", results.HSCB.Durchmesser) : "M27";

            // Only the "fv" sleeve appends "U" to the screw class. The "gv", "A4" and unknown
            // codes show the class as stored.
            string sClass = pos2report.HUC.CPSleeve == "fv" ? pos2report.ConstructiveSpec.ScrewClass + @"U" : pos2report.ConstructiveSpec.ScrewClass;

            // The corrosion row reuses the sleeve text chosen by the earlier switch on CPSleeve.
            data = new List<string>
            {
               Resources.GeneralResource.RSCorrosionResist, "", string.Format(Resources.GeneralResource.RSCorrosionResistInfo, ssleeve)
            };
            tabledata.Add(data);

            //Holding Down Bolts
            data = new List<string>
            {
               Resources.GeneralResource.RSBolts,
               "",
               string.Format("{0} {1} - {2} {3}", Resources.GeneralResource.RSBolts, strdiam2, sClass, ssleeveA4)
            };

            tabledata.Add(data);
            // The "- tZn " suffix is inserted into the bolt and washer sample texts only for the
            // "fv" sleeve; other sleeves insert an empty string.
            string stZn = pos2report.HUC.CPSleeve == "fv" ? "- tZn " : "";

            // Rows with empty first two cells continue the row above, here a sample description
            // under the bolt row.
            data = new List<string>
            {
               "",
               "",
               string.Format(Resources.GeneralResource.RSBoltSample, strdiam2, sClass,stZn)
            };
            tabledata.Add(data);


            //Washer

            data = new List<string>
            {
               Resources.GeneralResource.RSWasher,
               "",
               string.Format(Resources.GeneralResource.RSWasherInfo, results.HSCB.Lochdurchmesser.ToString("#"), ssleeve)
            };
            tabledata.Add(data);

            data = new List<string>
            {
               "",
               "",
               string.Format(Resources.GeneralResource.RSWasherSample, results.HSCB.Lochdurchmesser.ToString("#"),ssleeve,stZn)
            };
            tabledata.Add(data);




            // The installation torque value is looked up from the bolt label and starts at 35. Any
            // label not listed, for example "M24", keeps 35, while 25 maps through "M27" to 420.
            int ich = 35;
            switch (strdiam2)
            {
                case "M12":
                    ich = 35;
                    break;
                case "M14":
                    ich = 60;
                    break;
                case "M16":
                    ich = 90;
                    break;
                case "M20":
                    ich = 180;
                    break;
                case "M27":
                    ich = 420;
                    break;
            }

            data = new List<string>
            {
               Resources.GeneralResource.RSInstTorque, "", string.Format(Resources.GeneralResource.RSInstTorqueHint, ich, Subscript("A,Handfest"))
            };
            tabledata.Add(data);

            data = new List<string>
            {
               Resources.GeneralResource.RSHoleTol,
               "",
               Resources.GeneralResource.RSHoleTolHint
            };
            tabledata.Add(data);

            // Ød_0 is the stored hole diameter printed without decimals. The formula text is a
            // label only, and no addition happens here.
            data = new List<string>
            {
               Resources.GeneralResource.RSHoleDia,
               "",
               string.Format("Ød{0} = d{1} + Δd = {2:F0} mm", Subscript("0"), Subscript("th"), results.HSCB.Lochdurchmesser)
            };
            tabledata.Add(data);


            // Bc, Hc, Tc and Bp, Hp, Tp are formatted with "#" and invC, so each is shown as a
            // whole number of millimetres.
            data = new List<string>
            {
                Resources.GeneralResource.RSFacePlateSize, @"b" + @Subscript("plate") + " x h" + @Subscript("plate") + " x t" + @Subscript("plate"),
                Bc.ToString("#", invC) + " x " + Hc.ToString("#", invC) + " x " + Tc.ToString("#", invC) + " mm (" + Resources.GeneralResource.RSFacePlateTHint + ")"
            };
            // The face plate size row is left out only when the application is DSTV and its DSTV
            // type is NG. The face plate tensile strength row below is always added.
            if (!(pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV && pos2report.HUC.DstvTyp == EDSTVTyp.NG)) tabledata.Add(data);

            data = new List<string>
            {
                Resources.GeneralResource.RSFacePlateFU, @"f" + @Subscript("u"),
                pos2report.HUC.ZugfestigkeitFP.ToString("#", invC) + " N/mm²"
            };
            tabledata.Add(data);


            data = new List<string>
            {
               Resources.GeneralResource.RSPosPlateSize, "b" + @Subscript("p") + " x h" + @Subscript("p") + " x t" + @Subscript("p"),
                Bp.ToString("#", invC) + " x " + Hp.ToString("#", invC) + " x " + Tp.ToString("#", invC) + " mm (" + Resources.GeneralResource.RSPosPlateTHint + ")"
            };
            tabledata.Add(data);


            // A positive DeltaT selects the not-flush text; zero or a negative value selects the
            // flush text. The DeltaT row that follows prints the value either way.
            data = new List<string>
            {
                 Resources.GeneralResource.RSConnectLevelCol,
                 "",
                 pos2report.Geometry.DeltaT[Linear.mm] > 0 ? Resources.GeneralResource.RSFlushFormworkNoDesc : Resources.GeneralResource.RSFlushFormworkYesDesc
            };
            tabledata.Add(data);

            data = new List<string>
            {
               Resources.GeneralResource.RSConnectLevelDeltaT, "Δt", pos2report.Geometry.DeltaT[Linear.mm].ToString("#", invC) + " mm"
            };
            tabledata.Add(data);

            // μ_inf and μ_sup labels are built once and fed into the friction rows here and into
            // the force rows later.
            string strsupInf = SymbolCodes.mu + @Subscript("inf");
            string strsupSup = SymbolCodes.mu + @Subscript("sup");

            data = new List<string>
            {
               Resources.GeneralResource.RSFacePlateFriction,
               "",
               pos2report.HUC.FrictionInclude ? Resources.GeneralResource.RSFrictionY : Resources.GeneralResource.RSFrictionN
            };
            tabledata.Add(data);

            // The favourable-friction text depends on FrictionInclude, while the unfavourable
            // μ_sup row is always listed.
            data = new List<string>
            {
               "",
               "",
               (pos2report.HUC.FrictionInclude) ? string.Format(Resources.GeneralResource.RSFrictionFavSS, strsupInf) : string.Format(Resources.GeneralResource.RSFrictionFavNo, strsupInf)
            };
            tabledata.Add(data);

            data = new List<string>
            {
               "",
               "",
               string.Format(Resources.GeneralResource.RSFrictionUnFavSS, strsupSup)
            };
            tabledata.Add(data);

            // The second column is widened to 80 for the end plate and load blocks. The load block
            // reuses this same list.
            columnswidths = new List<int> { 200, 80 };
            WriteTableBlock(3, Resources.GeneralResource.RSEndplateDesign, null, tabledata, "", "", "", "", false,
                  columnswidths, null, "Center", "Left", "Left", "Left", null, null, false);
            tabledata.Clear();

            data = new List<string>
            {
               Resources.GeneralResource.RSShearLoad, @"V" + @Subscript("Ed"), pos2report.DesignLoad.Ved[Pointload.kN].ToString("0.0",invC) + " kN"
            };
            tabledata.Add(data);


            data = new List<string>
            {
               Resources.GeneralResource.RSAxisTensionLoad, @"N" + @Subscript("Ed"), pos2report.DesignLoad.Ned[Pointload.kN].ToString("0.0",invC) + " kN"
            };
            // The axial load row is skipped for DSTV connections, so that table shows only shear
            // and moment.
            if (!(pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)) tabledata.Add(data);

            data = new List<string>
            {
               Resources.GeneralResource.RSMomentLoad, @"M" + @Subscript("Ed"), pos2report.DesignLoad.Med[PointMoment.kNm].ToString("0.0",invC) + " kNm"
            };
            tabledata.Add(data);

            // Only the MV application gets a footer hint spanning all three columns, with black
            // font and a left-aligned first column. Every other type uses the centred layout
            // without a footer.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.MV)
            {
                List<string> footer = new List<string>() { Resources.GeneralResource.RSLoadHint };

                List<int> footercelspan = new List<int> { 3 };

                WriteTableBlock(3, Resources.GeneralResource.RSLoad, null, tabledata, "", "", "", "Black", false,
                  columnswidths, null, "Left", "Left", "Left", "Left", footer, footercelspan, true);
            }
            else
                WriteTableBlock(3, Resources.GeneralResource.RSLoad, null, tabledata, "", "", "", "", false,
                   columnswidths, null, "Center", "Left", "Left", "Left", null, null, true);
            tabledata.Clear();

            // These four widths serve the load distribution block: label, formula, "=" and result.
            columnswidths = new List<int> { 350, 280, 10, 60 };

            WriteFLine(Resources.GeneralResource.RSProofTitleHSCBLoad, "Black", true, "", "14", false);

            /* ------------ Load Distribution ---------------*/
            string strZed = "Z" + @Subscript("Ed");
            string strDed = "D" + @Subscript("Ed");

            // The moment is read in kNmm and the axial force in kN. These values only choose the
            // formula text; the forces printed later come from results.
            double dMed = pos2report.DesignLoad.Med[PointMoment.kNmm];
            double dNed = pos2report.DesignLoad.Ned[Pointload.kN];

            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
            {
                WriteFLine(Resources.GeneralResource.RSResAnchorForcesHint);

                // Lever arms per screw row are listed only for DSTV types W and I. For example,
                // ht=300, u1=50, tf=10 and e4=40 give h1 = 300 - 50 - 5 - 40 = 205.0 mm, and with
                // e3=90, h2 = 115.0 mm.
                if (pos2report.HUC.DstvTyp == EDSTVTyp.W || pos2report.HUC.DstvTyp == EDSTVTyp.I)
                {
                    double hDSTVVal1 = results.DSTV.ht - results.DSTV.u1 - (results.DSTV.tf / 2) - results.DSTV.e4;
                    double hDSTVVal2 = results.DSTV.ht - results.DSTV.u1 - (results.DSTV.tf / 2) - results.DSTV.e4 - results.DSTV.e3;

                    data = new List<string>
                    {
                    Resources.GeneralResource.RSLeverarm + " " + Resources.GeneralResource.RSScrewRow + "1",
                    string.Format("h{0} = {1} - {2} - {3} - {4}", Subscript("1"), results.DSTV.ht, results.DSTV.u1, results.DSTV.tf / 2, results.DSTV.e4),
                    "=",
                    string.Format("{0:0.0} mm", hDSTVVal1)
                     };

                    tabledata.Add(data);

                    data = new List<string>
                    {
                    Resources.GeneralResource.RSLeverarm + " " + Resources.GeneralResource.RSScrewRow + "2",
                     string.Format("h{0} = {1} - {2} - {3} - {4} - {5}", Subscript("2"), results.DSTV.ht, results.DSTV.u1, results.DSTV.tf / 2, results.DSTV.e4, results.DSTV.e3),
                    "=",
                     string.Format("{0:0.0} mm", hDSTVVal2)
                    };

                    tabledata.Add(data);
                }

                // The lever arm z is printed from StatischeHoehe_Z in results and is not averaged
                // from h1 and h2 here.
                data = new List<string>
                {
                Resources.GeneralResource.RSLeverarm,
                @"z" + @Subscript("0") + " = z = (h" + @Subscript("1") + " + h" + @Subscript("2") + @") / 2",
                "=",
                string.Format("{0:0.0} mm", results.VProofValues.StatischeHoehe_Z)
                 };

                tabledata.Add(data);

                // For DSTV, both flange forces are labelled as moment over lever arm, whatever the
                // sign of M or N.
                strZed = string.Format(@"Z{0} = M{0} / z{1}", Subscript("Ed"), Subscript("0"));
                strDed = string.Format(@"D{0} = M{0} / z{1}", Subscript("Ed"), Subscript("0"));
            }
            else
            {
                // Non-DSTV labels are chosen only for a moment of zero or more. Within that,
                // tension (N > 0), compression (N < 0) and N = 0 each take their own branch.
                if (dMed >= 0)
                {
                    if (dNed > 0)
                    {
                        // If the eccentricity Ea exceeds Zs1, only the formula labels change.
                        // Otherwise the tension is split between the two flanges and every
                        // intermediate row is added to the table.
                        if (results.VProofValues.Ausmitte_Ea > results.VProofValues.Randabstand_Zs1)
                        {
                            strZed = string.Format(@"Z{0} = M{0}/z{1} + N{0} * (0.5 * h{2} - 0.1 * d)/z{1} ",
                            Subscript("Ed"), Subscript("0"), Subscript("plate"));

                            strDed = string.Format(@"D{0} = M{0}/z{1} - N{0} * (d - 0.5 * h{2})/z{1} ",
                                Subscript("Ed"), Subscript("0"), Subscript("plate"));

                        }
                        else
                        {
                            data = new List<string>
                            {
                             Resources.GeneralResource.RSTensionFlangeDist + " 1", string.Format("Z{0} ", Subscript("T1")),
                             "=",  string.Format("{0:0.0} mm", results.VProofValues.Randabstand_Zs1)
                            };

                            tabledata.Add(data);

                            data = new List<string>
                            {
                             Resources.GeneralResource.RSTensionFlangeDist + " 2", string.Format("Z{0} ", Subscript("T2")),
                             "=",  string.Format("{0:0.0} mm", results.VProofValues.Randabstand_Zs2)
                            };

                            tabledata.Add(data);

                            data = new List<string>
                            {
                             Resources.GeneralResource.RSEccentricityNed,
                             string.Format("e{0} = M{1}/N{1} ≤ Z{2}({3:F0} mm)", Subscript("d"), Subscript("Ed"), Subscript("T1"), results.VProofValues.Randabstand_Zs1),
                             "=",  string.Format("{0:0.0} mm", results.VProofValues.Ausmitte_Ea)
                            };

                            tabledata.Add(data);

                            // This is the share for flange 1, N·(Zs2 + Ea)/(Zs1 + Zs2). For N=100
                            // kN, Zs1=200, Zs2=100 and Ea=20, it gives 100·120/300 = 40.0 kN.
                            double tLoad = dNed * (results.VProofValues.Randabstand_Zs2 + results.VProofValues.Ausmitte_Ea) /
                                (results.VProofValues.Randabstand_Zs1 + results.VProofValues.Randabstand_Zs2);

                            data = new List<string>
                            {
                             Resources.GeneralResource.RSTensionFlangeN + " 1",
                             string.Format("Z{0} = N{1} * (Z{3} + e{4})/(Z{2} + Z{3}) ",
                             Subscript("Ed,1"),
                             Subscript("Ed"), Subscript("T1"), Subscript("T2"), Subscript("d")),
                             "=",  string.Format("{0:0.0} kN", tLoad)
                            };
                            tabledata.Add(data);


                            // This is the share for flange 2, N·(Zs1 − Ea)/(Zs1 + Zs2). With the
                            // same numbers it gives 100·180/300 = 60.0 kN, and the two shares
                            // always add up to N.
                            tLoad = dNed * (results.VProofValues.Randabstand_Zs1 - results.VProofValues.Ausmitte_Ea) /
                                (results.VProofValues.Randabstand_Zs1 + results.VProofValues.Randabstand_Zs2);


                            data = new List<string>
                            {
                             Resources.GeneralResource.RSTensionFlangeN + " 2",
                             string.Format("Z{0} = N{1} * (Z{2} - e{4})/(Z{2} + Z{3}) ",
                             Subscript("Ed,2"),
                             Subscript("Ed"), Subscript("T1"), Subscript("T2"), Subscript("d")),
                             "=",  string.Format("{0:0.0} kN", tLoad)
                            };
                            tabledata.Add(data);

                            // In the split case only the tension label becomes the maximum of the
                            // two shares, while the compression label keeps its default.
                            strZed = string.Format(@"Z{0} = max[Z{1}; Z{2}]",
                            Subscript("Ed"), Subscript("Ed,1"), Subscript("Ed,2"));
                        }

                    }
                    else
                    if (dNed < 0)
                    {
                        // Under compression the combined formula labels are used only when the
                        // stored tension flange force is positive; otherwise the defaults remain.
                        if (results.VProofValues.Zuggurtkraft_Zed > 0)
                        {
                            strZed = string.Format(@"Z{0} = M{0}/z{1} + N{0} * (0.5 * h{2} - 0.1 * d)/z{1} ",
                            Subscript("Ed"), Subscript("0"), Subscript("plate"));

                            strDed = string.Format(@"D{0} = M{0}/z{1} - N{0} * (d - 0.5 * h{2})/z{1} ",
                                Subscript("Ed"), Subscript("0"), Subscript("plate"));
                        }
                    }
                    else
                    {
                        strZed = string.Format(@"Z{0} = M{0} / z{1}", Subscript("Ed"), Subscript("0"));
                        strDed = string.Format(@"D{0} = M{0} / z{1}", Subscript("Ed"), Subscript("0"));
                    }
                }
            }

            // The printed tension and compression forces always come from results.VProofValues,
            // whichever label was chosen above.
            data = new List<string>
            {
                Resources.GeneralResource.RSTensionFlangeLoad,
                strZed,
                "=",
                string.Format("{0:0.0} kN", results.VProofValues.Zuggurtkraft_Zed)
            };

            tabledata.Add(data);

            data = new List<string>
            {
                Resources.GeneralResource.RSCompressFlangeLoad,
                strDed,
                "=",
                string.Format("{0:0.0} kN", results.VProofValues.Druckgurtkraft_Ded)
            };

            tabledata.Add(data);



            // The friction forces are labelled as the compression force times μ_inf or μ_sup.
            // Their values are taken from results as stored.
            data = new List<string>
            {
            Resources.GeneralResource.RSFrictionFav,
             string.Format("V{0} = D{1} * {2}{3}",
             Subscript("Ed,fr,inf"), Subscript("Ed"), SymbolCodes.mu, Subscript("inf")),
             "=",
             string.Format("{0:0.0} kN", results.VProofValues.Reibungsanteil_Vfredinf)
            };

            tabledata.Add(data);

            data = new List<string>
            {
            Resources.GeneralResource.RSFrictionUnFav,
             string.Format("V{0} = D{1} * {2}{3}",
                 Subscript("Ed,fr,sup"), Subscript("Ed"), SymbolCodes.mu, Subscript("sup")),
             "=",
             string.Format("{0:0.0} kN", results.VProofValues.Reibungsanteil_Vfredsup)
            };

            tabledata.Add(data);

            // The formula column is right-aligned, so each expression sits next to its "=" cell.
            WriteTableBlock(4, "", null, tabledata, "", "", "", "", false,
                  columnswidths, null, "Center", "Right", "Left", "Center", null, null, false);
            tabledata.Clear();

            // This row is kept apart in cols and passed as the header of the per-anchor table
            // instead of as a data row.
            data = new List<string>
            {
                Resources.GeneralResource.RSAnchor,
                Resources.GeneralResource.RSTensionLoad + @" N" + Superscript("h") + Subscript("Ed") + " [kN]",
                Resources.GeneralResource.RSShearLoad + @" V" + Superscript("h") + Subscript("Ed")  + @" [kN]"
            };

            List<string> cols = data;

            // Anchor numbers continue from the tension anchors into the compression anchors. For
            // example, 2 tension and 2 compression anchors give rows 1 to 4.
            int outerRow = 1;

            for (int i = 0; i < results.HSCB.AnzahlZuggurt; i++)
            {
                // The loop body runs only when AnzahlZuggurt is at least 1, so it never divides by
                // zero. A Zed of 120 with 2 anchors gives 60.00 per row, and each row repeats the
                // same shear value.
                data = new List<string>
                {
                    (outerRow).ToString(),
                    (results.VProofValues.Zuggurtkraft_Zed/ results.HSCB.AnzahlZuggurt).ToString("F2", invC),
                    results.MuffenData.VorhQuerkraft_V.ToString("F2", invC)
                };

                tabledata.Add(data);
                outerRow += 1;
            }

            for (int i = 0; i < results.HSCB.AnzahlDruckgurt; i++)
            {
                // The compression share is filled in only when Druckgurtkraft_Zed is positive;
                // otherwise the tension cell stays empty while the shear is still shown.
                data = new List<string>
                {
                    (outerRow).ToString(),
                    results.VProofValues.Druckgurtkraft_Zed > 0
                    ? (results.VProofValues.Druckgurtkraft_Zed/ results.HSCB.AnzahlDruckgurt).ToString("F2", invC) : "",
                    results.MuffenData.VorhQuerkraft_V.ToString("F2", invC)
                };

                tabledata.Add(data);
                outerRow += 1;
            }


            columnswidths = new List<int> { 100, 100, 100 };

            string cellColor = "SkyBlue";
            string cboxColor = "lightgray";
            string avgColor = "Black";
            string fontcolor = "Black";

            // The header row and the colour settings are passed only to this table. The true flag
            // here is false in every other WriteTableBlock call in this method.
            WriteTableBlock(3, "", cols, tabledata, cellColor, cboxColor,
                avgColor, fontcolor, true, columnswidths, null,
                "Center", "Center", "Center", "Center", null, null, false);

            WriteFLine(Resources.GeneralResource.RSProofTitleConnecConfig, "Black", true, "", "14", false);


            string updim, reldim;
            // The top and side view paths come from one base path by replacing ".png", so
            // "joint.png" becomes "joint_Top.png" and "joint_Left.png". Every occurrence is
            // replaced, and a null ImagePath throws a NullReferenceException.
            updim = pos2report.Geometry.ImagePath;
            updim = updim.Replace(".png", "_Top.png");

            reldim = pos2report.Geometry.ImagePath;
            reldim = reldim.Replace(".png", "_Left.png");

            // A two-cell table holding both views at 300 by 300 is written straight into sb as
            // markup, in place of a WriteTableBlock call.
            sb.Append(@"<Table>");
            sb.Append(@"<TableRowGroup>");
            sb.Append(@"<TableRow>");
            sb.Append(@"<TableCell>");
            sb.Append(@"<BlockUIContainer>");
            sb.Append(string.Format(@"<Image Source=""{0}"" Width=""{1}"" Height=""{2}"" HorizontalAlignment=""Left"" Margin=""10,0""/>", updim, 300, 300));
            sb.Append(@"</BlockUIContainer>");
            sb.Append(@"</TableCell>");
            sb.Append(@"<TableCell>");
            sb.Append(@"<BlockUIContainer>");
            sb.Append(string.Format(@"<Image Source=""{0}"" Width=""{1}"" Height=""{2}"" HorizontalAlignment=""Left"" Margin=""10,0""/>", reldim, 300, 300));
            sb.Append(@"</BlockUIContainer>");
            sb.Append(@"</TableCell>");
            sb.Append(@"</TableRow>");
            sb.Append(@"</TableRowGroup>");
            sb.Append(@"</Table>");

            WriteFLine(Resources.GeneralResource.RSColumnStirrupsHint);

            // The extra hint appears only when L2col is positive and shorter than fifteen times
            // the sleeve length Laenge. For example, a Laenge of 40 gives a limit of 600, so an
            // L2col of 500 shows the hint.
            if (pos2report.Geometry.L2col[Linear.mm] < results.MuffenData.Laenge * 15 && pos2report.Geometry.L2col[Linear.mm] > 0)
            {
                WriteFLine(Resources.GeneralResource.RSSusReHint2);
            }
        }
        #endregion
    }
}
