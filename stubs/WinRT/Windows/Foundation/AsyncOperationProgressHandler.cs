// Stand-in for Windows.Foundation.AsyncOperationProgressHandler<TResult, TProgress> (Windows Runtime).
namespace Windows.Foundation
{
    public delegate void AsyncOperationProgressHandler<TResult, TProgress>(IAsyncOperationWithProgress<TResult, TProgress> asyncInfo, TProgress progressInfo);
}
