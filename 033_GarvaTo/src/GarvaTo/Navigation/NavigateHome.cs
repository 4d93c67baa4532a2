/*
 * Deep-link action that shows the main container view model and returns a completed task without
 * waiting on navigation. It accepts any parameters, because validation always returns true.
 */
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.ViewModels;
using GarvaTo.Features.Protocol;
using System.Diagnostics.CodeAnalysis;

namespace GarvaTo.Navigation
{
    [ExcludeFromCodeCoverage]
    public class NavigateHome : MvxNavigatingObject, IDeepLinkAction
    {
        public Task Invoke(INavigationParameters parameters)
        {
            ShowViewModel<MainContainerViewModel>();
                // Complete the task

            return TaskUtility.NoOperation();
        }


        public Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            return Task.FromResult(true);
        }
    }
}
