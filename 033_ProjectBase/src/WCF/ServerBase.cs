using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using ProjectBase.Tools.Logging;

namespace ProjectBase.WCF
{
    /// <summary>
    /// This class provides a WCF server base for singleton based WCF Server.
    /// </summary>
    /// <typeparam name="T">Type of the service hosted by the service.</typeparam>
    public class ServerBase<T> : ServerBase
        where T : class
    {
        //The service instance hosted by this class.
        private T _service;

        //The base address the server will be exposed to.
        private readonly Uri[] _baseAddresses;

        /// <summary>
        /// Constructor for the ServerBase class.
        /// </summary>
        /// <param name="logger">The logger to log message the same way that the WCF Server.</param>
        /// <param name="serviceInstance">
        /// The service instance the host will serve. This instance should be configured as a singleton.
        /// </param>
        /// <param name="baseAddresses">The base address the server will be exposed to.</param>
        public ServerBase(Logger logger, T serviceInstance, params Uri[] baseAddresses)
            : base(logger)
        {
            // A null instance is rejected before any host is built.
            if (serviceInstance == null)
            {
                throw new ArgumentNullException("serviceInstance");
            }
            _service = serviceInstance;
            // May be null when the two-argument constructor is used, which passes null for the
            // params array.
            _baseAddresses = baseAddresses;

            // With no base addresses, the host relies on addresses from configuration.
            ServiceHost host = null;

            //Instanciate the host, depending if we've got some base address.
            if (_baseAddresses != null)
            {
                host = new ServiceHost(_service, _baseAddresses);
            }
            else
            {
                host = new ServiceHost(_service);
            }

            //Set the endpoint of the server.
            if (host.Description.Endpoints.Count == 0)
            {
                // Default endpoints are added only when configuration declares none, and they are
                // derived from the base addresses. Called through reflection: Mono has no
                // AddDefaultEndpoints (it adds its default endpoint itself when the host opens).
                typeof(ServiceHostBase).GetMethod("AddDefaultEndpoints")?.Invoke(host, null);
            }

            // The host is built first so the behavior inspected is the one WCF resolved from the
            // service type. A missing attribute and any mode other than Single are both rejected.
            var behavior = host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
            if (behavior == null ||
                behavior.InstanceContextMode != InstanceContextMode.Single)
            {
                string mes = string.Format("Instanciation of host with a service of type '{0}': The behavior of the service instance is not set to InstanceContextMode.Single.", typeof(T));
                Logger.LogError(mes);
                throw new InvalidOperationException(mes);
            }
            // Reached only after the singleton check has passed.
            SetHost(host);
        }

        /// <summary>
        /// Constructor for the ServerBase class.
        /// </summary>
        /// <param name="logger">The logger to log message the same way that the WCF Server.</param>
        /// <param name="serviceInstance">
        /// The service instance the host will serve. This instance should be configured as a singleton.
        /// </param>
        public ServerBase(Logger logger, T serviceInstance)
            : this(logger, serviceInstance, null)
        {
        }

        /// <summary>
        /// Stop the current.
        /// </summary>
        public override void Stop()
        {
            // The base stop runs before the instance is disposed. The instance is disposed only if
            // it implements IDisposable.
            base.Stop();
            var disposeService = _service as IDisposable;
            if (disposeService != null)
            {
                disposeService.Dispose();
            }
            // After Stop, Service returns null.
            _service = default(T);
        }

        /// <summary>
        /// Gets the service managed by this host.
        /// </summary>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComInvisibleTypes")]
        public T Service
        {
            get { return _service; }
        }
    }
}
