// Stand-in for java.util.concurrent.RejectedExecutionException.
namespace Java.Util.Concurrent
{
    public class RejectedExecutionException : Java.Lang.RuntimeException
    {
        public RejectedExecutionException(string message)
            : base(message)
        {
        }
    }
}
