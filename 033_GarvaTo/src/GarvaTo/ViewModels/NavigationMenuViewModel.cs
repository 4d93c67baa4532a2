/*
 * Backs the navigation drawer with a list of drawer entries, the signed-in user's display name,
 * profile image and login provider, and one command per destination. The constructor fills the
 * entries through UpdateNavigationItems and copies the profile values from IUserConfig once, so
 * they change later only if the properties are set again. Each destination command closes this
 * view model and then shows its target. The account command instead opens a web page whose query
 * string is built from client settings, the analytics session and device details.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Database;
using GarvaTo.Features.Environment;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Collections;
using Nokia.Music.Types;
using GarvaTo.ViewModels.Home;
using GarvaTo.ViewModels.Library;
using GarvaTo.ViewModels.Playlists;
using GarvaTo.ViewModels.Radio;
using GarvaTo.ViewModels.Settings;

namespace GarvaTo.ViewModels
{
	public class NavigationMenuViewModel : BaseViewModel
	{
		private readonly IUserConfig _userConfig;
		/// <summary>
		/// Backing field for UserName; the constructor may store the profile name here instead of
		/// an e-mail address.
		/// </summary>
		private string _userEmail;
		private Uri _profileImage;
		private string _loginProvider;
		private IMvxWebBrowserTask _webBrowserTask;
		private IAnalyticsProperties _analyticsProperties;
		private IClientDetails _clientDetails;
		private IClientSettings _clientSettings;

		/// <summary>
		/// Bound list of drawer entries; UpdateNavigationItems swaps in a whole new set with
		/// ReplaceWith rather than editing single items.
		/// </summary>
		public OptimisedObservableCollection<NavigationDrawerItem> NavigationItems { get; private set; }

		/// <summary>
		/// Text shown for the user in the drawer; set through SetProperty so bound views are
		/// notified of changes.
		/// </summary>
		public string UserName
		{
			get
			{
				return _userEmail;
			}

			set
			{
                SetProperty(ref _userEmail, value);
			}
		}

		public string LoginProvider
		{
			get
			{
				return _loginProvider;
			}

			set
			{

                SetProperty(ref _loginProvider, value);
			}
		}

		public Uri ProfileImage
		{
			get
			{
				return _profileImage;
			}

			set
			{
                SetProperty(ref _profileImage, value);
			}
		}

		public NavigationMenuViewModel(IUserConfig userConfig, IMvxWebBrowserTask webBrowserTask, IAnalyticsProperties analyticsProperties, IClientDetails clientDetails, IClientSettings clientSettings)
		{
			_userConfig = userConfig;
			_webBrowserTask = webBrowserTask;
			_analyticsProperties = analyticsProperties;
			_clientDetails = clientDetails;
			_clientSettings = clientSettings;

			// define items that will appear on navigation list
			NavigationItems = new OptimisedObservableCollection<NavigationDrawerItem>();
			// The collection gets this view model's dispatcher before UpdateNavigationItems first
			// fills it.
			NavigationItems.SetDispatcher(Dispatcher);

			// add the list of menu items as appropriate
			UpdateNavigationItems();
			
			// update data from user config
			UserName = _userConfig.Profile == null ? null : _userConfig.Profile.EmailAddress ?? _userConfig.Profile.Name;
			// Image and provider are read the same way, falling back to null when there is no
			// profile.
			ProfileImage = _userConfig.Profile != null ? _userConfig.Profile.Image : null;
			LoginProvider = _userConfig.Profile != null ? _userConfig.Profile.Provider : null;
		}

		#region Commands

		/// <summary>
		/// Each read of this property builds a new Command; running it closes the drawer first and
		/// then shows the home screen, the same pattern the other destination commands below
		/// follow.
		/// </summary>
		public IMusicCommand HomeNavigateCommand
		{
			get { return new Command(() => 
				{
					Close(this);
					ShowViewModel<HomescreenViewModel>();
				});
			}
		}

		public IMusicCommand GenresNavigateCommand
		{
			get { return new Command(() => 
				{
					Close(this);
					ShowViewModel<GenresViewModel>();
				});
			}
		}

		public IMusicCommand ThemesNavigateCommand
		{
			get { return new Command(() => 
				{
					Close(this);
					ShowViewModel<ThemesViewModel>();
				});
			}
		}

		public IMusicCommand OfflineNavigateCommand
		{
			get { return new Command(() => 
				{
					Close(this);
					ShowViewModel<LibraryContainerViewModel>();
				});
			}
		}

		public IMusicCommand SettingsNavigateCommand
		{
			get 
            { 
                return new Command(() =>
				{
					Close(this);
					ShowViewModel<SettingsViewModel>();
				});
			}
		}

		public IMusicCommand CreateNavigateCommand
		{
			get
			{
				return new Command(() => 
				{
					Close(this);
					ShowViewModel<CreateAMixHomeViewModel>();
				});
			}
		}

		public IMusicCommand PlaylistsNavigateCommand
		{
			get
			{
				return new Command(() =>
				{
					Close(this);
					ShowViewModel<PlaylistsHomeViewModel>();
				});
			}
		}

		/// <summary>
		/// Unlike the other commands, this one opens an external web page instead of showing a view
		/// model, after closing the drawer.
		/// </summary>
		public IMusicCommand MyAccountNavigateCommand
		{
			get
			{
				return new Command(() =>
				{
					Close(this);
			
					// The button press is registered with the analytics collector before the page
					// is opened.
					NavigationAnalyticsCollector.RegisterControl(NavigationControl.MyAccountButton);
					// Query values are, in order, the consumer key, the analytics session id, the
					// country code, the device identifier and the platform, each inserted as given
					// by string.Format.
					string MyAccountURL = string.Format("https://sapi.player.example/1.x/redirects/profilemanager?client_id={0}&sessionid={1}&territory={2}&deviceid={3}&platform={4}",
						_clientSettings.ConsumerKey,
						_analyticsProperties.SessionId,
						_clientSettings.CountryCode,
						DeviceDetails.DeviceIdentifier,
						_clientDetails.Platform);
					
					_webBrowserTask.ShowWebPage(MyAccountURL);	
				});
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Picks one of two fixed entry lists by OnDemandLimit.IsUnlimitedOnDemandAllowed; it is
		/// only called from the constructor, so the list reflects the flag at that moment. Each
		/// entry pairs a target view model type with the matching command from above, plus its
		/// icon, labels and analytics control.
		/// </summary>
		private void UpdateNavigationItems()
		{
			if (OnDemandLimit.IsUnlimitedOnDemandAllowed)
			{
				// Seven entries: the Playlists entry sits between Offline and Settings and appears
				// only in this branch.
				NavigationItems.ReplaceWith(new []
				{
					new NavigationDrawerItem(NavigationDrawerIcon.Home, Strings.Translation.C_NavigationMenuItemHome, null, typeof(HomescreenViewModel), HomeNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.HomeScreenButton), 
					new NavigationDrawerItem(NavigationDrawerIcon.Genres, Strings.Translation.C_MixGenresView, Strings.Translation.C_MixGenresView, typeof(GenresViewModel), GenresNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.GenreCategoryButton),
					new NavigationDrawerItem(NavigationDrawerIcon.Themes, Strings.Translation.C_MixesCategoriesView, Strings.Translation.C_MixesCategoriesView, typeof(ThemesViewModel), ThemesNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.ThemeMixButton), 
					new NavigationDrawerItem(NavigationDrawerIcon.Create, Strings.Translation.C_HomeViewArtistMix, Strings.Translation.C_HomeViewArtistMix, typeof(CreateAMixHomeViewModel), CreateNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.ArtistMixButton), 
					new NavigationDrawerItem(NavigationDrawerIcon.Offline, Strings.Translation.C_HomeViewOfflineMixes, Strings.Translation.C_HomeViewOfflineMixes, typeof(LibraryContainerViewModel), OfflineNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.OfflineMixesButton),
					new NavigationDrawerItem(NavigationDrawerIcon.Playlists, Strings.Translation.C_CreateTabPlaylist, Strings.Translation.C_CreateTabPlaylist, typeof(PlaylistsHomeViewModel), PlaylistsNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.CreateMenu_PlaylistButton),
					new NavigationDrawerItem(NavigationDrawerIcon.None, Strings.Translation.C_Settingsbutton, Strings.Translation.C_Settingsbutton, typeof(SettingsViewModel), SettingsNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.SettingsButton), 
				});
			}
			else
			{
				// Six entries, the same as above without Playlists.
				NavigationItems.ReplaceWith(new []
				{
					new NavigationDrawerItem(NavigationDrawerIcon.Home, Strings.Translation.C_NavigationMenuItemHome, null, typeof(HomescreenViewModel), HomeNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.HomeScreenButton), 
					new NavigationDrawerItem(NavigationDrawerIcon.Genres, Strings.Translation.C_MixGenresView, Strings.Translation.C_MixGenresView, typeof(GenresViewModel), GenresNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.GenreCategoryButton),
					new NavigationDrawerItem(NavigationDrawerIcon.Themes, Strings.Translation.C_MixesCategoriesView, Strings.Translation.C_MixesCategoriesView, typeof(ThemesViewModel), ThemesNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.ThemeMixButton), 
					new NavigationDrawerItem(NavigationDrawerIcon.Create, Strings.Translation.C_HomeViewArtistMix, Strings.Translation.C_HomeViewArtistMix, typeof(CreateAMixHomeViewModel), CreateNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.ArtistMixButton), 
					new NavigationDrawerItem(NavigationDrawerIcon.Offline, Strings.Translation.C_HomeViewOfflineMixes, Strings.Translation.C_HomeViewOfflineMixes, typeof(LibraryContainerViewModel), OfflineNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.OfflineMixesButton),
					new NavigationDrawerItem(NavigationDrawerIcon.None, Strings.Translation.C_Settingsbutton, Strings.Translation.C_Settingsbutton, typeof(SettingsViewModel), SettingsNavigateCommand, NavigationSubPage.DefaultControl, NavigationControl.SettingsButton), 
				});
			}
		}
		#endregion
	}
}
