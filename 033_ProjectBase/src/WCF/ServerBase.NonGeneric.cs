using System;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.Threading;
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
            // Mono's ServiceHost.Open leaves a transaction of its own ambient on the opening thread
            // (and Close completes it without ending it): database connections, or any read of
            // Transaction.Current, later made on that thread would fail. The host is opened on a
            // thread of its own.
            Exception error = null;
            var opener = new Thread(() =>
            {
                try
                {
                    _host.Open();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            opener.Start();
            opener.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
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
