// Stand-in for the Crestron SIMPL# SDK's Crestron.SimplSharp.Net.Https namespace (an HTTPS client
// with basic or digest authentication), which no package registry serves. Requests are handed on to
// System.Net.Http, whose handler answers the server's authentication challenge with the credentials.
using System;
using System.Net;
using System.Net.Security;
using Crestron.SimplSharp.Net.Http;

namespace Crestron.SimplSharp.Net.Https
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

    public class HttpsHeader : HttpHeader
    {
        public HttpsHeader(string name, string value)
            : base(name, value)
        {
        }
    }

    public class HttpsClientRequest
    {
        public UrlParser Url { get; set; }
        public RequestType RequestType { get; set; }
        public HttpHeaders Header { get; } = new HttpHeaders();
        public string ContentString { get; set; }
    }

    public class HttpsClientResponse
    {
        public int Code { get; internal set; }
        public string ContentString { get; internal set; }
    }

    public class HttpsClient : IDisposable
    {
        public UrlParser Url { get; set; }

        /// <summary>
        /// Seconds a request may take while TimeoutEnabled is set.
        /// </summary>
        public int Timeout { get; set; }

        public bool TimeoutEnabled { get; set; }
        public AuthMethod AuthenticationMethod { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Whether the certificate must name the host.
        /// </summary>
        public bool HostVerification { get; set; } = true;

        /// <summary>
        /// Whether the certificate must chain to a trusted root.
        /// </summary>
        public bool PeerVerification { get; set; } = true;

        public HttpsClientResponse Dispatch(HttpsClientRequest request)
        {
            var allowedErrors = (HostVerification ? SslPolicyErrors.None : SslPolicyErrors.RemoteCertificateNameMismatch)
                                | (PeerVerification ? SslPolicyErrors.None : SslPolicyErrors.RemoteCertificateChainErrors);
            var handler = new System.Net.Http.SocketsHttpHandler();
            handler.SslOptions.RemoteCertificateValidationCallback = (sender, certificate, chain, errors) => (errors & ~allowedErrors) == SslPolicyErrors.None;
            if (AuthenticationMethod != AuthMethod.NONE)
            {
                handler.Credentials = new CredentialCache
                {
                    { request.Url.Uri, AuthenticationMethod == AuthMethod.DIGEST ? "Digest" : "Basic", new NetworkCredential(UserName, Password) }
                };
            }

            var content = request.ContentString == null ? null : System.Text.Encoding.UTF8.GetBytes(request.ContentString);
            var response = HttpDispatcher.Send(handler, TimeoutEnabled ? Timeout : 0, request.RequestType.ToString(), request.Url, request.Header, content);
            return new HttpsClientResponse { Code = response.Code, ContentString = response.ContentString };
        }

        public void Dispose()
        {
        }
    }
}
