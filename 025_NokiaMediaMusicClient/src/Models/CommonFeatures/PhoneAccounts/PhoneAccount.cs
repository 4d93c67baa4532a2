using Nokia.Media.AudioAgent.Core.Models.CommonFeatures;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Anon;
using Nokia.Music.Features.Account.SignInStates.Builder;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Features.Environment;
using Nokia.Music.Private;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.FTU;
using PlatformDevice = Nokia.Music.Features.Platform.IDevice;
using PlatformDispatcher = Nokia.Music.Features.Platform.IDispatcher;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.PhoneAccounts
{
    /// <summary>
    /// Builds the feature layer's account for the phone app: anonymous use with the music service by default, single
    /// sign-on (the sign-in manager) when the user signs in, subscriptions cached offline.
    /// </summary>
    public static class PhoneAccount
    {
        public static IAccount Create(
            PlatformDispatcher dispatcher,
            IMusicClientFactory musicClientFactory,
            ISerialiser serialiser,
            IClientAccountProxy clientAccountProxy,
            string territory,
            PlatformDevice device,
            IUserSubscriptionsOfflineCache offlineCache)
        {
            // The account is first read while the sign-in manager is wired, which can be inside the factory's own wiring,
            // before the factory is handed its auth header provider (that sign-in manager): the account's client signs with it.
            var apiFactory = musicClientFactory as MusicApiFactory;
            if (apiFactory != null)
            {
                apiFactory.AuthHeaderDataProvider = Kernel_AuthHeaderDataProvider.Get(0);
            }

            var musicClient = musicClientFactory.Create();
            var userSubscriptions = new UserSubscriptions(new FeatureDispatcher(dispatcher), musicClient, offlineCache);
            var clientSettings = new PhoneAccountClientSettings(territory, Kernel_NokiaAccountSettings.Get(0));
            var accountInfo = new Nokia.Music.Features.Environment.AccountInfo(new PhoneAnonAuthenticationHasher(clientSettings));
            var deviceDetails = new PhoneDeviceDetails(device, Kernel_DeviceIdentifiers.Get(0), new CommonDeviceNetworkInformation());

            // Anonymous use is allowed and signing in is single sign-on.
            var storeConfiguration = new CurrentStoreConfiguration(serialiser);
            storeConfiguration.SetSignInExperience(SigninExperienceEnum.Sso);

            var builder = new SignInStateBuilder(
                musicClient,
                new AnonAccountModel(musicClient, serialiser),
                new ClientProxyAuthenticationEngine(clientAccountProxy),
                userSubscriptions,
                deviceDetails,
                storeConfiguration,
                new PhoneUserConfig(Kernel_StoreSettings.Get(0), Kernel_ChangeApplicationCulture.Get(0)));
            return new Nokia.Music.Features.Account.Account(builder, userSubscriptions, clientSettings, accountInfo);
        }
    }
}
