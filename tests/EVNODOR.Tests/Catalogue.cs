/*
 * Rebuilds the anchor, HSCB and HSCC catalogues from the embedded data files by reading each XML
 * record and writing its texts into properties of entries made by the factory service. Set
 * converts one text to a property's type, and Map drives Set from a list of element=property
 * pairs. Anchors also fills six lookup dictionaries per anchor. Hscc turns one record into one
 * entry per bolt variant. Every entry comes from the IFactoryService held by ApplicationServices,
 * so Runtime.Load must have run before any of these lists is built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using EVNODOR.Contracts;
using EVNODOR.Services;

namespace EVNODOR.Tests
{
    /// <summary>
    /// The available anchor, HSCB and HSCC lists as the ribbon builds them (RibbonViewModel.Commands/.Catalogues
    /// initAvailableEVNODOR/HSCB/HSCC), which cannot be constructed without WPF: the same files,
    /// element to property as those readers map them, entries from the factory service.
    /// </summary>
    static class Catalogue
    {
        /// <summary>
        /// Semicolon-separated pairs with the XML element name on the left of '=' and the property
        /// name on the right. Map splits on ';' and then on '=', so neither name may contain those
        /// characters. Each pair is looked up on its own, so order doesn't matter, and elements of
        /// a record that are not listed are ignored.
        /// </summary>
        const string HscbMap = "Durchmesser=Durchmesser;Muffenlaenge=Muffenlaenge;Schluesselweite=MuffenSchluesselweite;minX_dBr_10ds=MinX10ds;minX_dBr_15ds=MinX15ds;minX_dBr_4bis7ds=MinX4ds;min_Randabstand_10ds=MinRandabstand10ds;min_Randabstand_15ds=MinRandabstand15ds;Randabstand_Beton=RandabstandBeton;Randabstand_unten=Randabstand;Achsabstand=AchsAbstand;Loch_D=Lochdurchmesser;Xb=Xb;dsw_2=Dsw2;dsledge=DslEdge;dsl_between=DslBetween;empf_Buegel_d=BuegelDiameter;Buegel_Querschnitt=BuegelQuerschnitt;Längsbewehrung=Laengsbewehrung;b_col_min=BColMin;h_col_min=HColMin;Fussbreite_f=Fussbreite;Fusshoehe_g=Fusshoehe;MaxEinschraubtief=MaxEinschraubtief;MinEinschraubtief=MinEinschraubtief;MaxFpr=MaxFpr;EckMassMinE=EckMassMinE;NennMassS=NennMassS;Min_Stablaenge_Prod=MinBarLength;DiscT=DiscT;Gewinde=Gewinde;FIItemNo=FIItemNo";
        /// <summary>
        /// Same format as HscbMap. Element names here include hyphens and non-ASCII letters, which
        /// XName lookups match exactly. The per-strength limits, the bolt class and the compression
        /// count are not listed here, because Limits and the variant loop set them.
        /// </summary>
        const string HsccMap = "ID0=Id;Name=Name;Stabdurchmesser=Stabdurchmesser;Anzahl_Schrauben_Zug=AnzahlSchraubenZug;Schraube=Schraube;Anzahl_Schrauben_Gesamt=AnzahlSchraubenGesamt;Konsolenvariante=KonsolenVariante;Konsolenbreite=KonsolBreite;Konsolenhoehe=KonsolHoehe;Konsolenlänge=KonsolLaenge;Bestellnummer_HSCC=BnrHSCC;Bestellnummer_Pplatte=BnrPP;Bestellnummer_EVNODOR_B=BnrHSCB;maxRel_Zugkraft=MaxRelZugkraft;Aeußerer_Hebelarm=AeussererHebelarm;Lastplatte_Länge=LastplatteLaenge;Lastplatte_Breite=LastplatteBreite;EVNODOR-B_SH_moeglich=BarSH;EVNODOR-B_S_moeglich=BarS;EVNODOR-B_SB_moeglich=BarSB;EVNODOR-B_SD_moeglich=BarSD;Lochrandabstand_Zug_y0=LochRandAbstandZugY0;Lochrandabstand_Zug_y1=LochRandAbstandZugY1;Lochrandabstand_Druck_u=LochRandAbstandDruckU;Durchmesser_Bewehrung_EVNODOR-B_S-SB=DurchmesserHSCBSB;Min_Stützenbreite_EVNODOR-B_S-SB=MinStuetzenbreiteHSCBSB_All;Min_Stuetzenbreite_C3545=MinStuetzenbreiteHSCC_C3545;Min_Stuetzenbreite_C7085=MinStuetzenbreiteHSCC_C7085;Min_Stuetzentiefe_C2025=MinStuetzentiefeHSCC_C2025;Min_Stuetzentiefe_C3037=MinStuetzentiefeHSCC_C3037;Min_Stuetzentiefe_C3545=MinStuetzentiefeHSCC_C3545;Min_Stuetzentiefe_C7085=MinStuetzentiefeHSCC_C7085;Schraubenabstaende_aij=SchraubenAbstaende;Schraubenabstaende_aij_Summe=SchraubenAbstaendeSumme;Innerer_Hebelarm_z=InnererHebelarm;Spaltzugbewehrung_Primaer=SpaltzugbewehrungPrimaer;Spaltzugbewehrung_Sekundaerzug=SpaltzugbewehrungSekundaerZug;Spaltzugbewehrung_Sekundaerdruck=SpaltzugbewehrungSekundaerDruck;MinRel_Stuetzenbreite=MinRelStuetzenbreite;MinRel_Stuetzentiefe=MinRelStuetzentiefe;Faktor_HSCC_komplett=PriceFactorHSCC;Faktor_EVNODOR-B=PriceFactorHSCB;Min_Bügeldurchmesser_Dsw_2=MinDSW2;Min_Stabdurchmesser_Dsl_edge=MinDSLEdge;Min_Stabdurchmesser_Dsl_between=MinDSLBetween;Abstand_1=Distance1;Abstand_2=Distance2;Abstand_3=Distance3;Abstand_4=Distance4;Abstand_5=Distance5;Abstand_6=Distance6;Abstand_7=Distance7;Abstand_8=Distance8;Abstand_9=Distance9;Abstand_10=Distance10;Abstand_11=Distance11;Abstand_12=Distance12;Min_Length_EVNODOR-B_SH=MinBarLengthSH;Muffenlaenge=SocketLength;Dicke_Ruecken=BackThickness;Dicke_Deckel=TopThickness;Anzahl_Streben=NoBrace;Dicke_Strebe=BraceThickness;Abstand_X1=BraceDistance1;Abstand_X2=BraceDistance2;Breite_Strebe=BraceWidth;Breite_Pplatte=PPlateWidth;Hoehe_Pplatte=PPlateHeigth;Dicke_Pplatte=PPlateThickness;Ueberstand_links=PPlateDistanceLeft;Ueberstand_unten=PPlateDistanceBottom";
        /// <summary>
        /// Suffixes shared by the element names Max_Zugkraft_&lt;suffix&gt; and the properties
        /// MaxZugkraft&lt;suffix&gt;. For example, "C3037" copies Max_Zugkraft_C3037 into
        /// MaxZugkraftC3037.
        /// </summary>
        const string Strengths = "C2025;C2530;C3037;C3545;C4050;C4555;C7085";
        /// <summary>
        /// Fixed culture so that numbers with a decimal point parse the same on every machine,
        /// where a comma-decimal culture would misread them.
        /// </summary>
        static readonly CultureInfo EnGb = new CultureInfo("en-GB");

        /// <summary>
        /// Evaluated on every access rather than cached, so it uses whichever factory
        /// ApplicationServices holds after the latest Runtime.Load.
        /// </summary>
        static IFactoryService Factory => ApplicationServices.getService<IFactoryService>();

        /// <summary>
        /// Parses the whole named data resource and returns its root, whose direct children the
        /// readers below walk.
        /// </summary>
        static XElement Load(string file) => XElement.Load(EVNODOR.DataSet.DataSet.GetStream(file));

        /// <summary>
        /// Writes one text into the public property of that exact, case-sensitive name, converted
        /// to the property's type.
        /// </summary>
        static void Set(object target, string property, string text)
        {
            var info = target.GetType().GetProperty(property);
            // Booleans are stored as integers: "0" gives false and any other integer gives true,
            // while a word such as "true" throws a FormatException. Strings pass through
            // unchanged. Other types go through ChangeType with en-GB, so "12.5" becomes 12.5 for
            // a double, and "12.5" for an int throws.
            var value = info.PropertyType == typeof(bool) ? Convert.ToInt32(text, EnGb) != 0
                : info.PropertyType == typeof(string) ? text : Convert.ChangeType(text, info.PropertyType, EnGb);
            info.SetValue(target, value);
        }

        /// <summary>
        /// Properties whose element is absent from the record keep whatever value the factory gave
        /// them.
        /// </summary>
        static void Map(object target, XElement element, string map)
        {
            // Each pair holds exactly one '=', so pair[0] is the element and pair[1] is the
            // property.
            foreach (var pair in map.Split(';').Select(p => p.Split('=')))
                if (element.Element(pair[0]) != null) Set(target, pair[1], element.Element(pair[0]).Value);
        }

        public static List<IHSCAnchor> Anchors()
        {
            // Child elements with these names are tables rather than single values; each maps to
            // the name of the anchor's dictionary property that receives their entries.
            var sections = new Dictionary<string, string> { ["Bcmin"] = "MinBcDict", ["Lcmin"] = "MinLcDict", ["Bcolmin"] = "MinBcolDict", ["Hcolmin"] = "MinHcolDict", ["Bcbeammin"] = "MinBcbeamDict", ["Hcbeammin"] = "MinHcbeamDict" };
            var list = new List<IHSCAnchor>();
            // Only direct children of the root named EVNODORAnchor become anchors; other elements
            // are skipped.
            foreach (var element in Load("EVNODOR.dat").Elements("EVNODORAnchor"))
            {
                var anchor = Factory.createEVNODORAnchor();
                foreach (var child in element.Elements())
                {
                    if (sections.TryGetValue(child.Name.LocalName, out var dictionary))
                    {
                        // The dictionary is taken from the new anchor and filled in place, so the
                        // factory has to have created it already.
                        var target = (IDictionary<string, double>)anchor.GetType().GetProperty(dictionary).GetValue(anchor);
                        // An XML name cannot hold '/', so the file spells it '-' and the key
                        // restores it, e.g. element a-b becomes key "a/b". The double cast throws
                        // when an entry has no value attribute.
                        foreach (var entry in child.Elements()) target.Add(entry.Name.LocalName.Replace('-', '/'), (double)entry.Attribute("value"));
                    }
                    else Set(anchor, child.Name.LocalName, child.Attribute("value").Value);
                }
                list.Add(anchor);
            }
            return list;
        }

        /// <summary>
        /// One entry per HSCB element, filled only from HscbMap.
        /// </summary>
        public static List<IHSCB_Data> Hscb()
        {
            var list = new List<IHSCB_Data>();
            foreach (var element in Load("HSCB.dat").Elements("HSCB"))
            {
                var entry = Factory.createHSCB();
                Map(entry, element, HscbMap);
                list.Add(entry);
            }
            return list;
        }

        /// <summary>
        /// As initAvailableHSCC: the first strength variant fills the entry itself, each further
        /// one is a clone named with its pattern; the splitting lists go to the entry only, after
        /// the clones; an element without variants takes its limits from itself with class 10.9.
        /// </summary>
        public static List<IHSCC_Data> Hscc()
        {
            var list = new List<IHSCC_Data>();
            foreach (var element in Load("HSCC.dat").Elements("HSCC"))
            {
                var entry = Factory.createHSCC();
                Map(entry, element, HsccMap);
                // Collects Anzahl_Schrauben_Druck elements from every Schrauben_Festigkeit group
                // in document order, flattening several bolt classes into one list. Each variant's
                // parent carries its class attribute.
                var variants = element.Elements("Schrauben_Festigkeit").Elements("Anzahl_Schrauben_Druck").ToList();
                if (variants.Count == 0)
                {
                    Limits(entry, element);
                    entry.SchraubeKlasse = "10.9";
                    // Without variants, the compression count is copied from the tension count.
                    entry.AnzahlDruckgurt = entry.AnzahlSchraubenZug;
                    list.Add(entry);
                    continue;
                }
                for (var i = 0; i < variants.Count; i++)
                {
                    var variant = variants[i];
                    // Every clone is taken from the first entry, so names do not pile up: a
                    // pattern A on the third variant gives "name (A)", not a name with two
                    // suffixes. The first variant keeps the plain name even when it has a pattern.
                    var target = i == 0 ? entry : entry.Clone();
                    if (i > 0 && variant.Attribute("pattern") != null) target.Name += " (" + (string)variant.Attribute("pattern") + ")";
                    // Limits read from the variant element itself. Strengths missing there become
                    // 0 even if the HSCC element states them.
                    Limits(target, variant);
                    target.SchraubeKlasse = (string)variant.Parent.Attribute("class");
                    // The int cast throws when anzD is missing or is not an integer.
                    target.AnzahlDruckgurt = (int)variant.Attribute("anzD");
                    list.Add(target);
                }
                // The entry is already in the list from the first variant, so these values,
                // appended in document order, appear there through the same reference.
                foreach (var value in element.Elements("SpaltzugBew_Bcol").Elements("Bcol")) entry.SpaltzugBew_Bcol.Add(Convert.ToSingle(value.Value, EnGb));
                foreach (var value in element.Elements("SpaltzugBew_Zug").Elements("Asw2_Zug")) entry.SpaltzugBew_Zug.Add(Convert.ToSingle(value.Value, EnGb));
                foreach (var value in element.Elements("SpaltzugBew_Druck").Elements("Asw2_Druck")) entry.SpaltzugBew_Druck.Add(Convert.ToSingle(value.Value, EnGb));
            }
            return list;
        }

        /// <summary>
        /// Sets all seven strength limits and writes 0 for any that are absent. For example, a
        /// source with only Max_Zugkraft_C3037 of 250 gives MaxZugkraftC3037 = 250 and 0 for the
        /// other six.
        /// </summary>
        static void Limits(IHSCC_Data entry, XElement source)
        {
            foreach (var strength in Strengths.Split(';')) Set(entry, "MaxZugkraft" + strength, source.Element("Max_Zugkraft_" + strength)?.Value ?? "0");
        }
    }
}
