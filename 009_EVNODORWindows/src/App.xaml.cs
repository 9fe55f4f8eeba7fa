using System.Windows;
using EVNODOR.Services;

namespace EVNODOR.Windows
{
    /// <summary>
    /// The program's start: registers the service factories, lets the services finish loading and
    /// shows the main window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ApplicationServices.Register(new EVNODOR.Project.FactoryServiceFactory());
            ApplicationServices.Register(new EVNODOR.Project.ViewControllerFactory());
            ApplicationServices.Register(new EVNODOR.Project.DataElementServiceFactory());
            ApplicationServices.Register(new EVNODOR.Project.PlusServiceFactory());
            ApplicationServices.Register(new EVNODOR.Calculation.CalculationServiceFactory());
            ApplicationServices.Load();

            MainWindow = new MainWindow();
            MainWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            ApplicationServices.Destroy();
            base.OnExit(e);
        }
    }
}
