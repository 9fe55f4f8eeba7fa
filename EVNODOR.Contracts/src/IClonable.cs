using System;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Extended ICloneable interface, enables to clone with specified type
    /// </summary>
    /// <typeparam name="T">Clonable Type</typeparam>
    public interface IClonable<T> : ICloneable
    {
        /// <summary>
        /// Clone instance
        /// </summary>
        /// <returns>cloned instance</returns>
        T Clone();
    }
}
