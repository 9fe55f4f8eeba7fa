using System.ComponentModel;
using EVNODOR.Contracts;

namespace EVNODOR.Project
{
    /// <summary>
    /// The premium functions. They are not part of this licence: the service is not enabled, and
    /// no password unlocks it.
    /// </summary>
    class PlusService : IPlusService
    {
        private bool enabled;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get { return this.GetType().FullName; } }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value) return;
                enabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsActive"));
            }
        }

        public bool IsUnlock { get { return false; } }

        public bool WillUnlock(string passwort) { return false; }

        public bool CheckPasswort(string passwort) { return false; }

        public void DoLock() { }

        public void OnApplicationServiceLoadFinished(IApplicationService sender) { }

        public void Dispose() { }
    }
}
