/*
 * Checks the resource classes under a chosen UI culture: a few known German and English texts, and
 * that no public or non-public static string property of five resource classes is empty in either
 * culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using EVNODOR.ViewModel.Resources;
using EVNODOR.Windows.Commands.Resources;
using Xunit;

namespace EVNODOR.Tests
{
    public class ResourceTests
    {
        /// <summary>
        /// Swaps the thread's UI culture only for the duration of one read and restores it in
        /// finally, so a failed read doesn't leave later tests in another language.
        /// </summary>
        static T In<T>(string culture, Func<T> read)
        {
            var previous = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            try { return read(); }
            finally { Thread.CurrentThread.CurrentUICulture = previous; }
        }

        [Fact]
        public void TextsFollowTheLanguageOfTheUserInterface()
        {
            Assert.Equal("Beton", In("de-DE", () => GeneralResource.Concrete));
            Assert.Equal("Concrete", In("en-GB", () => GeneralResource.Concrete));
            Assert.Equal("Speichern", In("de-DE", () => MenuResource.FileMenuSave));
            Assert.Equal("Save", In("en-GB", () => MenuResource.FileMenuSave));
            // For this long text, only the difference between the two languages is checked.
            Assert.NotEqual(In("de-DE", () => CmdResource.WouldYouLikeToOverwriteTheExistingPosition),
                In("en-GB", () => CmdResource.WouldYouLikeToOverwriteTheExistingPosition));
        }

        [Theory]
        [InlineData("de-DE")]
        [InlineData("en-GB")]
        public void EveryResourceKeyHasAText(string culture)
        {
            // SplashScreenResource is fetched by its full type name from the assembly instead of
            // through typeof.
            var classes = new[] { typeof(GeneralResource), typeof(MenuResource), typeof(RegistrationViewResource), typeof(CmdResource),
                typeof(GeneralResource).Assembly.GetType("EVNODOR.ViewModel.Resources.SplashScreenResource") };
            // ToList runs inside the lambda, so the query is evaluated while the culture is set. A
            // deferred query would read the texts after the culture had been restored.
            var empty = In(culture, () => classes
                .SelectMany(c => c.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(p => p.PropertyType == typeof(string) && string.IsNullOrEmpty((string)p.GetValue(null)))
                .Select(p => p.DeclaringType.Name + "." + p.Name).ToList());
            Assert.Empty(empty);
        }
    }
}
