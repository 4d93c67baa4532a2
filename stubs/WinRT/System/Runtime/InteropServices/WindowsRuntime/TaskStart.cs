// Stand-in helper for the Windows Runtime's async adapters: starts the caller's work and turns a
// synchronous throw into a faulted task, as the Windows Runtime reports it through the operation.
using System.Threading.Tasks;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    internal static class TaskStart
    {
        public static Task Run(Func<Task> start)
        {
            try
            {
                return start() ?? Task.CompletedTask;
            }
            catch (OperationCanceledException)
            {
                return Task.FromCanceled(new System.Threading.CancellationToken(true));
            }
            catch (Exception ex)
            {
                return Task.FromException(ex);
            }
        }

        public static Task<T> Run<T>(Func<Task<T>> start)
        {
            try
            {
                return start() ?? Task.FromResult(default(T));
            }
            catch (OperationCanceledException)
            {
                return Task.FromCanceled<T>(new System.Threading.CancellationToken(true));
            }
            catch (Exception ex)
            {
                return Task.FromException<T>(ex);
            }
        }
    }
}
