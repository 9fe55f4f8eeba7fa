/*
 * Resolves services by type, either as the service itself or through an interface R it implements,
 * and creates new numbered runtimes.
 */
using HDFrame.Common;
using EVNODOR.Contracts;
namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface for Application Service
    /// </summary>
    public interface IApplicationService:IApplicationServices,IService
    {
        T GetService<T>() where T:class,IService;
        R GetService<T,R>() where T : class, IService,R where R:class;

        IApplicationService CreateNewRuntime();

        int CurrentRuntime { get; }
    }
}
