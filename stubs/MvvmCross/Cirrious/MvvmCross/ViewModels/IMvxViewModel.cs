// Stand-in for Cirrious.MvvmCross.ViewModels.IMvxViewModel (MvvmCross): the view-model life cycle.
namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxViewModel
    {
        MvxRequestedBy RequestedBy { get; set; }

        void Init(IMvxBundle parameters);

        void ReloadState(IMvxBundle state);

        void Start();

        void SaveState(IMvxBundle state);
    }
}
