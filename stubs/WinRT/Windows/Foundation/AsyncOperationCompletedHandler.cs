// Stand-in for Windows.Foundation.AsyncOperationCompletedHandler<TResult> (Windows Runtime).
namespace Windows.Foundation
{
    public delegate void AsyncOperationCompletedHandler<TResult>(IAsyncOperation<TResult> asyncInfo, AsyncStatus asyncStatus);
}
