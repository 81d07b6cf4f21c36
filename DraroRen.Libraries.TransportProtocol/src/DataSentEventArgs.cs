/*
 * Holds an ip:port string and a count of bytes sent, both fixed when the args are built.
 */
using System;

namespace DraroRen.Libraries.TransportProtocol
{
    public class DataSentEventArgs : EventArgs
    {
        public DataSentEventArgs(string ipPort, long bytesSent)
        {
            IpPort = ipPort;
            BytesSent = bytesSent;
        }

        public string IpPort { get; }

        public long BytesSent { get; }
    }
}
