// Stand-in for java.util.concurrent.Future.
using Android.Runtime;

namespace Java.Util.Concurrent
{
    public interface IFuture : IJavaObject
    {
        bool Cancel(bool mayInterruptIfRunning);

        bool IsCancelled { get; }

        bool IsDone { get; }

        Java.Lang.Object Get();
    }
}
