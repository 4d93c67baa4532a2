// Stand-in for Cirrious.MvvmCross.Binding.MvxBindingMode (MvvmCross).
namespace Cirrious.MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource,
    }
}
