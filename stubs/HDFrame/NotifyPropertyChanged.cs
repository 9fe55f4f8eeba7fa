// Stand-in for the vendor's HDFrame framework (property change notification base), written from its callers.
using System;
using System.ComponentModel;

namespace HDFrame
{
    [Serializable]
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChanged with the old and the new value.</summary>
        protected void firePropertyChanged<T>(string name, T oldValue, T newValue)
        {
            PropertyChanged?.Invoke(this, new ValueChangedEventArgs<T>(name, oldValue, newValue));
        }

        /// <summary>Raises PropertyChanged with the given arguments (a child's event passed on).</summary>
        protected void firePropertyChanged(string name, PropertyChangedEventArgs e)
        {
            var clone = e?.GetType().GetMethod("Clone", new[] { typeof(string) });
            PropertyChanged?.Invoke(this, clone != null ? (PropertyChangedEventArgs)clone.Invoke(e, new object[] { name }) : new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>Change arguments with the old and the new value.</summary>
    public class ValueChangedEventArgs<T> : PropertyChangedEventArgs
    {
        public ValueChangedEventArgs(string name, T oldValue, T newValue) : base(name)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }
        public T NewValue { get; }

        public PropertyChangedEventArgs Clone(string name) => new ValueChangedEventArgs<T>(name, OldValue, NewValue);
    }
}
