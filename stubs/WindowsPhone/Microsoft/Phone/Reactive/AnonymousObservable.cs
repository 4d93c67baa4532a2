// Stand-in for the phone Reactive Extensions' observable built from a subscribe function
// (Microsoft.Phone.Reactive.AnonymousObservable<T>).
using System;

namespace Microsoft.Phone.Reactive
{
    public class AnonymousObservable<T> : IObservable<T>
    {
        private readonly Func<IObserver<T>, IDisposable> _subscribe;

        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
        {
            _subscribe = subscribe;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return _subscribe(observer) ?? Disposable.Empty;
        }
    }
}
