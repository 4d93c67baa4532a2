// Stand-in for Windows.System.Threading.ThreadPool (Windows Runtime); hands on to .NET's thread pool.
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.System.Threading
{
    public static class ThreadPool
    {
        public static IAsyncAction RunAsync(WorkItemHandler handler)
        {
            return RunAsync(handler, WorkItemPriority.Normal);
        }

        public static IAsyncAction RunAsync(WorkItemHandler handler, WorkItemPriority priority)
        {
            IAsyncAction action = null;
            var started = new TaskCompletionSource<IAsyncAction>();
            action = AsyncInfo.Run(async token =>
            {
                var self = await started.Task;
                await Task.Run(() => handler(self), token);
            });
            started.SetResult(action);
            return action;
        }
    }
}
