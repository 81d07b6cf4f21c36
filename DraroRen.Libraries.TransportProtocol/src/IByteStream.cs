using System;
using System.Collections.Generic;
using System.Text;
using Crestron.SimplSharp.CrestronIO;

namespace DraroRen.Libraries.TransportProtocol
{
    /// <summary>
    /// A transport that sends and receives bytes, such as a UDP or TCP socket or a serial port.
    /// </summary>
    public interface IByteStream
    {
        event EventHandler<GenericEventArgs<ArraySegment<byte>>> OnDataSent;

        event EventHandler<StringEventArgs> OnDebugInformation;

        event EventHandler<GenericEventArgs<ArraySegment<byte>>> OnDataReceived;

        TextReader RX { get; }

        TextReader TX { get; }

        Encoding Encoding { get; set; }

        bool Debug { get; set; }

        string Id { get; }

        string FriendlyName { get; set; }

        string UUID { get; }

        bool Send(string data);

        bool Send(IEnumerable<byte> data);

        /// <summary>
        /// Pushes data in as if it had been received, raising OnDataReceived.
        /// </summary>
        void Receive(string data);

        void Receive(IEnumerable<byte> data);
    }
}
