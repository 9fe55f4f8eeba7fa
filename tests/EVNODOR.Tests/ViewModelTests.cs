/*
 * Covers view-model helpers, most of them after a real calculation: the bill of materials for
 * calculated HSCC and HSCB positions and for an uncalculated one, the result text for a corbel,
 * the DSTV editor's initial values, the language change command, and the two Point2D comparers.
 * The calculating tests start a position through CalculationTests.Start, set a load, run Calculate
 * and compare against the position's results.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using devDept.Geometry;
using EVNODOR.Contracts;
using EVNODOR.ViewModel;
using HDFrame.Measurement;
using Xunit;

namespace EVNODOR.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void BillOfMaterialsListsTheCalculatedSteelCorbelAndItsBars()
        {
            var (calc, position) = CalculationTests.Start(EApplicationTyp.HSCC);
            position.Name = "1";
            position.DesignLoad.Fed[Pointload.kN] = 200;
            CalculationTests.Calculate(calc);

            var bom = BomData.GetBillOfMaterialData(position);

            // Two lines: the corbel itself first, then its bars.
            Assert.Equal(2, bom.Count);
            Assert.Equal(position.ResultsHSCC.HSCC.Name, bom[0].Product);
            Assert.Equal(position.ResultsHSCC.HSCC.BnrHSCC, bom[0].OrderNo);
            Assert.Equal(position.Common.Count, bom[0].Quantity);
            // The bar line names the bar type that the calculation chose.
            Assert.StartsWith("EVNODOR-B SH 16-3", bom[1].Product);
            Assert.Equal(position.ResultsHSCC.HSCC.BnrHSCB, bom[1].OrderNo);
        }

        [Fact]
        public void BillOfMaterialsCountsTheBarsOfEveryPieceOfAnHscbPosition()
        {
            var (calc, position) = CalculationTests.Start(EApplicationTyp.HSCB);
            position.Common.Count = 3;
            position.DesignLoad.Ved[Pointload.kN] = 200;
            CalculationTests.Calculate(calc);
            var hscb = position.ResultsHSCB.HSCB;

            var bars = BomData.GetBillOfMaterialData(position).First();

            // The quantity is pieces times bars per piece; with, say, 2 tension and 2 compression
            // bars, 3 pieces give 3 × 4 = 12.
            Assert.Equal(3 * (hscb.AnzahlZuggurt + hscb.AnzahlDruckgurt), bars.Quantity);
            Assert.Equal("ds = 12", bars.Product);
            Assert.StartsWith("EVNODOR-B SH - 12 / L=", bars.OrderNo);
            Assert.EndsWith("mm(1060.730)", bars.OrderNo);
        }

        [Fact]
        public void ResultViewListsTheAnchorsOfTheChosenSolutionWithTheCorbelHints()
        {
            var (calc, position) = CalculationTests.Start(EApplicationTyp.Corbel);
            position.DesignLoad.Fed[Pointload.kN] = 200;
            // The test expects the HintACLC message for this ratio of 2.3.
            position.Geometry.Lc[Linear.mm] = 2.3 * position.Geometry.Ac[Linear.mm];
            CalculationTests.Calculate(calc);

            // OnCalculated, which fills the list of other solutions for a corbel, ends in the
            // apply command (WPF); the text and its hints run here.
            var text = System.Text.RegularExpressions.Regex.Replace(new ResultViewModel().Text, "<[^>]*>", " ");

            // Tags were replaced by spaces, so \s+ spans any markup between the words.
            Assert.Matches(@"layer\s+6\s+EVNODOR-HD-12", text);
            Assert.Contains(position.Results.MessageList, m => m.ID == EValidationMessageID.HintACLC);
        }

        [Fact]
        public void BillOfMaterialsIsEmptyWithoutACalculation()
        {
            var (_, position) = CalculationTests.Start(EApplicationTyp.Corbel);
            // Calculate is never run, so no lines are produced.
            Assert.Empty(BomData.GetBillOfMaterialData(position));
        }

        [Fact]
        public void DstvEditorShowsTheStoredConnectionOfThePosition()
        {
            var (_, position) = CalculationTests.Start(EApplicationTyp.DSTV);
            position.HUC.ScrewM = 24;
            // Read straight from group IH3.1 under the position's designation, with spaces turned
            // into underscores.
            var stored = System.Xml.Linq.XElement.Load(System.AppContext.BaseDirectory + "\\Data\\DSTV.dat")
                .Element("IH3.1").Element(position.HUC.DstvBez.Replace(' ', '_'));

            var editor = new DSTVWindowViewModel();

            Assert.Equal(position.HUC.DstvBez, editor.DSTVCode);
            Assert.Equal((double)stored.Element("StirnplatteB"), editor.BC);
            Assert.Equal((double)stored.Element("StirnplatteH"), editor.HC);
        }

        [Fact]
        public void LanguageChangeSetsTheThreadCultureOnlyWhenItDiffers()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                var command = new EVNODOR.Windows.Commands.LanguageChangeCommand();
                CultureInfo changedTo = null, changedFrom = null;
                command.Executed += (s, newCulture, oldCulture) => { changedTo = newCulture; changedFrom = oldCulture; };
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");

                // Only a CultureInfo that differs from the current one enables the command; the
                // same culture and a plain string both leave it disabled.
                Assert.False(command.CanExecute(new CultureInfo("en-GB")));
                Assert.False(command.CanExecute("de-DE"));
                command.Execute(new CultureInfo("de-DE"));

                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("de-DE", changedTo.Name);
                Assert.Equal("en-GB", changedFrom.Name);
                // Executing also stores the new culture's name in the settings under
                // Culture/CurrentCulture.
                Assert.Equal("de-DE", HDFrame.Setting.GetValue("Culture", "CurrentCulture", ""));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void PointsSortByOneCoordinateThenTheOtherWithinTheTolerance()
        {
            // The first two x values differ by only 0.00001, within the comparers' tolerance.
            var points = new[] { new Point2D(2, 1), new Point2D(1, 5), new Point2D(1.00001, 2) }.ToList();

            points.Sort(new EVNODOR.Windows.Controls.Point2DCompareXY());
            // In XY order the near-equal x values of 1 and 1.00001 tie, so y decides between them
            // (2 before 5), and x = 2 comes last: y values 2, 5, 1.
            Assert.Equal(new[] { 2.0, 5, 1 }, points.Select(p => p.Y));

            points.Sort(new EVNODOR.Windows.Controls.Point2DCompareYX());
            // The y values are all distinct, so YX order is plain y order: 1, 2, 5.
            Assert.Equal(new[] { 1.0, 2, 5 }, points.Select(p => p.Y));
        }
    }
}
