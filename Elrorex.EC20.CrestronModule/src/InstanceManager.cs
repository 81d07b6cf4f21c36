/*
 * Keeps a process-wide registry of ElrorexEC20 objects keyed by instance id, plus one
 * SPlusLogProvider per id, behind two separate locks. The static constructor builds a shared
 * provider whose log events are re-raised through OnSimplLogEvent. All providers, shared and
 * per-id, are given the same console lock object. Level and enable changes reach only providers
 * that GetLogger has already created for that id. OnInstancesChanged is raised only when a caller
 * runs InvokeInstancesChanged, not by the add or update call itself.
 */
using System;
using System.Collections.Generic;

using Crestron.SimplSharp;                          				// For Basic SIMPL# Classes

using Elrorex.EC20.Rest;

using Serilog;
using Serilog.Events;

namespace Elrorex.EC20.CrestronModule
{
    internal static class InstanceManager
    {
        // Instance shared resources
        private static readonly object _consoleSyncroot;
        /// <summary>
        /// Guards the logger dictionary: GetLogger's adds and the level and enable changes.
        /// </summary>
        private static readonly object _loggingLevelSwitchLock;

        // Dictionary of class instances
        private static Dictionary<string, ElrorexEC20> _instances;

        // Lock
        private static readonly object _instanceLock;

        // Backing store for logger switch cache
        private static readonly Dictionary<string, SPlusLogProvider> _loggersForCores;

        // Logger facade for S+ bridging
        private static SPlusLogProvider _log;

        /// <summary>
        /// Runs once, before the first use of any member, so the locks and dictionaries exist
        /// before any method can touch them.
        /// </summary>
        static InstanceManager()
        {
            // Instance shared resources
            _consoleSyncroot = new object();
            _loggingLevelSwitchLock = new object();

            // Dictionary of class instances
            _instances = new Dictionary<string, ElrorexEC20>();

            // Lock used for thread safety
            _instanceLock = new object();

            // Backing store for logger switch cache
            _loggersForCores = new Dictionary<string, SPlusLogProvider>();

            // Must follow the creation of _consoleSyncroot, which it receives.
            _log = new SPlusLogProvider(_consoleSyncroot);

            // Start with logging enabled
            _log.SetEnabled(true);

            // Only this shared provider is wired to OnSimplLogEvent; providers from GetLogger are
            // not subscribed here.
            _log.OnSimplLogEvent += Log_OnSimplLogEvent;

            // These platform events are subscribed once for the life of the process and never
            // removed.
            CrestronEnvironment.EthernetEventHandler += CrestronEnvironment_EthernetEventHandler;
            CrestronEnvironment.ProgramStatusEventHandler += CrestronEnvironment_ProgramStatusEventHandler;
            CrestronEnvironment.SystemEventHandler += CrestronEnvironment_SystemEventHandler;
        }

        // --- Events --- //

        internal static event EventHandler OnInstancesChanged;
        /// <summary>
        /// Raised with a null sender, since the class is static.
        /// </summary>
        internal static event EventHandler<DraroRen.StringEventArgs> OnSimplLogEvent;

        // --- Properties --- //

        public static Dictionary<string, ElrorexEC20> Instances
        {
            get
            {
                return _instances;
            }
            set
            {
                _instances = value;
            }
        }

        public static ILogger Logger
        {
            get
            {
                return _log.Logger;
            }
        }

        // --- Methods --- //

        public static bool TryGetInstance(string instanceId, out ElrorexEC20 instance)
        {
            lock (_instanceLock)
            {
                // A null id makes the dictionary throw ArgumentNullException, which is not caught
                // here.
                return Instances.TryGetValue(instanceId, out instance);
            }
        }

        /// <summary>
        /// Returns true on success; a later call with the same id replaces the earlier instance. A
        /// null id throws inside the dictionary and the catch turns that into false.
        /// </summary>
        public static bool AddOrUpdateInstance(string instanceId, ElrorexEC20 instance)
        {
            try
            {
                lock (_instanceLock)
                {
                    // Update 
                    if (Instances.ContainsKey(instanceId))
                    {
                        Instances[instanceId] = instance;
                    }
                    // Add 
                    else
                    { 
                        Instances.Add(instanceId, instance);
                    }

                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the cached provider for an id, creating it on first request, so repeated calls
        /// with "A" give back the same object. The lookup and add share one lock, so two threads
        /// asking for a new id cannot both add it.
        /// </summary>
        internal static SPlusLogProvider GetLogger(string instanceId)
        {
            SPlusLogProvider log;
            SPlusLogProvider newLog;

            lock (_loggingLevelSwitchLock)
            {
                // Return existing instance if present
                if (_loggersForCores.TryGetValue(instanceId, out log))
                {
                    return log;
                }

                newLog = new SPlusLogProvider(_consoleSyncroot);
                _loggersForCores.Add(instanceId, newLog);

                // Fallback
                return newLog;
            }
        }

        /// <summary>
        /// Does nothing if GetLogger has not yet been called for this id; the flag is not kept for
        /// later.
        /// </summary>
        internal static void SetDebugEnabled(string instanceId, bool enabled)
        {
            SPlusLogProvider log;

            lock (_loggingLevelSwitchLock)
            {
                // Return existing instance if present
                if (_loggersForCores.TryGetValue(instanceId, out log))
                {
                    log.SetEnabled(enabled);
                }

            }
        }

        /// <summary>
        /// Maps 0 to 5 onto Fatal through Verbose; any other value falls back to Information, so 4
        /// gives Debug while 7 or -1 give Information. As with SetDebugEnabled, an id with no
        /// provider yet is ignored and the level is lost.
        /// </summary>
        internal static void SetLoggingLevel(string id, int newMinimumLevel)
        {
            LogEventLevel eventLogLevel;

            switch (newMinimumLevel)
            {
                case 0:
                    eventLogLevel = LogEventLevel.Fatal;
                    break;
                case 1:
                    eventLogLevel = LogEventLevel.Error;
                    break;
                case 2:
                    eventLogLevel = LogEventLevel.Warning;
                    break;
                case 3:
                    eventLogLevel = LogEventLevel.Information;
                    break;
                case 4:
                    eventLogLevel = LogEventLevel.Debug;
                    break;
                case 5:
                    eventLogLevel = LogEventLevel.Verbose;
                    break;
                default:
                    eventLogLevel = LogEventLevel.Information;
                    break;
            }

            SPlusLogProvider log;

            lock (_loggingLevelSwitchLock)
            {
                // Return existing instance if present
                if (_loggersForCores.TryGetValue(id, out log))
                {
                    log.SetLevel(eventLogLevel);
                }
            }


            // 5: Verbose
            // 4: Debug
            // 3: Information
            // 2: Warning
            // 1: Error
            // 0: Fatal
        }

        private static void CrestronEnvironment_SystemEventHandler(eSystemEventType systemEventType)
        {
        }

        private static void CrestronEnvironment_ProgramStatusEventHandler(eProgramStatusEventType programEventType)
        {
            switch (programEventType)
            {
                case eProgramStatusEventType.Paused:
                    {
                        break;
                    }
                case eProgramStatusEventType.Resumed:
                    {
                        break;
                    }
                case eProgramStatusEventType.Stopping:
                    {
                        break;
                    }
            }
        }

        private static void CrestronEnvironment_EthernetEventHandler(EthernetEventArgs ethernetEventArgs)
        {
            switch (ethernetEventArgs.EthernetEventType)
            {                                             //Determine the event type Link Up or Link Down
                case eEthernetEventType.LinkDown:
                    {
                        break;
                    }
                case eEthernetEventType.LinkUp:
                    {
                        break;
                    }
            }
        }

        // --- Logging --- //

        private static void Log_OnSimplLogEvent(object sender, DraroRen.StringEventArgs e)
        {
            // Outbound log message received -> only to SIMPL
            OnSimplLogEvent?.Invoke(null, e);
        }

        internal static void InvokeInstancesChanged()
        {
            OnInstancesChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
