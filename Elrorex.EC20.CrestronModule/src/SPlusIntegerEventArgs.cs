/*
 * Carries one int to SIMPL+; SPlusElrorexEC20 sends 1 or 0 for on/off states and the power state
 * as its enum number, and Data stays settable.
 */
using System;

namespace Elrorex.EC20.CrestronModule
{
    public class SPlusIntegerEventArgs : EventArgs
    {
        // Default constructor for serialization
        public SPlusIntegerEventArgs() { }
        public SPlusIntegerEventArgs(int data)
        {
            Data = data;
        }

        private int _data;
        public int Data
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
