/*
 * Defines the enumerations the contracts share: design codes, exposure classes, formwork
 * accessories, application and DSTV types, HSCB and anchor types, validation message IDs and
 * kinds, diameters and bond condition. Many enums add alias members that reuse another member's
 * value. A value therefore compares equal under all its names and cannot appear twice as a case
 * label in one switch. Enum.ToString on a shared value may return any of its names. A member
 * without an initializer takes the previous value plus one, so inserting a member shifts every
 * later implicit value.
 */
using System;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Enum that specifies the design code [EC2|DIN1045]
    /// </summary>
    public enum EDesignCode
    {
        /// <summary>
        /// Numbering starts at 1, so EC_2 is 2, KDS14 is 3 and MC10 is 4; the default value 0
        /// matches no member.
        /// </summary>
        DIN_1045_1=1,
        EC_2,
        KDS14,
        MC10,
    }
    /// <summary>
    /// Enum that specifies the exposure class
    /// </summary>
    public enum EExposureClass
    {
        /// <summary>
        /// user defined exposure class
        /// </summary>
        Userdef,
        /// <summary>
        /// Userdef above takes 0, so X0 is 1 and the list runs on to Others at 18.
        /// </summary>
        X0,
        XC1,
        XC2,
        XC3,
        XC4,
        XD1,
        XD2,
        XD3,
        XS1,
        XS2,
        XS3,
        /// <summary>
        /// Undefined, NA and None are three distinct values (12, 13 and 14), not aliases of one
        /// another.
        /// </summary>
        Undefined,
        NA,
        None,
        XC5_Structurs_exposed_to_industrial_atmosphere,
        X0XC1,
        XF1,
        Others,
        /// <summary>
        /// Each alias below reuses an earlier value; XForCalculation and UserDefined both equal
        /// Userdef (0), so setting either one stores 0.
        /// </summary>
        XForCalculation = Userdef,
        X0_For_Concrete_Structures_Without_Reinforcement = X0,
        X1_Structure_indoor_with_low_humidity = XC1,
        XC2_Structure_in_humid_conditions = XC2,
        XC3_Structure_outdoor_protected_from_rain = XC3,
        XC4_Structure_outdoor_unprotected_exposure_to_dryingwetting = XC4,
        UserDefined = Userdef,
    }
    /// <summary>
    /// Enum to select formwork accessories [none|plastic nailing plate|Magnetic plate|Metal nailing plate]
    /// </summary>
    public enum EFormworkAccessories
    {
        /// <summary>
        /// None is 0, the value of an unset field, and NoFormworkAccessories at the end is an alias
        /// of it.
        /// </summary>
        None,
        PlasticNailingPlate,
        MagneticPlate,
        MetalNailingPlate,
        ZBBG16,
        ZBBG20,
        ZBBG22,
        HolderTransh,
        HolderMesh,
        HolderRod,
        Unused,
        Box,
        Cross,
        EVNODOR,
        Two,
        Three,
        One,
        Keine,
        Dome2_7_7,
        Dome2_9_8a,
        Dome3_8,
        formwork_default,
        gap_20_element_sleeve_D33_20_element_sleeve_standard_casing_optimized_D33_16,
        NoFormworkAccessories = None,
    }
    /// <summary>
    /// Enum to select application type [Corbel|FrameCorner|BeamSupport|SlabSupport|BoltConnect|SteelCorbel|DSTV]
    /// </summary>
    public enum EApplicationTyp
    {
        /// <summary>
        /// Corbel is 0, so an unset EApplicationTyp reads as Corbel and also as each of its
        /// aliases, such as Normal or Console.
        /// </summary>
        Corbel,
        FrameCorner,
        BeamSupport,
        SlabSupport,
        BoltConnect,
        SteelCorbel,
        DSTV,
        HSD,
        HSF,
        HSK,
        HSQ30,
        EVNODOR,
        Individuell,
        AnchorProvided,
        MixProvided,
        Wall,
        Column,
        CorbelSIA262_SWTK,
        HSQ,
        CDwarfSup,
        AnalysisStressAndRebars,
        Auflager,
        Auflaufkonsole,
        Auflaufkonsole2step,
        BDOUBLECOL,
        BEAM_HSCC,
        BSINGLECOL,
        Bahn,
        Bracket1,
        Bracket2,
        COL_FRC,
        COL_HSCB,
        COL_HSCC,
        COL_HUC,
        ColumnConnection,
        ColumnCorbel,
        Concrete,
        ConcreteBeam,
        DHCP,
        Fertigteilstütze,
        Flansch,
        FromBasisplatteMoment,
        FromBasisplatteNormalkraft,
        FromIstAnschlussVollkommen,
        FromKnobelsdorfOrModular,
        FromWelding,
        Fundament,
        HSB,
        HSCS,
        HSCW,
        HighFydyk,
        Konsole,
        Kragkopf_MaxProv,
        Kragkopf_min,
        Precast,
        SOL,
        Schraegstab,
        SlupBeton,
        Staubalken,
        Stuetzenstoss,
        Verankerungsbuegel,
        WALL_HSCC,
        Zwischenlage,
        evnodor_rp,
        HPA,
        HLA,
        Horizontal,
        Corner,
        CornerParallel,
        Line,
        Point,
        Angle,
        WallBeam,
        Floor,
        Joist,
        MV,
        UWand,
        SandwichWand,
        ConcreteSteel,
        /// <summary>
        /// Undefined is an ordinary member in the middle of the list with value 79, so a default
        /// value is Corbel, not Undefined.
        /// </summary>
        Undefined,
        Bracing,
        FPDSTV_PPDSTV,
        HSCBS,
        HSCBSIQ,
        Frei,
        Stütze,
        connectionCorbel,
        horizontalband,
        Schubkonsole,
        Balkenknagge,
        Balkenauflagerung,
        Industrial,
        StandFertigteil,
        ApplicationUW,
        ApplicationEVNODOR,
        ApplicationBeam,
        ApplicationCol,
        DECK_OFFSET,
        FRAME_FRICTION_BOLTS,
        EVNODOR_Corbel_Design,
        SCB_PlusVersion,
        Zuggurt_mit_Winkelstahl,
        Befestigung_an_frei_benutzerdefiniertem_Träger,
        RCColumn,
        Beam_Keyed_Joint,
        Slab_Shear_Joint,
        Joist_Corbel,
        Column_Beam,
        SL_head,
        head,
        SL_wall,
        HSCRR,
        HSCRRin,
        /// <summary>
        /// Aliases from here on share earlier values; for example Beam, Balken and WallCorbel all
        /// equal BeamSupport (2), and HSCB equals BoltConnect (4), not the separate member HSCBS.
        /// </summary>
        Normal = Corbel,
        OutRigger = Corbel,
        HSCi = Corbel,
        CorbelDIN_EN1992_1_1 = Corbel,
        Beam = BeamSupport,
        TransitionPlate = BeamSupport,
        hscb_b = BeamSupport,
        Balken = BeamSupport,
        Slab = SlabSupport,
        HeavyLoadWallConsoleDirect = SlabSupport,
        hscs_s = SlabSupport,
        Slab_Lintel = SlabSupport,
        Deckenplatte = SlabSupport,
        Haunch = SlabSupport,
        HSCB = BoltConnect,
        HangingOutRccol = BoltConnect,
        SCB = BoltConnect,
        HSCiB_PLOTU = BoltConnect,
        HSCC = SteelCorbel,
        SolidRccolHuc = SteelCorbel,
        SCC = SteelCorbel,
        HUC = DSTV,
        EVNODOR_PG = DSTV,
        FrameWithoutSoffit = DSTV,
        Verwahrkasten = DSTV,
        HSCiB_Slab = DSTV,
        /// <summary>
        /// HSCT sits among the DSTV aliases but equals SteelCorbel (5).
        /// </summary>
        HSCT = SteelCorbel,
        HSCBDSTV = DSTV,
        RCCOL = BoltConnect,
        DSTVFile = DSTV,
        Console = Corbel,
        BeamBeamJoint = FrameCorner,
        WallCorbel = BeamSupport,
        WallCorbel_DPRS = SlabSupport,
        KP_Typical = SteelCorbel,
        CollarPlate = BoltConnect,
        ReinforcementChannel = SteelCorbel,
        HUC_SteelToConcrete = BoltConnect,
        HUC_WideBeam = DSTV,
        HUC_PrecastPlanks = SteelCorbel,
    }
    public enum EDSTVTyp
    {
        /// <summary>
        /// IH1 is 0, and implicit values run in declaration order up to
        /// D04a_Zug_De_mit_FE_und_ZO_Dr at 31.
        /// </summary>
        IH1,
        IH2,
        IH3,
        IH4,
        IS1,
        IS2,
        IW,
        IG,
        Anschluss,
        DD,
        DDP,
        H0,
        H1,
        H2,
        H3,
        HC_S,
        HC_S_EVNODOR,
        I0,
        Rectangular2Columns,
        IJoist,
        NG,
        W,
        I,
        NoDSTV,
        WAB,
        FPRHSCI_PPRHSCI,
        HIR,
        HI_DRA_HC,
        Hohlprofil,
        First100X30,
        D03a_Zug_De_Ro_und_ZO_Dr,
        D04a_Zug_De_mit_FE_und_ZO_Dr,
        /// <summary>
        /// IH_4 equals IH1 (0) while IH_3 equals IH3 (2), so the value order of these aliases
        /// doesn't follow the digits in their names.
        /// </summary>
        IH_4 = IH1,
        IH_5 = IH2,
        IH_3 = IH3,
        IH_6 = IH4,
        IS_3 = IS1,
        IS_4 = IS2,
        IS_5 = IW,
        /// <summary>
        /// This group and every alias group after it map onto IH1 to IH4, IS1, IS2 and IW, so these
        /// seven values carry all the aliases.
        /// </summary>
        V1 = IH1,
        V2 = IH2,
        K1 = IS1,
        K2 = IS2,
        T1 = IW,
        IH = IH1,
        IT = IH2,
        ESK = IH3,
        ISE = IH4,
        ISAnschluss_flg = IS1,
        ISAnschluss_hrz = IS2,
        IWAnschluss = IW,
        RSWithoutCuberiteHolesBF = IH1,
        RSWithHolesBF = IH2,
        RSWithRefptHolesBF = IH3,
        RSWithHolesRefptBF = IH4,
        RSIS = IS1,
        RSIS2 = IS2,
        RSIW = IW,
    }
    /// <summary>
    /// Enum to select the HSCB type
    /// </summary>
    public enum EHSCBType
    {
        /// <summary>
        /// Only the first five members have a Description attribute, so reading it by reflection
        /// for any other member finds none.
        /// </summary>
        [Description("Auto")]
        Automatic,
        [Description("EVNODOR-B SH")]
        EVNODOR_B_SH,
        [Description("EVNODOR-B SB")]
        EVNODOR_B_SB,
        [Description("EVNODOR-B S")]
        EVNODOR_B_S,
        [Description("EVNODOR-B SD")]
        EVNODOR_B_SD,
        /// <summary>
        /// none jumps to 100, so Standard is 101, SH 102, SB 103, S 104 and SD 105; the B-series
        /// members above stay at 1 to 4 and never equal these.
        /// </summary>
        none=100,
        Standard,
        SH,
        SB,
        S,
        SD,
        HSB,
        HSQ,
        HSS,
        Undefined,
        BlockerBar,
        BlockerGirder,
        BlockerStirrup,
        EVNODOR_DI,
        EVNODOR_Typ_S_HU,
        HSCB72_18,
        HSCB_HVC,
        L,
        ST5,
        ST5p4,
        TypSD,
        SHSK,
        SBSB,
        SH_Typ1,
        SA_Typ1,
        Schub,
        Biegung,
        SchubTragkraft,
        TragkraftSzugstab,
        Parallelanordnung,
        Firescue,
        Firefighter,
        Corner,
        Nail,
        O,
        FI,
        T,
        M16,
        Doppelkopfbolzen,
        /// <summary>
        /// HSCB_SH and HSCB_H both alias SH, and HSCB_D and HSCB_B alias SD and SB, so all of them
        /// compare equal to the short names.
        /// </summary>
        HSCB_SH = SH,
        HSCB_SD = SD,
        HSCB_S = S,
        HSCB_SB = SB,
        HSCB_H = SH,
        HSCB_D = SD,
        HSCB_B = SB,
        EVNODOR_Typ_SB = SB,
        EVNODOR_Typ_SH = SH,
        ShearConnector = S,
        ShearCorbel = SB,
        ShearDoubleCorbel = SD,
    }
    /// <summary>
    /// Enum to select the EVNODOR anchor type
    /// </summary>
    public enum EAnchorType
    {
        /// <summary>
        /// None is 0 and the anchor kinds follow as 1 to 7, so Max is 8, the number of members
        /// declared before it.
        /// </summary>
        None,
        EVNODOR_A,
        /// <summary>
        /// Verzahnungsanker EVNODOR-S
        /// </summary>
        EVNODOR_S,
        /// <summary>
        /// Doppelkopfanker EVNODOR-SD
        /// </summary>
        EVNODOR_SD,
        /// <summary>
        /// Hammerkopfanker EVNODOR-HD
        /// </summary>
        EVNODOR_HD,
        /// <summary>
        /// Verbund. Standard EVNODOR-H
        /// </summary>
        EVNODOR_H,
        /// <summary>
        /// Verbund. Galvanisiert EVNODOR-H
        /// </summary>
        EVNODOR_H_G,
        /// <summary>
        /// Betonbaustahl BSt 500 S (B) und S (G)
        /// </summary>
        HBS_05_SG,

        Max
    }
    /// <summary>
    /// Enum that identifies the validation messages
    /// </summary>
    public enum EValidationMessageID
    {
        /// <summary>
        /// Values follow declaration order from 0 at UNEXPETED, so an ID added in the middle would
        /// change the value of every ID after it.
        /// </summary>
        UNEXPETED,
        NORESULTS,
        MINCOVER,
        MINTHICK,
        INVALIDBCOL,
        INVALIDHCOL,
        INVALIDBC,
        INVALIDHC,
        INVALIDLC,
        INVALIDUE,
        INVALIDHSC,
        INVALIDLSC,
        INVALIDBL,
        INVALIDAL,
        INVALIDDSL,
        INVALIDDSW,
        INVALIDBCOLBC,
        INVALIDHSCBG,
        INVALIDL2COL,
        INVALIDHEd,
        INVALIDACHC,
        INVALIDJOINTR,
        INVALIDJOINTT,
        INVALIDJOINTU,
        INVALIDCORBELB,
        INVALIDE1,
        INVALIDE2,
        INVALIDAxisDist,
        INVALIDFPSize,
        INVALIDLoad,
        UNKNOWDSTV,
        INVALIDL1COL,
        INVALIDPPSize,
        INVALIDACZ0,
        SUSPRE,
        VARIANTE,
        ACD,
        SRN,
        SWMAX,
        TPMIN,
        HSCBTyp_Wert_Muss_groeßer_sein,
        HSCBTyp_Unknown_DSTV_connection,
        KonstrSpezifikationen_Falsche_Anschlussstruktur,
        _02211_Automatic,
        RSSusReHint3,
        RSInvalidAxisdist,
        RSNoResult,
        NoResult,
        invalid_col_size_HSCBG,
        NoButterfly,
        invalid_col_size_HSCBGT,
        HintColMinSize,
        HintColSize,
        HintBeamHeight,
        NoComponent,
        JointRjHint,
        JointTjHint,
        JointUjHint,
        HintColRelMinD_CheckL1,
        HintCorbelMinDsw_CheckBarExtra,
        NoBttrfly,
        HintPlateMinC1,
        HintPlateMinC2,
        HintPlateACHC,
        HintPlateAC,
        HintACLC,
        HintPlateMinUe,
        MIN_Hed,
        MUST_BE_VERIFIED,
        CORBEL_LSC_EVNODOR,
        acz_wrong,
        WrongBl,
        OffLimitsDstv,
        Error25,
        Error26,
        Error27,
        Error28,
        /// <summary>
        /// Error32 sits between Error28 and Error29, so its value is 77, lower than Error29 (78)
        /// and Error31 (79); the digits in these names are not their values.
        /// </summary>
        Error32,
        Error29,
        Error31,
        Warning31,
        Error18,
        Warning18,
    }
    /// <summary>
    /// Enum that specifies the validation message type [Note|Warning|Error]
    /// </summary>
    public enum EValidationMessageType
    {
        /// <summary>
        /// Note is 1, Warning 16 and Error 17; Hint aliases Note, so Information takes 2 and Info
        /// takes 3, two distinct values that are neither equal to Note nor to each other. The
        /// default 0 matches no member.
        /// </summary>
        Note=1,
        Warning=16,
        Error=17,
        Hint=Note,
        Information,
        Info,
    }
    /// <summary>
    /// Enum to select the diameter
    /// </summary>
    public enum EnumDiameter
    {
        /// <summary>
        /// none is 100 and Automatic is 0, so D12 to D25 take 1 to 4; the numeric value is a
        /// position rather than the diameter, and casting D20 to int gives 3.
        /// </summary>
        none=100,
        Automatic=0,
        D12,
        D16,
        D20,
        D25
    }
    /// <summary>
    /// Bond condition of the reinforcement; Downward (1) means poor bond
    /// </summary>
    public enum EBondCondition
    {
        /// <summary>
        /// The enum has a single member with value 1, so a default-initialized EBondCondition holds
        /// 0, which has no name.
        /// </summary>
        Downward = 1,
    }
}
