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
        /// Numbering starts at 1, so a default (zero) EDesignCode matches no named code.
        /// </summary>
        DIN_1045_1=1,
        EC_2,
        KDS14,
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
        /// Userdef takes value 0, so a default EExposureClass means user defined rather than X0.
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
        XForCalculation = Userdef,
        X0_For_Concrete_Structures_Without_Reinforcement = X0,
        X1_Structure_indoor_with_low_humidity = XC1,
        XC2_Structure_in_humid_conditions = XC2,
        XC3_Structure_outdoor_protected_from_rain = XC3,
        XC4_Structure_outdoor_unprotected_exposure_to_dryingwetting = XC4,
        XC5_Structurs_exposed_to_industrial_atmosphere,
        UserDefined = Userdef,
        X0XC1,
        XF1,
    }
    /// <summary>
    /// Enum to select formwork accessories [none|plastic nailing plate|Magnetic plate|Metal nailing plate]
    /// </summary>
    public enum EFormworkAccessories
    {
        None,
        PlasticNailingPlate,
        MagneticPlate,
        MetalNailingPlate,
        NoFormworkAccessories = None,
        ZBBG16,
        ZBBG20,
        ZBBG22,
    }
    /// <summary>
    /// Enum to select application type [Corbel|FrameCorner|BeamSupport|SlabSupport|BoltConnect|SteelCorbel|DSTV]
    /// </summary>
    public enum EApplicationTyp
    {
        Corbel,
        FrameCorner,
        BeamSupport,
        SlabSupport,
        Beam,
        Slab,
        HSD,
        HSF,
        HSK,
        HSQ30,
        EVNODOR,
        Individuell,
        Normal,
        AnchorProvided,
        MixProvided,
        Wall,
        Column,
        Haunch,
        BoltConnect,
        SteelCorbel,
        DSTV,
        CorbelDIN_EN1992_1_1,
        CorbelSIA262_SWTK,
        HSCC,
        HSCB,
        EVNODOR_PG,
        HUC,
        HSQ,
    }
    /// <summary>
    /// Profile types used when the application type is DSTV.
    /// </summary>
    public enum EDSTVTyp
    {
        IH1,
        IH2,
        IH3,
        IH4,
        IS1,
        IS2,
        IW,
        IG,
        IH_3,
        IH_4,
        IH_5,
        IH_6,
        IS_3,
        IS_4,
        IS_5,
        K1,
        K2,
        T1,
        V1,
        V2,
    }
    /// <summary>
    /// Enum to select the HSCB type
    /// </summary>
    public enum EHSCBType
    {
        /// <summary>
        /// The Description text is the label for each entry; Automatic has value 0 and so is the
        /// default.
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
        /// none is fixed at 100, apart from the numbered types, so adding types in front of it
        /// never shifts its value.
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
    }
    /// <summary>
    /// Enum to select the EVNODOR anchor type
    /// </summary>
    public enum EAnchorType
    {
        None,
        /// <summary>
        /// None is 0, so a default EAnchorType means no anchor.
        /// </summary>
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

        /// <summary>
        /// Max ends the range and is not an anchor type; new types go before it so that loops up to
        /// Max include them.
        /// </summary>
        Max
    }
    /// <summary>
    /// Enum that identifies the validation messages
    /// </summary>
    public enum EValidationMessageID
    {
        /// <summary>
        /// The order of the entries sets their numeric values, so new IDs go at the end to keep
        /// stored or mapped values valid.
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
    }
    /// <summary>
    /// Enum that specifies the validation message type [Note|Warning|Error]
    /// </summary>
    public enum EValidationMessageType
    {
        /// <summary>
        /// Values are not sequential; Error (17) is above Warning (16), so a severity check of the
        /// form "at least Warning" counts errors as well.
        /// </summary>
        Note=1,
        Warning=16,
        Error=17,
        Hint=Note,
    }
    /// <summary>
    /// Enum to select the diameter
    /// </summary>
    public enum EnumDiameter
    {
        /// <summary>
        /// Automatic is 0 and is the default; none is fixed at 100 so it stays apart from the
        /// diameters D12 to D25, which follow from 1 upwards.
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
        Downward = 1,
    }
}
