/*
 * Builds and caches one instance per view model type, each behind a static holder class whose Get,
 * Clear and Rebind share a single private static field. Get returns the stored instance when the
 * field is non-null. Otherwise it constructs the view model with the object from
 * Kernel_Dispatcher.Get(), stores it, fills its properties from other Kernel_*.Get() calls, and
 * ends with the same seven shared services for every type. Because the field is written before the
 * properties are set, a Get re-entered while a dependency is resolved returns the partly filled
 * instance instead of building a second one. Clear empties the field so the next Get builds
 * afresh, while Rebind stores a caller's instance that Get then hands out unchanged.
 */
using Nokia.Payments;
using Nokia.Entertainment.Music.Client.ViewModels.Payment;
using Nokia.Entertainment.Music.Client.ViewModels;
using Nokia.Entertainment.Music.Client.ViewModels.Thumbs;
using Nokia.Entertainment.Music.Client.ViewModels.Store;
using Nokia.Entertainment.Music.Client.ViewModels.FTU;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Entertainment.Music.Client.ViewModels.Downloads;
using Nokia.Entertainment.Music.Client.ViewModels.MyMusic;
using System.Runtime.CompilerServices;
using Nokia.Entertainment.Music.Client.ViewModels.Favourites;
using Nokia.Entertainment.Music.Client.ViewModels.Inbox;
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	/// <summary>
	/// Holds the process-wide PaymentViewModel; every caller of Get receives the same object until
	/// Clear or Rebind changes the field.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_PaymentViewModel
	{
		/// <summary>
		/// Null means nothing has been built yet, or Clear has run. The first Get fills it, and
		/// later calls return it.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Payment.PaymentViewModel _PaymentViewModel;
		/// <summary>
		/// Returns the cached view model, building it on first use. For example, the first call
		/// finds the field null, constructs the view model, stores it, assigns eight properties and
		/// returns it. A second call returns at the null check without calling any Kernel_* holder.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Payment.PaymentViewModel Get()
		{
			try
			{
				// Any non-null value is returned as is, including one stored by Rebind, and no
				// property assignment runs for it.
				if (_PaymentViewModel != null)
				{
					return _PaymentViewModel;
				}
				// The dispatcher is the only constructor argument. Every other dependency arrives
				// as a property after construction, so the constructor cannot use them.
				global::Nokia.Entertainment.Music.Client.ViewModels.Payment.PaymentViewModel _PaymentViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Payment.PaymentViewModel(Kernel_Dispatcher.Get());
				// Stored before the properties are set, so a dependency whose Get leads back here
				// receives this instance instead of starting another construction. If a later Get
				// throws, the exception propagates and the stored instance keeps its remaining
				// properties unassigned until Clear or Rebind replaces it.
				_PaymentViewModel = _PaymentViewModel_;
				// PaymentProcessor is the only dependency specific to this type. The seven
				// assignments after it, from ApplicationProgress to Subscription, are repeated in
				// the same order by every holder in this file.
				_PaymentViewModel_.PaymentProcessor = Kernel_PaymentProcessor.Get();
				_PaymentViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_PaymentViewModel_.Navigation = Kernel_Navigation.Get();
				_PaymentViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_PaymentViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_PaymentViewModel_.Sharing = Kernel_Sharing.Get();
				_PaymentViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_PaymentViewModel_.Subscription = Kernel_Subscription.Get();
				return _PaymentViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Drops only the cached reference. Objects that already took the instance from Get keep
		/// it, and the next Get constructs and wires a new one.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_PaymentViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Replaces the cached instance with value, which Get returns without assigning any
		/// properties. Passing null behaves like Clear.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Payment.PaymentViewModel value)
		{
			try
			{
				_PaymentViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the shared upsell bar view model. Its Get also resolves the static notifications view
	/// model through that type's own holder.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_NokiaMusicPlusUpsellBarViewModel
	{
		/// <summary>
		/// Stays null until the first Get or a Rebind.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.NokiaMusicPlusUpsellBarViewModel _NokiaMusicPlusUpsellBarViewModel;
		/// <summary>
		/// Returns the cached instance or builds one. When neither this view model nor the static
		/// notifications view model exists yet, one call constructs both: the upsell bar first,
		/// then the notifications view model inside the property step.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.NokiaMusicPlusUpsellBarViewModel Get()
		{
			try
			{
				if (_NokiaMusicPlusUpsellBarViewModel != null)
				{
					return _NokiaMusicPlusUpsellBarViewModel;
				}
				// Built with the dispatcher alone; the thirteen properties below are assigned
				// afterwards.
				global::Nokia.Entertainment.Music.Client.ViewModels.NokiaMusicPlusUpsellBarViewModel _NokiaMusicPlusUpsellBarViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.NokiaMusicPlusUpsellBarViewModel(Kernel_Dispatcher.Get());
				// Cached before wiring, so a call back into this Get during the property steps
				// gets this same object.
				_NokiaMusicPlusUpsellBarViewModel = _NokiaMusicPlusUpsellBarViewModel_;
				_NokiaMusicPlusUpsellBarViewModel_.Player = Kernel_Player.Get();
				_NokiaMusicPlusUpsellBarViewModel_.UserEntitlements = Kernel_UserEntitlements.Get();
				_NokiaMusicPlusUpsellBarViewModel_.AudioQualityManager = Kernel_AudioQualityManager.Get();
				_NokiaMusicPlusUpsellBarViewModel_.SettingFlyouts = Kernel_SettingFlyouts.Get();
				_NokiaMusicPlusUpsellBarViewModel_.MusicAnalytics = Kernel_MusicAnalytics.Get();
				// Takes the instance cached by Kernel_StaticNotificationsViewModel, so both
				// holders hand out one notifications object. If that holder is cleared later, this
				// view model keeps the old instance while new callers of that holder get a fresh
				// one. Clearing this holder as well makes its next Get pick up the new one.
				_NokiaMusicPlusUpsellBarViewModel_.StaticNotificationsViewModel = Kernel_StaticNotificationsViewModel.Get();
				// Start of the seven common services, assigned after the six type-specific
				// properties.
				_NokiaMusicPlusUpsellBarViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_NokiaMusicPlusUpsellBarViewModel_.Navigation = Kernel_Navigation.Get();
				_NokiaMusicPlusUpsellBarViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_NokiaMusicPlusUpsellBarViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_NokiaMusicPlusUpsellBarViewModel_.Sharing = Kernel_Sharing.Get();
				_NokiaMusicPlusUpsellBarViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_NokiaMusicPlusUpsellBarViewModel_.Subscription = Kernel_Subscription.Get();
				return _NokiaMusicPlusUpsellBarViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Later Get calls rebuild the upsell bar, and with it fetch whatever the notifications
		/// holder currently caches.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_NokiaMusicPlusUpsellBarViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// The given instance is returned by Get as it is, with none of its thirteen properties
		/// assigned here.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.NokiaMusicPlusUpsellBarViewModel value)
		{
			try
			{
				_NokiaMusicPlusUpsellBarViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single StaticNotificationsViewModel, which is shared with the upsell bar holder.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_StaticNotificationsViewModel
	{
		/// <summary>
		/// Read both by this holder's Get and, through that Get, by the upsell bar holder when it
		/// builds its view model.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications.StaticNotificationsViewModel _StaticNotificationsViewModel;
		/// <summary>
		/// Returns the cached notifications view model, or constructs it and assigns nine
		/// properties.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications.StaticNotificationsViewModel Get()
		{
			try
			{
				if (_StaticNotificationsViewModel != null)
				{
					return _StaticNotificationsViewModel;
				}
				// Only the dispatcher is passed in; both notification objects arrive as properties
				// afterwards.
				global::Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications.StaticNotificationsViewModel _StaticNotificationsViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications.StaticNotificationsViewModel(Kernel_Dispatcher.Get());
				// Written before wiring, so a re-entrant Get from one of the dependencies below
				// returns this instance.
				_StaticNotificationsViewModel = _StaticNotificationsViewModel_;
				// The two notification objects are the only type-specific dependencies, and they
				// are set before the common services.
				_StaticNotificationsViewModel_.StoreDownloadStaticNotification = Kernel_StoreDownloadStaticNotification.Get();
				_StaticNotificationsViewModel_.NoInternetConnectionStaticNotification = Kernel_NoInternetConnectionStaticNotification.Get();
				_StaticNotificationsViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_StaticNotificationsViewModel_.Navigation = Kernel_Navigation.Get();
				_StaticNotificationsViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_StaticNotificationsViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_StaticNotificationsViewModel_.Sharing = Kernel_Sharing.Get();
				_StaticNotificationsViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_StaticNotificationsViewModel_.Subscription = Kernel_Subscription.Get();
				return _StaticNotificationsViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Does not reach the upsell bar view model, which keeps any notifications instance it
		/// already holds.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_StaticNotificationsViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// A rebound instance is what the upsell bar holder injects the next time it builds its own
		/// view model.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications.StaticNotificationsViewModel value)
		{
			try
			{
				_StaticNotificationsViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single DownloadViewModel shared by all callers of Get.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_DownloadViewModel
	{
		/// <summary>
		/// Null until first built or after Clear.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Downloads.DownloadViewModel _DownloadViewModel;
		/// <summary>
		/// Returns the cached download view model, or builds it and assigns ten properties: three
		/// specific to downloads, then the seven common ones.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Downloads.DownloadViewModel Get()
		{
			try
			{
				if (_DownloadViewModel != null)
				{
					return _DownloadViewModel;
				}
				// Constructed with the dispatcher; the constructor sees none of the properties
				// assigned below.
				global::Nokia.Entertainment.Music.Client.ViewModels.Downloads.DownloadViewModel _DownloadViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Downloads.DownloadViewModel(Kernel_Dispatcher.Get());
				// Cached before the property steps so that a cyclic Get returns this object.
				_DownloadViewModel = _DownloadViewModel_;
				_DownloadViewModel_.MusicAnalytics = Kernel_MusicAnalytics.Get();
				_DownloadViewModel_.Launcher = Kernel_Launcher.Get();
				// The download model comes from its own holder after MusicAnalytics and Launcher;
				// it is the last type-specific dependency.
				_DownloadViewModel_.StoreDownloadModel = Kernel_StoreDownloadModel.Get();
				_DownloadViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_DownloadViewModel_.Navigation = Kernel_Navigation.Get();
				_DownloadViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_DownloadViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_DownloadViewModel_.Sharing = Kernel_Sharing.Get();
				_DownloadViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_DownloadViewModel_.Subscription = Kernel_Subscription.Get();
				return _DownloadViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// The next Get constructs a new download view model; references handed out earlier stay
		/// valid.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_DownloadViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Get returns the given object untouched; null restores the build-on-demand path.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Downloads.DownloadViewModel value)
		{
			try
			{
				_DownloadViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single MyMusicQueueViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_MyMusicQueueViewModel
	{
		/// <summary>
		/// Null means Get must build; any other value is returned directly.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.MyMusic.MyMusicQueueViewModel _MyMusicQueueViewModel;
		/// <summary>
		/// Returns the cached queue view model or builds it. The three type-specific dependencies
		/// are the queue, the player and the event aggregator.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.MyMusic.MyMusicQueueViewModel Get()
		{
			try
			{
				if (_MyMusicQueueViewModel != null)
				{
					return _MyMusicQueueViewModel;
				}
				// The dispatcher is the sole constructor argument, as in the other holders except
				// the artist picker.
				global::Nokia.Entertainment.Music.Client.ViewModels.MyMusic.MyMusicQueueViewModel _MyMusicQueueViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.MyMusic.MyMusicQueueViewModel(Kernel_Dispatcher.Get());
				// Stored first, so re-entry during the property steps yields this same object.
				_MyMusicQueueViewModel = _MyMusicQueueViewModel_;
				// The queue is resolved before the player and the event aggregator; all three come
				// from their own Kernel_* holders.
				_MyMusicQueueViewModel_.MyMusicQueue = Kernel_MyMusicQueue.Get();
				_MyMusicQueueViewModel_.Player = Kernel_Player.Get();
				_MyMusicQueueViewModel_.EventAggregator = Kernel_EventAggregator.Get();
				_MyMusicQueueViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_MyMusicQueueViewModel_.Navigation = Kernel_Navigation.Get();
				_MyMusicQueueViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_MyMusicQueueViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_MyMusicQueueViewModel_.Sharing = Kernel_Sharing.Get();
				_MyMusicQueueViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_MyMusicQueueViewModel_.Subscription = Kernel_Subscription.Get();
				return _MyMusicQueueViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Forgets the cached queue view model; the next Get rebuilds and rewires it.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_MyMusicQueueViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Stores the given instance for Get to return without assigning anything to it.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.MyMusic.MyMusicQueueViewModel value)
		{
			try
			{
				_MyMusicQueueViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single RadioHistoryViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_RadioHistoryViewModel
	{
		/// <summary>
		/// Null until first built, or again after Clear.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Radio.RadioHistoryViewModel _RadioHistoryViewModel;
		/// <summary>
		/// Returns the cached radio history view model or builds it with twelve properties: five
		/// type-specific, then the seven common services.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Radio.RadioHistoryViewModel Get()
		{
			try
			{
				if (_RadioHistoryViewModel != null)
				{
					return _RadioHistoryViewModel;
				}
				// The dispatcher is the only constructor input; the five type-specific
				// dependencies are properties.
				global::Nokia.Entertainment.Music.Client.ViewModels.Radio.RadioHistoryViewModel _RadioHistoryViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Radio.RadioHistoryViewModel(Kernel_Dispatcher.Get());
				// Caching precedes wiring, so a Get that loops back here returns this instance.
				_RadioHistoryViewModel = _RadioHistoryViewModel_;
				_RadioHistoryViewModel_.EventAggregator = Kernel_EventAggregator.Get();
				_RadioHistoryViewModel_.MusicAnalytics = Kernel_MusicAnalytics.Get();
				_RadioHistoryViewModel_.Culture = Kernel_Culture.Get();
				// PaymentProcessor is resolved through the same holder that the payment and
				// product popup holders use.
				_RadioHistoryViewModel_.PaymentProcessor = Kernel_PaymentProcessor.Get();
				// The radio history source is the last type-specific dependency assigned.
				_RadioHistoryViewModel_.RadioHistory = Kernel_RadioHistory.Get();
				_RadioHistoryViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_RadioHistoryViewModel_.Navigation = Kernel_Navigation.Get();
				_RadioHistoryViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_RadioHistoryViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_RadioHistoryViewModel_.Sharing = Kernel_Sharing.Get();
				_RadioHistoryViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_RadioHistoryViewModel_.Subscription = Kernel_Subscription.Get();
				return _RadioHistoryViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// After this, Get constructs a fresh radio history view model on its next call.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_RadioHistoryViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// The given instance is returned by Get without any property assignment; null acts like
		/// Clear.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Radio.RadioHistoryViewModel value)
		{
			try
			{
				_RadioHistoryViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single ProductPopupViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_ProductPopupViewModel
	{
		/// <summary>
		/// Null means not yet built; Rebind can also set it directly.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Store.ProductPopupViewModel _ProductPopupViewModel;
		/// <summary>
		/// Returns the cached product popup view model or builds one with twelve properties, five
		/// of them specific to this type.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Store.ProductPopupViewModel Get()
		{
			try
			{
				if (_ProductPopupViewModel != null)
				{
					return _ProductPopupViewModel;
				}
				// Built with the dispatcher only; culture, payment and music client access arrive
				// afterwards.
				global::Nokia.Entertainment.Music.Client.ViewModels.Store.ProductPopupViewModel _ProductPopupViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Store.ProductPopupViewModel(Kernel_Dispatcher.Get());
				// Stored before wiring so that a cycle back into this Get returns this object.
				_ProductPopupViewModel = _ProductPopupViewModel_;
				_ProductPopupViewModel_.MusicAnalytics = Kernel_MusicAnalytics.Get();
				_ProductPopupViewModel_.Culture = Kernel_Culture.Get();
				_ProductPopupViewModel_.PaymentProcessor = Kernel_PaymentProcessor.Get();
				// MusicClient is assigned between PaymentProcessor and EventAggregator; the order
				// matters only if one holder's Get depends on another.
				_ProductPopupViewModel_.MusicClient = Kernel_MusicClient.Get();
				_ProductPopupViewModel_.EventAggregator = Kernel_EventAggregator.Get();
				_ProductPopupViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_ProductPopupViewModel_.Navigation = Kernel_Navigation.Get();
				_ProductPopupViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_ProductPopupViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_ProductPopupViewModel_.Sharing = Kernel_Sharing.Get();
				_ProductPopupViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_ProductPopupViewModel_.Subscription = Kernel_Subscription.Get();
				return _ProductPopupViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Drops the cached popup view model so the next Get builds a new one.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_ProductPopupViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Get returns the stored value as is, skipping all twelve property assignments.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Store.ProductPopupViewModel value)
		{
			try
			{
				_ProductPopupViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single FtuViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_FtuViewModel
	{
		/// <summary>
		/// Null until the first Get or a Rebind.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.FTU.FtuViewModel _FtuViewModel;
		/// <summary>
		/// Returns the cached view model or builds it with eleven properties. Four of them are
		/// specific to it, starting with FirstTimeUse.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.FTU.FtuViewModel Get()
		{
			try
			{
				if (_FtuViewModel != null)
				{
					return _FtuViewModel;
				}
				// Only the dispatcher is passed to the constructor.
				global::Nokia.Entertainment.Music.Client.ViewModels.FTU.FtuViewModel _FtuViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.FTU.FtuViewModel(Kernel_Dispatcher.Get());
				// Cached first so a re-entrant Get during the steps below returns this same
				// instance.
				_FtuViewModel = _FtuViewModel_;
				// The same FirstTimeUse holder is also read by the artist picker holder.
				_FtuViewModel_.FirstTimeUse = Kernel_FirstTimeUse.Get();
				_FtuViewModel_.ApplicationSettingsTablet = Kernel_ApplicationSettingsTablet.Get();
				_FtuViewModel_.MusicAnalytics = Kernel_MusicAnalytics.Get();
				// The application loader is the last type-specific dependency, assigned after the
				// tablet settings and analytics.
				_FtuViewModel_.ApplicationLoader = Kernel_ApplicationLoader.Get();
				_FtuViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_FtuViewModel_.Navigation = Kernel_Navigation.Get();
				_FtuViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_FtuViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_FtuViewModel_.Sharing = Kernel_Sharing.Get();
				_FtuViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_FtuViewModel_.Subscription = Kernel_Subscription.Get();
				return _FtuViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Resets the cache; instances already handed out keep working with the dependencies they
		/// received.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_FtuViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Replaces the cached view model with value; Get does no wiring for it.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.FTU.FtuViewModel value)
		{
			try
			{
				_FtuViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single FavouriteArtistsPanelViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_FavouriteArtistsPanelViewModel
	{
		/// <summary>
		/// Null means the next Get must construct the panel view model.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteArtistsPanelViewModel _FavouriteArtistsPanelViewModel;
		/// <summary>
		/// Returns the cached panel view model or builds it with eleven properties: four specific
		/// to favourites, then the seven common ones.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteArtistsPanelViewModel Get()
		{
			try
			{
				if (_FavouriteArtistsPanelViewModel != null)
				{
					return _FavouriteArtistsPanelViewModel;
				}
				// Constructed with the dispatcher alone.
				global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteArtistsPanelViewModel _FavouriteArtistsPanelViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteArtistsPanelViewModel(Kernel_Dispatcher.Get());
				// Written before the property steps so cyclic resolution reuses this object.
				_FavouriteArtistsPanelViewModel = _FavouriteArtistsPanelViewModel_;
				// Favouriter comes from the same holder that the favourite control holder uses.
				_FavouriteArtistsPanelViewModel_.Favouriter = Kernel_Favouriter.Get();
				_FavouriteArtistsPanelViewModel_.FavouritesDataContext = Kernel_FavouritesDataContext.Get();
				_FavouriteArtistsPanelViewModel_.EventAggregator = Kernel_EventAggregator.Get();
				// App bar visibility is the last type-specific dependency, after the favourites
				// data context and the event aggregator.
				_FavouriteArtistsPanelViewModel_.AppBarVisibility = Kernel_AppBarVisibility.Get();
				_FavouriteArtistsPanelViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_FavouriteArtistsPanelViewModel_.Navigation = Kernel_Navigation.Get();
				_FavouriteArtistsPanelViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_FavouriteArtistsPanelViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_FavouriteArtistsPanelViewModel_.Sharing = Kernel_Sharing.Get();
				_FavouriteArtistsPanelViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_FavouriteArtistsPanelViewModel_.Subscription = Kernel_Subscription.Get();
				return _FavouriteArtistsPanelViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// The next Get builds and wires a new panel view model.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_FavouriteArtistsPanelViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Stores value for Get to return unchanged; null sends Get back to building.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteArtistsPanelViewModel value)
		{
			try
			{
				_FavouriteArtistsPanelViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single ArtistPickerViewModel, which has the most dependencies of any holder here.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_ArtistPickerViewModel
	{
		/// <summary>
		/// Null until first built or after Clear.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.ArtistPickerViewModel _ArtistPickerViewModel;
		/// <summary>
		/// Returns the cached picker or builds it with two constructor arguments and eighteen
		/// properties: eleven type-specific, then the seven common services.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.ArtistPickerViewModel Get()
		{
			try
			{
				if (_ArtistPickerViewModel != null)
				{
					return _ArtistPickerViewModel;
				}
				// The only constructor here that takes a second argument: the user entitlements
				// come from their holder before construction, together with the dispatcher.
				global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.ArtistPickerViewModel _ArtistPickerViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.ArtistPickerViewModel(Kernel_Dispatcher.Get(), Kernel_UserEntitlements.Get());
				// Cached before the eighteen property assignments, so a cycle through any of them
				// returns this instance.
				_ArtistPickerViewModel = _ArtistPickerViewModel_;
				// Search, playlist, radio station and player dependencies follow in a fixed order.
				// Each comes from its own holder.
				_ArtistPickerViewModel_.EventAggregator = Kernel_EventAggregator.Get();
				_ArtistPickerViewModel_.ArtistSearchSuggestions = Kernel_ArtistSearchSuggestions.Get();
				_ArtistPickerViewModel_.StoreItemSearchProvider = Kernel_StoreItemSearchProvider.Get();
				_ArtistPickerViewModel_.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
				_ArtistPickerViewModel_.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get();
				_ArtistPickerViewModel_.FirstTimeUse = Kernel_FirstTimeUse.Get();
				_ArtistPickerViewModel_.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
				_ArtistPickerViewModel_.StationTileProvider = Kernel_StationTileProvider.Get();
				_ArtistPickerViewModel_.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
				_ArtistPickerViewModel_.Player = Kernel_Player.Get();
				// RadioPlayer is the last type-specific property; the common services follow it.
				_ArtistPickerViewModel_.RadioPlayer = Kernel_RadioPlayer.Get();
				_ArtistPickerViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_ArtistPickerViewModel_.Navigation = Kernel_Navigation.Get();
				_ArtistPickerViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_ArtistPickerViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_ArtistPickerViewModel_.Sharing = Kernel_Sharing.Get();
				_ArtistPickerViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_ArtistPickerViewModel_.Subscription = Kernel_Subscription.Get();
				return _ArtistPickerViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Forgets the picker; the next Get calls both constructor holders again and reassigns all
		/// eighteen properties.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_ArtistPickerViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Get returns the given picker without calling its constructor holders or assigning any
		/// property.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.ArtistPickerViewModel value)
		{
			try
			{
				_ArtistPickerViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single InboxViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_InboxViewModel
	{
		/// <summary>
		/// Null means not built; any non-null value is returned directly by Get.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Inbox.InboxViewModel _InboxViewModel;
		/// <summary>
		/// Returns the cached inbox view model or builds it with thirteen properties, six of them
		/// specific to the inbox.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Inbox.InboxViewModel Get()
		{
			try
			{
				if (_InboxViewModel != null)
				{
					return _InboxViewModel;
				}
				// The dispatcher is the only constructor argument.
				global::Nokia.Entertainment.Music.Client.ViewModels.Inbox.InboxViewModel _InboxViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Inbox.InboxViewModel(Kernel_Dispatcher.Get());
				// Stored before wiring so a re-entrant Get returns this object instead of
				// constructing again.
				_InboxViewModel = _InboxViewModel_;
				_InboxViewModel_.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
				_InboxViewModel_.Inbox = Kernel_Inbox.Get();
				_InboxViewModel_.EventAggregator = Kernel_EventAggregator.Get();
				// The protocol redirector and the launcher are set after the inbox and the event
				// aggregator.
				_InboxViewModel_.ProtocolRedirector = Kernel_ProtocolRedirector.Get();
				_InboxViewModel_.Launcher = Kernel_Launcher.Get();
				_InboxViewModel_.MusicAnalytics = Kernel_MusicAnalytics.Get();
				_InboxViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_InboxViewModel_.Navigation = Kernel_Navigation.Get();
				_InboxViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_InboxViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_InboxViewModel_.Sharing = Kernel_Sharing.Get();
				_InboxViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_InboxViewModel_.Subscription = Kernel_Subscription.Get();
				return _InboxViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// The next Get constructs and wires a fresh inbox view model.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_InboxViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Replaces the cached inbox view model; Get returns it with no property assignment.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Inbox.InboxViewModel value)
		{
			try
			{
				_InboxViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single FavouriteControlViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_FavouriteControlViewModel
	{
		/// <summary>
		/// Null until the first Get or a Rebind.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteControlViewModel _FavouriteControlViewModel;
		/// <summary>
		/// Returns the cached control view model or builds it with nine properties: Favouriter,
		/// MoreFromArtist and the seven common services.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteControlViewModel Get()
		{
			try
			{
				if (_FavouriteControlViewModel != null)
				{
					return _FavouriteControlViewModel;
				}
				// Only the dispatcher goes to the constructor.
				global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteControlViewModel _FavouriteControlViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteControlViewModel(Kernel_Dispatcher.Get());
				// Cached first, so cyclic calls during the property steps get this same instance.
				_FavouriteControlViewModel = _FavouriteControlViewModel_;
				_FavouriteControlViewModel_.Favouriter = Kernel_Favouriter.Get();
				// MoreFromArtist is the second and last type-specific dependency.
				_FavouriteControlViewModel_.MoreFromArtist = Kernel_MoreFromArtist.Get();
				_FavouriteControlViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_FavouriteControlViewModel_.Navigation = Kernel_Navigation.Get();
				_FavouriteControlViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_FavouriteControlViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_FavouriteControlViewModel_.Sharing = Kernel_Sharing.Get();
				_FavouriteControlViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_FavouriteControlViewModel_.Subscription = Kernel_Subscription.Get();
				return _FavouriteControlViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Drops the cached reference; the next Get builds a new control view model.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_FavouriteControlViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Get returns value unchanged; passing null is equivalent to Clear.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.FavouriteControlViewModel value)
		{
			try
			{
				_FavouriteControlViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single SearchViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_SearchViewModel
	{
		/// <summary>
		/// Null means the next Get constructs the search view model.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Store.SearchViewModel _SearchViewModel;
		/// <summary>
		/// Returns the cached search view model or builds it with eight properties.
		/// ApplicationSearch is the only one specific to search.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Store.SearchViewModel Get()
		{
			try
			{
				if (_SearchViewModel != null)
				{
					return _SearchViewModel;
				}
				// Constructed with the dispatcher only.
				global::Nokia.Entertainment.Music.Client.ViewModels.Store.SearchViewModel _SearchViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Store.SearchViewModel(Kernel_Dispatcher.Get());
				// Stored before the eight property assignments, so a re-entrant Get reuses it.
				_SearchViewModel = _SearchViewModel_;
				// The same ApplicationSearch holder is also read by the add-favourites holder.
				_SearchViewModel_.ApplicationSearch = Kernel_ApplicationSearch.Get();
				_SearchViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_SearchViewModel_.Navigation = Kernel_Navigation.Get();
				_SearchViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_SearchViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_SearchViewModel_.Sharing = Kernel_Sharing.Get();
				_SearchViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_SearchViewModel_.Subscription = Kernel_Subscription.Get();
				return _SearchViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// The next Get builds a new search view model.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_SearchViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Stores the given search view model for Get to return without wiring.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Store.SearchViewModel value)
		{
			try
			{
				_SearchViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single AddFavouritesForPlayMeViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_AddFavouritesForPlayMeViewModel
	{
		/// <summary>
		/// Null until first built or after Clear.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.AddFavouritesForPlayMeViewModel _AddFavouritesForPlayMeViewModel;
		/// <summary>
		/// Returns the cached view model or builds it with twelve properties: five type-specific,
		/// then the seven common services.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.AddFavouritesForPlayMeViewModel Get()
		{
			try
			{
				if (_AddFavouritesForPlayMeViewModel != null)
				{
					return _AddFavouritesForPlayMeViewModel;
				}
				// The dispatcher is the only constructor argument.
				global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.AddFavouritesForPlayMeViewModel _AddFavouritesForPlayMeViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.AddFavouritesForPlayMeViewModel(Kernel_Dispatcher.Get());
				// Cached before wiring so a cycle back into this Get returns this instance.
				_AddFavouritesForPlayMeViewModel = _AddFavouritesForPlayMeViewModel_;
				_AddFavouritesForPlayMeViewModel_.RadioPlayer = Kernel_RadioPlayer.Get();
				_AddFavouritesForPlayMeViewModel_.AddFavouritesForPlayMeModel = Kernel_AddFavouritesForPlayMeModel.Get();
				_AddFavouritesForPlayMeViewModel_.ApplicationSearch = Kernel_ApplicationSearch.Get();
				_AddFavouritesForPlayMeViewModel_.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
				// ThumbsControlModel comes from the holder that the thumbs control holder also
				// reads.
				_AddFavouritesForPlayMeViewModel_.ThumbsControlModel = Kernel_ThumbsControlModel.Get();
				_AddFavouritesForPlayMeViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_AddFavouritesForPlayMeViewModel_.Navigation = Kernel_Navigation.Get();
				_AddFavouritesForPlayMeViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_AddFavouritesForPlayMeViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_AddFavouritesForPlayMeViewModel_.Sharing = Kernel_Sharing.Get();
				_AddFavouritesForPlayMeViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_AddFavouritesForPlayMeViewModel_.Subscription = Kernel_Subscription.Get();
				return _AddFavouritesForPlayMeViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Resets the cache; the next Get builds a new instance and reassigns all twelve
		/// properties.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_AddFavouritesForPlayMeViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Replaces the cached instance; Get returns it without assigning any property.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Favourites.AddFavouritesForPlayMeViewModel value)
		{
			try
			{
				_AddFavouritesForPlayMeViewModel = value;
			}
			finally
			{
			}
		}
	}
	/// <summary>
	/// Holds the single ThumbsControlViewModel.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_ThumbsControlViewModel
	{
		/// <summary>
		/// Null means Get must build; a non-null value is handed out as is.
		/// </summary>
		private static global::Nokia.Entertainment.Music.Client.ViewModels.Thumbs.ThumbsControlViewModel _ThumbsControlViewModel;
		/// <summary>
		/// Returns the cached thumbs view model or builds it with eight properties:
		/// ThumbsControlModel, then the seven common services.
		/// </summary>
		internal static global::Nokia.Entertainment.Music.Client.ViewModels.Thumbs.ThumbsControlViewModel Get()
		{
			try
			{
				if (_ThumbsControlViewModel != null)
				{
					return _ThumbsControlViewModel;
				}
				// Constructed with the dispatcher; the thumbs model is assigned afterwards.
				global::Nokia.Entertainment.Music.Client.ViewModels.Thumbs.ThumbsControlViewModel _ThumbsControlViewModel_ = new global::Nokia.Entertainment.Music.Client.ViewModels.Thumbs.ThumbsControlViewModel(Kernel_Dispatcher.Get());
				// Stored before wiring so re-entry during the property steps returns this object.
				_ThumbsControlViewModel = _ThumbsControlViewModel_;
				// Read from the same holder as the add-favourites view model's ThumbsControlModel.
				_ThumbsControlViewModel_.ThumbsControlModel = Kernel_ThumbsControlModel.Get();
				_ThumbsControlViewModel_.ApplicationProgress = Kernel_ApplicationProgress.Get();
				_ThumbsControlViewModel_.Navigation = Kernel_Navigation.Get();
				_ThumbsControlViewModel_.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
				_ThumbsControlViewModel_.MessageDialog = Kernel_MessageDialog.Get();
				_ThumbsControlViewModel_.Sharing = Kernel_Sharing.Get();
				_ThumbsControlViewModel_.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
				_ThumbsControlViewModel_.Subscription = Kernel_Subscription.Get();
				return _ThumbsControlViewModel_;
			}
			finally
			{
			}
		}
		/// <summary>
		/// The next Get constructs a new thumbs view model; references already handed out are
		/// unaffected.
		/// </summary>
		internal static void Clear()
		{
			try
			{
				_ThumbsControlViewModel = null;
			}
			finally
			{
			}
		}
		/// <summary>
		/// Get returns value unchanged, and null returns Get to building on demand.
		/// </summary>
		internal static void Rebind(global::Nokia.Entertainment.Music.Client.ViewModels.Thumbs.ThumbsControlViewModel value)
		{
			try
			{
				_ThumbsControlViewModel = value;
			}
			finally
			{
			}
		}
	}
}
