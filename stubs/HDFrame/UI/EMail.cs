// Stand-in for the vendor's HDFrame framework, written from its callers.
// Starts the user's mail program for an address.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace HDFrame
{
    public static class EMail
    {
        /// <summary>Opens a new mail to the address ("mailto:" is added where missing) with the system's mail handler.</summary>
        public static void Start(string address)
        {
            if (string.IsNullOrWhiteSpace(address)) return;
            var uri = address.Trim();
            if (!uri.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase)) uri = "mailto:" + uri;
            try
            {
                Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
            }
            catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException)
            {
                MessageBox.Show(UiText.Pick("Kein E-Mail-Programm gefunden für ", "No mail program found for ") + address.Trim() + "\n" + ex.Message);
            }
        }
    }
}
