/*
 * Supplies the project's services to HDFrame through factory classes, and each CreateService call
 * returns a new instance. FactoryService creates the project's data and result objects behind
 * contract interfaces. Once the application has loaded, it fetches the view controller and follows
 * the controller's property changes to keep the current model as an IPosition. MeasurementProperty
 * wraps one measurement, reads and writes it in a chosen unit, and raises a change notification
 * under its own name only when the value in that unit changes.
 */
using HDFrame;
using HDFrame.Common;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using IViewController = EVNODOR.Contracts.IViewController;
using System;

#pragma warning disable 1591
#pragma warning disable 67
namespace EVNODOR.Project
{ 
    /// <summary>
    /// Factory service
    /// </summary>
    public class FactoryServiceFactory : HDFrame.Common.IServiceFactory
    {
        /// <summary>
        /// Create service instance
        /// </summary>
        public HDFrame.Common.IService CreateService() { return new FactoryService(); }
    }
    /// <summary>
    /// Applikation view controller
    /// </summary>
    public class ViewControllerFactory : HDFrame.Common.IServiceFactory
    {
        /// <summary>
        /// ctor
        /// </summary>
        public ViewControllerFactory() { }

        /// <summary>
        /// Create service instance
        /// </summary>
        public HDFrame.Common.IService CreateService() { return new ViewController(); }
    }
    /// <summary>
    /// Data element service: the positions of the project
    /// </summary>
    public class DataElementServiceFactory : HDFrame.Common.IServiceFactory
    {
        public HDFrame.Common.IService CreateService() { return new DataElementService(); }
    }
    /// <summary>
    /// Premium functions (locked)
    /// </summary>
    public class PlusServiceFactory : HDFrame.Common.IServiceFactory
    {
        public HDFrame.Common.IService CreateService() { return new PlusService(); }
    }

    /// <summary>
    /// Applikation factory service.
    /// </summary>
    class FactoryService : IFactoryService
    {
        /// <summary>
        /// Gives the type's full name, EVNODOR.Project.FactoryService.
        /// </summary>
        public string Name { get { return this.GetType().FullName; } }

        /// <summary>
        /// ctor
        /// </summary>
        public FactoryService()
        {
        }

        #region Privates
        IViewController m_viewController = null;
        private IViewController ViewController
        {
            get { return m_viewController; }
            // Switching controllers first detaches the handler from the old controller and then
            // attaches it to the new one. Events from a replaced controller therefore stop
            // arriving, and no controller gets the handler twice. Assigning the current controller
            // again does nothing.
            set
            {
                if (value != this.ViewController)
                {
                    if (this.ViewController != null) this.ViewController.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    m_viewController = value;
                    if (this.ViewController != null) this.ViewController.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                }
            }
        }
        /// <summary>
        /// Stays null until the controller reports an IModel change. Because of the as cast, it
        /// becomes null again when the new model is not an IPosition.
        /// </summary>
        private IPosition Position { get; set; }
        #endregion

        #region Overrides
        public void Dispose()
        {
        }

        /// <summary>
        /// Fetches the view controller from the application service. Until this runs, no handler is
        /// attached and Position stays null.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            this.ViewController = sender.GetService<IViewController>();
        }
        #endregion

        #region IFactoryService Member
        /// <summary>
        /// Each create method returns a new, unshared object on every call.
        /// </summary>
        public IMeasurementProperty<MeasurementType> createMeasurementProperty<MeasurementType>(string propertyName) where MeasurementType : MeasurementBase, new()
        {
            return new MeasurementProperty<MeasurementType>(propertyName);
        }
        public IDesignLoad createDesignLoad()
        {
            return new DesignLoad();
        }
        public IHSCAnchor createEVNODORAnchor()
        {
            return new EVNODORAnchor();
        }
        public IHSCC_Data createHSCC()
        {
            return new CHSCC_Data();
        }
        public IHSCB_Data createHSCB()
        {
            return new CHSCB_Data();
        }
        public IMuffen_Data createMuff()
        {
            return new CMuffen_Data();
        }
        public IBolt_Data createBolt()
        {
            return new CBolt_Data();
        }
        public IResults createResults()
        {
            return new Results();
        }
        public IResultsHSCB createResultsHSCB()
        {
            return new ResultsHSCB();
        }
        public IResultsHSCC createResultsHSCC()
        {
            return new ResultsHSCC();
        }
        #endregion

        #region FactoryService's PropertyChanged eventhandler
        /// <summary>
        /// Only the IModel property is handled; any other property name is ignored. To reach Model
        /// the controller is cast to IController, so it must implement that interface as well as
        /// IViewController.
        /// </summary>
        void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "IModel":
                    this.Position = ((IController)this.ViewController).Model as IPosition;
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// Measurement property.
    /// </summary>
    [Serializable()]
    public class MeasurementProperty<MeasurementType> : NotifyPropertyChanged, IMeasurementProperty<MeasurementType>
        where MeasurementType : MeasurementBase, new()
    {
        private MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>> m_value = null;
        string propertyName = string.Empty;

        /// <summary>
        /// ctor
        /// </summary>
        public MeasurementProperty(string propertyName)
        {
            this.propertyName = propertyName;
            // The measurement is created through its parameterless constructor and cast via
            // object. This throws InvalidCastException during construction if MeasurementType does
            // not derive from MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>>.
            m_value = (MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>>)(object)Activator.CreateInstance<MeasurementType>();
        }

        #region IMeasurementProperty<MeasurementType> Member
        public double this[MeasurementUnit<MeasurementType> unit]
        {
            get
            { return m_value[unit]; }
            set
            {
                // The change test is an exact double comparison in the given unit, so writing the
                // current value again raises no notification. The old value is read before the
                // write so that the notification carries both values.
                if (m_value[unit] != value)
                {
                    var oldValue = m_value[unit];
                    var newValue = value;
                    m_value[unit] = value;
                    this.firePropertyChanged(propertyName, oldValue, newValue);
                }
            }
        }
        public string ToString(MeasurementUnit<MeasurementType> unit)
        {
            return m_value.ToString(unit);
        }
        #endregion
    }
}
