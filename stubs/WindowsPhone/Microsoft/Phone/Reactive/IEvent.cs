// Stand-in for Microsoft.Phone.Reactive.IEvent<TEventArgs> (the phone's Reactive Extensions): one raised event.
using System;

namespace Microsoft.Phone.Reactive
{
    public interface IEvent<TEventArgs>
        where TEventArgs : EventArgs
    {
        object Sender { get; }

        TEventArgs EventArgs { get; }
    }
}
