using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;
using EVNODOR.Contracts;
using EVNODOR.Services;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// Base of the view models: the position of the view controller's model, the services found
    /// through ApplicationServices, change notification, and the load, unload and culture hooks
    /// that the controls forward.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the whole display should be read again (after a culture change).
        /// </summary>
        public event EventHandler Update;

        /// <summary>
        /// The position the view controller holds as its model; null if there is none.
        /// </summary>
        public IPosition Position
        {
            get { return ViewController?.Model as IPosition; }
        }

        public IViewController ViewController
        {
            get { return getService<IViewController>(); }
        }

        public ICalculationService CalculationService
        {
            get { return getService<ICalculationService>(); }
        }

        public IFactoryService FactoryService
        {
            get { return getService<IFactoryService>(); }
        }

        /// <summary>
        /// The dispatcher of the running application; null when no application runs.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return Application.Current?.Dispatcher; }
        }

        protected T getService<T>() where T : class
        {
            return ApplicationServices.getService<T>();
        }

        protected void firePropertyChangedEvent(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected static bool IsValidIndex(int index, int count)
        {
            return index >= 0 && index < count;
        }

        public void OnLoaded(object sender, RoutedEventArgs e)
        {
            OnLoaded();
        }

        public void OnUnLoaded(object sender, RoutedEventArgs e)
        {
            OnUnLoaded();
        }

        public void OnCultureChanged(object sender, CultureInfo newCulture, CultureInfo oldCulture)
        {
            OnCultureChanged();
        }

        protected internal virtual void OnLoaded()
        {
        }

        protected internal virtual void OnUnLoaded()
        {
        }

        /// <summary>
        /// The texts are read from the resources on each get, so the display is simply read again.
        /// </summary>
        protected internal virtual void OnCultureChanged()
        {
            Update?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dispose()
        {
        }
    }
}
