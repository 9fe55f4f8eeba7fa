// Stand-in for the vendor's HDFrame framework, written from its callers.
// The languages the program offers: German and English, plus any satellite-resource language found beside the program.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace HDFrame.Globalization
{
    /// <summary>A culture with the name shown for it.</summary>
    public class CultureInfoDisplayItem
    {
        public CultureInfoDisplayItem(CultureInfo cultureInfo, string displayName)
        {
            CultureInfo = cultureInfo;
            DisplayName = displayName;
        }

        public CultureInfo CultureInfo { get; }
        public string DisplayName { get; }

        public override string ToString() => DisplayName;
    }

    public class LanguageCollector
    {
        /// <summary>The program's own languages; they are offered even where no satellite folder is found.</summary>
        private static readonly string[] ProgramLanguages = { "de-DE", "en-GB" };

        public enum LanguageNameDisplay
        {
            /// <summary>The native name followed by the English name, e.g. "Deutsch (Deutschland) / German (Germany)".</summary>
            DisplayNameWithTranslations
        }

        /// <summary>
        /// The languages as specific cultures (e.g. de-DE, en-GB): the program's own languages first, then the
        /// cultures of the satellite-resource folders beside the program. <paramref name="selectedIndex"/> is the item
        /// of the current UI culture (same name, else same language), else 0.
        /// </summary>
        public CultureInfoDisplayItem[] GetLanguages(LanguageNameDisplay display, out int selectedIndex)
        {
            // Per language, in order of first appearance: the specific cultures found (e.g. a folder "en-GB"),
            // else the language's default specific culture (e.g. "de" -> de-DE).
            var found = ProgramLanguages.Select(name => CultureInfo.GetCultureInfo(name)).Concat(SatelliteCultures()).ToList();
            var cultures = new List<CultureInfo>();
            foreach (var language in found.Select(c => c.TwoLetterISOLanguageName).Distinct())
            {
                var specific = found.Where(c => !c.IsNeutralCulture && c.TwoLetterISOLanguageName == language).ToList();
                if (specific.Count == 0) specific.Add(CultureInfo.CreateSpecificCulture(language));
                foreach (var culture in specific)
                    if (!cultures.Any(c => c.Name == culture.Name)) cultures.Add(culture);
            }

            var items = cultures.Select(c => new CultureInfoDisplayItem(c, DisplayName(c, display))).ToArray();
            var current = CultureInfo.CurrentUICulture;
            selectedIndex = Array.FindIndex(items, i => i.CultureInfo.Name == current.Name);
            if (selectedIndex < 0) selectedIndex = Array.FindIndex(items, i => i.CultureInfo.TwoLetterISOLanguageName == current.TwoLetterISOLanguageName);
            if (selectedIndex < 0) selectedIndex = 0;
            return items;
        }

        /// <summary>No flag images are shipped: a blank white 16x16 bitmap.</summary>
        public Bitmap GetNationalFlag(CultureInfo culture)
        {
            var bitmap = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.White);
            return bitmap;
        }

        private static string DisplayName(CultureInfo culture, LanguageNameDisplay display)
        {
            var native = culture.NativeName;
            var english = culture.EnglishName;
            return string.Equals(native, english, StringComparison.OrdinalIgnoreCase) ? native : native + " / " + english;
        }

        /// <summary>The cultures of the folders beside the program that hold satellite resource assemblies (*.resources.dll).</summary>
        private static IEnumerable<CultureInfo> SatelliteCultures()
        {
            var location = Assembly.GetEntryAssembly()?.Location;
            var folder = string.IsNullOrEmpty(location) ? AppContext.BaseDirectory : Path.GetDirectoryName(location);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return Enumerable.Empty<CultureInfo>();
            var result = new List<CultureInfo>();
            foreach (var dir in Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
            {
                CultureInfo culture;
                try { culture = CultureInfo.GetCultureInfo(Path.GetFileName(dir), true); }
                catch (CultureNotFoundException) { continue; }
                if (culture.Equals(CultureInfo.InvariantCulture)) continue;
                if (Directory.EnumerateFiles(dir, "*.resources.dll").Any()) result.Add(culture);
            }
            return result;
        }
    }
}
