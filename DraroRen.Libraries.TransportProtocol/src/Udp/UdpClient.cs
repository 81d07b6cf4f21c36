/*
 * Sends datagrams to one fixed remote host and port and raises events for datagrams that arrive,
 * all through a single Crestron UDPServer. The constructors create that server on a local address
 * and port. Start enables it and arms the first asynchronous receive, and the receive callback
 * raises OnDataReceived and then re-arms itself. Send turns data into one byte array, sends it and
 * raises OnDataSent on success. Receive injects bytes into OnDataReceived as if they had arrived,
 * and the string overloads of both encode with Encoding first. Dispose releases the UDPServer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronIO;
using Crestron.SimplSharp.CrestronSockets;
using DraroRen.Devices;

using global::Serilog;
using DraroRen.Libraries.Serilog;



namespace DraroRen.Libraries.TransportProtocol.Udp
{
    public class UdpClient : IByteStream
    {
        /// <summary>
        /// Passed to the UDPServer as its buffer size; 65535 is the largest value of the 16-bit UDP
        /// length field.
        /// </summary>
        private const int BufferSize = 65535;

        /// <summary>
        /// Destination host for every SendData call, passed on as the unparsed string.
        /// </summary>
        private readonly string _remoteAddress;

        private readonly int _remotePort;
        /// <summary>
        /// Used both when the UDPServer is created and again when Start enables it.
        /// </summary>
        private readonly IPAddress _localAddress;
        private readonly int _localPort;
        private readonly ILogger _log;

        /// <summary>
        /// One socket serves both directions: it sends to the remote endpoint and receives on the
        /// local one.
        /// </summary>
        private UDPServer _crestronClient;

        private bool _disposedValue; // To detect redundant calls

        private bool _udpCommsEnabled;
        #region Properties

        /// <summary>
        /// Fixed per instance at construction, unlike Id, which comes from the UDPServer's hash
        /// code.
        /// </summary>
        private readonly string _uuid = Guid.NewGuid().ToString();

        /// <summary>
        /// Read only by the string overloads of Send and Receive; ASCII by default.
        /// </summary>
        private Encoding _encoding = Encoding.ASCII;

        public event EventHandler<GenericEventArgs<ArraySegment<byte>>> OnDataSent;
        public event EventHandler<StringEventArgs> OnDebugInformation;
        public event EventHandler<GenericEventArgs<ArraySegment<byte>>> OnDataReceived;

        public Encoding Encoding { get => _encoding; set => _encoding = value; }
        public bool Debug { get; set; }
        public string Id => _crestronClient.GetHashCode().ToString();
        public string FriendlyName { get; set; }
        public string UUID => _uuid;
        // A datagram socket has no text streams.
        public TextReader RX => null;
        public TextReader TX => null;
        #endregion Properties

        #region Constructor/Destructor
        public UdpClient(string remoteAddress, int remotePort, string localAddress, int localPort, ILogger logger)
            : this(logger)
        {
            // Trim makes a whitespace-only address fail this check; this(logger) has already set
            // _log by the time it runs.
            if (string.IsNullOrEmpty(remoteAddress.Trim()))
                throw new ArgumentException($"{nameof(remoteAddress)} cannot be null or whitespace.", nameof(remoteAddress));
            if (string.IsNullOrEmpty(localAddress.Trim()))
                throw new ArgumentException($"{nameof(localAddress)} cannot be null or whitespace.", nameof(localAddress));
            _remoteAddress = remoteAddress;
            _remotePort = remotePort;
            _localAddress = IPAddress.Parse(localAddress);
            _localPort = localPort;
            // The socket is created here but does not receive until Start enables it.
            _crestronClient = new UDPServer(_localAddress, localPort, BufferSize);
        }
        /// <summary>
        /// Defaults to using a local address of any and a local port of the remote port.
        /// </summary>
        /// <param name="remoteAddress"></param>
        /// <param name="port"></param>
        /// <param name="logger"></param>
        public UdpClient(string remoteAddress, int port, ILogger logger)
            : this(logger)
        {
            if (string.IsNullOrEmpty(remoteAddress.Trim()))
                throw new ArgumentException($"{nameof(remoteAddress)} cannot be null or whitespace.", nameof(remoteAddress));
            _remoteAddress = remoteAddress;
            _remotePort = port;
            // Any listens on all local interfaces, and the local port equals the remote one: port
            // 5000 sends to remote:5000 and listens on 5000.
            _localAddress = IPAddress.Any;
            _localPort = port;
            _crestronClient = new UDPServer(_localAddress, port, BufferSize);
        }

        private UdpClient(ILogger logger)
        {
            // A null logger is replaced by a silent one, so every later _log call has a logger to
            // use.
            if (logger == null)
                _log = new SandboxSilentLogger();
            else
                _log = logger;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Runs once per ReceiveDataAsync call; bytesReceived marks how much of the incoming buffer
        /// belongs to this datagram.
        /// </summary>
        private void CrestronUdpClientRecieveCallback(UDPServer udpClient, int bytesReceived)
        {
            try
            {
                // Subscribers get the raw datagram, whatever Encoding is. An empty datagram raises
                // no event.
                byte[] datagram = udpClient.IncomingDataBuffer.Take(bytesReceived).ToArray();

                if (datagram.Length > 0)
                {
                    // The segment wraps the new array made by ToArray, so it shares no storage
                    // with IncomingDataBuffer.
                    OnDataReceived.Raise(this, new ArraySegment<byte>(datagram));
                }
            }
            catch (Exception exception)
            {
                // Exceptions from subscribers end here and are logged; they do not reach the
                // UDPServer.
                _log.Error(exception, "Encountered an exception in Crestron UDP client for port {udpPort} and remote address {udpAddress} RecieveDataAsync Callback.", _remotePort, _remoteAddress);
            }
            finally
            {
                // Each ReceiveDataAsync call gives one callback, so it is re-armed here, even after
                // a subscriber threw, to get the next datagram.
                _crestronClient.ReceiveDataAsync(new UDPServerReceiveCallback(CrestronUdpClientRecieveCallback));
            }
        }
        #endregion Private Methods

        #region Implementation Methods For IByteStream
        public bool Send(string data)
        {
            try
            {
                // Encoding errors and any exception from the byte overload are logged here and
                // give false.
                return Send(Encoding.GetBytes(data));
            }
            catch (Exception exception)
            {
                _log.Error(exception, "Encountered exception sending UDP datagram as string to {udpAddress}:{udpPort}", _remoteAddress, _remotePort);
                return false;
            }
        }
        /// <summary>
        /// Send a UDP datagram.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Send(IEnumerable<byte> data)
        {
            try
            {
                bool res = false;
                // Materialized once, so the array that is sent is the same one handed to
                // OnDataSent.
                byte[] b = data.ToArray();
                SocketErrorCodes e = _crestronClient.SendData(b, b.Length, _remoteAddress, _remotePort);
                // Success means SOCKET_OK or SOCKET_MODE_INVALID; any other code is logged at
                // verbose level and returns false without raising OnDataSent.
                res = (e == SocketErrorCodes.SOCKET_OK || e == SocketErrorCodes.SOCKET_MODE_INVALID);
                if (res)
                {
                    OnDataSent.Raise(this, new ArraySegment<byte>(b));
                }
                else
                {
                    _log.Verbose("Could not send UDP datagram. Crestron socket error code is {crestronSocketErrorCode}", e);
                }
                return res;
            }
            catch (SocketException exception)
            {
                _log.Error(exception, "Encountered socket exception sending UDP datagram to {udpAddress}:{udpPort}", _remoteAddress, _remotePort);
                return false;
            }
            catch (Exception exception)
            {
                _log.Error(exception, "Encountered exception sending UDP datagram to {udpAddress}:{udpPort}", _remoteAddress, _remotePort);
                return false;
            }
        }
        #endregion

        #region Implementation Methods For IByteWriter
        public void Receive(string data)
        {
            // Encodes with Encoding and goes through the byte overload, so subscribers see bytes
            // just as a real datagram would give them.
            Receive(Encoding.GetBytes(data));
        }
        /// <summary>
        /// Pushes data into the process via the data received event
        /// as if it had been received, passing a byte array.
        /// </summary>
        /// <param name="data"></param>
        public void Receive(IEnumerable<byte> data)
        {
            // Unlike the receive callback, an empty sequence here still raises OnDataReceived.
            byte[] b = data.ToArray();
            OnDataReceived.Raise(this, new ArraySegment<byte>(b));
        }
        #endregion

        #region Implementation Methods For IPort
        public void Start()
        {
            _udpCommsEnabled = true;
            // Binds with the address and port chosen at construction; the ReceiveDataAsync below
            // starts the chain that the callback keeps re-arming.
            _crestronClient.EnableUDPServer(_localAddress, _localPort);
            _crestronClient.ReceiveDataAsync(new UDPServerReceiveCallback(CrestronUdpClientRecieveCallback));


        }

        public void Stop()
        {
            _crestronClient.DisableUDPServer();
            _udpCommsEnabled = false;
        }
        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeat calls do nothing; the UDPServer is disposed only when
            // disposing is true.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _crestronClient.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector that no finalizer call is needed once the resources are
            // released.
            GC.SuppressFinalize(this);
        }
        #endregion Implementation Methods For IPort
    }
}
