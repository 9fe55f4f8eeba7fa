/*
 * These tests check that the data element service keeps stored positions apart from the model
 * being edited, and that saving and loading a project restores every input and result. Each test
 * first calls `Runtime.Load()` or `CalculationTests.Start` and then fetches services from
 * `ApplicationServices`. Positions go into the project through `Add` and are read back from
 * `Root.RootComponent.List`. The last two tests check validation messages and the bond strength
 * computed from the concrete class.
 */
using System.IO;
using System.Linq;
using EVNODOR.Contracts;
using EVNODOR.Services;
using HDFrame.Data;
using HDFrame.Measurement;
using Xunit;

namespace EVNODOR.Tests
{
    /// <summary>
    /// Every assertion that calls `Single()` on the root list also proves that exactly one element
    /// is stored, so any duplicate or lost entry fails the test.
    /// </summary>
    public class ProjectDataTests
    {
        [Fact]
        public void PositionAppliedSavedAndLoadedKeepsItsInputs()
        {
            // The runtime is loaded before any service is requested, so the view controller and
            // data service used below come from this load.
            Runtime.Load();
            var viewController = ApplicationServices.getService<IViewController>();
            var position = (IPosition)viewController.Model;
            position.Name = "Pos 1";
            position.Geometry.Bc[Linear.mm] = 350;
            position.Geometry.Hcol[Linear.mm] = 450;
            position.DesignLoad.Fed[Pointload.kN] = 250.5;
            position.DesignLoad.Hed[Pointload.kN] = 40;
            position.ConstructiveSpec.Concrete = "C35/45";
            position.ConstructiveSpec.DAnker[Linear.mm] = 16;

            var data = ApplicationServices.getService<IDataElementService>();
            // Adding a position marks the root as changed, and the save below clears that flag.
            data.Add((StructureElement)position);
            Assert.True(data.Root.Changed);
            // `GetTempFileName` creates an empty file for the save to write over; the file is
            // deleted once it has been loaded.
            var file = Path.GetTempFileName();
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Numbers are written in the language of the program: saved in German, opened in English.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            data.Root.Save(file);
            Assert.False(data.Root.Changed);
            // Clearing first means the values checked below can only have come from the file.
            data.Root.Clear();
            Assert.Empty(data.Root.RootComponent.List);

            // Under de-DE 250.5 is written as "250,5", while en-GB reads a point as the decimal
            // separator. Fed coming back as 250.5 shows that loading reads the numbers correctly
            // when the culture differs.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            data.Root.Load(file);
            // The caller's culture is restored so that later code does not run under en-GB.
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            File.Delete(file);
            var loaded = (IPosition)data.Root.RootComponent.List.Single();
            Assert.Equal("Pos 1", loaded.Name);
            Assert.Equal(350, loaded.Geometry.Bc[Linear.mm]);
            Assert.Equal(450, loaded.Geometry.Hcol[Linear.mm]);
            // The 6 passed here is a decimal-place precision for comparing doubles.
            Assert.Equal(250.5, loaded.DesignLoad.Fed[Pointload.kN], 6);
            Assert.Equal(40, loaded.DesignLoad.Hed[Pointload.kN], 6);
            Assert.Equal("C35/45", loaded.ConstructiveSpec.Concrete);
            Assert.Equal(16, loaded.ConstructiveSpec.DAnker[Linear.mm]);
            // Loading leaves the project unchanged, just as saving does.
            Assert.False(data.Root.Changed);
            // The loaded selection becomes the model being edited, as a copy of the stored one.
            var model = (IPosition)viewController.Model;
            Assert.NotSame(loaded, model);
            Assert.Equal(350, model.Geometry.Bc[Linear.mm]);
        }

        [Fact]
        public void ApplyingAPositionOfTheSameNameReplacesIt()
        {
            Runtime.Load();
            var data = ApplicationServices.getService<IDataElementService>();
            var position = (IPosition)ApplicationServices.getService<IViewController>().Model;
            position.Name = "A";
            data.Add((StructureElement)position);
            // This edit comes after `Add`, so the stored element still holds the old width until
            // it is replaced.
            position.Geometry.Bc[Linear.mm] = 500;

            Assert.True(data.Constains((StructureElement)position));
            // The stored element found for the position is swapped for the edited one. `Single()`
            // then shows it was replaced in place rather than added a second time.
            data.ReplaceDataElement(data.GetCurrentComponentElement((StructureElement)position), (StructureElement)position);

            var stored = (IPosition)data.Root.RootComponent.List.Single();
            Assert.Equal(500, stored.Geometry.Bc[Linear.mm]);
        }

        [Fact]
        public void AppliedPositionIsAnIndependentCopyWithItsResults()
        {
            var (calc, position) = CalculationTests.Start(EApplicationTyp.HSCC);
            position.Name = "C1";
            position.DesignLoad.Fed[Pointload.kN] = 200;
            // The position is calculated before `Add`, so the stored copy must carry the results.
            CalculationTests.Calculate(calc);
            var data = ApplicationServices.getService<IDataElementService>();

            data.Add((StructureElement)position);
            // The edit after `Add` must not reach the stored copy, which is why the stored width
            // is expected to be 100 less.
            position.Geometry.Bc[Linear.mm] += 100;

            var stored = (IPosition)data.Root.RootComponent.List.Single();
            Assert.NotSame(position, stored);
            Assert.Equal(position.ResultsHSCC.HSCC.Name, stored.ResultsHSCC.HSCC.Name);
            Assert.Equal(position.ResultsHSCC.VRd, stored.ResultsHSCC.VRd);
            Assert.Equal(position.Geometry.Bc[Linear.mm] - 100, stored.Geometry.Bc[Linear.mm]);
            // The bill of materials is built from the stored copy alone and gives two rows.
            Assert.Equal(2, EVNODOR.ViewModel.BomData.GetBillOfMaterialData(stored).Count);
        }

        [Fact]
        public void SavedSteelCorbelKeepsTheBoltPatternInItsName()
        {
            var (calc, position) = CalculationTests.Start(EApplicationTyp.HSCC);
            position.Name = "C1";
            position.ConstructiveSpec.ScrewClass = "10.9";
            position.DesignLoad.Fed[Pointload.kN] = 250;
            CalculationTests.Calculate(calc);
            // The name depends on the screw class and the load set above. It is checked before
            // saving so that the later check tests only the round trip.
            Assert.Equal("HSCC 16-3 (⬤⬤⬤)", position.ResultsHSCC.HSCC.Name);
            var data = ApplicationServices.getService<IDataElementService>();
            data.Add((StructureElement)position);
            var file = Path.GetTempFileName();

            data.Root.Save(file);
            data.Root.Clear();
            data.Root.Load(file);
            File.Delete(file);

            Assert.Equal("HSCC 16-3 (⬤⬤⬤)", ((IPosition)data.Root.RootComponent.List.Single()).ResultsHSCC.HSCC.Name);
        }

        [Fact]
        public void InputErrorsAreRemovedByTheirTextOrAllOfTheirIdWithoutOne()
        {
            Runtime.Load();
            // These messages go to the HSCB results of the current model.
            var results = ((IPosition)ApplicationServices.getService<IViewController>().Model).ResultsHSCB;
            results.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error28, "B");
            results.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error28, "H");
            // A removal with text "H" takes away only the message with that text, leaving "B".
            results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error28, "H");
            Assert.Equal("B", results.MessageList.Single().Message);
            results.AddMsg(EValidationMessageType.Error, EValidationMessageID.Error28, "H");
            // What the ribbon removes with no text, such as a corrected plate width, is gone
            // whatever its text, and the input is valid again.
            results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.Error28, "");
            Assert.True(results.IsInputValid);
        }

        [Fact]
        public void BondStrengthFollowsTheConcreteClass()
        {
            Runtime.Load();
            var position = (IPosition)ApplicationServices.getService<IViewController>().Model;
            position.ConstructiveSpec.Concrete = "C30/37";
            // For C30/37 the value is 0.3·30^(2/3) ≈ 2.897, times 0.7 ≈ 2.028, times 2.25 and
            // divided by 1.5, which gives 3.041.
            Assert.Equal(3.041, position.Fbd, 3);
            // Above C50/60 the tensile strength follows the logarithmic rule.
            position.ConstructiveSpec.Concrete = "C60/75";
            // With these factors the expected value works out to about 4.573.
            Assert.Equal(System.Math.Round(2.25 * 0.7 * 2.12 * System.Math.Log(1 + 6.8) / 1.5, 3), position.Fbd, 3);
            // Poor bond conditions take 70 %.
            position.ConstructiveSpec.BondCondition = 1;
            position.ConstructiveSpec.Concrete = "C30/37";
            Assert.Equal(System.Math.Round(2.25 * 0.7 * 0.7 * 0.3 * System.Math.Pow(30, 2.0 / 3) / 1.5, 3), position.Fbd, 3);
        }
    }
}
