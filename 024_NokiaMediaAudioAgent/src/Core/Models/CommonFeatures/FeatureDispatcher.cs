using System;
using System.Threading.Tasks;

namespace Nokia.Media.AudioAgent.Core.Models.CommonFeatures
{
    /// <summary>
    /// Hands the feature layer's dispatcher calls (Nokia.Music.Features.IDispatcher) on to the phone's dispatcher
    /// (the app's UI dispatcher, or the agent's thread pool one).
    /// </summary>
    public sealed class FeatureDispatcher : Nokia.Music.Features.IDispatcher
    {
        private readonly Nokia.Music.Features.Platform.IDispatcher _dispatcher;

        public FeatureDispatcher(Nokia.Music.Features.Platform.IDispatcher dispatcher)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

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
            _dispatcher.ToUi(() => task());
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
            _dispatcher.ToUiLazy(() => action());
        }

        public Task ToUiLazyAsync(Func<Task> action)
        {
            var done = new TaskCompletionSource<bool>();
            _dispatcher.ToUiLazy(async () =>
            {
                try
                {
                    await action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }

        public void Wrap(Func<Task> task)
        {
            Wrap(task());
        }

        public void Wrap(Task task)
        {
            if (!task.IsCompleted)
            {
                task.Wait();
            }
        }
    }
}
