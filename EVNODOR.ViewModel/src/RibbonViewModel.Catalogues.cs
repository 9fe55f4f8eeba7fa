/*
 * Loads the product catalogues that the ribbon view model offers for selection, and reacts to
 * licence and calculation events. Two loaders read XML resources through DataSet.DataSet.GetStream
 * and build one factory-made entity per record under an en-GB culture, so decimal points parse the
 * same on every machine; they fill availableHSCC and availableHSCB. A third loader reads DSTV.dat
 * from the Data folder beside the application and keeps its raw XML elements in availableDSTV.
 * Every loader swallows its exceptions, so a broken catalogue shows up only as a shorter or empty
 * list. The plus-service handler resets plus-only geometry when the feature is off, and
 * OnCalculated applies the position and refreshes the report commands.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Xml.Linq;
using HDFrame.Common;
using HDFrame.Data;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.DataSet;
using EVNODOR.Services;
using EVNODOR.Windows.Commands;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// The sealed Ribbon view model class.
    /// </summary>
    /// <seealso cref="T:HDFrame.Common.ViewModelBase" />
    /// <seealso cref="T:HDFrame.Common.IView" />
    /// <seealso cref="T:EVNODOR.Contracts.ICalculationCalculatedListener" />
    /// <seealso cref="T:EVNODOR.Contracts.ICalculationServiceListener" />
    /// <seealso cref="T:EVNODOR.Contracts.IServiceListener" />
    /// <seealso cref="T:EVNODOR.Contracts.ICalculationClearedListener" />
    /// <seealso cref="T:EVNODOR.Contracts.ICalculationStartedListener" />
    /// <seealso cref="T:System.ComponentModel.IDataErrorInfo" />
    public sealed partial class RibbonViewModel : ViewModelBase, IView, ICalculationCalculatedListener,
        ICalculationServiceListener, IServiceListener, ICalculationClearedListener, ICalculationStartedListener,
        IDataErrorInfo
    {
        #region ---------------------- start/stopContent


        /// <summary>
        /// Rebuilds availableHSCC from the HSCC.dat resource. Each HSCC element yields one entry
        /// when it has no Anzahl_Schrauben_Druck variants, and otherwise one entry per variant. Any
        /// exception ends loading silently, and the entries added before it stay in the list.
        /// </summary>
        private void initAvailableHSCC()
        {
            try
            {
                // Convert.ToSingle and Convert.ToInt32 parse with the current thread culture.
                // Switching to en-GB makes text such as "12.5" read as 12.5 whatever the user's
                // locale is. The saved culture is put back after the loop.
                var tempCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                // The list is cleared before the stream is opened. A failed load therefore leaves
                // it empty rather than holding the previous entries.
                availableHSCC.Clear();
                var stream = DataSet.DataSet.GetStream("HSCC.dat");
                var xml = XElement.Load(stream);
                // Only direct HSCC children of the root are read; other root children are ignored.
                var elements = from el in xml.Elements("HSCC") select el;
                foreach (var element in elements)
                {
                    // The factory service supplies a fresh entity for each element. The service is
                    // looked up again on every iteration.
                    var ent = ApplicationServices.getService<IFactoryService>().createHSCC();
                    // A missing child element gives a null Value. Convert.ToInt32 and
                    // Convert.ToSingle turn null into 0, and Convert.ToString keeps null, so
                    // absent fields become zero or null instead of throwing. Text that is present
                    // but not numeric throws FormatException, which aborts the whole load at the
                    // catch.
                    ent.Id = Convert.ToInt32(element.Element("ID0")?.Value);
                    ent.Name = Convert.ToString(element.Element("Name")?.Value);
                    ent.Stabdurchmesser = Convert.ToInt32(element.Element("Stabdurchmesser")?.Value);
                    ent.AnzahlSchraubenZug = Convert.ToInt32(element.Element("Anzahl_Schrauben_Zug")?.Value);
                    ent.Schraube = Convert.ToString(element.Element("Schraube")?.Value);
                    ent.AnzahlSchraubenGesamt = Convert.ToString(element.Element("Anzahl_Schrauben_Gesamt")?.Value);
                    ent.KonsolenVariante = Convert.ToInt32(element.Element("Konsolenvariante")?.Value);
                    ent.KonsolBreite = Convert.ToSingle(element.Element("Konsolenbreite")?.Value);
                    ent.KonsolHoehe = Convert.ToSingle(element.Element("Konsolenhoehe")?.Value);
                    ent.KonsolLaenge = Convert.ToSingle(element.Element("Konsolenlänge")?.Value);
                    ent.BnrHSCC = Convert.ToString(element.Element("Bestellnummer_HSCC")?.Value);
                    ent.BnrPP = Convert.ToString(element.Element("Bestellnummer_Pplatte")?.Value);
                    ent.BnrHSCB = Convert.ToString(element.Element("Bestellnummer_EVNODOR_B")?.Value);
                    ent.MaxRelZugkraft = Convert.ToSingle(element.Element("maxRel_Zugkraft")?.Value);
                    ent.AeussererHebelarm = Convert.ToSingle(element.Element("Aeußerer_Hebelarm")?.Value);
                    ent.LastplatteLaenge = Convert.ToSingle(element.Element("Lastplatte_Länge")?.Value);
                    ent.LastplatteBreite = Convert.ToSingle(element.Element("Lastplatte_Breite")?.Value);
                    // These flags are stored as integers. The text is parsed to int first, and any
                    // nonzero value becomes true: "1" gives true, while "0" or a missing element
                    // gives false.
                    ent.BarSH = Convert.ToBoolean(Convert.ToInt32(element.Element("EVNODOR-B_SH_moeglich")?.Value));
                    ent.BarS = Convert.ToBoolean(Convert.ToInt32(element.Element("EVNODOR-B_S_moeglich")?.Value));
                    ent.BarSB = Convert.ToBoolean(Convert.ToInt32(element.Element("EVNODOR-B_SB_moeglich")?.Value));
                    ent.BarSD = Convert.ToBoolean(Convert.ToInt32(element.Element("EVNODOR-B_SD_moeglich")?.Value));
                    ent.LochRandAbstandZugY0 = Convert.ToSingle(element.Element("Lochrandabstand_Zug_y0")?.Value);
                    ent.LochRandAbstandZugY1 = Convert.ToSingle(element.Element("Lochrandabstand_Zug_y1")?.Value);
                    ent.LochRandAbstandDruckU = Convert.ToSingle(element.Element("Lochrandabstand_Druck_u")?.Value);
                    ent.DurchmesserHSCBSB = Convert.ToSingle(element.Element("Durchmesser_Bewehrung_EVNODOR-B_S-SB")?.Value);
                    ent.MinStuetzenbreiteHSCBSB_All =
                        Convert.ToSingle(element.Element("Min_Stützenbreite_EVNODOR-B_S-SB")?.Value);
                    ent.MinStuetzenbreiteHSCC_C3545 = Convert.ToSingle(element.Element("Min_Stuetzenbreite_C3545")?.Value);
                    ent.MinStuetzenbreiteHSCC_C7085 = Convert.ToSingle(element.Element("Min_Stuetzenbreite_C7085")?.Value);
                    ent.MinStuetzentiefeHSCC_C2025 = Convert.ToSingle(element.Element("Min_Stuetzentiefe_C2025")?.Value);
                    ent.MinStuetzentiefeHSCC_C3037 = Convert.ToSingle(element.Element("Min_Stuetzentiefe_C3037")?.Value);
                    ent.MinStuetzentiefeHSCC_C3545 = Convert.ToSingle(element.Element("Min_Stuetzentiefe_C3545")?.Value);
                    ent.MinStuetzentiefeHSCC_C7085 = Convert.ToSingle(element.Element("Min_Stuetzentiefe_C7085")?.Value);
                    ent.SchraubenAbstaende = Convert.ToSingle(element.Element("Schraubenabstaende_aij")?.Value);
                    ent.SchraubenAbstaendeSumme = Convert.ToSingle(element.Element("Schraubenabstaende_aij_Summe")?.Value);
                    ent.InnererHebelarm = Convert.ToSingle(element.Element("Innerer_Hebelarm_z")?.Value);
                    ent.SpaltzugbewehrungPrimaer = Convert.ToSingle(element.Element("Spaltzugbewehrung_Primaer")?.Value);
                    ent.SpaltzugbewehrungSekundaerZug =
                        Convert.ToSingle(element.Element("Spaltzugbewehrung_Sekundaerzug")?.Value);
                    ent.SpaltzugbewehrungSekundaerDruck =
                        Convert.ToSingle(element.Element("Spaltzugbewehrung_Sekundaerdruck")?.Value);
                    ent.MinRelStuetzenbreite = Convert.ToSingle(element.Element("MinRel_Stuetzenbreite")?.Value);
                    ent.MinRelStuetzentiefe = Convert.ToSingle(element.Element("MinRel_Stuetzentiefe")?.Value);
                    ent.PriceFactorHSCC = Convert.ToSingle(element.Element("Faktor_HSCC_komplett")?.Value);
                    ent.PriceFactorHSCB = Convert.ToSingle(element.Element("Faktor_EVNODOR-B")?.Value);
                    ent.MinDSW2 = Convert.ToSingle(element.Element("Min_Bügeldurchmesser_Dsw_2")?.Value);
                    ent.MinDSLEdge = Convert.ToSingle(element.Element("Min_Stabdurchmesser_Dsl_edge")?.Value);
                    ent.MinDSLBetween = Convert.ToSingle(element.Element("Min_Stabdurchmesser_Dsl_between")?.Value);
                    ent.Distance1 = Convert.ToSingle(element.Element("Abstand_1")?.Value);
                    ent.Distance2 = Convert.ToSingle(element.Element("Abstand_2")?.Value);
                    ent.Distance3 = Convert.ToSingle(element.Element("Abstand_3")?.Value);
                    ent.Distance4 = Convert.ToSingle(element.Element("Abstand_4")?.Value);
                    ent.Distance5 = Convert.ToSingle(element.Element("Abstand_5")?.Value);
                    ent.Distance6 = Convert.ToSingle(element.Element("Abstand_6")?.Value);
                    ent.Distance7 = Convert.ToSingle(element.Element("Abstand_7")?.Value);
                    ent.Distance8 = Convert.ToSingle(element.Element("Abstand_8")?.Value);
                    ent.Distance9 = Convert.ToSingle(element.Element("Abstand_9")?.Value);
                    ent.Distance10 = Convert.ToSingle(element.Element("Abstand_10")?.Value);
                    ent.Distance11 = Convert.ToSingle(element.Element("Abstand_11")?.Value);
                    ent.Distance12 = Convert.ToSingle(element.Element("Abstand_12")?.Value);
                    ent.MinBarLengthSH = Convert.ToSingle(element.Element("Min_Length_EVNODOR-B_SH")?.Value);
                    ent.SocketLength = Convert.ToSingle(element.Element("Muffenlaenge")?.Value);
                    ent.BackThickness = Convert.ToSingle(element.Element("Dicke_Ruecken")?.Value);
                    ent.TopThickness = Convert.ToSingle(element.Element("Dicke_Deckel")?.Value);
                    ent.NoBrace = Convert.ToInt32(element.Element("Anzahl_Streben")?.Value);
                    ent.BraceThickness = Convert.ToSingle(element.Element("Dicke_Strebe")?.Value);
                    ent.BraceDistance1 = Convert.ToSingle(element.Element("Abstand_X1")?.Value);
                    ent.BraceDistance2 = Convert.ToSingle(element.Element("Abstand_X2")?.Value);
                    ent.BraceWidth = Convert.ToSingle(element.Element("Breite_Strebe")?.Value);
                    ent.PPlateWidth = Convert.ToSingle(element.Element("Breite_Pplatte")?.Value);
                    ent.PPlateHeigth = Convert.ToSingle(element.Element("Hoehe_Pplatte")?.Value);
                    ent.PPlateThickness = Convert.ToSingle(element.Element("Dicke_Pplatte")?.Value);
                    ent.PPlateDistanceLeft = Convert.ToSingle(element.Element("Ueberstand_links")?.Value);
                    ent.PPlateDistanceBottom = Convert.ToSingle(element.Element("Ueberstand_unten")?.Value);

                    // Each Anzahl_Schrauben_Druck node inside a Schrauben_Festigkeit group
                    // describes one bolt-strength variant. The query is materialised so it can be
                    // counted and indexed below.
                    var sca = from scel in element.Elements("Schrauben_Festigkeit").Elements("Anzahl_Schrauben_Druck")
                               select scel;
                    var list = sca.ToList();
                    // Without variants, the tensile capacities per concrete class are read
                    // straight from the HSCC element. The bolt class falls back to "10.9", and the
                    // compression chord count copies the tension bolt count.
                    if (!list.Any())
                    {
                        ent.MaxZugkraftC2025 = Convert.ToSingle(element.Element("Max_Zugkraft_C2025")?.Value);
                        ent.MaxZugkraftC2530 = Convert.ToSingle(element.Element("Max_Zugkraft_C2530")?.Value);
                        ent.MaxZugkraftC3037 = Convert.ToSingle(element.Element("Max_Zugkraft_C3037")?.Value);
                        ent.MaxZugkraftC3545 = Convert.ToSingle(element.Element("Max_Zugkraft_C3545")?.Value);
                        ent.MaxZugkraftC4050 = Convert.ToSingle(element.Element("Max_Zugkraft_C4050")?.Value);
                        ent.MaxZugkraftC4555 = Convert.ToSingle(element.Element("Max_Zugkraft_C4555")?.Value);
                        ent.MaxZugkraftC7085 = Convert.ToSingle(element.Element("Max_Zugkraft_C7085")?.Value);
                        ent.SchraubeKlasse = "10.9";
                        ent.AnzahlDruckgurt = ent.AnzahlSchraubenZug;

                        availableHSCC.Add(ent);
                    }
                    else
                    {
                        // The first variant completes the base entity in place. Its bolt class
                        // comes from the class attribute of the enclosing Schrauben_Festigkeit
                        // element, and its anzD attribute gives the compression chord count, which
                        // is 0 when the attribute is missing.
                        var node = list.ElementAt(0);
                        if (node != null)
                        {
                            ent.MaxZugkraftC2025 = Convert.ToSingle(node.Element("Max_Zugkraft_C2025")?.Value);
                            ent.MaxZugkraftC2530 = Convert.ToSingle(node.Element("Max_Zugkraft_C2530")?.Value);
                            ent.MaxZugkraftC3037 = Convert.ToSingle(node.Element("Max_Zugkraft_C3037")?.Value);
                            ent.MaxZugkraftC3545 = Convert.ToSingle(node.Element("Max_Zugkraft_C3545")?.Value);
                            ent.MaxZugkraftC4050 = Convert.ToSingle(node.Element("Max_Zugkraft_C4050")?.Value);
                            ent.MaxZugkraftC4555 = Convert.ToSingle(node.Element("Max_Zugkraft_C4555")?.Value);
                            ent.MaxZugkraftC7085 = Convert.ToSingle(node.Element("Max_Zugkraft_C7085")?.Value);
                            ent.SchraubeKlasse = Convert.ToString(node.Parent?.Attribute("class")?.Value);
                            ent.AnzahlDruckgurt = Convert.ToInt32(node.Attribute("anzD")?.Value);
                            availableHSCC.Add(ent);
                        }

                        // Every further variant becomes a clone of the base entity with its own
                        // capacities, bolt class and anzD. For example, a base named "A" plus a
                        // second variant with pattern="B" adds an entry named "A (B)"; without a
                        // pattern attribute the clone keeps the base name. The clones are taken
                        // after the base has its first-variant values and before its split-tension
                        // lists below are filled.
                        for (var i = 1; i < list.Count; i++)
                        {
                            var fe = ent.Clone();
                            var node1 = list.ElementAt(i);
                            if (node1.Attribute("pattern") != null)
                                fe.Name = fe.Name + " (" + (string)node1.Attribute("pattern") + ")";
                            fe.MaxZugkraftC2025 = Convert.ToSingle(node1.Element("Max_Zugkraft_C2025")?.Value);
                            fe.MaxZugkraftC2530 = Convert.ToSingle(node1.Element("Max_Zugkraft_C2530")?.Value);
                            fe.MaxZugkraftC3037 = Convert.ToSingle(node1.Element("Max_Zugkraft_C3037")?.Value);
                            fe.MaxZugkraftC3545 = Convert.ToSingle(node1.Element("Max_Zugkraft_C3545")?.Value);
                            fe.MaxZugkraftC4050 = Convert.ToSingle(node1.Element("Max_Zugkraft_C4050")?.Value);
                            fe.MaxZugkraftC4555 = Convert.ToSingle(node1.Element("Max_Zugkraft_C4555")?.Value);
                            fe.MaxZugkraftC7085 = Convert.ToSingle(node1.Element("Max_Zugkraft_C7085")?.Value);
                            fe.SchraubeKlasse = Convert.ToString(node1.Parent?.Attribute("class")?.Value);
                            fe.AnzahlDruckgurt = Convert.ToInt32(node1.Attribute("anzD")?.Value);

                            availableHSCC.Add(fe);
                        }

                        // The split-tension reinforcement tables are appended in document order to
                        // the base entity only, and only in this branch. Elements without variants
                        // leave these lists as the factory created them. The list variable is
                        // reused for each of the three tables.
                        var sce = from scel in element.Elements("SpaltzugBew_Bcol").Elements("Bcol") select scel;
                        list = sce.ToList();
                        for (var j = 0; j < list.Count; j++)
                        {
                            // Each Bcol text becomes one float entry. A missing or empty value
                            // adds 0 rather than being skipped.
                            ent.SpaltzugBew_Bcol.Add(Convert.ToSingle(list.ElementAt(j)?.Value));
                        }

                        var scf = from scel in element.Elements("SpaltzugBew_Zug").Elements("Asw2_Zug") select scel;
                        list = scf.ToList();
                        for (var j = 0; j < list.Count; j++)
                        {
                            ent.SpaltzugBew_Zug.Add(Convert.ToSingle(list.ElementAt(j)?.Value));
                        }

                        var scg = from scel in element.Elements("SpaltzugBew_Druck").Elements("Asw2_Druck") select scel;
                        list = scg.ToList();
                        for (var j = 0; j < list.Count; j++)
                        {
                            ent.SpaltzugBew_Druck.Add(Convert.ToSingle(list.ElementAt(j)?.Value));
                        }
                    }
                }

                // Restores the caller's culture once every HSCC element has been read.
                Thread.CurrentThread.CurrentCulture = tempCulture;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds availableHSCB from the HSCB.dat resource, with exactly one entity per HSCB
        /// element and no variant expansion. It uses the same culture switch, the same null-to-zero
        /// parsing and the same silent catch as initAvailableHSCC.
        /// </summary>
        private void initAvailableHSCB()
        {
            try
            {
                var tempCulture = Thread.CurrentThread.CurrentCulture;
                // The en-GB culture keeps the decimal separator a point while the float fields
                // below are parsed.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                // The list is cleared before loading, so a failure part way through leaves only
                // the entries read up to that point.
                availableHSCB.Clear();
                var stream = DataSet.DataSet.GetStream("HSCB.dat");
                var xml = XElement.Load(stream);
                var elements = from el in xml.Elements("HSCB") select el;
                foreach (var element in elements)
                {
                    var ent = ApplicationServices.getService<IFactoryService>().createHSCB();
                    ent.Durchmesser = Convert.ToInt32(element.Element("Durchmesser")?.Value);
                    ent.Muffenlaenge = Convert.ToSingle(element.Element("Muffenlaenge")?.Value);
                    ent.MuffenSchluesselweite = Convert.ToSingle(element.Element("Schluesselweite")?.Value);
                    ent.MinX10ds = Convert.ToSingle(element.Element("minX_dBr_10ds")?.Value);
                    ent.MinX15ds = Convert.ToSingle(element.Element("minX_dBr_15ds")?.Value);
                    ent.MinX4ds = Convert.ToSingle(element.Element("minX_dBr_4bis7ds")?.Value);
                    ent.MinRandabstand10ds = Convert.ToSingle(element.Element("min_Randabstand_10ds")?.Value);
                    ent.MinRandabstand15ds = Convert.ToSingle(element.Element("min_Randabstand_15ds")?.Value);
                    ent.RandabstandBeton = Convert.ToSingle(element.Element("Randabstand_Beton")?.Value);
                    ent.Randabstand = Convert.ToSingle(element.Element("Randabstand_unten")?.Value);
                    ent.AchsAbstand = Convert.ToSingle(element.Element("Achsabstand")?.Value);
                    ent.Lochdurchmesser = Convert.ToSingle(element.Element("Loch_D")?.Value);
                    ent.Xb = Convert.ToSingle(element.Element("Xb")?.Value);
                    ent.Dsw2 = Convert.ToSingle(element.Element("dsw_2")?.Value);
                    ent.DslEdge = Convert.ToSingle(element.Element("dsledge")?.Value);
                    ent.DslBetween = Convert.ToSingle(element.Element("dsl_between")?.Value);
                    ent.BuegelDiameter = Convert.ToSingle(element.Element("empf_Buegel_d")?.Value);
                    ent.BuegelQuerschnitt = Convert.ToSingle(element.Element("Buegel_Querschnitt")?.Value);
                    ent.Laengsbewehrung = Convert.ToSingle(element.Element("Längsbewehrung")?.Value);
                    ent.BColMin = Convert.ToSingle(element.Element("b_col_min")?.Value);
                    ent.HColMin = Convert.ToSingle(element.Element("h_col_min")?.Value);
                    ent.Fussbreite = Convert.ToSingle(element.Element("Fussbreite_f")?.Value);
                    ent.Fusshoehe = Convert.ToSingle(element.Element("Fusshoehe_g")?.Value);
                    ent.MaxEinschraubtief = Convert.ToSingle(element.Element("MaxEinschraubtief")?.Value);
                    ent.MinEinschraubtief = Convert.ToSingle(element.Element("MinEinschraubtief")?.Value);
                    ent.MaxFpr = Convert.ToSingle(element.Element("MaxFpr")?.Value);
                    ent.EckMassMinE = Convert.ToSingle(element.Element("EckMassMinE")?.Value);
                    ent.NennMassS = Convert.ToSingle(element.Element("NennMassS")?.Value);
                    // Gewinde and FIItemNo are kept as raw text, and are null when their element
                    // is absent.
                    ent.Gewinde = element.Element("Gewinde")?.Value;
                    ent.FIItemNo = element.Element("FIItemNo")?.Value;
                    ent.MinBarLength = Convert.ToSingle(element.Element("Min_Stablaenge_Prod")?.Value);
                    ent.DiscT = Convert.ToSingle(element.Element("DiscT")?.Value);
                    // Entries are added in document order, so list order matches the resource.
                    availableHSCB.Add(ent);
                }

                // Puts back the culture saved at the start once every HSCB element has been
                // converted.
                Thread.CurrentThread.CurrentCulture = tempCulture;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads DSTV.dat from the file system rather than from the DataSet resource stream. It
        /// stores the raw XElements without converting any values, so no culture switch is needed
        /// here.
        /// </summary>
        private void initAvailableDSTV()
        {
            try
            {
                // A trailing backslash is added only when the base directory lacks one, so the
                // path always becomes the base directory followed by Data\DSTV.dat.
                var data = AppDomain.CurrentDomain.BaseDirectory.Trim();
                if (data[data.Length - 1] != '\\') data += @"\";
                data += @"Data\DSTV.dat";

                var xml = XElement.Load(data);
                // The list is cleared only after the file has parsed. A missing or malformed file
                // therefore leaves the previous contents in place.
                availableDSTV.Clear();
                // The children of sections IH1.1 to IH4.1 are appended in that order into one flat
                // list. A missing section is skipped and contributes nothing.
                if (xml.Element("IH1.1") != null)
                {
                    var elements = from el in xml.Element("IH1.1").Elements() select el;
                    foreach (var element in elements)
                        availableDSTV.Add(element);
                }

                if (xml.Element("IH2.1") != null)
                {
                    var elements = from el in xml.Element("IH2.1")?.Elements() select el;
                    foreach (var element in elements)
                        availableDSTV.Add(element);
                }

                if (xml.Element("IH3.1") != null)
                {
                    var elements = from el in xml.Element("IH3.1")?.Elements() select el;
                    foreach (var element in elements)
                        availableDSTV.Add(element);
                }

                if (xml.Element("IH4.1") != null)
                {
                    var elements = from el in xml.Element("IH4.1")?.Elements() select el;
                    foreach (var element in elements)
                        availableDSTV.Add(element);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Reacts to the plus service's property changes. Only IsUnlock and IsActive are handled;
        /// any other property name is ignored.
        /// </summary>
        private void plusService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The service is fetched on each change. When it is null, the reset below is skipped
            // but the notifications are still raised.
            var plusService = getService<IPlusService>();

            switch (e.PropertyName)
            {
                case "IsUnlock":
                case "IsActive":
                    // The HSCDA list and the plus-dependent visibility flags are re-queried by
                    // their bindings whenever the unlock or active state changes.
                    firePropertyChangedEvent(nameof(HSCDAList));
                    firePropertyChangedEvent(nameof(IsPlusVersionEnabled));
                    firePropertyChangedEvent(nameof(IsCWProofVisible));
                    // When the service reports itself disabled, the plus-only Evnodor and Lsc
                    // lengths are set to 0 mm and CW2 verification is turned off. This way no
                    // plus-only input stays active in the position.
                    if (plusService != null && !plusService.Enabled)
                    {
                        Position.Geometry.Evnodor[Linear.mm] = 0d;
                        Position.Geometry.Lsc[Linear.mm] = 0d;
                        Position.IsCW2Verify = false;
                    }

                    // These notifications come after the reset, so bindings pick up the zeroed
                    // values and the corbel type list reflects the current plus state.
                    firePropertyChangedEvent(nameof(LSC));
                    firePropertyChangedEvent(nameof(EVNODOR));
                    firePropertyChangedEvent(nameof(CorbelTypeList));
                    break;
            }
        }

        /// <summary>
        /// Listener callback run after a calculation completes. It puts the position through the
        /// apply command in silent mode, then raises CanExecuteChanged on the PDF, XPS, preview and
        /// print report commands so their buttons re-evaluate whether they are enabled.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            ((PositionApplyCommand) CommandProvider.cmdApply).SetSilence(true);
            // SetSilence(true) on the preceding line must run before this Execute so that the
            // apply runs in silent mode. The current Position is passed as the command parameter.
            CommandProvider.cmdApply.Execute(Position);

            ((ActionCommand) cmdPDFReport).RaiseCanExecuteChanged();
            ((ActionCommand) cmdXPSReport).RaiseCanExecuteChanged();
            ((ActionCommand) cmdPreviewReport).RaiseCanExecuteChanged();
            ((ActionCommand) cmdPrintReport).RaiseCanExecuteChanged();
        }
    }
}
