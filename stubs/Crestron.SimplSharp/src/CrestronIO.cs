// Stand-in for the Crestron SIMPL# SDK's Crestron.SimplSharp.CrestronIO namespace (streams and
// readers), which no package registry serves. Each type hands its work on to System.IO.
namespace Crestron.SimplSharp.CrestronIO
{
    public enum SeekOrigin
    {
        Begin,
        Current,
        End
    }

    public abstract class Stream : System.IO.Stream
    {
        public long Seek(long offset, SeekOrigin origin)
        {
            return Seek(offset, (System.IO.SeekOrigin)origin);
        }
    }

    public class MemoryStream : Stream
    {
        private readonly System.IO.MemoryStream _stream = new System.IO.MemoryStream();

        public override bool CanRead => _stream.CanRead;
        public override bool CanSeek => _stream.CanSeek;
        public override bool CanWrite => _stream.CanWrite;
        public override long Length => _stream.Length;

        public override long Position
        {
            get => _stream.Position;
            set => _stream.Position = value;
        }

        public override void Flush()
        {
            _stream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _stream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            return _stream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _stream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _stream.Write(buffer, offset, count);
        }

        public byte[] GetBuffer()
        {
            return _stream.GetBuffer();
        }

        public byte[] ToArray()
        {
            return _stream.ToArray();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _stream.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    public abstract class TextReader : System.IO.TextReader
    {
    }

    /// <summary>
    /// Reads text from a stream through a buffer that it fills from the stream, as System.IO's does;
    /// disposing it disposes the stream.
    /// </summary>
    public class StreamReader : TextReader
    {
        private readonly System.IO.StreamReader _reader;

        public StreamReader(Stream stream)
        {
            _reader = new System.IO.StreamReader(stream);
        }

        public override int Peek()
        {
            return _reader.Peek();
        }

        public override int Read()
        {
            return _reader.Read();
        }

        public override string ReadToEnd()
        {
            return _reader.ReadToEnd();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _reader.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    public class IOException : System.IO.IOException
    {
        public IOException(string message)
            : base(message)
        {
        }
    }
}
