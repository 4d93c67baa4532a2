// Stand-in for Windows.System.Threading.WorkItemPriority (Windows Runtime).
namespace Windows.System.Threading
{
    public enum WorkItemPriority
    {
        Low = -1,
        Normal = 0,
        High = 1,
    }
}
