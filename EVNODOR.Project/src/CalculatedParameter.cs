/*
 * Plain serializable containers hold the calculated parameters and the results of each check. None
 * of them computes anything, so other code fills the properties and then reads IsFailed. Each
 * check class follows one pattern: settable values, a Beta property where a value above 1 marks
 * failure, a Clear that puts values back to defaults, and a Verification method.
 * EVNODORReinforcement and EVNODORAnchorageCoebel add further conditions to IsFailed, and several
 * Clear methods leave single properties unchanged, as noted at each. ResultsHSCB in this document
 * clears CalculatedParameter and reads its IsColumnHeadConnection when it builds the
 * compression-chord label.
 */
using EVNODOR.Contracts;
using System;


namespace EVNODOR.Project
{
  /// <summary>
  /// The Serializable attribute makes every auto-property backing field part of the serialized
  /// state, including the values that Clear leaves in place. ResultsHSCB stores an instance of this
  /// class under the key VCALPAR.
  /// </summary>
  [Serializable]
  public class CalculatedParameter:ICalculatedParameter
  {
        public double fck { get; set; }
        public double fctm { get; set; }
        public double fctk005 { get; set; }
        public double fcd { get; set; }
        public double fctd { get; set; }
        public double fbd { get; set; }
        public double fyk { get; set; }
        public double fyd { get; set; }
        public double headB { get; set; }
        public double headL { get; set; }
        public double ad1 { get; set; }
        public double ad2 { get; set; }
        public double ab1 { get; set; }
        public double ab2 { get; set; }
        public double Cmindur { get; set; }
        public double deltaCdev { get; set; }
        public double CvBst { get; set; }
        public double CvEVNODORKopf { get; set; }
        public double CvEVNODOR { get; set; }
        public double CvEVNODORKopf_o { get; set; }
        public double CvEVNODOR_o { get; set; }
        public double d1 { get; set; }
        public double aH { get; set; }
        public double d { get; set; }
        public double minDsLCol { get; set; }
        public double lbrqdColL { get; set; }
        /// <summary>
        /// ResultsHSCB.Druckgurtbezeichnung reads this flag: when it is true and the type is SB,
        /// the compression-chord label takes the SB form with the shortened X length, whatever the
        /// other proof values say.
        /// </summary>
        public bool IsColumnHeadConnection { get; set; }
        public EApplicationTyp ApplicationTyp {get; set;}
        /// <summary>
        /// Resets the numeric values to 0. CvEVNODORKopf_o, CvEVNODOR_o, minDsLCol, lbrqdColL,
        /// IsColumnHeadConnection and ApplicationTyp are left unchanged, so they survive a Clear.
        /// </summary>
        public void Clear()
        {
            // ResultsHSCB.Clear calls this method, so the members kept here hold their values
            // across a results reset, while the numeric members below all read 0 afterwards.
            this.fck = 0;
            this.fctm = 0;
            this.fctk005 = 0;
            this.fcd = 0;
            this.fctd = 0;
            this.fbd = 0;
            this.fyk = 0;
            this.fyd = 0;
            this.headB = 0;
            this.headL = 0;
            this.ad1 = 0;
            this.ad2 = 0;
            this.ab1 = 0;
            this.ab2 = 0;
            this.Cmindur = 0;
            this.deltaCdev = 0;
            this.CvBst = 0;
            this.CvEVNODORKopf = 0;
            this.CvEVNODOR = 0;
            this.d1 = 0;
            this.aH = 0;
            this.d = 0;
        }
    }

    /// <summary>
    /// Holds the values of one check and computes none of them. IsFailed depends on Beta alone, not
    /// on Relevant, so a check marked not relevant can still report failure if Beta is above 1.
    /// </summary>
    [Serializable]
    public class ConcreteCcompressionFailure : IConcreteCcompressionFailure
    {
        public bool Relevant { get; set; }
        public double Fed { get; set; }
        public double FRdLP { get; set; }
        public double Ac0LP { get; set; }
        public double Ac1LP { get; set; }
        public double AL1 { get; set; }
        public double BL1 { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                // Beta above 1 marks failure, so exactly 1.0 passes and 1.01 fails; a NaN Beta
                // compares false and therefore also counts as passed.
                if (Beta > 1) return true;
                return false;
            }
        }

        public void Clear()
        {
            // After Clear every number is 0, Relevant is false and Comment is an empty string
            // rather than null, so a cleared check reads as passed.
            Relevant = false;
            Fed = 0;
            FRdLP = 0;
            Ac0LP = 0;
            Ac1LP = 0;
            AL1 = 0;
            BL1 = 0;
            Beta = 0;
            Comment = "";
        }

        public bool Verification()
        {
            return true;
        }
    }

    /// <summary>
    /// Holds the values of the corbel shear check. IsFailed reads Beta alone, so the other values
    /// here have no effect on the pass or fail state of this object.
    /// </summary>
    [Serializable]
    public class ShearResistanceOfCorbel : IShearResistanceOfCorbel
    {
        public double RhoL { get; set; }
        public double Kappa { get; set; }
        public double SigmaCp { get; set; }
        public double Vmin { get; set; }
        public double VRdc { get; set; }
        public double VRdcmin { get; set; }
        public double VEdred { get; set; }
        public double VRdcc { get; set; }
        public double CotTheta { get; set; }
        public double asw { get; set; }
        public double nue1 { get; set; }
        public double nue2 { get; set; }
        public double VRdmaxEC { get; set; }
        public double VrdmaxDIBt { get; set; }
        public double VRdmax { get; set; }
        public double v { get; set; }
        public double z { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                // Same rule as the other checks: a Beta of exactly 1 passes, and anything above 1
                // fails.
                if (Beta > 1) return true;
                return false;
            }
        }

        /// <summary>
        /// Every property, Comment included, is reset here, so nothing survives a Clear.
        /// </summary>
        public void Clear()
        {
            RhoL = 0;
            Kappa = 0;
            SigmaCp = 0;
            Vmin = 0;
            VRdc = 0;
            VRdcmin = 0;
            VEdred = 0;
            VRdcc = 0;
            CotTheta = 0;
            asw = 0;
            nue1 = 0;
            nue2 = 0;
            VRdmaxEC = 0;
            VrdmaxDIBt = 0;
            VRdmax = 0;
            v = 0;
            z = 0;
            Beta = 0;
            Comment = "";
        }

        public bool Verification()
        {
            return true;
        }
    }

    /// <summary>
    /// Unlike most checks here, failure depends on AsHSCvorh lying between AsHSCmin and AsHSCmax as
    /// well as on Beta.
    /// </summary>
    [Serializable]
    public class EVNODORReinforcement : IHSCReinforcement
    {
        public double Fed { get; set; }
        public double Hed { get; set; }
        public double VRdmax { get; set; }
        public double Zed { get; set; }
        public double z0 { get; set; }
        public int nLayer { get; set; }
        public double AsHSCerf { get; set; }
        public double Zs1 { get; set; }
        public double Wc { get; set; }
        public double AsHSCmin { get; set; }
        public double AsHSCmax { get; set; }
        public int nHSCerf { get; set; }
        public double AsHSCvorh { get; set; }
        public int nHSCvorh { get; set; }
        public double L_EVNODOR { get; set; }
        public double L_EVNODOR_2 { get; set; }
        public double DA { get; set; }
        public string EVNODORHead { get; set; }
        public string EVNODORType { get; set; }
        public string EVNODORType2 { get; set; }
        public double Hzub { get; set; }
        public EFormworkAccessories FormworkAccessories { get; set; }
        public double Sw0 { get; set; }
        public int nSw0 { get; set; }
        public double XHSCBG { get; set; }
        public double YHSCBG { get; set; }
        public double Beta { get; set; }
        public double Ac_z0 { get; set; }
        public double BL_min { get; set; }
        public double BL_vorh { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                // Passes only when all three hold: Beta at most 1 and AsHSCmin ≤ AsHSCvorh ≤
                // AsHSCmax. Example: min 2.0, vorh 3.0 and max 5.0 with Beta 0.9 pass; vorh 6.0 or
                // Beta 1.1 fails. The bounds are inclusive, and a NaN in any of the four values
                // makes its comparison false, so it reports failure.
                if ((Beta <= 1d) &&
                    (AsHSCmax >= AsHSCvorh) &&
                    (AsHSCmin <= AsHSCvorh)) return false;
                return true;
            }
        }

        public void Clear()
        {
            // Clear leaves Sw0, nSw0, XHSCBG and YHSCBG unchanged. With all three amounts at 0 and
            // Beta 0, a cleared object satisfies 0 ≤ 0 ≤ 0 and reports not failed.
            Fed = 0;
            Hed = 0;
            VRdmax = 0;
            Zed = 0;
            z0 = 0;
            nLayer = 0;
            AsHSCerf = 0;
            Zs1 = 0;
            Wc = 0;
            AsHSCmin = 0;
            AsHSCmax = 0;
            nHSCerf = 0;
            AsHSCvorh = 0;
            nHSCvorh = 0;
            L_EVNODOR = 0;
            L_EVNODOR_2 = 0;
            DA = 0;
            EVNODORHead = "";
            EVNODORType = "";
            EVNODORType2 = "";
            Hzub = 0;
            FormworkAccessories = EFormworkAccessories.None;
            Beta = 0;
            // Ac_z0 is the one value reset to 1 rather than 0. The cleared default therefore
            // differs from a freshly constructed object, whose Ac_z0 starts at 0.
            Ac_z0 = 1d;
            BL_min = 0;
            BL_vorh = 0;
            Comment = "";
        }

        public bool Verification()
        {
            return true;
        }
    }

    /// <summary>
    /// IsFailed reads Beta alone; the dimensions and counts are not consulted by it.
    /// </summary>
    [Serializable]
    public class CorbelDimension : ICorbelDimension
    {
        public double Bcerf { get; set; }
        public double Hcerf { get; set; }
        public double zbEVNODOR { get; set; }
        public int nHSCvorh { get; set; }
        public int nEVNODOR1 { get; set; }
        public int nEVNODOR2 { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                if (Beta > 1) return true;
                return false;
            }
        }

        public void Clear()
        {
            // Hcerf is not reset here, so it keeps its last value while Bcerf returns to 0.
            this.Bcerf = 0;
            this.zbEVNODOR = 0;
            this.nHSCvorh = 0;
            this.nEVNODOR1 = 0;
            this.nEVNODOR2 = 0;
            this.Beta = 0;
            this.Comment = "";
        }

        public bool Verification()
        {
            return true;
        }
    }

    /// <summary>
    /// Failure combines Beta with the ratio of Uemin to Ue.
    /// </summary>
    [Serializable]
    public class EVNODORAnchorageCoebel : IHSCAnchorageCoebel
    {
        public double Zed { get; set; }
        public double bc1 { get; set; }
        public double dc1 { get; set; }
        public double bc2 { get; set; }
        public double dc2 { get; set; }
        public double Ac0 { get; set; }
        public double Ac1 { get; set; }
        public double _fcd { get; set; }
        public double lb { get; set; }
        public double HL { get; set; }
        public double HB { get; set; }
        public double Zrd { get; set; }
        public int nHSCvorh { get; set; }
        public double Bcmin { get; set; }
        public double Lcmin { get; set; }
        public double Ue { get; set; }
        public double Uemin { get; set; }
        public double AL { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                // Passes when Beta is at most 1 and either Uemin is not positive or Ue is positive
                // with Uemin/Ue at most 1. Example: Uemin 40 with Ue 50 gives 0.8 and passes;
                // Uemin 60 gives 1.2 and fails. The Ue > 0 test comes before the division, so Ue 0
                // with a positive Uemin fails without the division being evaluated.
                if ((Beta <= 1d) &&
                    ((Uemin <= 0) ||
                    ((Ue > 0) && (Uemin / Ue <= 1d)))) return false;
                return true;
            }
        }

        public void Clear()
        {
            // AL is not reset here. After Clear, Uemin is 0 and Beta is 0, so the object reports
            // not failed.
            this.Zed = 0;
            this.bc1 = 0;
            this.dc1 = 0;
            this.bc2 = 0;
            this.dc2 = 0;
            this.Ac0 = 0;
            this.Ac1 = 0;
            this._fcd = 0;
            this.lb = 0;
            this.HL = 0;
            this.HB = 0;
            this.Zrd = 0;
            this.nHSCvorh = 0;
            this.Bcmin = 0;
            this.Lcmin = 0;
            this.Ue = 0;
            this.Uemin = 0;
            this.Beta = 0;
            this.Comment = "";
        }

        public bool Verification()
        {
            return true;
        }
    }

    /// <summary>
    /// IsFailed reads Beta alone; the lengths and the SH and SV name strings are not consulted by
    /// it.
    /// </summary>
    [Serializable]
    public class StirrupsCorbel : IStirrupsCorbel
    {
        public double K1 { get; set; }
        public double K2 { get; set; }
        public double Dswv { get; set; }
        public double Dswh { get; set; }
        public int nSwerfH { get; set; }
        public int nSwerfV { get; set; }
        public double Swhor { get; set; }
        public double SwVer { get; set; }
        public double LswVer_a { get; set; }
        public double LswVer_b { get; set; }
        public double LswVer_b2 { get; set; }
        public double LswHor_a { get; set; }
        public double LswHor_bc { get; set; }
        public double LswHor_bcolc { get; set; }
        public double LswHor_acol { get; set; }
        public double LswHor_bcol { get; set; }
        public string SHName { get; set; }
        public string SHName2 { get; set; }
        public string SHName3 { get; set; }
        public string SVName { get; set; }
        public string SVName2 { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                if (Beta > 1) return true;
                return false;
            }
        }

        public void Clear()
        {
            // LswHor_acol is not reset and keeps its last value; the other lengths and all five
            // names are cleared.
            this.K1 = 0;
            this.K2 = 0;
            this.Dswv = 0;
            this.Dswh = 0;
            this.nSwerfH = 0;
            this.nSwerfV = 0;
            this.Swhor = 0;
            this.SwVer = 0;
            this.LswVer_a = 0;
            this.LswVer_b = 0;
            this.LswVer_b2 = 0;
            this.LswHor_a = 0;
            this.LswHor_bc = 0;
            this.LswHor_bcolc = 0;
            this.LswHor_bcol = 0;
            this.SHName = "";
            this.SHName2 = "";
            this.SHName3 = "";
            this.SVName = "";
            this.SVName2 = "";
            this.Beta = 0;
            this.Comment = "";
        }

        public bool Verification()
        {
            return true;
        }
    }

    /// <summary>
    /// nSwefd_col and nSwvorh_col are double, unlike the int counts in the other classes, so
    /// fractional values are stored as given.
    /// </summary>
    [Serializable]
    public class EVNODORAnchorageColumn : IHSCAnchorageColumn
    {
        public double Bcolmin { get; set; }
        public double Hcolmin { get; set; }
        public double DsLmin { get; set; }
        public double Rho1 { get; set; }
        public double Rho2 { get; set; }
        public double DeltaEsAs1 { get; set; }
        public double DeltaEsAs2 { get; set; }
        public double Lbjefd { get; set; }
        public double nSwefd_col { get; set; }
        public double nSwvorh_col { get; set; }
        public double Swcolks { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                // Beta above 1 marks failure; no other property here is consulted.
                if (Beta > 1) return true;
                return false;
            }
        }

        public void Clear()
        {
            this.Bcolmin = 0;
            this.Hcolmin = 0;
            this.DsLmin = 0;
            this.Rho1 = 0;
            this.Rho2 = 0;
            this.DeltaEsAs1 = 0;
            this.DeltaEsAs2 = 0;
            this.Lbjefd = 0;
            this.nSwefd_col = 0;
            this.nSwvorh_col = 0;
            this.Swcolks = 0;
            this.Beta = 0;
            this.Comment = "";
        }

        public bool Verification()
        {
            return true;
        }
    }

    /// <summary>
    /// Values of the joint shear check; IsFailed reads Beta alone.
    /// </summary>
    [Serializable]
    public class ShearJoint : IShearJoint
    {
        public double c { get; set; }
        public double miu { get; set; }
        public double ny { get; set; }
        public double Bj { get; set; }
        public double Xc { get; set; }
        public double Asj { get; set; }
        public double Vrdjmax { get; set; }
        public double Vrdj { get; set; }
        public double Xjsz { get; set; }
        public double HceffSZ { get; set; }
        public double Vedj { get; set; }
        public double Rho { get; set; }
        public double Gd { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                if (Beta > 1) return true;
                return false;
            }
        }

        /// <summary>
        /// Every property is reset, so nothing survives a Clear.
        /// </summary>
        public void Clear()
        {
            this.c = 0;
            this.miu = 0;
            this.ny = 0;
            this.Bj = 0;
            this.Xc = 0;
            this.Asj = 0;
            this.Vrdjmax = 0;
            this.Vrdj = 0;
            this.Xjsz = 0;
            this.HceffSZ = 0;
            this.Vedj = 0;
            this.Rho = 0;
            this.Gd = 0;
            this.Beta = 0;
            this.Comment = "";
        }

        public bool Verification()
        {
            return true;
        }
    }

    /// <summary>
    /// IsFailed reads Beta alone, and Clear resets every property, including the int count
    /// nSwcolKS.
    /// </summary>
    [Serializable]
    public class ShearResistanceOfNode : IShearResistanceOfNode
    {
        public double Zed { get; set; }
        public double Vjh { get; set; }
        public double Vjrd { get; set; }
        public double Vjrdmax { get; set; }
        public double Vjcd { get; set; }
        public double Asjeff { get; set; }
        public double Beff { get; set; }
        public double Rho { get; set; }
        public double GammaN { get; set; }
        public double GammaN1 { get; set; }
        public double GammaN2 { get; set; }
        public double Nedcol { get; set; }
        public int nSwcolKS { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                if (Beta > 1) return true;
                return false;
            }
        }

        public void Clear()
        {
            this.Zed = 0;
            this.Vjh = 0;
            this.Vjrd = 0;
            this.Vjrdmax = 0;
            this.Vjcd = 0;
            this.Asjeff = 0;
            this.Beff = 0;
            this.Rho = 0;
            this.GammaN = 0;
            this.GammaN1 = 0;
            this.GammaN2 = 0;
            this.Nedcol = 0;
            this.nSwcolKS = 0;
            this.Beta = 0;
            this.Comment = "";
        }
        public bool Verification()
        {
            return true;
        }
    }

    /// <summary>
    /// AsHSCvorh here is a separate property from the one in EVNODORReinforcement, and nothing in
    /// this class copies between them. Clear resets all properties.
    /// </summary>
    [Serializable]
    public class Crackwidth : ICrackwidth
    {
        public double Zedperm { get; set; }
        public double Fedperm { get; set; }
        public double Hedperm { get; set; }
        public double Wk { get; set; }
        public double Dslim { get; set; }
        public double DAlim { get; set; }
        public double AsHSCvorh { get; set; }
        public double SigmaS { get; set; }
        public double fcteff { get; set; }
        public double Beta { get; set; }
        public string Comment { get; set; }

        public bool IsFailed
        {
            get
            {
                // A Beta of exactly 1 passes; above 1 this check counts as failed.
                if (Beta > 1) return true;
                return false;
            }
        }

        public void Clear()
        {
            this.Zedperm = 0;
            this.Fedperm = 0;
            this.Hedperm = 0;
            this.Wk = 0;
            this.Dslim = 0;
            this.DAlim = 0;
            this.AsHSCvorh = 0;
            this.SigmaS = 0;
            this.fcteff = 0;
            this.Beta = 0;
            this.Comment = "";
        }
        public bool Verification()
        {
            return true;
        }
    }
}
