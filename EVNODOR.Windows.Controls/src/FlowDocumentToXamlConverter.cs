/*
 * Turns a XAML string into a FlowDocument for binding, and serializes the document back to a XAML
 * string on the return path.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;

namespace EVNODOR.Windows.Controls
{
    [ValueConversion(typeof(string), typeof(FlowDocument))]
    public class FlowDocumentToXamlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var _flowDocument = new FlowDocument();
            // Null input, a parse failure or a root that is not a FlowDocument all leave the empty
            // document created above.
            try
            {
                if (value != null)
                {
                    var xaml = (string)value;
                    _flowDocument = (FlowDocument)XamlReader.Parse(xaml);
                }
            }
            catch (Exception)
            {
            }
            return _flowDocument;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null document becomes an empty string rather than null.
            if (value == null) return string.Empty;

            var flowDocument = (FlowDocument)value;
            var xaml = XamlWriter.Save(flowDocument);

            return xaml;
        }
    }
}
