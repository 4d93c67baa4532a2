// Stand-in for Windows.Foundation.AsyncOperationWithProgressCompletedHandler<TResult, TProgress> (Windows Runtime).
namespace Windows.Foundation
{
    public delegate void AsyncOperationWithProgressCompletedHandler<TResult, TProgress>(IAsyncOperationWithProgress<TResult, TProgress> asyncInfo, AsyncStatus asyncStatus);
}
