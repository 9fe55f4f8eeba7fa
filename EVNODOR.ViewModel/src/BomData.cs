/*
 * Turns one calculated position into bill-of-materials lines, each a BomData with a position
 * label, a component group, product text, order text and a piece count. GetBillOfMaterialData
 * branches on the position's ApplicationTyp. HSCiB_PLOTU and HSCiB_Slab list EVNODOR-B bars, the
 * EVNODOR-B P plate and the optional FI and SE lines. HSCC lists a corbel and its EVNODOR-B bar.
 * Every other type lists anchors, optional second anchors and accessories, then calls
 * AddStirrupBillData for the stirrups. Order numbers come from calcOrderNumber, a string lookup
 * over type, diameter, length and finish, or from fixed texts and the results; nothing is kept
 * between calls.
 */
using HDFrame.Measurement;
using EVNODOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using EVNODOR.Contracts;
using System.Linq;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// Holds one bill-of-materials line. PosNo labels the position, Component groups the line,
    /// Product and OrderNo describe the article, Categorie carries extra text such as material and
    /// finish, and Quantity is the piece count. Every builder in this file sets Net to 1.
    /// </summary>
    public class BomData
    {
        #region fields
        /// <summary>
        /// Backing fields start as null strings and zeros. Only the property setters below write
        /// them, and no setter checks ranges or raises change events.
        /// </summary>
        private string _Product;
        private int _Quantity;
        private double _Net;
        private string _Categorie;
        private string _OrderNo;
        private string _PosNo;
        private string _Component;
        #endregion

        #region // Constructor
        /// <summary>
        /// Every instance in this file is created with an object initializer, so any property it
        /// leaves out stays null or zero.
        /// </summary>
        public BomData()
        {
        }

        #endregion // Constructor

        #region // Member

        /// <summary>
        /// Each setter assigns only when the value differs. The check only skips writing an equal
        /// value; nothing else runs on set.
        /// </summary>
        public string Product
        {
            get { return _Product; }
            set
            {
                if (_Product != value)
                {
                    _Product = value;
                }
            }
        }
        public string Component
        {
            get { return _Component; }
            set
            {
                if (_Component != value)
                {
                    _Component = value;
                }
            }
        }
        /// <summary>
        /// Builders usually multiply a per-copy count by pos.Common.Count before storing it here.
        /// The set form D anchor counts are stored as read from the results.
        /// </summary>
        public int Quantity
        {
            get { return _Quantity; }
            set
            {
                if (_Quantity != value)
                {
                    _Quantity = value;
                }
            }
        }

        /// <summary>
        /// Every builder in this class stores 1 here.
        /// </summary>
        public double Net
        {
            get { return _Net; }
            set
            {
                if (_Net != value)
                {
                    _Net = value;
                }
            }
        }

        /// <summary>
        /// For the EVNODOR-B lines it holds the material and finish joined by a space, e.g.
        /// material X and finish A4 give "X A4". Most other lines store an empty string.
        /// </summary>
        public string Categorie
        {
            get { return _Categorie; }
            set
            {
                if (_Categorie != value)
                {
                    _Categorie = value;
                }
            }
        }


        /// <summary>
        /// Holds either article text with the order number in brackets, or a bare order number for
        /// accessory and FI/SE lines. Which one depends on the builder.
        /// </summary>
        public string OrderNo
        {
            get { return _OrderNo; }
            set
            {
                if (_OrderNo != value)
                {
                    _OrderNo = value;
                }
            }
        }

        /// <summary>
        /// Each builder writes the same text here: "Pos ", the position name, and the short number
        /// label with the copy count in brackets.
        /// </summary>
        public string PosNo
        {
            get { return _PosNo; }
            set
            {
                if (_PosNo != value)
                {
                    _PosNo = value;
                }
            }
        }

        #endregion // Member
        #region // Methods
        /// <summary>
        /// Two lines match when Categorie, Product, Component and OrderNo are equal by ordinal
        /// string comparison. Quantity, Net and PosNo are ignored, so the same article from two
        /// positions compares equal. A null argument gives false. This method overloads Equals
        /// rather than overriding it, so it runs only when it is called with a BomData-typed
        /// argument.
        /// </summary>
        public bool Equals(BomData obj)
        {
            if (obj == null)
                return false;
            else
                if (obj.Categorie == Categorie && obj.Product == Product && obj.Component == Component && obj.OrderNo == OrderNo )
                    return true;
                else return false;
        }

        /// <summary>
        /// Builds an order number by chained exact, case-sensitive string matches. Type picks a
        /// prefix, DA appends a diameter part, and for some types L or finish adds a further
        /// suffix. Integer literals are joined by string concatenation, so "0060.1" + 10 becomes
        /// "0060.110". An unmatched Type returns "-". A matched Type with an unmatched DA returns
        /// the bare prefix, e.g. EVNODOR-H with DA 14 gives "0060.1". Null arguments match nothing.
        /// </summary>
        static private string calcOrderNumber(string Type, string DA, string L = "", string finish = "")
        {
            // "-" stays the result when no Type branch below matches.
            string par = "-";
            if (Type == "EVNODOR-H")
            {
                par = "0060.1";
                // DA 12 appends the text "00" and the other diameters append an int, so each
                // result ends in two digits. For example, DA 12 gives "0060.100" and DA 25 gives
                // "0060.130".
                if (DA == "12") par = par + "00";
                else if (DA == "16") par = par + 10;
                else if (DA == "20") par = par + 20;
                else if (DA == "25") par = par + 30;
            }

            else if (Type == "EVNODOR-HD")
            {
                par = "0060.2";
                if (DA == "12") par = par + "00";
                else if (DA == "16") par = par + 10;
                else if (DA == "20") par = par + 20;
                else if (DA == "25") par = par + 30;
            }
            else if (Type == "EVNODOR-S")
            {
                // EVNODOR-S adds a length suffix for DA 12, 16 and 20 only. An L other than 360 or
                // 460 adds no suffix. Example: DA 16 with L 460 gives "0060.310-00002".
                par = "0060.3";
                if (DA == "12")
                {
                    par = par + "00";
                    if (L == "360") par = par + "-00001";
                    else if (L == "460") par = par + "-00002";
                }
                else if (DA == "16")
                {
                    par = par + 10;
                    if (L == "360") par = par + "-00001";
                    else if (L == "460") par = par + "-00002";
                }
                else if (DA == "20")
                {
                    par = par + 20;
                    if (L == "360") par = par + "-00001";
                    else if (L == "460") par = par + "-00002";
                }
                else if (DA == "25") par = par + 30;
            }
            else if (Type == "EVNODOR-A")
            {
                // EVNODOR-A lengths differ per diameter: 195 to 395 for DA 12, 202 to 402 for DA
                // 16, and 208 to 408 for DA 20. Each range steps by 50 and is numbered 00001 to
                // 00005. DA 25 takes no length suffix.
                par = "0060.4";
                if (DA == "12")
                {
                    par = par + "00";
                    if (L == "195") par = par + "-00001";
                    else if (L == "245") par = par + "-00002";
                    else if (L == "295") par = par + "-00003";
                    else if (L == "345") par = par + "-00004";
                    else if (L == "395") par = par + "-00005";
                }
                else if (DA == "16")
                {
                    par = par + 10;
                    if (L == "202") par = par + "-00001";
                    else if (L == "252") par = par + "-00002";
                    else if (L == "302") par = par + "-00003";
                    else if (L == "352") par = par + "-00004";
                    else if (L == "402") par = par + "-00005";
                }
                else if (DA == "20")
                {
                    par = par + 20;
                    if (L == "208") par = par + "-00001";
                    else if (L == "258") par = par + "-00002";
                    else if (L == "308") par = par + "-00003";
                    else if (L == "358") par = par + "-00004";
                    else if (L == "408") par = par + "-00005";
                }
                else if (DA == "25") par = par + 30;
            }
            else if (Type == "EVNODOR-SD")
            {
                par = "0060.5";
                if (DA == "12") par = par + "00";
                else if (DA == "16") par = par + 10;
                else if (DA == "20") par = par + 20;
                else if (DA == "25") par = par + 30;
            }
            else if (Type == "3905")
            {
                // The accessory types take one suffix after a fixed prefix, and finish and L are
                // not read. Example: 3905 with DA 16 gives "0725.020-00004", while DA 25 has no
                // branch and returns "0725.020".
                par = "0725.020";
                if (DA == "12") par = par + "-00002";
                else if (DA == "16") par = par + "-00004";
                else if (DA == "20") par = par + "-00005";
            }
            else if (Type == "3916")
            {
                // 3916 knows only DA 25, so any other diameter returns "0725.030".
                par = "0725.030";
                if (DA == "25") par = par + "-00001";
            }
            else if (Type == "6365")
            {
                // DA 25 has no branch here and returns "0741.180".
                par = "0741.180";
                if (DA == "12") par = par + "-00001";
                else if (DA == "16") par = par + "-00002";
                else if (DA == "20") par = par + "-00003";
            }
            else if (Type == "EVNODOR_B_SH")
            {
                // The EVNODOR_B_* types share the prefix "1060", and the pair of DA and finish
                // picks a three-digit group. Only the finishes fv, A4 and gv are known, so any
                // other finish leaves no group. Example: DA 12 with fv gives "1060.710".
                par = "1060";
                if (DA == "12")
                {
                    if (finish == "fv") par = par + ".710";
                    else if (finish == "A4") par = par + ".720";
                    else if (finish == "gv") par = par + ".730";
                }
                else if (DA == "14")
                {
                    // Of the EVNODOR_B_* types, only SH with DA 14, 16 or 20 reads L. Example: DA
                    // 14, finish A4 and L 360 give "1060.850.0001".
                    if (finish == "fv") par = par + ".840";
                    else if (finish == "A4") par = par + ".850";
                    else if (finish == "gv") par = par + ".860";
                    if (L == "360") par = par + ".0001";
                    else if (L == "460") par = par + ".0002";
                }
                else if (DA == "16")
                {
                    if (finish == "fv") par = par + ".010";
                    else if (finish == "A4") par = par + ".020";
                    else if (finish == "gv") par = par + ".030";
                    if (L == "360") par = par + ".0001";
                    else if (L == "460") par = par + ".0002";
                }
                else if (DA == "20")
                {
                    if (finish == "fv") par = par + ".040";
                    else if (finish == "A4") par = par + ".050";
                    else if (finish == "gv") par = par + ".060";
                    if (L == "360") par = par + ".0001";
                    else if (L == "460") par = par + ".0002";
                }
                else if (DA == "25")
                {
                    if (finish == "fv") par = par + ".070";
                    else if (finish == "A4") par = par + ".080";
                    else if (finish == "gv") par = par + ".090";
                }
            }
            else if (Type == "EVNODOR_B_SD")
            {
                // The SD, S and SB variants take no L, so their group depends on DA and finish
                // alone. Example: EVNODOR_B_SD with DA 20 and gv gives "1060.260".
                par = "1060";
                if (DA == "12")
                {
                    if (finish == "fv") par = par + ".770";
                    else if (finish == "A4") par = par + ".780";
                    else if (finish == "gv") par = par + ".790";
                }
                else if (DA == "16")
                {
                    if (finish == "fv") par = par + ".210";
                    else if (finish == "A4") par = par + ".220";
                    else if (finish == "gv") par = par + ".230";
                }
                else if (DA == "20")
                {
                    if (finish == "fv") par = par + ".240";
                    else if (finish == "A4") par = par + ".250";
                    else if (finish == "gv") par = par + ".260";
                }
                else if (DA == "25")
                {
                    if (finish == "fv") par = par + ".270";
                    else if (finish == "A4") par = par + ".280";
                    else if (finish == "gv") par = par + ".290";
                }
            }
            else if (Type == "EVNODOR_B_S")
            {
                par = "1060";
                if (DA == "12")
                {
                    if (finish == "fv") par = par + ".810";
                    else if (finish == "A4") par = par + ".820";
                    else if (finish == "gv") par = par + ".830";
                }
                else if (DA == "16")
                {
                    if (finish == "fv") par = par + ".310";
                    else if (finish == "A4") par = par + ".320";
                    else if (finish == "gv") par = par + ".330";
                }
                else if (DA == "20")
                {
                    if (finish == "fv") par = par + ".340";
                    else if (finish == "A4") par = par + ".350";
                    else if (finish == "gv") par = par + ".360";
                }
                else if (DA == "25")
                {
                    if (finish == "fv") par = par + ".370";
                    else if (finish == "A4") par = par + ".380";
                    else if (finish == "gv") par = par + ".390";
                }
            }
            else if (Type == "EVNODOR_B_SB")
            {
                par = "1060";
                if (DA == "12")
                {
                    if (finish == "fv") par = par + ".740";
                    else if (finish == "A4") par = par + ".750";
                    else if (finish == "gv") par = par + ".760";
                }
                else if (DA == "16")
                {
                    if (finish == "fv") par = par + ".110";
                    else if (finish == "A4") par = par + ".120";
                    else if (finish == "gv") par = par + ".130";
                }
                else if (DA == "20")
                {
                    if (finish == "fv") par = par + ".140";
                    else if (finish == "A4") par = par + ".150";
                    else if (finish == "gv") par = par + ".160";
                }
                else if (DA == "25")
                {
                    if (finish == "fv") par = par + ".170";
                    else if (finish == "A4") par = par + ".180";
                    else if (finish == "gv") par = par + ".190";
                }
            }
            // Callers either put the result in brackets after the article text or use it bare as
            // the accessory order number.
            return par;
        }

        /// <summary>
        /// Returns the lines for one position, chosen by ApplicationTyp. A null pos gives an empty
        /// list. Any exception is traced and the lines added up to that point are returned, so a
        /// caller can get a partial list without any error signal.
        /// </summary>
        static public List<BomData> GetBillOfMaterialData(IPosition pos)
        {
            // Invariant culture keeps the "#" outputs free of locale grouping and decimal rules.
            // Some calls below use ToString without a culture and so follow the current one.
            CultureInfo ci = CultureInfo.InvariantCulture;
            List<BomData> children = new List<BomData>();
            try
            {
                if (pos != null)
                {
                    if (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCiB_PLOTU || pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCiB_Slab)
                    {
                        // The PosNo text is built the same way in every branch and again in
                        // AddStirrupBillData.
                        string posName = "Pos " + pos.Name + " (" + GeneralResource.NumberShort + ": " + pos.Common.Count.ToString() + ")";
                        IHSCB_Data HSCB = pos.ResultsHSCB.HSCB;
                        IProofOfHSCBValues pov = pos.ResultsHSCB.VProofValues;
                        int productQuan;
                        string product1;

                        // Each copy of the position takes all tension and compression bars. For
                        // example, count 3 with 2 + 2 bars gives 12.
                        productQuan = pos.Common.Count * (HSCB.AnzahlZuggurt + HSCB.AnzahlDruckgurt);
                        // "#" rounds to a whole number and prints nothing for 0, so diameter 16
                        // gives "ds = 16".
                        product1 = "ds = " + HSCB.Durchmesser.ToString("#", ci);
                        string product2 = "EVNODOR-B ";
                        string product = "";
                        string product1s = "";
                        // The bar type picks the suffix and the length field used in the product
                        // text. An unknown type leaves product empty and product2 as "EVNODOR-B "
                        // with its trailing space, which later matches no calcOrderNumber branch.
                        switch (HSCB.Type)
                        {
                            case EHSCBType.HSCB_SH:
                                {
                                    product2 = product2 + "SH";
                                    // Example: diameter 16 and length 360 give "EVNODOR-B SH - 16
                                    // / L=360mm".
                                    product = string.Format("{0} - {1:#} / L={2:#}mm", product2, HSCB.Durchmesser, pov.TatStablaengeSH); 
                                    product1s = product;
                                    break;
                                }
                            case EHSCBType.HSCB_SD:
                                {
                                    product2 = product2 + "S";// "SD" ist grundsätzlich falsch und darf nciht neu angelegt werden.
                                    product = string.Format("{0} - {1:#} / L={2:#}mm", product2, HSCB.Durchmesser, pov.TatStablaengeS);
                                    product1s = product;
                                    break;
                                }
                            case EHSCBType.HSCB_S:
                                {
                                    product2 = product2 + "SD"; //  "S" ist grundsätzlich falsch und darf nciht neu angelegt werden.
                                    product = string.Format("{0} - {1:#} / L={2:#}mm", product2, HSCB.Durchmesser, pov.TatStablaenge); 
                                    product1s = product;
                                    break;
                                }
                            case EHSCBType.HSCB_SB:
                                {
                                    product2 = product2 + "SB";
                                    // SB lists both leg lengths and the bending roll diameter and
                                    // ends with a fixed 90, e.g. "EVNODOR-B SB - 16 - 500 - 300 -
                                    // 64 - 90".
                                    product = string.Format("{0} - {1:#} - {2:#} - {3:#} - {4:#} - 90", product2, HSCB.Durchmesser, pov.TatStablaengeSBX, pov.TatStablaengeSBY, pov.Biegrollendurchmesser);
                                    // product1s takes one bar diameter off the SBX leg length,
                                    // e.g. SBX 500 with ds 16 gives 484. It only feeds the
                                    // Contains test below. It always starts with "EVNODOR-B SB" for
                                    // this type, so that test is false and the split into top and
                                    // bottom lines never runs.
                                    product1s = string.Format("{0} - {1:#} - {2:#} - {3:#} - {4:#} - 90", product2, HSCB.Durchmesser, pov.TatStablaengeSBX - HSCB.Durchmesser, pov.TatStablaengeSBY, pov.Biegrollendurchmesser);
                                    break;
                                }
                            default:
                                break;
                        }
                        // The length is always taken from TatStablaengeSH, whatever the bar type.
                        // calcOrderNumber only reads L for the 14, 16 and 20 mm EVNODOR_B_SH branches,
                        // so the other types ignore it. The type name is the product name with
                        // '_' for '-' and ' ', e.g. "EVNODOR-B SH" gives "EVNODOR_B_SH". When no
                        // Type branch matches, the order number in brackets is "-".
                        string orderNo = product + "(" + calcOrderNumber(product2.Replace('-', '_').Replace(' ', '_'), HSCB.Durchmesser.ToString(),pov.TatStablaengeSH.ToString("#"),HSCB.Finish) + ")";
                        // For this material the order number gets a different last digit. Diameter
                        // 12 changes 1060.720 to 1060.722; any other diameter changes 1060.850 to
                        // 1060.852, e.g. "1060.850.0001" becomes "1060.852.0001". Texts without
                        // these groups pass unchanged.
                        if (HSCB.Material == "B550B NR") orderNo = HSCB.Durchmesser == 12 ? orderNo.Replace("1060.720", "1060.722") : orderNo.Replace("1060.850", "1060.852");
                        // This category text also goes on the plate and face plate lines below.
                        string product4 = HSCB.Material + " " + HSCB.Finish;

                        if (HSCB.Type == EHSCBType.HSCB_SB && !product1s.Contains("EVNODOR-B SB"))
                        {
                            int quanBot = pos.Common.Count * HSCB.AnzahlZuggurt;
                            int quanTop = HSCB.AnzahlDruckgurt;
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quanTop, Categorie = product4, OrderNo = orderNo, Component = product2 });
                            orderNo = product + "(" + calcOrderNumber(product2.Replace('-', '_').Replace(' ', '_'), HSCB.Durchmesser.ToString(), "", HSCB.Finish) + ")";
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quanBot, Categorie = product4, OrderNo = orderNo, Component = "EVNODOR-B SB" });
                        }
                        else
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = productQuan, Categorie = product4, OrderNo = orderNo, Component = product2 });
                        // Plate dimensions are read in millimetres from the geometry and used for
                        // both the plate text and the roll count below.
                        double Length = pos.Geometry.BP[Linear.mm];
                        double Width = pos.Geometry.HP[Linear.mm];
                        double Thickness = pos.Geometry.TP[Linear.mm];
                        // For slabs the plate size is the DSTV size plus 10 mm in each direction,
                        // e.g. Bc 200 gives 210. The thickness stays TP.
                        if (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCiB_Slab)
                        {
                            Length = pos.ResultsHSCB.DSTV.Bc + 10;
                            Width = pos.ResultsHSCB.DSTV.Hc + 10;
                        }
                        // Finish A4 picks one plate article number. Every other finish, null
                        // included, picks the other.
                        string product3 = HSCB.Finish == "A4" ? "1000204675" : "1000204674";
                        string orderNo1 = "EVNODOR-B P, " + HSCB.Finish + " (" + product3 + ")";
                        // Each "#" field rounds to whole millimetres and prints nothing for 0, so
                        // a zero thickness shows as "210x160x".
                        children.Add(new BomData() { PosNo = posName, Net = 1, Product = string.Format("{0:#}x{1:#}x{2:#}", Length, Width, Thickness), Quantity = 1, Categorie = product4, OrderNo = orderNo1, Component = MenuResource.GrpNamePosP });

                        // The FI and SE lines are written only for a positive DeltaT. Length and
                        // Width used here already carry the slab adjustment when it applied.
                        if (pos.Geometry.DeltaT[Linear.mm] > 0) //Brandsicherung
                        {
                            // Appending a long to an empty string gives its digits as text. A
                            // diameter without a case leaves the order number empty, while the
                            // product text still names that diameter.
                            orderNo = "";
                            product2 = string.Format("EVNODOR-B FI M{0:#}", HSCB.Durchmesser);
                            switch (HSCB.Durchmesser)
                            {
                                case 12:
                                    orderNo = orderNo + 3000021795;
                                    break;

                                case 14:
                                    orderNo = orderNo + 3000021798;
                                    break;
                                case 16:
                                    orderNo = orderNo + 3000021792;
                                    break;
                                case 20:
                                    orderNo = orderNo + 3000021793;
                                    break;
                                case 25:
                                    orderNo = orderNo + 3000021794;
                                    // Diameter 25 takes the M27 product name instead of M25.
                                    product2 = "EVNODOR-B FI M27";
                                    break;
                                default:
                                    break;
                            }
                            // One FI piece per bar of every copy, so the line shares productQuan.
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = product2, Quantity = productQuan, Categorie = "", OrderNo = orderNo, Component = GeneralResource.RSFA });
                            // One SE piece per started metre of plate perimeter. Example: 310 x
                            // 200 mm gives 1020 mm and 2 pieces, while 300 x 200 gives exactly 1.
                            int RollsPerPos = (int)Math.Ceiling((2 * (Length + Width)) / 1000);
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = "EVNODOR-B SE", Quantity = pos.Common.Count * RollsPerPos, Categorie = "", OrderNo = "3000021796", Component = GeneralResource.RSFA }); // static name und orderNumber for EVNODOR-B SE 

                        }
                        // Only HSCiB_PLOTU gets this line. Its size comes from Bc, Hc and TC of
                        // the geometry, not from the plate values above.
                        if (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCiB_PLOTU)
                        {
                            double LengthP = pos.Geometry.Bc[Linear.mm];
                            double WidthP = pos.Geometry.Hc[Linear.mm];
                            double ThicknessP = pos.Geometry.TC[Linear.mm];
                            string orderNo2 = "EVNODOR-B FP (1000201544)"; //fix fuer FP
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = string.Format("{0:#}x{1:#}x{2:#}", LengthP, WidthP, ThicknessP), Quantity = 1, Categorie = product4, OrderNo = orderNo2, Component = MenuResource.GrpNameFaceP }); ;
                        }
                    }
                    else if (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC)
                    {
                        // The corbel and its EVNODOR-B bar each get one line per copy of the
                        // position. Both lines share the same component text.
                        string posName = "Pos " + pos.Name + " (" + GeneralResource.NumberShort + ": " + pos.Common.Count.ToString() + ")";
                        string product1 = pos.ResultsHSCC.HSCC.Name;
                        string orderNo = pos.ResultsHSCC.HSCC.BnrHSCC;

                        children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = pos.Common.Count, Categorie = "", OrderNo = orderNo, Component = "HSCC " + GeneralResource.RSCorbel });

                        IHSCB_Data HSCB = pos.ResultsHSCC.HSCB;
                        string product2 = "EVNODOR-B ";
                        // This uses the same type-to-suffix mapping as the HSCiB branch. An
                        // unknown type leaves "EVNODOR-B " with a trailing space.
                        switch (HSCB.Type)
                        {
                            case EHSCBType.HSCB_SH:
                                {
                                    product2 = product2 + "SH";
                                    break;
                                }
                            case EHSCBType.HSCB_SD:
                                {
                                    product2 = product2 + "S"; // "SD" ist grundsätzlich falsch und darf nciht neu angelegt werden.
                                    break;
                                }
                            case EHSCBType.HSCB_S:
                                {
                                    product2 = product2 + "SD"; // "S" ist grundsätzlich falsch und darf nciht neu angelegt werden.
                                    break;
                                }
                            case EHSCBType.HSCB_SB:
                                {
                                    product2 = product2 + "SB";
                                    break;
                                }
                            default:
                                break;
                        }
                        // The connector bar line is the corbel name with "HSCC" swapped for the
                        // EVNODOR-B type text. If the name does not contain "HSCC", both lines show
                        // the same product.
                        product1 = product1.Replace("HSCC", product2);
                        // The second line's order number comes from BnrHSCB of the same corbel
                        // record.
                        orderNo = pos.ResultsHSCC.HSCC.BnrHSCB;
                        children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = pos.Common.Count, Categorie = "", OrderNo = orderNo, Component = "HSCC " + GeneralResource.RSCorbel });
                    }
                    else
                    {
                        // This branch has added nothing yet, so this exit returns an empty list. A
                        // null SolutionName does not take this exit.
                        if (pos.Results == null || pos.Results.SolutionName == "")
                            return children; // keine gelungene Berechnung vorhanden
                                    // Anchors per copy times copies, e.g. 4 anchors and count 3
                                    // give 12. installationTimes2 doubles that for a double
                                    // corbel; it feeds the second-type line and the accessory
                                    // lines.
                                    int installationTimes = pos.Common.Count * pos.Results.VHSCCS.nHSCvorh;
                        int installationTimes2 = pos.ConstructiveSpec.IsDoubleCorbel ? 2 * installationTimes : installationTimes;
                        string evnodorLen = pos.Results.VHSCCS.L_EVNODOR.ToString("#", ci);
                        string evnodorLen2 = pos.Results.VHSCCS.L_EVNODOR_2.ToString("#", ci);
                        // Outside HSCi both length texts become "-", so the anchor product reads
                        // e.g. "EVNODOR-H-16/-". calcOrderNumber does not read L for EVNODOR-H.
                        if (pos.ConstructiveSpec.ApplicationTyp != EApplicationTyp.HSCi) //EVNODOR-H/EVNODOR-H-G
                        {
                            evnodorLen = "-";
                            evnodorLen2 = "-";
                        }
                        string posName = "Pos " + pos.Name + " (" + GeneralResource.NumberShort + ": " + pos.Common.Count.ToString() + ")";
                        string product1 = string.Format("ds = {0}", pos.Results.VHSCCS.DA.ToString("#", ci));
                        string product = "";
                        // For set form D with a nonzero nEVNODOR2, the bent EVNODOR-H-G/HBS-05-SG line is
                        // written first with nEVNODOR2 pieces. installationTimes is then set to nEVNODOR1
                        // for the line that follows. The x shown is XHSCBG less one diameter, e.g.
                        // 200 − 16 = 184.
                        if (pos.Results.VCD.nEVNODOR2 != 0 && (pos.Results.VHSCCS.EVNODORType == "EVNODOR-H-G" || pos.Results.VHSCCS.EVNODORType == "HBS-05-SG")) // first EVNODOR_H-G and than EVNODOR-H for SetForm D  
                        {
                            installationTimes = pos.Results.VCD.nEVNODOR2;
                            string product2 = "x=" + (pos.Results.VHSCCS.XHSCBG - pos.Results.VHSCCS.DA).ToString("#", ci);
                            product2 = product2 + "/y=" + pos.Results.VHSCCS.YHSCBG.ToString("#", ci);
                            product2 = product2 + "/α=90°";
                            product = string.Format("{0}-{1}/{2}", pos.Results.VHSCCS.EVNODORType, pos.Results.VHSCCS.DA.ToString("#", ci), product2);
                            // These bent anchor types have no branch in calcOrderNumber, so the
                            // bracket holds "-".
                            product = product + " (" + calcOrderNumber(pos.Results.VHSCCS.EVNODORType, pos.Results.VHSCCS.DA.ToString("#", ci), product2) + ")";
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = installationTimes, Categorie = "", OrderNo = product, Component = pos.Results.VHSCCS.EVNODORType });
                            installationTimes = pos.Results.VCD.nEVNODOR1;
                        }
                        if (pos.Results.VHSCCS.EVNODORType == "EVNODOR-H-G" || pos.Results.VHSCCS.EVNODORType == "HBS-05-SG")
                        {
                            // Bent types describe their shape instead of a length. XHSCBG 200,
                            // YHSCBG 300 and DA 16 give "x=200/y=300/α=90°/D=160", where D is ten
                            // times the diameter. This replaces the "-" set above for non-HSCi
                            // types too.
                            evnodorLen = "x=" + pos.Results.VHSCCS.XHSCBG.ToString("#", ci);
                            evnodorLen = evnodorLen + "/y=" + pos.Results.VHSCCS.YHSCBG.ToString("#", ci);
                            evnodorLen = evnodorLen + "/α=90°";
                            evnodorLen = evnodorLen + "/D=" + (10 * pos.Results.VHSCCS.DA).ToString("#", ci);
                        }
                        // The product text is type, diameter and length text, with the order
                        // number in brackets. Example: EVNODOR-S with DA 16 and length 360 gives
                        // "EVNODOR-S-16/360 (0060.310-00001)".
                        product = string.Format("{0}-{1}/{2}", pos.Results.VHSCCS.EVNODORType, pos.Results.VHSCCS.DA.ToString("#", ci), evnodorLen);
                        product = product + " (" + calcOrderNumber(pos.Results.VHSCCS.EVNODORType, pos.Results.VHSCCS.DA.ToString("#", ci), evnodorLen) + ")";
                        // The quantity is installationTimes, which after the set form D step holds
                        // nEVNODOR1 instead of the counted total.
                        children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = installationTimes, Categorie = "", OrderNo = product, Component = pos.Results.VHSCCS.EVNODORType });
                        // An empty EVNODORType2 means no second anchor type. A null value passes the
                        // test and writes a line.
                        if (pos.Results.VHSCCS.EVNODORType2 != "")
                        {
                            // The second type uses L_EVNODOR_2 and counts installationTimes2. The
                            // set form D step does not change installationTimes2.
                            product = string.Format("{0}-{1}/{2}", pos.Results.VHSCCS.EVNODORType2, pos.Results.VHSCCS.DA.ToString("#", ci), evnodorLen2);
                            product = product + " (" + calcOrderNumber(pos.Results.VHSCCS.EVNODORType2, pos.Results.VHSCCS.DA.ToString("#", ci), evnodorLen2) + ")";
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = installationTimes2, Categorie = "", OrderNo = product, Component = pos.Results.VHSCCS.EVNODORType2 });
                        }
                        // use of accessories
                        bool IsPlotUPlateHSCi = (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCi && pos.ConstructiveSpec.CorbelType == "M") ? true : false; // no accessories on slabs
                        // At most one accessory line is written, chosen by FormworkAccessories.
                        // The product is the accessory number with the diameter, e.g. "3905-16"
                        // with order number "0725.020-00004". It counts the doubled total for a
                        // double corbel, otherwise installationTimes.
                        if (pos.Results.VHSCCS.FormworkAccessories == EFormworkAccessories.HolderTransh && !IsPlotUPlateHSCi)
                        {
                            product = calcOrderNumber("3905", pos.Results.VHSCCS.DA.ToString("#", ci));
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = string.Format("3905-{0}", pos.Results.VHSCCS.DA.ToString("#", ci)), Quantity = pos.ConstructiveSpec.IsDoubleCorbel? installationTimes2 : installationTimes, Categorie = "", OrderNo = product, Component = GeneralResource.RSFA });
                        }
                        else if (pos.Results.VHSCCS.FormworkAccessories == EFormworkAccessories.HolderMesh && !IsPlotUPlateHSCi)
                        {
                            product = calcOrderNumber("6365", pos.Results.VHSCCS.DA.ToString("#", ci));
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = string.Format("6365-{0}", pos.Results.VHSCCS.DA.ToString("#", ci)), Quantity = pos.ConstructiveSpec.IsDoubleCorbel ? installationTimes2 : installationTimes, Categorie = "", OrderNo = product, Component = GeneralResource.RSFA });
                        }
                        else if (pos.Results.VHSCCS.FormworkAccessories == EFormworkAccessories.HolderRod && !IsPlotUPlateHSCi)
                        {
                            product = calcOrderNumber("3916", pos.Results.VHSCCS.DA.ToString("#", ci));
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = string.Format("3916-{0}", pos.Results.VHSCCS.DA.ToString("#", ci)), Quantity = pos.ConstructiveSpec.IsDoubleCorbel ? installationTimes2 : installationTimes, Categorie = "", OrderNo = product, Component = GeneralResource.RSFA });
                        }

                        // Stirrup lines are appended last. An exception inside AddStirrupBillData
                        // drops all its lines, because AddRange runs only after that list is
                        // complete; anchor lines already added stay in the result.
                        children.AddRange(AddStirrupBillData(pos));
                        
                    }
                }
            }
            catch (Exception ex)
            {  
                // Only the message is traced. Execution then falls through and returns what was
                // built so far.
                Trace.WriteLine(string.Format("Unexpected Exception in GetBillOfMaterialData: {0}", ex.Message)); 
            }
            return children;

        }

        /// <summary>
        /// Builds the stirrup lines: vertical stirrups, horizontal corbel stirrups with their
        /// shortened pieces under a chamfer (LSC × EVNODOR), and closed column stirrups for HSCi. All
        /// lengths are in mm and are written with "#", so 0 prints as empty.
        /// </summary>
        private static List<BomData> AddStirrupBillData(IPosition pos)
        {
            var children = new List<BomData>();
            IPosition pos1 = pos;
            // res and pos.Results refer to the same object and are used interchangeably below.
            IResults res = pos.Results;
            CultureInfo ci = CultureInfo.InvariantCulture;
            double Bc = pos.Geometry.Bc[Linear.mm];
            double Hc = pos.Geometry.Hc[Linear.mm];
            double Lc = pos.Geometry.Lc[Linear.mm];
            double EVNODOR = pos.Geometry.Evnodor[Linear.mm];
            double LSC = pos.Geometry.Lsc[Linear.mm];
            double Ac = pos.Geometry.Ac[Linear.mm];
            double cvBst = pos.Results.VCALPAR.CvBst;
            double cvEVNODORKopf_o = pos.Results.VCALPAR.CvEVNODORKopf_o;
            double C_EVNODOR = pos.EVNODORAnchor.C_EVNODOR;
            double E_EVNODOR = pos.EVNODORAnchor.E_EVNODOR;
            double F_EVNODOR = pos.EVNODORAnchor.F_EVNODOR;
            double G_EVNODOR = pos.EVNODORAnchor.G_EVNODOR;
            double H_EVNODOR = pos.EVNODORAnchor.H_EVNODOR;
            string evnoDorHead = pos.Results.VHSCCS.EVNODORHead;
            // Head "V" takes F_EVNODOR for DSWZug and G_EVNODOR for DSWDruck; any other head value
            // swaps them.
            double DSWZug = (evnoDorHead == "V") ? F_EVNODOR : G_EVNODOR;
            double DSWDruck = (evnoDorHead == "V") ? G_EVNODOR : F_EVNODOR;
            double Dswh = res.VSC.Dswh;
            double Dswv = res.VSC.Dswv;
            double LswVer_b = res.VSC.LswVer_b;
            double LswVer_b2 = res.VSC.LswVer_b2;
            int count = pos.Common.Count;
            // The factor is 2 only for a double corbel on HSCi. Other types with a double corbel
            // still count once here.
            int doubleMultiplier = (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCi && pos.ConstructiveSpec.IsDoubleCorbel) ? 2 : 1;
            string posName = "Pos " + pos1.Name + " (" + GeneralResource.NumberShort + ": " + pos1.Common.Count.ToString() + ")";

            // A chamfer exists only when both LSC and EVNODOR are positive. Both guard against
            // division by LSC and EVNODOR below.
            if (LSC > 0 && EVNODOR > 0)
            {
                // The outermost vertical stirrup sits at PosXx. Inside the chamfer its leg is
                // shortened by the chamfer slope EVNODOR/LSC. For example, Lc 400, LSC 100, EVNODOR 50,
                // PosXx 350 gives 50 × 0.5 = 25 mm off.
                Double PosXx = Lc - cvBst - H_EVNODOR - Dswv / 2;
                if (PosXx > Lc - LSC)
                    LswVer_b = LswVer_b - (PosXx - (Lc-LSC))* EVNODOR / LSC;
                // A second layer gets the same shortening on its own leg length LswVer_b2.
                if (pos.Results.VHSCCS.nLayer == 2 && PosXx > Lc - LSC)
                    LswVer_b2 = LswVer_b2 - (PosXx - (Lc - LSC)) * EVNODOR / LSC;
            }
            // Every stirrup line carries the vertical diameter as its product text, even the
            // horizontal and closed ones, whose order text shows Dswh.
            string product1 = string.Format("ds = {0}", pos.Results.VSC.Dswv.ToString("#", ci));
            // Vertical Bill
            {
                // The order text is diameter, first leg and second leg, which may be shortened,
                // e.g. "Ø10-300/275".
                string product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswv.ToString("#", ci), pos.Results.VSC.LswVer_a.ToString("#", ci), LswVer_b.ToString("#", ci));
                children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = count * doubleMultiplier, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                if (pos.Results.VHSCCS.nLayer == 2)
                {
                    product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswv.ToString("#", ci), pos.Results.VSC.LswVer_a.ToString("#", ci), LswVer_b2.ToString("#", ci));
                    children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = count * doubleMultiplier, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                }
            }

            // horizontal Bill
            {
                // SeparateCorbelStirrup chooses between the corbel-only listing (1) and the
                // I-bearer plus column listing (2).
                int numCorbels = pos.ConstructiveSpec.SeparateCorbelStirrup ? 2 : 1;
                double hcmm = pos.Geometry.Hc[Linear.mm];
                // If L1col lies from 0 up to below the cover, hcmm loses the missing cover plus
                // half a stirrup. Example: Hc 500, CvBst 40, L1col 20 and Dswh 10 give 500 − 25 =
                // 475. A negative L1col skips this step.
                if (pos.Geometry.L1col[Linear.mm] >= 0 && pos.Geometry.L1col[Linear.mm] < pos.Results.VCALPAR.CvBst)
                    hcmm = hcmm - (pos.Results.VCALPAR.CvBst - pos.Geometry.L1col[Linear.mm] + res.VSC.Dswh / 2);
                // L2col is handled the same way and can reduce hcmm a second time.
                if (pos.Geometry.L2col[Linear.mm] >= 0 && pos.Geometry.L2col[Linear.mm] < pos.Results.VCALPAR.CvBst)
                    hcmm = hcmm - (pos.Results.VCALPAR.CvBst - pos.Geometry.L2col[Linear.mm] + res.VSC.Dswh / 2);

                // Both counts include the stirrups at both ends: nSwerfH1 rounds down for spacing
                // Sw, and nSw0 rounds up for SwShear. With hcmm 475, Sw 150 gives 4 and SwShear
                // 100 gives 6.
                var nSwerfH1 = (int)Math.Floor(hcmm / (pos.ConstructiveSpec.Sw[Linear.mm]) + 1);
                var nSw0 = (int)Math.Ceiling((hcmm / (pos.ConstructiveSpec.SwShear[Linear.mm])) + 1);

               
                int nSwerfH2 = pos.Results.VSC.nSwerfH;
                // The total is the larger of nSwerfH1 + nSwerfH2 and nSw0, e.g. max(4 + 3, 6) = 7.
                int nSwerfH = Math.Max(nSwerfH1 + nSwerfH2, nSw0);
                // The spacing is capped at an even split of hcmm, e.g. 475 / 6 ≈ 79.2 mm. With
                // nSwerfH equal to 1 and a positive hcmm, the double division gives infinity, so
                // Min keeps res.VSC.Swhor.
                Double Swhor = Math.Min(res.VSC.Swhor, hcmm / (nSwerfH - 1));
                // Corbel stirrups are listed only for HSCi with K1 up to 0.5. In every other case
                // the else branch lists column verticals only.
                if (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCi && res.VSC.K1 <= 0.5)
                {
                    // A corbel of type "M" has no anchor head, so its size E_EVNODOR is not counted.
                    double EVNODORKopf = (pos.ConstructiveSpec.CorbelType == "M") ? 0 : E_EVNODOR; // no header for plot bried.
                    // unten_KAbst adds the anchor head cover, one compression bar and half a
                    // stirrup. Two layers add a second compression bar and the head size
                    // E_EVNODOR.
                    double unten_KAbst = cvEVNODORKopf_o + DSWDruck + Dswh / 2;
                    if (pos.Results.VHSCCS.nLayer == 2) unten_KAbst = cvEVNODORKopf_o + 2 * DSWDruck + EVNODORKopf + Dswh / 2;
                    double oben_KAbst = cvBst + Dswv + Dswh / 2;
                    // BodPlatte is half the height left after both edge distances and nSwerfH2 − 1
                    // spacings. Example: Hc 500, bottom 60, top 55, Swhor 80 and nSwerfH2 3 give
                    // (500 − 60 − 55 − 160) / 2 = 112.5, and unten = 500 − 60 − 112.5 = 327.5.
                    double BodPlatte = (Hc - unten_KAbst - oben_KAbst - Swhor * (nSwerfH2 - 1)) / 2;
                    double unten = Hc - unten_KAbst - BodPlatte;
                    if (numCorbels == 1)
                    {
                        if (LSC > 0 && EVNODOR > 0)
                        {
                            // k grows while one more spacing still fits above unten_KAbst. If
                            // Swhor is below cvBst + Dswv + Dswh/2, the loop never runs and k
                            // stays 1. Example: Hc 500, Swhor 80, nSwerfH2 3 and bottom 60 stop at
                            // k 3, so unten becomes 240 + 160 = 400.
                            int k = 1;
                            while (Swhor >= cvBst + Dswv + Dswh / 2 && Hc - nSwerfH2 * Swhor - k * Swhor >= unten_KAbst)
                            {
                                k = k + 1;
                            }
                            unten = nSwerfH2 * Swhor + (k-1) * Swhor;
                            // Stirrups are checked from the highest index down. Each one within
                            // EVNODOR of unten gets its own shortened line of count pieces; the
                            // first one outside takes all i + 1 remaining at full length and ends
                            // the loop. Example: Swhor 40, k 1, nSwerfH2 3, EVNODOR 50, LSC 100
                            // give unten 120. i = 2 is 40 away and loses (50 − 40) × 100 / 50 =
                            // 20; i = 1 is 80 away, so 2 × count full stirrups follow.
                            for (int i = nSwerfH2 -1; i >= 0; i--) 
                            {
                                if (Math.Abs(unten - Swhor * i) < EVNODOR)
                                {
                                    // restricted
                                    Double PosMitleH = (EVNODOR - (unten - Swhor * i)) * LSC / EVNODOR;
                                    // A double corbel doubles the cut, e.g. 20 becomes 40 off
                                    // LswHor_bcolc.
                                    if (pos.ConstructiveSpec.IsDoubleCorbel)
                                        PosMitleH = PosMitleH * 2; //zwei Kosole
                                    int quan = count;
                                    string product = (res.VSC.LswHor_bcolc - PosMitleH).ToString("#", ci);
                                    product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswh.ToString("#", ci), pos.Results.VSC.LswHor_a.ToString("#", ci), product);
                                    children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                                }
                                else
                                {
                                    int quan = (i+1) * count;
                                    string product = res.VSC.LswHor_bcolc.ToString("#", ci);
                                    product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswh.ToString("#", ci), pos.Results.VSC.LswHor_a.ToString("#", ci), product);
                                    children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                                    break;
                                };
                            }
                        }
                        else
                        {
                            // Without a chamfer, the results count res.VSC.nSwerfH, which equals
                            // nSwerfH2, is listed at full length rather than the local total
                            // nSwerfH.
                            int quan = pos.Results.VSC.nSwerfH * count;
                            string product = res.VSC.LswHor_bcolc.ToString("#", ci);
                            product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswh.ToString("#", ci), pos.Results.VSC.LswHor_a.ToString("#", ci), product);
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                        }
                    }
                    else
                    {
                        if (LSC > 0 && EVNODOR > 0)
                        {
                            // I-bearer 
                            for (int i = nSwerfH2-1; i >= 0; i--)
                            {
                                // This loop uses unten from BodPlatte directly and measures
                                // against LswHor_bc, and the cut is not doubled here. Example:
                                // unten 190, Swhor 80, EVNODOR 50, LSC 100; i = 2 is 30 away and
                                // loses 40 mm, and i = 1 is 110 away, so 2 × doubleMultiplier ×
                                // count full stirrups follow.
                                if (Math.Abs(unten - Swhor * i) < EVNODOR)
                                {
                                    Double PosMitleH = (EVNODOR - (unten - Swhor * i)) * LSC / EVNODOR;
                                    int quan = count * doubleMultiplier;
                                    string product = (pos.Results.VSC.LswHor_bc - PosMitleH).ToString("#", ci);
                                    product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswh.ToString("#", ci), pos.Results.VSC.LswHor_a.ToString("#", ci), product);
                                    children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                                }
                                else
                                {
                                    int quan = (i+1) * doubleMultiplier * count;
                                    string product = pos.Results.VSC.LswHor_bc.ToString("#", ci); 
                                    product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswh.ToString("#", ci), pos.Results.VSC.LswHor_a.ToString("#", ci), product);
                                    children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                                    break;
                                };
                            }
                        }
                        else
                        {
                            // Without a chamfer all results stirrups are listed at full length,
                            // with doubleMultiplier applied.
                            int quan = pos.Results.VSC.nSwerfH * doubleMultiplier * count;
                            string product = pos.Results.VSC.LswHor_bc.ToString("#", ci);
                            product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswh.ToString("#", ci), pos.Results.VSC.LswHor_a.ToString("#", ci), product);
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                        }
                        // column
                        if (LSC > 0 && EVNODOR > 0)
                        {
                            // Column verticals sit from −Ac in steps of SwVer. Those farther than
                            // Lc − LSC from the origin get a shortened second leg, and the first
                            // one within takes the nSwerfV − i remaining at full length. Example:
                            // Ac 350, SwVer 150, Lc 400, LSC 100, EVNODOR 50; i = 0 at 350 loses
                            // 25 mm, and i = 1 at 200 starts the full group.
                            double A = -Ac;
                            double B = res.VSC.SwVer;
                            for (int i = 0; i < res.VSC.nSwerfV; i++)
                            {
                                if (Math.Abs(A + B * i) > Lc - LSC)
                                {
                                    // LswVer_b is recomputed from the results value each time. The
                                    // vertical lines were already written, so they keep the value
                                    // shortened at the start.
                                    LswVer_b = res.VSC.LswVer_b - ((Math.Abs(A + B * i) - (Lc - LSC)) * EVNODOR / LSC);
                                    int quan = doubleMultiplier * count;
                                    string product = LswVer_b.ToString("#", ci);
                                    product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswv.ToString("#", ci), pos.Results.VSC.LswVer_a.ToString("#", ci), product);
                                    children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                                }
                                else
                                {
                                    int quan = (pos.Results.VSC.nSwerfV - i) * doubleMultiplier * count;
                                    string product = res.VSC.LswVer_b.ToString("#", ci);
                                    product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswv.ToString("#", ci), pos.Results.VSC.LswVer_a.ToString("#", ci), product);
                                    children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without a chamfer every column vertical is listed at full length.
                            int quan = pos.Results.VSC.nSwerfV * doubleMultiplier * count;
                            string product = res.VSC.LswVer_b.ToString("#", ci);
                            product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswv.ToString("#", ci), pos.Results.VSC.LswVer_a.ToString("#", ci), product);
                            children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                        }
                    }
                }
                else
                {
                    // Outside the K1 branch, only HSCi with a chamfer splits the column verticals.
                    // Every other case writes all nSwerfV at full length.
                    if (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCi && LSC > 0 && EVNODOR > 0)
                    {
                        double A = -Ac;
                        double B = res.VSC.SwVer;
                        for (int i = 0; i < res.VSC.nSwerfV; i++)
                        {
                            if (Math.Abs(A + B * i) > Lc - LSC)
                            {
                                LswVer_b = res.VSC.LswVer_b - ((Math.Abs(A + B * i) - (Lc - LSC)) * EVNODOR / LSC);
                                int quan = doubleMultiplier * count;
                                string product = LswVer_b.ToString("#", ci);
                                product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswv.ToString("#", ci), pos.Results.VSC.LswVer_a.ToString("#", ci), product);
                                children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                            }
                            else
                            {
                                // Stirrups from i upward share the full length, e.g. nSwerfV 5 and
                                // i 1 give 4 × doubleMultiplier × count.
                                int quan = (pos.Results.VSC.nSwerfV - i) * doubleMultiplier * count;
                                string product = res.VSC.LswVer_b.ToString("#", ci);
                                product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswv.ToString("#", ci), pos.Results.VSC.LswVer_a.ToString("#", ci), product);
                                children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                                break;
                            }
                        }
                    }
                    else
                    {
                        int quan = pos.Results.VSC.nSwerfV * doubleMultiplier * count;
                        string product = res.VSC.LswVer_b.ToString("#", ci);
                        product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswv.ToString("#", ci), pos.Results.VSC.LswVer_a.ToString("#", ci), product);
                        children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                    }
                }
                // Closed column stirrups are added for every HSCi position, whichever branch ran
                // above.
                if (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCi)
                {
                    Swhor = hcmm / (nSwerfH - 1);
                    // Stirrups beyond both corbel counts go to the column, e.g. 7 − 4 − 3 = 0. A
                    // negative difference is clamped to 0.
                    int nSw1 = nSwerfH - nSwerfH1 - nSwerfH2;
                    int nSw = (nSw1 > 0) ? nSw1 : 0;
                    // The inner column size is the outer size less cover on both sides, e.g. Bcol
                    // 300 and CvBst 40 give 220.
                    double Hcol_innen = pos.Geometry.Hcol[Linear.mm] - 2 * pos.Results.VCALPAR.CvBst;
                    double Bcol_innen = pos.Geometry.Bcol[Linear.mm] - 2 * pos.Results.VCALPAR.CvBst;

                    // With separate corbel stirrups, the column takes all but nSwerfH1, e.g. 7 − 4
                    // = 3. Otherwise it takes the clamped nSw.
                    var quan = pos.ConstructiveSpec.SeparateCorbelStirrup ? nSwerfH - nSwerfH1 : nSw;
                    string product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswh.ToString("#", ci), Bcol_innen.ToString("#", ci), Hcol_innen.ToString("#", ci));
                    children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan * count, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });

                    // Bent anchor types add a further closed stirrup line counted by VHSCCS.nSw0
                    // from the results, which is a different value from the local nSw0 above.
                    if (res.VHSCCS.EVNODORType == "EVNODOR-H-G" || res.VHSCCS.EVNODORType == "HBS-05-SG")
                    {
                        quan = pos.Results.VHSCCS.nSw0 * count;
                        product = string.Format("Ø{0}-{1}/{2}", pos.Results.VSC.Dswh.ToString("#", ci), Bcol_innen.ToString("#", ci), Hcol_innen.ToString("#", ci));
                        children.Add(new BomData() { PosNo = posName, Net = 1, Product = product1, Quantity = quan, Categorie = "", OrderNo = product, Component = GeneralResource.RSStirrup });
                    }
                }
            }
            // Lines come back in build order: vertical stirrups first, then corbel or column
            // lines, then closed column stirrups.
            return children;
        }
        #endregion // Methods
    }
}
