// Stand-in for the phone Reactive Extensions' observer built from delegates (Microsoft.Phone.Reactive.AnonymousObserver<T>).
using System;

namespace Microsoft.Phone.Reactive
{
    public class AnonymousObserver<T> : IObserver<T>
    {
        private readonly Action<T> _onNext;
        private readonly Action<Exception> _onError;
        private readonly Action _onCompleted;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError = null, Action onCompleted = null)
        {
            _onNext = onNext;
            _onError = onError;
            _onCompleted = onCompleted;
        }

        public void OnNext(T value)
        {
            if (_onNext != null)
            {
                _onNext(value);
            }
        }

        public void OnError(Exception error)
        {
            if (_onError == null)
            {
                throw error;
            }

            _onError(error);
        }

        public void OnCompleted()
        {
            if (_onCompleted != null)
            {
                _onCompleted();
            }
        }
    }
}
