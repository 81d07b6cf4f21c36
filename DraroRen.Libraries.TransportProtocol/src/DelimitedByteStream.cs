using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronIO;
using System.Text;
using DraroRen.Libraries.Serilog;
using Serilog;

namespace DraroRen.Libraries.TransportProtocol
{
    /// <summary>
    /// Transport protocol for serial or TCP streams that communicate over ASCII and have a distinct string that marks the
    /// start and end of each message. This class is suitable for extending into devices that communicate over raw ASCII streams
    /// with delimiters at the start and end of each message
    /// </summary>
    /// <remarks>
    /// <para>This essentially communicates in the following steps:</para>
    /// <list type="number">
    /// <description>
    /// <para>The protocol is initialized and its Receive(string data) method is called</para>
    /// </description>
    /// <item>
    /// <description>
    /// <para>The protocol invokes transport.Receive(byte[] data), with data being the string encoded by the
    /// given IByteWriter's encoding</para>
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <para>The transport invokes its OnDataReceived event, which also passes the data to DelimitedByteStream for parsing</para>
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <para>The DelimitedByteStream writes the data to a memory stream buffer. It then searches through this buffer
    /// to find messages and validates them. It filters out and ignores any message start delimiters that come before an end delimiter
    /// (eg, messages it receives looking like X, XX, XXX all ignore the first start delimiter).</para>
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <para>Any valid messages it finds are raised on its own OnDataReceived</para>
    /// </description>
    /// </item>
    /// </list>
    /// </remarks>
    public abstract class DelimitedByteStream : IByteStream, IDisposable
    {
        /// <summary>
        /// The stream to use for serial or TCP communication with the device
        /// </summary>
        private readonly IByteStream _transport;

        /// <summary>
        /// Where the protocol writes data it receives from transport to (buffer)
        /// </summary>
        private MemoryStream _incomingBuffer = new MemoryStream();

        /// <summary>
        /// Lock object for parsing the incoming buffer and changing the delimiters
        /// </summary>
        private readonly object _parseLock = new object();

        /// <summary>
        /// Start of the message
        /// </summary>
        private string _messageStart;

        /// <summary>
        /// End of the message
        /// </summary>
        private string _messageEnd;

        /// <summary>
        /// Logger
        /// </summary>
        private readonly ILogger _log;

        /// <summary>
        /// Dispose?
        /// </summary>
        private bool _disposedValue;

        private int _receiveBufferSize;

        /// <summary>
        /// Constructor for DelimitedByteStream
        /// </summary>
        /// <param name="transport">Transport/stream object to read data from and to write to when using this protocol</param>
        /// <param name="start">Where it will look for the beginning of a message (eg \x02)</param>
        /// <param name="end">Where it will look for the end of a message (eg \x03)</param>
        /// <param name="logger">Global logger</param>
        // ReSharper disable once TooManyDependencies
        public DelimitedByteStream(IByteStream transport, string start, string end, ILogger logger)
        {
            // A null logger is replaced by SandboxSilentLogger, so every later _log call can skip
            // a null check.
            if (logger == null)
            {
                _log = new SandboxSilentLogger();
            }
            else
            {
                _log = logger;
            }

            // Every property, event and Send/Receive call forwards to _transport, so a null
            // transport is refused here rather than failing on first use.
            if (transport == null)
            {
                throw new ArgumentNullException("transport");
            }

            _transport = transport;
            // Either delimiter may be string.Empty, as the shorter constructors pass. An empty or
            // null end delimiter makes Transport_OnDataRecieved return before buffering anything.
            _messageStart = start;
            _messageEnd = end;

            // This handler is removed again only in Dispose(true).
            transport.OnDataReceived += Transport_OnDataRecieved;
        }

        /// <summary>
        /// Constructor for DelimitedByteStream that only uses an end-point delimiter
        /// </summary>
        /// <param name="transport">Transport/stream object to read data from and to write to when using this protocol</param>
        /// <param name="end">Where it will look for the end of a message (eg \x03)</param>
        /// <param name="logger">Global logger</param>
        public DelimitedByteStream(IByteStream transport, string end, ILogger logger)
            : this(transport, string.Empty, end, logger)
        {
        }

        /// <summary>
        /// Constructor for DelimitedByteStream that does not use delimiters
        /// </summary>
        /// <param name="transport">Transport/stream object to read data from and to write to when using this protocol</param>
        /// <param name="logger">Global logger</param>
        public DelimitedByteStream(IByteStream transport, ILogger logger)
            : this(transport, string.Empty, string.Empty, logger)
        {
        }

        /// <summary>
        /// Fires when stream sent
        /// </summary>
        public event EventHandler<GenericEventArgs<ArraySegment<byte>>> OnDataSent
        {
            // Handlers go straight onto the transport. Dispose removes only this class's own
            // receive handler, so handlers added here stay attached until removed.
            add
            {
                _transport.OnDataSent += value;
            }

            remove
            {
                _transport.OnDataSent -= value;
            }
        }

        /// <summary>
        /// INFO only event for reporting back substantial changes to the external system
        /// this class is integrating with. Should not be used for debugging
        /// </summary>
        public event EventHandler<StringEventArgs> OnDebugInformation
        {
            add
            {
                _transport.OnDebugInformation += value;
            }

            remove
            {
                _transport.OnDebugInformation -= value;
            }
        }

        /// <summary>
        /// Fires when stream received
        /// </summary>
        public event EventHandler<GenericEventArgs<ArraySegment<byte>>> OnDataReceived;

        /// <summary>
        /// Message starter/delimiter
        /// (A delimiter occurring after the data as well (eg \n, ;, etc) would
        /// be an application layer regex/match template type thing)
        /// </summary>
        public string MessageStart
        {
            get
            {
                return _messageStart;
            }

            // Setting takes the parse lock so the delimiters never change in the middle of a scan.
            // Reads during a scan see one consistent value.
            set
            {
                lock (_parseLock)
                {
                    _messageStart = value;
                }
            }
        }

        /// <summary>
        /// Where it will look for the end of a message (eg \x03)
        /// </summary>
        public string MessageEnd
        {
            get
            {
                return _messageEnd;
            }

            set
            {
                lock (_parseLock)
                {
                    _messageEnd = value;
                }
            }
        }

        /// <summary>
        /// Size of the buffer when reading off of underlying ports
        /// </summary>
        public int ReceiveBufferSize
        {
            get
            {
                return _receiveBufferSize;
            }

            set
            {
                lock (_parseLock)
                {
                    _receiveBufferSize = value;
                }
            }
        }

        /// <summary>
        /// Enables the local rx stream on transport
        /// </summary>
        public TextReader RX
        {
            get
            {
                return _transport.RX;
            }
        }

        /// <summary>
        /// Enables the transport tx stream on transport
        /// </summary>
        public TextReader TX
        {
            get
            {
                return _transport.TX;
            }
        }

        /// <summary>
        /// The encoding to use when passing along text data through the class
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                return _transport.Encoding;
            }

            set
            {
                _transport.Encoding = value;
            }
        }

        /// <summary>
        /// Switches debug output
        /// </summary>
        public bool Debug
        {
            get
            {
                return _transport.Debug;
            }

            set
            {
                _transport.Debug = value;
            }
        }

        #region Device identity code

        /// <summary>
        /// Gets a deterministic unique-ish value identifying this device in a console program.
        /// This Id should be deterministic and based on values (like name and IP) that do not
        /// change between runs of the program.
        /// </summary>
        public string Id
        {
            get
            {
                return _transport.Id;
            }
        }

        /// <summary>
        /// Gets or sets a friendly label for the source being parsed by the driver. Used primarily in
        /// debugging output
        /// </summary>
        public string FriendlyName
        {
            get
            {
                return _transport.FriendlyName;
            }

            set
            {
                _transport.FriendlyName = value;
            }
        }

        /// <summary>
        /// The UUID used for a Crestron 3-series control system call to RegisterDevice.
        /// </summary>
        public string UUID
        {
            get
            {
                return _transport.UUID;
            }
        }

        #endregion Device identity code

        /// <summary>
        /// Validates a message found in the incoming buffer before passing it on
        /// </summary>
        /// <param name="message">Message received</param>
        /// <returns>Always true unless overridden by inheritors</returns>
        protected virtual bool ValidateMessage(string message)
        {
            // The default accepts every framed message. Overrides return false to drop a message
            // before it is raised on OnDataReceived.
            return true;
        }

        /// <summary>
        /// Recieve and validate packets from the underlying stream
        /// </summary>
        /// <param name="sender">Inherited from OnDataReceived</param>
        /// <param name="e">Inherited when subscribing to OnDataReceived</param>
        private void Transport_OnDataRecieved(object sender, GenericEventArgs<ArraySegment<byte>> e)
        {
            // Messages are collected while the lock is held and emitted only after it is released.
            var messagesToEmit = new List<string>();
            try
            {
                // Received bytes are dropped, not buffered, while there is no end delimiter or
                // after Dispose.
                if (e.Data.Count == 0 || _disposedValue || string.IsNullOrEmpty(MessageEnd))
                {
                    return;
                }

                _log.Verbose("DelimitedByteStream: RX Payload >> {payload}", e.Data);

                lock (_parseLock)
                {
                    var transportData = e.Data.Array;
                    // Each call rescans the whole buffer from index 0, so bytes left over from
                    // earlier calls can complete a message now.
                    _incomingBuffer.Write(transportData, e.Data.Offset, e.Data.Count);

                    // With no start delimiter, a message starts at offset 0 or right after the
                    // previous one.
                    var packetStart = string.IsNullOrEmpty(MessageStart) ? 0 : -1;
                    var packetEnd = -1;

                    try
                    {
                        for (var i = 0; i < _incomingBuffer.Length; i++)
                        {
                            _incomingBuffer.Seek(i, SeekOrigin.Begin);
                            var currentPacketByte = _incomingBuffer.GetBuffer()[i];
                            var maybeHeader = new byte[MessageStart.Length];
                            var maybeFooter = new byte[MessageEnd.Length];

                            // The end delimiter is tested before the start delimiter. A byte
                            // matching the first character of both is therefore always treated as
                            // an end.
                            if (currentPacketByte == MessageEnd.First()
                                && _incomingBuffer.Read(maybeFooter, 0, MessageEnd.Length) == MessageEnd.Length
                                && maybeFooter.SequenceEqual(_transport.Encoding.GetBytes(MessageEnd)))
                            {
                                _incomingBuffer.Seek(i, SeekOrigin.Begin);
                                // packetEnd is the index of the last byte of the end delimiter.
                                // For one-byte delimiters, "\x02AB\x03" gives start 0 and end 3,
                                // so the emitted message is all 4 bytes, both delimiters included.
                                packetEnd = i + MessageEnd.Length - 1;

                                if (packetStart >= 0)
                                {
                                    var incomingPacket = new byte[(packetEnd - packetStart) + 1];
                                    _incomingBuffer.Seek(packetStart, SeekOrigin.Begin);
                                    var bytesRead = _incomingBuffer.Read(incomingPacket, 0, (packetEnd - packetStart) + 1);
                                    // Messages are decoded as UTF-8, whatever the transport
                                    // Encoding used to match the delimiters.
                                    var message = Encoding.UTF8.GetString(incomingPacket, 0, bytesRead);
                                    messagesToEmit.Add(message);
                                    packetStart = string.IsNullOrEmpty(MessageStart) ? packetEnd + 1 : -1;
                                }
                                else
                                {
                                    // An end delimiter seen before any start delimiter makes
                                    // bytes 0..i junk. They are only logged here; the cleanup
                                    // below cuts the buffer at packetEnd.
                                    var thrownOutJunk = new byte[i+1];
                                    _incomingBuffer.Seek(0, SeekOrigin.Begin);
                                    var junkBytes = _incomingBuffer.Read(thrownOutJunk, 0, i+1);
                            
                                    var discardedText = Encoding.UTF8.GetString(thrownOutJunk, 0, junkBytes);

                                    _log.Warning("Found closing delimiter in API message without previously encountering opening character(s). Discarding the following from the incoming buffer: {apiMessageDiscard}", discardedText);
                                }
                            }
                            else if (!string.IsNullOrEmpty(MessageStart)
                                     && currentPacketByte == MessageStart.First()
                                     && _incomingBuffer.Read(maybeHeader, 0, MessageStart.Length) == MessageStart.Length
                                     && maybeHeader.SequenceEqual(_transport.Encoding.GetBytes(MessageStart)))
                            {
                                // A later start delimiter overwrites an earlier one, so only the
                                // last start before an end counts (the X, XX, XXX case in the
                                // remarks).
                                packetStart = i;
                            }
                        }
                    }
                    finally
                    {
                        // This cleanup runs even if the scan throws, so the buffer is still
                        // trimmed or reset.
                        try
                        {
                            /*Clean up the memory stream*/
                            if (packetEnd != _incomingBuffer.Length - 1 && packetEnd != -1)
                            {
                                var partialIncoming = _incomingBuffer.GetBuffer();
                                partialIncoming =
                                    partialIncoming.Skip(packetEnd + 1)
                                                   .Take((int) _incomingBuffer.Length - packetEnd - 1)
                                                   .ToArray();
                                _incomingBuffer.Dispose();
                                _incomingBuffer = new MemoryStream();
                                _incomingBuffer.Write(partialIncoming, 0, partialIncoming.Length);
                            }
                            else if (packetEnd != -1)
                            {
                                _incomingBuffer.Dispose();
                                _incomingBuffer = new MemoryStream();
                            }
                            else
                            {
                                // With no end delimiter found, all bytes stay buffered and are
                                // rescanned on the next call, which writes after them.
                                _incomingBuffer.Seek(0, SeekOrigin.End);
                            }
                        }
                        catch (Exception ex)
                        {
                            // If cleanup fails, the whole buffer is dropped, losing any partial
                            // message in it.
                            _log.Error(ex, "Encountered exception cleaning up incoming buffer in Shure driver, clearing buffer and starting over");
                            _incomingBuffer.Dispose();
                            _incomingBuffer = new MemoryStream();
                        }
                    }
                }

                /*Outside of the read loop because the event handler could fire off another response/request causing an infinite loop*/
                foreach (var message in messagesToEmit)
                {
                    // Each message has its own try, so one failing validation or handler does not
                    // stop the remaining messages.
                    try
                    {
                        if (ValidateMessage(message))
                        {
                            OnDataReceived.Raise(this, new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)));
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex, "Encountered exception validating API message: {apiMessage}", message);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex, "Could not parse Application layer message from transport in instance of DelimitedByteStream");
            }
        }

        #region Dispose methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    if (_transport != null)
                    {
                        _transport.OnDataReceived -= Transport_OnDataRecieved;
                    }

                    if (_incomingBuffer != null)
                    {
                        _incomingBuffer.Dispose();
                    }
                }

                // This is set even when disposing is false. From then on, incoming data returns
                // early.
                _disposedValue = true;
            }
        }

        #endregion Dispose methods

        public bool Send(string data)
        {
            return _transport.Send(data);
        }

        public bool Send(IEnumerable<byte> data)
        {
            return _transport.Send(data);
        }

        public void Receive(string data)
        {
            _transport.Receive(data);
        }

        public void Receive(IEnumerable<byte> data)
        {
            _transport.Receive(data);
        }
    }
}
