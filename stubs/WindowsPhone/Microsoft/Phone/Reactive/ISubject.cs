// Stand-in for Microsoft.Phone.Reactive.ISubject<T> (the phone's Reactive Extensions).
using System;

namespace Microsoft.Phone.Reactive
{
    public interface ISubject<T> : IObserver<T>, IObservable<T>
    {
    }
}
