using System.Threading.Tasks;
using GarvaTo.Features;

namespace GarvaTo.ViewModels.Payments
{
    ///<summary>
    ///Failed Purchase of Offering Page
    ///</summary>
    public class PurchaseFailedViewModel : BaseViewModel
    {
        private readonly IUserConfig _userConfig;

        public PurchaseFailedViewModel(IUserConfig userConfig)
        {
            _userConfig = userConfig;
        }

        /// <summary>
        /// Refresh the user configuration before resuming
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Reloads settings before the base resume so a failed purchase leaves no stale
            // subscription state on screen.
            await _userConfig.LoadConfigAsync(false);

            await base.ResumeHookAsync(suppressNavigation);
        }
    }
}
