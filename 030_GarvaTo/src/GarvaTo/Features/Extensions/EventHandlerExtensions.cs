using System;

namespace GarvaTo.Features.Extensions;

public static class EventHandlerExtensions
{
    public static void SafeInvoke(this EventHandler eventHandler, object sender, EventArgs eventArgs)
    {
        // The null-conditional call reads the delegate once, so a handler removed on another
        // thread after the check cannot cause a null call.
        eventHandler?.Invoke(sender, eventArgs);
    }

    public static void SafeInvoke<T>(this EventHandler<T> eventHandler, object sender, T eventArgs) where T : EventArgs
    {
        eventHandler?.Invoke(sender, eventArgs);
    }

    /// <summary>
    /// Raises the handler, when there is one, with this object as the sender.
    /// </summary>
    public static void SafeInvoke(this object sender, EventHandler eventHandler, EventArgs eventArgs)
    {
        eventHandler?.Invoke(sender, eventArgs);
    }
}
