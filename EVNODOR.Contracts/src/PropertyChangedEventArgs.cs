using System;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Event args that carry both the old and the new value of a changed property, so listeners can
    /// compare them without keeping their own copy of the previous state.
    /// </summary>
    public class PropertyChangedEventArgs<T> : PropertyChangedEventArgs, ICloneable
    {
        /// <summary>
        /// Create instance with property name and old/new value
        /// </summary>
        /// <param name="propertyName">The property name</param>
        /// <param name="oldValue">Property's old value</param>
        /// <param name="newValue">Property's new value</param>
        public PropertyChangedEventArgs(string propertyName,T oldValue,T newValue) : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
        /// <summary>
        /// property type's old value
        /// </summary>
        public T OldValue { get; private set; }
        /// <summary>
        /// property type's new value
        /// </summary>
        public T NewValue { get; private set; }
        #region Implements ICloneable
        object ICloneable.Clone()
        {
            // The values are passed on as they are, so for a reference type T the clone shares the
            // same OldValue and NewValue objects.
            return new PropertyChangedEventArgs<T>(this.PropertyName, OldValue, NewValue);
        }
        /// <summary>
        /// create a copy of the instance with another property name
        /// </summary>
        /// <param name="propertyName">new property name</param>
        /// <returns>clone instance</returns>
        public PropertyChangedEventArgs Clone(string propertyName)
        {
            // Keeps OldValue and NewValue and changes only the name, so one change can be reported
            // again under a dependent property name.
            return new PropertyChangedEventArgs<T>(propertyName, this.OldValue, this.NewValue);
        }
        #endregion
    }
}
