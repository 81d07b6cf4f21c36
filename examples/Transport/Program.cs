/*
 * Console tool that chooses udp or tcp mode from its arguments, then sends each line read from
 * standard input until input ends. In udp mode one UdpClient feeds two listeners, a LineStream
 * that prints whole lines and a SimpleByteStreamProtocol with one action per extra argument, and
 * both are attached before Start. In tcp mode a PersistentTcpClient reports connects, disconnects
 * and received text through events, and a failed send is printed without ending the loop.
 */
using System;
using System.Linq;
using System.Text;
using DraroRen.Libraries.TransportProtocol;
using DraroRen.Libraries.TransportProtocol.Tcp;
using DraroRen.Libraries.TransportProtocol.Udp;

namespace DraroRen.Libraries.TransportProtocol.Example
{
    /// <summary>
    /// Frames messages that end in a line feed.
    /// </summary>
    internal class LineStream : DelimitedByteStream
    {
        public LineStream(IByteStream transport)
            : base(transport, "\n", null)
        {
        }
    }

    /// <summary>
    /// udp: sends each typed line as a datagram and prints the lines and keys that come back.
    /// tcp: sends each typed line to a server and prints what it answers, and each connect and disconnect.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // For example, udp host 9000 9001 on off sends to port 9000, listens on 9001 and
            // registers the keys on and off. int.Parse throws on a port that is not a number.
            if (args.Length >= 4 && args[0] == "udp")
            {
                RunUdp(args[1], int.Parse(args[2]), int.Parse(args[3]), args.Skip(4).ToArray());
                return 0;
            }

            // tcp needs exactly two arguments. Any other count or mode prints the usage line and
            // returns 1.
            if (args.Length == 2 && args[0] == "tcp")
            {
                RunTcp(args[1]);
                return 0;
            }

            Console.WriteLine("usage: udp <peer address> <peer port> <local port> [key ...] | tcp <address:port>");
            return 1;
        }

        private static void RunUdp(string peerAddress, int peerPort, int localPort, string[] keys)
        {
            var udp = new UdpClient(peerAddress, peerPort, "0.0.0.0", localPort, null);
            var lines = new LineStream(udp);
            // Only the segment's Offset..Count range is decoded, and trailing line feeds are
            // trimmed.
            lines.OnDataReceived += (sender, e) => Console.WriteLine("line: " + Encoding.UTF8.GetString(e.Data.Array, e.Data.Offset, e.Data.Count).TrimEnd('\n'));
            var protocol = new SimpleByteStreamProtocol(udp, null);
            foreach (var key in keys)
            {
                // A foreach variable is fresh on each pass, so each action prints its own key.
                protocol.AddAction(key, () => Console.WriteLine("key: " + key));
            }

            udp.Start();
            Console.WriteLine("listening on {0}, sending to {1}:{2}", localPort, peerAddress, peerPort);
            string line;
            // ReadLine gives null once standard input ends, which ends the loop and stops the
            // client.
            while ((line = Console.ReadLine()) != null)
            {
                udp.Send(line + "\n");
            }

            udp.Stop();
        }

        private static void RunTcp(string ipPort)
        {
            var client = new PersistentTcpClient(ipPort, null);
            client.OnConnected += (sender, e) => Console.WriteLine("connected " + e.IpPort);
            client.OnDisconnected += (sender, e) => Console.WriteLine("disconnected " + e.IpPort);
            // No line break is added, so the printed line breaks come only from the data the
            // server sends.
            client.OnDataReceived += (sender, e) => Console.Write("received: " + client.Encoding.GetString(e.Data.Array, e.Data.Offset, e.Data.Count));
            client.ConnectAsync();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    client.Send(line + "\n");
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                }
            }

            client.Disconnect();
            client.Dispose();
        }
    }
}
