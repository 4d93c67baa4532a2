/*
 * Facebook login state, plus SDK setup with login or advertising credentials.
 */
namespace GarvaTo.Features
{
    public interface IFacebookConfig
    {
        bool IsLoggedIn { get; }
        void ConfigureFacebookSdkWithLoginCredentials();
        void ConfigureFacebookSdkWithAdvertisingCredentials();
    }
}
