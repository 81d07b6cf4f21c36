// Stand-in for the Crestron SIMPL# SDK's Crestron.SimplSharp namespace (timers, locks, events, mutexes, the control
// system's environment events, the console, thread-pool invoke and IP addresses), which no package
// registry serves. Each member hands its work on to .NET.
using System;
using System.Linq;

namespace Crestron.SimplSharp
{
    public delegate void CTimerCallbackFunction(object userSpecific);

    /// <summary>
    /// A timer that calls back once after its due time and then every period; -1 stops it.
    /// </summary>
    public class CTimer : IDisposable
    {
        private readonly System.Threading.Timer _timer;

        public CTimer(CTimerCallbackFunction callbackFunction, long dueTime)
            : this(callbackFunction, null, dueTime, Timeout.Infinite)
        {
        }

        public CTimer(CTimerCallbackFunction callbackFunction, object userObject, long dueTime, long repeatPeriod)
        {
            _timer = new System.Threading.Timer(state => callbackFunction(state), userObject, dueTime, repeatPeriod);
        }

        public void Reset(long dueTime, long repeatPeriod)
        {
            _timer.Change(dueTime, repeatPeriod);
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    /// <summary>
    /// A re-entrant lock held by the thread that entered it.
    /// </summary>
    public class CCriticalSection : IDisposable
    {
        private readonly object _lock = new object();

        public void Enter()
        {
            System.Threading.Monitor.Enter(_lock);
        }

        public bool TryEnter()
        {
            return System.Threading.Monitor.TryEnter(_lock);
        }

        public void Leave()
        {
            System.Threading.Monitor.Exit(_lock);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// An event that lets one waiting thread through each time it is set.
    /// </summary>
    public class CEvent
    {
        private readonly System.Threading.AutoResetEvent _event = new System.Threading.AutoResetEvent(false);

        public void Close()
        {
            _event.Close();
        }

        public bool Reset()
        {
            return _event.Reset();
        }

        public bool Set()
        {
            return _event.Set();
        }

        public bool Wait(int timeOutInMs)
        {
            return _event.WaitOne(timeOutInMs);
        }
    }

    /// <summary>
    /// A mutex held by the thread that waited for it.
    /// </summary>
    public class CMutex
    {
        private readonly System.Threading.Mutex _mutex = new System.Threading.Mutex();

        public void Close()
        {
            _mutex.Close();
        }

        public void ReleaseMutex()
        {
            _mutex.ReleaseMutex();
        }

        public bool WaitForMutex()
        {
            return _mutex.WaitOne();
        }
    }

    public static class Timeout
    {
        public const int Infinite = System.Threading.Timeout.Infinite;
    }

    public static class Interlocked
    {
        public static int Increment(ref int location)
        {
            return System.Threading.Interlocked.Increment(ref location);
        }

        public static int Decrement(ref int location)
        {
            return System.Threading.Interlocked.Decrement(ref location);
        }
    }

    public delegate void CrestronSharpHelperDelegate(object userObject);

    public static class CrestronInvoke
    {
        /// <summary>
        /// Runs the callback on a pooled thread.
        /// </summary>
        public static void BeginInvoke(CrestronSharpHelperDelegate callbackFunction)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(state => callbackFunction(state));
        }
    }

    public static class CrestronConsole
    {
        public static void PrintLine(string message, params object[] arg)
        {
            Console.WriteLine(arg.Length == 0 ? message : string.Format(message, arg));
        }
    }

    public enum eEthernetEventType
    {
        LinkDown,
        LinkUp
    }

    public class EthernetEventArgs : EventArgs
    {
        public EthernetEventArgs(eEthernetEventType ethernetEventType)
        {
            EthernetEventType = ethernetEventType;
        }

        public eEthernetEventType EthernetEventType { get; }
    }

    public enum eProgramStatusEventType
    {
        Stopping,
        Paused,
        Resumed
    }

    public enum eSystemEventType
    {
        Rebooting
    }

    public delegate void EthernetEventHandler(EthernetEventArgs ethernetEventArgs);

    public delegate void ProgramStatusEventHandler(eProgramStatusEventType programEventType);

    public delegate void SystemEventHandler(eSystemEventType systemEventType);

    /// <summary>
    /// The control system's environment. Its events are the host's to raise; nothing here raises them.
    /// </summary>
    public static class CrestronEnvironment
    {
        public static event EthernetEventHandler EthernetEventHandler;
        public static event ProgramStatusEventHandler ProgramStatusEventHandler;
        public static event SystemEventHandler SystemEventHandler;

        public static void Sleep(int timeInMs)
        {
            System.Threading.Thread.Sleep(timeInMs);
        }
    }

    public class IPAddress
    {
        public static readonly IPAddress Any = new IPAddress(System.Net.IPAddress.Any);

        internal IPAddress(System.Net.IPAddress address)
        {
            Address = address;
        }

        /// <summary>
        /// The .NET address this one stands for.
        /// </summary>
        internal System.Net.IPAddress Address { get; }

        public static IPAddress Parse(string ipString)
        {
            return new IPAddress(System.Net.IPAddress.Parse(ipString));
        }

        public override string ToString()
        {
            return Address.ToString();
        }
    }

    public class IPEndPoint
    {
        public IPEndPoint(IPAddress address, int port)
        {
            Address = address;
            Port = port;
        }

        public IPAddress Address { get; }
        public int Port { get; }
    }

    public class IPHostEntry
    {
        public IPAddress[] AddressList { get; set; }
    }

    public static class Dns
    {
        /// <summary>
        /// An IP literal keeps its own address; a host name is looked up.
        /// </summary>
        public static IPHostEntry GetHostEntry(string hostNameOrAddress)
        {
            System.Net.IPAddress[] addresses = System.Net.IPAddress.TryParse(hostNameOrAddress, out var literal)
                ? new[] { literal }
                : System.Net.Dns.GetHostAddresses(hostNameOrAddress);
            return new IPHostEntry { AddressList = addresses.Select(a => new IPAddress(a)).ToArray() };
        }
    }
}
