using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Crestron.Logos.SplusObjects;
using UserModule_ELROREX_EC20_WRAPPER;

namespace Elrorex.EC20.SimplProgram
{
    /// <summary>
    /// Plays the SIMPL program's part for one ELROREX_EC20_WRAPPER module: creates it, sets its four
    /// parameters, starts it, drives its inputs by signal name and reports each output it writes.
    /// </summary>
    public class SimplProgram
    {
        private readonly Dictionary<string, object> _signals;

        public SimplProgram(string address, ushort port, string username, string password, Action<string, string> onOutput)
        {
            var module = new UserModuleClass_ELROREX_EC20_WRAPPER("ELROREX_EC20_WRAPPER", "S-1", CrestronStringEncoding.eEncodingASCII);
            module.LogosSplusInitialize();

            // The module keeps each signal in a field named after it.
            _signals = module.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                             .ToDictionary(field => field.Name, field => field.GetValue(module));
            ((StringParameter)_signals["ADDRESS_PARAM"]).Value = address;
            ((UShortParameter)_signals["PORT_PARAM"]).Value = port;
            ((StringParameter)_signals["USERNAME_PARAM"]).Value = username;
            ((StringParameter)_signals["PASSWORD_PARAM"]).Value = password;
            foreach (var signal in _signals)
            {
                var name = signal.Key;
                if (signal.Value is SplusOutput<ushort> number)
                {
                    number.Changed += (sender, e) => onOutput(name, number.Value.ToString());
                }
                else if (signal.Value is SplusOutput<string> text)
                {
                    text.Changed += (sender, e) => onOutput(name, text.Value);
                }
            }

            module.LogosSimplSharpInitialize();
            module.FunctionMain(null);
        }

        public void Push(string name)
        {
            ((DigitalInput)_signals[name]).SetValue(true);
        }

        public void Release(string name)
        {
            ((DigitalInput)_signals[name]).SetValue(false);
        }

        public void Pulse(string name)
        {
            Push(name);
            Release(name);
        }

        /// <summary>
        /// Sets an analog input to a number or a serial input to text.
        /// </summary>
        public void Set(string name, string value)
        {
            if (_signals[name] is AnalogInput analog)
            {
                analog.SetValue(ushort.Parse(value));
            }
            else
            {
                ((StringInput)_signals[name]).SetValue(value);
            }
        }
    }
}
