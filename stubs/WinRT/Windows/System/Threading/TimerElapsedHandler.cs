// Stand-in for Windows.System.Threading.TimerElapsedHandler (Windows Runtime).
namespace Windows.System.Threading
{
    public delegate void TimerElapsedHandler(ThreadPoolTimer timer);
}
