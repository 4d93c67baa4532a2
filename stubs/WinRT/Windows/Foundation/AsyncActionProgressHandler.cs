// Stand-in for Windows.Foundation.AsyncActionProgressHandler<TProgress> (Windows Runtime).
namespace Windows.Foundation
{
    public delegate void AsyncActionProgressHandler<TProgress>(IAsyncActionWithProgress<TProgress> asyncInfo, TProgress progressInfo);
}
