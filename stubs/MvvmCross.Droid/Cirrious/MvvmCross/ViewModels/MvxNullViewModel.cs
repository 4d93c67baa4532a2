// Stand-in for Cirrious.MvvmCross.ViewModels.MvxNullViewModel (MvvmCross): the view model of views that need none.
namespace Cirrious.MvvmCross.ViewModels
{
    public class MvxNullViewModel : MvxViewModel
    {
    }
}
