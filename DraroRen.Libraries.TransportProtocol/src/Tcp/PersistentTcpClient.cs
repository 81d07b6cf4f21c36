/*
 * Keeps a TCP connection to one server open through the Crestron sandbox TCPClient. Connect
 * retries in a loop until the socket reports connected, and a fresh attempt starts whenever the
 * status drops while a reconnect is still wanted. _connectLock lets only one connect loop run at a
 * time, and each pass discards the previous TCPClient and builds a new one. Once connected,
 * OnDataRecievedHandler copies each received block into an event and arms the next asynchronous
 * receive, while TcpClientSocketStatusChanged raises connect or disconnect events only when the
 * state actually changes. Sends read the caller's stream in 64 KiB chunks under _sendLock, and an
 * optional one-shot timer drops the link when nothing is received within an idle period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronIO;
using Crestron.SimplSharp.Cryptography.X509Certificates;
using Crestron.SimplSharp.CrestronSockets;
using ILogger = Serilog.ILogger;
using SocketStatus = Crestron.SimplSharp.CrestronSockets.SocketStatus;

namespace DraroRen.Libraries.TransportProtocol.Tcp
{
    /// <summary>
    /// Provides a client to connect to a remote server to send and receive data. Will attempt to reconnect to the remote server when disconnected.
    /// </summary>
    public class PersistentTcpClient : IDisposable
    {
        /// <summary>
        /// Read only by the string overloads of Send and SendAsync; changing it affects later calls
        /// only.
        /// </summary>
        private Encoding _encoding = Encoding.UTF8;
        /// <summary>
        /// Held for the whole of a connect loop; Connect and the status handler take it with
        /// TryEnter, so a second caller returns at once instead of waiting behind a running loop.
        /// </summary>
        private readonly CCriticalSection _connectLock = new CCriticalSection();
        /// <summary>
        /// Serializes SendInternal and SendInternalAsync so the chunks of two concurrent sends do
        /// not interleave on the socket.
        /// </summary>
        private readonly CCriticalSection _sendLock = new CCriticalSection();
        /// <summary>
        /// Runs from construction until Dispose, lowering _tcpSocketResourcesExceptionCount by one
        /// on each tick and never below zero.
        /// </summary>
        private readonly CTimer _tcpSocketExceptionCountDecay;
        /// <summary>
        /// Set once in the constructor from the DNS lookup; its string form then replaces
        /// _serverIp.
        /// </summary>
        private readonly IPAddress _ipAddress = null;

        private ILogger _log;

        private TcpKeepaliveSettings _keepalive = new TcpKeepaliveSettings();
        private string _serverIp = null;
        private int _serverPort = 0;
        /// <summary>
        /// Replaced on every pass of the connect loop; Connected reports false while it is still
        /// null before the first attempt.
        /// </summary>
        private TCPClient _client = null;
        private bool _ssl = false;
        private string _pfxCertFilename = null;
        private string _pfxPassword = null;
        private X509Certificate2 _sslCert = null;
        private X509Certificate2Collection _sslCertCollection = null;
        /// <summary>
        /// One-shot timer: its due time is the idle period and its period is Infinite, so it fires
        /// once unless received data pushes the due time back.
        /// </summary>
        private CTimer _halfOpenDetection;
        /// <summary>
        /// Idle period in milliseconds; Timeout.Infinite (-1) while monitoring is off.
        /// </summary>
        private long _halfOpenDetectionTime = -1;
        private DateTime _lastActivity = DateTime.Now;
        private bool _monitorConnectionForHalfOpen;
        private bool _isTimeout = false;
        /// <summary>
        /// Raised by AdjustTcpExceptionCountAndDelay up to a cap of 60 and lowered by the decay
        /// timer down to 0.
        /// </summary>
        private int _tcpSocketResourcesExceptionCount;

        private bool _disposedValue = false;

        /// <summary>
        /// Set true by Connect and false by Disconnect and Dispose; the connect loop checks it
        /// before and after each attempt, and the status handler checks it before starting a
        /// reconnect.
        /// </summary>
        private bool _wantToReconnect;
        /// <summary>
        /// Last state reported to listeners; it starts false, so the first successful connection
        /// raises OnConnected, and later status changes that leave the state unchanged raise
        /// nothing.
        /// </summary>
        private bool _lastRaisedConnectStatus;

        /// <summary>
        /// These private events back the public On... accessors below.
        /// </summary>
        private event EventHandler<ConnectionEventArgs> ConnectedEvent;
        private event EventHandler<ConnectionEventArgs> DisconnectedEvent;
        private event EventHandler<DataReceivedEventArgs> DataReceivedEvent;
        private event EventHandler<DataSentEventArgs> DataSentEvent;

        public PersistentTcpClient(string ipPort, ILogger logger)
            : this(ipPort, false, null, null, logger)
        {
        }

        /// <summary>
        /// Parses the "host:port" string, resolves the host once, starts the decay timer and
        /// creates the idle timer stopped. Blank input, a string ParseIpPort rejects, a negative
        /// port or a blank host each throw ArgumentException.
        /// </summary>
        private PersistentTcpClient(string ipPort, bool ssl, string pfxCertFilename, string pfxPassword, ILogger logger)
        {
            // A null logger is swapped for a silent one so every later _log call can run without a
            // null check.
            if (logger == null)
            {
                _log = new DraroRen.Libraries.Serilog.SandboxSilentLogger();
            }
            else
            {
                _log = logger;
            }

            if (string.IsNullOrEmpty(ipPort.Trim())) throw new ArgumentException("The ip and port string specified cannot be null, empty or whitespace.", nameof(ipPort));

            if (!TransportProtocolHelpers.ParseIpPort(ipPort, out _serverIp, out _serverPort))
                throw new ArgumentException("The IP and port string specified must be in the correct format",
                    nameof(ipPort));

            // Port 0 passes this check.
            if (_serverPort < 0) throw new ArgumentException("Port must be zero or greater.");

            if (string.IsNullOrEmpty(_serverIp.Trim())) throw new ArgumentException("Server IP or hostname must not be null, empty, or whitespace.");

            // A host name is looked up once here; an address literal stays as it is.
            _ipAddress = Dns.GetHostEntry(_serverIp).AddressList[0];
            if (_ipAddress != null)
            {
                // From here on the address is kept in text form, which feeds ServerIpPort, the
                // IPAddress.Parse in LocalEndpoint and the TCPClient address set in Connect.
                _serverIp = _ipAddress.ToString();
            }

            _ssl = ssl;
            _pfxCertFilename = pfxCertFilename;
            _pfxPassword = pfxPassword;

            // A due time of 0 and a period of 10000 ms make the decay run at once and then every
            // 10 seconds.
            _tcpSocketExceptionCountDecay = new CTimer(DecaySocketExceptionCount, new object(), 0, 10000);
            // Both times are Infinite, so the timer stays idle until StartConnectionMonitoring or
            // received data resets it.
            _halfOpenDetection = new CTimer(HandleConnectionIsHalfOpen, new object(), Timeout.Infinite,
                Timeout.Infinite);
        }

        /// <summary>
        /// Event indicating the client connected to the server.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> OnConnected
        {
            add => ConnectedEvent += value;
            remove => ConnectedEvent -= value;
        }

        /// <summary>
        /// Event indicating the client disconnected from the server.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> OnDisconnected
        {
            add => DisconnectedEvent += value;
            remove => DisconnectedEvent -= value;
        }

        /// <summary>
        /// Event containing information about a data receive event.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> OnDataReceived
        {
            add => DataReceivedEvent += value;
            remove => DataReceivedEvent -= value;
        }

        /// <summary>
        /// Event containing information about a data send event.
        /// </summary>
        public event EventHandler<DataSentEventArgs> OnDataSent
        {
            add => DataSentEvent += value;
            remove => DataSentEvent -= value;
        }

        /// <summary>
        /// Determines if the client is currently connected to the server.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (_client == null) return false;
                // Only SOCKET_STATUS_CONNECTED counts as connected; a status outside the listed
                // values throws ArgumentOutOfRangeException instead of returning false.
                switch (_client.ClientStatus)
                {
                    case SocketStatus.SOCKET_STATUS_NO_CONNECT:
                        return false;
                    case SocketStatus.SOCKET_STATUS_WAITING:
                        return false;
                    case SocketStatus.SOCKET_STATUS_CONNECTED:
                        return true;
                    case SocketStatus.SOCKET_STATUS_CONNECT_FAILED:
                        return false;
                    case SocketStatus.SOCKET_STATUS_BROKEN_REMOTELY:
                        return false;
                    case SocketStatus.SOCKET_STATUS_BROKEN_LOCALLY:
                        return false;
                    case SocketStatus.SOCKET_STATUS_DNS_LOOKUP:
                        return false;
                    case SocketStatus.SOCKET_STATUS_DNS_FAILED:
                        return false;
                    case SocketStatus.SOCKET_STATUS_DNS_RESOLVED:
                        return false;
                    case SocketStatus.SOCKET_STATUS_LINK_LOST:
                        return false;
                    case SocketStatus.SOCKET_STATUS_SOCKET_NOT_EXIST:
                        return false;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Returns the IP and port information of the remote server when connected.
        /// </summary>
        public IPEndPoint LocalEndpoint => Connected ? new IPEndPoint(IPAddress.Parse(_serverIp), _serverPort) : null;

        /// <summary>
        /// The character encoding to use when sending or receiving string data. Default is UTF8.  Not used unless using methods with string data.
        /// </summary>
        public Encoding Encoding
        {
            get => _encoding;
            set => _encoding = value;
        }

        /// <summary>
        /// Returns the IP and port information for the remote system. 
        /// </summary>
        public string ServerIpPort => $"{_serverIp}:{_serverPort}";

        /// <summary>
        /// Start monitoring the connection for half-open connections. Optional, only use if required. Expensive.
        /// </summary>
        /// <param name="idlePeriod">The time period where if no data is received the connection is considered dead and subsequently dropped.</param>
        public PersistentTcpClient StartConnectionMonitoring(TimeSpan idlePeriod)
        {
            // For example, TimeSpan.FromSeconds(30) stores 30000; any fraction of a millisecond is
            // dropped by the cast.
            _halfOpenDetectionTime = (long)idlePeriod.TotalMilliseconds;
            _monitorConnectionForHalfOpen = true;

            // When not yet connected, only the settings are stored; the connect loop calls this
            // method again once the link is up, and that call arms the timer.
            if (Connected)
            {
                _halfOpenDetection.Reset(_halfOpenDetectionTime, Timeout.Infinite);
            }

            return this;
        }

        /// <summary>
        /// Stop monitoring for half-open connections. Optional, only use if required. Expensive.
        /// </summary>
        public PersistentTcpClient StopConnectionMonitoring()
        {
            _halfOpenDetectionTime = Timeout.Infinite;
            _monitorConnectionForHalfOpen = false;
            // Stopping the timer here means a pending idle check cannot disconnect after
            // monitoring is turned off.
            _halfOpenDetection.Reset(Timeout.Infinite, Timeout.Infinite);

            return this;
        }

        /// <summary>
        /// Tear down the client and free resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region Methods-Public

        /// <summary>
        /// Connect to the remote server.
        /// </summary>
        public void Connect()
        {
            if (_disposedValue) throw new ObjectDisposedException(GetType().FullName);

            Connect(5000);
        }

        /// <summary>
        /// Connect to the remote server.
        /// </summary>
        public void Connect(int timeoutInMs)
        {
            // Set before the disposed and lock checks, so even a call that returns early because
            // another attempt holds the lock still re-enables automatic reconnection.
            _wantToReconnect = true;
            if (_disposedValue) throw new ObjectDisposedException(GetType().FullName);

            if (Connected)
            {
                _log.Verbose("An attempt to connect was made when already connected.");
                return;
            }

            // A second concurrent caller returns without waiting; the running loop owns the
            // connection attempt.
            if (!_connectLock.TryEnter())
            {
                _log.Verbose("An attempt to connect was made when already attempting to connect. Letting current attempt continue.");
                return;
            }

            _log.Verbose("Initializing client.");
            _log.Information("Starting connection to {ServerIpPort}", ServerIpPort);

            var connectionRetryCount = 0;

            // The loop leaves only once connected or once _wantToReconnect turns false; until then
            // it blocks the calling thread, sleeping between passes.
            while (true)
            {
                // Catches a connection that completed between passes, for example during the
                // sleep, and finishes setup without building a new client.
                if (Connected)
                {
                    if (_monitorConnectionForHalfOpen)
                    {
                        StartConnectionMonitoring(TimeSpan.FromMilliseconds(_halfOpenDetectionTime));
                    }

                    _client.ReceiveDataAsync(OnDataRecievedHandler);
                    _log.Information("Connected to {ipAddress}:{port}", _serverIp, _serverPort);
                    _connectLock.Leave();
                    break;
                }

                // A Disconnect or Dispose during the sleep ends up here; the lock is released so a
                // later Connect can start a new loop.
                if (!_wantToReconnect)
                {
                    _log.Verbose("Abandoning current connection attempt");
                    _client.DisconnectFromServer();
                    _halfOpenDetection.Reset(Timeout.Infinite, Timeout.Infinite);
                    _connectLock.Leave();
                    return;
                }

                // Wait before the next pass: 3 s after a plain failed attempt, 5 s after a
                // SocketException and 30 s after any other exception.
                var loopTimeToWait = TimeSpan.FromSeconds(3);
                if (connectionRetryCount > 0)
                {
                    _log.Information("Attempting connection to {ipAddress}:{port}, ({connectionRetryCount} retries)", _serverIp, _serverPort, connectionRetryCount);
                }
                else
                {
                    _log.Information("Attempting connection to {ipAddress}:{port}.", _serverIp, _serverPort);
                }

                try
                {
                    // Each pass starts with a new TCPClient, and the previous one is disposed
                    // first so only one instance is in use.
                    if (_client != null)
                    {
                        _client.Dispose();
                    }

                    _client = new TCPClient
                    {
                        AddressClientConnectedTo = _serverIp,
                        PortNumber = _serverPort,
                        SocketSendOrReceiveTimeOutInMs = 0
                    };
                    // Removing before adding keeps the handler attached exactly once to this
                    // client.
                    _client.SocketStatusChange -= TcpClientSocketStatusChanged;
                    _client.SocketStatusChange += TcpClientSocketStatusChanged;

                    // The returned code is not used; success is judged by the Connected check that
                    // follows.
                    var connectResult = _client.ConnectToServer();

                    // Disconnect may have been called while ConnectToServer was running; the new
                    // client is dropped and the loop ends.
                    if (!_wantToReconnect)
                    {
                        _log.Verbose("Abandoning current connection attempt");
                        _halfOpenDetection.Reset(Timeout.Infinite, Timeout.Infinite);
                        _client.DisconnectFromServer();
                        _connectLock.Leave();
                        break;
                    }

                    if (Connected)
                    {
                        if (_monitorConnectionForHalfOpen)
                        {
                            StartConnectionMonitoring(TimeSpan.FromMilliseconds(_halfOpenDetectionTime));
                        }

                        // Arms the first receive; OnDataRecievedHandler re-arms every later one. A
                        // result other than pending is only logged.
                        var initialReceiveResult = _client.ReceiveDataAsync(OnDataRecievedHandler);
                        _log.Information("Connected to {ipAddress}:{port}", _serverIp, _serverPort);
                        // The lock is released before leaving the loop, and every exit path out of
                        // the loop releases it exactly once.
                        _connectLock.Leave();

                        if (initialReceiveResult != SocketErrorCodes.SOCKET_OPERATION_PENDING)
                        {
                            _log.Verbose("Initial receive data result abnormal: {result}", initialReceiveResult);
                        }

                        break;
                    }

                    _log.Verbose("Did not connect: socket status is {socketStatus}", _client.ClientStatus);
                }
                catch (SocketException ex)
                {
                    loopTimeToWait = TimeSpan.FromSeconds(5);
                    _log.Verbose(ex, "Socket exception during connect");
                }
                catch (Exception ex)
                {
                    _log.Error(ex, "Failed connecting to {ipAddress}:{port}, encountered unexpected exception. Trying again in 30 seconds.", _serverIp, _serverPort);
                    loopTimeToWait = TimeSpan.FromSeconds(30);
                }
                finally
                {
                    // Counts every pass, including those that threw, so the retry number in the
                    // log keeps rising.
                    connectionRetryCount++;
                }

                CrestronEnvironment.Sleep((int)loopTimeToWait.TotalMilliseconds);
            }

            _log.Verbose("Breaking out of loop, connect is done");
        }

        /// <summary>
        /// Connect to the remote endpoint asynchronously.
        /// </summary>
        public void ConnectAsync()
        {
            // Runs the blocking retry loop on a pool thread so the caller returns at once;
            // exceptions such as ObjectDisposedException surface on that thread, not the caller's.
            CrestronInvoke.BeginInvoke((unused) =>
            {
                Connect();
            });
        }

        /// <summary>
        /// Disconnect from the remote server.
        /// </summary>
        public void Disconnect()
        {
            // Cleared before the other checks, so even when already disconnected this stops a
            // running connect loop at its next check and stops the status handler from
            // reconnecting.
            _wantToReconnect = false;
            if (_disposedValue) throw new ObjectDisposedException(GetType().FullName);

            // Stopping the idle timer first keeps it from disconnecting again after this explicit
            // disconnect.
            _halfOpenDetection.Reset(Timeout.Infinite, Timeout.Infinite);

            if (!Connected)
            {
                _log.Verbose("Call to Disconnect() when already disconnected");
                return;
            }

            _log.Debug("Disconnecting from {ServerIpPort}.", $"{_serverIp}:{_serverPort}");

            if (_client != null)
            {
                _client.DisconnectFromServer();
                // The client is disposed here; the next Connect builds a new one.
                _client.Dispose();
            }
        }

        /// <summary>
        /// Disconnect from the remote server asynchronously.
        /// </summary>
        public void DisconnectAsync()
        {
            CrestronInvoke.BeginInvoke((unused) =>
            {
                Disconnect();
            });
        }

        /// <summary>
        /// Send data to the remote server when connected.
        /// </summary>
        /// <param name="data">String containing the data to send.</param>
        public void Send(string data)
        {
            if (_disposedValue) throw new ObjectDisposedException(GetType().FullName);
            // An empty string is rejected with ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(data)) throw new ArgumentNullException(nameof(data));
            // The string is turned into bytes with the Encoding property, UTF8 unless changed.
            Send(Encoding.GetBytes(data));
        }
         
        /// <summary>
        /// Send data to the remote server when connected.
        /// </summary>
        /// <param name="data">Byte array containing the data to send.</param>
        public void Send(byte[] data)
        {
            if (_disposedValue) throw new ObjectDisposedException(GetType().FullName);
            if (data == null || data.Length < 1) throw new ArgumentNullException(nameof(data));

            // The bytes are copied into a memory stream and rewound so the stream overload reads
            // them from position 0.
            using (var ms = new MemoryStream())
            {
                ms.Write(data, 0, data.Length);
                ms.Seek(0, SeekOrigin.Begin);
                Send(data.Length, ms);
            }
        }

        /// <summary>
        /// Send data to the remote server when connected.
        /// </summary>
        /// <param name="contentLength">Number of bytes to send.</param>
        /// <param name="stream">Stream containing the data to send.</param>
        public void Send(long contentLength, Stream stream)
        {
            if (_disposedValue) throw new ObjectDisposedException(GetType().FullName);
            // A length of zero or less returns silently, before the null and connection checks, so
            // Send(0, null) does nothing.
            if (contentLength < 1) return;
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            if (!stream.CanRead) throw new InvalidOperationException("Cannot read from supplied stream.");
            // Throws instead of queuing, so nothing is sent while the connect loop is still
            // retrying.
            if (!Connected) throw new IOException("Not connected to the server; use Connect() first.");

            SendInternal(contentLength, stream);
        }

        /// <summary>
        /// Send data to the remote server asynchronously.
        /// </summary>
        /// <param name="data">String containing the data to send.</param>
        public void SendAsync(string data)
        {
            if (_disposedValue) throw new ObjectDisposedException(GetType().FullName);
            if (string.IsNullOrEmpty(data)) throw new ArgumentNullException(nameof(data));
            SendAsync(Encoding.GetBytes(data));
        }
        
        /// <summary>
        /// Send data to the remote server asynchronously.
        /// </summary>
        /// <param name="data">Byte array containing the data to send.</param>
        public void SendAsync(byte[] data)
        {
            if (_disposedValue) throw new ObjectDisposedException(GetType().FullName);
            if (data == null || data.Length < 1) throw new ArgumentNullException(nameof(data));

            // Disposing this stream on return does not lose the data, because SendInternalAsync
            // reads every chunk out of it before it returns.
            using (var ms = new MemoryStream())
            {
                ms.Write(data, 0, data.Length);
                ms.Seek(0, SeekOrigin.Begin);
                SendAsync(data.Length, ms);
            }
        }

        /// <summary>
        /// Send data to the remote server asynchronously.
        /// </summary>
        /// <param name="contentLength">Number of bytes to send.</param>
        /// <param name="stream">Stream containing the data to send.</param>
        public void SendAsync(long contentLength, Stream stream)
        {
            if (_disposedValue) throw new ObjectDisposedException(GetType().FullName);
            // A length of zero or less returns silently, before the null and connection checks.
            if (contentLength < 1) return;
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            if (!stream.CanRead) throw new InvalidOperationException("Cannot read from supplied stream.");
            if (!Connected) throw new IOException("Not connected to the server; use Connect() first.");

            SendInternalAsync(contentLength, stream);
        }

        #endregion

        #region Internal-Classes

        /// <summary>
        /// Method to dispose of the client and free resources.
        /// </summary>
        /// <param name="disposing">Boolean indicating whether or not to dispose of resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls are ignored once disposal has completed.
            if (_disposedValue) return;
            if (disposing)
            {
                // Cleared first so the status change raised by the disconnect below cannot start a
                // reconnect.
                _wantToReconnect = false;
                
                if (_halfOpenDetection != null)
                {
                    _halfOpenDetection.Reset(Timeout.Infinite, Timeout.Infinite);
                    _halfOpenDetection.Dispose();
                }

                if (_tcpSocketExceptionCountDecay != null)
                {
                    _tcpSocketExceptionCountDecay.Reset(Timeout.Infinite, Timeout.Infinite);
                    _tcpSocketExceptionCountDecay.Dispose();
                }

                if (_client != null)
                {
                    // The handler is detached before disconnecting, so this disconnect raises no
                    // OnDisconnected event.
                    _client.SocketStatusChange -= TcpClientSocketStatusChanged;

                    _client.DisconnectFromServer();
                    _client.Dispose();
                }

                if (_sendLock != null)
                {
                    _sendLock.Dispose();
                }

                if (_connectLock != null)
                {
                    _connectLock.Dispose();
                }

                // Set only when disposing is true; a call with false leaves the object in use.
                _disposedValue = true;
            }
        }

        /// <summary>
        /// Method to send data to the remote server.
        /// </summary>
        /// <param name="contentLength">The number of bytes to send.</param>
        /// <param name="stream">The stream containing the data to send.</param>
        private void SendInternal(long contentLength, Stream stream)
        {
            try
            {
                var bytesRemaining = contentLength;
                var bytesRead = 0;
                // A single 64 KiB buffer serves every chunk of this synchronous send, unlike the
                // async path, which allocates one buffer per chunk.
                var buffer = new byte[65536];

                // Entered inside the try so the finally block always pairs it with Leave.
                _sendLock.Enter();

                while (bytesRemaining > 0)
                {
                    // Reads at most the buffer size or what remains; for a contentLength of 150000
                    // the reads ask for 65536, 65536 and then 18928 bytes.
                    bytesRead = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, bytesRemaining));

                    if (bytesRead > 0)
                    {
                        if (!_ssl)
                        {
                            _client.SendData(buffer, 0, bytesRead);
                        }

                        // Only the bytes actually read are subtracted, so a short read simply
                        // causes one more pass.
                        bytesRemaining -= bytesRead;
                    }
                    else
                    {
                        // The stream ended before contentLength bytes.
                        break;
                    }
                }

                // Reports the bytes sent once, after the whole loop rather than per chunk.
                DataSentEvent?.Invoke(this, new DataSentEventArgs(ServerIpPort, contentLength - bytesRemaining));
            }
            finally
            {
                // Runs even when a read or send throws, so a failed send does not block later
                // ones.
                _sendLock.Leave();
            }
        }

        /// <summary>
        /// Method to asynchronously send data to the remote server.
        /// </summary>
        /// <param name="contentLength">The number of bytes to send.</param>
        /// <param name="stream">The stream containing the data to send.</param>
        private void SendInternalAsync(long contentLength, Stream stream)
        {
            try
            {
                var bytesRemaining = contentLength;
                var bytesRead = 0;

                _sendLock.Enter();

                while (bytesRemaining > 0)
                {
                    // Each chunk gets its own buffer, as a send still pending reads from it.
                    var buffer = new byte[65536];
                    bytesRead = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, bytesRemaining));

                    if (bytesRead > 0)
                    {
                        if (!_ssl)
                        {
                            // The completion callback does nothing, so the async path does not
                            // wait for a send to finish before reading the next chunk.
                            _client.SendDataAsync(buffer, 0, bytesRead, OnTcpClientSentCallback);
                        }

                        bytesRemaining -= bytesRead;
                    }
                    else
                    {
                        // The stream ended before contentLength bytes.
                        break;
                    }
                }

                // Raised once the chunks have been handed to SendDataAsync, so the count is bytes
                // read and queued and may arrive before the sends finish.
                DataSentEvent?.Invoke(this, new DataSentEventArgs(ServerIpPort, contentLength - bytesRemaining));
            }
            finally
            {
                _sendLock.Leave();
            }
        }

        private void OnTcpClientSentCallback(TCPClient myTcpClient, int numberOfBytesSent)
        {
        }

        #endregion

        /// <summary>
        /// Each call raises the count by one, caps it at 60 and returns that many seconds; from
        /// zero, the fifth quick call returns 5 s, while the decay timer removes one every 10 s.
        /// </summary>
        private TimeSpan AdjustTcpExceptionCountAndDelay()
        {
            Interlocked.Increment(ref _tcpSocketResourcesExceptionCount);

            if (_tcpSocketResourcesExceptionCount > 60)
            {
                _tcpSocketResourcesExceptionCount = 60;
            }

            return TimeSpan.FromSeconds(_tcpSocketResourcesExceptionCount);
        }

        /// <summary>
        /// Called by the 10-second timer; the floor at zero keeps rare failures from building up
        /// credit.
        /// </summary>
        private void DecaySocketExceptionCount(object state)
        {
            Interlocked.Decrement(ref _tcpSocketResourcesExceptionCount);
            if (_tcpSocketResourcesExceptionCount < 0)
            {
                _tcpSocketResourcesExceptionCount = 0;
            }
        }

        /// <summary>
        /// Fires when no data arrived within the idle period; it stops itself first so it does not
        /// fire again while disconnecting.
        /// </summary>
        private void HandleConnectionIsHalfOpen(object state)
        {
            _halfOpenDetection.Reset(Timeout.Infinite, Timeout.Infinite);

            _log.Debug("Connection timed out due to no RX in specified timeout period. Assuming connection is half-open.");
            // The disconnect raises a status change, and the status handler then reconnects if
            // _wantToReconnect is still set.
            if (_client != null) _client.DisconnectFromServer();
        }

        /// <summary>
        /// Called for each completed receive; it hands the bytes to listeners, then arms the next
        /// receive so data keeps flowing.
        /// </summary>
        private void OnDataRecievedHandler(TCPClient sourceClient, int numberOfBytesReceived)
        {
            _log.Verbose("Data RX handler. RX bytes = {bytesRecieved}, buffer length = {bufferLength}", numberOfBytesReceived, sourceClient.IncomingDataBuffer.Length);
            // A zero or negative count returns without re-arming, so no further receive is pending
            // after it.
            if (numberOfBytesReceived <= 0) return;

            var buffer = sourceClient.IncomingDataBuffer;
            byte[] data;

            // Copies exactly numberOfBytesReceived bytes into a new array, so listeners get an
            // array of that length, separate from the client's IncomingDataBuffer.
            using (var stream = new MemoryStream())
            {
                stream.Write(buffer, 0, numberOfBytesReceived);

                data = stream.ToArray();
            }

            // The idle timer is pushed back only when a listener is attached; with no
            // OnDataReceived subscriber, incoming data does not delay the half-open check.
            if (DataReceivedEvent != null && data.Length > 0)
            {
                DataReceivedEvent(this, new DataReceivedEventArgs(ServerIpPort, new ArraySegment<byte>(data)));

                if (_monitorConnectionForHalfOpen && Connected)
                {
                    _halfOpenDetection.Reset(_halfOpenDetectionTime, Timeout.Infinite);
                }
            }

            try
            {
                // Re-arms the receive; any result other than OK or pending, and any exception,
                // drops the connection, and the status handler then takes care of reconnecting.
                var receiveResult = _client.ReceiveDataAsync(OnDataRecievedHandler);
                switch (receiveResult)
                {
                    case SocketErrorCodes.SOCKET_OK:
                    case SocketErrorCodes.SOCKET_OPERATION_PENDING:
                        break;
                    default:
                        if (_client != null)
                        {
                            _log.Verbose("Re-Arming data receive handler - failed because socket is not in normal state: {socketState}", receiveResult);
                            _client.DisconnectFromServer();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                _log.Verbose(ex, "Encountered exception in data receive handler.");
                if (_client != null)
                {
                    _client.DisconnectFromServer();
                }
            }
        }

        private void TcpClientSocketStatusChanged(TCPClient myTCPClient, SocketStatus clientSocketStatus)
        {
            _log.Verbose("Crestron sandbox TCP client socket status changed: {socketStatus}", clientSocketStatus.ToString());

            // The state is read from the current _client, not from the myTCPClient argument.
            var isConnected = Connected;

            if (isConnected != _lastRaisedConnectStatus)
            {
                if (isConnected && ConnectedEvent != null) ConnectedEvent(this, new ConnectionEventArgs(ServerIpPort));
                // Every disconnect raised here carries DisconnectReason.Normal, whatever status
                // caused it.
                if (!isConnected && DisconnectedEvent != null) DisconnectedEvent(this, new ConnectionEventArgs(ServerIpPort, DisconnectReason.Normal));
                _lastRaisedConnectStatus = isConnected;
            }

            // TryEnter acts as a probe: if a connect loop already holds the lock, no second loop
            // is started. The lock is released at once, and Connect takes it again on the pool
            // thread.
            if (!Connected && _wantToReconnect && _connectLock.TryEnter())
            {
                _log.Verbose("Initiating reconnect due to lost connection: {connectionState},{wantToReconnect}", Connected, _wantToReconnect);
                _connectLock.Leave();
                ConnectAsync();
            }
        }
    }
}
