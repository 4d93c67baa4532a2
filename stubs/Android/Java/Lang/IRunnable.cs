// Stand-in for java.lang.Runnable as bound by Xamarin.Android.
using Android.Runtime;

namespace Java.Lang
{
    public interface IRunnable : IJavaObject
    {
        void Run();
    }
}
