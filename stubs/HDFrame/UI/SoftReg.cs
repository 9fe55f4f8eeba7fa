// Stand-in for the vendor's HDFrame framework, written from its callers.
// Licence registration. This stand-in always answers "not registered": IsOk is false, no term remains,
// and every key is refused. Nothing unlocks it.
using System.Windows;
using System.Windows.Controls;

namespace HDFrame.SoftReg
{
    /// <summary>The registration state of a program.</summary>
    public interface IHDSoftReg
    {
        string ProgramCode { get; }
        string ProgramName { get; }
        /// <summary>Whether the program is registered.</summary>
        bool IsOk { get; }
        /// <summary>Days of the licence term left; 0 when none.</summary>
        int RemainingTerm { get; }
        /// <summary>Checks a registration (answer) key; true only for a key that registers the program.</summary>
        bool CheckAnswerKey(string key);
    }

    public static class SRFactory
    {
        /// <summary>The registration state of the program with this code and name: always unregistered here.</summary>
        public static IHDSoftReg SoftReg(string programCode, string programName)
        {
            return new UnregisteredSoftReg(programCode, programName);
        }
    }

    internal sealed class UnregisteredSoftReg : IHDSoftReg
    {
        public UnregisteredSoftReg(string programCode, string programName)
        {
            ProgramCode = programCode ?? string.Empty;
            ProgramName = programName ?? string.Empty;
        }

        public string ProgramCode { get; }
        public string ProgramName { get; }
        public bool IsOk => false;
        public int RemainingTerm => 0;
        public bool CheckAnswerKey(string key) => false;
    }
}

namespace HDFrame.SoftReg.Auto
{
    /// <summary>A plain registration dialog: shows the state and takes a key, which the registration refuses.</summary>
    public class RegistrationWindow : Window
    {
        private readonly IHDSoftReg softReg;
        private readonly TextBox keyBox = new TextBox { MinWidth = 300, Margin = new Thickness(0, 0, 0, 6) };
        private readonly TextBlock answer = new TextBlock { TextWrapping = TextWrapping.Wrap, MaxWidth = 480 };

        /// <param name="softReg">The registration to show and to hand keys to.</param>
        /// <param name="option1">Vendor dialog option; not used by this stand-in.</param>
        /// <param name="option2">Vendor dialog option; not used by this stand-in.</param>
        /// <param name="option3">Vendor dialog option; not used by this stand-in.</param>
        /// <param name="option4">Vendor dialog option; not used by this stand-in.</param>
        /// <param name="message">An extra text shown in the dialog when not empty.</param>
        public RegistrationWindow(IHDSoftReg softReg, bool option1, bool option2, bool option3, bool option4, string message)
        {
            this.softReg = softReg;
            var body = new StackPanel();
            var name = softReg == null ? string.Empty : (softReg.ProgramName + " " + softReg.ProgramCode).Trim();
            body.Children.Add(UiText.Paragraph(name));
            body.Children.Add(UiText.Paragraph(softReg != null && softReg.IsOk
                ? UiText.Pick("Das Programm ist registriert.", "The program is registered.")
                : UiText.Pick("Das Programm ist nicht registriert.", "The program is not registered.")));
            if (!string.IsNullOrEmpty(message)) body.Children.Add(UiText.Paragraph(message));
            body.Children.Add(UiText.Paragraph(UiText.Pick("Freischaltschlüssel:", "Registration key:")));
            body.Children.Add(keyBox);
            body.Children.Add(answer);
            UiText.Layout(this, UiText.Pick("Registrierung", "Registration"), body,
                UiText.CreateButton(UiText.Pick("Schlüssel prüfen", "Check key"), (s, e) => CheckKey()),
                UiText.CreateButton(UiText.Pick("Schließen", "Close"), (s, e) => Close()));
        }

        private void CheckKey()
        {
            if (softReg != null && softReg.CheckAnswerKey(keyBox.Text.Trim()))
            {
                DialogResult = true;
                return;
            }
            answer.Text = UiText.Pick("Der Schlüssel wurde nicht angenommen.", "The key was not accepted.");
        }
    }
}
