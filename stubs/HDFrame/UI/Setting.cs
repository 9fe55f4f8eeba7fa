// Stand-in for the vendor's HDFrame framework, written from its callers.
// The program's settings: values by section and key, kept in an XML file in the user's application-data folder.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace HDFrame
{
    /// <summary>
    /// Settings by section and key. The file is read on first use; changes are written by <see cref="Save"/>.
    /// </summary>
    public static class Setting
    {
        private static readonly object sync = new object();
        private static Dictionary<string, Dictionary<string, string>> sections;
        private static string fileName = DefaultFileName();

        /// <summary>The stored value converted to T; the default where the value is missing or cannot be converted.</summary>
        public static T GetValue<T>(string section, string key, T defaultValue)
        {
            string text;
            lock (sync)
            {
                if (!Sections.TryGetValue(section ?? string.Empty, out var values) || !values.TryGetValue(key ?? string.Empty, out text))
                    return defaultValue;
            }
            try
            {
                var type = typeof(T);
                if (type == typeof(string)) return (T)(object)text;
                if (type.IsEnum) return (T)Enum.Parse(type, text, true);
                return (T)TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException || ex is InvalidCastException || ex is OverflowException)
            {
                return defaultValue;
            }
        }

        /// <summary>Stores the value as text (numbers in the invariant culture).</summary>
        public static void SetValue(string section, string key, object value)
        {
            var text = value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? string.Empty;
            lock (sync)
            {
                if (!Sections.TryGetValue(section ?? string.Empty, out var values))
                {
                    values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    Sections[section ?? string.Empty] = values;
                }
                values[key ?? string.Empty] = text;
            }
        }

        /// <summary>Writes all values to <see cref="FileName"/>, creating its folder.</summary>
        public static void Save()
        {
            lock (sync)
            {
                var root = new XElement("Settings",
                    Sections.OrderBy(s => s.Key, StringComparer.OrdinalIgnoreCase).Select(s => new XElement("Section", new XAttribute("Name", s.Key),
                        s.Value.OrderBy(v => v.Key, StringComparer.OrdinalIgnoreCase).Select(v => new XElement("Entry", new XAttribute("Key", v.Key), new XAttribute("Value", v.Value))))));
                var folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
                if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                new XDocument(root).Save(fileName);
            }
        }

        private static Dictionary<string, Dictionary<string, string>> Sections
        {
            get
            {
                if (sections == null) sections = Read(fileName);
                return sections;
            }
        }

        /// <summary>The values in the file; none where the file is missing or unreadable.</summary>
        private static Dictionary<string, Dictionary<string, string>> Read(string path)
        {
            var result = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return result;
            try
            {
                foreach (var sectionElement in XDocument.Load(path).Root.Elements("Section"))
                {
                    var name = (string)sectionElement.Attribute("Name") ?? string.Empty;
                    if (!result.TryGetValue(name, out var values))
                    {
                        values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        result[name] = values;
                    }
                    foreach (var entry in sectionElement.Elements("Entry"))
                        values[(string)entry.Attribute("Key") ?? string.Empty] = (string)entry.Attribute("Value") ?? string.Empty;
                }
            }
            catch (Exception ex) when (ex is System.Xml.XmlException || ex is IOException || ex is UnauthorizedAccessException)
            {
                // An unreadable file counts as no settings; the next Save replaces it.
                result.Clear();
            }
            return result;
        }

        private static string DefaultFileName()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (string.IsNullOrEmpty(folder)) folder = Path.GetTempPath();
            return Path.Combine(folder, "EVNODOR", "Settings.xml");
        }
    }
}
