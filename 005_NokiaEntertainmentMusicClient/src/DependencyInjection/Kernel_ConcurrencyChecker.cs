/*
 * Creates the shared ConcurrencyChecker the first time it is asked for. It then fills eight
 * properties from their kernels, from account and entitlements through network information and
 * visibility.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Premium;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_ConcurrencyChecker
    {
        private static IConcurrencyChecker _ConcurrencyChecker;

        internal static IConcurrencyChecker Get()
        {
            if (_ConcurrencyChecker != null)
            {
                return _ConcurrencyChecker;
            }

            var newConcurrencyChecker = new ConcurrencyChecker();

            // The checker is stored before it is wired. If resolving any dependency leads back to
            // this Get, that chain receives this partly wired instance and no second checker is
            // built.
            _ConcurrencyChecker = newConcurrencyChecker;
            
            // The properties are assigned in the order listed. Until the last assignment has run,
            // the cached checker still has some of them null.
            newConcurrencyChecker.Account = Kernel_Account.Get();
            newConcurrencyChecker.UserEntitlements = Kernel_UserEntitlements.Get();
            newConcurrencyChecker.UserConcurrency = Kernel_UserConcurrency.Get();
            newConcurrencyChecker.MusicClient = Kernel_MusicClient.Get();
            newConcurrencyChecker.MessageDialog = Kernel_MessageDialog.Get();
            newConcurrencyChecker.MusicAnalytics = Kernel_MusicAnalytics.Get();
            newConcurrencyChecker.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get();
            newConcurrencyChecker.VisibilityModel = Kernel_VisibilityModel.Get();


            return _ConcurrencyChecker;
        }
        
        internal static void Clear()
        {
            _ConcurrencyChecker = null;
        }

        internal static void Rebind(IConcurrencyChecker value)
        {
            _ConcurrencyChecker = value;
        }


    }
}
