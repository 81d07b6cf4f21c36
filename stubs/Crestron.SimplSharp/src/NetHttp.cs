// Stand-in for the Crestron SIMPL# SDK's Crestron.SimplSharp.Net and Crestron.SimplSharp.Net.Http
// namespaces (a plain HTTP client), which no package registry serves. Requests are handed on to
// System.Net.Http; every status code, 401 included, comes back as a response with its headers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Crestron.SimplSharp.Net
{
    public enum AuthMethod
    {
        NONE,
        BASIC,
        DIGEST
    }
}

namespace Crestron.SimplSharp.Net.Http
{
    public enum RequestType
    {
        Get,
        Post,
        Head,
        Patch,
        Delete,
        Put
    }

    public enum ContentSource
    {
        ContentString,
        ContentBytes,
        ContentStream
    }

    public class UrlParser
    {
        public UrlParser(string url)
        {
            Uri = new Uri(url);
        }

        internal Uri Uri { get; }

        public override string ToString()
        {
            return Uri.ToString();
        }
    }

    public class HttpHeader
    {
        public HttpHeader(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }

        public override string ToString()
        {
            return $"{Name}: {Value}";
        }
    }

    /// <summary>
    /// The headers of a request or a response, with a request's method and content type.
    /// </summary>
    public class HttpHeaders : IEnumerable<HttpHeader>
    {
        private readonly List<HttpHeader> _headers = new List<HttpHeader>();

        public string RequestType { get; set; }
        public string ContentType { get; set; }

        public void AddHeader(HttpHeader header)
        {
            _headers.Add(header);
        }

        public IEnumerator<HttpHeader> GetEnumerator()
        {
            return _headers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, _headers);
        }
    }

    public class HttpClientRequest
    {
        private string _contentString;
        private byte[] _contentBytes;
        private CrestronIO.Stream _contentStream;

        public UrlParser Url { get; set; }
        public RequestType RequestType { get; set; }
        public HttpHeaders Header { get; } = new HttpHeaders();

        /// <summary>
        /// Which of the three content properties is sent: the one set last.
        /// </summary>
        public ContentSource ContentSource { get; private set; }

        public string ContentString
        {
            get => _contentString;
            set
            {
                _contentString = value;
                ContentSource = ContentSource.ContentString;
            }
        }

        public byte[] ContentBytes
        {
            get => _contentBytes;
            set
            {
                _contentBytes = value;
                ContentSource = ContentSource.ContentBytes;
            }
        }

        public CrestronIO.Stream ContentStream
        {
            get => _contentStream;
            set
            {
                _contentStream = value;
                ContentSource = ContentSource.ContentStream;
            }
        }

        internal byte[] Content()
        {
            switch (ContentSource)
            {
                case ContentSource.ContentBytes:
                    return ContentBytes;
                case ContentSource.ContentStream:
                    if (ContentStream == null)
                    {
                        return null;
                    }

                    var copy = new System.IO.MemoryStream();
                    ContentStream.CopyTo(copy);
                    return copy.ToArray();
                default:
                    return ContentString == null ? null : Encoding.UTF8.GetBytes(ContentString);
            }
        }
    }

    public class HttpClientResponse
    {
        public int Code { get; internal set; }
        public string ContentString { get; internal set; }
        public HttpHeaders Header { get; } = new HttpHeaders();
    }

    public class HttpException : Exception
    {
        public HttpException(string message, HttpClientResponse response)
            : base(message)
        {
            Response = response;
        }

        public HttpClientResponse Response { get; }
    }

    public class HttpClient : IDisposable
    {
        public UrlParser Url { get; set; }

        /// <summary>
        /// Seconds a request may take while TimeoutEnabled is set.
        /// </summary>
        public int Timeout { get; set; }

        public bool TimeoutEnabled { get; set; }

        public HttpClientResponse Dispatch(HttpClientRequest request)
        {
            return HttpDispatcher.Send(new System.Net.Http.SocketsHttpHandler(), TimeoutEnabled ? Timeout : 0,
                request.RequestType.ToString(), request.Url, request.Header, request.Content());
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Sends one request through System.Net.Http and waits for its response.
    /// </summary>
    internal static class HttpDispatcher
    {
        internal static HttpClientResponse Send(System.Net.Http.HttpMessageHandler handler, int timeoutSeconds,
            string method, UrlParser url, HttpHeaders header, byte[] content)
        {
            using (var client = new System.Net.Http.HttpClient(handler))
            using (var message = new System.Net.Http.HttpRequestMessage(new System.Net.Http.HttpMethod(method.ToUpperInvariant()), url.Uri))
            {
                if (timeoutSeconds > 0)
                {
                    client.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
                }

                if (content != null)
                {
                    message.Content = new System.Net.Http.ByteArrayContent(content);
                    if (!string.IsNullOrEmpty(header.ContentType))
                    {
                        message.Content.Headers.TryAddWithoutValidation("Content-Type", header.ContentType);
                    }
                }

                foreach (var requestHeader in header)
                {
                    message.Headers.TryAddWithoutValidation(requestHeader.Name, requestHeader.Value);
                }

                using (var response = client.Send(message))
                using (var reader = new System.IO.StreamReader(response.Content.ReadAsStream()))
                {
                    var result = new HttpClientResponse { Code = (int)response.StatusCode, ContentString = reader.ReadToEnd() };
                    foreach (var responseHeader in response.Headers.Concat(response.Content.Headers))
                    {
                        foreach (var value in responseHeader.Value)
                        {
                            result.Header.AddHeader(new HttpHeader(responseHeader.Key, value));
                        }
                    }

                    return result;
                }
            }
        }
    }
}
