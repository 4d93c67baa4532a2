// Stand-in for Windows.Foundation.IAsyncAction (Windows Runtime).
namespace Windows.Foundation
{
    public interface IAsyncAction : IAsyncInfo
    {
        AsyncActionCompletedHandler Completed { get; set; }
        void GetResults();
    }
}
