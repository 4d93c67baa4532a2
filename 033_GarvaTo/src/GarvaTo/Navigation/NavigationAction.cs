using System;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Protocol;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Utilities;
using GarvaTo.ViewModels;

namespace GarvaTo.Navigation
{
    /// <summary>
    /// Navigates to a view model when executed. An example is OpenGenreViewModel, if a deep link called
    /// that, this is how <seealso cref="IDeepLinkActionProvider"/>'s would navigate to it.
    /// </summary>
    /// <typeparam name="T">The type of the ViewModel to show</typeparam>
    public class NavigationAction<T> : MvxNavigatingObject, IDeepLinkAction where T : BaseViewModel
    {
        /// <summary>
        /// Deep-link action that only opens the screen for T; the parameters are not read.
        /// </summary>
        public Task Invoke(INavigationParameters parameters)
        {
            // ShowViewModel reports false when the request could not be made, and this turns that
            // into a thrown error rather than a completed task.
            if (!ShowViewModel<T>())
            {
                throw new InvalidOperationException("Navigation failed.");
            }

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// By default all navigation actions are considered valid.
        /// </summary>
        public Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            // No lookup is needed before navigating, so the check always passes.
            return Task.FromResult<bool>(true);
        }
    }
}
