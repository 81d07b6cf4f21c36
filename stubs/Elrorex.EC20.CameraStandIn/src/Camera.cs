// Stand-in for the Elrorex EC20 camera, a device these machines lack: a small web app on 127.0.0.1
// that answers the camera API the way ElrorexEC20 reads it. It checks HTTP digest authentication
// (MD5, qop="auth", only nonces it issued), keeps the camera's state and prints each command it
// receives. Its arguments are the HTTP port, the username and the password (8080, admin, admin by
// default); it also listens for HTTPS on 443 with a self-signed certificate made at start.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Elrorex.EC20.CameraStandIn
{
    /// <summary>
    /// The camera's state and its web API. Commands change the state; the API's GETs report it.
    /// </summary>
    public class Camera
    {
        private const string Realm = "EC20";
        private readonly ConcurrentDictionary<string, bool> _issuedNonces = new ConcurrentDictionary<string, bool>();
        private readonly object _stateLock = new object();
        private int _requests;

        public string Username { get; set; } = "admin";
        public string Password { get; set; } = "admin";

        public string DeviceName { get; set; } = "EC20";
        public string SerialNumber { get; set; } = "EC20-0001";
        public string Model { get; set; } = "EC20";
        public string VersionInfo { get; set; } = "SOC OS d6.2.54 (00060236) SDK d3.18.2 (000b0012) HP v1.2.1 (00040002)";
        public string IPAddress { get; set; } = "127.0.0.1";
        public string Netmask { get; set; } = "255.0.0.0";
        public string Gateway { get; set; } = "127.0.0.1";
        public string Dns { get; set; } = "127.0.0.1";
        public string MacAddress { get; set; } = "02:00:00:00:00:20";

        /// <summary>
        /// "on" while the camera is awake, "off" in standby.
        /// </summary>
        public string Standby { get; private set; } = "on";
        public string TrackingEnable { get; private set; } = "off";
        public string TrackingMode { get; private set; } = "tracking";
        public string TallyEnable { get; private set; } = "off";
        public string TallyAction { get; private set; } = "on";
        public string TallyOption { get; private set; } = "red";
        public string TallyStatus { get; private set; } = "normal";
        public string FocusMode { get; private set; } = "auto";
        public string AutoZoom { get; private set; } = "0";

        /// <summary>
        /// "home" after the home command, "moved" after any pan, tilt or zoom, or what a recalled
        /// preset held.
        /// </summary>
        public string Position { get; private set; } = "home";
        public ConcurrentDictionary<int, string> Presets { get; } = new ConcurrentDictionary<int, string>();

        /// <summary>
        /// The last relative move of each kind (pan-tilt, zoom, focus) as the JSON it came in.
        /// </summary>
        public ConcurrentDictionary<string, string> Movements { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Every request received, refused ones included.
        /// </summary>
        public int Requests => _requests;

        public static void Main(string[] args)
        {
            var camera = new Camera();
            camera.Username = args.Length > 1 ? args[1] : camera.Username;
            camera.Password = args.Length > 2 ? args[2] : camera.Password;
            var app = camera.Start(args.Length > 0 ? int.Parse(args[0]) : 8080, 443);
            Console.WriteLine("EC20 camera stand-in on {0}, user {1}", string.Join(" and ", app.Urls), camera.Username);
            app.WaitForShutdown();
        }

        /// <summary>
        /// Listens on 127.0.0.1: HTTP on httpPort (0 takes a free one, see the app's Urls) and, when
        /// httpsPort is given, HTTPS with a new self-signed certificate.
        /// </summary>
        public WebApplication Start(int httpPort, int? httpsPort)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(kestrel =>
            {
                kestrel.Listen(System.Net.IPAddress.Loopback, httpPort);
                if (httpsPort != null)
                {
                    kestrel.Listen(System.Net.IPAddress.Loopback, httpsPort.Value, listen => listen.UseHttps(SelfSignedCertificate()));
                }
            });
            var app = builder.Build();
            app.Use(Authenticate);

            app.MapGet("/api/v1/misc/standby", () => StandbyState());
            app.MapPost("/api/v1/misc/standby", (HttpContext context) => Update(context, body => Take(body, "action", value => Standby = value, "on", "off"), StandbyState));
            app.MapGet("/api/v1/ai/param", () => TrackingState());
            app.MapPost("/api/v1/ai/param", (HttpContext context) => Update(context, body =>
            {
                Take(body, "enable", value => TrackingEnable = value, "on", "off");
                Take(body, "mode", value => TrackingMode = value, "tracking", "zone");
            }, TrackingState));
            app.MapGet("/api/v1/tally/param", () => TallyState());
            app.MapPost("/api/v1/tally/param", (HttpContext context) => Update(context, body =>
            {
                Take(body, "enable", value => TallyEnable = value, "on", "off");
                Take(body, "action", value => TallyAction = value, "off", "blink", "on");
                Take(body, "tallyOption", value => TallyOption = value, "green", "red");
                Take(body, "status", value => TallyStatus = value);
            }, TallyState));
            app.MapGet("/api/v1/focus/mode", () => FocusState());
            app.MapPost("/api/v1/focus/mode", (HttpContext context) => Update(context, body =>
            {
                // A toggle switches between auto and manual focus.
                Take(body, "mode", value => FocusMode = value == "toggle" ? (FocusMode == "auto" ? "manual" : "auto") : value, "auto", "manual", "onepush", "toggle");
            }, FocusState));
            app.MapPost("/api/v1/movement/relative/{kind:regex(^(pan-tilt|zoom|focus)$)}", (HttpContext context, string kind) => Update(context, body =>
            {
                Movements[kind] = body.ToJsonString();
                if (kind != "focus" && (string)body["action"] != "stop")
                {
                    Position = "moved";
                }
            }, () => string.Empty));
            app.MapGet("/cgi-bin/ptzctrl.cgi", (HttpContext context) => PtzControl(context.Request.QueryString.Value.TrimStart('?').Split('&')));
            app.MapMethods("/cgi-bin/param.cgi", new[] { "GET", "POST" }, (HttpContext context) => Parameters(context));

            app.Start();
            return app;
        }

        private static X509Certificate2 SelfSignedCertificate()
        {
            using (var key = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var names = new SubjectAlternativeNameBuilder();
                names.AddIpAddress(System.Net.IPAddress.Loopback);
                request.CertificateExtensions.Add(names.Build());
                return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            }
        }

        // --- Digest authentication --- //

        /// <summary>
        /// Passes a request with a valid digest answer on, and prints it; refuses any other with 401
        /// and a new nonce.
        /// </summary>
        private async Task Authenticate(HttpContext context, RequestDelegate next)
        {
            Interlocked.Increment(ref _requests);
            var request = context.Request;
            var command = $"{request.Method} {request.Path}{request.QueryString}";
            if (!Authorized(request))
            {
                var nonce = Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(16));
                _issuedNonces[nonce] = true;
                Console.WriteLine("401 {0}", command);
                context.Response.StatusCode = 401;
                context.Response.Headers.WWWAuthenticate = $"Digest realm=\"{Realm}\", qop=\"auth\", nonce=\"{nonce}\", algorithm=MD5";
                return;
            }

            var body = await new StreamReader(request.Body).ReadToEndAsync();
            context.Items["body"] = body;
            Console.WriteLine("{0} {1}", command, body);
            await next(context);
        }

        private bool Authorized(HttpRequest request)
        {
            string header = request.Headers.Authorization;
            if (header == null || !header.StartsWith("Digest ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var fields = Regex.Matches(header.Substring(7), "(\\w+)=(?:\"([^\"]*)\"|([^,\\s]*))")
                              .GroupBy(field => field.Groups[1].Value.ToLowerInvariant())
                              .ToDictionary(field => field.Key, field => field.Last().Groups[2].Success ? field.Last().Groups[2].Value : field.Last().Groups[3].Value);
            string Field(string name) => fields.TryGetValue(name, out var value) ? value : string.Empty;
            if (Field("username") != Username || Field("realm") != Realm || Field("qop") != "auth"
                || !_issuedNonces.ContainsKey(Field("nonce")) || Field("uri") != $"{request.Path}{request.QueryString}")
            {
                return false;
            }

            var secret = Md5($"{Username}:{Realm}:{Password}");
            var call = Md5($"{request.Method}:{Field("uri")}");
            return Field("response") == Md5($"{secret}:{Field("nonce")}:{Field("nc")}:{Field("cnonce")}:auth:{call}");
        }

        private static string Md5(string text)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }

        // --- The API --- //

        private object StandbyState() => new { action = Standby };
        private object TrackingState() => new { enable = TrackingEnable, mode = TrackingMode };
        private object TallyState() => new { enable = TallyEnable, action = TallyAction, tallyOption = TallyOption, status = TallyStatus };
        private object FocusState() => new { mode = FocusMode };

        /// <summary>
        /// Applies a JSON command to the state and answers with the state that follows.
        /// </summary>
        private IResult Update(HttpContext context, Action<JsonNode> apply, Func<object> state)
        {
            var body = JsonNode.Parse((string)context.Items["body"]);
            lock (_stateLock)
            {
                apply(body);
                var answer = state();
                return answer is string text ? Results.Text(text) : Results.Json(answer);
            }
        }

        /// <summary>
        /// Sets a field from a command that names it with one of the allowed values, or with any text
        /// when none are listed. Other values leave the field as it is.
        /// </summary>
        private static void Take(JsonNode body, string name, Action<string> set, params string[] allowed)
        {
            if (body[name] is JsonValue value && value.TryGetValue(out string text) && (allowed.Length == 0 || allowed.Contains(text)))
            {
                set(text);
            }
        }

        /// <summary>
        /// ptzcmd&amp;home&amp;…, ptzcmd&amp;poscall&amp;N and ptzcmd&amp;posset&amp;N.
        /// </summary>
        private IResult PtzControl(string[] command)
        {
            lock (_stateLock)
            {
                if (command.Length > 1 && command[0] == "ptzcmd" && command[1] == "home")
                {
                    Position = "home";
                }
                else if (command.Length > 2 && command[0] == "ptzcmd" && int.TryParse(command[2], out var preset) && preset >= 0 && preset <= 255
                         && (command[1] == "poscall" || command[1] == "posset"))
                {
                    if (command[1] == "posset")
                    {
                        Presets[preset] = Position;
                    }
                    else if (Presets.TryGetValue(preset, out var position))
                    {
                        Position = position;
                    }
                }
                else
                {
                    return Results.BadRequest();
                }

                return Results.Text(string.Empty);
            }
        }

        /// <summary>
        /// get_device_conf and get_network_conf answer name="value" lines; get_path and write_path read
        /// and write the tracking settings file, /data/track.conf.
        /// </summary>
        private IResult Parameters(HttpContext context)
        {
            var form = QueryHelpers.ParseQuery((string)context.Items["body"]);
            var trackingFile = form.TryGetValue("path", out var path) && path == "/data/track.conf";
            lock (_stateLock)
            {
                switch (context.Request.QueryString.Value.TrimStart('?'))
                {
                    case "get_device_conf":
                        return Results.Text($"devname=\"{DeviceName}\"\nserial_num=\"{SerialNumber}\"\ndevice_model=\"{Model}\"\nversioninfo=\"{VersionInfo}\"\n");
                    case "get_network_conf":
                        return Results.Text($"ipaddr=\"{IPAddress}\"\nnetmask=\"{Netmask}\"\ngateway=\"{Gateway}\"\nfdns=\"{Dns}\"\nmacaddr=\"{MacAddress}\"\n");
                    case "get_path" when trackingFile:
                        return Results.Text($"tracking.auto_zoom=\"{AutoZoom}\"\n");
                    case "write_path" when trackingFile:
                        if (form.TryGetValue("tracking.auto_zoom", out var autoZoom) && (autoZoom == "0" || autoZoom == "1"))
                        {
                            AutoZoom = autoZoom;
                            return Results.Text("success");
                        }

                        return Results.Text("error");
                    default:
                        return Results.NotFound();
                }
            }
        }
    }
}
