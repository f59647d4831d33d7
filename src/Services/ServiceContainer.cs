using System;
using System.Collections.Generic;

namespace Services
{
    /// <summary>
    /// Process-wide container of services, keyed by their contract type.
    /// </summary>
    public class ServiceContainer
    {
        private static readonly ServiceContainer instance = new ServiceContainer();

        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static ServiceContainer Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets the service registered for a contract.
        /// </summary>
        /// <typeparam name="TServiceContract">The contract type.</typeparam>
        /// <returns>The service, or null when none is registered.</returns>
        public TServiceContract GetService<TServiceContract>() where TServiceContract : class
        {
            object service;
            this.services.TryGetValue(typeof(TServiceContract), out service);
            return service as TServiceContract;
        }
    }
}
