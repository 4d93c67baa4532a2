/*
 * Schedules every action with Task.Factory.StartNew, so ToUi and ToUiLazy run work the same way
 * ToBackground does rather than on a particular UI thread, and ToBackground returns nothing to
 * await.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Platform;

namespace Nokia.Media.AudioAgent.Core.Models.CommonFeatures
{
    public class BackgroundDispatcher : IDispatcher
    {
        public event DispatchTick Tick;

        public void ToBackground(Func<Task> action)
        {
            Task.Factory.StartNew(() => action());
        }

        public Task ToUi(Action action)
        {
            return Task.Factory.StartNew(action);
        }

        public Task ToUiLazy(Action action)
        {
            return Task.Factory.StartNew(action);
        }
    }
}
