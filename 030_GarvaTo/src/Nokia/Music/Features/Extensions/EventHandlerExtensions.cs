/*
 * Extension methods that raise a plain or generic event handler only when it is not null. A call
 * with no subscribers then does nothing instead of throwing NullReferenceException.
 */
using System;

namespace Nokia.Music.Features.Extensions
{
    public static class EventHandlerExtensions
    {
        public static void SafeInvoke(this EventHandler eventHandler, object sender, EventArgs eventArgs)
        {
            if (eventHandler != null)
            {
                eventHandler(sender, eventArgs);
            }
        }
        public static void SafeInvoke<T>(this EventHandler<T> eventHandler, object sender, T eventArgs) where T : EventArgs
        {
            if (eventHandler != null)
            {
                eventHandler(sender, eventArgs);
            }
        }
    }
}
