/*
 * Event args holding one bool, fixed when the args are built.
 */
using System;

namespace DraroRen
{
    public class BoolEventArgs : EventArgs
    {
        public BoolEventArgs(bool data)
        {
            Data = data;
        }

        public bool Data { get; }
    }
}
