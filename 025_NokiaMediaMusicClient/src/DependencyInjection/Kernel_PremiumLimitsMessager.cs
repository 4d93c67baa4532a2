/*
 * Returns an IPremiumLimitsMessager built from the user entitlements, message box, analytics,
 * dispatcher and navigation model singletons.
 */
using Nokia.Media.MusicClient.Models.Premium;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_PremiumLimitsMessager
    {
        private static IPremiumLimitsMessager _PremiumLimitsMessager;

        public static IPremiumLimitsMessager Get(int depth = 0)
        {

            // There is no null check or lock here. Every Get constructs a new
            // PremiumLimitsMessager and overwrites the field, so a value given to Rebind is
            // replaced on the next Get.
            var premiumLimitsMessager = new PremiumLimitsMessager(Kernel_UserEntitlements.Get(depth + 1), Kernel_MessageBox.Get(depth + 1), Kernel_MusicClientAnalytics.Get(depth + 1), Kernel_ApplicationDispatcherService.Get(depth + 1), Kernel_NavigationModel.Get(depth + 1));
            _PremiumLimitsMessager = premiumLimitsMessager;
            return _PremiumLimitsMessager;
        }

        public static void Clear()
        {
            _PremiumLimitsMessager = null;
        }
        public static void Rebind(IPremiumLimitsMessager value)
        {
            _PremiumLimitsMessager = value;
        }
    }
}
#pragma warning restore 419
