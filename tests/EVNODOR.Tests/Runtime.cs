/*
 * Registers the program's six service factories once per test process and reloads
 * ApplicationServices on every call. With parallel runs disabled by the assembly attribute, tests
 * sharing these static services and data files never overlap.
 */
using EVNODOR.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EVNODOR.Tests
{
    /// <summary>
    /// Sets up the services as the program's start does (App.OnStartup), with a fresh runtime for
    /// each call.
    /// </summary>
    static class Runtime
    {
        /// <summary>
        /// Static, so it lasts for the whole process and keeps the factories from being registered
        /// a second time.
        /// </summary>
        private static bool registered;

        public static void Load()
        {
            if (!registered)
            {
                ApplicationServices.Register(new EVNODOR.Project.FactoryServiceFactory());
                ApplicationServices.Register(new EVNODOR.Project.ViewControllerFactory());
                ApplicationServices.Register(new EVNODOR.Project.DataElementServiceFactory());
                ApplicationServices.Register(new EVNODOR.Project.PlusServiceFactory());
                ApplicationServices.Register(new EVNODOR.Calculation.CalculationServiceFactory());
                ApplicationServices.Register(new EVNODOR.MergedReport.MergedReportServiceFactory());
                registered = true;
            }
            // Runs on every call, including the first, so each test gets newly loaded services.
            ApplicationServices.Load();
        }
    }
}
