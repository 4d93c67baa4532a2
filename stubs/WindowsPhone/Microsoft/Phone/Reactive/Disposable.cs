// Stand-in for Microsoft.Phone.Reactive.Disposable (the phone's Reactive Extensions).
using System;
using System.Threading;

namespace Microsoft.Phone.Reactive
{
    public static class Disposable
    {
        public static readonly IDisposable Empty = Create(() => { });

        public static IDisposable Create(Action dispose)
        {
            return new ActionDisposable(dispose);
        }

        private sealed class ActionDisposable : IDisposable
        {
            private Action _dispose;

            public ActionDisposable(Action dispose)
            {
                _dispose = dispose;
            }

            public void Dispose()
            {
                var dispose = Interlocked.Exchange(ref _dispose, null);
                if (dispose != null)
                {
                    dispose();
                }
            }
        }
    }
}
