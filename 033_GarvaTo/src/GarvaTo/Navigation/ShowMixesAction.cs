/*
 * Deep-link action that shows the genres view model. When ShowViewModel reports failure, Invoke
 * throws InvalidOperationException directly instead of returning a faulted task. Validation always
 * returns true, so it accepts any parameters.
 */
using System;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Protocol;
using GarvaTo.ViewModels.Radio;
using System.Diagnostics.CodeAnalysis;

namespace GarvaTo.Navigation
{
    [ExcludeFromCodeCoverage]
    public class ShowMixesAction : MvxNavigatingObject, IDeepLinkAction
    {
        public Task Invoke(INavigationParameters parameters)
        {
            // Navigate to the Genre page.
            if (!ShowViewModel<GenresViewModel>())
            {
                throw new InvalidOperationException("Navigation failed.");
            }

            // Complete the task
            return TaskUtility.NoOperation();
        }


        public Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            return Task.FromResult(true);
        }
    }
}
