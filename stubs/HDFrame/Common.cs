// Stand-in for the vendor's HDFrame framework (service and view-controller contracts), written from its callers.
using System.ComponentModel;

namespace HDFrame.Common
{
    public interface IService
    {
        string Name { get; }
    }

    public interface IServiceFactory
    {
        IService CreateService();
    }

    /// <summary>Marks the services that hold the application's other services.</summary>
    public interface IApplicationServices
    {
    }

    /// <summary>A model that a view controller holds.</summary>
    public interface IModel
    {
    }

    public interface IView
    {
        void ModelPropertyChanged(object sender, PropertyChangedEventArgs e);
    }

    public interface IController
    {
        IModel Model { get; set; }
    }

    public interface IViewController : IController, INotifyPropertyChanged
    {
        bool Enabled { get; set; }
        void Attach(IView view);
        void Detach(IView view);
        void Refresh();
        void ModelPropertyChanged(object sender, PropertyChangedEventArgs e);
    }
}
