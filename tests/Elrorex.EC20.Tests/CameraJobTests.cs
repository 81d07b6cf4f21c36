using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Elrorex.EC20.CameraStandIn;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Elrorex.EC20.Tests
{
    /// <summary>
    /// Each job from the module's signals, as the start program drives them, against the camera
    /// stand-in on 127.0.0.1.
    /// </summary>
    public class CameraJobTests : IDisposable
    {
        /// <summary>
        /// Last value the program reported for each output name. A name never reported reads as
        /// null through Output, which is how tests prove that no feedback was sent at all, as
        /// distinct from "0".
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _outputs = new ConcurrentDictionary<string, string>();
        private readonly Camera _camera = new Camera();
        private WebApplication _app;
        private SimplProgram.SimplProgram _program;

        /// <summary>
        /// Starts the camera and the module on it, and pushes ENABLE.
        /// </summary>
        private SimplProgram.SimplProgram Enable(string password = "admin", bool https = false)
        {
            // Port 0 makes the camera take a free HTTP port. With https it also listens on 443,
            // and the program is pointed at 443 rather than at the HTTP port, so that port must be
            // free on the test machine.
            _app = _camera.Start(0, https ? 443 : null);
            var port = https ? 443 : new Uri(_app.Urls.First()).Port;
            // The username is fixed to "admin" to match the camera's default Username. Only the
            // password varies, which lets tests provoke digest failures.
            _program = new SimplProgram.SimplProgram("127.0.0.1", (ushort)port, "admin", password, (name, value) => _outputs[name] = value);
            _program.Push("ENABLE");
            return _program;
        }

        private string Output(string name)
        {
            return _outputs.TryGetValue(name, out var value) ? value : null;
        }

        /// <summary>
        /// Waits for an output to take a value, past the driver's polls if need be.
        /// </summary>
        private void Expect(string name, string value, int seconds = 10)
        {
            // Polls every 50 ms and counts only the sleeps. With the default 10 seconds that is at
            // most 200 checks, so the real wait can run longer. The assertion after the loop
            // reports the value actually seen on timeout.
            for (var waited = 0; Output(name) != value && waited < seconds * 1000; waited += 50)
            {
                Thread.Sleep(50);
            }

            Assert.Equal(value, Output(name));
        }

        /// <summary>
        /// PREFIX_ON, _OFF and _TOGGLE reach the camera, and PREFIX_ON_FEEDBACK or _OFF_FEEDBACK follows.
        /// </summary>
        private void SwitchOnOffAndToggle(string prefix, Func<string> camera, string on, string off)
        {
            // The order matters. TOGGLE comes right after OFF, so it is expected to turn the
            // feature back on and raise the _ON feedback. The camera value is asserted at once,
            // but the feedback is awaited.
            foreach (var (command, value, feedback) in new[] { ("_ON", on, "_ON"), ("_OFF", off, "_OFF"), ("_TOGGLE", on, "_ON") })
            {
                _program.Pulse(prefix + command);
                Assert.Equal(value, camera());
                Expect(prefix + feedback + "_FEEDBACK", "1");
            }
        }

        public void Dispose()
        {
            // Releasing ENABLE before stopping the app keeps the program from polling a server
            // that is shutting down. The null checks cover an Enable that threw before assigning
            // these fields.
            _program?.Release("ENABLE");
            _app?.StopAsync().Wait();
        }

        [Fact]
        public async Task EnableConnectsAndPollsUntilReleasedOrTheCameraIsGone()
        {
            var program = Enable();
            Expect("CONNECTED", "1");
            Assert.Equal("Connected", Output("CONNECTION_STATUS"));

            program.Release("ENABLE");
            // CONNECTED must drop to "0" as soon as Release returns, without waiting for a poll.
            Assert.Equal("0", Output("CONNECTED"));
            // With ENABLE released, the request count must not grow at all during the 5.5 s that
            // follow. The count includes refused requests, so any poll would show.
            var requests = _camera.Requests;
            Thread.Sleep(5500);
            Assert.Equal(requests, _camera.Requests);

            program.Push("ENABLE");
            Expect("CONNECTED", "1");
            await _app.StopAsync();
            Expect("CONNECTED", "0");
            // Once the camera is stopped, the program must notice on its own, drop CONNECTED and
            // report a status starting with "Internal server error".
            Assert.StartsWith("Internal server error", Output("CONNECTION_STATUS"));
        }

        [Fact]
        public void DeviceAndNetworkInformationComeFromTheCamera()
        {
            _camera.DeviceName = "Studio left";
            _camera.SerialNumber = "SN 4711";
            _camera.VersionInfo = "SOC OS d7.1.3 (00070103) SDK d3.18.2 (000b0012) HP v1.2.1 (00040002)";
            _camera.Model = "EC20-B";
            _camera.IPAddress = "10.0.0.20";
            _camera.MacAddress = "02:00:00:00:47:11";
            Enable();
            // Only MAC_ADDRESSS is awaited and the other outputs are read at once. The test
            // therefore relies on them being set no later than that one.
            Expect("MAC_ADDRESSS", "02:00:00:00:47:11");
            // FIRMWARE_VERSION is expected as "7.1.3", the SOC OS part of VersionInfo without its
            // leading "d". NETMASK, GATEWAY and DNS come from the camera's defaults.
            Assert.Equal(new[] { "Studio left", "SN 4711", "7.1.3", "EC20-B", "10.0.0.20", "255.0.0.0", "127.0.0.1", "127.0.0.1" },
                new[] { "DEVICE_NAME", "SERIAL_NUMBER", "FIRMWARE_VERSION", "MODEL_NUMBER", "REPORTED_IPADDRESS", "NETMASK", "GATEWAY", "DNS" }.Select(Output));
        }

        [Fact]
        public void AWrongPasswordIsNotAuthenticatedAndGetsNoFeedbackUntilTheRightOne()
        {
            var program = Enable("wrong");
            // Every request is answered with 401, so the status is "Not authenticated" and no
            // feedback output is ever reported, not even CONNECTED.
            Expect("CONNECTION_STATUS", "Not authenticated");
            Assert.Null(Output("DEVICE_NAME"));
            Assert.Null(Output("CONNECTED"));
            Assert.Null(Output("POWER_ON_FEEDBACK"));

            // Setting the right password recovers without releasing and pushing ENABLE again.
            program.Set("PASSWORD", "admin");
            Expect("CONNECTED", "1");
            Expect("DEVICE_NAME", "EC20");
        }

        [Fact]
        public void Port443ConnectsOverHttpsWithDigest()
        {
            var program = Enable(https: true);
            Expect("CONNECTED", "1");
            Expect("DEVICE_NAME", "EC20");

            // A wrong password after a working connection gives a different status than in the
            // HTTP test, and it turns an existing CONNECTED "1" back to "0".
            program.Set("PASSWORD", "wrong");
            Expect("CONNECTION_STATUS", "Incorrect username or password");
            Expect("CONNECTED", "0");
        }

        [Fact]
        public void PowerCommandsChangeTheCameraAndFeedbackFollowsTheWarmUpOrCoolDownPoll()
        {
            var program = Enable();
            Expect("POWER_ON_FEEDBACK", "1");

            program.Pulse("POWER_TOGGLE");
            // POWER_TOGGLE from the awake state puts the camera in standby. Both feedbacks read
            // "0" during the transition, and POWER_OFF_FEEDBACK must follow within 8 s.
            Assert.Equal("off", _camera.Standby);
            Assert.Equal(new[] { "0", "0" }, new[] { Output("POWER_ON_FEEDBACK"), Output("POWER_OFF_FEEDBACK") });
            Expect("POWER_OFF_FEEDBACK", "1", 8);

            program.Pulse("POWER_ON");
            Assert.Equal("on", _camera.Standby);
            // After POWER_ON, both feedbacks must stay "0" for 12 s. POWER_ON_FEEDBACK must then
            // arrive within the next 6 s, so between 12 and 18 s in all.
            Thread.Sleep(12000);
            Assert.Equal(new[] { "0", "0" }, new[] { Output("POWER_ON_FEEDBACK"), Output("POWER_OFF_FEEDBACK") });
            Expect("POWER_ON_FEEDBACK", "1", 6);

            program.Pulse("POWER_OFF");
            Assert.Equal("off", _camera.Standby);
        }

        [Fact]
        public void PanAndTiltMoveAtTheirSpeedsWhileHeld()
        {
            var program = Enable();
            Expect("CONNECTED", "1");
            // The expected bodies pin the speed mapping: PAN_SPEED 100 is sent as pan_speed "24"
            // and TILT_SPEED 50 as tilt_speed "10". The camera stores the JSON as it came in, so
            // field order and quoting must match exactly.
            program.Set("PAN_SPEED", "100");
            program.Set("TILT_SPEED", "50");
            var moves = new[]
            {
                ("PAN_LEFT", "{\"action\":\"left\",\"pan_speed\":\"24\"}"),
                ("PAN_RIGHT", "{\"action\":\"right\",\"pan_speed\":\"24\"}"),
                ("TILT_UP", "{\"action\":\"up\",\"tilt_speed\":\"10\"}"),
                ("TILT_DOWN", "{\"action\":\"down\",\"tilt_speed\":\"10\"}"),
                ("PANTILT_UPLEFT", "{\"action\":\"upleft\",\"pan_speed\":\"24\",\"tilt_speed\":\"10\"}"),
                ("PANTILT_UPRIGHT", "{\"action\":\"upright\",\"pan_speed\":\"24\",\"tilt_speed\":\"10\"}"),
                ("PANTILT_DOWNLEFT", "{\"action\":\"downleft\",\"pan_speed\":\"24\",\"tilt_speed\":\"10\"}"),
                ("PANTILT_DOWNRIGHT", "{\"action\":\"downright\",\"pan_speed\":\"24\",\"tilt_speed\":\"10\"}"),
            };
            foreach (var (signal, move) in moves)
            {
                program.Push(signal);
                // Holding a direction sends the move at once, and releasing it sends a bare stop
                // that replaces it.
                Assert.Equal(move, _camera.Movements["pan-tilt"]);
                program.Release(signal);
                Assert.Equal("{\"action\":\"stop\"}", _camera.Movements["pan-tilt"]);
            }
        }

        [Fact]
        public void ZoomAndFocusMoveWhileHeldAndFocusModeIsSet()
        {
            var program = Enable();
            Expect("CONNECTED", "1");
            // ZOOM_SPEED 100 is sent as speed "7" and FOCUS_SPEED 50 as "4". Focus bodies use a
            // capital "Speed", and their stop carries Speed as null; string comparison makes both
            // visible.
            program.Set("ZOOM_SPEED", "100");
            program.Set("FOCUS_SPEED", "50");
            var moves = new[]
            {
                ("ZOOM_IN", "zoom", "{\"action\":\"tele\",\"speed\":\"7\",\"type\":\"standard\"}", "{\"action\":\"stop\",\"type\":\"standard\"}"),
                ("ZOOM_OUT", "zoom", "{\"action\":\"wide\",\"speed\":\"7\",\"type\":\"standard\"}", "{\"action\":\"stop\",\"type\":\"standard\"}"),
                ("FOCUS_NEAR", "focus", "{\"action\":\"near\",\"Speed\":\"4\",\"type\":\"standard\"}", "{\"action\":\"stop\",\"Speed\":null,\"type\":\"standard\"}"),
                ("FOCUS_FAR", "focus", "{\"action\":\"far\",\"Speed\":\"4\",\"type\":\"standard\"}", "{\"action\":\"stop\",\"Speed\":null,\"type\":\"standard\"}"),
            };
            foreach (var (signal, kind, move, stop) in moves)
            {
                program.Push(signal);
                Assert.Equal(move, _camera.Movements[kind]);
                program.Release(signal);
                Assert.Equal(stop, _camera.Movements[kind]);
            }

            // Focus mode 2 is sent as "manual", echoed back as feedback 2 and named "Manual".
            program.Set("FOCUS_MODE", "2");
            Assert.Equal("manual", _camera.FocusMode);
            Expect("FOCUS_MODE_FEEDBACK", "2");
            Expect("FOCUS_MODE_CURRENTMODE_NAME", "Manual");
        }

        [Fact]
        public void HomeAndPresetsReachTheCameraAndAPresetOver255IsRefused()
        {
            var program = Enable();
            Expect("CONNECTED", "1");
            // Any pan marks the camera "moved". Saving preset 7 right after HOME stores "home", so
            // recalling it after PAN_RIGHT must bring back "home".
            program.Pulse("PAN_LEFT");
            Assert.Equal("moved", _camera.Position);
            program.Pulse("HOME");
            Assert.Equal("home", _camera.Position);
            program.Set("PRESET_SAVE", "7");
            program.Pulse("PAN_RIGHT");
            program.Set("PRESET_RECALL", "7");
            Assert.Equal("home", _camera.Position);

            // Neither number may add a preset. Saving 255 then adds a second key, so 255 is the
            // highest accepted number.
            program.Set("PRESET_SAVE", "300");
            program.Set("PRESET_RECALL", "256");
            Assert.Equal(new[] { 7 }, _camera.Presets.Keys);
            program.Set("PRESET_SAVE", "255");
            Assert.Equal(new[] { 7, 255 }, _camera.Presets.Keys.OrderBy(preset => preset));
        }

        [Fact]
        public void TrackingCommandsAndModeWithItsName()
        {
            var program = Enable();
            Expect("CONNECTED", "1");
            SwitchOnOffAndToggle("TRACKING", () => _camera.TrackingEnable, "on", "off");

            // Tracking mode 2 is sent as "zone", echoed back as feedback 2 and named "Zone".
            program.Set("TRACKING_MODE", "2");
            Assert.Equal("zone", _camera.TrackingMode);
            Expect("TRACKING_MODE_FEEDBACK", "2");
            Expect("TRACKING_MODE_CURRENTMODE_NAME", "Zone");
        }

        [Fact]
        public void AutoZoomCommandsWithTheirFeedback()
        {
            Enable();
            Expect("CONNECTED", "1");
            // Auto zoom travels through the tracking settings file as "1" for on and "0" for off,
            // not as "on" and "off".
            SwitchOnOffAndToggle("TRACKING_AUTOZOOM", () => _camera.AutoZoom, "1", "0");
        }

        [Fact]
        public void TallyCommandsActionAndColourWithTheirNames()
        {
            var program = Enable();
            Expect("CONNECTED", "1");
            SwitchOnOffAndToggle("TALLY", () => _camera.TallyEnable, "on", "off");

            // Tally action 2 is sent as "blink" and colour 1 as "green". The feedback outputs echo
            // the numbers, while the name outputs carry the capitalised words.
            program.Set("TALLY_ACTION", "2");
            program.Set("TALLY_COLOUR", "1");
            Assert.Equal(new[] { "blink", "green" }, new[] { _camera.TallyAction, _camera.TallyOption });
            Expect("TALLY_ACTION_CURRENTACTION_NAME", "Blink");
            Expect("TALLY_COLOUR_CURRENTCOLOUR_NAME", "Green");
            Assert.Equal(new[] { "2", "1" }, new[] { Output("TALLY_ACTION_FEEDBACK"), Output("TALLY_COLOUR_FEEDBACK") });
        }
    }
}
