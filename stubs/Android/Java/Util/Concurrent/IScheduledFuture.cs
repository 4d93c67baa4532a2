// Stand-in for java.util.concurrent.ScheduledFuture.
namespace Java.Util.Concurrent
{
    public interface IScheduledFuture : IFuture
    {
    }
}
