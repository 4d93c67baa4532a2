// Stand-in for Cirrious.CrossCore.Platform.IMvxBootstrapAction (MvvmCross): a start-up step the set-up runs.
namespace Cirrious.CrossCore.Platform
{
    public interface IMvxBootstrapAction
    {
        void Run();
    }
}
