using System;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Features.Protocol;
using Nokia.Music.ViewModels;
using Nokia.Music.ViewModels.Radio;

#if WINDOWS_PHONE
#endif

namespace Nokia.Music.Navigation
{
    public class ShowMixesAction : MvxNavigatingObject, IDeepLinkAction
    {
        public Task Invoke(INavigationParameters parameters)
        {
            if (!ShowViewModel<MixesContainerViewModel>())
            {
                throw new InvalidOperationException("Navigation failed.");
            }

            return TaskUtility.NoOperation();
        }

        public Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            return Task.FromResult(true);
        }
    }
}
