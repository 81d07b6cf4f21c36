/*
 * Event args holding one string; a null stays null here.
 */
using System;

namespace DraroRen
{
    public class StringEventArgs : EventArgs
    {
        public StringEventArgs(string data)
        {
            Data = data;
        }

        public string Data { get; }
    }
}
