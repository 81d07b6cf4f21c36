/*
 * Carries one ushort to a SIMPL+ analog output; SPlusElrorexEC20 uses it for speeds, the debug
 * level and the number of each mode, action or colour.
 */
using System;

namespace Elrorex.EC20.CrestronModule
{
    public class SPlusUnsignedAnalogEventArgs : EventArgs
    {
        // Default constructor for serialization
        public SPlusUnsignedAnalogEventArgs() { }
        public SPlusUnsignedAnalogEventArgs(ushort data)
        {
            Data = data;
        }

        private ushort _data;
        public ushort Data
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
