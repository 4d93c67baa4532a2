// Stand-in for Windows.Foundation.AsyncActionWithProgressCompletedHandler<TProgress> (Windows Runtime).
namespace Windows.Foundation
{
    public delegate void AsyncActionWithProgressCompletedHandler<TProgress>(IAsyncActionWithProgress<TProgress> asyncInfo, AsyncStatus asyncStatus);
}
