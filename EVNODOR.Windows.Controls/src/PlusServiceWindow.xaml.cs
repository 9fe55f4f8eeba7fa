using System.Globalization;
using System.Windows;
using EVNODOR.Contracts;
using EVNODOR.Services;

namespace EVNODOR.Extended
{
    /// <summary>
    /// Asks for the password of the premium ("Plus") functions and hands it to the
    /// <see cref="IPlusService"/>; the service decides, and closes the window only for a password
    /// it accepts.
    /// </summary>
    public partial class PlusServiceWindow : Window
    {
        private readonly bool german = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de";

        public PlusServiceWindow()
        {
            InitializeComponent();
            passwordLabel.Text = german ? "Passwort:" : "Password:";
            cancelButton.Content = german ? "Abbrechen" : "Cancel";
            passwordBox.Focus();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            IPlusService plusService = ApplicationServices.getService<IPlusService>();
            if (plusService != null && plusService.CheckPasswort(passwordBox.Password))
            {
                DialogResult = true;
                return;
            }

            messageText.Text = german ? "Das Passwort ist nicht gültig." : "The password is not valid.";
            messageText.Visibility = Visibility.Visible;
            passwordBox.SelectAll();
            passwordBox.Focus();
        }
    }
}
