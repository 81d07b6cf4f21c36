using DraroRen;
using DraroRen.Devices;
using DraroRen.Devices.Camera;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronIO;
using Crestron.SimplSharp.Cryptography;
using Crestron.SimplSharp.Net.Http;
using Crestron.SimplSharp.Net.Https;
using Elrorex.EC20.REST;
using Elrorex.EC20.REST.DTO;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Serilog;
using Crestron.SimplSharp.Net;
using DraroRen.Libraries.Serilog;

namespace Elrorex.EC20.Rest
{
    /// <summary>
    /// Elrorex EasyCamera-20 Camera
    /// </summary>
    public class ElrorexEC20
        : IPtzControls,
            ICameraPresets,
            IPower,
            IMonitorable,
            IAutoTracking,
            IDisposable
    {
        #region Variables
        /// <summary>
        /// Default retry count for most API calls
        /// </summary>
        private const int DefaultApiRetryCount = 3;

        /// <summary>
        /// C Timer to periodically poll the device for status.
        /// </summary>
        private readonly CTimer _pollTimer;
        /// <summary>
        /// Lock object to prevent multiple polls at once.
        /// </summary>
        private readonly object _pollLock = new object();
        /// <summary>
        /// Device Polling frequency
        /// </summary>
        private TimeSpan _pollFrequency = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Logger for logging messages
        /// </summary>
        private readonly ILogger _log;
        /// <summary>
        /// MD5 crypto object needed for authentication
        /// </summary>
        private readonly MD5CryptoServiceProvider _md5;
        /// <summary>
        /// IP address of the device
        /// </summary>
        private readonly string _address;
        /// <summary>
        /// Port used for HTTP(S) connection
        /// </summary>
        private readonly int _port;
        /// <summary>
        /// Username for HTTP Digest authentication
        /// </summary>
        private string _username = "admin";
        /// <summary>
        /// Password for HTTP digest authentication
        /// </summary>
        private string _password = "admin";
        /// <summary>
        /// CNonce random generator
        /// </summary>
        static Random CNonceRandom = new Random();
        /// <summary>
        /// HTTP Digest authentication CNonce value
        /// </summary>
        private string _digestAuthenticationCNonce = null;
        /// <summary>
        /// HTTP Digest authentication response computed value
        /// </summary>
        private string _digestAuthenticationResponseValue = null;
        /// <summary>
        /// HTTP Digest authentication realm value
        /// </summary>
        private string _digestAuthenticationRealm = null;
        /// <summary>
        /// HTTP Digest authentication Qop (quality of protection) string value
        /// </summary>
        private string _digestAuthenticationQopString = null;
        /// <summary>
        /// HTTP Digest authentication (nonce which was past on the intital failed authentication)
        /// </summary>
        private string _digestAuthenticationNonce = null;
        /// <summary>
        /// HTTP Digest authentication opaque value
        /// </summary>
        private string _digestAuthenticationOpaque = null;
        /// <summary>
        /// HTTP Digest authentication nonce count value
        /// </summary>
        private string _digestAuthenticationNC = null;
        /// <summary>
        /// PTZ pan left flag
        /// </summary>
        private bool _panLeft = false;
        /// <summary>
        /// PTZ pan right flag
        /// </summary>
        private bool _panRight = false;
        /// <summary>
        /// PTZ tilt up flag
        /// </summary>
        private bool _tiltUp = false;
        /// <summary>
        /// PTZ tilt down flag
        /// </summary>
        private bool _tiltDown = false;
        /// <summary>
        /// Auto tracking enable flag
        /// </summary>
        private bool _autoTracking = false;
        /// <summary>
        /// Auto tracking mode
        /// </summary>
        private TrackingMode _autoTrackingMode = TrackingMode.Unknown;
        /// <summary>
        /// Tally light enabled flag
        /// </summary>
        private bool _tallyEnabled = false;
        /// <summary>
        /// Tally light colour
        /// </summary>
        private TallyColour _tallyColour = TallyColour.Red;
        /// <summary>
        /// Tally light action
        /// </summary>
        private TallyAction _tallyAction = TallyAction.On;
        /// <summary>
        /// Focus Mode
        /// </summary>
        private FocusMode _focusMode = FocusMode.Auto;

        /// <summary>
        /// Last raised system information event
        /// </summary>
        private SystemInformationEventArgs _lastRaisedSystemInfo = null;
        /// <summary>
        /// Last raised network information event
        /// </summary>
        private NetworkInformationEventArgs _lastRaisedNetworkInfo = null;
        /// <summary>
        /// Last raised connection status event
        /// </summary>
        private string _lastRaisedConnectionStatus = null;

        /// <summary>
        /// Auto zoom
        /// </summary>
        private bool _autoZoom = false;
        /// <summary>
        /// Nonce counter increment value
        /// </summary>
        private int _nonceCounter = 0;
        #endregion
        private bool _authenticated = false;
        #region Constructor

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="address">IP address</param>
        /// <param name="logger">Logger to use</param>
        public ElrorexEC20(string address, ILogger logger)
            : this(address, 443, logger)
        {
            // No implementation.
        }
       

        /// <summary>
        /// Provides facility to specify the port
        /// </summary>
        /// <param name="address"></param>
        /// <param name="port"></param>
        public ElrorexEC20(string address, int port, ILogger logger)
            : this(logger)
        {
            if (string.IsNullOrEmpty(address) || address.Trim() == string.Empty)
            {
                throw new ArgumentException("address cannot be null or whitespace.", nameof(address));
            }
            _address = address;
            _port = port;
        }

        /// <summary>
        /// Overloaded class Constructor
        /// </summary>
        private ElrorexEC20(ILogger logger)
        {
            if (logger == null)
            {
                _log = new SandboxSilentLogger();

            }
            else
            {
                _log = logger;
            }
            _pollTimer = new CTimer(PollDeviceTickHandler, Timeout.Infinite);
            _md5 = new MD5CryptoServiceProvider();
        }
        #endregion

        #region Events

        /// <summary>
        /// Event fires when power state of the device changes.
        /// </summary>
        public event EventHandler<GenericEventArgs<PowerState>> OnPowerChanged;

        /// <summary>
        /// Fires when the device health status changes
        /// </summary>
        public event EventHandler<GenericEventArgs<HealthStatus>> OnHealthStatusChanged;

        /// <summary>
        /// Event fires when connection status changes
        /// </summary>
        public event EventHandler<BoolEventArgs> OnIsOnlineChanged;

        /// <summary>
        /// Fires when Auto Tracking enabled changes
        /// </summary>
        public event EventHandler<BoolEventArgs> OnAutoTrackingChanged;

        /// <summary>
        /// Fires when Auto Zoom changes
        /// </summary>
        public event EventHandler<BoolEventArgs> OnAutoZoomChanged;

        /// <summary>
        /// Fires when auto tracking mode changes
        /// </summary>
        public event EventHandler<GenericEventArgs<TrackingMode>> OnTrackingModeChanged;

        /// <summary>
        /// Fires when the Tally enable state changes
        /// </summary>
        public event EventHandler<BoolEventArgs> OnTallyEnableChanged;

        /// <summary>
        /// Fires when the tally action changes
        /// </summary>
        public event EventHandler<GenericEventArgs<TallyAction>> OnTallyActionChanged;

        /// <summary>
        /// Fires when the tally colour changes
        /// </summary>
        public event EventHandler<GenericEventArgs<TallyColour>> OnTallyColourChanged;

        /// <summary>
        /// Fires when the focus mode changes
        /// </summary>
        public event EventHandler<GenericEventArgs<FocusMode>> OnFocusModeChanged;

        /// <summary>
        /// Fires when the system information changes
        /// </summary>
        public event EventHandler<SystemInformationEventArgs> OnSystemInformationChanged;

        /// <summary>
        /// Fires when the System network information changes
        /// </summary>
        public event EventHandler<NetworkInformationEventArgs> OnNetworkInformationChanged;

        /// <summary>
        /// Fires when the device connection status changes
        /// </summary>
        public event EventHandler<StringEventArgs> OnConnectionStatusChanged;

        /// <summary>
        /// Fires when an authentication failure occurs
        /// </summary>
        public event EventHandler<EventArgs> OnAuthenticationFailure;
        #endregion

        #region Properties

        /// <summary>
        /// Username for HTTP Digest authentication
        /// </summary>
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }
        /// <summary>
        /// Password for HTTP Digest authentication
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Device Polling frequency
        /// </summary>
        public TimeSpan PollFrequency
        {
            get
            {
                return _pollFrequency;
            }
            set
            {
                if (_started == true)
                {
                    _pollTimer.Reset((long)value.TotalMilliseconds, (long)value.TotalMilliseconds);
                }
                _pollFrequency = value;
            }
        }

        /// <summary>
        /// Invert the movement of the device for PAN
        /// </summary>
        public bool InvertPan { get; set; } = false;

        /// <summary>
        /// Invert the movement of the device for TILT
        /// </summary>
        public bool InvertTilt { get; set; } = false;

        /// <summary>
        /// Power state of the device
        /// </summary>
        public PowerState PowerState
        {
            get => _powerState;
        }

        PowerState _powerState = PowerState.Uninitialized;

        /// <summary>
        /// 
        /// </summary>
        public FeedbackType FeedbackType
        {
            get
            {
                return FeedbackType.Polled;
            }
        }

        /// <summary>
        /// Returns device health status
        /// </summary>
        public HealthStatus Status
        {
            get
            {
                return (_offline == true) ? (HealthStatus.BadCommunication) : (HealthStatus.Good);
            }
        }

        /// <summary>
        /// Returns online status of the device
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return _offline == false;
            }
        }

        double _zoomSpeed = 50;
        /// <summary>
        /// Zoom speed between 0 and 100%
        /// </summary>
        public double ZoomSpeed
        {
            get { return _zoomSpeed; }
            set { _zoomSpeed = value; }
        }

        double _focusSpeed = 50;
        /// <summary>
        /// Focus speed between 0 and 100%
        /// </summary>
        public double FocusSpeed
        {
            get { return _focusSpeed; }
            set { _focusSpeed = value; }
        }

        double _tiltSpeed = 50;
        /// <summary>
        /// Tilt speed between 0 and 100%
        /// </summary>
        public double TiltSpeed
        {
            get { return _tiltSpeed; }
            set { _tiltSpeed = value; }
        }

        double _panSpeed = 50;
        /// <summary>
        /// Pan speed between 0 and 100%
        /// </summary>
        public double PanSpeed
        {
            get { return _panSpeed; }
            set { _panSpeed = value; }
        }

        public Version ElrorexDeviceFirmwareVersion { get; set; } = null;

        #endregion

        #region Public methods

        /// <summary>
        /// 
        /// </summary>
        public void Home()
        {
            string endpoint = $"/cgi-bin/ptzctrl.cgi?ptzcmd&home&12&10";
            SendApi(endpoint);

        }

        /// <summary>
        /// [CFUNC] Clears the specified camera preset.
        /// </summary>
        /// <param name="presetNumber">Preset to clear</param>
        /// <remarks>Used by the new system configuration file</remarks>
        public void ClearPreset(int presetNumber)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// [CFUNC] Recalls the specified camera preset.
        /// </summary>
        /// <param name="presetNumber">Preset to recall</param>
        /// <remarks>Used by the new system configuration file</remarks>
        public void RecallPreset(int presetNumber)
        {
            if (presetNumber < 0 || presetNumber > 255)
            {
                throw new ArgumentException("The EC20 camera supports preset numbers 0 to 255, inclusive.", nameof(presetNumber));
            }
            string endpoint = $"/cgi-bin/ptzctrl.cgi?ptzcmd&poscall&{presetNumber}";
            SendApi(endpoint);
        }

        /// <summary>
        /// [CFUNC] Saves or overwrites the specified camera preset
        /// </summary>
        /// <param name="presetNumber">The preset slot to save</param>
        /// <remarks>Used by the new system configuration file</remarks>
        public void SavePreset(int presetNumber)
        {
            if (presetNumber < 0 || presetNumber > 255)
            {
                throw new ArgumentException("The EC20 camera supports preset numbers 0 to 255, inclusive.", nameof(presetNumber));
            }
            string endpoint = $"/cgi-bin/ptzctrl.cgi?ptzcmd&posset&{presetNumber}";
            SendApi(endpoint);
        }

        /// <summary>
        /// Starts polling the device
        /// </summary>
        public void StartPolling()
        {
            _authenticated = true;
            _started = true;
            TryRaiseConnectionStatus("Connecting");
            _pollTimer.Reset(0, (long)PollFrequency.TotalMilliseconds);
        }

        /// <summary>
        /// Stops polling the device
        /// </summary>
        public void StopPolling()
        {
            _authenticated = false;
            _started = false;
            if(_lastRaisedConnectionStatus ==  "Connected")
            {
                TryRaiseConnectionStatus("Disconnected");
            }
            _pollTimer.Reset(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Polls the device for all informaiton
        /// </summary>
        public void PollAll()
        {
                lock (_pollLock)
                {
                    PollPower();

                    // Don't try to poll anything else until we are authenticated.
                    if (_authenticated == false)
                    {
                        return;
                    }

                    PollNetworkInformation();
                    PollSystemInformation();
                    if (_powerState == PowerState.PoweredOn)
                    {
                        PollAutoTracking();
                        PollAutoZoom();
                        PollFocusMode();
                        PollTally();
                    }
                }
        }

        /// <summary>
        /// Move the camera left or right, with an implied state of enabled
        /// </summary>
        /// <param name="direction">Left or right</param>
        /// 
        public void Pan(PanDirection direction)
        {
            Pan(direction, true);
        }

        /// <summary>
        /// Move the camera left or right, with a given state.
        /// </summary>
        /// <param name="direction">Left or right</param>
        /// <param name="enabled">Of true, the camera will move in that direction. If false, the device shall stop panning</param>
        public void Pan(PanDirection direction, bool enabled)
        {
            switch (direction)
            {
                case PanDirection.Left:
                    PanLeft(enabled);
                    break;
                case PanDirection.Right:
                    PanRight(enabled);
                    break;
            }
        }

        /// <summary>
        /// Pan the camera left
        /// </summary>
        public void PanLeft()
        {
            PanLeft(true);
        }

        /// <summary>
        /// Pan the camera Left
        /// </summary>
        /// <param name="enabled">If false, pan will stop</param>
        public void PanLeft(bool enabled)
        {
            if (InvertPan == false)
            {
                PanLeftInternal(enabled);
            }
            else
            {
                PanRightInternal(enabled);
            }
        }

        /// <summary>
        /// Pan the camera right
        /// </summary>
        public void PanRight()
        {
            PanRight(true);
        }

        /// <summary>
        /// Pan the camera right
        /// </summary>
        /// <param name="enabled">If false, pan will stop</param>
        public void PanRight(bool enabled)
        {
            if (InvertPan == false)
            {
                PanRightInternal(enabled);

            }
            else
            {
                PanLeftInternal(enabled);

            }
        }
        private void PanLeftInternal(bool enabled)
        {
            //  If enabled == true, set the left bit high
            if (enabled)
            {
                _panRight = false;
                _panLeft = true;
                RelativePanTiltInternal();
            }
            //  Else, set all bits low
            else
            {
                StopPan();
            }
        }
        private void PanRightInternal(bool enabled)
        {
            if (enabled)
            {
                _panLeft = false;
                _panRight = true;
                RelativePanTiltInternal();
            }
            else
            {
                StopPan();
            }
        }

        /// <summary>
        /// Tilt the camera up or down
        /// </summary>
        /// <param name="direction">Up or down</param>
        public void Tilt(TiltDirection direction)
        {
            Tilt(direction, true);
        }

        /// <summary>
        /// Tilt the camera up or down.
        /// </summary>
        /// <param name="direction">Up or down</param>
        /// <param name="enabled">If true, the device moves in that direction. If false, the device shall stop</param>
        public void Tilt(TiltDirection direction, bool enabled)
        {
            switch (direction)
            {
                case TiltDirection.Up:
                    TiltUp(enabled);
                    break;
                case TiltDirection.Down:
                    TiltDown(enabled);
                    break;
            }
        }
        /// <summary>
        /// Tilt the camera up
        /// </summary>
        public void TiltUp()
        {
            TiltUp(true);
        }
        /// <summary>
        /// Tilt the camera up
        /// </summary>
        /// <param name="enabled">If false, PTZ control stops</param>
        public void TiltUp(bool enabled)
        {
            if (InvertTilt == false)
            {
                TiltUpInternal(enabled);
            }
            else
            {
                TiltDownInternal(enabled);
            }
        }
        /// <summary>
        /// Tilt the camera down
        /// </summary>
        public void TiltDown()
        {
            TiltDown(true);
        }
        /// <summary>
        /// Tilt the camera down
        /// </summary>
        /// <param name="enabled">If false, PTZ control stops</param>
        public void TiltDown(bool enabled)
        {
            if (InvertTilt == false)
            {
                TiltDownInternal(enabled);
            }
            else
            {
                TiltUpInternal(enabled);
            }
        }

        private void TiltUpInternal(bool enabled)
        {
            if (enabled)
            {
                _tiltDown = false;
                _tiltUp = true;
                RelativePanTiltInternal();
            }
            else
            {
                StopTilt();
            }
        }

        private void TiltDownInternal(bool enabled)
        {
            if (enabled)
            {
                _tiltUp = false;
                _tiltDown = true;
                RelativePanTiltInternal();
            }
            else
            {
                StopTilt();
            }
        }

        /// <summary>
        /// Pan and tilt to the up left
        /// </summary>
        /// <param name="enabled"> If the camera moves or stops</param>
        public void PanTiltUpLeft(bool enabled)
        {
            if (InvertPan == true && InvertTilt == true)
            {
                PanTiltDownRightInternal(enabled);
            }
            else if (InvertPan == true && InvertTilt == false)
            {
                PanTiltUpRightInternal(enabled);
            }
            else if (InvertPan == false && InvertTilt == true)
            {
                PanTiltDownLeftInternal(enabled);
            }
            else
            {
                PanTiltUpLeftInternal(enabled);
            }
        }

        /// <summary>
        /// Pan and tilt to the up right
        /// </summary>
        /// <param name="enabled"> If the camera moves or stops</param>
        public void PanTiltUpRight(bool enabled)
        {
            if (InvertPan == true && InvertTilt == true)
            {
                PanTiltDownLeftInternal(enabled);
            }
            else if (InvertPan == true && InvertTilt == false)
            {
                PanTiltUpLeftInternal(enabled);
            }
            else if (InvertPan == false && InvertTilt == true)
            {
                PanTiltDownRightInternal(enabled);
            }
            else
            {
                PanTiltUpRightInternal(enabled);
            }
        }

        /// <summary>
        /// Pan and tilt to the down left
        /// </summary>
        /// <param name="enabled"> If the camera moves or stops</param>
        public void PanTiltDownLeft(bool enabled)
        {
            if (InvertPan == true && InvertTilt == true)
            {
                PanTiltUpRightInternal(enabled);
            }
            else if (InvertPan == true && InvertTilt == false)
            {
                PanTiltDownRightInternal(enabled);
            }
            else if (InvertPan == false && InvertTilt == true)
            {
                PanTiltUpLeftInternal(enabled);
            }
            else
            {
                PanTiltDownLeftInternal(enabled);
            }
        }

        /// <summary>
        /// Pan and tilt to the down right
        /// </summary>
        /// <param name="enabled"> If the camera moves or stops</param>
        public void PanTiltDownRight(bool enabled)
        {
            if (InvertPan == true && InvertTilt == true)
            {
                PanTiltUpLeftInternal(enabled);
            }
            else if (InvertPan == true && InvertTilt == false)
            {
                PanTiltDownLeftInternal(enabled);
            }
            else if (InvertPan == false && InvertTilt == true)
            {
                PanTiltUpRightInternal(enabled);
            }
            else
            {
                PanTiltDownRightInternal(enabled);
            }
        }

        private void PanTiltUpLeftInternal(bool enabled)
        {
            if (enabled == true)
            {
                _tiltUp = true;
                _tiltDown = false;
                _panLeft = true;
                _panRight = false;
                RelativePanTiltInternal();
            }
            else
            {
                _tiltUp = false;
                _tiltDown = false;
                _panLeft = false;
                _panRight = false;
                RelativePanTiltInternal();
            }
        }
        private void PanTiltUpRightInternal(bool enabled)
        {
            if (enabled == true)
            {
                _tiltUp = true;
                _tiltDown = false;
                _panLeft = false;
                _panRight = true;
                RelativePanTiltInternal();
            }
            else
            {
                _tiltUp = false;
                _tiltDown = false;
                _panLeft = false;
                _panRight = false;
                RelativePanTiltInternal();
            }
        }
        private void PanTiltDownLeftInternal(bool enabled)
        {
            if (enabled == true)
            {
                _tiltUp = false;
                _tiltDown = true;
                _panLeft = true;
                _panRight = false;
                RelativePanTiltInternal();
            }
            else
            {
                _tiltUp = false;
                _tiltDown = false;
                _panLeft = false;
                _panRight = false;
                RelativePanTiltInternal();
            }
        }
        private void PanTiltDownRightInternal(bool enabled)
        {
            if (enabled == true)
            {
                _tiltUp = false;
                _tiltDown = true;
                _panLeft = false;
                _panRight = true;
                RelativePanTiltInternal();
            }
            else
            {
                _tiltUp = false;
                _tiltDown = false;
                _panLeft = false;
                _panRight = false;
                RelativePanTiltInternal();
            }
        }

        /// <summary>
        /// Moves the camera relatively
        /// </summary>
        /// <returns></returns>
        private bool RelativePanTiltInternal()
        {
            string endpoint = "/api/v1/movement/relative/pan-tilt";
            RelativePanTiltDTO requestObject = new RelativePanTiltDTO
            {
                Action = PanTiltAction.Stop
            };
            // Need to know what direction to move
            if (_panLeft == true)
            {
                requestObject.PanSpeed = ((int)Math.Ceiling((PanSpeed / 100) * 24)).ToString();
                // Also check for tilt
                if (_tiltUp == true)
                {
                    requestObject.TiltSpeed = ((int)Math.Ceiling((TiltSpeed / 100) * 20)).ToString();
                    requestObject.Action = PanTiltAction.Upleft;
                }
                else if (_tiltDown == true)
                {
                    requestObject.TiltSpeed = ((int)Math.Ceiling((TiltSpeed / 100) * 20)).ToString();
                    requestObject.Action = PanTiltAction.Downleft;
                }
                else
                {
                    requestObject.Action = PanTiltAction.Left;
                }
            }
            else if (_panRight == true)
            {
                requestObject.PanSpeed = ((int)Math.Ceiling((PanSpeed / 100) * 24)).ToString();
                if (_tiltUp == true)
                {
                    requestObject.TiltSpeed = ((int)Math.Ceiling((TiltSpeed / 100) * 20)).ToString();
                    requestObject.Action = PanTiltAction.Upright;
                }
                else if (_tiltDown == true)
                {
                    requestObject.TiltSpeed = ((int)Math.Ceiling((TiltSpeed / 100) * 20)).ToString();
                    requestObject.Action = PanTiltAction.Downright;
                }
                else
                {
                    requestObject.Action = PanTiltAction.Right;
                }
            }
            else if (_tiltUp == true)
            {
                requestObject.TiltSpeed = ((int)Math.Ceiling((TiltSpeed / 100) * 20)).ToString();
                // handles pan up or down
                if (_panLeft == true)
                {
                    requestObject.PanSpeed = ((int)Math.Ceiling((PanSpeed / 100) * 24)).ToString();
                    requestObject.Action = PanTiltAction.Upleft;
                }
                else if (_panRight == true)
                {
                    requestObject.PanSpeed = ((int)Math.Ceiling((PanSpeed / 100) * 24)).ToString();
                    requestObject.Action = PanTiltAction.Upright;
                }
                else
                {
                    requestObject.Action = PanTiltAction.Up;
                }
            }
            else if (_tiltDown == true)
            {
                requestObject.TiltSpeed = ((int)Math.Ceiling((TiltSpeed / 100) * 20)).ToString();
                // handles pan up or down
                if (_panLeft == true)
                {
                    requestObject.PanSpeed = ((int)Math.Ceiling((PanSpeed / 100) * 24)).ToString();
                    requestObject.Action = PanTiltAction.Downleft;
                }
                else if (_panRight == true)
                {
                    requestObject.PanSpeed = ((int)Math.Ceiling((PanSpeed / 100) * 24)).ToString();
                    requestObject.Action = PanTiltAction.Downright;
                }
                else
                {
                    requestObject.Action = PanTiltAction.Down;
                }
            }
            else
            {
                requestObject.Action = PanTiltAction.Stop;
            }

            var results = SendApi(
                endpoint,
                "POST",
                requestObject
                );

            return results.Success;

        }

        /// <summary>
        /// Zoom the camera lens, with a mode of disabled
        /// </summary>
        /// <param name="direction">Zoom direction</param>
        public void Zoom(ZoomDirection direction)
        {
            Zoom(direction, true);
        }

        /// <summary>
        /// Zoom the camera lens
        /// </summary>
        /// <param name="direction">Zoom direction</param>
        /// <param name="enabled">When true, the camera will zoom (or wide or stop) and when false, the zooming control will stop</param>
        public void Zoom(ZoomDirection direction, bool enabled)
        {
            switch (direction)
            {
                case ZoomDirection.In:
                    ZoomIn(enabled);
                    break;
                case ZoomDirection.Out:
                    ZoomOut(enabled);
                    break;
            }
        }
        /// <summary>
        /// Zoom in
        /// </summary>
        public void ZoomIn()
        {
            ZoomIn(true);
        }

        /// <summary>
        /// Zoom in
        /// </summary>
        /// <param name="enabled">If false, zoom control stops</param>
        public void ZoomIn(bool enabled)
        {
            if (enabled)
            {
                string endpoint = "/api/v1/movement/relative/zoom";
                RelativeZoomDTO requestObject = new RelativeZoomDTO
                {
                    Action = ZoomAction.Tele,
                    Type = ControlType.Standard,
                    Speed = ((int)Math.Ceiling((ZoomSpeed / 100) * 7)).ToString()
                };
                SendApi(
                    endpoint,
                    "POST",
                    requestObject
                    );
            }
            else
            {
                StopZoom();
            }
        }
        /// <summary>
        /// Zoom out
        /// </summary>
        public void ZoomOut()
        {
            ZoomOut(true);
        }
        /// <summary>
        /// Zoom out
        /// </summary>
        /// <param name="enabled">If false, zoom control stops</param>
        public void ZoomOut(bool enabled)
        {
            if (enabled)
            {
                string endpoint = "/api/v1/movement/relative/zoom";
                RelativeZoomDTO requestObject = new RelativeZoomDTO
                {
                    Action = ZoomAction.Wide,
                    Type = ControlType.Standard,
                    Speed = ((int)Math.Ceiling((ZoomSpeed / 100) * 7)).ToString()
                };
                SendApi(
                    endpoint,
                    "POST",
                    requestObject
                    );
            }
            else
            {
                StopZoom();
            }
        }
        /// <summary>
        /// Stop lens zoom
        /// </summary>
        /// <returns></returns>
        public bool StopZoom()
        {
            string endpoint = "/api/v1/movement/relative/zoom";
            RelativeZoomDTO requestObject = new RelativeZoomDTO
            {
                Action = ZoomAction.Stop
            };
            var results = SendApi(
                endpoint,
                "POST",
                requestObject
                );
            return results.Success;
        }
        /// <summary>
        /// Stop device tilt
        /// </summary>
        /// <returns></returns>
        public bool StopTilt()
        {
            _tiltUp = false;
            _tiltDown = false;
            return RelativePanTiltInternal();
        }
        /// <summary>
        /// Stop device pan
        /// </summary>
        /// <returns></returns>
        public bool StopPan()
        {
            _panLeft = false;
            _panRight = false;
            return RelativePanTiltInternal();
        }
        /// <summary>
        /// Stop pan tilt and zoom of the camera
        /// </summary>
        public void StopAll()
        {
            if (StopPan())
            {
                if (StopTilt())
                {
                    StopZoom();
                }
            }
        }
        /// <summary>
        /// Turns the camera on
        /// </summary>
        public void PowerOn()
        {
            SetPower(true);
        }
        /// <summary>
        /// Turns the camera off
        /// </summary>
        public void PowerOff()
        {
            SetPower(false);
        }
        /// <summary>
        /// Toggles the power state of the camera
        /// </summary>
        public PowerState PowerToggle()
        {
            if (_powerState == PowerState.PoweredOn)
            {
                SetPower(false);
            }
            else if (_powerState == PowerState.PoweredOff)
            {
                SetPower(true);
            }
            return _powerState;
        }

        /// <summary>
        /// [CFUNC] Sets the power state of the camera
        /// </summary>
        /// <param name="newState"></param>
        public void SetPower(bool newState)
        {
            var endpoint = $"/api/v1/misc/standby";
            StandbyStatusDTO requestObject = new StandbyStatusDTO
            {
                PowerStatus = newState
            };
            var results = SendApi(endpoint, "POST", requestObject);
            PowerState oldPowerState = _powerState;
            if (results.Success)
            {
                var powerCode = JsonConvert.DeserializeObject<StandbyStatusDTO>(results.Content);
                if (powerCode != null)
                {
                    _powerState = newState == true ? PowerState.WarmingUp : PowerState.CoolingDown;
                    if (_powerState == PowerState.WarmingUp)
                    {
                        _pollTimer.Reset(15000, (long)PollFrequency.TotalMilliseconds);
                    }
                    else
                    {
                        _pollTimer.Reset(5000, (long)PollFrequency.TotalMilliseconds);
                    }
                }
            }
            else
            {
                _powerState = PowerState.Uninitialized;
            }
            if (oldPowerState != _powerState)
            {
                OnPowerChanged.Raise(this, _powerState);
            }
        }

        /// <summary>
        /// Turn off auto tracking
        /// </summary>
        public void StopAutoTracking()
        {
            SetAutoTracking(false);
        }
        /// <summary>
        /// Turn on auto tracking
        /// </summary>
        public void StartAutoTracking()
        {
            SetAutoTracking(true);
        }
        /// <summary>
        /// Toggle auto tracking state
        /// </summary>
        /// <returns></returns>
        public bool ToggleAutoTracking()
        {
            SetAutoTracking(!_autoTracking);
            return _autoTracking;
        }
        /// <summary>
        /// Set the device auto tracking mode
        /// </summary>
        /// <param name="newState"></param>
        public void SetAutoTracking(bool newState)
        {
            var endpoint = $"/api/v1/ai/param";
            TrackingStateDTO requestObject = new TrackingStateDTO
            {
                Enable = newState
            };
            var results = SendApi(endpoint, "POST", requestObject);
            bool oldValue = _autoTracking;
            if (results.Success)
            {
                var trackingStateResponse = JsonConvert.DeserializeObject<TrackingStateDTO>(results.Content);
                if (trackingStateResponse != null)
                {
                    _autoTracking = trackingStateResponse.Enable;
                }
            }
            else
            {

            }
            if (oldValue != _autoTracking)
            {
                OnAutoTrackingChanged.Raise(this, _autoTracking);
            }
        }
        /// <summary>
        /// Sets auto tracking mode
        /// </summary>
        /// <param name="newMode"></param>
        public void SetAutoTrackingMode(TrackingMode newMode)
        {
            var endpoint = $"/api/v1/ai/param";
            TrackingModeDTO requestObject = new TrackingModeDTO
            {
                Mode = newMode
            };
            var results = SendApi(endpoint, "POST", requestObject);
            TrackingMode oldValue = _autoTrackingMode;
            if (results.Success)
            {
                var trackingModeResponse = JsonConvert.DeserializeObject<TrackingModeDTO>(results.Content);
                if (trackingModeResponse != null)
                {
                    _autoTrackingMode = trackingModeResponse.Mode;
                }
            }
            else
            {

            }
            if (oldValue != _autoTrackingMode)
            {
                OnTrackingModeChanged.Raise(this, _autoTrackingMode);
            }
        }
        /// <summary>
        /// Turn on the device autozoom functionaliry
        /// </summary>
        public void AutoZoomOn()
        {
            SetAutoZoom(true);
        }
        /// <summary>
        /// Turn off the device auto zoom functionality
        /// </summary>
        public void AutoZoomOff()
        {
            SetAutoZoom(false);
        }
        /// <summary>
        /// Set the device auto zoom mode
        /// </summary>
        /// <param name="enabled"></param>
        public void SetAutoZoom(bool enabled)
        {
            var postContents = $"cururl=http://&path=%2Fdata%2Ftrack.conf&tracking.auto_zoom={(enabled ? 1 : 0)}";
            var endpoint = $"/cgi-bin/param.cgi?write_path";
            var result = SendApi(endpoint, "POST", postContents, DefaultApiRetryCount, "application/x-www-form-urlencoded");
            bool oldValue = _autoZoom;
            if (result.Success)
            {
                // Response received
                if (!string.IsNullOrEmpty(result.Content) && result.Content.Trim() != string.Empty)
                {
                    // Is the setting accepted?
                    string response = result.Content;
                    if (response.ToLower().Contains("success"))
                    {
                        _autoZoom = enabled;
                        if (oldValue != _autoZoom)
                        {
                            OnAutoZoomChanged?.Invoke(this, new BoolEventArgs(_autoZoom));
                        }
                    }
                    else
                    {
                        _log.Warning("Could not set autozoom. Response from server is {Response}", response);
                    }
                }
            }
        }

        /// <summary>
        /// Set auto zoom state to the opposite of its current value.
        /// </summary>
        public void ToggleAutoZoom()
        {
            SetAutoZoom(!_autoZoom);
        }

        /// <summary>
        /// Sets the tally light enabled state
        /// </summary>
        /// <param name="enabled"></param>
        public void SetTallyEnabled(bool enabled)
        {
            var endpoint = $"/api/v1/tally/param";
            TallyActionDTO requestObject = new TallyActionDTO
            {
                Action = _tallyAction,
                TallyOption = _tallyColour,
                Enable = enabled
            };
            var results = SendApi(endpoint, "POST", requestObject);
            bool oldValue = _tallyEnabled;
            if (results.Success)
            {
                var tallyResponse = JsonConvert.DeserializeObject<TallyActionDTO>(results.Content);
                if (tallyResponse != null)
                {
                    _tallyEnabled = tallyResponse.Enable;
                }
            }
            else
            {

            }
            if (oldValue != _tallyEnabled)
            {
                OnTallyEnableChanged.Raise(this, _tallyEnabled);
            }
        }
        /// <summary>
        /// Toggle the tally light enabled state
        /// </summary>
        public void ToggleTallyEnabled()
        {
            SetTallyEnabled(!_tallyEnabled);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="newColour"></param>
        public void SetTallyColour(TallyColour newColour)
        {
            var endpoint = $"/api/v1/tally/param";
            TallyActionDTO requestObject = new TallyActionDTO
            {
                Action = _tallyAction,
                TallyOption = newColour,
                Enable = _tallyEnabled
            };
            var results = SendApi(endpoint, "POST", requestObject);
            TallyColour oldValue = _tallyColour;
            if (results.Success)
            {
                var tallyResponse = JsonConvert.DeserializeObject<TallyActionDTO>(results.Content);
                if (tallyResponse != null)
                {
                    _tallyColour = tallyResponse.TallyOption;
                }
            }
            else
            {

            }
            if (oldValue != _tallyColour)
            {
                OnTallyColourChanged.Raise(this, _tallyColour);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="newAction"></param>
        public void SetTallyAction(TallyAction newAction)
        {
            var endpoint = $"/api/v1/tally/param";
            TallyActionDTO requestObject = new TallyActionDTO
            {
                Action = newAction,
                TallyOption = _tallyColour,
                Enable = _tallyEnabled
            };
            var results = SendApi(endpoint, "POST", requestObject);
            TallyAction oldValue = _tallyAction;
            if (results.Success)
            {
                var tallyResponse = JsonConvert.DeserializeObject<TallyActionDTO>(results.Content);
                if (tallyResponse != null)
                {
                    _tallyAction = tallyResponse.Action;
                }
            }
            else
            {

            }
            if (oldValue != _tallyAction)
            {
                OnTallyActionChanged.Raise(this, _tallyAction);
            }
        }

        /// <summary>
        /// Sets the focus mode
        /// </summary>
        /// <param name="focusMode"></param>
        public void SetFocusMode(FocusMode focusMode)
        {
            var endpoint = $"/api/v1/focus/mode";
            FocusModeDTO requestObject = new FocusModeDTO
            {
                Mode = focusMode
            };
            var results = SendApi(endpoint, "POST", requestObject);
            FocusMode oldValue = _focusMode;
            if (results.Success)
            {
                var focusModeResponse = JsonConvert.DeserializeObject<FocusModeDTO>(results.Content);
                if (focusModeResponse != null)
                {
                    _focusMode = focusModeResponse.Mode;
                }
            }
            else
            {

            }
            if (oldValue != _focusMode)
            {
                OnFocusModeChanged.Raise(this, _focusMode);
            }
        }

        /// <summary>
        /// Focus near
        /// Turns on continuous focus on
        /// </summary>
        /// <param name="enabled"></param>
        public void FocusNear(bool enabled)
        {
            if (enabled == true)
            {
                var requestObject = new FocusActionDTO
                {
                    Action = FocusDirection.Near,
                    Type = ControlType.Standard,
                    Speed = ((int)Math.Ceiling((FocusSpeed / 100) * 7)).ToString()
                };
                var endpoint = $"/api/v1/movement/relative/focus";
                SendApi(endpoint, "POST", requestObject);

            }
            else
            {
                StopFocus();
            }
        }

        /// <summary>
        /// Focus far
        /// Turns on continuous focus off
        /// </summary>
        /// <param name="enabled"></param>
        public void FocusFar(bool enabled)
        {
            if (enabled)
            {
                var requestObject = new FocusActionDTO
                {
                    Action = FocusDirection.Far,
                    Type = ControlType.Standard,
                    Speed = ((int)Math.Ceiling((FocusSpeed / 100) * 7)).ToString()
                };
                var endpoint = $"/api/v1/movement/relative/focus";
                SendApi(endpoint, "POST", requestObject);
            }
            else
            {
                StopFocus();
            }
        }

        /// <summary>
        /// Stops the focus movement
        /// </summary>
        private void StopFocus()
        {
            var requestObject = new FocusActionDTO
            {
                Action = FocusDirection.Stop
            };
            var endpoint = $"/api/v1/movement/relative/focus";
            SendApi(endpoint, "POST", requestObject);
        }

        #endregion
        #region API and Digest Authentication




        #region API Methods
        /// <summary>
        /// Send an HTTP API request, and wait for a response.
        /// </summary>
        /// <param name="uriPostfix">The URI to send to the device (appended to the device IP)</param>
        private SendApiResult SendApi(string uriPostfix)
        {
            return SendApi(uriPostfix, "get", null, DefaultApiRetryCount,null);
        }

        /// <summary>
        /// Send an HTTP API request, and wait for a response.
        /// </summary>
        /// <param name="uriPostfix">The URI to send to the device (appended to the EasyCamera address)</param>
        /// <param name="body">Any string content message to send to the device</param>
        private SendApiResult SendApi(string uriPostfix, string body)
        {
            return SendApi(uriPostfix, "get", body, DefaultApiRetryCount,null);
        }

        /// <summary>
        /// Send an HTTP API request, and wait for a response.
        /// </summary>
        /// <param name="uriPostfix">The URI to send to the device (appended to the EasyCamera address)</param>
        /// <param name="body">Any string content message to send to the device</param>
        private SendApiResult SendApi(string uriPostfix, object body)
        {
            return SendApi(uriPostfix, "get", body, DefaultApiRetryCount);
        }

        /// <summary>
        /// Overloaded method to allow a request type to be passed in
        /// </summary>
        /// <param name="uriPostfix">The URI to send to the device (appended to the EasyCamera address)</param>
        /// <param name="requestType">The method type (enum of RequestType)</param>
        private SendApiResult SendApi(string uriPostfix, string requestType, string body)
        {
            return SendApi(uriPostfix, requestType, body, DefaultApiRetryCount, null);
        }


        /// <summary>
        /// Overloaded method to allow an object to be automatically serialised and sent
        /// </summary>
        /// <param name="uriPostfix">The URI to send to the device (appended to the EasyCamera address)</param>
        /// <param name="requestType">The method type (enum of RequestType)</param>
        /// <param name="body">THe object to serialise into the body of the request</param>
        private SendApiResult SendApi(string uriPostfix, string requestType, object body)
        {
            return SendApi(uriPostfix, requestType, body, DefaultApiRetryCount);
        }

        /// <summary>
        /// Class overload to allow specifying the retry count.
        /// </summary>
        /// <param name="uriPostfix">The URI to send to the device (appended to the EasyCamera address)</param>
        /// <param name="requestType"></param>
        /// <param name="body"></param>
        /// <param name="retryCount">Number of authentication retries to attempt</param>
        private SendApiResult SendApi(string uriPostfix, string requestType, object body, int retryCount)
        {
            return SendApi(uriPostfix, requestType, JsonConvert.SerializeObject(body), retryCount,null);
        }

        /// <summary>
        /// Overloading to allow the specifying of content type
        /// </summary>
        /// <param name="uriPostfix">The URI to send to the device (appended to the EasyCamera address)</param>
        /// <param name="requestType">The method type (enum of RequestType)</param>
        /// <param name="body">The contents to send in the request body</param>
        /// <param name="retryCount">Maximum number of retries to attempt if an HTTP 401 UnAuthorized response is received</param>
        /// <param name="contentType">The content type of the request to override the default.</param>
        private SendApiResult SendApi(string uriPostfix, string requestType, string body, int retryCount, string contentType)
        {
            var response = SendApiInternal(uriPostfix, 0, requestType, retryCount, body, contentType);
            if (response.Success == true)
            {
                SetOnline();
            }
            else
            {
                SetOffline();
            }
            return response;
        }
        #endregion

        #region HTTP Digest Authentication
        /// <summary>
        /// Stores HTTP Digest authentication data from the HTTP WWW-Authentication header recieved from EC20
        /// </summary>
        /// <param name="response">The HTTP Digest authentication request</param>
        /// <returns>True if data could be successfully extracted</returns>
        private bool ExtractDigestData(HttpClientResponse response)
        {
            _log.Verbose("Extracting Digest data from 401");
            // Extract header
            string authenticationHeader = string.Empty;
            foreach (var o in response.Header)
            {
                if (o is Crestron.SimplSharp.Net.Http.HttpHeader)
                {
                    Crestron.SimplSharp.Net.Http.HttpHeader header = (Crestron.SimplSharp.Net.Http.HttpHeader)o;
                    if (header.Name.ToLower() == "www-authenticate")
                    {
                        authenticationHeader = header.Value.Trim();
                    }
                }
                else
                {
                    _log.Error("Http header parse error");
                }
            }

            if (string.IsNullOrEmpty(authenticationHeader) || authenticationHeader.Trim() == string.Empty)
            {
                _log.Warning("No WWW-Authenticate header in response!");
                return false;
            }

            if (!authenticationHeader.StartsWith("Digest", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Set up regex definitions for Server AUTH response HTTP Digest header
            string realmPattern = "realm=\"([^\"]+)\"";
            string qopPattern = "qop=\"([^\"]+)\"";
            string noncePattern = "nonce=\"([^\"]+)\"";
            string opaquePattern = "opaque=\"([^\"]+)\"";

            // Execute the regexs
            Match realmParse = Regex.Match(authenticationHeader, realmPattern);
            Match qopParse = Regex.Match(authenticationHeader, qopPattern);
            Match nonceParse = Regex.Match(authenticationHeader, noncePattern);
            Match opaqueParse = Regex.Match(authenticationHeader, opaquePattern);

            // Check for Realm
            if (realmParse.Success && realmParse.Groups.Count > 1)
            {
                _digestAuthenticationRealm = realmParse.Groups[1].Value;
            }

            // Check for Qop
            if (qopParse.Success && qopParse.Groups.Count > 1)
            {
                _digestAuthenticationQopString = qopParse.Groups[1].Value;
            }

            // Check for Opaque
            if (opaqueParse.Success && opaqueParse.Groups.Count > 1)
            {
                _digestAuthenticationOpaque = opaqueParse.Groups[1].Value;
            }

            // Check for nonce (used on subsequent authentications
            if (nonceParse.Success && nonceParse.Groups.Count > 1)
            {
                string newNonceVal = nonceParse.Groups[1].Value;
                if (newNonceVal != _digestAuthenticationNonce)
                {
                    // Reset the counter
                    ResetNonceCount();
                }
                _digestAuthenticationNonce = newNonceVal;
            }
            else
            {
                _log.Warning("Could not extract digest nonce. Cannot authenticate");
                return false;
            }


            return true;
        }

        /// <summary>
        /// Reset the HTTP Digest auth counter
        /// </summary>
        private void ResetNonceCount()
        {
            _nonceCounter = 0;
        }

        /// <summary>
        /// Computes MD5 Digest Authentication values for use in authenticating the HTTP client request
        /// </summary>
        /// <param name="username">The username to authenticate to the device with</param>
        /// <param name="password">The password to authenticate to the device with</param>
        /// <param name="qop">The quality of protection to set the algorithm to</param>
        /// <param name="realm">The realm string from the regex</param>
        /// <param name="method">The method (normally get)</param>
        /// <param name="digestUri">The digest URI to sen back to the device</param>
        /// <param name="nonce">The nonce string to send to the server</param>
        /// <param name="entityBody">The MD5 hash of the request body</param>
        /// <param name="nonceCount">The returned nonce count to send on the next authentication</param>
        /// <param name="cnonce">The cnounce value</param>
        /// <param name="digestResponse">The response to send back to the server for validation</param>
        /// <returns></returns>
        private bool ComputeDigestAuthenticationValues(string username, string password, string qop, string realm,
            string method, string digestUri, string nonce, string entityBody, out string nonceCount, out string cnonce,
            out string digestResponse)
        {
            if (password == null)
            {
                password = string.Empty;
            }

            if (string.IsNullOrEmpty(qop) || qop.Trim() == string.Empty)
            {
                cnonce = string.Empty;
                nonceCount = string.Empty;
                ResetNonceCount();
            }
            else
            {
                if (nonce != _digestAuthenticationNonce)
                {
                    // Reset the counter
                    ResetNonceCount();
                }

                cnonce = GetMd5Hash(CNonceRandom.Next(0, int.MaxValue).ToString("X8"));
                nonceCount = GetNonceCount();
            }

            digestResponse = string.Empty;
            _log.Verbose("QOP Value: {QOP}", qop);
            if (string.IsNullOrEmpty(qop) || qop.Trim() == string.Empty || qop.ToLower().Equals("md5"))
            {
                string a1String = string.Format("{0}:{1}:{2}", username, realm, password);
                string a2String = string.Format("{0}:{1}", method, digestUri);
                string a1Md5 = GetMd5Hash(a1String);
                string a2Md5 = GetMd5Hash(a2String);

                digestResponse = GetMd5Hash(string.Format("{0}:{1}:{2}", a1Md5, nonce, a2Md5));
            }
            else if (qop.ToLower().Contains("md5-sess"))
            {
                string a1String = string.Format("{0}:{1}:{2}", username, realm, password);
                string a2String = string.Format("{0}:{1}", method, digestUri);
                string a1Md5 = GetMd5Hash(string.Format("{0}:{1}:{2}", GetMd5Hash(a1String), nonce, cnonce));
                string a2Md5 = GetMd5Hash(a2String);

                digestResponse = GetMd5Hash(string.Format("{0}:{1}:{2}", a1Md5, nonce, a2Md5));
            }
            else if (qop.ToLower().Contains("auth-int"))
            {
                string a1String = string.Format("{0}:{1}:{2}", username, realm, password);
                string a2String = string.Format("{0}:{1}:{2}", method, digestUri, entityBody);
                string a1Md5 = GetMd5Hash(a1String);
                string a2Md5 = GetMd5Hash(a2String);

                digestResponse = GetMd5Hash(string.Format("{0}:{1}:{2}:{3}:{4}:{5}", a1Md5, nonce, nonceCount, cnonce,
                    qop, a2Md5));
            }
            else if (qop.ToLower().Contains("auth"))
            {
                string a1String = string.Format("{0}:{1}:{2}", username, realm, password);
                string a2String = string.Format("{0}:{1}", method, digestUri);
                string a1Md5 = GetMd5Hash(a1String);
                string a2Md5 = GetMd5Hash(a2String);

                digestResponse = GetMd5Hash(string.Format("{0}:{1}:{2}:{3}:{4}:{5}", a1Md5, nonce, nonceCount, cnonce,
                    qop, a2Md5));
            }
            else
            {
                _log.Error("Unable to authenticate. qop not supported. qop value in www-authenticate header is: {Qop}", qop);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the aggregated nonce count to send back to the device in the authentication header
        /// </summary>
        /// <returns></returns>
        private string GetNonceCount()
        {
            int count = Interlocked.Increment(ref _nonceCounter);
            if (count > 99999999)
            {
                count = 0;
            }
            return count.ToString("X8");
        }

        /// <summary>
        /// Internal method to send an HTTP API request, and wait for a response.
        /// </summary>
        /// <param name="urlPostfix">The URI to send to the device (appended to the EasyCamera address)</param>
        /// <param name="attemptCount">The current number of retries (used for recursive calls for HTTP basic authentication)</param>
        /// <param name="requestType">The HTTP method </param>
        /// <param name="retryCount">The number of retries to attempt before cancelling</param>
        /// <param name="body">The string content to send in the request body</param>
        /// <param name="contentType">The content type to set the header to</param>
        private SendApiResult SendApiInternal(string urlPostfix, int attemptCount, string requestType, int retryCount, string body, string contentType)
        {
            string data = string.Empty;
            if (requestType == null)
            {
                requestType = "get";
            }

            if (_port == 443)
            {
             
                // Create client instance
                using (HttpsClient client = new HttpsClient())
                {

                    client.Url = new UrlParser($"https://{_address}:{_port}");
                    client.Timeout = 5;
                    client.TimeoutEnabled = true;
                    client.AuthenticationMethod = AuthMethod.DIGEST;
                    client.UserName = Username;
                    client.Password = Password;
                    client.HostVerification = false;
                    client.PeerVerification = false;

                    string url = $"{client.Url.ToString().TrimEnd('/')}{urlPostfix}";
                    _log.Verbose("Sending Elrorex EC20 API {RequestType} request to {Uri}", requestType, url);

                    try
                    {
                        HttpsClientRequest request = new HttpsClientRequest();
                        request.Header.RequestType = requestType.Trim().ToUpper();
                        switch(requestType.ToLower())
                        {
                            case "get":
                                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Get;
                                break;

                            case "post":
                                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Post;
                                break;

                            case "head":
                                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Head;
                                break;

                            case "patch":
                                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Patch;
                                break;

                            case "delete":
                                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Delete;
                                break;

                            case "put":
                                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Put;
                                break;

                            default:
                                request.RequestType = Crestron.SimplSharp.Net.Https.RequestType.Get;
                                break;
                        }
                        request.Url = new UrlParser(url);
                        if (!string.IsNullOrEmpty(contentType))
                        {
                            request.Header.ContentType = contentType;
                        }

                        if (body != null)
                        {
                            request.ContentString = body;
                            _log.Verbose("Request Body is {Body}", body);
                            if (requestType.Trim().ToLower() == "post")
                            {
                                if (!string.IsNullOrEmpty(contentType))
                                {
                                    request.Header.ContentType = contentType;
                                }
                                else
                                {
                                    request.Header.ContentType = "application/json";
                                }
                                request.Header.AddHeader(new HttpsHeader("accept", "*/*"));
                            }
                        }

                        // Call dispatch on client instance to perform request
                        HttpsClientResponse response = client.Dispatch(request);
                        _log.Verbose("Got response: {status}", response.Code);

                        if (response.Code == 200)
                        {
                            data = response.ContentString;
                            _log.Verbose("Response content: {content}", data);
                            TryRaiseConnectionStatus("Connected");
                            return new SendApiResult(data, true);
                        }
                        else if (response.Code == 204)
                        {
                            // No content - nothing to return;
                            return new SendApiResult(data, true);
                        }
                        else if (response.Code == 401)
                        {
                            _log.Information("401 Unauthorized request: {url}", url);
                            TryRaiseConnectionStatus("Incorrect username or password");
                            OnAuthenticationFailure?.Invoke(this, null);
                            return new SendApiResult(data, false);
                        }
                        else if (response.Code == 404)
                        {


                            TryRaiseConnectionStatus("Could not reach API on device.");
                            return new SendApiResult(data, false);
                        }
                        else if (response.Code == 500)
                        {
                            TryRaiseConnectionStatus("Internal server error");
                           
                            return new SendApiResult(data, false);
                        }
                        else
                        {
                            // Other status codes.
                            // Exit stage left.
                            return new SendApiResult(data, false);
                        }
                    }
                    catch (HttpException ex)
                    {
                        TryRaiseConnectionStatus($"Internal server error - {ex.Response.Code}");
                        return new SendApiResult(data, false);
                    }
                    catch (Exception ex)
                    {
                        TryRaiseConnectionStatus($"Internal server error - {ex.Message}");
                        _log.Error(ex, "Exception in https Request to {endpoint}", url);
                        return new SendApiResult(data, false);
                    }
                }
            }
            else
            {
                using (HttpClient client = new HttpClient())
                {

                    client.Url = new UrlParser($"http://{_address}:{_port}");
                    client.Timeout = 5;
                    client.TimeoutEnabled = true;

                    string url = $"{client.Url.ToString().TrimEnd('/')}{urlPostfix}";
                    _log.Verbose("Sending Elrorex EC20 API {RequestType} request to {Uri}", requestType, url);

                    try
                    {
                        HttpClientRequest request = new HttpClientRequest();
                        request.Header.RequestType = requestType.Trim().ToUpper();
                        switch (requestType.ToLower())
                        {
                            case "get":
                                request.RequestType = Crestron.SimplSharp.Net.Http.RequestType.Get;
                                break;

                            case "post":
                                request.RequestType = Crestron.SimplSharp.Net.Http.RequestType.Post;
                                break;

                            case "head":
                                request.RequestType = Crestron.SimplSharp.Net.Http.RequestType.Head;
                                break;

                            case "patch":
                                request.RequestType = Crestron.SimplSharp.Net.Http.RequestType.Patch;
                                break;

                            case "delete":
                                request.RequestType = Crestron.SimplSharp.Net.Http.RequestType.Delete;
                                break;

                            case "put":
                                request.RequestType = Crestron.SimplSharp.Net.Http.RequestType.Put;
                                break;

                            default:
                                request.RequestType = Crestron.SimplSharp.Net.Http.RequestType.Get;
                                break;
                        }

                        request.Url = new UrlParser(url);
                        if (body != null)
                        {
                            request.ContentString = body;
                            _log.Verbose("Request Body is {Body}", body);
                            if (requestType.Trim().ToLower() == "post")
                            {
                                request.Header.ContentType = string.IsNullOrEmpty(contentType) ? "application/json" : contentType;
                                request.Header.AddHeader(new Crestron.SimplSharp.Net.Http.HttpHeader("accept", "*/*"));
                            }
                        }
                        try
                        {
                            if (GenerateAuthenticationHeader(urlPostfix, request, out HttpHeader authenticationHeader))
                            {
                                if (authenticationHeader != null)
                                {
                                    request.Header.AddHeader(authenticationHeader);
                                }
                            }
                            else
                            {
                                _log.Verbose("Skipping addding authentication header");
                            }

                        }
                        catch (Exception ex)
                        {
                            _log.Error(ex, "Could not generate authentication header");
                        }

                        // Call dispatch on client instance to perform request
                        HttpClientResponse response = client.Dispatch(request);
                        _log.Verbose("Header is: ");
                        _log.Verbose("{Header}", request.Header.ToString());
                        _log.Verbose("Got response: {status}", response.Code);

                        if (response.Code == 200)
                        {
                            _authenticated = true;
                            data = response.ContentString;
                            _log.Verbose("Response content: {content}", data);
                            TryRaiseConnectionStatus("Connected");
                            return new SendApiResult(data, true);
                        }
                        else if (response.Code == 204)
                        {
                            _authenticated = true;
                            // No content - nothing to return;
                            return new SendApiResult(data, true);
                        }
                        else if (response.Code == 401)
                        {
                            //**** Credentials to be passed
                            if (ExtractDigestData(response))
                            {
                                // This failure from server responds to the request for an authentication only
                                // we must extract the header value and generate a header value from the response
                                attemptCount++; //increment attempt count
                                if (attemptCount > retryCount - 1)
                                {
                                    // Retry count exceeded - not authenticated
                                    _log.Information("401 Unauthorized request: {url}", url);
                                    TryRaiseConnectionStatus("Not authenticated");
                                    _authenticated = false;
                                    OnAuthenticationFailure?.Invoke(this, null);
                                }
                                else
                                {
                                    TryRaiseConnectionStatus("Authenticating");
                                    // Retry request until max count is hit
                                    return SendApiInternal(urlPostfix, attemptCount, requestType, retryCount, body, contentType);
                                }
                            }
                            else
                            {
                                _log.Information("401 Unauthorized request: {url}", url);
                                TryRaiseConnectionStatus("Not authenticated");
                                _authenticated = false;
                                OnAuthenticationFailure?.Invoke(this, null);
                            }
                            return new SendApiResult(data, false);
                        }
                        else if (response.Code == 400)
                        {
                            //this is probably cos it's not authenticated
                            TryRaiseConnectionStatus($"Not authenticated (bad request).");
                            return new SendApiResult(data, false);
                        }
                        else if (response.Code == 404)
                        {
                            // Other status codes.
                            // Notably 404.
                            // Exit stage left.
                            return new SendApiResult(data, false);
                        }
                        else
                        {
                            TryRaiseConnectionStatus($"Internal server error - {response.Code}");
                            return new SendApiResult(data, false);
                        }
                    }
                    catch (HttpException ex)
                    {
                        HttpClientResponse response = ex.Response;
                        if (response.Code == 401)
                        {
                            // This failure from server responds to the request for an authentication only
                            // we must extract the header value and generate a header value from the response
                            if (ExtractDigestData(response))
                            {
                                attemptCount++; //increment attempt count
                                if (attemptCount > retryCount - 1)
                                {
                                    // Retry count exceeded - not authenticated
                                    _log.Information("401 Unauthorized request: {url}", url);
                                    TryRaiseConnectionStatus("Not authenticated");
                                    _authenticated = false;
                                    OnAuthenticationFailure?.Invoke(this, null);
                                }
                                else
                                {
                                    TryRaiseConnectionStatus("Authenticating");
                                    // Retry request until max count is hit
                                    return SendApiInternal(urlPostfix, attemptCount, requestType, retryCount, body, contentType);
                                }
                            }
                            else
                            {
                                _log.Information("401 Unauthorized request: {url}", url);
                                TryRaiseConnectionStatus("Not authenticated");
                                _authenticated = false;
                                OnAuthenticationFailure?.Invoke(this, null);
                            }
                            return new SendApiResult(data, false);
                        }
                        else if (response.Code == 400)
                        {
                            //this is probably cos it's not authenticated

                            TryRaiseConnectionStatus($"Not authenticated (bad request).");
                            return new SendApiResult(data, false);
                        }
                        else if (response.Code == 404)
                        {
                            // Other status codes.
                            // Notably 404.
                            // Exit stage left.
                            return new SendApiResult(data, false);
                        }
                        else
                        {
                            TryRaiseConnectionStatus($"Internal server error - {ex.Message}");

                            return new SendApiResult(data, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        TryRaiseConnectionStatus($"Internal server error - {ex.Message}");
                        _log.Error(ex, "Exception in http Request to {endpoint}", url);
                        return new SendApiResult(data, false);
                    }
                }
            }
        }




        /// <summary>
        /// Generates HTTP Digest authentication header from parameters contained in the 401 response from the Server.
        /// </summary>
        /// <param name="urlPostfix"></param>
        /// <param name="request"></param>
        /// <param name="authenticationHeader"></param>
        private bool GenerateAuthenticationHeader(string urlPostfix, HttpClientRequest request,
            out HttpHeader authenticationHeader)
        {
            _log.Verbose("generating authentication header");
            authenticationHeader = null;
            if (_digestAuthenticationNonce == null)
            {
                _log.Verbose("Nonce is not yet set, sending plain request");
                return false;
            }

            string md5RequestBody;
            if (request.ContentSource == Crestron.SimplSharp.Net.Http.ContentSource.ContentBytes)
            {
                byte[] bytes = request.ContentBytes;
                md5RequestBody = GetMd5Hash(System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length));
            }
            else if (request.ContentSource == Crestron.SimplSharp.Net.Http.ContentSource.ContentStream)
            {
                using (StreamReader sr = new StreamReader(request.ContentStream))
                {
                    md5RequestBody = GetMd5Hash(sr.ReadToEnd());
                }
            }
            else
            {
                md5RequestBody = GetMd5Hash(request.ContentString);
            }

            string md5Method = request.Header.RequestType.ToUpper();
            string md5Uri = urlPostfix;
            if (ComputeDigestAuthenticationValues(
                Username,
                Password,
                _digestAuthenticationQopString,
                _digestAuthenticationRealm,
                md5Method,
                md5Uri, _digestAuthenticationNonce,
                md5RequestBody,
                out _digestAuthenticationNC,
                out _digestAuthenticationCNonce,
                out _digestAuthenticationResponseValue)
                )
            {
                // Build the content of the Authorizatin header
                StringBuilder authenticationStringBuilder = new StringBuilder("Digest ");
                authenticationStringBuilder.Append($"username=\"{Username}\",");
                authenticationStringBuilder.Append($"realm=\"{_digestAuthenticationRealm}\",");
                authenticationStringBuilder.Append($"nonce=\"{_digestAuthenticationNonce}\",");
                authenticationStringBuilder.Append($"uri=\"{urlPostfix}\",");


                if(!string.IsNullOrEmpty(_digestAuthenticationQopString))
                {
                    authenticationStringBuilder.Append($"cnonce=\"{_digestAuthenticationCNonce}\",");
                    authenticationStringBuilder.Append($"nc={_digestAuthenticationNC},");
                    authenticationStringBuilder.Append("algorithm=MD5,");

                }
                authenticationStringBuilder.Append($"response=\"{_digestAuthenticationResponseValue}\",");
                if (!string.IsNullOrEmpty(_digestAuthenticationQopString))
                {
                    authenticationStringBuilder.Append($"qop=\"{_digestAuthenticationQopString}\",");
                }
                if (!string.IsNullOrEmpty(_digestAuthenticationOpaque))
                {
                    authenticationStringBuilder.Append($"opaque=\"{_digestAuthenticationOpaque}\",");
                }

                authenticationStringBuilder.Append("charset=utf-8");

                string authenticationString = authenticationStringBuilder.ToString();

                // Build the authentication header and add it to the request
                authenticationHeader = new HttpHeader("Authorization", authenticationString);

                return true;

            }
            _log.Verbose("Could not compute digest authentication values successfully");
            return false;
        }
        #endregion HTTP Digest Authentication

        #endregion API and Digest Authentication

        #region Private Methods

        /// <summary>
        /// Raise connection status message...
        /// </summary>
        /// <param name="message"></param>
        private void TryRaiseConnectionStatus(string message)
        {
            if(_lastRaisedConnectionStatus != message)
            {
                _lastRaisedConnectionStatus = message;
                OnConnectionStatusChanged.Raise(this, message);
            }
        }

        /// <summary>
        /// Called each time the poll timer gets to zero;
        /// </summary>
        /// <param name="state"></param>
        private void PollDeviceTickHandler(object state)
        {
            PollAll();
        }

        

        /// <summary>
        /// Internal method to poll the device power state
        /// </summary>
        private void PollPower()
        {
            var endpoint = $"/api/v1/misc/standby";
            var results = SendApi(endpoint);
            PowerState oldPowerState = _powerState;
            if (results.Success)
            {
                var powerResponse = JsonConvert.DeserializeObject<StandbyStatusDTO>(results.Content);
                if (powerResponse != null)
                {
                    _powerState = powerResponse.PowerStatus == true ? PowerState.PoweredOn : PowerState.PoweredOff;
                }
            }
            else
            {
                _powerState = PowerState.Uninitialized;
            }
            if (oldPowerState != _powerState)
            {
                OnPowerChanged.Raise(this, _powerState);
            }
        }

        private void PollAutoTracking()
        {
            var endpoint = $"/api/v1/ai/param";
            var results = SendApi(endpoint);
            bool oldValue = _autoTracking;
            TrackingMode oldMode = _autoTrackingMode;
            if (results.Success)
            {
                var trackingStateResponse = JsonConvert.DeserializeObject<TrackingStateDTO>(results.Content);
                var trackingModeResponse = JsonConvert.DeserializeObject<TrackingModeDTO>(results.Content);
                if (trackingStateResponse != null)
                {
                    _autoTracking = trackingStateResponse.Enable;
                }
                if (trackingModeResponse != null)
                {
                    _autoTrackingMode = trackingModeResponse.Mode;
                }
            }
            else
            {

            }
            if (oldValue != _autoTracking)
            {
                OnAutoTrackingChanged.Raise(this, _autoTracking);
            }
            if (oldMode != _autoTrackingMode)
            {
                OnTrackingModeChanged.Raise(this, _autoTrackingMode);
            }
        }
        private void PollAutoZoom()
        {
            var postContents = $"path=%2Fdata%2Ftrack.conf";
            var endpoint = $"/cgi-bin/param.cgi?get_path";
            var result = SendApi(endpoint, "POST", postContents, DefaultApiRetryCount, "application/x-www-form-urlencoded");
            bool oldValue = _autoZoom;
            if (result.Success)
            {
                // Response received
                if (!string.IsNullOrEmpty(result.Content) && result.Content.Trim() != string.Empty)
                {
                    string response = result.Content.Trim();
                    string autoZoomMatchString = "tracking\\.auto_zoom=\"([0-9]+)\"";
                    Match autoZoomMatch = Regex.Match(response, autoZoomMatchString);
                    if (autoZoomMatch.Success && autoZoomMatch.Groups.Count > 1)
                    {
                        _autoZoom = autoZoomMatch.Groups[1].Value.Trim() == "1";
                    }
                    if (oldValue != _autoZoom)
                    {
                        OnAutoZoomChanged?.Invoke(this, new BoolEventArgs(_autoZoom));
                    }

                }
             
            }
        }
        /// <summary>
        /// 
        /// </summary>
        private void PollTally()
        {
            var endpoint = $"/api/v1/tally/param";
            var results = SendApi(endpoint);
            bool oldEnabledValue = _tallyEnabled;
            TallyColour oldColourValue = _tallyColour;
            TallyAction oldActionValue = _tallyAction;
            if (results.Success)
            {
                var tallyResponse = JsonConvert.DeserializeObject<TallyActionDTO>(results.Content);
                if (tallyResponse != null)
                {
                    _tallyEnabled = tallyResponse.Enable;
                    _tallyColour = tallyResponse.TallyOption;
                    if (_tallyEnabled == true)
                    {
                        _tallyAction = tallyResponse.Action;
                    }
                }
            }
            else
            {

            }
            if (oldEnabledValue != _tallyEnabled)
            {
                OnTallyEnableChanged.Raise(this, _tallyEnabled);
            }
            if (oldActionValue != _tallyAction)
            {
                OnTallyActionChanged.Raise(this, _tallyAction);
            }
            if (oldColourValue != _tallyColour)
            {
                OnTallyColourChanged.Raise(this, _tallyColour);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void PollFocusMode()
        {
            var endpoint = $"/api/v1/focus/mode";
            var results = SendApi(endpoint);
            FocusMode oldValue = _focusMode;
            if (results.Success)
            {
                var focusModeResponse = JsonConvert.DeserializeObject<FocusModeDTO>(results.Content);
                if (focusModeResponse != null)
                {
                    _focusMode = focusModeResponse.Mode;
                }
            }
            else
            {

            }
            if (oldValue != _focusMode)
            {
                OnFocusModeChanged.Raise(this, _focusMode);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        private void PollSystemInformation()
        {
            var endpoint = $"/cgi-bin/param.cgi?get_device_conf";
            var result = SendApi(endpoint);
            if (result.Success)
            {
                if (!string.IsNullOrEmpty(result.Content) && result.Content.Trim() != string.Empty)
                {
                    // Parse the response
                    SystemInformationEventArgs args = new SystemInformationEventArgs();
                    string response = result.Content.Trim();
                    string deviceNameString = "devname=\"([^\"]+)\"";
                    string serialNumberString = "serial_num=\"([^\"]+)\"";
                    string modelNumberString = "device_model=\"([^\"]+)\"";
                    string deviceTypeString = "device_model=\"([^\"]+)\"";
                    string versionInfoString = "versioninfo=\"([^\"]+)\"";

                    // Execute regexs
                    Match deviceNameMatch = Regex.Match(response, deviceNameString);
                    Match serialNumberMatch = Regex.Match(response, serialNumberString);
                    Match modelNumberMatch = Regex.Match(response, modelNumberString);
                    Match deviceTypeMatch = Regex.Match(response, deviceTypeString);
                    Match versionInfoMatch = Regex.Match(response, versionInfoString);
                    //Set if regex found:
                    if (deviceNameMatch.Success && deviceNameMatch.Groups.Count > 1)
                    {
                        args.DeviceName = deviceNameMatch.Groups[1].Value;

                    }

                    if (serialNumberMatch.Success && serialNumberMatch.Groups.Count > 1)
                    {
                        args.SerialNumber = serialNumberMatch.Groups[1].Value;
                    }

                    if (modelNumberMatch.Success && modelNumberMatch.Groups.Count > 1)
                    {
                        args.ModelNumber = modelNumberMatch.Groups[1].Value;
                    }

                    if (deviceTypeMatch.Success && deviceTypeMatch.Groups.Count > 1)
                    {
                        args.DeviceType = deviceTypeMatch.Groups[1].Value;
                    }

                    if (versionInfoMatch.Success && versionInfoMatch.Groups.Count > 1)
                    {
                        args.VersionInfoString = versionInfoMatch.Groups[1].Value;
                        // Try to parse the SOC version number
                        // SOC OS d2.4.3 (00210543) SDK d3.18.2 (000b0012) HP v1.2.1 (00040002)

                        string firmwareMatchString = "SOC OS d([0-9.]+)";
                        Match firmwareMatch = Regex.Match(versionInfoMatch.Groups[1].Value, firmwareMatchString);
                        if (firmwareMatch.Success && firmwareMatch.Groups.Count > 1)
                        {
                            args.FirmwareVersion = firmwareMatch.Groups[1].Value;
                            try
                            {
                                string[] versionNumbers = args.FirmwareVersion.Split('.');
                                if (versionNumbers.Length == 1)
                                {
                                    ElrorexDeviceFirmwareVersion = new Version(int.Parse(versionNumbers[0]), 0);
                                }
                                else if (versionNumbers.Length == 2)
                                {
                                    ElrorexDeviceFirmwareVersion = new Version(int.Parse(versionNumbers[0]), int.Parse(versionNumbers[1]));
                                }
                                else if (versionNumbers.Length == 3)
                                {
                                    ElrorexDeviceFirmwareVersion = new Version(int.Parse(versionNumbers[0]), int.Parse(versionNumbers[1]),
                                        int.Parse(versionNumbers[2]));
                                }
                                else if (versionNumbers.Length >= 4)
                                {
                                    ElrorexDeviceFirmwareVersion = new Version(int.Parse(versionNumbers[0]), int.Parse(versionNumbers[1]), int.Parse(versionNumbers[2]),
                                        int.Parse(versionNumbers[3]));
                                }
                                // Might throw an exception
                            }
                            catch (Exception ex)
                            {
                                _log.Warning(ex, "Could not parse Elrorex device Firmware version from string: {FirmwareParsed}", args.FirmwareVersion);
                            }

                        }
                    }

                    // Only raise if the value is different.
                    var raiseEvent = OnSystemInformationChanged;
                    if (raiseEvent != null && args.Equals(_lastRaisedSystemInfo) == false)
                    {
                        _log.Verbose("Raising System info");
                        raiseEvent(this, args);
                        _lastRaisedSystemInfo = args;
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void PollNetworkInformation()
        {
            var endpoint = $"/cgi-bin/param.cgi?get_network_conf";
            var result = SendApi(endpoint);
            if (result.Success)
            {
                if (!string.IsNullOrEmpty(result.Content) && result.Content.Trim() != string.Empty)
                {
                    //// Parse the response
                    NetworkInformationEventArgs args = new NetworkInformationEventArgs();
                    string response = result.Content.Trim();
                    string ipAddressString = "ipaddr=\"([^\"]+)\"";
                    string netmaskString = "netmask=\"([^\"]+)\"";
                    string gatewayString = "gateway=\"([^\"]+)\"";
                    string dnsString = "fdns=\"([^\"]+)\"";
                    string macAddressString = "macaddr=\"([^\"]+)\"";

                    // Execute regexs
                    Match ipAddressMatch = Regex.Match(response, ipAddressString);
                    Match netmaskMatch = Regex.Match(response, netmaskString);
                    Match gatewayMatch = Regex.Match(response, gatewayString);
                    Match dnsMatch = Regex.Match(response, dnsString);
                    Match macAddressMatch = Regex.Match(response, macAddressString);
                    //Set if regex found:
                    if (ipAddressMatch.Success && ipAddressMatch.Groups.Count > 1)
                    {
                        args.IPAddress = ipAddressMatch.Groups[1].Value;
                    }
                    if (netmaskMatch.Success && netmaskMatch.Groups.Count > 1)
                    {
                        args.Netmask = netmaskMatch.Groups[1].Value;
                    }
                    if (gatewayMatch.Success && gatewayMatch.Groups.Count > 1)
                    {
                        args.Gateway = gatewayMatch.Groups[1].Value;
                    }
                    if (dnsMatch.Success && dnsMatch.Groups.Count > 1)
                    {
                        args.DNS = dnsMatch.Groups[1].Value;

                    }
                    if (macAddressMatch.Success && macAddressMatch.Groups.Count > 1)
                    {
                        args.MACAddress = macAddressMatch.Groups[1].Value;
                    }


                    //Only raise if the value is different.
                    var raiseEvent = OnNetworkInformationChanged;
                    if (raiseEvent != null && args.Equals(_lastRaisedNetworkInfo) == false)
                    {
                        raiseEvent(this, args);
                        _lastRaisedNetworkInfo = args;
                    }
                }
            }
        }
        #endregion
        #region IDisposable

        bool _started = false;
        bool _disposedValue = false;

        /// <summary>
        /// Dispose method for the class
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    StopPolling();
                    _pollTimer.Dispose();
                }
                _disposedValue = true;
            }
        }


        /// <summary>
        /// Dispose method for the lcas
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable

        #region IMonitorable

        // Offline until the device first answers, so that answer raises OnIsOnlineChanged.
        bool _offline = true;
        bool _lastRaisedOffline = true;

        /// <summary>
        /// Sets the device online
        /// </summary>
        void SetOnline()
        {
            _offline = false;
            if (_lastRaisedOffline != _offline)
            {
                _log.Verbose("Panasonic PTZ: Online");
                RaiseOnlineStatus();
            }
        }

        /// <summary>
        /// Sets the device offline
        /// </summary>
        void SetOffline()
        {
            _offline = true;
            if (_lastRaisedOffline != _offline)
            {
                _log.Verbose("Panasonic PTZ: Offline");
                RaiseOfflineStatus();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        void RaiseOnlineStatus()
        {
            _lastRaisedOffline = _offline;
            OnIsOnlineChanged.Raise(this, !_offline);
            OnHealthStatusChanged.Raise(this, Status);
            
        }
        /// <summary>
        /// 
        /// </summary>
        void RaiseOfflineStatus()
        {
            _lastRaisedOffline = _offline;
            OnIsOnlineChanged.Raise(this, !_offline);
            OnHealthStatusChanged.Raise(this, Status);
            
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Returns an MD5 has from a given string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string GetMd5Hash(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            byte[] data = Encoding.UTF8.GetBytes(value);
            byte[] hash;
            // The poll timer and user commands both authenticate, and one MD5 object is shared.
            lock (_md5)
            {
                hash = _md5.ComputeHash(data, 0, data.Length);
            }
            return string.Join(string.Empty, hash.Select(b => b.ToString("x2")).ToArray());
        }
        #endregion
    }

}
