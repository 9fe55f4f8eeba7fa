/*
 * Checks two parts of the merged report: the ordering of position names through StringNum, and the
 * list of positions the report view model gathers from the project tree together with whether each
 * has been calculated.
 */
using System.Linq;
using System.Reflection;
using EVNODOR.Contracts;
using EVNODOR.MergedReport;
using EVNODOR.Services;
using HDFrame.Data;
using HDFrame.Measurement;
using Xunit;

namespace EVNODOR.Tests
{
    public class MergedReportTests
    {
        [Fact]
        public void PositionNamesSortByTheirNumbersAndTexts()
        {
            var names = new[] { "10", "2", "A10", "A9", "1b", "B" }.ToList();
            names.Sort((a, b) => new StringNum(a).CompareTo(new StringNum(b)));
            // Numbers compare by value, so "1b" and "2" come before "10". Within a shared text
            // prefix the numeric part still decides, so "A9" comes before "A10". The plain text
            // "B" comes last.
            Assert.Equal(new[] { "1b", "2", "10", "A9", "A10", "B" }, names);
        }

        [Fact]
        public void ReportOffersEveryPositionOfTheProjectWithItsCalculationState()
        {
            var (calc, position) = CalculationTests.Start(EApplicationTyp.HSCB);
            position.Name = "1";
            position.DesignLoad.Ved[Pointload.kN] = 200;
            CalculationTests.Calculate(calc);
            var data = ApplicationServices.getService<IDataElementService>();
            data.Add((StructureElement)position);
            // The second position is added after being renamed, switched to a corbel and having
            // its results cleared, which the report must show as not calculated.
            position.Name = "2";
            position.ConstructiveSpec.ApplicationTyp = EApplicationTyp.Corbel;
            position.Results.Clear();
            data.Add((StructureElement)position);
            Assert.NotNull(ApplicationServices.getService<IMergedReportService>());

            var report = new MergedReportViewModel();
            // The private collecting method is invoked through reflection with the root component;
            // it fills PostionsToUse.
            typeof(MergedReportViewModel).GetMethod("GetPosInStructComponent", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(report, new object[] { data.Root.RootComponent });

            Assert.Equal(new[] { "1", "2" }, report.PostionsToUse.Select(p => p.Pos.Name));
            Assert.True(report.PostionsToUse[0].Calculated);
            Assert.False(report.PostionsToUse[1].Calculated);
        }
    }
}
