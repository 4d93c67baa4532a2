// Stand-in for the phone Reactive Extensions' event value (Microsoft.Phone.Reactive.Event<TEventArgs>).
using System;

namespace Microsoft.Phone.Reactive
{
    public sealed class Event<TEventArgs> : IEvent<TEventArgs>
        where TEventArgs : EventArgs
    {
        public Event(object sender, TEventArgs eventArgs)
        {
            Sender = sender;
            EventArgs = eventArgs;
        }

        public object Sender { get; private set; }

        public TEventArgs EventArgs { get; private set; }
    }
}
