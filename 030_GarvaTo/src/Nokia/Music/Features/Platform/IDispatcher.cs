/*
 * Declares how work moves to the UI thread, eagerly or lazily, or to the background.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Platform
{
    public interface IDispatcher
    {
        event DispatchTick Tick;
        Task ToUi(Action action);
        Task ToUiLazy(Action action);
        void ToBackground(Func<Task> action);
    }
}
