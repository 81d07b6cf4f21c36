/*
 * Holds a message string and hands it out in pieces of at most 254 characters, removing each
 * returned piece from the stored text.
 */
using System;

namespace Elrorex.EC20.CrestronModule
{
    public class SPlusDebugMessageEventArgs : EventArgs
    {
        // Default constructor for serialization
        public SPlusDebugMessageEventArgs() { }
        public SPlusDebugMessageEventArgs(string data)
        {
            // A null argument becomes an empty string, although the Data setter itself still
            // accepts null.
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

        /// <summary>
        /// Gives 0 when Data is null.
        /// </summary>
        public ushort Length
        {
            get
            {
                if(Data == null)
                {
                    return 0;
                }
                return (ushort)Data.Length;
            }
        }

        /// <summary>
        /// Each call consumes what it returns, so callers repeat until Data is empty. For 600
        /// characters it returns 254, then 254, then the last 92. Exactly 255 gives 254 and then 1.
        /// A null Data gives Length 0 and returns null.
        /// </summary>
        public string GetSimplFriendlyString()
        {
            string s = string.Empty;

            if (Length < 255)
            {
                s = Data;
                Data = string.Empty;
            }
            else
            {
                s = Data.Substring(0, 254);
                Data = Data.Substring(254);
            }

            return s;
        }
    }
}
