/*
 * Drives the DSTV editor view model against Data\DSTV.dat in the test output folder. One test
 * opens every stored connection, and two save or add through the editor and read the result back
 * from the file. Each test starts a DSTV position through CalculationTests.Start and configures
 * its HUC before creating the editor, so the editor opens the connection for that configuration.
 */
using System.IO;
using System.Xml.Linq;
using EVNODOR.Contracts;
using EVNODOR.ViewModel;
using Xunit;

namespace EVNODOR.Tests
{
    /// <summary>
    /// The DSTV editor's save path: what the window's Save and Add buttons call. Both rewrite the
    /// shared Data\DSTV.dat beside the program, so each test puts the file back as it found it.
    /// </summary>
    public class DSTVEditorTests
    {
        /// <summary>
        /// The same file that ViewModelTests reads when it checks a stored connection.
        /// </summary>
        static readonly string DstvFile = System.AppContext.BaseDirectory + "\\Data\\DSTV.dat";

        /// <summary>
        /// Copies the raw bytes first and writes them back in finally, so the file is restored byte
        /// for byte even when an assertion inside throws. The tests do not overlap here because
        /// Runtime.cs disables parallel test runs.
        /// </summary>
        static void KeepingTheFile(System.Action test)
        {
            byte[] original = File.ReadAllBytes(DstvFile);
            try
            {
                test();
            }
            finally
            {
                File.WriteAllBytes(DstvFile, original);
            }
        }

        [Fact]
        public void EveryStoredConnectionOpensWithoutInconsistentData()
        {
            // Only the position is needed; the calculation handle is discarded.
            var (_, position) = CalculationTests.Start(EApplicationTyp.DSTV);
            var types = new[] { EDSTVTyp.IH1, EDSTVTyp.IH2, EDSTVTyp.IH3, EDSTVTyp.IH4 };
            foreach (var group in XElement.Load(DstvFile).Elements())
                foreach (var entry in group.Elements())
                {
                    // The profile text is the series and the height separated by a space, e.g.
                    // "HEB 300" splits into "HEB" and 300.
                    var profile = ((string)entry.Element("I-Profil")).Split(' ');
                    // The type comes from the group name's third character, e.g. "IH3.1" gives
                    // '3', which gives types[2] = IH3. Group names therefore have to start with
                    // "IH" followed by a digit from 1 to 4.
                    position.HUC.DstvTyp = types[int.Parse(group.Name.LocalName.Substring(2, 1)) - 1];
                    position.HUC.ProfilReihe = profile[0];
                    position.HUC.ProfilHeight = int.Parse(profile[1]);
                    position.HUC.ScrewM = (int)entry.Element("SchraubenD");
                    // Confirms that the position now names this entry: its designation with spaces
                    // turned into underscores must equal the element name.
                    Assert.Equal(entry.Name.LocalName, position.HUC.DstvBez.Replace(' ', '_'));

                    var editor = new DSTVWindowViewModel();

                    // The hint is added to the message so that a failure names the entry that was
                    // rejected.
                    Assert.True(editor.IsInputValid(), entry.Name.LocalName + ": " + editor.ValidHint);
                }
        }

        [Fact]
        public void SavedPlateIsReadBackAsAUserDefinedConnection()
        {
            KeepingTheFile(() =>
            {
                var (_, position) = CalculationTests.Start(EApplicationTyp.DSTV);
                position.HUC.ScrewM = 24;
                var editor = new DSTVWindowViewModel();
                Assert.False(editor.IsUserDef);
                // Shifting the current value by 20 guarantees a real change, which a new editor
                // must return after SaveConfig.
                double bc = editor.BC + 20;

                editor.BC = bc;
                editor.SaveConfig();

                var reopened = new DSTVWindowViewModel();
                Assert.Equal(position.HUC.DstvBez, reopened.DSTVCode);
                Assert.Equal(bc, reopened.BC);
                Assert.True(reopened.IsUserDef);

                // A connection missing from the table is stored as a new one, and the editor
                // still opens connections by their ids.
                position.HUC.ProfilHeight = 990;
                var added = new DSTVWindowViewModel();
                added.SaveConfig();
                added.Id = reopened.Id;
                Assert.Equal(reopened.DSTVCode, added.DSTVCode);
            });
        }

        [Fact]
        public void AddedConnectionIsStoredUnderItsIdWithTheProfileFromItsName()
        {
            KeepingTheFile(() =>
            {
                var (_, position) = CalculationTests.Start(EApplicationTyp.DSTV);
                position.HUC.ScrewM = 24;
                var editor = new DSTVWindowViewModel();
                double hc = editor.HC;

                editor.Id = 105;
                // The new name decides where the connection is stored. "IH 3.1 B 30 24" lands in
                // group IH3.1 as element IH_3.1_B_30_24 with profile "HEB 300", screw size 24 and
                // row 3, as the assertions below check.
                editor.NewName = "IH 3.1 B 30 24";
                editor.AddConfig();

                Assert.Equal(106, editor.Id);
                var added = XElement.Load(DstvFile).Element("IH3.1").Element("IH_3.1_B_30_24");
                Assert.Equal("HEB 300", (string)added.Element("I-Profil"));
                Assert.Equal(24, (int)added.Element("SchraubenD"));
                Assert.Equal(3, (int)added.Element("Row"));
                editor.Id = 105;
                Assert.Equal("IH 3.1 B 30 24", editor.DSTVCode);
                Assert.Equal(hc, editor.HC);
                Assert.True(editor.IsUserDef);
            });
        }
    }
}
