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
            // The ribbon's anchor for the chosen thread (RibbonViewModel.6, on "IModel").
            position.EVNODORAnchor = calc.AvailableEVNODORAnchor.First(a => a.Thread == position.ConstructiveSpec.DAnker[Linear.mm]);
            return (calc, position);
        }

        /// <summary>
        /// What Start does, without its dispatcher loop: the core for the position's type, then
        /// the core's own calculation as the worker runs it.
        /// </summary>
        internal static ICalculationBase Calculate(ICalculationService calc)
        {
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
            Assert.Equal("2 EVNODOR-20; 1 Layer; V-Head", position.Results.SolutionName);
            Assert.Equal(2, position.Results.VHSCCS.nHSCvorh);
            Assert.Equal(30, position.Results.VCALPAR.fck);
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
        }

        [Fact]
        public void DstvEndPlateIsDesignedFromTheStandardConnectionTable()
        {
            var (calc, position) = Start(EApplicationTyp.DSTV);
            position.DesignLoad.Ved[Pointload.kN] = 100;
            var core = Calculate(calc);

            Assert.Equal("CalculationHSCB", core.GetType().Name);
            var results = position.ResultsHSCB;
            Assert.False(results.IsFailed);
            // The default end plate (IH 3.1, M16) is laid out from the bolt size: 50 mm end
            // distances and 100 mm pitch for an H designation.
            Assert.Equal(position.HUC.DstvBez, results.DSTV.ConnectionName);
            Assert.Equal(16, results.DSTV.M);
            Assert.Equal(50 + (position.HUC.ScrewRow - 1) * 100 + 50, results.DSTV.Hc);
            Assert.NotEmpty(results.DSTV.hscbPts);
        }

        [Theory]
        [InlineData(EApplicationTyp.HSCC, "CalculationHSCC")]
        [InlineData(EApplicationTyp.HSCB, "CalculationHSCB")]
        [InlineData(EApplicationTyp.EVNODOR_PG, "CalculationHSCB")]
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
