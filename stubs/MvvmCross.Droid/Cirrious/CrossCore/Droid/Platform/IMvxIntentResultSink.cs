// Stand-in for Cirrious.CrossCore.Droid.Platform.IMvxIntentResultSink (MvvmCross): activities report results to it.
namespace Cirrious.CrossCore.Droid.Platform
{
    public interface IMvxIntentResultSink
    {
        void OnResult(MvxIntentResultEventArgs result);
    }
}
