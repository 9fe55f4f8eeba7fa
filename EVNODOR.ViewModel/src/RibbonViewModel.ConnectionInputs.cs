/*
 * Handles the connection inputs that the view binds to. It checks and applies DSTV entries from a
 * table, works out plate geometry for the other connection types, and maps combo-box indices to
 * the strings and numbers stored on Position. Reading SelectedDstvConnect does work as a side
 * effect. For the first types up to ISE, it looks the entry up in availableDSTV, copies its
 * dimensions into Position.Geometry and Position.HUC, and checks them with IsDSTVDataConsisitent.
 * For the later types, it reads Profil.dat and derives the sizes from screw size and row count.
 * Both branches clear the OffLimitsDstv info message, may re-add it, and may set DSTVEditRegiured
 * and DSTVEditEnabled. Most of the other setters write straight into Position, skip values that
 * have not changed, and raise firePropertyChangedEvent for themselves and for dependent
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;
using HDFrame.Common;
using HDFrame.Data;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.DataSet;
using System.IO;

namespace EVNODOR.ViewModel
{
    public sealed partial class RibbonViewModel : ViewModelBase, IView, ICalculationCalculatedListener, ICalculationServiceListener, IServiceListener, ICalculationClearedListener, ICalculationStartedListener, IDataErrorInfo
    {
        /// <summary>
        /// Returns true only when the DSTV element has all twelve child elements and its numbers
        /// add up. The checks are: the plate width equals W1 + 2·W2 + 2·W3, and the plate height
        /// equals E1 + E2 + E3 + E4, each within EPSILON. Example: W1=100, W2=40, W3=10 needs
        /// StirnplatteB=200, and E1=50, E2=100, E3=50, E4=0 needs StirnplatteH=200. It reads
        /// Position.HUC.DstvTyp, so the answer depends on the current position's type as well as on
        /// the element.
        /// </summary>
        public bool IsDSTVDataConsisitent(XElement DSTVItem)
        {
            if (!(DSTVItem.Element("W1") != null
                && DSTVItem.Element("W2") != null
                && DSTVItem.Element("W3") != null
                && DSTVItem.Element("E1") != null
                && DSTVItem.Element("E2") != null
                && DSTVItem.Element("E3") != null
                && DSTVItem.Element("E4") != null
                && DSTVItem.Element("U1") != null
                && DSTVItem.Element("U2") != null
                && DSTVItem.Element("StirnplatteB") != null
                && DSTVItem.Element("StirnplatteH") != null
                && DSTVItem.Element("StirnplatteT") != null))
            {
                return false;
            }
            double w1 = Convert.ToDouble(DSTVItem.Element("W1").Value);
            double w2 = Convert.ToDouble(DSTVItem.Element("W2").Value);
            double w3 = Convert.ToDouble(DSTVItem.Element("W3").Value);
            double e1 = Convert.ToDouble(DSTVItem.Element("E1").Value);
            double e2 = Convert.ToDouble(DSTVItem.Element("E2").Value);
            double e3 = Convert.ToDouble(DSTVItem.Element("E3").Value);
            double e4 = Convert.ToDouble(DSTVItem.Element("E4").Value);
            double u1 = Convert.ToDouble(DSTVItem.Element("U1").Value);
            double u2 = Convert.ToDouble(DSTVItem.Element("U2").Value);
            double bp = Convert.ToDouble(DSTVItem.Element("StirnplatteB").Value);
            double hp = Convert.ToDouble(DSTVItem.Element("StirnplatteH").Value);
            // Only these seven values must be at least EPSILON. W3, E4, U1 and U2 may be zero.
            if (w1 < EPSILON
                || w2 < EPSILON
                || e1 < EPSILON
                || e2 < EPSILON
                || e3 < EPSILON
                || bp < EPSILON
                || hp < EPSILON)
            {
                return false;
            }
            if (Math.Abs(bp - (w1 + 2 * w2 + 2 * w3)) > EPSILON)
            {
                return false;
            }
            if (Math.Abs(hp - (e1 + e2 + e3 + e4)) > EPSILON)
            {
                return false;
            }
            // The positions U1 and U2 must fit inside the plate. U1 may not exceed E1. For IH and
            // IT, U2 may not exceed E3. For ESK and ISE, U2 must lie between E4 and E3 + E4.
            // Together with E2, both must fit within the plate height.
            if (hp < u1 + e2 + u2
                || u1 > e1 
                || (Position.HUC.DstvTyp == EDSTVTyp.IH && u2 > e3)
                || (Position.HUC.DstvTyp == EDSTVTyp.IT && u2 > e3)
                || (Position.HUC.DstvTyp == EDSTVTyp.ESK && u2 < e4)
                || (Position.HUC.DstvTyp == EDSTVTyp.ISE && u2 < e4)
                || (Position.HUC.DstvTyp == EDSTVTyp.ESK && u2 > e3 + e4)
                || (Position.HUC.DstvTyp == EDSTVTyp.ISE && u2 > e3 + e4))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This getter always returns Position.HUC.DstvBez unchanged. It is used for its side
        /// effects on geometry, messages and the two edit flags, so reading it again re-applies the
        /// current selection.
        /// </summary>
        public string SelectedDstvConnect
        {
            get
            {
                // Outside the HUC application type, the name is returned with no geometry change
                // and no message handling.
                if (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.HUC)
                {
                    return Position.HUC.DstvBez;
                }

                // This comparison relies on the enum order of EDSTVTyp. Every type up to and
                // including ISE is looked up in the table; every later type is computed in the
                // else branch.
                if (Position.HUC.DstvTyp <= EDSTVTyp.ISE)
                {
                    // The old OffLimitsDstv info is removed first, so reading the property
                    // repeatedly does not pile up duplicate messages.
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Info, EValidationMessageID.OffLimitsDstv, "");
                    // get from dst dataset
                    IEnumerable<XElement> choosenEl = availableDSTV.Where(el => el.Name == Position.HUC.DstvBez.Replace(' ', '_'));
                    // If there is no matching table entry, the geometry is left as it was and
                    // editing is blocked.
                    if (!choosenEl.Any())
                    {
                        Position.ResultsHSCB.AddMsg(EValidationMessageType.Info, EValidationMessageID.OffLimitsDstv, Position.HUC.DstvBez + " " + global::EVNODOR.ViewModel.Resources.GeneralResource.UnknownDstvType);
                        DSTVEditRegiured = true; // this is false by default, so we dont mess up anything
                        DSTVEditEnabled = false;
                        return Position.HUC.DstvBez;
                    }
                    XElement item = choosenEl.First();
                    Position.Geometry.Bc[Linear.mm] = Convert.ToDouble(item.Element("StirnplatteB")?.Value);
                    Position.Geometry.Hc[Linear.mm] = Convert.ToDouble(item.Element("StirnplatteH")?.Value);
                    Position.Geometry.TC[Linear.mm] = Convert.ToDouble(item.Element("StirnplatteT")?.Value);
                    // The plate gets 10 mm added in each direction. That is the smallest margin
                    // the BP and HP setters accept over Bc and Hc.
                    Position.Geometry.BP[Linear.mm] = Position.Geometry.Bc[Linear.mm] + 10;
                    Position.Geometry.HP[Linear.mm] = Position.Geometry.Hc[Linear.mm] + 10;
                    Position.HUC.U0[Linear.mm] = Convert.ToDouble(item.Element("E1")?.Value);
                    // For ESK and ISE, Y0 takes E4 and Y1 takes E3. For the other table types,
                    // only Y0 is set, from E3, and Y1 keeps its earlier value.
                    if (Position.HUC.DstvTyp == EDSTVTyp.ESK || Position.HUC.DstvTyp == EDSTVTyp.ISE)
                    {
                        Position.HUC.Y0[Linear.mm] = Convert.ToDouble(item.Element("E4")?.Value);
                        Position.HUC.Y1[Linear.mm] = Convert.ToDouble(item.Element("E3")?.Value);
                    }
                    else
                    {
                        Position.HUC.Y0[Linear.mm] = Convert.ToDouble(item.Element("E3")?.Value);
                    }
                    // The values are applied first and checked afterwards. An inconsistent entry
                    // is therefore still copied into Position, but it is flagged as needing an
                    // edit and an info message is shown.
                    DSTVEditRegiured = !IsDSTVDataConsisitent(item);
                    if (DSTVEditRegiured)
                    {
                        Position.ResultsHSCB.AddMsg(EValidationMessageType.Info, EValidationMessageID.OffLimitsDstv, string.Format(global::EVNODOR.ViewModel.Resources.GeneralResource.InvalidDstvData, Position.HUC.DstvBez));
                    }
                    // For table types with an entry, editing is allowed whether or not the data
                    // passed the check.
                    DSTVEditEnabled = true;
                }
                else
                {
                    // calc dstv type
                    double ProfHeight, SteginDicke, AnFlDicke, SteginRad;
                    // The using block disposes the dataset stream once the profile has been read.
                    using (Stream xmlstream = global::EVNODOR.DataSet.DataSet.GetStream("Profil.dat"))
                    {
                        XElement xmldoc = XElement.Load(xmlstream);
                        // The path is built as series/series+height. For example, series "X" and
                        // height 200 select "./X/X200".
                        XElement xmlelem = xmldoc.XPathSelectElement("./" + Position.HUC.ProfilReihe + "/" + Position.HUC.ProfilReihe + Position.HUC.ProfilHeight.ToString());
                        if (xmlelem != null)
                        {
                            // A fixed "." decimal separator makes the profile file parse the same
                            // way under every UI culture. For example, "12.5" always reads as
                            // 12.5.
                            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                            nfi.NumberDecimalSeparator = ".";
                            nfi.NumberGroupSeparator = ",";
                            ProfHeight = Convert.ToDouble(xmlelem.Element("h")?.Value, nfi);
                            SteginDicke = Convert.ToDouble(xmlelem.Element("tw")?.Value, nfi);
                            AnFlDicke = Convert.ToDouble(xmlelem.Element("tf")?.Value, nfi);
                            SteginRad = Convert.ToDouble(xmlelem.Element("r")?.Value, nfi);
                        }
                        else
                        {
                            // Profile is not stored, use as it is
                            ProfHeight = this.SelectedProfilHeight;
                            // When the profile is not in the file, its height comes from
                            // SelectedProfilHeight and these three fixed values stand in for the
                            // other dimensions.
                            SteginDicke = 5;
                            AnFlDicke = 6;
                            SteginRad = 7;
                        }
                    }
                    Position.ResultsHSCB.RemoveMsg(EValidationMessageType.Info, EValidationMessageID.OffLimitsDstv, "");
                    // Only ISAnschluss_flg, ISAnschluss_hrz and IWAnschluss are handled. Any other
                    // type after ISE only has its message cleared; its geometry and edit flags
                    // stay as they were.
                    if (Position.HUC.DstvTyp == EDSTVTyp.ISAnschluss_flg || Position.HUC.DstvTyp == EDSTVTyp.ISAnschluss_hrz)
                    {
                        int screwRow = Position.HUC.ScrewRow;
                        int screwCol = Position.HUC.ScrewCol;
                        // A 'H' anywhere in the DSTV name chooses the WithContactPlate values for
                        // spacing and for the row limit.
                        bool WithContactPlate = Position.HUC.DstvBez.Contains('H');

                        double nameW = Position.HUC.ScrewW;
                        double gm, s0, s1;

                        int nameReihen = 2;

                        // The screw size picks gm, s0, s1, the largest allowed row count
                        // nameReihen, and the plate thickness TC. An unknown size falls back to
                        // the M16 values.
                        switch (Position.HUC.ScrewM)
                        {
                            case 16:
                                gm = 30; s0 = WithContactPlate ? 50 : 35; s1 = WithContactPlate ? 100 : 50; nameReihen = WithContactPlate ? 2 : 3;
                                Position.Geometry.TC[Linear.mm] = 10;
                                break;
                            case 20:
                                gm = 70; s0 = WithContactPlate ? 60 : 40; s1 = WithContactPlate ? 120 : 70; nameReihen = WithContactPlate ? 3 : 4;
                                Position.Geometry.TC[Linear.mm] = 10;
                                break;
                            case 24:
                                gm = 50; s0 = WithContactPlate ? 75 : 50; s1 = WithContactPlate ? 150 : 80; nameReihen = WithContactPlate ? 3 : 5;
                                Position.Geometry.TC[Linear.mm] = 12;
                                break;
                            default:
                                gm = 30; s0 = WithContactPlate ? 50 : 35; s1 = WithContactPlate ? 100 : 50; nameReihen = WithContactPlate ? 2 : 3;
                                Position.Geometry.TC[Linear.mm] = 10;
                                break;
                        }
                        
                        // Example for M20 without 'H' and ScrewW=100: Bc = 100 + 2·70 = 240. With
                        // 3 rows, Hc = 40 + 2·70 + 40 = 220, which gives BP = 250 and HP = 230.
                        Position.Geometry.Bc[Linear.mm] = nameW + 2 * gm;
                        Position.Geometry.Hc[Linear.mm] = s0 + (screwRow - 1) * s1 + s0;
                        Position.Geometry.BP[Linear.mm] = Position.Geometry.Bc[Linear.mm] + 10;
                        Position.Geometry.HP[Linear.mm] = Position.Geometry.Hc[Linear.mm] + 10;
                        // Y0 and U0 both take the edge distance s0, so they overwrite anything set
                        // earlier by a table entry or through E1.
                        Position.HUC.Y0[Linear.mm] = s0;
                        Position.HUC.U0[Linear.mm] = s0;

                        // The layout is rejected if it has more rows than allowed or if the bolt
                        // group is not shorter than the profile height minus both flanges.
                        // Example: with h=300 and tf=10 the limit is 280, so a group of 220
                        // passes.
                        if (screwRow > nameReihen || (s0 + (screwRow - 1) * s1 + s0) >= ProfHeight - 2 * AnFlDicke)
                        {                            
					        Position.ResultsHSCB.AddMsg(EValidationMessageType.Info, EValidationMessageID.OffLimitsDstv, Position.HUC.DstvBez + " " + global::EVNODOR.ViewModel.Resources.GeneralResource.UnknownDstvType);
                            DSTVEditRegiured = true; // this is false by default, so we dont mess up anything
                            DSTVEditEnabled = false;
                        }
					    else
					    {
						    // A valid computed layout clears DSTVEditRegiured again, because this
						    // branch sets both flags in either case.
						    DSTVEditEnabled = true;
                            DSTVEditRegiured = false;
					    }
                    }
                    else if (Position.HUC.DstvTyp == EDSTVTyp.IWAnschluss)
                    {
                        // This follows the same scheme as the branch above. Here screwCol also
                        // chooses eh, the row limits and the M16–M24 spacing, and a second column
                        // lowers reihenMin to 1.
                        bool WithContactPlate = Position.HUC.DstvBez.Contains('H');
                        int screwRow = Position.HUC.ScrewRow;
                        int screwCol = Position.HUC.ScrewCol;

                        double s0, s1;
                        double ew = 100;
                        double eh = ew;
                        double u1 = 10;

                        int reihenMin = 1;
                        int reihenMax = 2;
                        switch (Position.HUC.ScrewM)
                        {
                            case 16:
                                s0 = WithContactPlate ? 50 : 35; s1 = WithContactPlate ? 100 : 50;
                                // With one column, M16 requires exactly 2 rows in the 'H' case and
                                // 2 to 3 rows otherwise. With more columns, the range is 1 to 1
                                // with 'H' and 1 to 3 without.
                                eh = screwCol == 1 ? 90 : 75;
                                ew = screwCol == 1 ? 90 : 150;
                                u1 = 9;
                                if(WithContactPlate)
                                {
                                    reihenMin = screwCol == 1 ? 2 : 1;
                                    reihenMax = screwCol == 1 ? 2 : 1;
                                }
                                else
                                {
                                    reihenMin = screwCol == 1 ? 2 : 1;
                                    reihenMax = screwCol == 1 ? 3 : 3;
                                }
                                break;
                            case 20:
                                s0 = WithContactPlate ? 60 : 40; s1 = WithContactPlate ? 120 : 70;
                                eh = screwCol == 1 ? 100 : 90;
                                ew = screwCol == 1 ? 100 : 180;
                                u1 = WithContactPlate ? 12 : 10;
                                if (WithContactPlate)
                                {
                                    reihenMin = screwCol == 1 ? 2 : 1;
                                    reihenMax = screwCol == 1 ? 3 : 1;
                                }
                                else
                                {
                                    reihenMin = screwCol == 1 ? 2 : 1;
                                    reihenMax = screwCol == 1 ? 4 : 4;
                                }
                                break;
                            case 24:
                                s0 = WithContactPlate ? 75 : 50; s1 = WithContactPlate ? 150 : 80;
                                eh = screwCol == 1 ? 120 : 100;
                                ew = screwCol == 1 ? 120 : 200;
                                u1 = 12;
                                if (WithContactPlate)
                                {
                                    reihenMin = screwCol == 1 ? 2 : 1;
                                    reihenMax = screwCol == 1 ? 3 : 1;
                                }
                                else
                                {
                                    reihenMin = screwCol == 1 ? 2 : 1;
                                    reihenMax = screwCol == 1 ? 5 : 5;
                                }
                                break;
                            default:
                                s0 = WithContactPlate ? 50 : 35; s1 = WithContactPlate ? 100 : 50;
                                eh = screwCol == 1 ? 90 : 75;
                                ew = screwCol == 1 ? 90 : 150;
                                u1 = 9;
                                if(WithContactPlate)
                                {
                                    reihenMin = screwCol == 1 ? 2 : 1;
                                    reihenMax = screwCol == 1 ? 2 : 1;
                                }
                                else
                                {
                                    reihenMin = screwCol == 1 ? 2 : 1;
                                    reihenMax = screwCol == 1 ? 3 : 3;
                                }
                                break;

                        }
			            // The web thickness is rounded up before it is added. Example for M16 with
			            // two columns and no 'H', tw=6.5: Bc = 2·75 + 7 = 157, and 2 rows give Hc
			            // = 35 + 50 + 35 = 120.
			            Position.Geometry.Bc[Linear.mm] = 2 * eh + Math.Ceiling(SteginDicke);
                        Position.Geometry.Hc[Linear.mm] = s0 + (screwRow - 1) * s1 + s0;
                        Position.Geometry.BP[Linear.mm] = Position.Geometry.Bc[Linear.mm] + 10;
                        Position.Geometry.HP[Linear.mm] = Position.Geometry.Hc[Linear.mm] + 10;
                        Position.HUC.Y0[Linear.mm] = s0;
                        Position.HUC.U0[Linear.mm] = s0;

                        // Unlike the branch above, this check also enforces a minimum row count
                        // and takes twice the root radius off the usable height.
                        if (screwRow < reihenMin || screwRow > reihenMax || (s0 + (screwRow - 1) * s1 + s0) >= ProfHeight - 2 * AnFlDicke - 2 * SteginRad)
                        {				            
					        Position.ResultsHSCB.AddMsg(EValidationMessageType.Info, EValidationMessageID.OffLimitsDstv, Position.HUC.DstvBez + " " + global::EVNODOR.ViewModel.Resources.GeneralResource.UnknownDstvType);
                            DSTVEditRegiured = true; // this is false by default, so we dont mess up anything
                            DSTVEditEnabled = false;
                        }
					    else
					    {						    
						    DSTVEditEnabled = true;
                            DSTVEditRegiured = false;
					    }
                    }
                }
                return Position.HUC.DstvBez;
            }
        }

        /// <summary>
        /// These flags rely on the enum order of EDSTVTyp. Types before ISAnschluss_flg count as
        /// Biegesteife, types after ISE count as Gelenkig, and IsW3Reqired holds only for IT and
        /// ISE.
        /// </summary>
        public bool IWAnschluss => Position.HUC.DstvTyp == EDSTVTyp.IWAnschluss;
        public bool ISAnschluss => Position.HUC.DstvTyp == EDSTVTyp.ISAnschluss_flg || Position.HUC.DstvTyp == EDSTVTyp.ISAnschluss_hrz;
        public bool IsBiegesteife => Position.HUC.DstvTyp < EDSTVTyp.ISAnschluss_flg;
        public bool IsGelenkig => Position.HUC.DstvTyp > EDSTVTyp.ISE;
        public bool IsW3Reqired => Position.HUC.DstvTyp == EDSTVTyp.IT || Position.HUC.DstvTyp == EDSTVTyp.ISE;
        public bool IsL2ColEnabled => Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Corbel;

        /// <summary>
        /// The visibility flags below are all derived each time from ApplicationTyp.
        /// IsCWProofVisible also needs IsPlusVersionEnabled.
        /// </summary>
        public bool IsCWProofVisible => (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel && IsPlusVersionEnabled);
        public bool IsTabCorbelVisible => (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel);
        /// <summary>
        /// The column tab shows for Corbel, FrameCorner and the three HUC-family types
        /// (CollarPlate, ReinforcementChannel, HUC). The beam tab shows for every type except
        /// Corbel and the HUC family.
        /// </summary>
        public bool IsTabColumnVisible => (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel || IsFrameCorner || IsHUC);
        public bool IsTabBeamVisible => (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Corbel && !IsHUC);
        public bool IsCorbelLoadVisible => Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel;
        public bool IsFrameCorner => Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FrameCorner;
        public bool IsBeamOrSlap => Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab;
        /// <summary>
        /// IsHUC covers CollarPlate, ReinforcementChannel and HUC. That is wider than the single
        /// HUC type that SelectedDstvConnect and IsDSTVGroupVis test.
        /// </summary>
        public bool IsHUC => Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.CollarPlate || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ReinforcementChannel || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC;
        public bool IsEVNODORGroupVis => !IsHUC;
        public bool IsHSCBGroupVis => Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.CollarPlate;

        /// <summary>
        /// Stored only in the barmat field, not in Position. The notification fires only when the
        /// index changes.
        /// </summary>
        public int Selected_BarMat
        {
            get { return barmat; }
            set
            {
                if (Selected_BarMat != value)
                {
                    barmat = value;
                    firePropertyChangedEvent("Selected_BarMat");
                }
            }
        }

        public bool IsHSCCGroupVis => Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ReinforcementChannel;
        public bool IsDSTVGroupVis => Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC;

        /// <summary>
        /// This maps CPSleeve to a combo index: "gv" is 0, "A4" is 2, and anything else is 1. For
        /// ReinforcementChannel, "fv" maps to 0, so index 0 and "fv" round-trip there.
        /// </summary>
        public int Selected_CPSleeve
        {
            get
            {
                switch (Position.HUC.CPSleeve)
                {
                    case "gv":
                        return 0;
                    case "fv":
                        return Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ReinforcementChannel? 0 : 1;
                    case "A4":
                        return 2;
                    default:
                        return 1;
                }
            }
            set
            {
                // The comparison goes through the getter, so an index that already maps to the
                // stored sleeve does nothing. Indices other than 0 to 2 leave CPSleeve unchanged
                // but still raise the notifications.
                if (Selected_CPSleeve != value)
                {

                    switch (value)
                    {
                        case 0:
                            Position.HUC.CPSleeve = Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ReinforcementChannel ? "fv" : "gv";
                            break;
                        case 1:
                            Position.HUC.CPSleeve = "fv";
                            break;

                        case 2:
                            Position.HUC.CPSleeve = "A4";
                            break;

                    }

                    // For CollarPlate, any sleeve other than "A4" resets the material to B500B.
                    // The dependent material and screw-class bindings are then told to re-read.
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.CollarPlate)
                    {
                        if (Position.HUC.CPSleeve != "A4")
                            Position.HUC.Material = "B500B";
                        this.firePropertyChangedEvent("SelectedBst");
                        this.firePropertyChangedEvent("HucScrewClassList");
                        this.firePropertyChangedEvent("Selected_ScrewClass");
                    }
                    this.firePropertyChangedEvent("ScrewClassList");
                    this.firePropertyChangedEvent("DSTVScrewClass");
                    this.firePropertyChangedEvent("Selected_CPSleeve");
                }
            }
        }
        public int Selected_ScrewClass
        {
            get
            {
	            // Besides returning the index, the getter overwrites the screwclass field on every
	            // read. The stainless classes reuse indices 0 to 2, and any unknown class maps to
	            // 2.
	            switch (Position.ConstructiveSpec.ScrewClass) 
	            {
		            case "4.6":
				        this.screwclass = 0;
				        break;
		            case "5.6":
				        this.screwclass = 1;
				        break;
		            case "8.8":
				        this.screwclass = 2;
				        break;
		            case "10.9":
				        this.screwclass = 3;
				        break;
		            case "12.9":
				        this.screwclass = 4;
				        break;
		            case "A4-50":
				        this.screwclass = 0;
				        break;
		            case "A4-70":
				        this.screwclass = 1;
				        break;
		            case "A4-80":
				        this.screwclass = 2;
				        break;
		            default:
				        this.screwclass = 2;
				        break;
	            }
                // ReinforcementChannel offers only two classes, so the index is shifted down.
                // "8.8" gives 2 − 2 = 0 and "10.9" gives 3 − 2 = 1, which matches the setter's
                // special cases.
                if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ReinforcementChannel)
                    screwclass = screwclass - 2;
                return this.screwclass;
            }
            set
            {
                if (Selected_ScrewClass != value)
                {
                    screwclass = value;
                    // Indices 0 to 2 pick the A4 stainless class when the sleeve is "A4", and the
                    // normal class otherwise. Indices 5 to 7 set a stainless class directly, which
                    // the getter then reads back as 0 to 2.
                    switch (value)
	                {
		                case 0:
                            Position.ConstructiveSpec.ScrewClass = Position.HUC.CPSleeve != "A4" ? "4.6" : "A4-50";
                            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ReinforcementChannel)
                                Position.ConstructiveSpec.ScrewClass = "8.8";
				                break;
		                case 1:
                            Position.ConstructiveSpec.ScrewClass = Position.HUC.CPSleeve != "A4" ? "5.6" : "A4-70";
                            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ReinforcementChannel)
                                Position.ConstructiveSpec.ScrewClass = "10.9";
						    break;
		                case 2:
                            Position.ConstructiveSpec.ScrewClass = Position.HUC.CPSleeve != "A4" ? "8.8" : "A4-80";
						    break;
		                case 3:
                            Position.ConstructiveSpec.ScrewClass = "10.9";
						    break;
		                case 4:
                            Position.ConstructiveSpec.ScrewClass = "12.9";
						    break;
		                case 5:
                            Position.ConstructiveSpec.ScrewClass = "A4-50";
						    break;
		                case 6:
                            Position.ConstructiveSpec.ScrewClass = "A4-70";
						    break;
		                case 7:
						    Position.ConstructiveSpec.ScrewClass = "A4-80";
						    break;
		                default:
                            Position.ConstructiveSpec.ScrewClass = Position.HUC.CPSleeve != "A4" ? "8.8" : "A4-80";
						    break;
	                }
                    // The chosen class is copied to Position.HUC.ScrewClass so the two stored
                    // class strings stay the same.
                    Position.HUC.ScrewClass = Position.ConstructiveSpec.ScrewClass;
                    firePropertyChangedEvent("Selected_ScrewClass");
                    firePropertyChangedEvent("DSTVScrewClass");
                }
            }
        }

        public int Selected_Ds
        {
            get
            {
                // The "#" format rounds to a whole number, so 15.6 and 16 both map to index 1. Any
                // diameter not in the list also shows as index 1.
                switch (Position.ConstructiveSpec.DAnker[Linear.mm].ToString("#"))
                {
                    case "25":
                        return 3;
                    case "20":
                        return 2;
                    case "16":
                        return 1;
                    case "12":
                        return 0;
                    default:
                        return 1;
                }
            }
            set
            {
                // An index outside 0 to 3 stores 16 mm. Unlike most setters here, this one has no
                // change check and always raises its notifications.
                switch (value)
                {
                    case 0:
                        Position.ConstructiveSpec.DAnker[Linear.mm] = 12;
                        break;
                    case 1:
                        Position.ConstructiveSpec.DAnker[Linear.mm] = 16;
                        break;
                    case 2:
                        Position.ConstructiveSpec.DAnker[Linear.mm] = 20;
                        break;
                    case 3:
                        Position.ConstructiveSpec.DAnker[Linear.mm] = 25;
                        break;
                    default:
                        Position.ConstructiveSpec.DAnker[Linear.mm] = 16;
                        break;
                }

                // Diameters of 16 mm and up force the anchor material to B500B. Choosing 12 mm
                // keeps whatever material was set before.
                if(Position.ConstructiveSpec.DAnker[Linear.mm]>14)
                {
                    Position.EVNODORAnchor.Material = "B500B";
                }

                firePropertyChangedEvent("Selected_Ds");
                firePropertyChangedEvent("SelectedBst");
                firePropertyChangedEvent("IsBstEnabled");
            }
        }

        public bool IsFpMittig
        {
            get { return Position.HUC.IsFPMittig; }
            set
            {
                if (IsFpMittig != value)
                {
                    // When the flag changes in either direction, R1 is reset to the centred offset
                    // first. Example: BCol=300 and BC=200 give R1=50.
                    Position.HUC.R1[Linear.mm] = (BCol - BC) / 2;
                    Position.HUC.IsFPMittig = value;
                    firePropertyChangedEvent("IsFpMittig");
                }
            }
        }

        public double RC
        {
            get { return Position.HUC.R1[Linear.mm]; }
            set
            {
                if (Math.Abs(RC - value) > TOLERANCE)
                {
                    // Entering an offset updates the flag: it is set when twice the offset is
                    // within 0.1 of BCol − BC. With a difference of 100, the value 50 sets it,
                    // while 49.9 gives 0.2 and clears it.
                    Position.HUC.IsFPMittig = (Math.Abs((BCol - BC) - value - value) < 0.1);
                    Position.HUC.R1[Linear.mm] = value;
                    firePropertyChangedEvent("RC");
                }
            }
        }

        public string FrictionYesNoLabel
        {
            get
            {
                return IsFrictionInclude ? global::EVNODOR.ViewModel.Resources.GeneralResource.Yes : global::EVNODOR.ViewModel.Resources.GeneralResource.No;
            }
        }

        public bool IsFrictionInclude
        {
            get { return Position.HUC.FrictionInclude; }
            set
            {
                // The label property is notified as well, so the Yes/No text follows the checkbox.
                if (IsFrictionInclude != value)
                {
                    Position.HUC.FrictionInclude = value;
                    firePropertyChangedEvent("IsFrictionInclude");
                    firePropertyChangedEvent("FrictionYesNoLabel");
                }
            }
        }

        public bool IsGrpFacePVisible => (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.CollarPlate || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC);

        public bool IsGrpPosPVisible => IsHUC;

        public double FU
        {
            get { return Position.HUC.ZugfestigkeitFP; }
            set
            {
                // Like the other numeric setters here, this one writes and notifies only when the
                // new value differs by more than TOLERANCE.
                if (Math.Abs(FU - value) > TOLERANCE)
                {
                    Position.HUC.ZugfestigkeitFP = value;
                    firePropertyChangedEvent("FU");
                }
            }
        }

        public string MaxHoleDistLabel => global::EVNODOR.ViewModel.Resources.GeneralResource.CheckMaxHoleDistLabel;

        public string MaxHoleDistTip1 => global::EVNODOR.ViewModel.Resources.GeneralResource.MaxHoleDistTip1;

        public string MaxHoleDistTip2 => global::EVNODOR.ViewModel.Resources.GeneralResource.MaxHoleDistTip2;

        public string MaxHoleDistTip3 => global::EVNODOR.ViewModel.Resources.GeneralResource.MaxHoleDistTip3;

        public string MaxHoleDistYesNoLabel
        {
            get
            {
                return CheckMaxHoleDist ? global::EVNODOR.ViewModel.Resources.GeneralResource.Yes : global::EVNODOR.ViewModel.Resources.GeneralResource.No;
            }
        }

        public bool CheckMaxHoleDist
        {
            get { return Position.HUC.CheckMaxHoleDist; }
            set
            {
                if (CheckMaxHoleDist != value)
                {
                    Position.HUC.CheckMaxHoleDist = value;
                    firePropertyChangedEvent("CheckMaxHoleDist");
                }
            }
        }

        public int Selected_MaxAc
        {
            get
            {
                // The stored value is rounded to a whole number before matching. Any value that is
                // not 100, 125, 150 or 200 shows as index 3.
                switch (Position.HUC.MaxAc.ToString("#"))
                {
                    case "100":
                        return 0;
                    case "125":
                        return 1;
                    case "150":
                        return 2;
                    case "200":
                        return 3;
                    default:
                        return 3;
                }
            }
            set
            {
                // An unknown index stores 200. The notification is raised even when nothing
                // changed.
                switch (value)
                {
                    case 0:
                        Position.HUC.MaxAc = 100;
                        break;
                    case 1:
                        Position.HUC.MaxAc = 125;
                        break;
                    case 2:
                        Position.HUC.MaxAc = 150;
                        break;
                    case 3:
                        Position.HUC.MaxAc = 200;
                        break;
                    default:
                        Position.HUC.MaxAc = 200;
                        break;
                }

                firePropertyChangedEvent("Selected_MaxAc");
            }
        }

        public double TC
        {
            get { return Position.Geometry.TC[Linear.mm]; }
            set
            {
                if (Math.Abs(TC - value) > TOLERANCE)
                {
                    Position.Geometry.TC[Linear.mm] = value;
                    firePropertyChangedEvent("TC");
                }
            }
        }

        public double BP
        {
            get { return Position.Geometry.BP[Linear.mm]; }
            set
            {
                if (Math.Abs(BP - value) > TOLERANCE)
                {
                    // The plate has to be at least 10 mm wider than Bc. Example: with Bc=240, the
                    // value 245 is rejected with a hint. The notification is still raised so the
                    // bound control reads back the old value.
                    if (value - Position.Geometry.Bc[Linear.mm] >= 10)
                    {
                        Position.Geometry.BP[Linear.mm] = value;
                    }
                    else
                    {
                        MessageBox.Show(global::EVNODOR.ViewModel.Resources.GeneralResource.PPSizeHint);
                    }
                    firePropertyChangedEvent("BP");
                }
            }
        }

        public double HP
        {
            get { return Position.Geometry.HP[Linear.mm]; }
            set
            {
                if (Math.Abs(HP - value) > TOLERANCE)
                {
                    // This applies the same 10 mm rule against Hc as BP does against Bc.
                    if (value - Position.Geometry.Hc[Linear.mm] >= 10)
                    {
                        Position.Geometry.HP[Linear.mm] = value;
                    }
                    else
                    {
                        MessageBox.Show(global::EVNODOR.ViewModel.Resources.GeneralResource.PPSizeHint);
                    }
                    firePropertyChangedEvent("HP");
                }
            }
        }

        public double TP
        {
            get { return Position.Geometry.TP[Linear.mm]; }
            set
            {
                if (Math.Abs(TP - value) > TOLERANCE)
                {
                    Position.Geometry.TP[Linear.mm] = value;
                    firePropertyChangedEvent("TP");
                }
            }
        }

        public double DeltaT
        {
            get { return Position.Geometry.DeltaT[Linear.mm]; }
            set
            {
                if (Math.Abs(DeltaT - value) > TOLERANCE)
                {
                    Position.Geometry.DeltaT[Linear.mm] = value;
                    firePropertyChangedEvent("DeltaT");
                }
            }
        }

        /// <summary>
        /// This reads and writes Position.HUC.Y0, the same value that SelectedDstvConnect sets from
        /// E3, E4 or s0. A later read of that property overwrites what was entered here.
        /// </summary>
        public double E1
        {
            get { return Position.HUC.Y0[Linear.mm]; }
            set
            {
                if (Math.Abs(E1 - value) > TOLERANCE)
                {
                    Position.HUC.Y0[Linear.mm] = value;
                    firePropertyChangedEvent("E1");
                }
            }
        }
    }
}
