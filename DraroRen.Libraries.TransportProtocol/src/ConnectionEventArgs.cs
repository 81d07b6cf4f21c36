using System;

namespace DraroRen.Libraries.TransportProtocol
{
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(string ipPort)
            : this(ipPort, DisconnectReason.None)
        {
        }

        public ConnectionEventArgs(string ipPort, DisconnectReason reason)
        {
            IpPort = ipPort;
            Reason = reason;
        }

        /// <summary>
        /// The server's ip:port.
        /// </summary>
        public string IpPort { get; }

        /// <summary>
        /// Why the link was dropped; None for a connect.
        /// </summary>
        public DisconnectReason Reason { get; }
    }
}
