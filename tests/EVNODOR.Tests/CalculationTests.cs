using System.Collections;
using System.Linq;
using System.Reflection;
using EVNODOR.Contracts;
using EVNODOR.Services;
using HDFrame.Measurement;
using Xunit;

namespace EVNODOR.Tests
{
    public class CalculationTests
    {
        /// <summary>
        /// The running services with the catalogue lists handed to the calculation service, as the
        /// ribbon does, and the model of the view controller as the position.
        /// </summary>
        internal static (ICalculationService calc, IPosition position) Start(EApplicationTyp type)
        {
            Runtime.Load();
            var calc = ApplicationServices.getService<ICalculationService>();
            calc.AvailableEVNODORAnchor = Catalogue.Anchors();
            calc.AvailableHSCB = Catalogue.Hscb();
            calc.AvailableHSCC = Catalogue.Hscc();
            var position = calc.Position;
            position.ConstructiveSpec.ApplicationTyp = type;
            return (calc, position);
        }

        /// <summary>
        /// What Start does, without its dispatcher loop: the core for the position's type, then
        /// the core's own calculation as the worker runs it.
        /// </summary>
        internal static ICalculationBase Calculate(ICalculationService calc)
        {
            // What RibbonViewModel.OnStarted does on the start of a run, verify-only off as the
            // ribbon starts: the anchor of the chosen thread, and the provision number reset so
            // that the core searches for a solution.
            var position = calc.Position;
            var type = position.ConstructiveSpec.ApplicationTyp;
            if (type < EApplicationTyp.HUC_SteelToConcrete)
                position.EVNODORAnchor = calc.AvailableEVNODORAnchor.FirstOrDefault(a => System.Math.Abs(a.Thread - position.ConstructiveSpec.DAnker[Linear.mm]) < 0.001);
            if (type != EApplicationTyp.Beam && type != EApplicationTyp.Slab && type != EApplicationTyp.FrameCorner)
                position.ConstructiveSpec.EVNODORProvNum = 0;
            calc.GetType().GetMethod("SetCalculationCore", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(calc, null);
            var core = calc.SelectedCalculationCore;
            core.GetType().GetMethod("Calculate", BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null).Invoke(core, null);
            return core;
        }

        static int Suitable(ICalculationBase core) => ((IList)core.GetType().GetProperty("SuitableResults").GetValue(core)).Count;

        [Fact]
        public void DibtCoreDesignsACorbelWithHeadedAnchors()
        {
            var (calc, position) = Start(EApplicationTyp.Corbel);
            position.DesignLoad.Fed[Pointload.kN] = 200;
            var core = Calculate(calc);

            Assert.Equal("CalculationDIBt", core.GetType().Name);
            Assert.False(position.Results.IsFailed);
            // The search, as the program runs it, keeps the first suitable solution of its order.
            Assert.True(Suitable(core) > 1);
            Assert.Equal("6 EVNODOR-12; 1 Layer; V-Head", position.Results.SolutionName);
            Assert.Equal(6, position.Results.VHSCCS.nHSCvorh);
            Assert.Equal(30, position.Results.VCALPAR.fck);

            // A 300 mm column cannot carry 600 kN through the joint: a solution that fails only
            // the node check is no solution.
            position.Geometry.Hcol[Linear.mm] = 300;
            position.DesignLoad.Fed[Pointload.kN] = 600;
            Calculate(calc);
            Assert.True(position.Results.IsFailed);
        }

        [Fact]
        public void HscbCoreChoosesBarsBoltAndCoupler()
        {
            var (calc, position) = Start(EApplicationTyp.HSCB);
            position.DesignLoad.Ved[Pointload.kN] = 200;
            var core = Calculate(calc);

            Assert.True(Suitable(core) > 0);
            var results = position.ResultsHSCB;
            Assert.False(results.IsFailed);
            // The proof sets the type that the solution name and the HSCC core read.
            Assert.Equal(EHSCBType.SH, results.HSCB.Type);
            Assert.Contains("EVNODOR-B SH - 12", results.SolutionName);
            Assert.Equal("D12", results.MuffenData.Name);
            Assert.StartsWith("M12", results.BoltData.Name);
            // The bolt's limits are in the units of its forces.
            Assert.Equal(results.BoltData.MaxZugkraft_N, results.BoltData.Grenzzugkraft, 0.01);

            // A layout with fewer bars, rechecked as the result view does: the shear above the
            // coupler's limit fails it.
            var coupler = results.MuffenData;
            coupler.VorhQuerkraft_V = 2 * coupler.MaxQuerkraft_V;
            Assert.False(((ICalculationHSCB)core).CalculateMuffe(coupler));
            Assert.True(results.IsFailed);

            // At the column head the U3 stirrups lie between the outer bars, at their spacing.
            position.Geometry.L1col[Linear.mm] = 20;
            Calculate(calc);
            results = position.ResultsHSCB;
            Assert.True(results.VCALPAR.IsColumnHeadConnection);
            Assert.Equal(results.HSCB.ZuggurtPts[1] - results.HSCB.ZuggurtPts[0], results.VUSD.StirrupU3_S, 6);
        }

        [Fact]
        public void HsccCoreChoosesASteelCorbelThatCarriesTheLoad()
        {
            var (calc, position) = Start(EApplicationTyp.HSCC);
            position.DesignLoad.Fed[Pointload.kN] = 200;
            Calculate(calc);

            var results = position.ResultsHSCC;
            Assert.False(results.IsFailed);
            // The smallest corbels carry less than 200 kN in C30/37.
            Assert.StartsWith("HSCC 16-3", results.HSCC.Name);
            Assert.True(results.HSCC.BarSH);
            Assert.True(results.VRd >= 200);
            // The compression chord carries the moment V·a over the lever arm z.
            Assert.Equal(200 * results.HSCC.AeussererHebelarm / results.HSCC.InnererHebelarm, results.VHSCBPFVAL.Druckgurtkraft_Ded, 3);
        }

        [Theory]
        // IH 3.1: three bolt rows, the moment carried by the two upper rows.
        [InlineData(EDSTVTyp.IH3, "IH3.1", 240, 16, 6, 2)]
        // IH 1.1: two bolt rows, one of them in tension.
        [InlineData(EDSTVTyp.IH1, "IH1.1", 300, 20, 4, 1)]
        public void DstvEndPlateIsDesignedFromTheStandardConnectionTable(EDSTVTyp type, string group, int height, int screw, int bolts, int tensionRows)
        {
            var (calc, position) = Start(EApplicationTyp.DSTV);
            position.HUC.DstvTyp = type;
            position.HUC.ProfilHeight = height;
            position.HUC.ScrewM = screw;
            position.DesignLoad.Ved[Pointload.kN] = 100;
            position.DesignLoad.Med[PointMoment.kNm] = 20;
            var core = Calculate(calc);

            Assert.Equal("CalculationHSCB", core.GetType().Name);
            var results = position.ResultsHSCB;
            Assert.False(results.IsFailed);
            var stored = System.Xml.Linq.XElement.Load(System.AppContext.BaseDirectory + "\\Data\\DSTV.dat")
                .Element(group).Element(position.HUC.DstvBez.Replace(' ', '_'));
            Assert.Equal((double)stored.Element("StirnplatteB"), results.DSTV.Bc);
            Assert.Equal((double)stored.Element("StirnplatteH"), results.DSTV.Hc);
            Assert.Equal((int)stored.Element("SchraubenD"), results.DSTV.M);
            Assert.Equal(bolts, results.DSTV.hscbPts.Count);
            Assert.Equal(tensionRows, results.VProofValues.AnzahlReihen);
            Assert.True(results.VProofValues.Zuggurtkraft_Zed > 0);
        }

        [Fact]
        public void DstvConnectionMissingFromTheTableFailsWithItsMessage()
        {
            var (calc, position) = Start(EApplicationTyp.DSTV);
            position.HUC.ProfilHeight = 990;
            position.DesignLoad.Ved[Pointload.kN] = 100;
            Calculate(calc);

            Assert.False(position.ResultsHSCB.HSCB.Nachweis);
            Assert.Contains(position.ResultsHSCB.MessageList, m => m.ID == EValidationMessageID.HSCBTyp_Unknown_DSTV_connection);
        }

        [Theory]
        [InlineData(EApplicationTyp.HSCC, "CalculationHSCC")]
        [InlineData(EApplicationTyp.HSCB, "CalculationHSCB")]
        [InlineData(EApplicationTyp.FrameCorner, "CalculationDIBt")]
        public void ServiceHandsThePositionToTheCoreOfItsType(EApplicationTyp type, string core)
        {
            var (calc, _) = Start(type);
            calc.GetType().GetMethod("SetCalculationCore", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(calc, null);
            Assert.Equal(core, calc.SelectedCalculationCore.GetType().Name);
        }

        [Fact]
        public void LoadAboveEveryCatalogueCapacityFindsNoSolution()
        {
            var (calc, position) = Start(EApplicationTyp.HSCC);
            position.DesignLoad.Fed[Pointload.kN] = 5000;
            var core = Calculate(calc);

            Assert.Equal(0, Suitable(core));
            Assert.True(position.ResultsHSCC.IsFailed);

            (calc, position) = Start(EApplicationTyp.Corbel);
            position.DesignLoad.Fed[Pointload.kN] = 5000;
            core = Calculate(calc);
            Assert.Equal(0, Suitable(core));
            Assert.True(position.Results.IsFailed);
        }
    }
}
