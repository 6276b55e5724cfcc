using System;

namespace ProjectBase.WMIEvent
{
    /// <summary>
    /// EventArgs associated to a DB mirror event.
    /// </summary>
    public class MirrorEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the source server of the mirror event.
        /// The server exposing the event.
        /// </summary>
        public ServerInformation OriginatingServer { get; private set; }

        /// <summary>
        /// Gets the new principal processing the events. 
        /// </summary>
        public ServerInformation NewPrincipal { get; private set; }

        /// <summary>
        /// Gets the inner mirror event.
        /// </summary>
        public MirrorEvent MirrorEvent { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="originatingServer">
        /// The source server of the mirror event.
        /// The server exposing the event.
        /// </param>
        /// <param name="newPrincipal">
        /// The new principal processing the events. 
        /// </param>
        /// <param name="mirrorEvent">
        /// The inner mirror event.
        /// </param>
        public MirrorEventArgs(ServerInformation originatingServer, ServerInformation newPrincipal, MirrorEvent mirrorEvent)
        {
            // Values are stored as given, with no null checks.
            OriginatingServer = originatingServer;
            // MirrorMonitor passes the same object here and as the originating server.
            NewPrincipal = newPrincipal;
            MirrorEvent = mirrorEvent;
        }
    }
}
