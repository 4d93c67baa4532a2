// Stand-in for Cirrious.MvvmCross.Plugins.Messenger.MvxReference (MvvmCross): how a subscription holds its action.
namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public enum MvxReference
    {
        Weak,
        Strong,
    }
}
