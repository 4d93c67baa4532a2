/*
 * Moves work onto a background task or the UI thread, with immediate and lazy UI variants and Wrap
 * overloads for tasks. The Async forms return a task that callers can await.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features
{
    public interface IDispatcher
    {
        void ToBackground(Task task);
        void ToBackground(Func<Task> task);

        void ToUi(Action action);
        Task ToUiAsync(Action action);

        void ToUi(Func<Task> task);

        void ToUiLazy(Action action);
        Task ToUiLazyAsync(Action action);

        void ToUiLazy(Func<Task> action);

        Task ToUiLazyAsync(Func<Task> action);

        void Wrap(Func<Task> task);

        void Wrap(Task task);
    }
}
