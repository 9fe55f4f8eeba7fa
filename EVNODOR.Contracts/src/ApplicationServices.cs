using System;
using System.Collections.Generic;
using System.Linq;
using EVNODOR.Contracts;
using HDFrame.Common;

namespace EVNODOR.Services
{
    /// <summary>
    /// Holds the application's services. The start registers the service factories, then
    /// <see cref="Load"/> creates the first runtime; every part finds its services through <see cref="getService{T}"/>.
    /// </summary>
    public static class ApplicationServices
    {
        private static readonly List<IServiceFactory> factories = new List<IServiceFactory>();
        private static ApplicationService current;

        /// <summary>
        /// Registers a factory; its service is part of every runtime created after this call.
        /// </summary>
        public static void Register(IServiceFactory factory)
        {
            factories.Add(factory);
        }

        /// <summary>
        /// Creates the services of the registered factories and lets each know that all are loaded.
        /// </summary>
        public static IApplicationService Load()
        {
            current?.Dispose();
            current = new ApplicationService(factories, 0);
            current.LoadFinished();
            return current;
        }

        /// <summary>
        /// The service of the current runtime that is a T; null if there is none.
        /// </summary>
        public static T getService<T>() where T : class
        {
            return current?.Find<T>();
        }

        /// <summary>
        /// Disposes the services of the current runtime.
        /// </summary>
        public static void Destroy()
        {
            current?.Dispose();
            current = null;
        }

        /// <summary>
        /// One runtime: one set of services created from the registered factories.
        /// </summary>
        private sealed class ApplicationService : IApplicationService
        {
            private readonly List<IServiceFactory> factories;
            private readonly List<HDFrame.Common.IService> services;

            public ApplicationService(IEnumerable<IServiceFactory> factories, int runtime)
            {
                this.factories = factories.ToList();
                CurrentRuntime = runtime;
                services = this.factories.Select(factory => factory.CreateService()).ToList();
            }

            /// <summary>
            /// Called once all services of the runtime exist.
            /// </summary>
            public void LoadFinished()
            {
                foreach (var service in services.OfType<EVNODOR.Contracts.IService>().ToList())
                    service.OnApplicationServiceLoadFinished(this);
            }

            public string Name { get { return GetType().FullName; } }

            public int CurrentRuntime { get; }

            public T Find<T>() where T : class
            {
                return services.OfType<T>().FirstOrDefault();
            }

            public T GetService<T>() where T : class, EVNODOR.Contracts.IService
            {
                return Find<T>();
            }

            public R GetService<T, R>() where T : class, EVNODOR.Contracts.IService, R where R : class
            {
                return Find<T>();
            }

            public IApplicationService CreateNewRuntime()
            {
                var runtime = new ApplicationService(factories, CurrentRuntime + 1);
                runtime.LoadFinished();
                return runtime;
            }

            public void OnApplicationServiceLoadFinished(IApplicationService sender)
            {
            }

            public void Dispose()
            {
                foreach (var service in services.OfType<IDisposable>()) service.Dispose();
                services.Clear();
            }
        }
    }
}
