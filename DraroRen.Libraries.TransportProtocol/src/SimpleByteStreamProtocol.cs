using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using System.Linq;
using DraroRen.Libraries.Serilog;
using Serilog;

namespace DraroRen.Libraries.TransportProtocol
{
    /// <summary>
    /// Transport proto for serial or TCP streams that do not use delimiters to parse. This basically
    /// ends being used for devices that have multibyte responses for, say, 'Power Playing'
    /// but are a bit foggy on how they identify the start and end of a message
    /// </summary>
    public class SimpleByteStreamProtocol : IDisposable
    {
        /// <summary>
        /// The stream to use for serial or TCP communication with the device
        /// There's a slight limitation to deriving from a byte stream in that this class is
        /// not implementing IByteStream, but rather acting as a kind of proxy type object for retrieving messages from
        /// an underlying IByteStream located in transport.
        /// </summary>
        private readonly IByteStream _transport;

        /// <summary>
        /// Buffer for parsing feedback
        /// </summary>
        private readonly Queue<byte> _buffer = new Queue<byte>();

        /// <summary>
        /// Lock object for parsing the buffer and changing the actions
        /// </summary>
        private readonly object _parseLock = new object();

        /// <summary>
        /// List of known actions that can be invoked when we recieve a string in our serial stream buffer
        /// </summary>
        private readonly Dictionary<string, Action> _actions = new Dictionary<string, Action>();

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
        /// Used to reduce enumeration during buffer reads - adjust the queue to cut off the part
        /// that's too long once we reach this length
        /// </summary>
        private int _largestMatchForLength;

        /// <summary>
        /// Constructor for SimpleByteStreamProtocol
        /// </summary>
        /// <param name="transport">Transport/stream object to read data from and to write to when using this protocol</param>
        /// <param name="logger">Logger</param>
        // ReSharper disable once TooManyDependencies
        public SimpleByteStreamProtocol(IByteStream transport, ILogger logger)
        {
            if (logger == null)
            {
                _log = new SandboxSilentLogger();
            }
            else
            {
                _log = logger;
            }

            if (transport == null)
            {
                throw new ArgumentNullException("transport");
            }

            _transport = transport;

            transport.OnDataReceived += Transport_OnDataRecieved;
        }

        /// <summary>
        /// Add actions to protocol that do not include delimters and are supposed to be looked for on the stream instead
        /// </summary>
        /// <param name="actions">A key-value-pair enumeration with the string key matching exactly what's coming across the wire/serial/TCP and
        /// the value being a simple no parameter method/action to invoke</param>
        /// <remarks>Simply an add to existing actions dictionary</remarks>
        public void AddActions(IEnumerable<KeyValuePair<string, Action>> actions)
        {
            lock (_parseLock)
            {
                foreach (var action in actions)
                {
                    // Dictionary.Add throws on a duplicate or null key. Pairs added earlier in the
                    // same batch stay added.
                    _actions.Add(action.Key, action.Value);
                    // The window length only grows here. RemoveAction is the only place it is
                    // recomputed downward.
                    if (action.Key.Length > _largestMatchForLength)
                    {
                        _largestMatchForLength = action.Key.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Method to add an action to protocol that does not include delimters and is supposed to be looked for on the stream instead
        /// </summary>
        /// <param name="matchFor">Match case with new action to handle it</param>
        /// <param name="toInvoke">Action to invoke</param>
        public void AddAction(string matchFor, Action toInvoke)
        {
            lock (_parseLock)
            {
                _actions.Add(matchFor, toInvoke);
                if (matchFor.Length > _largestMatchForLength)
                {
                    _largestMatchForLength = matchFor.Length;
                }
            }
        }

        /// <summary>
        /// Method to remove an action from protocol
        /// </summary>
        /// <param name="matchFor">Match case of the action to remove</param>
        public void RemoveAction(string matchFor)
        {
            lock (_parseLock)
            {
                // The length is recomputed from scratch because the removed key may have been the
                // longest. With keys "PWR1" and "ON", removing "PWR1" drops it from 4 to 2.
                _largestMatchForLength = 0;

                // ToList snapshots the pairs so entries can be removed during the loop.
                foreach (var action in _actions.ToList())
                {
                    if (action.Key == matchFor)
                    {
                        _actions.Remove(action.Key);
                    }
                    else
                    {
                        if (action.Key.Length > _largestMatchForLength)
                        {
                            _largestMatchForLength = action.Key.Length;
                        }
                    }
                }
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
                }

                // Clearing runs outside the disposing check, so it also happens when called from a
                // finalizer path with false.
                if (_buffer != null)
                {
                    // Under the parse lock, as a receive on another thread may be filling it.
                    lock (_parseLock)
                    {
                        _buffer.Clear();
                    }
                }

                _disposedValue = true;
            }
        }

        #endregion Dispose methods

        /// <summary>
        /// Recieve and validate packets from the underlying stream
        /// </summary>
        /// <param name="sender">Inherited from OnDataReceived</param>
        /// <param name="e">Inherited when subscribing to OnDataReceived</param>
        private void Transport_OnDataRecieved(object sender, GenericEventArgs<ArraySegment<byte>> e)
        {
            try
            {
                // After Dispose, incoming data is ignored and not buffered.
                if (e.Data.Count == 0 || _disposedValue)
                {
                    return;
                }

                _log.Verbose("SimpleByteStreamProtocol: RX Payload >> {payload}", e.Data);

                lock (_parseLock)
                {
                    var data = e.Data.Array;
                    var end = e.Data.Offset + e.Data.Count;
                    for (var index = e.Data.Offset; index < end; index++)
                    {
                        var b = data[index];
                        // The queue is a sliding window. After each byte, every key is checked
                        // against the tail of the window.
                        _buffer.Enqueue(b);
                        foreach (var action in _actions)
                        {
                            if (_buffer.Count < action.Key.Length)
                            {
                                continue;
                            }

                            // This skips the older bytes so only the newest key-length bytes are
                            // compared. A 5-byte window and a 3-character key skip 2 and compare
                            // the last 3.
                            var bytesToSkip = Math.Max(0, _buffer.Count - action.Key.Length);
                            if (_buffer.Skip(bytesToSkip).SequenceEqual(_transport.Encoding.GetBytes(action.Key)))
                            {
                                // The action runs inside the lock. Adding or removing actions from
                                // it modifies _actions mid-enumeration, which throws and ends
                                // processing of this chunk.
                                action.Value.Invoke();
                                // Only one action fires per byte. Dictionary enumeration order is
                                // unspecified, so which of two keys matching the same tail wins is
                                // not fixed.
                                break;
                            }
                        }

                        // One byte leaves for each byte added, so a full window holds the last
                        // _largestMatchForLength bytes. With a longest key of 4, "ABCDE" leaves
                        // "BCDE".
                        if (_buffer.Count > _largestMatchForLength)
                        {
                            _buffer.Dequeue();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex, "Could not parse Application layer message from transport in instance of DelimitedByteStream");
            }
        }
    }
}
