// Stand-in for Cirrious.MvvmCross.Views.IMvxView (MvvmCross).
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Views
{
    public interface IMvxView
    {
        IMvxViewModel ViewModel { get; set; }
    }
}
