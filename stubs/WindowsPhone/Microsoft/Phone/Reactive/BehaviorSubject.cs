// Stand-in for Microsoft.Phone.Reactive.BehaviorSubject<T> (the phone's Reactive Extensions): a subject that gives
// each new observer the latest value first.
using System;

namespace Microsoft.Phone.Reactive
{
    public class BehaviorSubject<T> : ISubject<T>, IDisposable
    {
        private readonly Subject<T> _inner = new Subject<T>();
        private readonly object _gate = new object();
        private T _value;

        public BehaviorSubject(T value)
        {
            _value = value;
        }

        public void OnNext(T value)
        {
            lock (_gate)
            {
                _value = value;
            }

            _inner.OnNext(value);
        }

        public void OnError(Exception error)
        {
            _inner.OnError(error);
        }

        public void OnCompleted()
        {
            _inner.OnCompleted();
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            T current;
            lock (_gate)
            {
                current = _value;
            }

            var subscription = _inner.Subscribe(observer);
            observer.OnNext(current);
            return subscription;
        }

        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
