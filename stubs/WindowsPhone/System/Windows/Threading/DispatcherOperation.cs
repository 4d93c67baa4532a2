// Stand-in for Silverlight's System.Windows.Threading.DispatcherOperation.
namespace System.Windows.Threading
{
    public sealed class DispatcherOperation
    {
        internal DispatcherOperation(Delegate method, object[] args)
        {
            Method = method;
            Args = args;
        }

        internal Delegate Method { get; }

        internal object[] Args { get; }

        internal void Run()
        {
            if (Method is Action action) action();
            else Method.DynamicInvoke(Args);
        }
    }
}
