// Stand-in for the SIMPL+ runtime of a Crestron control system (Crestron.Logos.SplusObjects), the host
// that loads a compiled SIMPL+ module and drives its signals; no package registry serves it. Only the
// members a compiled module calls, plus the host's side of each signal: pushing, releasing or changing
// an input runs the handlers the module added, and an output keeps what is written and raises Changed
// so the host sees it. Handlers run on the caller's thread.
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding
    {
        eEncodingASCII
    }

    public class SignalEventArgs : EventArgs
    {
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    /// <summary>
    /// One handler a module adds to an input.
    /// </summary>
    public class InputChangeHandlerWrapper
    {
        private readonly Func<object, object> _handler;

        public InputChangeHandlerWrapper(Func<object, object> handler, bool isUserFunction)
        {
            _handler = handler;
        }

        internal static void RunAll(List<InputChangeHandlerWrapper> handlers)
        {
            foreach (var handler in handlers)
            {
                handler._handler(new SignalEventArgs());
            }
        }
    }

    public class DigitalInput
    {
        public DigitalInput(uint number, SplusObject owner)
        {
        }

        public ushort Value { get; private set; }
        public List<InputChangeHandlerWrapper> OnDigitalPush { get; } = new List<InputChangeHandlerWrapper>();
        public List<InputChangeHandlerWrapper> OnDigitalRelease { get; } = new List<InputChangeHandlerWrapper>();

        /// <summary>
        /// The host drives the input: a rise runs the push handlers, a fall the release handlers.
        /// </summary>
        public void SetValue(bool high)
        {
            if (high == (Value == 1))
            {
                return;
            }

            Value = (ushort)(high ? 1 : 0);
            InputChangeHandlerWrapper.RunAll(high ? OnDigitalPush : OnDigitalRelease);
        }
    }

    public class AnalogInput
    {
        public AnalogInput(uint number, SplusObject owner)
        {
        }

        public ushort UshortValue { get; private set; }
        public List<InputChangeHandlerWrapper> OnAnalogChange { get; } = new List<InputChangeHandlerWrapper>();

        /// <summary>
        /// The host drives the input; every value it sends runs the change handlers.
        /// </summary>
        public void SetValue(ushort value)
        {
            UshortValue = value;
            InputChangeHandlerWrapper.RunAll(OnAnalogChange);
        }
    }

    public class StringInput
    {
        private readonly int _maxLength;
        private string _value = string.Empty;

        public StringInput(uint number, int maxLength, SplusObject owner)
        {
            _maxLength = maxLength;
        }

        public List<InputChangeHandlerWrapper> OnSerialChange { get; } = new List<InputChangeHandlerWrapper>();

        /// <summary>
        /// The host drives the input; it keeps at most its length and every string runs the change
        /// handlers.
        /// </summary>
        public void SetValue(string value)
        {
            _value = value.Length > _maxLength ? value.Substring(0, _maxLength) : value;
            InputChangeHandlerWrapper.RunAll(OnSerialChange);
        }

        public override string ToString()
        {
            return _value;
        }
    }

    /// <summary>
    /// An output keeps the last value written and raises Changed on every write.
    /// </summary>
    public abstract class SplusOutput<T>
    {
        private T _value;

        public event EventHandler Changed;

        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class DigitalOutput : SplusOutput<ushort>
    {
        public DigitalOutput(uint number, SplusObject owner)
        {
        }
    }

    public class AnalogOutput : SplusOutput<ushort>
    {
        public AnalogOutput(uint number, SplusObject owner)
        {
        }
    }

    public class StringOutput : SplusOutput<string>
    {
        public StringOutput(uint number, SplusObject owner)
        {
            Value = string.Empty;
        }

        public void UpdateValue(string value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// A parameter the host sets between LogosSplusInitialize and FunctionMain.
    /// </summary>
    public class UShortParameter
    {
        public UShortParameter(uint number, SplusObject owner)
        {
        }

        public ushort Value { get; set; }
    }

    public class StringParameter
    {
        public StringParameter(uint number, SplusObject owner)
        {
        }

        public string Value { get; set; } = string.Empty;

        public static implicit operator string(StringParameter parameter)
        {
            return parameter.Value;
        }

        public override string ToString()
        {
            return Value;
        }
    }

    public static class InitialParametersClass
    {
        public static Func<string, string> ResolveHostName { get; set; }
    }

    public class SocketInfo
    {
        public SocketInfo(int socketCount, SplusObject owner)
        {
        }

        /// <summary>
        /// The first address of a host name, or the address itself.
        /// </summary>
        public string ResolveHostName(string hostName)
        {
            return Dns.GetHostEntry(hostName).AddressList[0].ToString();
        }
    }

    public static class Functions
    {
        public static bool TestForTrue(int value)
        {
            return value != 0;
        }

        public static int BoolToInt(bool value)
        {
            return value ? 1 : 0;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int nvramIndex, bool isNvram, bool isArray)
        {
        }
    }

    /// <summary>
    /// A SIMPL+ structure; its fields are the module's own.
    /// </summary>
    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject caller)
        {
        }

        public void PopulateCustomAttributeList(bool isNvram)
        {
        }
    }

    /// <summary>
    /// A compiled SIMPL+ module. The host creates it, runs LogosSplusInitialize, sets its parameters,
    /// runs LogosSimplSharpInitialize and then FunctionMain, and drives its signals from then on.
    /// </summary>
    public abstract class SplusObject
    {
        protected readonly Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected readonly Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected readonly Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        protected readonly Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected readonly Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected readonly Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected readonly Dictionary<uint, object> m_ParameterList = new Dictionary<uint, object>();
        protected SplusStructureBase NVRAM;

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encodingType)
        {
            InstanceName = instanceName;
        }

        public string InstanceName { get; }

        public abstract void LogosSplusInitialize();

        public abstract void LogosSimplSharpInitialize();

        public abstract object FunctionMain(object obj);

        protected SplusExecutionContext SplusFunctionMainStartCode()
        {
            return new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusThreadStartCode(object eventInfo)
        {
            return new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode()
        {
            return new SplusExecutionContext();
        }

        /// <summary>
        /// The host has set every input before FunctionMain runs, so there is nothing to wait for.
        /// </summary>
        protected void WaitForInitializationComplete()
        {
        }

        protected void Print(string format, params object[] args)
        {
            CrestronConsole.PrintLine(format, args);
        }

        /// <summary>
        /// An exception in a handler is printed and ends that handler only.
        /// </summary>
        protected void ObjectCatchHandler(Exception exception)
        {
            CrestronConsole.PrintLine("{0}: {1}: {2}", InstanceName, exception.GetType().Name, exception.Message);
        }

        protected void ObjectFinallyHandler()
        {
        }

        protected void ObjectFinallyHandler(SignalEventArgs signalEventArgs)
        {
        }
    }
}

namespace Crestron.Logos.SplusLibrary
{
    // Imported by compiled modules; nothing here is used, the marker only makes the namespace exist.
    internal static class NamespaceMarker
    {
    }
}
