/*
 * Bridges the application dispatcher service to the music features' IDispatcher. It relays the
 * service's Tick event and forwards work to the service's thread-pool, UI and lazy UI dispatch
 * methods.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Platform;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    public class DispatcherAdapter : IDispatcher
    {
        private readonly IApplicationDispatcherService _disp;

        public DispatcherAdapter(IApplicationDispatcherService disp)
        {
            _disp = disp;
            // From here on, each service tick raises this adapter's Tick for whoever is
            // subscribed.
            _disp.Tick += DispOnTick;
        }

        ~DispatcherAdapter()
        {
            _disp.Tick -= DispOnTick;
        }

        private void DispOnTick(object sender, EventArgs eventArgs)
        {
            if (Tick != null)
            {
                Tick();
            }
        }

        public event DispatchTick Tick;

        #region IDispatcher Members

        public void ToBackground(Func<Task> action)
        {
            // The Task returned by action is not awaited or observed.
            _disp.ThreadPoolDispatch(() => action());
        }

        public Task ToUi(Action action)
        {
            _disp.UiDispatch(action);
            // The returned task is already complete and does not wait for the action to run on the
            // UI thread.
            return NoOperation();
        }

        public Task ToUiLazy(Action action)
        {
            // The task completes once UiLazyDispatch returns on a worker thread.
            return Task.Factory.StartNew(() => _disp.UiLazyDispatch(action));
        }

        private Task NoOperation()
        {
            return Task.FromResult<object>(null);
        }

        #endregion
    }
}
