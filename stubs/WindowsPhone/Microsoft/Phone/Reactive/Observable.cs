// Stand-in for Microsoft.Phone.Reactive.Observable (the phone's Reactive Extensions): the query operators the app
// uses (FromEvent, Where, Select, Take).
using System;
using System.Threading;

namespace Microsoft.Phone.Reactive
{
    public static class Observable
    {
        public static IObservable<IEvent<TEventArgs>> FromEvent<TEventArgs>(
            Action<EventHandler<TEventArgs>> addHandler,
            Action<EventHandler<TEventArgs>> removeHandler)
            where TEventArgs : EventArgs
        {
            return new AnonymousObservable<IEvent<TEventArgs>>(observer =>
            {
                EventHandler<TEventArgs> handler = (sender, args) => observer.OnNext(new Event<TEventArgs>(sender, args));
                addHandler(handler);
                return Disposable.Create(() => removeHandler(handler));
            });
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new AnonymousObservable<T>(observer => source.Subscribe(new AnonymousObserver<T>(
                value =>
                {
                    if (predicate(value))
                    {
                        observer.OnNext(value);
                    }
                },
                observer.OnError,
                observer.OnCompleted)));
        }

        public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector)
        {
            return new AnonymousObservable<TResult>(observer => source.Subscribe(new AnonymousObserver<T>(
                value => observer.OnNext(selector(value)),
                observer.OnError,
                observer.OnCompleted)));
        }

        public static IObservable<T> Take<T>(this IObservable<T> source, int count)
        {
            return new AnonymousObservable<T>(observer =>
            {
                if (count <= 0)
                {
                    observer.OnCompleted();
                    return Disposable.Empty;
                }

                var remaining = count;
                IDisposable subscription = null;
                var finished = false;
                subscription = source.Subscribe(new AnonymousObserver<T>(
                    value =>
                    {
                        if (Interlocked.Decrement(ref remaining) < 0)
                        {
                            return;
                        }

                        observer.OnNext(value);
                        if (remaining == 0)
                        {
                            finished = true;
                            observer.OnCompleted();
                            if (subscription != null)
                            {
                                subscription.Dispose();
                            }
                        }
                    },
                    observer.OnError,
                    observer.OnCompleted));
                if (finished)
                {
                    subscription.Dispose();
                }

                return subscription;
            });
        }
    }
}
