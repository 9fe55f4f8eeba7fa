using System.Globalization;
using System.Windows.Media;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// One culture offered on the start screen: the culture, its display name and its flag.
    /// </summary>
    public class Country
    {
        public Country(CultureInfo cultureInfo, string displayName, ImageSource image)
        {
            CultureInfo = cultureInfo;
            DisplayName = displayName;
            Image = image;
        }

        public CultureInfo CultureInfo { get; }

        public string DisplayName { get; }

        public ImageSource Image { get; }
    }
}
