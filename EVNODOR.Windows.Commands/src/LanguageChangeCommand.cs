using System;
using System.Globalization;
using System.Threading;

using HDFrame;
using HDFrame.WPF.Controlls;

namespace EVNODOR.Windows.Commands
{
    /// <summary>
    /// Switches both the culture and the UI culture of the current thread, stores the culture name
    /// under "Culture"/"CurrentCulture", then notifies listeners with the new and old culture.
    /// </summary>
    internal class LanguageChangeCommand : ILanguageChangeCommand
    {
        /// <summary>
        ///     Indicates state of the ability to execute the <c>LanguageChangeCommand</c>
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raised after a change with the new and the previous culture, so listeners can reload
        /// text in the new language.
        /// </summary>
        public event LanguageChangeEventHandler Executed;

        /// <summary>
        ///     Constructor of the class <c>LanguageChangeCommand</c>
        /// </summary>
        public LanguageChangeCommand()
        {
        }

        /// <summary>
        ///     Indicates the ability to execute the <c>LanguageChangeCommand</c>
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns><c>true</c>, if <c>parameter</c> is not null and another language (not equal to the current language) is selected,  otherwise <c>false</c></returns>
        public bool CanExecute(object parameter)
        {
            // A parameter that is not a CultureInfo becomes null, which disables the command.
            return this.CanExecute(parameter as CultureInfo);
        }

        /// <summary>
        ///     Execute the <c>LanguageChangeCommand</c> change the current language to the language of the selection of the language menu dropdown.
        /// </summary>
        /// <param name="parameter">language, the parameter represents the new culture information.</param>
        public void Execute(object parameter)
        {
            this.Execute(parameter as CultureInfo);
        }

        public bool CanExecute(CultureInfo parameter)
        {
            // Enabled if either the culture or the UI culture differs, so a thread whose two
            // cultures differ can still be aligned to one value.
            if (parameter != null && (!CurrentCulture.Equals(parameter) || !CurrentUICulture.Equals(parameter))) return true;
            else return false;
        }

         public void Execute(CultureInfo parameter)
        {
            // Checks again because Execute can be called directly without a prior CanExecute.
            if (this.CanExecute(parameter))
            {
                // Captured before assignment so the Executed event can report which culture was
                // replaced.
                CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = parameter;
                Thread.CurrentThread.CurrentUICulture = parameter;

                // Stores the culture name, for example "de-DE", not the object, so it can be
                // restored from the setting.
                Setting.SetValue("Culture", "CurrentCulture", parameter.Name);

                //fire can execute change
                if (this.CanExecuteChanged != null) this.CanExecuteChanged(this, EventArgs.Empty);
                //fire command executeion
                if (this.Executed != null) this.Executed(this, Thread.CurrentThread.CurrentCulture, oldCulture);
 
            }
        }

    /// <summary>
    ///     Indicated the current thread culture accoring to <see cref="Thread.CurrentCulture">CurrentCulture</see> 
    /// </summary>
         public CultureInfo CurrentCulture
         {
             get 
             {
                 return Thread.CurrentThread.CurrentCulture;
             }
         }

    /// <summary>
    ///     Indicates current thread ui culture according to <see cref="Thread.CurrentUICulture">CurrentUICulture</see>
    /// </summary>
         public CultureInfo CurrentUICulture
         {
             get
             {
                 return Thread.CurrentThread.CurrentUICulture;
             }
         }
    }
}
