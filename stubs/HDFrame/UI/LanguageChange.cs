// Stand-in for the vendor's HDFrame framework, written from its callers.
// The command contract for switching the program's language.
using System.Globalization;
using System.Windows.Input;

namespace HDFrame.WPF.Controlls
{
    /// <summary>Raised after a language change with the new and the previous culture.</summary>
    public delegate void LanguageChangeEventHandler(object sender, CultureInfo newCulture, CultureInfo oldCulture);

    /// <summary>A command that switches the language (its parameter is the new <see cref="CultureInfo"/>) and tells listeners.</summary>
    public interface ILanguageChangeCommand : ICommand
    {
        event LanguageChangeEventHandler Executed;
    }
}
