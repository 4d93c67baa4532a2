/*
 * Drives the upsell subscription screen, adding resume handling on top of the shared subscription
 * view model. Each time the screen resumes, it reloads the user config and then tells bindings
 * that every property may have changed, before running the base resume with the same navigation
 * flag.
 */
namespace GarvaTo.ViewModels.Payments
{
    using System;
    // ReSharper disable once RedundantUsingDirective
    using System.Threading.Tasks;
    using Commands;
    using Features;
    using Features.Account.Subscriptions;
    using Features.ClientSpecific;
    using Features.Environment;
    using Features.UserHistory.Schema;
    using Features.Utilities.Logging;
    using Newtonsoft.Json.Linq;
    using ViewModels;

    public class UpsellViewModel : SubscriptionBaseViewModel
    {
        public UpsellViewModel(ISubscriptionPurchaseModel subscriptionPurchaseModel, IClientDetails clientDetails, IUserConfig userConfig, ISubscriptionFreeTrial subscriptionFreeTrial, ISubscriptions subscriptions, Features.Account.IAccount account, IClientSettings clientSettings)
            : base(subscriptionPurchaseModel, clientDetails, userConfig, subscriptionFreeTrial, subscriptions, account, clientSettings)
        {
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            //Always refresh user config before the screen is shown again
            await UserConfig.LoadConfigAsync();
            // Raised after the reload so bindings read their values from the fresh config.
            RaiseAllPropertiesChanged();
            // Base resume runs last, so it sees the reloaded config and the refreshed bindings.
            await base.ResumeHookAsync(suppressNavigation);
        }

    }
}
