/*
 * Adapts one ElrorexEC20 client to the ushort, int and string signals of a SIMPL+ module. Settings
 * are stored here first: writes to Enable, Address and Port rebuild the client through Restart
 * under _clientLock, while credentials and speeds go to the running client and are kept for the
 * next one. Commands go through Send, which does nothing while there is no client. Subscribe turns
 * each client event into this object's event, with bools as 1 or 0 and enums as a number and a
 * name, and Raise drops events from a client that is no longer _client. Logging uses a
 * per-instance provider fetched from InstanceManager by a GUID.
 */
using System;

using Elrorex.EC20.Rest;
using Elrorex.EC20.REST.DTO;

namespace Elrorex.EC20.CrestronModule
{
    /// <summary>
    /// One camera as the SIMPL+ module sees it: its settings, commands and feedback in SIMPL+ types.
    /// While enabled it drives one ElrorexEC20, registered in InstanceManager under this object's id.
    /// Every event is raised with this object as its sender.
    /// </summary>
    public class SPlusElrorexEC20
    {
        /// <summary>
        /// A new GUID per object; the key under which InstanceManager keeps this object's logger,
        /// client, debug flag and level.
        /// </summary>
        private readonly string _id = Guid.NewGuid().ToString();
        private readonly SPlusLogProvider _log;
        /// <summary>
        /// Serializes writes to Enable, Address and Port so only one Restart runs at a time; other
        /// setters, Send and Raise do not take it.
        /// </summary>
        private readonly object _clientLock = new object();

        /// <summary>
        /// Null while disabled, and stays null if Restart fails before assigning it; read without
        /// the lock by Send and Raise.
        /// </summary>
        private ElrorexEC20 _client;
        private bool _enabled;

        // The address is the module's to set; the rest start at ElrorexEC20's own defaults.
        private string _address = string.Empty;
        private ushort _port = 443;
        private string _username = "admin";
        private string _password = "admin";
        private ushort _panSpeed = 50;
        private ushort _tiltSpeed = 50;
        private ushort _zoomSpeed = 50;
        private ushort _focusSpeed = 50;

        // SPlusLogProvider starts at Information, level 3.
        private ushort _debugLevel = 3;
        /// <summary>
        /// Starts at 0; it is only echoed back by the getter.
        /// </summary>
        private ushort _debug;

        public SPlusElrorexEC20()
        {
            // The provider is fetched here, once, so log calls work before Enable is ever written.
            _log = InstanceManager.GetLogger(_id);
            // The provider's own sender is dropped and this object is sent instead; lines arrive
            // only when the provider emits them, which it does not while disabled.
            _log.OnSimplLogEvent += (sender, e) => OnNewDebugMessage?.Invoke(this, new SPlusDebugMessageEventArgs(e.Data));
        }

        // --- Events --- //

        public event EventHandler<SPlusIntegerEventArgs> OnPowerStateChanged;
        /// <summary>
        /// Carries 1 or 0 from the client's online state; Restart also raises 0 whenever it lets a
        /// client go.
        /// </summary>
        public event EventHandler<SPlusIntegerEventArgs> OnConnectedStateChanged;
        public event EventHandler<SPlusIntegerEventArgs> OnAutoTrackingChanged;
        public event EventHandler<SPlusIntegerEventArgs> OnAutoZoomChanged;
        public event EventHandler<SPlusIntegerEventArgs> OnTallyEnableChanged;
        /// <summary>
        /// Each mode, action and colour arrives as its enum number here and, straight after, as its
        /// member name in the matching NameChanged event.
        /// </summary>
        public event EventHandler<SPlusUnsignedAnalogEventArgs> OnTrackingModeChanged;
        public event EventHandler<SPlusUnsignedAnalogEventArgs> OnTallyActionChanged;
        public event EventHandler<SPlusUnsignedAnalogEventArgs> OnTallyColourChanged;
        public event EventHandler<SPlusUnsignedAnalogEventArgs> OnFocusModeChanged;
        public event EventHandler<SPlusStringEventArgs> OnTrackingModeNameChanged;
        public event EventHandler<SPlusStringEventArgs> OnTallyActionNameChanged;
        public event EventHandler<SPlusStringEventArgs> OnTallyColourNameChanged;
        public event EventHandler<SPlusStringEventArgs> OnFocusModeNameChanged;
        /// <summary>
        /// Device and network text comes from the client's information events; a null field arrives
        /// as an empty string.
        /// </summary>
        public event EventHandler<SPlusStringEventArgs> OnDeviceNameChanged;
        public event EventHandler<SPlusStringEventArgs> OnSerialNumberChanged;
        public event EventHandler<SPlusStringEventArgs> OnFirmwareVersionChanged;
        public event EventHandler<SPlusStringEventArgs> OnModelNumberChanged;
        public event EventHandler<SPlusStringEventArgs> OnIpAddressChanged;
        public event EventHandler<SPlusStringEventArgs> OnNetmaskChanged;
        public event EventHandler<SPlusStringEventArgs> OnGatewayChanged;
        public event EventHandler<SPlusStringEventArgs> OnDNSChanged;
        public event EventHandler<SPlusStringEventArgs> OnMacAddressChanged;
        public event EventHandler<SPlusStringEventArgs> OnConnectionStatusChanged;
        /// <summary>
        /// These echo settings written to this object and are raised on every write, even when the
        /// value is unchanged.
        /// </summary>
        public event EventHandler<SPlusStringEventArgs> OnDeviceAddressChanged;
        public event EventHandler<SPlusStringEventArgs> OnPortChanged;
        public event EventHandler<SPlusStringEventArgs> OnUsernameChanged;
        public event EventHandler<SPlusStringEventArgs> OnPasswordChanged;
        public event EventHandler<SPlusUnsignedAnalogEventArgs> OnPanSpeedChanged;
        public event EventHandler<SPlusUnsignedAnalogEventArgs> OnTiltSpeedChanged;
        public event EventHandler<SPlusUnsignedAnalogEventArgs> OnZoomSpeedChanged;
        public event EventHandler<SPlusUnsignedAnalogEventArgs> OnFocusSpeedChanged;
        public event EventHandler<SPlusUnsignedAnalogEventArgs> OnDebugLevelChanged;
        /// <summary>
        /// Receives each log line the provider emits for this instance.
        /// </summary>
        public event EventHandler<SPlusDebugMessageEventArgs> OnNewDebugMessage;

        // --- Settings --- //

        /// <summary>
        /// 1 starts a client for Address and Port and polls it; 0 stops it and reports not connected.
        /// </summary>
        public ushort Enable
        {
            get
            {
                // Any nonzero write was stored as true, so writing 5 reads back as 1.
                return (ushort)(_enabled ? 1 : 0);
            }
            set
            {
                // Held across Restart so a concurrent Address or Port write cannot start a second
                // client alongside this one.
                lock (_clientLock)
                {
                    _enabled = value != 0;
                    // Runs on every write, even of the same value, so writing 1 while enabled
                    // drops the client and connects a new one.
                    Restart();
                }
            }
        }

        /// <summary>
        /// A new address restarts a running client on it.
        /// </summary>
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                lock (_clientLock)
                {
                    // Compared before the store; writing the same address still raises the event
                    // but keeps the running client.
                    bool changed = value != _address;
                    _address = value;
                    // Raised inside the lock, so its handlers run while _clientLock is held.
                    OnDeviceAddressChanged?.Invoke(this, new SPlusStringEventArgs(value));
                    if (changed)
                    {
                        // While disabled there is no client to drop, so this finds none and starts
                        // none.
                        Restart();
                    }
                }
            }
        }

        /// <summary>
        /// A new port restarts a running client on it. OnPortChanged carries the port's text.
        /// </summary>
        public ushort Port
        {
            get
            {
                return _port;
            }
            set
            {
                lock (_clientLock)
                {
                    bool changed = value != _port;
                    _port = value;
                    // PortString renders the new value, so a port of 8443 arrives as the text
                    // 8443.
                    OnPortChanged?.Invoke(this, new SPlusStringEventArgs(PortString));
                    if (changed)
                    {
                        Restart();
                    }
                }
            }
        }

        /// <summary>
        /// The port as text. Text that is not a port number is logged and the port stays.
        /// </summary>
        public string PortString
        {
            get
            {
                return _port.ToString();
            }
            set
            {
                ushort port;
                // Accepts only 0 to 65535, so text such as 70000 or abc falls through to the
                // warning.
                if (ushort.TryParse(value, out port))
                {
                    // Goes through Port, so the text event is raised and a changed port restarts
                    // the client.
                    Port = port;
                }
                else
                {
                    _log.Logger.Warning("Port {PortText} is not a port number, the port stays {Port}", value, _port);
                }
            }
        }

        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                // Kept for the next client and also written to the running one; unlike Address, no
                // restart happens and the lock is not taken.
                _username = value;
                Send(client => client.Username = value);
                OnUsernameChanged?.Invoke(this, new SPlusStringEventArgs(value));
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                Send(client => client.Password = value);
                OnPasswordChanged?.Invoke(this, new SPlusStringEventArgs(value));
            }
        }

        /// <summary>
        /// Speeds are ElrorexEC20's percentages, 0 to 100.
        /// </summary>
        public ushort PanSpeed
        {
            get
            {
                return _panSpeed;
            }
            set
            {
                // Not clamped here; whatever is written reaches the running client and every
                // client built later.
                _panSpeed = value;
                Send(client => client.PanSpeed = value);
                OnPanSpeedChanged?.Invoke(this, new SPlusUnsignedAnalogEventArgs(value));
            }
        }

        public ushort TiltSpeed
        {
            get
            {
                return _tiltSpeed;
            }
            set
            {
                _tiltSpeed = value;
                Send(client => client.TiltSpeed = value);
                OnTiltSpeedChanged?.Invoke(this, new SPlusUnsignedAnalogEventArgs(value));
            }
        }

        public ushort ZoomSpeed
        {
            get
            {
                return _zoomSpeed;
            }
            set
            {
                _zoomSpeed = value;
                Send(client => client.ZoomSpeed = value);
                OnZoomSpeedChanged?.Invoke(this, new SPlusUnsignedAnalogEventArgs(value));
            }
        }

        public ushort FocusSpeed
        {
            get
            {
                return _focusSpeed;
            }
            set
            {
                _focusSpeed = value;
                Send(client => client.FocusSpeed = value);
                OnFocusSpeedChanged?.Invoke(this, new SPlusUnsignedAnalogEventArgs(value));
            }
        }

        /// <summary>
        /// 1 sends this instance's log lines to OnNewDebugMessage; 0 stops them.
        /// </summary>
        public ushort Debug
        {
            get
            {
                return _debug;
            }
            set
            {
                // Stored only for the getter; the flag that matters is set in InstanceManager
                // under _id, and no change event is raised.
                _debug = value;
                InstanceManager.SetDebugEnabled(_id, value != 0);
            }
        }

        /// <summary>
        /// 0 (Fatal) to 5 (Verbose), as InstanceManager.SetLoggingLevel maps it.
        /// </summary>
        public ushort DebugLevel
        {
            get
            {
                return _debugLevel;
            }
            set
            {
                // Stored before InstanceManager maps it, so the getter and the event both report
                // the number as written.
                _debugLevel = value;
                InstanceManager.SetLoggingLevel(_id, value);
                OnDebugLevelChanged?.Invoke(this, new SPlusUnsignedAnalogEventArgs(value));
            }
        }

        // --- Commands: each goes to the running client, and does nothing while there is none --- //

        public void PowerOn() => Send(client => client.PowerOn());
        public void PowerOff() => Send(client => client.PowerOff());
        public void PowerToggle() => Send(client => client.PowerToggle());

        // Motion: 1 moves, 0 stops.
        public void TiltUp(ushort move) => Send(client => client.TiltUp(move != 0));
        /// <summary>
        /// Any nonzero value, such as 65535, counts as move.
        /// </summary>
        public void TiltDown(ushort move) => Send(client => client.TiltDown(move != 0));
        public void PanLeft(ushort move) => Send(client => client.PanLeft(move != 0));
        public void PanRight(ushort move) => Send(client => client.PanRight(move != 0));
        public void PanTiltUpLeft(ushort move) => Send(client => client.PanTiltUpLeft(move != 0));
        public void PanTiltUpRight(ushort move) => Send(client => client.PanTiltUpRight(move != 0));
        public void PanTiltDownLeft(ushort move) => Send(client => client.PanTiltDownLeft(move != 0));
        public void PanTiltDownRight(ushort move) => Send(client => client.PanTiltDownRight(move != 0));
        public void ZoomIn(ushort move) => Send(client => client.ZoomIn(move != 0));
        public void ZoomOut(ushort move) => Send(client => client.ZoomOut(move != 0));
        public void FocusNear(ushort move) => Send(client => client.FocusNear(move != 0));
        public void FocusFar(ushort move) => Send(client => client.FocusFar(move != 0));

        public void Home() => Send(client => client.Home());
        /// <summary>
        /// The preset number is passed through as written; no range is checked here.
        /// </summary>
        public void RecallPreset(ushort preset) => Send(client => client.RecallPreset(preset));
        public void SavePreset(ushort preset) => Send(client => client.SavePreset(preset));

        public void TrackingOn() => Send(client => client.StartAutoTracking());
        public void TrackingOff() => Send(client => client.StopAutoTracking());
        public void TrackingToggle() => Send(client => client.ToggleAutoTracking());
        public void AutoZoomOn() => Send(client => client.AutoZoomOn());
        public void AutoZoomOff() => Send(client => client.AutoZoomOff());
        public void AutoZoomToggle() => Send(client => client.ToggleAutoZoom());
        /// <summary>
        /// On and off pass a fixed bool; the toggle leaves the current state to the client.
        /// </summary>
        public void TallyOn() => Send(client => client.SetTallyEnabled(true));
        public void TallyOff() => Send(client => client.SetTallyEnabled(false));
        public void TallyToggle() => Send(client => client.ToggleTallyEnabled());

        // Each takes the number of the DTO enum's member.
        public void SetTrackingMode(ushort mode) => Send(client => client.SetAutoTrackingMode((TrackingMode)mode));
        /// <summary>
        /// The cast does not check the number, so one with no member, say 99, reaches the client as
        /// that raw value.
        /// </summary>
        public void SetTallyAction(ushort action) => Send(client => client.SetTallyAction((TallyAction)action));
        public void SetTallyColour(ushort colour) => Send(client => client.SetTallyColour((TallyColour)colour));
        public void SetFocusMode(ushort mode) => Send(client => client.SetFocusMode((FocusMode)mode));

        // --- Client --- //

        private void Send(Action<ElrorexEC20> command)
        {
            // Read once into a local, so a Restart on another thread that clears _client cannot
            // turn the null check into a null call.
            ElrorexEC20 client = _client;
            if (client != null)
            {
                // Runs on the caller's thread without _clientLock; anything the client throws goes
                // back to the caller.
                command(client);
            }
        }

        /// <summary>
        /// Lets go of the running client, then starts a new one while enabled. Called under
        /// _clientLock.
        /// </summary>
        private void Restart()
        {
            // Only the running client is let go; a failed earlier start left _client null, so
            // nothing is disposed then.
            ElrorexEC20 oldClient = _client;
            if (oldClient != null)
            {
                // Disposing stops polling; its last events still reach the module.
                oldClient.Dispose();
                // Cleared after Dispose, so from here on Raise drops anything the old client still
                // raises.
                _client = null;
                // Raised only when a client existed, so a Restart with no client reports nothing.
                OnConnectedStateChanged?.Invoke(this, new SPlusIntegerEventArgs(0));
            }

            // With Enable at 0, Restart only lets go; this is how writing 0 stops the camera.
            if (!_enabled)
            {
                return;
            }

            try
            {
                // Built from the stored settings, so values written while no client ran take
                // effect here.
                var client = new ElrorexEC20(_address, _port, _log.Logger)
                {
                    Username = _username,
                    Password = _password,
                    PanSpeed = _panSpeed,
                    TiltSpeed = _tiltSpeed,
                    ZoomSpeed = _zoomSpeed,
                    FocusSpeed = _focusSpeed
                };
                // Subscribed before polling starts so no event from the first poll is missed.
                Subscribe(client);
                // Registers the new client under this object's _id, the same key its logger was
                // fetched with.
                InstanceManager.AddOrUpdateInstance(_id, client);
                InstanceManager.InvokeInstancesChanged();
                // Assigned before StartPolling because Raise drops events whose sender is not
                // _client, which would include the first poll's results.
                _client = client;
                client.StartPolling();
            }
            catch (Exception ex)
            {
                // If the throw comes before _client is assigned it stays null, and commands are
                // dropped until Restart runs again.
                _log.Logger.Error(ex, "Could not start the camera client for {Address}:{Port}", _address, _port);
            }
        }

        /// <summary>
        /// Passes the client's events on as the module's, for as long as it is the running client.
        /// </summary>
        private void Subscribe(ElrorexEC20 client)
        {
            // The power state goes out as its enum number.
            client.OnPowerChanged += (sender, e) => Raise(sender, OnPowerStateChanged, new SPlusIntegerEventArgs((int)e.Data));
            // Online becomes 1 or 0 on the connected output, the same output Restart sets to 0.
            client.OnIsOnlineChanged += (sender, e) => Raise(sender, OnConnectedStateChanged, new SPlusIntegerEventArgs(e.Data ? 1 : 0));
            client.OnAutoTrackingChanged += (sender, e) => Raise(sender, OnAutoTrackingChanged, new SPlusIntegerEventArgs(e.Data ? 1 : 0));
            client.OnAutoZoomChanged += (sender, e) => Raise(sender, OnAutoZoomChanged, new SPlusIntegerEventArgs(e.Data ? 1 : 0));
            client.OnTallyEnableChanged += (sender, e) => Raise(sender, OnTallyEnableChanged, new SPlusIntegerEventArgs(e.Data ? 1 : 0));
            client.OnTrackingModeChanged += (sender, e) =>
            {
                // The number first, then the name from ToString; a value with no member would show
                // its number as the name.
                Raise(sender, OnTrackingModeChanged, new SPlusUnsignedAnalogEventArgs((ushort)e.Data));
                Raise(sender, OnTrackingModeNameChanged, new SPlusStringEventArgs(e.Data.ToString()));
            };
            client.OnTallyActionChanged += (sender, e) =>
            {
                Raise(sender, OnTallyActionChanged, new SPlusUnsignedAnalogEventArgs((ushort)e.Data));
                Raise(sender, OnTallyActionNameChanged, new SPlusStringEventArgs(e.Data.ToString()));
            };
            client.OnTallyColourChanged += (sender, e) =>
            {
                Raise(sender, OnTallyColourChanged, new SPlusUnsignedAnalogEventArgs((ushort)e.Data));
                Raise(sender, OnTallyColourNameChanged, new SPlusStringEventArgs(e.Data.ToString()));
            };
            client.OnFocusModeChanged += (sender, e) =>
            {
                Raise(sender, OnFocusModeChanged, new SPlusUnsignedAnalogEventArgs((ushort)e.Data));
                Raise(sender, OnFocusModeNameChanged, new SPlusStringEventArgs(e.Data.ToString()));
            };
            client.OnSystemInformationChanged += (sender, e) =>
            {
                // The four fields go out as separate events in this order; SPlusStringEventArgs
                // turns a null field into an empty string.
                Raise(sender, OnDeviceNameChanged, new SPlusStringEventArgs(e.DeviceName));
                Raise(sender, OnSerialNumberChanged, new SPlusStringEventArgs(e.SerialNumber));
                Raise(sender, OnFirmwareVersionChanged, new SPlusStringEventArgs(e.FirmwareVersion));
                Raise(sender, OnModelNumberChanged, new SPlusStringEventArgs(e.ModelNumber));
            };
            client.OnNetworkInformationChanged += (sender, e) =>
            {
                // Five network fields, each its own event, raised in this order.
                Raise(sender, OnIpAddressChanged, new SPlusStringEventArgs(e.IPAddress));
                Raise(sender, OnNetmaskChanged, new SPlusStringEventArgs(e.Netmask));
                Raise(sender, OnGatewayChanged, new SPlusStringEventArgs(e.Gateway));
                Raise(sender, OnDNSChanged, new SPlusStringEventArgs(e.DNS));
                Raise(sender, OnMacAddressChanged, new SPlusStringEventArgs(e.MACAddress));
            };
            // The status text is passed on as given; a null arrives as an empty string.
            client.OnConnectionStatusChanged += (sender, e) => Raise(sender, OnConnectionStatusChanged, new SPlusStringEventArgs(e.Data));
        }

        /// <summary>
        /// Events from a client that was let go are dropped.
        /// </summary>
        private void Raise<T>(object client, EventHandler<T> handler, T args)
        {
            // A reference compare without the lock: after Restart swaps client A for B, anything A
            // raises carries sender A and is dropped.
            if (client == _client)
            {
                // Raised with this object as sender, not the client.
                handler?.Invoke(this, args);
            }
        }
    }
}
