using System.ServiceModel;
using ProjectBase.Tools.Logging;

namespace ProjectBase.WCF
{
    /// <summary>
    /// Base of the WCF servers: owns the service host, opens it on <see cref="Start"/> and closes
    /// it on <see cref="Stop"/>.
    /// </summary>
    public class ServerBase
    {
        private ServiceHost _host;

        /// <param name="logger">The logger the server writes to.</param>
        public ServerBase(Logger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// The logger the server writes to.
        /// </summary>
        public Logger Logger { get; private set; }

        /// <summary>
        /// Sets the host that <see cref="Start"/> opens.
        /// </summary>
        protected void SetHost(ServiceHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Opens the host.
        /// </summary>
        public virtual void Start()
        {
            _host.Open();
            Logger.LogInfo("Server started: " + _host.Description.ServiceType);
        }

        /// <summary>
        /// Closes the host, or aborts it when it cannot close.
        /// </summary>
        public virtual void Stop()
        {
            if (_host == null)
            {
                return;
            }
            try
            {
                _host.Close();
            }
            catch (CommunicationException)
            {
                _host.Abort();
            }
            Logger.LogInfo("Server stopped: " + _host.Description.ServiceType);
            _host = null;
        }
    }
}
