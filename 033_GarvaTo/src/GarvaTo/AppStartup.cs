using GarvaTo.Features.Startup;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Navigation;
using GarvaTo.Features.Player;
using GarvaTo.Features;
using GarvaTo.Features.Protocol;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Extensions;
using Cirrious.CrossCore.Converters;
using System;
namespace GarvaTo
{
	/// <summary>
	/// MvvmCross app start entry point; it shows the startup view model, or follows the link the
	/// app was opened with.
	/// </summary>
	public class AppStartup : MvxNavigatingObject, IMvxAppStart
	{
		private readonly IAppInitialisation _appInitialisation;

		public const string DeepLink = "deepLink";

		public const string PasswordResetPath = "/passwordreset";

		public const string UnsubscribePath = "/unsubscribe";

		private readonly IDeepLinkNavigation _deepLinkHandler;

		private readonly IPlayer _player;

		private readonly IApplicationSettings _applicationSettings;

		private readonly IUrlDecoder _decoder;

		private readonly IClientDetails _details;

		public AppStartup(IAppInitialisation appInitialisation, IDeepLinkNavigation deepLinkHandler, IPlayer player, IApplicationSettings applicationSettings, IUrlDecoder decoder, IClientDetails details)
		{
			this._appInitialisation = appInitialisation;
			this._deepLinkHandler = deepLinkHandler;
			this._player = player;
			this._applicationSettings = applicationSettings;
			this._decoder = decoder;
			this._details = details;
		}

		/// <summary>
		/// async void with no await, so the call completes synchronously and nothing is returned
		/// for a caller to observe.
		/// </summary>
		public async void Start(object hint = null)
		{
			// The hint is the link the app was opened with ("" for a plain launch). Password-reset,
			// unsubscribe and social links go to the browser; any other link is followed by the
			// deep-link navigation (which signs in first where the link needs it); without one the
			// start-up page shows.
			var link = hint as string;
			Uri uri;
			if (!string.IsNullOrEmpty(link) && Uri.TryCreate(link, UriKind.Absolute, out uri))
			{
				var decodedUri = await this._decoder.DecodeUri(uri);
				if (decodedUri != null && this.ShouldRedirectToExternalBrowser(decodedUri))
				{
					Cirrious.CrossCore.Mvx.Resolve<IExternalNavigation>().RedirectToBrowser(decodedUri.AbsoluteUri);
				}
				else
				{
					// The app is initialised first (device details, cache folder, client
					// configuration), as a plain launch does on its start-up page.
					await this._appInitialisation.StartAsync();
					var shown = await this._deepLinkHandler.HandleUriAsync(uri);
					if (shown != typeof(ViewModels.AppStartupViewModel))
					{
						// The start-up page runs the work after start (analytics, error logs, push) itself;
						// a link that opens another page starts it here.
						await this._appInitialisation.DoDelayedInitialisationAsync();
					}

					return;
				}
			}

			ShowViewModel<ViewModels.AppStartupViewModel>(null, null, null);
		}

		/// <summary>
		/// True when the URI path contains either reset or unsubscribe path, or the host contains
		/// either social network name; matching is by substring.
		/// </summary>
		private bool ShouldRedirectToExternalBrowser(Uri decodedUri)
		{
			return decodedUri.PathContains("/passwordreset") || decodedUri.PathContains("/unsubscribe") || decodedUri.HostContains("facebook") || decodedUri.HostContains("twitter");
		}
	}
}
