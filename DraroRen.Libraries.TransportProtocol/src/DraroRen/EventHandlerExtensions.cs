using System;

namespace DraroRen
{
    /// <summary>
    /// Raises an event with a plain value wrapped in its event args; an event with no handlers
    /// raises nothing.
    /// </summary>
    public static class EventHandlerExtensions
    {
        public static void Raise<T>(this EventHandler<GenericEventArgs<T>> handler, object sender, T data)
        {
            handler?.Invoke(sender, new GenericEventArgs<T>(data));
        }

        public static void Raise(this EventHandler<BoolEventArgs> handler, object sender, bool data)
        {
            handler?.Invoke(sender, new BoolEventArgs(data));
        }

        public static void Raise(this EventHandler<StringEventArgs> handler, object sender, string data)
        {
            handler?.Invoke(sender, new StringEventArgs(data));
        }
    }
}
