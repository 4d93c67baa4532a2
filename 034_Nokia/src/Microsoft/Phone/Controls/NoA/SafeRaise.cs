/*
 * Raise an event only when its delegate has subscribers, passing EventArgs.Empty when no arguments
 * are given.
 */
using System;

namespace Microsoft.Phone.Controls.NoA
{
    internal static class SafeRaise
    {
        public delegate T GetEventArgs<T>()
            where T : EventArgs;

        public static void Raise(EventHandler eventToRaise, object sender)
        {
            if (null != eventToRaise)
            {
                eventToRaise(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Forwards to the generic overload with EventArgs.Empty.
        /// </summary>
        public static void Raise(EventHandler<EventArgs> eventToRaise, object sender)
        {
            Raise(eventToRaise, sender, EventArgs.Empty);
        }

        public static void Raise<T>(EventHandler<T> eventToRaise, object sender, T args)
            where T : EventArgs
        {
            if (null != eventToRaise)
            {
                eventToRaise(sender, args);
            }
        }

        /// <summary>
        /// The args factory runs only when there is a subscriber, so no arguments are built when
        /// nobody listens.
        /// </summary>
        public static void Raise<T>(EventHandler<T> eventToRaise, object sender, GetEventArgs<T> getEventArgs)
            where T : EventArgs
        {
            if (null != eventToRaise)
            {
                var args = getEventArgs();
                eventToRaise(sender, args);
            }
        }
    }
}
