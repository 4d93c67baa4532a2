// Stand-in for Windows.System.Threading.WorkItemHandler (Windows Runtime).
using Windows.Foundation;

namespace Windows.System.Threading
{
    public delegate void WorkItemHandler(IAsyncAction operation);
}
