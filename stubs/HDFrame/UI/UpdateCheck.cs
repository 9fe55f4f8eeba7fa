// Stand-in for the vendor's HDFrame framework, written from its callers.
// The update check needs the vendor's server: this stand-in answers that there is no update.
using System;
using System.Threading;

namespace HDFrame.Update.WpfDialog
{
    /// <summary>The answer of an update search.</summary>
    public class UpdateSearchCompletedEventArgs : EventArgs
    {
        public UpdateSearchCompletedEventArgs(bool updateAvailable)
        {
            UpdateAvailable = updateAvailable;
        }

        public bool UpdateAvailable { get; }
    }

    public class BackgroundUpdateCheck
    {
        /// <summary>Raised when the search is done, with <see cref="UpdateSearchCompletedEventArgs"/> (always "no update").</summary>
        public event EventHandler UpdateSearchCompleted;

        /// <summary>
        /// Searches updates for the program: there is none. The event is posted to the caller's synchronization
        /// context (the UI thread) so handlers run after the caller has finished; without one it is raised at once.
        /// </summary>
        public void Start(string applicationName)
        {
            var args = new UpdateSearchCompletedEventArgs(false);
            var context = SynchronizationContext.Current;
            if (context != null) context.Post(_ => UpdateSearchCompleted?.Invoke(this, args), null);
            else UpdateSearchCompleted?.Invoke(this, args);
        }
    }
}
