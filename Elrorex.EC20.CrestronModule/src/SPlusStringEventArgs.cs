using System;

namespace Elrorex.EC20.CrestronModule
{
    public class SPlusStringEventArgs : EventArgs
    {
        // Default constructor for serialization
        public SPlusStringEventArgs() { }
        public SPlusStringEventArgs(string data)
        {
            // A null argument becomes empty, as in SPlusDebugMessageEventArgs.
            Data = data ?? string.Empty;
        }

        private string _data = string.Empty;
        public string Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
    }
}
