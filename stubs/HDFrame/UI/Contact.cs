// Stand-in for the vendor's HDFrame framework, written from its callers.
// The vendor's contact directory is not available: five country entries without addresses (the ribbon
// preselects the entry after them), and a plain window that says so.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace HDFrame.Contact
{
    /// <summary>A country's contact: its id (e.g. a country code) and postal address.</summary>
    public interface IContactData
    {
        string CountryID { get; }
        string Address { get; }
    }

    /// <summary>The contacts by country.</summary>
    public class CountryContactList
    {
        public IReadOnlyList<IContactData> Countries { get; } = new[] { "DE", "AT", "CH", "FR", "NL" }.Select(id => (IContactData)new CountryContact(id)).ToList();
    }

    class CountryContact : IContactData
    {
        public CountryContact(string countryID) { CountryID = countryID; }
        public string CountryID { get; }
        public string Address => string.Empty;
    }

    public static class DalnonoContact
    {
        /// <summary>The contacts by country: no addresses in this stand-in.</summary>
        public static CountryContactList CountryContacts { get; } = new CountryContactList();

        /// <summary>Shows the contacts dialog.</summary>
        public static void Show()
        {
            var window = new Window();
            UiText.Layout(window, UiText.Pick("Kontakte", "Contacts"),
                UiText.Paragraph(UiText.Pick("Keine Kontaktdaten vorhanden.", "No contact data available.")),
                UiText.CreateButton(UiText.Pick("Schließen", "Close"), (s, e) => window.Close()));
            window.ShowDialog();
        }
    }
}
