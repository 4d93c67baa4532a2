using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Protocol;
using Nokia.Music.ViewModels;
using Nokia.Music.Features.Types.Dialog;

#if WINDOWS_PHONE
#endif


namespace Nokia.Music.Navigation
{
    public class NavigateHome : MvxNavigatingObject, IDeepLinkAction
    {
        public Task Invoke(INavigationParameters parameters)
        {
            ShowViewModel<MainContainerViewModel>();

            return TaskUtility.NoOperation();
        }

        public Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            return Task.FromResult(true);
        }
    }
}
