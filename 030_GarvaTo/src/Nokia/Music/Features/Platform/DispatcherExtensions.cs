using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Platform
{
    /// <summary>
    /// Lets an app that has the platform dispatcher hand it to feature classes that take the
    /// feature layer's dispatcher contract (the tablet app's dispatcher to LyricsModel, the update
    /// engine and the mix playlist provider).
    /// </summary>
    public static class DispatcherExtensions
    {
        public static Features.IDispatcher AsFeatureDispatcher(this IDispatcher dispatcher)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            return new PlatformDispatcherAdapter(dispatcher);
        }

        private sealed class PlatformDispatcherAdapter : Features.IDispatcher
        {
            private readonly IDispatcher _dispatcher;

            public PlatformDispatcherAdapter(IDispatcher dispatcher)
            {
                _dispatcher = dispatcher;
            }

            public void ToBackground(Task task)
            {
                _dispatcher.ToBackground(() => task);
            }

            public void ToBackground(Func<Task> task)
            {
                _dispatcher.ToBackground(task);
            }

            public void ToUi(Action action)
            {
                _dispatcher.ToUi(action);
            }

            public Task ToUiAsync(Action action)
            {
                return _dispatcher.ToUi(action);
            }

            public void ToUi(Func<Task> task)
            {
                _dispatcher.ToUi(async () => await task());
            }

            public void ToUiLazy(Action action)
            {
                _dispatcher.ToUiLazy(action);
            }

            public Task ToUiLazyAsync(Action action)
            {
                return _dispatcher.ToUiLazy(action);
            }

            public void ToUiLazy(Func<Task> action)
            {
                _dispatcher.ToUiLazy(async () => await action());
            }

            public Task ToUiLazyAsync(Func<Task> action)
            {
                var completion = new TaskCompletionSource<bool>();
                _dispatcher.ToUiLazy(async () =>
                {
                    try
                    {
                        await action();
                        completion.TrySetResult(true);
                    }
                    catch (Exception e)
                    {
                        completion.TrySetException(e);
                    }
                });
                return completion.Task;
            }

            public void Wrap(Func<Task> task)
            {
                _dispatcher.ToBackground(task);
            }

            public void Wrap(Task task)
            {
                _dispatcher.ToBackground(() => task);
            }
        }
    }
}
