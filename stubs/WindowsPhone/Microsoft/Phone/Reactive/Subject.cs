// Stand-in for Microsoft.Phone.Reactive.Subject<T> (the phone's Reactive Extensions): passes each value to the
// observers subscribed at that time.
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Reactive
{
    public class Subject<T> : ISubject<T>, IDisposable
    {
        private readonly List<IObserver<T>> _observers = new List<IObserver<T>>();
        private bool _stopped;
        private Exception _error;

        public void OnNext(T value)
        {
            foreach (var observer in Snapshot())
            {
                observer.OnNext(value);
            }
        }

        public void OnError(Exception error)
        {
            var observers = Snapshot();
            lock (_observers)
            {
                _stopped = true;
                _error = error;
                _observers.Clear();
            }

            foreach (var observer in observers)
            {
                observer.OnError(error);
            }
        }

        public void OnCompleted()
        {
            var observers = Snapshot();
            lock (_observers)
            {
                _stopped = true;
                _observers.Clear();
            }

            foreach (var observer in observers)
            {
                observer.OnCompleted();
            }
        }

        public virtual IDisposable Subscribe(IObserver<T> observer)
        {
            if (observer == null)
            {
                throw new ArgumentNullException("observer");
            }

            lock (_observers)
            {
                if (!_stopped)
                {
                    _observers.Add(observer);
                    return new Unsubscriber(this, observer);
                }
            }

            if (_error != null)
            {
                observer.OnError(_error);
            }
            else
            {
                observer.OnCompleted();
            }

            return new Unsubscriber(this, null);
        }

        public void Dispose()
        {
            lock (_observers)
            {
                _observers.Clear();
                _stopped = true;
            }
        }

        private List<IObserver<T>> Snapshot()
        {
            lock (_observers)
            {
                return new List<IObserver<T>>(_observers);
            }
        }

        private sealed class Unsubscriber : IDisposable
        {
            private readonly Subject<T> _subject;
            private IObserver<T> _observer;

            public Unsubscriber(Subject<T> subject, IObserver<T> observer)
            {
                _subject = subject;
                _observer = observer;
            }

            public void Dispose()
            {
                if (_observer != null)
                {
                    lock (_subject._observers)
                    {
                        _subject._observers.Remove(_observer);
                    }

                    _observer = null;
                }
            }
        }
    }
}
