using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DraroRen.Libraries.TransportProtocol;
using DraroRen.Libraries.TransportProtocol.Tcp;
using Xunit;
using UdpClient = DraroRen.Libraries.TransportProtocol.Udp.UdpClient;

namespace Elrorex.EC20.Tests
{
    public class TransportProtocolTests
    {
        private class Framer : DelimitedByteStream
        {
            public Framer(IByteStream transport, string start, string end)
                : base(transport, start, end, null)
            {
            }
        }

        /// <summary>
        /// Feeds the chunks through a transport that is never started, as if they had been received.
        /// </summary>
        private static List<string> Frame(string start, string end, params string[] chunks)
        {
            var transport = new UdpClient("127.0.0.1", 9, null);
            var messages = new List<string>();
            new Framer(transport, start, end).OnDataReceived += (sender, e) => messages.Add(Encoding.UTF8.GetString(e.Data.ToArray()));
            foreach (var chunk in chunks)
            {
                transport.Receive(chunk);
            }

            return messages;
        }

        [Fact]
        public void DelimitedByteStreamRaisesEachMessageOnceWholeWithItsDelimiters()
        {
            Assert.Equal(new[] { "\u0002AB\u0003", "\u0002CD\u0003", "\u0002EF\u0003", "\u0002GH\u0003" },
                Frame("\u0002", "\u0003", "\u0002AB\u0003", "zz\u0003junk\u0002", "CD\u0003\u0002EF\u0003\u0002G", "H\u0003"));
            Assert.Equal(new[] { "AB\n", "CD\n", "EF\n" }, Frame(string.Empty, "\n", "AB\n", "CD\nEF\n"));
            Assert.Equal(new[] { "AB\r\n", "CD\r\n" }, Frame(string.Empty, "\r\n", "AB\r", "\nCD\r\n"));
        }

        [Fact]
        public void SimpleByteStreamProtocolFiresTheKeyTheStreamEndsWithAcrossChunks()
        {
            var transport = new UdpClient("127.0.0.1", 9, null);
            var fired = new List<string>();
            var protocol = new SimpleByteStreamProtocol(transport, null);
            protocol.AddAction("PWR ON", () => fired.Add("PWR ON"));
            protocol.AddAction("OK", () => fired.Add("OK"));

            transport.Receive("xxPWR");
            transport.Receive(" ONyyO");
            transport.Receive("K");
            protocol.RemoveAction("OK");
            transport.Receive("OK");

            Assert.Equal(new[] { "PWR ON", "OK" }, fired);
        }

        private static int FreeUdpPort()
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

        [Fact]
        public void UdpClientSendsAndReceivesDatagramsUntilStopped()
        {
            int portA = FreeUdpPort(), portB;
            do
            {
                portB = FreeUdpPort();
            }
            while (portB == portA);
            var a = new UdpClient("127.0.0.1", portB, "127.0.0.1", portA, null);
            var b = new UdpClient("127.0.0.1", portA, "127.0.0.1", portB, null);
            var received = new BlockingCollection<string>();
            b.OnDataReceived += (sender, e) => received.Add(Encoding.ASCII.GetString(e.Data.ToArray()));
            a.Start();
            b.Start();

            Assert.True(a.Send("ping"));
            Assert.True(received.TryTake(out var datagram, 5000));
            Assert.Equal("ping", datagram);

            a.Stop();
            b.Stop();
            Assert.False(a.Send("late"));
        }

        [Fact]
        public void PersistentTcpClientReconnectsUntilDisconnectedAndDropsASilentLink()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var events = new BlockingCollection<string>();
            var client = new PersistentTcpClient("127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port, null);
            client.OnConnected += (sender, e) => events.Add("connected");
            client.OnDisconnected += (sender, e) => events.Add("disconnected");
            client.OnDataReceived += (sender, e) => events.Add("data " + Encoding.UTF8.GetString(e.Data.ToArray()));
            string Next() => events.TryTake(out var item, 5000) ? item : "nothing";
            TcpClient Accept()
            {
                var accept = listener.AcceptTcpClientAsync();
                Assert.True(accept.Wait(5000), "the client did not connect");
                return accept.Result;
            }

            client.ConnectAsync();
            var server = Accept();
            Assert.Equal("connected", Next());
            client.Send("one");
            client.SendAsync("two");
            var sent = new byte[6];
            for (var read = 0; read < sent.Length;)
            {
                read += server.GetStream().Read(sent, read, sent.Length - read);
            }

            Assert.Equal("onetwo", Encoding.UTF8.GetString(sent));
            server.GetStream().Write(Encoding.UTF8.GetBytes("hi"));
            Assert.Equal("data hi", Next());

            server.Close();
            Assert.Equal("disconnected", Next());
            Accept();
            Assert.Equal("connected", Next());

            client.StartConnectionMonitoring(TimeSpan.FromMilliseconds(300));
            Assert.Equal("disconnected", Next());
            client.StopConnectionMonitoring();
            Accept();
            Assert.Equal("connected", Next());

            client.Disconnect();
            Assert.Equal("disconnected", Next());
            System.Threading.Thread.Sleep(1000);
            Assert.False(listener.Pending());
            client.Dispose();
            listener.Stop();
        }
    }
}
