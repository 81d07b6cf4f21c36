// Stand-in for the Crestron SIMPL# SDK's Crestron.SimplSharp.CrestronSockets namespace (a TCP client
// and a UDP socket), which no package registry serves. Both hand their work on to
// System.Net.Sockets.Socket.
using System;
using System.Linq;
using System.Net.Sockets;

namespace Crestron.SimplSharp.CrestronSockets
{
    public enum SocketStatus
    {
        SOCKET_STATUS_NO_CONNECT,
        SOCKET_STATUS_WAITING,
        SOCKET_STATUS_CONNECTED,
        SOCKET_STATUS_CONNECT_FAILED,
        SOCKET_STATUS_BROKEN_REMOTELY,
        SOCKET_STATUS_BROKEN_LOCALLY,
        SOCKET_STATUS_DNS_LOOKUP,
        SOCKET_STATUS_DNS_FAILED,
        SOCKET_STATUS_DNS_RESOLVED,
        SOCKET_STATUS_LINK_LOST,
        SOCKET_STATUS_SOCKET_NOT_EXIST
    }

    public enum SocketErrorCodes
    {
        SOCKET_OK,
        SOCKET_OPERATION_PENDING,
        SOCKET_NOT_CONNECTED,
        SOCKET_MODE_INVALID
    }

    public class SocketException : Exception
    {
        public SocketException(string message)
            : base(message)
        {
        }
    }

    public delegate void TCPClientSocketStatusChangeEventHandler(TCPClient myTCPClient, SocketStatus clientSocketStatus);

    public delegate void TCPClientReceiveCallback(TCPClient myTCPClient, int numberOfBytesReceived);

    public delegate void TCPClientSendCallback(TCPClient myTCPClient, int numberOfBytesSent);

    public delegate void UDPServerReceiveCallback(UDPServer myUDPServer, int numberOfBytesReceived);

    /// <summary>
    /// A TCP client. SocketStatusChange is raised when it connects, when a connect fails, when the far
    /// end closes the link and when DisconnectFromServer closes it.
    /// </summary>
    public class TCPClient : IDisposable
    {
        private readonly object _socketLock = new object();
        private Socket _socket;

        public event TCPClientSocketStatusChangeEventHandler SocketStatusChange;

        public string AddressClientConnectedTo { get; set; }
        public int PortNumber { get; set; }
        public int SocketSendOrReceiveTimeOutInMs { get; set; }
        public SocketStatus ClientStatus { get; private set; } = SocketStatus.SOCKET_STATUS_NO_CONNECT;
        public byte[] IncomingDataBuffer { get; } = new byte[65536];

        public SocketErrorCodes ConnectToServer()
        {
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp)
            {
                SendTimeout = SocketSendOrReceiveTimeOutInMs,
                ReceiveTimeout = SocketSendOrReceiveTimeOutInMs
            };
            try
            {
                socket.Connect(AddressClientConnectedTo, PortNumber);
            }
            catch (System.Net.Sockets.SocketException)
            {
                socket.Dispose();
                ChangeStatus(SocketStatus.SOCKET_STATUS_CONNECT_FAILED);
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            }

            lock (_socketLock)
            {
                _socket = socket;
            }

            ChangeStatus(SocketStatus.SOCKET_STATUS_CONNECTED);
            return SocketErrorCodes.SOCKET_OK;
        }

        /// <summary>
        /// Arms one receive into IncomingDataBuffer; the callback gets the count, or 0 once the link
        /// is closed.
        /// </summary>
        public SocketErrorCodes ReceiveDataAsync(TCPClientReceiveCallback callback)
        {
            var socket = _socket;
            if (socket == null)
            {
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            }

            socket.ReceiveAsync(new ArraySegment<byte>(IncomingDataBuffer), SocketFlags.None).ContinueWith(task =>
            {
                var count = task.IsCompletedSuccessfully ? task.Result : 0;
                if (count == 0)
                {
                    Close(socket, SocketStatus.SOCKET_STATUS_BROKEN_REMOTELY);
                }

                callback(this, count);
            });
            return SocketErrorCodes.SOCKET_OPERATION_PENDING;
        }

        public SocketErrorCodes SendData(byte[] data, int offset, int count)
        {
            var socket = _socket;
            if (socket == null)
            {
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            }

            try
            {
                socket.Send(data, offset, count, SocketFlags.None);
                return SocketErrorCodes.SOCKET_OK;
            }
            catch (Exception exception) when (exception is System.Net.Sockets.SocketException || exception is ObjectDisposedException)
            {
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            }
        }

        /// <summary>
        /// Sends straight from the caller's buffer, which must stay as it is until the callback.
        /// </summary>
        public SocketErrorCodes SendDataAsync(byte[] data, int offset, int count, TCPClientSendCallback callback)
        {
            var socket = _socket;
            if (socket == null)
            {
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            }

            socket.SendAsync(new ArraySegment<byte>(data, offset, count), SocketFlags.None)
                  .ContinueWith(task => callback(this, task.IsCompletedSuccessfully ? task.Result : 0));
            return SocketErrorCodes.SOCKET_OPERATION_PENDING;
        }

        public SocketErrorCodes DisconnectFromServer()
        {
            Close(_socket, SocketStatus.SOCKET_STATUS_BROKEN_LOCALLY);
            return SocketErrorCodes.SOCKET_OK;
        }

        public void Dispose()
        {
            lock (_socketLock)
            {
                _socket?.Dispose();
                _socket = null;
            }
        }

        /// <summary>
        /// Closes the socket if it is still this client's link, and reports the new status.
        /// </summary>
        private void Close(Socket socket, SocketStatus status)
        {
            lock (_socketLock)
            {
                if (socket == null || socket != _socket)
                {
                    return;
                }

                _socket = null;
            }

            socket.Dispose();
            ChangeStatus(status);
        }

        private void ChangeStatus(SocketStatus status)
        {
            ClientStatus = status;
            SocketStatusChange?.Invoke(this, status);
        }
    }

    /// <summary>
    /// A UDP socket that listens once enabled and sends datagrams to any address and port.
    /// </summary>
    public class UDPServer : IDisposable
    {
        private Socket _socket;

        /// <summary>
        /// This stub drops the address and port and keeps only the buffer size. Crestron's
        /// UDPServer keeps them for a later EnableUDPServer call, but here EnableUDPServer must be
        /// given them again.
        /// </summary>
        public UDPServer(IPAddress addressToAcceptConnectionFrom, int portNumber, int bufferSize)
        {
            IncomingDataBuffer = new byte[bufferSize];
        }

        public byte[] IncomingDataBuffer { get; }

        public SocketErrorCodes EnableUDPServer(IPAddress addressToAcceptConnectionFrom, int portNumber)
        {
            var socket = new Socket(addressToAcceptConnectionFrom.Address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new System.Net.IPEndPoint(addressToAcceptConnectionFrom.Address, portNumber));
            _socket = socket;
            return SocketErrorCodes.SOCKET_OK;
        }

        public SocketErrorCodes DisableUDPServer()
        {
            _socket?.Dispose();
            _socket = null;
            return SocketErrorCodes.SOCKET_OK;
        }

        /// <summary>
        /// Arms one receive into IncomingDataBuffer; the callback gets the datagram's length. A
        /// receive pending when the socket is disabled ends without a callback.
        /// </summary>
        public SocketErrorCodes ReceiveDataAsync(UDPServerReceiveCallback callback)
        {
            var socket = _socket;
            if (socket == null)
            {
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            }

            var anySender = new System.Net.IPEndPoint(socket.AddressFamily == AddressFamily.InterNetworkV6
                ? System.Net.IPAddress.IPv6Any
                : System.Net.IPAddress.Any, 0);
            socket.ReceiveFromAsync(new ArraySegment<byte>(IncomingDataBuffer), SocketFlags.None, anySender).ContinueWith(task =>
            {
                if (task.IsCompletedSuccessfully)
                {
                    callback(this, task.Result.ReceivedBytes);
                }
            });
            return SocketErrorCodes.SOCKET_OPERATION_PENDING;
        }

        public SocketErrorCodes SendData(byte[] data, int dataLength, string ipAddress, int portNumber)
        {
            var socket = _socket;
            if (socket == null)
            {
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            }

            var address = Dns.GetHostEntry(ipAddress).AddressList.First(a => a.Address.AddressFamily == socket.AddressFamily);
            socket.SendTo(data, dataLength, SocketFlags.None, new System.Net.IPEndPoint(address.Address, portNumber));
            return SocketErrorCodes.SOCKET_OK;
        }

        public void Dispose()
        {
            DisableUDPServer();
        }
    }
}
