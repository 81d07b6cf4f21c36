/*
 * Drives SimplProgram the way a SIMPL module would, through its constructor parameters and its
 * named inputs. Each test builds a program with Start, which records every named output in
 * _outputs and also queues DEBUG_MESSAGE values. The test then feeds inputs with Set, Push and
 * Release and reads back the feedback outputs. Answer and WaitFor support the debug test, which
 * needs a real HTTP endpoint on loopback for the driver to send requests to.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Elrorex.EC20.SimplProgram;
using Xunit;

namespace Elrorex.EC20.Tests
{
    public class SimplModuleTests
    {
        /// <summary>
        /// Holds only the latest value per output name, and it is shared by every program a test
        /// starts.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _outputs = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Keeps every DEBUG_MESSAGE value in arrival order, since _outputs would hold only the
        /// last piece.
        /// </summary>
        private readonly ConcurrentQueue<string> _debugMessages = new ConcurrentQueue<string>();

        private SimplProgram.SimplProgram Start(string address, ushort port, string username, string password)
        {
            return new SimplProgram.SimplProgram(address, port, username, password, (name, value) =>
            {
                _outputs[name] = value;
                if (name == "DEBUG_MESSAGE")
                {
                    _debugMessages.Enqueue(value);
                }
            });
        }

        [Fact]
        public void SettingsComeFromTheParametersAndTheInputsWithTheirFeedback()
        {
            // Empty address, port 0 and empty credentials give the defaults: an empty address,
            // port 443 and admin/admin.
            Start(string.Empty, 0, string.Empty, string.Empty);
            Assert.Equal(new[] { "", "443", "443", "admin", "admin" },
                new[] { "DEVICE_ADDRESS_FEEDBACK", "PORT_FEEDBACK", "PORT_STRING_FEEDBACK", "USERNAME_FEEDBACK", "PASSWORD_FEEDBACK" }.Select(name => _outputs[name]));

            // This second program writes into the same dictionary, overwriting the first program's
            // feedback.
            var program = Start("127.0.0.1", 8080, "operator", "secret");
            Assert.Equal(new[] { "127.0.0.1", "8080", "8080", "operator", "secret" },
                new[] { "DEVICE_ADDRESS_FEEDBACK", "PORT_FEEDBACK", "PORT_STRING_FEEDBACK", "USERNAME_FEEDBACK", "PASSWORD_FEEDBACK" }.Select(name => _outputs[name]));

            // PORT and PORT_STRING are two inputs for one setting, so setting either one updates
            // both feedbacks.
            program.Set("DEVICE_ADDRESS", "127.0.0.2");
            program.Set("PORT", "9000");
            Assert.Equal(new[] { "127.0.0.2", "9000", "9000" }, new[] { _outputs["DEVICE_ADDRESS_FEEDBACK"], _outputs["PORT_FEEDBACK"], _outputs["PORT_STRING_FEEDBACK"] });
            program.Set("PORT_STRING", "9100");
            Assert.Equal(new[] { "9100", "9100" }, new[] { _outputs["PORT_FEEDBACK"], _outputs["PORT_STRING_FEEDBACK"] });
            // "80x" does not parse as a port, so both feedbacks keep 9100.
            program.Set("PORT_STRING", "80x");
            Assert.Equal(new[] { "9100", "9100" }, new[] { _outputs["PORT_FEEDBACK"], _outputs["PORT_STRING_FEEDBACK"] });
            program.Set("USERNAME", "admin2");
            program.Set("PASSWORD", "secret2");
            Assert.Equal(new[] { "admin2", "secret2" }, new[] { _outputs["USERNAME_FEEDBACK"], _outputs["PASSWORD_FEEDBACK"] });
        }

        [Fact]
        public void SpeedInputsReachTheirFeedback()
        {
            var program = Start("127.0.0.1", 8080, "admin", "admin");
            var speeds = new[] { "PAN_SPEED", "TILT_SPEED", "ZOOM_SPEED", "FOCUS_SPEED" };
            // Every speed starts at 50.
            Assert.All(speeds, speed => Assert.Equal("50", _outputs[speed + "_FEEDBACK"]));

            for (var i = 0; i < speeds.Length; i++)
            {
                // Distinct values from 10 to 13 show that each input reaches its own feedback and
                // not another's.
                program.Set(speeds[i], (10 + i).ToString());
            }

            Assert.Equal(new[] { "10", "11", "12", "13" }, speeds.Select(speed => _outputs[speed + "_FEEDBACK"]));
        }

        /// <summary>
        /// Answers every request on 127.0.0.1 with the same body, counting the requests.
        /// </summary>
        private static HttpListener Answer(string body, out ushort port, Action onRequest)
        {
            // Port 0 makes the OS pick a free port; it is released at once and reused for the
            // HttpListener.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = (ushort)((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Each answered request schedules the next accept, so requests are served one after
            // another. OnlyOnRanToCompletion ends the chain when an accept does not complete,
            // instead of reading its Result.
            void ServeNext()
            {
                listener.GetContextAsync().ContinueWith(next =>
                {
                    var bytes = Encoding.UTF8.GetBytes(body);
                    next.Result.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    next.Result.Response.Close();
                    // Counted after the response is closed, so a counted request has already
                    // received its body.
                    onRequest();
                    ServeNext();
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }

            ServeNext();
            return listener;
        }

        /// <summary>
        /// Polls every 50 ms for up to about 10 seconds and returns quietly on timeout, so callers
        /// assert afterwards.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (var waited = 0; !condition() && waited < 10000; waited += 50)
            {
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void DriverLogLinesReachDebugMessageInSimplPiecesOnlyWhileDebugIsHeld()
        {
            // 600 characters push the logged response past one SIMPL string, so it must arrive in
            // pieces; concatenating them rebuilds the note.
            var note = new string('x', 600);
            var requests = 0;
            var listener = Answer("{\"action\":\"on\",\"note\":\"" + note + "\"}", out var port, () => Interlocked.Increment(ref requests));
            var program = Start("127.0.0.1", port, "admin", "admin");

            program.Set("DEBUG_LEVEL", "5");
            program.Push("ENABLE_DEBUG");
            program.Push("ENABLE");
            WaitFor(() => string.Concat(_debugMessages).Contains(note));
            Assert.Contains(note, string.Concat(_debugMessages));
            // No piece exceeds 254 characters, and at least one is exactly 254, so long lines are
            // cut at full width.
            Assert.All(_debugMessages, piece => Assert.True(piece.Length <= 254));
            Assert.Contains(_debugMessages, piece => piece.Length == 254);

            program.Release("ENABLE_DEBUG");
            program.Release("ENABLE");
            // Cleared only after ENABLE_DEBUG is released, so anything queued from here on was
            // logged without debug.
            _debugMessages.Clear();
            var before = requests;
            program.Push("ENABLE");
            // Waits for at least two new requests plus 200 ms, giving the driver time to log if it
            // still would. No DEBUG_MESSAGE may appear.
            WaitFor(() => requests > before + 1);
            Thread.Sleep(200);
            program.Release("ENABLE");
            Assert.True(requests > before + 1);
            Assert.Empty(_debugMessages);
            listener.Stop();
        }
    }
}
