/*
 * Event args holding one value of type T, fixed at construction.
 */
using System;

namespace DraroRen
{
    public class GenericEventArgs<T> : EventArgs
    {
        public GenericEventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
