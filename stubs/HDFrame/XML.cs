// Stand-in for the vendor's HDFrame framework (XML value helpers), written from its callers.
// Values are written as <name value="..."/> and read back from the attribute "value".
using System;
using System.Globalization;
using System.Security;
using System.Xml;

namespace HDFrame
{
    public static class XML
    {
        /// <summary>One leaf element: &lt;name value="value"/&gt;.</summary>
        public static string ValueString(string name, string value)
        {
            return "<" + name + " value=\"" + SecurityElement.Escape(value ?? string.Empty) + "\"/>";
        }

        /// <summary>The attribute of the node converted to T; the default where node or attribute is missing or unreadable.</summary>
        public static T GetAttributes<T>(XmlNode node, string attributeName, T defaultValue)
        {
            var text = node?.Attributes?[attributeName]?.Value;
            if (text == null) return defaultValue;
            var type = typeof(T);
            if (type.IsEnum) return ParseEnum(node, attributeName, defaultValue);
            if (type == typeof(string)) return (T)(object)text;
            // Numbers are written without grouping in the writer's culture, so a comma can only be
            // the decimal separator.
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal)) text = text.Replace(',', '.');
            try { return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture); }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }
            return defaultValue;
        }

        /// <summary>The attribute of the node as a member name of the enum T; the default where it names none.</summary>
        public static T ParseEnum<T>(XmlNode node, string attributeName, T defaultValue)
        {
            var text = node?.Attributes?[attributeName]?.Value;
            if (text != null && Enum.TryParse(typeof(T), text, false, out var value) && Enum.IsDefined(typeof(T), value)) return (T)value;
            return defaultValue;
        }
    }
}
