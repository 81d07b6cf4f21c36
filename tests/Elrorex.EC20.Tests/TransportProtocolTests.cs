/*
 * Exercises the DraroRen transport library directly: DelimitedByteStream framing,
 * SimpleByteStreamProtocol key matching, UDP round trips and the reconnecting PersistentTcpClient.
 * The framing and key tests never start a socket. They push text into a UdpClient through Receive,
 * so subscribers see it as received data. The network tests bind loopback ports chosen by the OS
 * and wait on BlockingCollection with 5-second timeouts, so a missing event fails the test instead
 * of hanging it.
 */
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
        /// <summary>
        /// Minimal subclass that lets the test build a DelimitedByteStream with chosen start and
        /// end delimiters.
        /// </summary>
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
            // With an empty start, each end delimiter closes a message, even with two messages in
            // one chunk.
            Assert.Equal(new[] { "AB\n", "CD\n", "EF\n" }, Frame(string.Empty, "\n", "AB\n", "CD\nEF\n"));
            // A "\r\n" split across chunks still counts as one end delimiter.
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

            // "PWR ON" completes partway through the second chunk and "OK" across the second and
            // third, so a key fires when its last byte arrives. After RemoveAction, "OK" fires
            // nothing.
            transport.Receive("xxPWR");
            transport.Receive(" ONyyO");
            transport.Receive("K");
            protocol.RemoveAction("OK");
            transport.Receive("OK");

            Assert.Equal(new[] { "PWR ON", "OK" }, fired);
        }

        /// <summary>
        /// Binds port 0 to get a free port and releases it on dispose, so the number is free to
        /// reuse.
        /// </summary>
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
            // Each call releases its socket, so the same port can come back; the loop keeps the
            // two ports distinct.
            int portA = FreeUdpPort(), portB;
            do
            {
                portB = FreeUdpPort();
            }
            while (portB == portA);
            // The two ports are given crossed, so each client targets the port the other uses.
            var a = new UdpClient("127.0.0.1", portB, "127.0.0.1", portA, null);
            var b = new UdpClient("127.0.0.1", portA, "127.0.0.1", portB, null);
            var received = new BlockingCollection<byte[]>();
            b.OnDataReceived += (sender, e) => received.Add(e.Data.ToArray());
            // This subscriber throws, and the next datagram must still arrive, so the receive path
            // has to survive a handler's exception.
            b.OnDataReceived += (sender, e) => throw new InvalidOperationException("a subscriber's fault");
            a.Start();
            b.Start();

            // Bytes above 0x7F must arrive unchanged through the byte overload.
            Assert.True(a.Send(new byte[] { 0x63, 0xE9, 0xFF }));
            Assert.True(received.TryTake(out var datagram, 5000));
            Assert.Equal(new byte[] { 0x63, 0xE9, 0xFF }, datagram);
            Assert.True(a.Send("ping"));
            Assert.True(received.TryTake(out datagram, 5000), "no datagram after a subscriber threw");
            Assert.Equal("ping", Encoding.ASCII.GetString(datagram));

            a.Stop();
            b.Stop();
            // After Stop, Send returns false instead of sending.
            Assert.False(a.Send("late"));
        }

        [Fact]
        public void PersistentTcpClientReconnectsUntilDisconnectedAndDropsASilentLink()
        {
            var listener = new TcpListener(Dns.GetHostAddresses("localhost")[0], 0);
            listener.Start();
            var events = new BlockingCollection<string>();
            var client = new PersistentTcpClient("localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port, null);
            client.OnConnected += (sender, e) => events.Add("connected");
            client.OnDisconnected += (sender, e) => events.Add("disconnected");
            client.OnDataReceived += (sender, e) => events.Add("data " + Encoding.UTF8.GetString(e.Data.ToArray()));
            // Returns "nothing" after 5 seconds, so a missing event fails an equality check with a
            // readable value.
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
            // Loops because one stream Read may return fewer bytes than requested.
            byte[] Read(int count)
            {
                var sent = new byte[count];
                for (var read = 0; read < count;)
                {
                    read += server.GetStream().Read(sent, read, count - read);
                }

                return sent;
            }

            // Rewound to 0 so Send reads the stream from its start.
            Crestron.SimplSharp.CrestronIO.Stream Text(string text)
            {
                var stream = new Crestron.SimplSharp.CrestronIO.MemoryStream();
                stream.Write(Encoding.UTF8.GetBytes(text));
                stream.Position = 0;
                return stream;
            }

            client.Send("one");
            client.SendAsync("two");
            // A count of 5 with only "abc" must still return, sending just "abc". A count of 2
            // sends only "xy", so 11 bytes arrive, in call order.
            Assert.True(System.Threading.Tasks.Task.Run(() => client.Send(5, Text("abc"))).Wait(5000),
                "a stream shorter than its length hangs the send");
            client.Send(2, Text("xyzw"));
            Assert.Equal("onetwoabcxy", Encoding.UTF8.GetString(Read(11)));
            // A 16 MiB pattern repeating every 251 bytes makes dropped or reordered data show up
            // as a mismatch.
            var large = Enumerable.Range(0, 16 << 20).Select(i => (byte)(i % 251)).ToArray();
            client.SendAsync(large);
            Assert.Equal(large, Read(large.Length));
            server.GetStream().Write(Encoding.UTF8.GetBytes("hi"));
            Assert.Equal("data hi", Next());

            // Closing the server side raises disconnected, and the client then reconnects on its
            // own.
            server.Close();
            Assert.Equal("disconnected", Next());
            Accept();
            Assert.Equal("connected", Next());

            // The server sends nothing, so with a 300 ms interval the link is dropped as silent.
            // After monitoring stops, the client reconnects.
            client.StartConnectionMonitoring(TimeSpan.FromMilliseconds(300));
            Assert.Equal("disconnected", Next());
            client.StopConnectionMonitoring();
            Accept();
            Assert.Equal("connected", Next());

            client.Disconnect();
            Assert.Equal("disconnected", Next());
            // One second with no pending connection shows that Disconnect stops reconnecting.
            System.Threading.Thread.Sleep(1000);
            Assert.False(listener.Pending());
            client.Dispose();
            listener.Stop();
        }
    }
}
