using System.Threading.Tasks;
using GarvaTo.Features;
using GarvaTo.Features.Account;

namespace GarvaTo.ViewModels.Payments
{
    ///<summary>
    ///Successful Purchase of Offering Page
    ///</summary>
    public class PurchaseCompletedViewModel : BaseViewModel
    {
        private readonly IUserConfig _userConfig;

        /// <summary>
        /// The account argument is accepted but not kept.
        /// </summary>
        public PurchaseCompletedViewModel(IUserConfig userConfig, IAccount account)
        {
            _userConfig = userConfig;
        }

        /// <summary>
        /// Refresh the user configuration before resuming
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Reloads settings before the base resume runs, so anything the base step shows
            // already reflects the purchase.
            await _userConfig.LoadConfigAsync(false);

            await base.ResumeHookAsync(suppressNavigation);
        }
    }
}
