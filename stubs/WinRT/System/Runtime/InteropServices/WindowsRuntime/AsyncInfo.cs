// Stand-in for System.Runtime.InteropServices.WindowsRuntime.AsyncInfo (the .NET for Windows Runtime helper).
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class AsyncInfo
    {
        public static IAsyncAction Run(Func<CancellationToken, Task> taskProvider)
        {
            return new TaskAsyncAction(taskProvider);
        }

        public static IAsyncActionWithProgress<TProgress> Run<TProgress>(Func<CancellationToken, IProgress<TProgress>, Task> taskProvider)
        {
            return new TaskAsyncActionWithProgress<TProgress>(taskProvider);
        }

        public static IAsyncOperation<TResult> Run<TResult>(Func<CancellationToken, Task<TResult>> taskProvider)
        {
            return new TaskAsyncOperation<TResult>(taskProvider);
        }

        public static IAsyncOperationWithProgress<TResult, TProgress> Run<TResult, TProgress>(Func<CancellationToken, IProgress<TProgress>, Task<TResult>> taskProvider)
        {
            return new TaskAsyncOperationWithProgress<TResult, TProgress>(taskProvider);
        }
    }
}
