/*
 * Holds an ip:port string and a segment of received bytes, both fixed when the args are built.
 */
using System;

namespace DraroRen.Libraries.TransportProtocol
{
    public class DataReceivedEventArgs : EventArgs
    {
        public DataReceivedEventArgs(string ipPort, ArraySegment<byte> data)
        {
            IpPort = ipPort;
            Data = data;
        }

        public string IpPort { get; }

        public ArraySegment<byte> Data { get; }
    }
}
