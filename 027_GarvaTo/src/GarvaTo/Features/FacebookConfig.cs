/*
 * Reports whether the user is logged in to Facebook. It switches the Facebook SDK between login
 * and advertising credentials by overwriting the SDK's global application id and client token.
 */
using Xamarin.Facebook;

namespace GarvaTo.Features
{
  public class FacebookConfig : IFacebookConfig
  {
    public bool IsLoggedIn
    {
      get
      {
        // Logged in only once the SDK is initialized and a current access token exists.
        return FacebookSdk.IsInitialized && AccessToken.CurrentAccessToken != null;
      }
    }

    public void ConfigureFacebookSdkWithLoginCredentials()
    {
      FacebookSdk.ApplicationId = "YOUR_FACEBOOK_LOGIN_APP_ID";
      FacebookSdk.ClientToken = "YOUR_FACEBOOK_LOGIN_CLIENT_TOKEN";
    }

    public void ConfigureFacebookSdkWithAdvertisingCredentials()
    {
      FacebookSdk.ApplicationId = "YOUR_FACEBOOK_ADVERTISING_APP_ID";
      FacebookSdk.ClientToken = "YOUR_FACEBOOK_ADVERTISING_CLIENT_TOKEN";
    }
  }
}
