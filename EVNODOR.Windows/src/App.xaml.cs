using System.Globalization;
using System.Threading;
using System.Windows;
using EVNODOR.Services;

namespace EVNODOR.Windows
{
    /// <summary>
    /// The program's start: registers the service factories, lets the services finish loading, shows
    /// the splash window (language choice, registration) and then the main window.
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
            ApplicationServices.Register(new EVNODOR.MergedReport.MergedReportServiceFactory());
            ApplicationServices.Load();

            // The splash window would otherwise become the main window and end the program on closing.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            if (new SplashWindow().ShowDialog() != true)
            {
                Shutdown();
                return;
            }
            // The splash window stored the chosen culture; it applies before any window text is read.
            string culture = HDFrame.Setting.GetValue<string>("Culture", "CurrentCulture", "");
            if (culture.Length > 0)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            }

            // Help registers the F1 command binding for every window in its type initializer.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EVNODOR.Windows.Controls.Help).TypeHandle);
            MainWindow = new MainWindow();
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            MainWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            ApplicationServices.Destroy();
            base.OnExit(e);
        }
    }
}
