/*
 * Connects this logic module to an SPlusElrorexEC20 object held in DEVICE, in both directions.
 * Digital pushes and releases, analog changes and serial changes become property writes and method
 * calls on DEVICE, and DEVICE's change events are written back to digital, analog and serial
 * outputs. LogosSimplSharpInitialize creates DEVICE, and LogosSplusInitialize builds every signal
 * and parameter and attaches the input handlers. FunctionMain then subscribes the feedback
 * handlers, applies the configured parameters, waits for initialization, copies DEVICE's current
 * settings to the outputs and sets Enable last. Movement and focus inputs send 1 on push and 0 on
 * release, so DEVICE sees how long the input is held. A few inputs also set their own feedback at
 * once while CONNECTED is high, and the device events later overwrite that feedback.
 */
using System;
using Crestron.SimplSharp;                          	// For Basic SIMPL# Classes
using Crestron.SimplSharpPro;                       	// For Basic SIMPL#Pro classes
using Crestron.SimplSharpPro.CrestronThread;        	// For Threading
using Crestron.SimplSharpPro.Diagnostics;		    	// For System Monitor Access
using Crestron.SimplSharpPro.DeviceSupport;         	// For Generic Device Support
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharp.CrestronSockets;
using Elrorex.EC20.CrestronModule;

namespace UserModule_ELROREX_EC20_WRAPPER
{
    /// <summary>
    /// The module object. Each signal field is created in LogosSplusInitialize and bound to a fixed
    /// index from the constants below. Input handlers act on DEVICE, and DEVICE event handlers
    /// write the outputs. DEVICE is the only state shared between the two directions, apart from
    /// the outputs that some input handlers read back, such as CONNECTED, TRACKING_ON_FEEDBACK and
    /// TALLY_ON_FEEDBACK.
    /// </summary>
    public class UserModuleClass_ELROREX_EC20_WRAPPER : SplusObject
    {
        /// <summary>
        /// Static, so one lock is shared by every instance of this module class in the program.
        /// FunctionMain takes it around each event subscription on DEVICE, which means two
        /// instances starting together add their handlers one at a time rather than interleaved.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Digital input indices run from 0 to 26 with no gaps. Each value is the join position the
        /// matching DigitalInput is created with and the key it is stored under in
        /// m_DigitalInputList, so renumbering one constant moves that signal to a different join.
        /// </summary>
        const uint ENABLE__DigitalInput__ = 0;
        const uint ENABLE_DEBUG__DigitalInput__ = 1;
        const uint TILT_UP__DigitalInput__ = 2;
        const uint TILT_DOWN__DigitalInput__ = 3;
        const uint PAN_LEFT__DigitalInput__ = 4;
        const uint PAN_RIGHT__DigitalInput__ = 5;
        const uint ZOOM_IN__DigitalInput__ = 6;
        const uint ZOOM_OUT__DigitalInput__ = 7;
        const uint HOME__DigitalInput__ = 8;
        const uint PANTILT_UPLEFT__DigitalInput__ = 9;
        const uint PANTILT_UPRIGHT__DigitalInput__ = 10;
        const uint PANTILT_DOWNLEFT__DigitalInput__ = 11;
        const uint PANTILT_DOWNRIGHT__DigitalInput__ = 12;
        const uint POWER_ON__DigitalInput__ = 13;
        const uint POWER_OFF__DigitalInput__ = 14;
        const uint POWER_TOGGLE__DigitalInput__ = 15;
        const uint TRACKING_ON__DigitalInput__ = 16;
        const uint TRACKING_OFF__DigitalInput__ = 17;
        const uint TRACKING_TOGGLE__DigitalInput__ = 18;
        const uint TRACKING_AUTOZOOM_ON__DigitalInput__ = 19;
        const uint TRACKING_AUTOZOOM_OFF__DigitalInput__ = 20;
        const uint TRACKING_AUTOZOOM_TOGGLE__DigitalInput__ = 21;
        const uint TALLY_ON__DigitalInput__ = 22;
        const uint TALLY_OFF__DigitalInput__ = 23;
        const uint TALLY_TOGGLE__DigitalInput__ = 24;
        const uint FOCUS_NEAR__DigitalInput__ = 25;
        const uint FOCUS_FAR__DigitalInput__ = 26;
        /// <summary>
        /// Analog and serial inputs share one index space. Indices 0 to 11 are analog inputs (PORT
        /// up to FOCUS_MODE) and 12 to 15 are the serial inputs (DEVICE_ADDRESS, PORT_STRING,
        /// USERNAME, PASSWORD). A new analog input therefore has to fit in without colliding with
        /// the serial indices.
        /// </summary>
        const uint PORT__AnalogSerialInput__ = 0;
        const uint PAN_SPEED__AnalogSerialInput__ = 1;
        const uint TILT_SPEED__AnalogSerialInput__ = 2;
        const uint ZOOM_SPEED__AnalogSerialInput__ = 3;
        const uint FOCUS_SPEED__AnalogSerialInput__ = 4;
        const uint DEBUG_LEVEL__AnalogSerialInput__ = 5;
        const uint PRESET_RECALL__AnalogSerialInput__ = 6;
        const uint PRESET_SAVE__AnalogSerialInput__ = 7;
        const uint TRACKING_MODE__AnalogSerialInput__ = 8;
        const uint TALLY_ACTION__AnalogSerialInput__ = 9;
        const uint TALLY_COLOUR__AnalogSerialInput__ = 10;
        const uint FOCUS_MODE__AnalogSerialInput__ = 11;
        /// <summary>
        /// The first serial input takes index 12, directly after the last analog input at 11. That
        /// is why its constant has the AnalogSerialInput suffix like the analog ones.
        /// </summary>
        const uint DEVICE_ADDRESS__AnalogSerialInput__ = 12;
        const uint PORT_STRING__AnalogSerialInput__ = 13;
        const uint USERNAME__AnalogSerialInput__ = 14;
        const uint PASSWORD__AnalogSerialInput__ = 15;
        /// <summary>
        /// Digital output indices 0 to 8. The feedback outputs come in on/off pairs (power,
        /// tracking, tally, autozoom), and the handlers keep each pair from being high together.
        /// CONNECTED follows the device's connected state directly.
        /// </summary>
        const uint POWER_ON_FEEDBACK__DigitalOutput__ = 0;
        const uint POWER_OFF_FEEDBACK__DigitalOutput__ = 1;
        const uint CONNECTED__DigitalOutput__ = 2;
        const uint TRACKING_ON_FEEDBACK__DigitalOutput__ = 3;
        const uint TRACKING_OFF_FEEDBACK__DigitalOutput__ = 4;
        const uint TALLY_ON_FEEDBACK__DigitalOutput__ = 5;
        const uint TALLY_OFF_FEEDBACK__DigitalOutput__ = 6;
        const uint TRACKING_AUTOZOOM_ON_FEEDBACK__DigitalOutput__ = 7;
        const uint TRACKING_AUTOZOOM_OFF_FEEDBACK__DigitalOutput__ = 8;
        /// <summary>
        /// Analog and serial outputs also share one index space. Indices 0 to 9 are analog feedback
        /// values, up to PORT_FEEDBACK, and 10 to 29 are serial outputs, from DEBUG_MESSAGE to
        /// MODEL_NUMBER.
        /// </summary>
        const uint DEBUG_LEVEL_FEEDBACK__AnalogSerialOutput__ = 0;
        const uint TRACKING_MODE_FEEDBACK__AnalogSerialOutput__ = 1;
        const uint TALLY_ACTION_FEEDBACK__AnalogSerialOutput__ = 2;
        const uint TALLY_COLOUR_FEEDBACK__AnalogSerialOutput__ = 3;
        const uint FOCUS_MODE_FEEDBACK__AnalogSerialOutput__ = 4;
        const uint PAN_SPEED_FEEDBACK__AnalogSerialOutput__ = 5;
        const uint TILT_SPEED_FEEDBACK__AnalogSerialOutput__ = 6;
        const uint ZOOM_SPEED_FEEDBACK__AnalogSerialOutput__ = 7;
        const uint FOCUS_SPEED_FEEDBACK__AnalogSerialOutput__ = 8;
        const uint PORT_FEEDBACK__AnalogSerialOutput__ = 9;
        /// <summary>
        /// First serial output, at index 10, directly after the last analog output. It carries text
        /// taken from DEVICE's debug message events.
        /// </summary>
        const uint DEBUG_MESSAGE__AnalogSerialOutput__ = 10;
        const uint TRACKING_MODE_CURRENTMODE_NAME__AnalogSerialOutput__ = 11;
        const uint TALLY_ACTION_CURRENTACTION_NAME__AnalogSerialOutput__ = 12;
        const uint TALLY_COLOUR_CURRENTCOLOUR_NAME__AnalogSerialOutput__ = 13;
        const uint FOCUS_MODE_CURRENTMODE_NAME__AnalogSerialOutput__ = 14;
        const uint DEVICE_NAME__AnalogSerialOutput__ = 15;
        const uint SERIAL_NUMBER__AnalogSerialOutput__ = 16;
        const uint FIRMWARE_VERSION__AnalogSerialOutput__ = 17;
        /// <summary>
        /// Created and registered in LogosSplusInitialize, but no method here writes to
        /// VERSION_INFO_STRING, so it keeps whatever the framework gives an unwritten serial
        /// output.
        /// </summary>
        const uint VERSION_INFO_STRING__AnalogSerialOutput__ = 18;
        const uint REPORTED_IPADDRESS__AnalogSerialOutput__ = 19;
        const uint NETMASK__AnalogSerialOutput__ = 20;
        const uint GATEWAY__AnalogSerialOutput__ = 21;
        const uint DNS__AnalogSerialOutput__ = 22;
        const uint MAC_ADDRESSS__AnalogSerialOutput__ = 23;
        const uint CONNECTION_STATUS__AnalogSerialOutput__ = 24;
        const uint PORT_STRING_FEEDBACK__AnalogSerialOutput__ = 25;
        const uint DEVICE_ADDRESS_FEEDBACK__AnalogSerialOutput__ = 26;
        const uint USERNAME_FEEDBACK__AnalogSerialOutput__ = 27;
        const uint PASSWORD_FEEDBACK__AnalogSerialOutput__ = 28;
        const uint MODEL_NUMBER__AnalogSerialOutput__ = 29;
        /// <summary>
        /// Parameter indices 10 to 13. They are read only once, in FunctionMain, where each one
        /// with a value overrides DEVICE's address, port, username or password before the module is
        /// enabled.
        /// </summary>
        const uint PORT_PARAM__Parameter__ = 10;
        const uint USERNAME_PARAM__Parameter__ = 11;
        const uint PASSWORD_PARAM__Parameter__ = 12;
        const uint ADDRESS_PARAM__Parameter__ = 13;
        /// <summary>
        /// Input signal fields. Each one is assigned in LogosSplusInitialize and stays null until
        /// then, so no handler may run before that method has finished.
        /// </summary>
        private DigitalInput ENABLE;
        private DigitalInput ENABLE_DEBUG;
        private DigitalInput TILT_UP;
        private DigitalInput TILT_DOWN;
        private DigitalInput PAN_LEFT;
        private DigitalInput PAN_RIGHT;
        private DigitalInput ZOOM_IN;
        private DigitalInput ZOOM_OUT;
        private DigitalInput HOME;
        private DigitalInput PANTILT_UPLEFT;
        private DigitalInput PANTILT_UPRIGHT;
        private DigitalInput PANTILT_DOWNLEFT;
        private DigitalInput PANTILT_DOWNRIGHT;
        private DigitalInput POWER_ON;
        private DigitalInput POWER_OFF;
        private DigitalInput POWER_TOGGLE;
        private DigitalInput TRACKING_ON;
        private DigitalInput TRACKING_OFF;
        private DigitalInput TRACKING_TOGGLE;
        private DigitalInput TRACKING_AUTOZOOM_ON;
        private DigitalInput TRACKING_AUTOZOOM_OFF;
        private DigitalInput TRACKING_AUTOZOOM_TOGGLE;
        private DigitalInput TALLY_ON;
        private DigitalInput TALLY_OFF;
        private DigitalInput TALLY_TOGGLE;
        private DigitalInput FOCUS_NEAR;
        private DigitalInput FOCUS_FAR;
        /// <summary>
        /// PORT is an analog input. Its value is written to DEVICE.Port on every change, and
        /// PORT_STRING below is the serial form of the same setting.
        /// </summary>
        private AnalogInput PORT;
        private AnalogInput PAN_SPEED;
        private AnalogInput TILT_SPEED;
        private AnalogInput ZOOM_SPEED;
        private AnalogInput FOCUS_SPEED;
        private AnalogInput DEBUG_LEVEL;
        private AnalogInput PRESET_RECALL;
        private AnalogInput PRESET_SAVE;
        private AnalogInput TRACKING_MODE;
        private AnalogInput TALLY_ACTION;
        private AnalogInput TALLY_COLOUR;
        private AnalogInput FOCUS_MODE;
        private StringInput DEVICE_ADDRESS;
        private StringInput PORT_STRING;
        private StringInput USERNAME;
        private StringInput PASSWORD;
        /// <summary>
        /// Output signal fields. Handlers write digital and analog outputs through Value (with a
        /// ushort cast) and serial outputs through UpdateValue.
        /// </summary>
        private DigitalOutput POWER_ON_FEEDBACK;
        private DigitalOutput POWER_OFF_FEEDBACK;
        private DigitalOutput CONNECTED;
        private DigitalOutput TRACKING_ON_FEEDBACK;
        private DigitalOutput TRACKING_OFF_FEEDBACK;
        private DigitalOutput TALLY_ON_FEEDBACK;
        private DigitalOutput TALLY_OFF_FEEDBACK;
        private DigitalOutput TRACKING_AUTOZOOM_ON_FEEDBACK;
        private DigitalOutput TRACKING_AUTOZOOM_OFF_FEEDBACK;
        private AnalogOutput DEBUG_LEVEL_FEEDBACK;
        private AnalogOutput TRACKING_MODE_FEEDBACK;
        private AnalogOutput TALLY_ACTION_FEEDBACK;
        private AnalogOutput TALLY_COLOUR_FEEDBACK;
        private AnalogOutput FOCUS_MODE_FEEDBACK;
        private AnalogOutput PAN_SPEED_FEEDBACK;
        private AnalogOutput TILT_SPEED_FEEDBACK;
        private AnalogOutput ZOOM_SPEED_FEEDBACK;
        private AnalogOutput FOCUS_SPEED_FEEDBACK;
        private AnalogOutput PORT_FEEDBACK;
        private StringOutput DEBUG_MESSAGE;
        private StringOutput TRACKING_MODE_CURRENTMODE_NAME;
        private StringOutput TALLY_ACTION_CURRENTACTION_NAME;
        private StringOutput TALLY_COLOUR_CURRENTCOLOUR_NAME;
        private StringOutput FOCUS_MODE_CURRENTMODE_NAME;
        private StringOutput DEVICE_NAME;
        private StringOutput SERIAL_NUMBER;
        private StringOutput FIRMWARE_VERSION;
        private StringOutput VERSION_INFO_STRING;
        private StringOutput REPORTED_IPADDRESS;
        private StringOutput NETMASK;
        private StringOutput GATEWAY;
        private StringOutput DNS;
        private StringOutput MAC_ADDRESSS;
        private StringOutput CONNECTION_STATUS;
        private StringOutput PORT_STRING_FEEDBACK;
        private StringOutput DEVICE_ADDRESS_FEEDBACK;
        private StringOutput USERNAME_FEEDBACK;
        private StringOutput PASSWORD_FEEDBACK;
        private StringOutput MODEL_NUMBER;
        /// <summary>
        /// Configuration parameters. PORT_PARAM is numeric, and the other three are strings that
        /// FunctionMain tests against the empty string before applying them.
        /// </summary>
        private UShortParameter PORT_PARAM;
        private StringParameter USERNAME_PARAM;
        private StringParameter PASSWORD_PARAM;
        private StringParameter ADDRESS_PARAM;
        /// <summary>
        /// The device object that every handler drives. LogosSimplSharpInitialize assigns it, and
        /// FunctionMain and all input handlers dereference it without a null check, so it has to
        /// exist before any of them runs.
        /// </summary>
        private SPlusElrorexEC20 DEVICE;
        /// <summary>
        /// Set in LogosSplusInitialize and handed to the base class through NVRAM. It declares no
        /// fields, so it holds no values of its own.
        /// </summary>
        private SplusNVRAM _SplusNVRAM = null;
        
        /// <summary>
        /// Marks the NVRAM structure for the framework. The structure has no members, so the custom
        /// attribute list that LogosSplusInitialize builds from it is empty of data.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        }
        
        /// <summary>
        /// Wraps CEvent so that each boolean result comes back as an int, 1 for true and 0 for
        /// false, the integer form that module logic uses for conditions.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() : base() {}
            public void Close() { base.Close(); }
            /// <summary>
            /// Gives 1 when the base Reset reports success and 0 otherwise. Wait and Set below map
            /// their results the same way.
            /// </summary>
            public int Reset() { return base.Reset() ? 1 : 0; }					
            public int Set() { return base.Set() ? 1 : 0; }
            /// <summary>
            /// timeOutInMs goes to the base Wait unchanged. The result is 1 when the wait returned
            /// true and 0 when it returned false.
            /// </summary>
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
        
        /// <summary>
        /// Wraps CMutex in the same way: WaitForMutex gives 1 or 0 in place of a bool, and Close
        /// and ReleaseMutex pass straight through to the base class.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() : base() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
         /// <summary>
         /// Gives 1 when obj is a null reference and 0 otherwise, so callers can test for null with
         /// an integer result.
         /// </summary>
         public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
        
        
        /// <summary>
        /// Maps DEVICE's integer power state onto the POWER_ON_FEEDBACK / POWER_OFF_FEEDBACK pair.
        /// The outer test on the current POWER_ON_FEEDBACK picks one of two branches, but both
        /// branches assign the same values, so only ARGS.Data decides the result: 1 gives off-high,
        /// 2 gives on-high, and any other value clears both.
        /// </summary>
        public void ONPOWERSTATECHANGEDHANDLER (object __sender__, SPlusIntegerEventArgs ARGS)
            {
            // Casts the sender to the device type. The local variable hides the DEVICE field
            // inside this method, and the cast throws InvalidCastException if the event comes from
            // an object of any other type.
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            // Opens an execution context for a call that arrives from a C# event instead of a
            // signal. The try/finally pair hands control back through ObjectFinallyHandler even
            // when an output write throws.
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 101;
            // Branches on the output's current level. TestForTrue treats any nonzero value as
            // true, so with POWER_ON_FEEDBACK high the first branch runs, and with it low the
            // second.
            if ( Functions.TestForTrue  ( ( POWER_ON_FEEDBACK.Value)  ) ) 
                { 
                __context__.SourceCodeLine = 103;
                // Data 1 is handled as the off state. For example, with POWER_ON_FEEDBACK at 1 and
                // Data 1, the handler ends with POWER_ON_FEEDBACK 0 and POWER_OFF_FEEDBACK 1.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS.Data == 1 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 105;
                    // The output that is going low is cleared before the other is raised, so at no
                    // moment are both power feedback outputs high.
                    POWER_ON_FEEDBACK.Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 106;
                    POWER_OFF_FEEDBACK.Value = (ushort) ( 1 ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 109;
                    // Data 2 is handled as the on state. This branch clears POWER_OFF_FEEDBACK
                    // first and then raises POWER_ON_FEEDBACK, again keeping the pair from being
                    // high together.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS.Data == 2 ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 111;
                        POWER_OFF_FEEDBACK.Value = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 112;
                        POWER_ON_FEEDBACK.Value = (ushort) ( 1 ) ; 
                        } 
                    
                    else 
                        { 
                        // Any Data value other than 1 or 2, for example 0 or 3, clears both
                        // outputs, so neither on nor off is shown.
                        __context__.SourceCodeLine = 117;
                        POWER_ON_FEEDBACK.Value = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 118;
                        POWER_OFF_FEEDBACK.Value = (ushort) ( 0 ) ; 
                        } 
                    
                    } 
                
                } 
            
            else 
                {
                // Reached when POWER_ON_FEEDBACK was low. The assignments match the first branch
                // exactly: 1 gives off-high, 2 gives on-high, and anything else clears both.
                __context__.SourceCodeLine = 123;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS.Data == 1 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 125;
                    POWER_ON_FEEDBACK.Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 126;
                    POWER_OFF_FEEDBACK.Value = (ushort) ( 1 ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 129;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS.Data == 2 ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 131;
                        POWER_OFF_FEEDBACK.Value = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 132;
                        POWER_ON_FEEDBACK.Value = (ushort) ( 1 ) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 136;
                        POWER_OFF_FEEDBACK.Value = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 137;
                        POWER_ON_FEEDBACK.Value = (ushort) ( 0 ) ; 
                        } 
                    
                    } 
                
                } 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Copies DEVICE's connected state to CONNECTED. Several input handlers read CONNECTED to
        /// decide whether to show their own feedback at once, so this value also controls that
        /// behaviour.
        /// </summary>
        public void ONCONNECTEDSTATECHANGEDHANDLER (object __sender__, SPlusIntegerEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 144;
            // ARGS.Data is cast to ushort without a range check. 0 and 1 give the expected digital
            // levels, and other values are passed through as the cast produces them.
            CONNECTED.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Sends DEVICE's debug text to the DEBUG_MESSAGE serial output. Like every device event
        /// handler here, it has a finally but no catch, so an exception from UpdateValue goes back
        /// to the code in DEVICE that raised the event.
        /// </summary>
        public void HANDLENEWDEBUGMESSAGE (object __sender__, SPlusDebugMessageEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 149;
            // The loop repeats while ARGS.Length is above zero, calling GetSimplFriendlyString and
            // sending its result as a separate DEBUG_MESSAGE update on each pass. It exits only
            // once ARGS.Length is zero or less.
            while ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (ARGS.Length > 0) ))  ) ) 
                { 
                __context__.SourceCodeLine = 151;
                DEBUG_MESSAGE  .UpdateValue ( ARGS . GetSimplFriendlyString ( )  ) ; 
                __context__.SourceCodeLine = 149;
                } 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Copies DEVICE's reported debug level to DEBUG_LEVEL_FEEDBACK. DEBUG_LEVEL_OnChange only
        /// writes the level to DEVICE, so this event is the route by which a new level reaches the
        /// output.
        /// </summary>
        public void ONDEBUGLEVELCHANGEDHANDLER (object __sender__, SPlusUnsignedAnalogEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 157;
            DEBUG_LEVEL_FEEDBACK.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Sets the tracking feedback pair from DEVICE's event. Data 1 gives on-high, and every
        /// other value, 0 included, gives off-high, so one of the two outputs is always high after
        /// this handler. This overwrites any feedback the tracking input handlers set early.
        /// </summary>
        public void ONAUTOTRACKINGCHANGEDHANDLER (object __sender__, SPlusIntegerEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 162;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS.Data == 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 164;
                // The off output is cleared before the on output is raised, so the two tracking
                // feedback outputs are never high together.
                TRACKING_OFF_FEEDBACK.Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 165;
                TRACKING_ON_FEEDBACK.Value = (ushort) ( 1 ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 169;
                TRACKING_ON_FEEDBACK.Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 170;
                TRACKING_OFF_FEEDBACK.Value = (ushort) ( 1 ) ; 
                } 
            
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Tally feedback works the same way: Data 1 means on, and anything else means off.
        /// TALLY_ACTION_OnChange and TALLY_COLOUR_OnChange read TALLY_ON_FEEDBACK, so this event
        /// also decides whether those handlers show their value at once.
        /// </summary>
        public void ONTALLYENABLECHANGEDHANDLER (object __sender__, SPlusIntegerEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 176;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS.Data == 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 178;
                TALLY_OFF_FEEDBACK.Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 179;
                TALLY_ON_FEEDBACK.Value = (ushort) ( 1 ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 183;
                TALLY_ON_FEEDBACK.Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 184;
                TALLY_OFF_FEEDBACK.Value = (ushort) ( 1 ) ; 
                } 
            
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Autozoom feedback follows the same rule: Data 1 raises the ON output, and any other
        /// value raises the OFF output. The autozoom input handlers do not set this feedback
        /// themselves, so this event is its only source.
        /// </summary>
        public void ONAUTOZOOMCHANGEDHANDLER (object __sender__, SPlusIntegerEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 190;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS.Data == 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 192;
                TRACKING_AUTOZOOM_OFF_FEEDBACK.Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 193;
                TRACKING_AUTOZOOM_ON_FEEDBACK.Value = (ushort) ( 1 ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 197;
                TRACKING_AUTOZOOM_ON_FEEDBACK.Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 198;
                TRACKING_AUTOZOOM_OFF_FEEDBACK.Value = (ushort) ( 1 ) ; 
                } 
            
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Writes DEVICE's tracking mode number to TRACKING_MODE_FEEDBACK. The mode name arrives
        /// through a separate event, handled by ONTRACKINGMODENAMECHANGEDHANDLER.
        /// </summary>
        public void ONTRACKINGMODECHANGEDHANDLER (object __sender__, SPlusUnsignedAnalogEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 204;
            TRACKING_MODE_FEEDBACK.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Tally action number from DEVICE. When TALLY_ACTION_OnChange has not echoed the value
        /// itself (CONNECTED low or tally off), this is the only update to TALLY_ACTION_FEEDBACK.
        /// </summary>
        public void ONTALLYACTIONCHANGEDHANDLER (object __sender__, SPlusUnsignedAnalogEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 209;
            TALLY_ACTION_FEEDBACK.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Tally colour number from DEVICE, written to TALLY_COLOUR_FEEDBACK. It follows the same
        /// rule as the tally action handler above.
        /// </summary>
        public void ONTALLYCOLOURCHANGEDHANDLER (object __sender__, SPlusUnsignedAnalogEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 214;
            TALLY_COLOUR_FEEDBACK.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Focus mode number from DEVICE. It overwrites any value FOCUS_MODE_OnChange put on
        /// FOCUS_MODE_FEEDBACK while connected.
        /// </summary>
        public void ONFOCUSMODECHANGEDHANDLER (object __sender__, SPlusUnsignedAnalogEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 219;
            FOCUS_MODE_FEEDBACK.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Pan, tilt, zoom and focus speeds reach their feedback outputs only through these four
        /// events and through the initial copy in FunctionMain. The speed input handlers write to
        /// DEVICE but never to the outputs.
        /// </summary>
        public void ONPANSPEEDCHANGEDHANDLER (object __sender__, SPlusUnsignedAnalogEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 224;
            PAN_SPEED_FEEDBACK.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONTILTSPEEDCHANGEDHANDLER (object __sender__, SPlusUnsignedAnalogEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 229;
            TILT_SPEED_FEEDBACK.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONZOOMSPEEDCHANGEDHANDLER (object __sender__, SPlusUnsignedAnalogEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 234;
            ZOOM_SPEED_FEEDBACK.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONFOCUSSPEEDCHANGEDHANDLER (object __sender__, SPlusUnsignedAnalogEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 239;
            FOCUS_SPEED_FEEDBACK.Value = (ushort) ( ARGS.Data ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// The four name handlers put DEVICE's text for the current mode, action or colour on a
        /// serial output. They are separate from the numeric handlers, so the number and the name
        /// outputs update independently.
        /// </summary>
        public void ONTRACKINGMODENAMECHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 244;
            TRACKING_MODE_CURRENTMODE_NAME  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONTALLYACTIONNAMECHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 249;
            TALLY_ACTION_CURRENTACTION_NAME  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONTALLYCOLOURNAMECHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 254;
            TALLY_COLOUR_CURRENTCOLOUR_NAME  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONFOCUSMODENAMECHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 259;
            FOCUS_MODE_CURRENTMODE_NAME  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// The handlers from here to ONMACADDRESSCHANGEDHANDLER each copy one piece of device
        /// information into its serial output unchanged. No input in this module writes these
        /// values, so the events are their only source.
        /// </summary>
        public void ONDEVICENAMECHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 264;
            DEVICE_NAME  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONSERIALNUMBERCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 269;
            SERIAL_NUMBER  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONFIRMWAREVERSIONCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 274;
            FIRMWARE_VERSION  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Writes to REPORTED_IPADDRESS, which holds what DEVICE reports. It is a different output
        /// from DEVICE_ADDRESS_FEEDBACK, which echoes the address this module configured.
        /// </summary>
        public void ONIPADDRESSCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 279;
            REPORTED_IPADDRESS  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONNETMASKCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 284;
            NETMASK  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONGATEWAYCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 289;
            GATEWAY  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONDNSCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 294;
            DNS  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONMACADDRESSCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 299;
            MAC_ADDRESSS  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Connection status as text. It goes to its own serial output, separate from the digital
        /// CONNECTED output set by ONCONNECTEDSTATECHANGEDHANDLER.
        /// </summary>
        public void ONCONNECTIONSTATUSCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 304;
            CONNECTION_STATUS  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void ONMODELNUMBERCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 309;
            MODEL_NUMBER  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Echoes the username DEVICE now holds. FunctionMain also sets this output once after
        /// initialization, so it shows a value even before DEVICE raises this event.
        /// </summary>
        public void ONUSERNAMECHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 314;
            USERNAME_FEEDBACK  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Echoes the password DEVICE holds to PASSWORD_FEEDBACK in the same way as the username.
        /// </summary>
        public void ONPASSWORDCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 319;
            PASSWORD_FEEDBACK  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Echoes DEVICE's address setting to DEVICE_ADDRESS_FEEDBACK. DEVICE_ADDRESS_OnChange and
        /// FunctionMain write the address, and this event reports it back.
        /// </summary>
        public void ONDEVICEADDRESSCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 323;
            DEVICE_ADDRESS_FEEDBACK  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Refreshes both port outputs. The numeric value is read from the DEVICE field and the
        /// text from the event arguments, so the two come from different sources.
        /// </summary>
        public void ONPORTCHANGEDHANDLER (object __sender__, SPlusStringEventArgs ARGS)
            {
            SPlusElrorexEC20 DEVICE  = (SPlusElrorexEC20)__sender__;
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 327;
            // this.DEVICE is the field and not the local cast of the sender, because the local
            // variable of the same name hides the field within this method.
            PORT_FEEDBACK.Value = (ushort) ( this.DEVICE.Port ) ; 
            __context__.SourceCodeLine = 328;
            // ARGS.Data carries the port as text, for example "8080", and goes to
            // PORT_STRING_FEEDBACK unchanged.
            PORT_STRING_FEEDBACK  .UpdateValue ( ARGS . Data  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Shape of every input handler below: cast the event info, open a context with
        /// SplusThreadStartCode, act on DEVICE, and pass any exception to ObjectCatchHandler.
        /// ObjectFinallyHandler always receives the signal arguments, and the handler returns this.
        /// This handler sets Enable to 1 while ENABLE is high.
        /// </summary>
        object ENABLE_OnPush_0 ( Object __EventInfo__ )
        
            {
            // The cast assumes the framework passes SignalEventArgs. The same variable is what the
            // finally hands to ObjectFinallyHandler.
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
            // Push 
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
                __context__.SourceCodeLine = 334;
                // Enable is written as a ushort level rather than through a method call. Together
                // with ENABLE_OnRelease_1, DEVICE.Enable follows the ENABLE input: 1 while it is
                // held and 0 after it is released.
                DEVICE . Enable = (ushort) ( 1 ) ; 
                }
                
            
            
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            // Returns the module object, as every input handler here does. The framework does not
            // use the result for anything these handlers rely on.
            return this;
            
        }
        
    /// <summary>
    /// Clears DEVICE.Enable when ENABLE goes low. FunctionMain also copies ENABLE's level once at
    /// startup, so an input that is already high before startup still enables DEVICE.
    /// </summary>
    object ENABLE_OnRelease_1 ( Object __EventInfo__ )
    
        {
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
        // Release 
            {
            SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
            __context__.SourceCodeLine = 339;
            DEVICE . Enable = (ushort) ( 0 ) ; 
            }
            
        
        
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( __SignalEventArg__ ); }
        return this;
        
    }
    
/// <summary>
/// Power on, off and toggle act only on push. No release handler is attached, so holding the input
/// has no further effect, and the feedback pair changes only when ONPOWERSTATECHANGEDHANDLER runs.
/// </summary>
object POWER_ON_OnPush_2 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 344;
        DEVICE . PowerOn ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object POWER_OFF_OnPush_3 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 349;
        DEVICE . PowerOff ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// PowerToggle leaves the choice between on and off to DEVICE. This handler does not read
/// POWER_ON_FEEDBACK.
/// </summary>
object POWER_TOGGLE_OnPush_4 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 354;
        DEVICE . PowerToggle ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The movement handlers come in push/release pairs that pass 1 then 0 to the same DEVICE method.
/// For example, holding TILT_UP calls TiltUp(1), and releasing it calls TiltUp(0), so movement
/// lasts as long as the input is held.
/// </summary>
object TILT_UP_OnPush_5 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 359;
        DEVICE . TiltUp ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Release half of TILT_UP. If this handler is not attached (see LogosSplusInitialize), TiltUp(0)
/// is never sent and DEVICE keeps the last value it was given.
/// </summary>
object TILT_UP_OnRelease_6 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 364;
        DEVICE . TiltUp ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// TILT_DOWN push. It uses the same 1-on-push pattern with TiltDown, paired with the release
/// handler below.
/// </summary>
object TILT_DOWN_OnPush_7 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 369;
        DEVICE . TiltDown ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object TILT_DOWN_OnRelease_8 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 374;
        DEVICE . TiltDown ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Pan left and right follow the same pattern: 1 to PanLeft or PanRight on push, and 0 on release.
/// </summary>
object PAN_LEFT_OnPush_9 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 379;
        DEVICE . PanLeft ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PAN_LEFT_OnRelease_10 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 384;
        DEVICE . PanLeft ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PAN_RIGHT_OnPush_11 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 389;
        DEVICE . PanRight ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PAN_RIGHT_OnRelease_12 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 394;
        DEVICE . PanRight ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Zoom in and out follow the same held-input pattern. The speed used is whatever ZOOM_SPEED last
/// wrote into DEVICE.ZoomSpeed, not a value passed here.
/// </summary>
object ZOOM_IN_OnPush_13 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 399;
        DEVICE . ZoomIn ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object ZOOM_IN_OnRelease_14 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 404;
        DEVICE . ZoomIn ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object ZOOM_OUT_OnPush_15 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 409;
        DEVICE . ZoomOut ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object ZOOM_OUT_OnRelease_16 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 414;
        DEVICE . ZoomOut ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// HOME acts on push only, with no argument and no release handler. What Home does is up to DEVICE.
/// </summary>
object HOME_OnPush_17 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 419;
        DEVICE . Home ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The four diagonal handlers drive one combined DEVICE method each, for example PanTiltUpLeft,
/// rather than calling the pan and tilt methods separately. They use the same 1-on-push and
/// 0-on-release pattern.
/// </summary>
object PANTILT_UPLEFT_OnPush_18 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 424;
        DEVICE . PanTiltUpLeft ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PANTILT_UPLEFT_OnRelease_19 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 429;
        DEVICE . PanTiltUpLeft ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PANTILT_UPRIGHT_OnPush_20 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 434;
        DEVICE . PanTiltUpRight ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PANTILT_UPRIGHT_OnRelease_21 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 439;
        DEVICE . PanTiltUpRight ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PANTILT_DOWNLEFT_OnPush_22 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 444;
        DEVICE . PanTiltDownLeft ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PANTILT_DOWNLEFT_OnRelease_23 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 449;
        DEVICE . PanTiltDownLeft ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PANTILT_DOWNRIGHT_OnPush_24 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 454;
        DEVICE . PanTiltDownRight ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PANTILT_DOWNRIGHT_OnRelease_25 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 459;
        DEVICE . PanTiltDownRight ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Turns tracking on. While CONNECTED is high, the feedback pair is set to on at once, before
/// DEVICE is asked. TrackingOn is then called whether or not the module is connected. The next
/// ONAUTOTRACKINGCHANGEDHANDLER call replaces this early feedback with DEVICE's own value.
/// </summary>
object TRACKING_ON_OnPush_26 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 464;
        // While disconnected the feedback is left as it is, so the outputs do not claim a state
        // DEVICE has not reported.
        if ( Functions.TestForTrue  ( ( CONNECTED  .Value)  ) ) 
            { 
            __context__.SourceCodeLine = 469;
            // Cleared before the on output is raised, keeping the two tracking outputs from being
            // high together even briefly.
            TRACKING_OFF_FEEDBACK.Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 470;
            TRACKING_ON_FEEDBACK.Value = (ushort) ( 1 ) ; 
            } 
        
        __context__.SourceCodeLine = 472;
        // Outside the CONNECTED test, so the request reaches DEVICE in both states.
        DEVICE . TrackingOn ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Mirror image of TRACKING_ON: while connected, the feedback is set to off first, and then
/// TrackingOff is always called.
/// </summary>
object TRACKING_OFF_OnPush_27 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 477;
        if ( Functions.TestForTrue  ( ( CONNECTED  .Value)  ) ) 
            { 
            __context__.SourceCodeLine = 482;
            TRACKING_ON_FEEDBACK.Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 483;
            TRACKING_OFF_FEEDBACK.Value = (ushort) ( 1 ) ; 
            } 
        
        __context__.SourceCodeLine = 485;
        DEVICE . TrackingOff ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Flips the tracking feedback locally from its current level and then asks DEVICE to toggle. The
/// local flip uses TRACKING_ON_FEEDBACK, not a value read from DEVICE, so the early feedback can
/// differ from DEVICE's state until the next tracking event arrives.
/// </summary>
object TRACKING_TOGGLE_OnPush_28 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 490;
        if ( Functions.TestForTrue  ( ( CONNECTED  .Value)  ) ) 
            { 
            __context__.SourceCodeLine = 495;
            // Example: with ON at 1, the push leaves ON 0 and OFF 1. With ON at 0, including the
            // case where neither output has been set yet, the push leaves OFF 0 and ON 1.
            if ( Functions.TestForTrue  ( ( TRACKING_ON_FEEDBACK  .Value)  ) ) 
                { 
                __context__.SourceCodeLine = 497;
                TRACKING_ON_FEEDBACK.Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 498;
                TRACKING_OFF_FEEDBACK.Value = (ushort) ( 1 ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 502;
                TRACKING_OFF_FEEDBACK.Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 503;
                TRACKING_ON_FEEDBACK.Value = (ushort) ( 1 ) ; 
                } 
            
            } 
        
        __context__.SourceCodeLine = 506;
        // Called whether or not CONNECTED is high, just as TrackingOn and TrackingOff are.
        DEVICE . TrackingToggle ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Unlike the tracking inputs, the autozoom inputs set no feedback of their own. The autozoom pair
/// changes only when DEVICE raises OnAutoZoomChanged.
/// </summary>
object TRACKING_AUTOZOOM_ON_OnPush_29 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 511;
        DEVICE . AutoZoomOn ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object TRACKING_AUTOZOOM_OFF_OnPush_30 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 516;
        DEVICE . AutoZoomOff ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// AutoZoomToggle leaves the choice to DEVICE, and no local feedback is flipped here.
/// </summary>
object TRACKING_AUTOZOOM_TOGGLE_OnPush_31 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 521;
        DEVICE . AutoZoomToggle ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The tally inputs also leave the feedback to DEVICE. TALLY_ON_FEEDBACK changes only through
/// ONTALLYENABLECHANGEDHANDLER.
/// </summary>
object TALLY_ON_OnPush_32 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 526;
        DEVICE . TallyOn ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object TALLY_OFF_OnPush_33 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 531;
        DEVICE . TallyOff ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// TallyToggle is called without reading TALLY_ON_FEEDBACK, so DEVICE decides the new tally state.
/// </summary>
object TALLY_TOGGLE_OnPush_34 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 536;
        DEVICE . TallyToggle ( ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Focus near and far use the held-input pattern: 1 on push and 0 on release. The speed comes from
/// whatever FOCUS_SPEED last wrote into DEVICE.FocusSpeed.
/// </summary>
object FOCUS_NEAR_OnPush_35 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 541;
        DEVICE . FocusNear ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object FOCUS_NEAR_OnRelease_36 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 546;
        DEVICE . FocusNear ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object FOCUS_FAR_OnPush_37 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 551;
        DEVICE . FocusFar ( (ushort)( 1 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object FOCUS_FAR_OnRelease_38 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 556;
        DEVICE . FocusFar ( (ushort)( 0 )) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Runs on every change of PRESET_RECALL and passes the new value to RecallPreset. UshortValue is
/// unsigned, so the test passes for every value, 0 included, and nothing checks that the number is
/// a valid preset.
/// </summary>
object PRESET_RECALL_OnChange_39 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 561;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (PRESET_RECALL  .UshortValue >= 0) ))  ) ) 
            { 
            __context__.SourceCodeLine = 563;
            // The value goes to RecallPreset unchanged. For example, a change to 3 calls
            // RecallPreset(3). Setting the same value again raises no change event, so that preset
            // is not recalled a second time.
            DEVICE . RecallPreset ( PRESET_RECALL  .UshortValue ) ; 
            } 
        
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Works like PRESET_RECALL, but calls SavePreset. Every new value, 0 included, stores to that
/// preset number on DEVICE.
/// </summary>
object PRESET_SAVE_OnChange_40 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 569;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (PRESET_SAVE  .UshortValue >= 0) ))  ) ) 
            { 
            __context__.SourceCodeLine = 571;
            DEVICE . SavePreset ( PRESET_SAVE  .UshortValue ) ; 
            } 
        
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Writes the address text straight to DEVICE.Address. The feedback output is not updated here; it
/// changes when DEVICE raises OnDeviceAddressChanged.
/// </summary>
object DEVICE_ADDRESS_OnChange_41 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 577;
        // The serial input is cast to object and its ToString text taken as the address. No
        // trimming or validation is done here, and DEVICE_ADDRESS holds at most 255 characters.
        DEVICE . Address = ((object)(DEVICE_ADDRESS)).ToString() ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sets the numeric port and then reads both port forms back from DEVICE, so the outputs show what
/// DEVICE holds after the assignment rather than the raw input.
/// </summary>
object PORT_OnChange_42 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 582;
        // Must come before the two reads below. Otherwise they would report DEVICE's previous
        // port.
        DEVICE . Port = PORT  .UshortValue ; 
        __context__.SourceCodeLine = 584;
        // Example: PORT changes to 8080; DEVICE.Port is set to 8080, and PORT_FEEDBACK then shows
        // whatever DEVICE.Port returns.
        PORT_FEEDBACK.Value = (ushort) ( DEVICE.Port ) ; 
        __context__.SourceCodeLine = 585;
        // PortString is read from DEVICE, so the text form follows the numeric change here without
        // waiting for OnPortChanged.
        PORT_STRING_FEEDBACK  .UpdateValue ( DEVICE . PortString  ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The text form of the port. It is printed to the console and then written to DEVICE.PortString.
/// This handler does not update the feedback outputs; they change when DEVICE raises OnPortChanged.
/// </summary>
object PORT_STRING_OnChange_43 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 590;
        // Prints the new input value between angle brackets, so leading or trailing spaces and an
        // empty value show up in the console output.
        Print ( "Port_String changed to: <{0}>" , PORT_STRING ) ; 
        __context__.SourceCodeLine = 591;
        // PORT_STRING holds at most 5 characters, enough for any port up to 65535. The text is not
        // checked to be numeric here.
        DEVICE . PortString = ((object)(PORT_STRING)).ToString() ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Writes the username text to DEVICE. USERNAME_FEEDBACK changes only when DEVICE raises
/// OnUsernameChanged, or through the one-time copy in FunctionMain.
/// </summary>
object USERNAME_OnChange_44 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 596;
        DEVICE . Username = ((object)(USERNAME)).ToString() ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Writes the password text to DEVICE in the same way. PASSWORD_FEEDBACK follows through
/// OnPasswordChanged.
/// </summary>
object PASSWORD_OnChange_45 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 601;
        DEVICE . Password = ((object)(PASSWORD)).ToString() ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// ENABLE_DEBUG sets DEVICE.Debug to 1 while it is held and back to 0 on release. It is separate
/// from DEBUG_LEVEL, which sets a numeric level.
/// </summary>
object ENABLE_DEBUG_OnPush_46 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Push 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 606;
        DEVICE . Debug = (ushort) ( 1 ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object ENABLE_DEBUG_OnRelease_47 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Release 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 611;
        DEVICE . Debug = (ushort) ( 0 ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Passes the new debug level to DEVICE. DEBUG_LEVEL_FEEDBACK is updated by
/// ONDEBUGLEVELCHANGEDHANDLER, not here.
/// </summary>
object DEBUG_LEVEL_OnChange_48 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 616;
        DEVICE . DebugLevel = (ushort)( DEBUG_LEVEL  .UshortValue ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The four speed handlers copy the analog value into the matching DEVICE property unchanged, with
/// no range check here. The value applies to the next movement started by a push.
/// </summary>
object PAN_SPEED_OnChange_49 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 621;
        DEVICE . PanSpeed = (ushort)( PAN_SPEED  .UshortValue ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object TILT_SPEED_OnChange_50 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 626;
        DEVICE . TiltSpeed = (ushort)( TILT_SPEED  .UshortValue ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object ZOOM_SPEED_OnChange_51 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 631;
        DEVICE . ZoomSpeed = (ushort)( ZOOM_SPEED  .UshortValue ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object FOCUS_SPEED_OnChange_52 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 636;
        DEVICE . FocusSpeed = (ushort)( FOCUS_SPEED  .UshortValue ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Echoes the requested mode to TRACKING_MODE_FEEDBACK at once while CONNECTED is high, and then
/// always calls SetTrackingMode. While disconnected, the feedback keeps its old value until DEVICE
/// reports a change.
/// </summary>
object TRACKING_MODE_OnChange_53 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 641;
        if ( Functions.TestForTrue  ( ( CONNECTED  .Value)  ) ) 
            { 
            __context__.SourceCodeLine = 645;
            // Example: with CONNECTED 1 and TRACKING_MODE changed to 2, the feedback shows 2 at
            // once. A later OnTrackingModeChanged event overwrites it with the mode DEVICE
            // reports.
            TRACKING_MODE_FEEDBACK.Value = (ushort) ( TRACKING_MODE  .UshortValue ) ; 
            } 
        
        __context__.SourceCodeLine = 647;
        // Outside the CONNECTED test, so DEVICE receives the mode in both states.
        DEVICE . SetTrackingMode ( TRACKING_MODE  .UshortValue ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The early echo needs both CONNECTED and TALLY_ON_FEEDBACK high. With tally off, the value is
/// still sent to DEVICE, but the output is left to ONTALLYACTIONCHANGEDHANDLER.
/// </summary>
object TALLY_ACTION_OnChange_54 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 652;
        // The output changes at once only when both tests are true. For example, CONNECTED 1 with
        // TALLY_ON_FEEDBACK 0 skips the echo.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue ( CONNECTED  .Value )  &&  Functions.TestForTrue ( TALLY_ON_FEEDBACK  .Value ) )) ) ) 
            { 
            __context__.SourceCodeLine = 656;
            TALLY_ACTION_FEEDBACK.Value = (ushort) ( TALLY_ACTION  .UshortValue ) ; 
            } 
        
        __context__.SourceCodeLine = 658;
        DEVICE . SetTallyAction ( TALLY_ACTION  .UshortValue ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Uses the same two conditions as tally action. The colour number is shown early only while
/// connected with tally on, and SetTallyColour is always called.
/// </summary>
object TALLY_COLOUR_OnChange_55 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 663;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue ( CONNECTED  .Value )  &&  Functions.TestForTrue ( TALLY_ON_FEEDBACK  .Value ) )) ) ) 
            { 
            __context__.SourceCodeLine = 667;
            TALLY_COLOUR_FEEDBACK.Value = (ushort) ( TALLY_COLOUR  .UshortValue ) ; 
            } 
        
        __context__.SourceCodeLine = 669;
        DEVICE . SetTallyColour ( TALLY_COLOUR  .UshortValue ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Like TRACKING_MODE: the early echo needs only CONNECTED, and SetFocusMode is called in every
/// case.
/// </summary>
object FOCUS_MODE_OnChange_56 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    // Change 
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__);
        __context__.SourceCodeLine = 674;
        if ( Functions.TestForTrue  ( ( CONNECTED  .Value)  ) ) 
            { 
            __context__.SourceCodeLine = 678;
            FOCUS_MODE_FEEDBACK.Value = (ushort) ( FOCUS_MODE  .UshortValue ) ; 
            } 
        
        __context__.SourceCodeLine = 680;
        DEVICE . SetFocusMode ( FOCUS_MODE  .UshortValue ) ; 
        }
        
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}
    
/// <summary>
/// Startup sequence. It subscribes every DEVICE event, then applies the parameters that have a
/// value, then waits for initialization to complete, then copies DEVICE's settings to the outputs,
/// and finally sets Enable from the ENABLE input. Because the subscriptions come first, any change
/// event DEVICE raises while the parameters are applied already has a handler.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    {
    try
    {
    SplusExecutionContext __context__ = SplusFunctionMainStartCode();
    __context__.SourceCodeLine = 685;
    try
    {
        // Each subscription is wrapped in its own Enter and Leave on the static section. The lock
        // is taken and released once per event rather than held for the whole list.
        g_criticalSection.Enter();
        DEVICE . OnPowerStateChanged  += new EventHandler<SPlusIntegerEventArgs>(ONPOWERSTATECHANGEDHANDLER);
    }
    finally
    {
        // Leave is in a finally, so the shared lock is released even if the subscription throws.
        // Otherwise other instances would block at their next Enter.
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 686;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnConnectedStateChanged  += new EventHandler<SPlusIntegerEventArgs>(ONCONNECTEDSTATECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 687;
    try
    {
        g_criticalSection.Enter();
        // The debug handler is attached as early as the state handlers, so debug messages raised
        // while the parameters are applied can reach DEBUG_MESSAGE.
        DEVICE . OnNewDebugMessage  += new EventHandler<SPlusDebugMessageEventArgs>(HANDLENEWDEBUGMESSAGE);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 688;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnDebugLevelChanged  += new EventHandler<SPlusUnsignedAnalogEventArgs>(ONDEBUGLEVELCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 690;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnAutoTrackingChanged  += new EventHandler<SPlusIntegerEventArgs>(ONAUTOTRACKINGCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 691;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnTallyEnableChanged  += new EventHandler<SPlusIntegerEventArgs>(ONTALLYENABLECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 692;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnAutoZoomChanged  += new EventHandler<SPlusIntegerEventArgs>(ONAUTOZOOMCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 693;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnTrackingModeChanged  += new EventHandler<SPlusUnsignedAnalogEventArgs>(ONTRACKINGMODECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 694;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnTallyActionChanged  += new EventHandler<SPlusUnsignedAnalogEventArgs>(ONTALLYACTIONCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 695;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnTallyColourChanged  += new EventHandler<SPlusUnsignedAnalogEventArgs>(ONTALLYCOLOURCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 696;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnFocusModeChanged  += new EventHandler<SPlusUnsignedAnalogEventArgs>(ONFOCUSMODECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 698;
    try
    {
        g_criticalSection.Enter();
        // The name events are separate from the numeric mode events, and each is subscribed on its
        // own.
        DEVICE . OnTrackingModeNameChanged  += new EventHandler<SPlusStringEventArgs>(ONTRACKINGMODENAMECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 699;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnTallyActionNameChanged  += new EventHandler<SPlusStringEventArgs>(ONTALLYACTIONNAMECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 700;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnTallyColourNameChanged  += new EventHandler<SPlusStringEventArgs>(ONTALLYCOLOURNAMECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 701;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnFocusModeNameChanged  += new EventHandler<SPlusStringEventArgs>(ONFOCUSMODENAMECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 703;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnPanSpeedChanged  += new EventHandler<SPlusUnsignedAnalogEventArgs>(ONPANSPEEDCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 704;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnTiltSpeedChanged  += new EventHandler<SPlusUnsignedAnalogEventArgs>(ONTILTSPEEDCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 705;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnZoomSpeedChanged  += new EventHandler<SPlusUnsignedAnalogEventArgs>(ONZOOMSPEEDCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 706;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnFocusSpeedChanged  += new EventHandler<SPlusUnsignedAnalogEventArgs>(ONFOCUSSPEEDCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 708;
    try
    {
        g_criticalSection.Enter();
        // Device information events. Their handlers are the only writers of the matching serial
        // outputs.
        DEVICE . OnDeviceNameChanged  += new EventHandler<SPlusStringEventArgs>(ONDEVICENAMECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 709;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnSerialNumberChanged  += new EventHandler<SPlusStringEventArgs>(ONSERIALNUMBERCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 710;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnFirmwareVersionChanged  += new EventHandler<SPlusStringEventArgs>(ONFIRMWAREVERSIONCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 711;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnIpAddressChanged  += new EventHandler<SPlusStringEventArgs>(ONIPADDRESSCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 712;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnNetmaskChanged  += new EventHandler<SPlusStringEventArgs>(ONNETMASKCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 713;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnGatewayChanged  += new EventHandler<SPlusStringEventArgs>(ONGATEWAYCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 714;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnDNSChanged  += new EventHandler<SPlusStringEventArgs>(ONDNSCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 715;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnMacAddressChanged  += new EventHandler<SPlusStringEventArgs>(ONMACADDRESSCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 716;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnConnectionStatusChanged  += new EventHandler<SPlusStringEventArgs>(ONCONNECTIONSTATUSCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 717;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnModelNumberChanged  += new EventHandler<SPlusStringEventArgs>(ONMODELNUMBERCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 719;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnUsernameChanged  += new EventHandler<SPlusStringEventArgs>(ONUSERNAMECHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 720;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnPasswordChanged  += new EventHandler<SPlusStringEventArgs>(ONPASSWORDCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 721;
    try
    {
        g_criticalSection.Enter();
        DEVICE . OnDeviceAddressChanged  += new EventHandler<SPlusStringEventArgs>(ONDEVICEADDRESSCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 722;
    try
    {
        g_criticalSection.Enter();
        // Last subscription. OnPortChanged refreshes both port outputs from DEVICE whenever the
        // port changes after this point.
        DEVICE . OnPortChanged  += new EventHandler<SPlusStringEventArgs>(ONPORTCHANGEDHANDLER);
    }
    finally
    {
        g_criticalSection.Leave();
    }
    
    __context__.SourceCodeLine = 724;
    // An empty ADDRESS_PARAM leaves DEVICE.Address as DEVICE already has it. The DEVICE_ADDRESS
    // input can still set it later.
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( ADDRESS_PARAM != "") )  ) ) 
        { 
        __context__.SourceCodeLine = 726;
        DEVICE . Address = ((object)(ADDRESS_PARAM)).ToString() ; 
        } 
    
    __context__.SourceCodeLine = 729;
    // A PORT_PARAM of 0 counts as "not set" and leaves DEVICE.Port unchanged. For example, 8080 is
    // applied and 0 is ignored.
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( PORT_PARAM  .Value > 0) )  ) ) 
        { 
        __context__.SourceCodeLine = 731;
        DEVICE . Port = PORT_PARAM  .Value ; 
        } 
    
    __context__.SourceCodeLine = 734;
    // Username and password follow the address rule: only a non-empty parameter is written to
    // DEVICE.
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( USERNAME_PARAM != "") )  ) ) 
        { 
        __context__.SourceCodeLine = 736;
        DEVICE . Username = ((object)(USERNAME_PARAM)).ToString() ; 
        } 
    
    __context__.SourceCodeLine = 739;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( PASSWORD_PARAM != "") )  ) ) 
        { 
        __context__.SourceCodeLine = 741;
        DEVICE . Password = ((object)(PASSWORD_PARAM)).ToString() ; 
        } 
    
    __context__.SourceCodeLine = 744;
    // Blocks until the framework reports initialization complete. The copies below therefore run
    // after the parameters above have been applied.
    WaitForInitializationComplete ( ) ; 
    __context__.SourceCodeLine = 746;
    // Copies DEVICE's current settings to the feedback outputs once, so they show values before
    // any change event arrives.
    DEBUG_LEVEL_FEEDBACK.Value = (ushort) ( DEVICE.DebugLevel ) ; 
    __context__.SourceCodeLine = 748;
    // Shows the address DEVICE holds, which is either ADDRESS_PARAM or DEVICE's own value if the
    // parameter was empty.
    DEVICE_ADDRESS_FEEDBACK  .UpdateValue ( DEVICE . Address  ) ; 
    __context__.SourceCodeLine = 749;
    // Both port forms are read back from DEVICE, as PORT_OnChange does, so the number and the text
    // agree with what DEVICE holds.
    PORT_FEEDBACK.Value = (ushort) ( DEVICE.Port ) ; 
    __context__.SourceCodeLine = 750;
    PORT_STRING_FEEDBACK  .UpdateValue ( DEVICE . PortString  ) ; 
    __context__.SourceCodeLine = 752;
    USERNAME_FEEDBACK  .UpdateValue ( DEVICE . Username  ) ; 
    __context__.SourceCodeLine = 753;
    PASSWORD_FEEDBACK  .UpdateValue ( DEVICE . Password  ) ; 
    __context__.SourceCodeLine = 755;
    // The speeds are copied from DEVICE because the speed inputs themselves never write these
    // outputs.
    PAN_SPEED_FEEDBACK.Value = (ushort) ( DEVICE.PanSpeed ) ; 
    __context__.SourceCodeLine = 756;
    TILT_SPEED_FEEDBACK.Value = (ushort) ( DEVICE.TiltSpeed ) ; 
    __context__.SourceCodeLine = 757;
    ZOOM_SPEED_FEEDBACK.Value = (ushort) ( DEVICE.ZoomSpeed ) ; 
    __context__.SourceCodeLine = 758;
    FOCUS_SPEED_FEEDBACK.Value = (ushort) ( DEVICE.FocusSpeed ) ; 
    __context__.SourceCodeLine = 760;
    // Comes last, so the address, port and credentials are already in DEVICE when Enable is set.
    // It copies the ENABLE level present at startup, after which the ENABLE push and release
    // handlers keep the two in step.
    DEVICE . Enable = (ushort) ( ENABLE.Value ) ; 
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    // Returns the object that was passed in. Any exception raised earlier in this method has
    // already been passed to ObjectCatchHandler.
    return __obj__;
    }
    
    /// <summary>
    /// Builds the signal surface. It creates each input, output and parameter at its index,
    /// registers each in the matching framework list, and attaches the input handlers last. The
    /// DEVICE event handlers are not attached here; FunctionMain attaches them.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        // Sets up socket information for this module and takes its host name resolver into
        // InitialParametersClass.
        SocketInfo __socketinfo__ = new SocketInfo( 1, this );
        InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
        // Created before the signals. It is only populated and handed to NVRAM at the end of this
        // method.
        _SplusNVRAM = new SplusNVRAM( this );
        
        // Each input is built with its index constant and stored under the same index. Adding the
        // same key twice to one of these lists would collide, so each index has to be unique
        // within its list.
        ENABLE = new DigitalInput( ENABLE__DigitalInput__, this );
        m_DigitalInputList.Add( ENABLE__DigitalInput__, ENABLE );
        
        ENABLE_DEBUG = new DigitalInput( ENABLE_DEBUG__DigitalInput__, this );
        m_DigitalInputList.Add( ENABLE_DEBUG__DigitalInput__, ENABLE_DEBUG );
        
        TILT_UP = new DigitalInput( TILT_UP__DigitalInput__, this );
        m_DigitalInputList.Add( TILT_UP__DigitalInput__, TILT_UP );
        
        TILT_DOWN = new DigitalInput( TILT_DOWN__DigitalInput__, this );
        m_DigitalInputList.Add( TILT_DOWN__DigitalInput__, TILT_DOWN );
        
        PAN_LEFT = new DigitalInput( PAN_LEFT__DigitalInput__, this );
        m_DigitalInputList.Add( PAN_LEFT__DigitalInput__, PAN_LEFT );
        
        PAN_RIGHT = new DigitalInput( PAN_RIGHT__DigitalInput__, this );
        m_DigitalInputList.Add( PAN_RIGHT__DigitalInput__, PAN_RIGHT );
        
        ZOOM_IN = new DigitalInput( ZOOM_IN__DigitalInput__, this );
        m_DigitalInputList.Add( ZOOM_IN__DigitalInput__, ZOOM_IN );
        
        ZOOM_OUT = new DigitalInput( ZOOM_OUT__DigitalInput__, this );
        m_DigitalInputList.Add( ZOOM_OUT__DigitalInput__, ZOOM_OUT );
        
        HOME = new DigitalInput( HOME__DigitalInput__, this );
        m_DigitalInputList.Add( HOME__DigitalInput__, HOME );
        
        PANTILT_UPLEFT = new DigitalInput( PANTILT_UPLEFT__DigitalInput__, this );
        m_DigitalInputList.Add( PANTILT_UPLEFT__DigitalInput__, PANTILT_UPLEFT );
        
        PANTILT_UPRIGHT = new DigitalInput( PANTILT_UPRIGHT__DigitalInput__, this );
        m_DigitalInputList.Add( PANTILT_UPRIGHT__DigitalInput__, PANTILT_UPRIGHT );
        
        PANTILT_DOWNLEFT = new DigitalInput( PANTILT_DOWNLEFT__DigitalInput__, this );
        m_DigitalInputList.Add( PANTILT_DOWNLEFT__DigitalInput__, PANTILT_DOWNLEFT );
        
        PANTILT_DOWNRIGHT = new DigitalInput( PANTILT_DOWNRIGHT__DigitalInput__, this );
        m_DigitalInputList.Add( PANTILT_DOWNRIGHT__DigitalInput__, PANTILT_DOWNRIGHT );
        
        POWER_ON = new DigitalInput( POWER_ON__DigitalInput__, this );
        m_DigitalInputList.Add( POWER_ON__DigitalInput__, POWER_ON );
        
        POWER_OFF = new DigitalInput( POWER_OFF__DigitalInput__, this );
        m_DigitalInputList.Add( POWER_OFF__DigitalInput__, POWER_OFF );
        
        POWER_TOGGLE = new DigitalInput( POWER_TOGGLE__DigitalInput__, this );
        m_DigitalInputList.Add( POWER_TOGGLE__DigitalInput__, POWER_TOGGLE );
        
        TRACKING_ON = new DigitalInput( TRACKING_ON__DigitalInput__, this );
        m_DigitalInputList.Add( TRACKING_ON__DigitalInput__, TRACKING_ON );
        
        TRACKING_OFF = new DigitalInput( TRACKING_OFF__DigitalInput__, this );
        m_DigitalInputList.Add( TRACKING_OFF__DigitalInput__, TRACKING_OFF );
        
        TRACKING_TOGGLE = new DigitalInput( TRACKING_TOGGLE__DigitalInput__, this );
        m_DigitalInputList.Add( TRACKING_TOGGLE__DigitalInput__, TRACKING_TOGGLE );
        
        TRACKING_AUTOZOOM_ON = new DigitalInput( TRACKING_AUTOZOOM_ON__DigitalInput__, this );
        m_DigitalInputList.Add( TRACKING_AUTOZOOM_ON__DigitalInput__, TRACKING_AUTOZOOM_ON );
        
        TRACKING_AUTOZOOM_OFF = new DigitalInput( TRACKING_AUTOZOOM_OFF__DigitalInput__, this );
        m_DigitalInputList.Add( TRACKING_AUTOZOOM_OFF__DigitalInput__, TRACKING_AUTOZOOM_OFF );
        
        TRACKING_AUTOZOOM_TOGGLE = new DigitalInput( TRACKING_AUTOZOOM_TOGGLE__DigitalInput__, this );
        m_DigitalInputList.Add( TRACKING_AUTOZOOM_TOGGLE__DigitalInput__, TRACKING_AUTOZOOM_TOGGLE );
        
        TALLY_ON = new DigitalInput( TALLY_ON__DigitalInput__, this );
        m_DigitalInputList.Add( TALLY_ON__DigitalInput__, TALLY_ON );
        
        TALLY_OFF = new DigitalInput( TALLY_OFF__DigitalInput__, this );
        m_DigitalInputList.Add( TALLY_OFF__DigitalInput__, TALLY_OFF );
        
        TALLY_TOGGLE = new DigitalInput( TALLY_TOGGLE__DigitalInput__, this );
        m_DigitalInputList.Add( TALLY_TOGGLE__DigitalInput__, TALLY_TOGGLE );
        
        FOCUS_NEAR = new DigitalInput( FOCUS_NEAR__DigitalInput__, this );
        m_DigitalInputList.Add( FOCUS_NEAR__DigitalInput__, FOCUS_NEAR );
        
        FOCUS_FAR = new DigitalInput( FOCUS_FAR__DigitalInput__, this );
        m_DigitalInputList.Add( FOCUS_FAR__DigitalInput__, FOCUS_FAR );
        
        // Digital outputs are registered with indices 0 to 8, in the same order as their
        // constants.
        POWER_ON_FEEDBACK = new DigitalOutput( POWER_ON_FEEDBACK__DigitalOutput__, this );
        m_DigitalOutputList.Add( POWER_ON_FEEDBACK__DigitalOutput__, POWER_ON_FEEDBACK );
        
        POWER_OFF_FEEDBACK = new DigitalOutput( POWER_OFF_FEEDBACK__DigitalOutput__, this );
        m_DigitalOutputList.Add( POWER_OFF_FEEDBACK__DigitalOutput__, POWER_OFF_FEEDBACK );
        
        CONNECTED = new DigitalOutput( CONNECTED__DigitalOutput__, this );
        m_DigitalOutputList.Add( CONNECTED__DigitalOutput__, CONNECTED );
        
        TRACKING_ON_FEEDBACK = new DigitalOutput( TRACKING_ON_FEEDBACK__DigitalOutput__, this );
        m_DigitalOutputList.Add( TRACKING_ON_FEEDBACK__DigitalOutput__, TRACKING_ON_FEEDBACK );
        
        TRACKING_OFF_FEEDBACK = new DigitalOutput( TRACKING_OFF_FEEDBACK__DigitalOutput__, this );
        m_DigitalOutputList.Add( TRACKING_OFF_FEEDBACK__DigitalOutput__, TRACKING_OFF_FEEDBACK );
        
        TALLY_ON_FEEDBACK = new DigitalOutput( TALLY_ON_FEEDBACK__DigitalOutput__, this );
        m_DigitalOutputList.Add( TALLY_ON_FEEDBACK__DigitalOutput__, TALLY_ON_FEEDBACK );
        
        TALLY_OFF_FEEDBACK = new DigitalOutput( TALLY_OFF_FEEDBACK__DigitalOutput__, this );
        m_DigitalOutputList.Add( TALLY_OFF_FEEDBACK__DigitalOutput__, TALLY_OFF_FEEDBACK );
        
        TRACKING_AUTOZOOM_ON_FEEDBACK = new DigitalOutput( TRACKING_AUTOZOOM_ON_FEEDBACK__DigitalOutput__, this );
        m_DigitalOutputList.Add( TRACKING_AUTOZOOM_ON_FEEDBACK__DigitalOutput__, TRACKING_AUTOZOOM_ON_FEEDBACK );
        
        TRACKING_AUTOZOOM_OFF_FEEDBACK = new DigitalOutput( TRACKING_AUTOZOOM_OFF_FEEDBACK__DigitalOutput__, this );
        m_DigitalOutputList.Add( TRACKING_AUTOZOOM_OFF_FEEDBACK__DigitalOutput__, TRACKING_AUTOZOOM_OFF_FEEDBACK );
        
        // Analog inputs take indices 0 to 11. The serial inputs added further down continue the
        // same index space from 12.
        PORT = new AnalogInput( PORT__AnalogSerialInput__, this );
        m_AnalogInputList.Add( PORT__AnalogSerialInput__, PORT );
        
        PAN_SPEED = new AnalogInput( PAN_SPEED__AnalogSerialInput__, this );
        m_AnalogInputList.Add( PAN_SPEED__AnalogSerialInput__, PAN_SPEED );
        
        TILT_SPEED = new AnalogInput( TILT_SPEED__AnalogSerialInput__, this );
        m_AnalogInputList.Add( TILT_SPEED__AnalogSerialInput__, TILT_SPEED );
        
        ZOOM_SPEED = new AnalogInput( ZOOM_SPEED__AnalogSerialInput__, this );
        m_AnalogInputList.Add( ZOOM_SPEED__AnalogSerialInput__, ZOOM_SPEED );
        
        FOCUS_SPEED = new AnalogInput( FOCUS_SPEED__AnalogSerialInput__, this );
        m_AnalogInputList.Add( FOCUS_SPEED__AnalogSerialInput__, FOCUS_SPEED );
        
        DEBUG_LEVEL = new AnalogInput( DEBUG_LEVEL__AnalogSerialInput__, this );
        m_AnalogInputList.Add( DEBUG_LEVEL__AnalogSerialInput__, DEBUG_LEVEL );
        
        PRESET_RECALL = new AnalogInput( PRESET_RECALL__AnalogSerialInput__, this );
        m_AnalogInputList.Add( PRESET_RECALL__AnalogSerialInput__, PRESET_RECALL );
        
        PRESET_SAVE = new AnalogInput( PRESET_SAVE__AnalogSerialInput__, this );
        m_AnalogInputList.Add( PRESET_SAVE__AnalogSerialInput__, PRESET_SAVE );
        
        TRACKING_MODE = new AnalogInput( TRACKING_MODE__AnalogSerialInput__, this );
        m_AnalogInputList.Add( TRACKING_MODE__AnalogSerialInput__, TRACKING_MODE );
        
        TALLY_ACTION = new AnalogInput( TALLY_ACTION__AnalogSerialInput__, this );
        m_AnalogInputList.Add( TALLY_ACTION__AnalogSerialInput__, TALLY_ACTION );
        
        TALLY_COLOUR = new AnalogInput( TALLY_COLOUR__AnalogSerialInput__, this );
        m_AnalogInputList.Add( TALLY_COLOUR__AnalogSerialInput__, TALLY_COLOUR );
        
        FOCUS_MODE = new AnalogInput( FOCUS_MODE__AnalogSerialInput__, this );
        m_AnalogInputList.Add( FOCUS_MODE__AnalogSerialInput__, FOCUS_MODE );
        
        // Analog outputs use indices 0 to 9, and the serial outputs below start at 10.
        DEBUG_LEVEL_FEEDBACK = new AnalogOutput( DEBUG_LEVEL_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( DEBUG_LEVEL_FEEDBACK__AnalogSerialOutput__, DEBUG_LEVEL_FEEDBACK );
        
        TRACKING_MODE_FEEDBACK = new AnalogOutput( TRACKING_MODE_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( TRACKING_MODE_FEEDBACK__AnalogSerialOutput__, TRACKING_MODE_FEEDBACK );
        
        TALLY_ACTION_FEEDBACK = new AnalogOutput( TALLY_ACTION_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( TALLY_ACTION_FEEDBACK__AnalogSerialOutput__, TALLY_ACTION_FEEDBACK );
        
        TALLY_COLOUR_FEEDBACK = new AnalogOutput( TALLY_COLOUR_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( TALLY_COLOUR_FEEDBACK__AnalogSerialOutput__, TALLY_COLOUR_FEEDBACK );
        
        FOCUS_MODE_FEEDBACK = new AnalogOutput( FOCUS_MODE_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( FOCUS_MODE_FEEDBACK__AnalogSerialOutput__, FOCUS_MODE_FEEDBACK );
        
        PAN_SPEED_FEEDBACK = new AnalogOutput( PAN_SPEED_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( PAN_SPEED_FEEDBACK__AnalogSerialOutput__, PAN_SPEED_FEEDBACK );
        
        TILT_SPEED_FEEDBACK = new AnalogOutput( TILT_SPEED_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( TILT_SPEED_FEEDBACK__AnalogSerialOutput__, TILT_SPEED_FEEDBACK );
        
        ZOOM_SPEED_FEEDBACK = new AnalogOutput( ZOOM_SPEED_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( ZOOM_SPEED_FEEDBACK__AnalogSerialOutput__, ZOOM_SPEED_FEEDBACK );
        
        FOCUS_SPEED_FEEDBACK = new AnalogOutput( FOCUS_SPEED_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( FOCUS_SPEED_FEEDBACK__AnalogSerialOutput__, FOCUS_SPEED_FEEDBACK );
        
        PORT_FEEDBACK = new AnalogOutput( PORT_FEEDBACK__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( PORT_FEEDBACK__AnalogSerialOutput__, PORT_FEEDBACK );
        
        // The second argument is the maximum length, 255 characters, for the address, username and
        // password inputs.
        DEVICE_ADDRESS = new StringInput( DEVICE_ADDRESS__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( DEVICE_ADDRESS__AnalogSerialInput__, DEVICE_ADDRESS );
        
        // The port text is limited to 5 characters, which fits "65535", the largest port number.
        PORT_STRING = new StringInput( PORT_STRING__AnalogSerialInput__, 5, this );
        m_StringInputList.Add( PORT_STRING__AnalogSerialInput__, PORT_STRING );
        
        USERNAME = new StringInput( USERNAME__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( USERNAME__AnalogSerialInput__, USERNAME );
        
        PASSWORD = new StringInput( PASSWORD__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( PASSWORD__AnalogSerialInput__, PASSWORD );
        
        // Serial outputs take only an index. The text written through UpdateValue is not given a
        // length limit here.
        DEBUG_MESSAGE = new StringOutput( DEBUG_MESSAGE__AnalogSerialOutput__, this );
        m_StringOutputList.Add( DEBUG_MESSAGE__AnalogSerialOutput__, DEBUG_MESSAGE );
        
        TRACKING_MODE_CURRENTMODE_NAME = new StringOutput( TRACKING_MODE_CURRENTMODE_NAME__AnalogSerialOutput__, this );
        m_StringOutputList.Add( TRACKING_MODE_CURRENTMODE_NAME__AnalogSerialOutput__, TRACKING_MODE_CURRENTMODE_NAME );
        
        TALLY_ACTION_CURRENTACTION_NAME = new StringOutput( TALLY_ACTION_CURRENTACTION_NAME__AnalogSerialOutput__, this );
        m_StringOutputList.Add( TALLY_ACTION_CURRENTACTION_NAME__AnalogSerialOutput__, TALLY_ACTION_CURRENTACTION_NAME );
        
        TALLY_COLOUR_CURRENTCOLOUR_NAME = new StringOutput( TALLY_COLOUR_CURRENTCOLOUR_NAME__AnalogSerialOutput__, this );
        m_StringOutputList.Add( TALLY_COLOUR_CURRENTCOLOUR_NAME__AnalogSerialOutput__, TALLY_COLOUR_CURRENTCOLOUR_NAME );
        
        FOCUS_MODE_CURRENTMODE_NAME = new StringOutput( FOCUS_MODE_CURRENTMODE_NAME__AnalogSerialOutput__, this );
        m_StringOutputList.Add( FOCUS_MODE_CURRENTMODE_NAME__AnalogSerialOutput__, FOCUS_MODE_CURRENTMODE_NAME );
        
        DEVICE_NAME = new StringOutput( DEVICE_NAME__AnalogSerialOutput__, this );
        m_StringOutputList.Add( DEVICE_NAME__AnalogSerialOutput__, DEVICE_NAME );
        
        SERIAL_NUMBER = new StringOutput( SERIAL_NUMBER__AnalogSerialOutput__, this );
        m_StringOutputList.Add( SERIAL_NUMBER__AnalogSerialOutput__, SERIAL_NUMBER );
        
        FIRMWARE_VERSION = new StringOutput( FIRMWARE_VERSION__AnalogSerialOutput__, this );
        m_StringOutputList.Add( FIRMWARE_VERSION__AnalogSerialOutput__, FIRMWARE_VERSION );
        
        VERSION_INFO_STRING = new StringOutput( VERSION_INFO_STRING__AnalogSerialOutput__, this );
        m_StringOutputList.Add( VERSION_INFO_STRING__AnalogSerialOutput__, VERSION_INFO_STRING );
        
        REPORTED_IPADDRESS = new StringOutput( REPORTED_IPADDRESS__AnalogSerialOutput__, this );
        m_StringOutputList.Add( REPORTED_IPADDRESS__AnalogSerialOutput__, REPORTED_IPADDRESS );
        
        NETMASK = new StringOutput( NETMASK__AnalogSerialOutput__, this );
        m_StringOutputList.Add( NETMASK__AnalogSerialOutput__, NETMASK );
        
        GATEWAY = new StringOutput( GATEWAY__AnalogSerialOutput__, this );
        m_StringOutputList.Add( GATEWAY__AnalogSerialOutput__, GATEWAY );
        
        DNS = new StringOutput( DNS__AnalogSerialOutput__, this );
        m_StringOutputList.Add( DNS__AnalogSerialOutput__, DNS );
        
        MAC_ADDRESSS = new StringOutput( MAC_ADDRESSS__AnalogSerialOutput__, this );
        m_StringOutputList.Add( MAC_ADDRESSS__AnalogSerialOutput__, MAC_ADDRESSS );
        
        CONNECTION_STATUS = new StringOutput( CONNECTION_STATUS__AnalogSerialOutput__, this );
        m_StringOutputList.Add( CONNECTION_STATUS__AnalogSerialOutput__, CONNECTION_STATUS );
        
        PORT_STRING_FEEDBACK = new StringOutput( PORT_STRING_FEEDBACK__AnalogSerialOutput__, this );
        m_StringOutputList.Add( PORT_STRING_FEEDBACK__AnalogSerialOutput__, PORT_STRING_FEEDBACK );
        
        DEVICE_ADDRESS_FEEDBACK = new StringOutput( DEVICE_ADDRESS_FEEDBACK__AnalogSerialOutput__, this );
        m_StringOutputList.Add( DEVICE_ADDRESS_FEEDBACK__AnalogSerialOutput__, DEVICE_ADDRESS_FEEDBACK );
        
        USERNAME_FEEDBACK = new StringOutput( USERNAME_FEEDBACK__AnalogSerialOutput__, this );
        m_StringOutputList.Add( USERNAME_FEEDBACK__AnalogSerialOutput__, USERNAME_FEEDBACK );
        
        PASSWORD_FEEDBACK = new StringOutput( PASSWORD_FEEDBACK__AnalogSerialOutput__, this );
        m_StringOutputList.Add( PASSWORD_FEEDBACK__AnalogSerialOutput__, PASSWORD_FEEDBACK );
        
        MODEL_NUMBER = new StringOutput( MODEL_NUMBER__AnalogSerialOutput__, this );
        m_StringOutputList.Add( MODEL_NUMBER__AnalogSerialOutput__, MODEL_NUMBER );
        
        // PORT_PARAM is the only numeric parameter, and FunctionMain treats 0 as "not set". The
        // three string parameters follow at indices 11 to 13.
        PORT_PARAM = new UShortParameter( PORT_PARAM__Parameter__, this );
        m_ParameterList.Add( PORT_PARAM__Parameter__, PORT_PARAM );
        
        USERNAME_PARAM = new StringParameter( USERNAME_PARAM__Parameter__, this );
        m_ParameterList.Add( USERNAME_PARAM__Parameter__, USERNAME_PARAM );
        
        PASSWORD_PARAM = new StringParameter( PASSWORD_PARAM__Parameter__, this );
        m_ParameterList.Add( PASSWORD_PARAM__Parameter__, PASSWORD_PARAM );
        
        ADDRESS_PARAM = new StringParameter( ADDRESS_PARAM__Parameter__, this );
        m_ParameterList.Add( ADDRESS_PARAM__Parameter__, ADDRESS_PARAM );
        
        
        // Attaches each input handler to its signal event. Digital inputs that hold a state
        // (ENABLE, movement, focus, ENABLE_DEBUG) get both push and release handlers, while power,
        // home, tracking, autozoom and tally get push only.
        ENABLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( ENABLE_OnPush_0, false ) );
        ENABLE.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ENABLE_OnRelease_1, false ) );
        POWER_ON.OnDigitalPush.Add( new InputChangeHandlerWrapper( POWER_ON_OnPush_2, false ) );
        POWER_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( POWER_OFF_OnPush_3, false ) );
        POWER_TOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( POWER_TOGGLE_OnPush_4, false ) );
        TILT_UP.OnDigitalPush.Add( new InputChangeHandlerWrapper( TILT_UP_OnPush_5, false ) );
        TILT_UP.OnDigitalRelease.Add( new InputChangeHandlerWrapper( TILT_UP_OnRelease_6, false ) );
        TILT_DOWN.OnDigitalPush.Add( new InputChangeHandlerWrapper( TILT_DOWN_OnPush_7, false ) );
        TILT_DOWN.OnDigitalRelease.Add( new InputChangeHandlerWrapper( TILT_DOWN_OnRelease_8, false ) );
        PAN_LEFT.OnDigitalPush.Add( new InputChangeHandlerWrapper( PAN_LEFT_OnPush_9, false ) );
        PAN_LEFT.OnDigitalRelease.Add( new InputChangeHandlerWrapper( PAN_LEFT_OnRelease_10, false ) );
        PAN_RIGHT.OnDigitalPush.Add( new InputChangeHandlerWrapper( PAN_RIGHT_OnPush_11, false ) );
        PAN_RIGHT.OnDigitalRelease.Add( new InputChangeHandlerWrapper( PAN_RIGHT_OnRelease_12, false ) );
        ZOOM_IN.OnDigitalPush.Add( new InputChangeHandlerWrapper( ZOOM_IN_OnPush_13, false ) );
        ZOOM_IN.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ZOOM_IN_OnRelease_14, false ) );
        ZOOM_OUT.OnDigitalPush.Add( new InputChangeHandlerWrapper( ZOOM_OUT_OnPush_15, false ) );
        ZOOM_OUT.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ZOOM_OUT_OnRelease_16, false ) );
        HOME.OnDigitalPush.Add( new InputChangeHandlerWrapper( HOME_OnPush_17, false ) );
        PANTILT_UPLEFT.OnDigitalPush.Add( new InputChangeHandlerWrapper( PANTILT_UPLEFT_OnPush_18, false ) );
        PANTILT_UPLEFT.OnDigitalRelease.Add( new InputChangeHandlerWrapper( PANTILT_UPLEFT_OnRelease_19, false ) );
        PANTILT_UPRIGHT.OnDigitalPush.Add( new InputChangeHandlerWrapper( PANTILT_UPRIGHT_OnPush_20, false ) );
        PANTILT_UPRIGHT.OnDigitalRelease.Add( new InputChangeHandlerWrapper( PANTILT_UPRIGHT_OnRelease_21, false ) );
        PANTILT_DOWNLEFT.OnDigitalPush.Add( new InputChangeHandlerWrapper( PANTILT_DOWNLEFT_OnPush_22, false ) );
        PANTILT_DOWNLEFT.OnDigitalRelease.Add( new InputChangeHandlerWrapper( PANTILT_DOWNLEFT_OnRelease_23, false ) );
        PANTILT_DOWNRIGHT.OnDigitalPush.Add( new InputChangeHandlerWrapper( PANTILT_DOWNRIGHT_OnPush_24, false ) );
        PANTILT_DOWNRIGHT.OnDigitalRelease.Add( new InputChangeHandlerWrapper( PANTILT_DOWNRIGHT_OnRelease_25, false ) );
        TRACKING_ON.OnDigitalPush.Add( new InputChangeHandlerWrapper( TRACKING_ON_OnPush_26, false ) );
        TRACKING_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( TRACKING_OFF_OnPush_27, false ) );
        TRACKING_TOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( TRACKING_TOGGLE_OnPush_28, false ) );
        TRACKING_AUTOZOOM_ON.OnDigitalPush.Add( new InputChangeHandlerWrapper( TRACKING_AUTOZOOM_ON_OnPush_29, false ) );
        TRACKING_AUTOZOOM_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( TRACKING_AUTOZOOM_OFF_OnPush_30, false ) );
        TRACKING_AUTOZOOM_TOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( TRACKING_AUTOZOOM_TOGGLE_OnPush_31, false ) );
        TALLY_ON.OnDigitalPush.Add( new InputChangeHandlerWrapper( TALLY_ON_OnPush_32, false ) );
        TALLY_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( TALLY_OFF_OnPush_33, false ) );
        TALLY_TOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( TALLY_TOGGLE_OnPush_34, false ) );
        FOCUS_NEAR.OnDigitalPush.Add( new InputChangeHandlerWrapper( FOCUS_NEAR_OnPush_35, false ) );
        FOCUS_NEAR.OnDigitalRelease.Add( new InputChangeHandlerWrapper( FOCUS_NEAR_OnRelease_36, false ) );
        FOCUS_FAR.OnDigitalPush.Add( new InputChangeHandlerWrapper( FOCUS_FAR_OnPush_37, false ) );
        FOCUS_FAR.OnDigitalRelease.Add( new InputChangeHandlerWrapper( FOCUS_FAR_OnRelease_38, false ) );
        // Analog inputs use OnAnalogChange, so a handler runs only when the value changes. Sending
        // the same preset number twice in a row does not run the handler a second time.
        PRESET_RECALL.OnAnalogChange.Add( new InputChangeHandlerWrapper( PRESET_RECALL_OnChange_39, false ) );
        PRESET_SAVE.OnAnalogChange.Add( new InputChangeHandlerWrapper( PRESET_SAVE_OnChange_40, false ) );
        // Serial inputs use OnSerialChange. Each change writes the new text straight to the
        // matching DEVICE property.
        DEVICE_ADDRESS.OnSerialChange.Add( new InputChangeHandlerWrapper( DEVICE_ADDRESS_OnChange_41, false ) );
        PORT.OnAnalogChange.Add( new InputChangeHandlerWrapper( PORT_OnChange_42, false ) );
        PORT_STRING.OnSerialChange.Add( new InputChangeHandlerWrapper( PORT_STRING_OnChange_43, false ) );
        USERNAME.OnSerialChange.Add( new InputChangeHandlerWrapper( USERNAME_OnChange_44, false ) );
        PASSWORD.OnSerialChange.Add( new InputChangeHandlerWrapper( PASSWORD_OnChange_45, false ) );
        ENABLE_DEBUG.OnDigitalPush.Add( new InputChangeHandlerWrapper( ENABLE_DEBUG_OnPush_46, false ) );
        ENABLE_DEBUG.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ENABLE_DEBUG_OnRelease_47, false ) );
        DEBUG_LEVEL.OnAnalogChange.Add( new InputChangeHandlerWrapper( DEBUG_LEVEL_OnChange_48, false ) );
        PAN_SPEED.OnAnalogChange.Add( new InputChangeHandlerWrapper( PAN_SPEED_OnChange_49, false ) );
        TILT_SPEED.OnAnalogChange.Add( new InputChangeHandlerWrapper( TILT_SPEED_OnChange_50, false ) );
        ZOOM_SPEED.OnAnalogChange.Add( new InputChangeHandlerWrapper( ZOOM_SPEED_OnChange_51, false ) );
        FOCUS_SPEED.OnAnalogChange.Add( new InputChangeHandlerWrapper( FOCUS_SPEED_OnChange_52, false ) );
        TRACKING_MODE.OnAnalogChange.Add( new InputChangeHandlerWrapper( TRACKING_MODE_OnChange_53, false ) );
        TALLY_ACTION.OnAnalogChange.Add( new InputChangeHandlerWrapper( TALLY_ACTION_OnChange_54, false ) );
        TALLY_COLOUR.OnAnalogChange.Add( new InputChangeHandlerWrapper( TALLY_COLOUR_OnChange_55, false ) );
        FOCUS_MODE.OnAnalogChange.Add( new InputChangeHandlerWrapper( FOCUS_MODE_OnChange_56, false ) );
        // Populates the attribute list of the memberless NVRAM structure. It then becomes the
        // module's NVRAM object.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        }
        
        /// <summary>
        /// Creates the single device object that this instance drives. FunctionMain subscribes to
        /// its events and every input handler calls it, so it must exist before those run.
        /// </summary>
        public override void LogosSimplSharpInitialize()
        {
            DEVICE  = new SPlusElrorexEC20();
            
            
        }
        
        /// <summary>
        /// Passes the instance name, reference ID and string encoding to SplusObject. All signal
        /// and device setup happens in the two initialize methods, not here.
        /// </summary>
        public UserModuleClass_ELROREX_EC20_WRAPPER ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        
    
}

}
