/*
 * Creates and shares single instances of the music client's services, each through a static holder
 * class whose Get builds the object on first use and stores it in a static field. Get resolves
 * constructor arguments and settable properties by calling other holders' Get with depth+1, so
 * asking for one service builds the services it depends on as needed. Every holder except
 * Kernel_ZMedia returns its cached object once set. Most holders build under a lock on a type with
 * a second check inside it, and the Concrete_ holders build one object that two Kernel_ holders
 * hand out under different interfaces. Clear drops a cached object so the next Get builds again,
 * and Rebind puts a replacement in its place.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	/// <summary>
	/// Holds at most one IFeedbackVersion once built. Get first reads the static field without the
	/// lock, so after the first build, later calls return without locking. The second check inside
	/// the lock makes a caller that lost the race return the instance the winner stored instead of
	/// building a second one.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_FeedbackVersion
	{
		/// <summary>
		/// Null until the first Get or a Rebind with a non-null value; Clear sets it back to null.
		/// </summary>
		private static Nokia.Media.MusicClient.Models.NetPromoterScore.IFeedbackVersion _FeedbackVersion;
		public static Nokia.Media.MusicClient.Models.NetPromoterScore.IFeedbackVersion Get(int depth = 0)
		{
			if (_FeedbackVersion != null) return _FeedbackVersion;
			lock (typeof(Nokia.Media.MusicClient.Models.NetPromoterScore.IFeedbackVersion))
			{
				if (_FeedbackVersion != null) return _FeedbackVersion;
				var _depInstance = new Nokia.Media.MusicClient.Models.NetPromoterScore.FeedbackVersion();
				_FeedbackVersion = _depInstance;
			}
			return _FeedbackVersion;
		}

		/// <summary>
		/// Resets only this holder, so the next Get constructs a new FeedbackVersion; objects that
		/// were already handed the old one are not touched here.
		/// </summary>
		public static void Clear()
		{
			_FeedbackVersion = null;
		}

		/// <summary>
		/// Replaces the cached instance, and later Get calls return value as long as it is
		/// non-null. Rebind(null) has the same effect as Clear.
		/// </summary>
		public static void Rebind(Nokia.Media.MusicClient.Models.NetPromoterScore.IFeedbackVersion value)
		{
			_FeedbackVersion = value;
		}
	}

	/// <summary>
	/// Same cached, locked pattern for INokiaAppLauncher, built with a parameterless
	/// NokiaAppLauncher.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_NokiaAppLauncher
	{
		private static Nokia.Media.MusicClient.Models.DeeplinkRedirect.INokiaAppLauncher _NokiaAppLauncher;
		public static Nokia.Media.MusicClient.Models.DeeplinkRedirect.INokiaAppLauncher Get(int depth = 0)
		{
			if (_NokiaAppLauncher != null) return _NokiaAppLauncher;
			// The lock is taken on this interface's Type object, so each holder here locks on its
			// own type and building one service does not wait on another holder's lock.
			lock (typeof(Nokia.Media.MusicClient.Models.DeeplinkRedirect.INokiaAppLauncher))
			{
				if (_NokiaAppLauncher != null) return _NokiaAppLauncher;
				var _depInstance = new Nokia.Media.MusicClient.Models.DeeplinkRedirect.NokiaAppLauncher();
				_NokiaAppLauncher = _depInstance;
			}
			return _NokiaAppLauncher;
		}

		public static void Clear()
		{
			_NokiaAppLauncher = null;
		}

		public static void Rebind(Nokia.Media.MusicClient.Models.DeeplinkRedirect.INokiaAppLauncher value)
		{
			_NokiaAppLauncher = value;
		}
	}

	/// <summary>
	/// Built from the culture changer, logger and serialiser passed to the constructor;
	/// PanoramaModel is assigned only after the instance is stored in _StoreSettings.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_StoreSettings
	{
		private static Nokia.Media.MusicClient.Models.Environment.IStoreSettings _StoreSettings;
		public static Nokia.Media.MusicClient.Models.Environment.IStoreSettings Get(int depth = 0)
		{
			if (_StoreSettings != null) return _StoreSettings;
			// Declared outside the lock with the concrete type so that the property assignment
			// after the lock can reach it; on both early returns it is never read.
			Nokia.Media.MusicClient.Models.Environment.StoreSettingsModel _depInstance;
			lock (typeof(Nokia.Media.MusicClient.Models.Environment.IStoreSettings))
			{
				if (_StoreSettings != null) return _StoreSettings;
				_depInstance = new Nokia.Media.MusicClient.Models.Environment.StoreSettingsModel(
					Kernel_ChangeApplicationCulture.Get(depth+1),
					Kernel_MusicClientLogger.Get(depth+1),
					Kernel_Serialiser.Get(depth+1));
				_StoreSettings = _depInstance;
			}
			// Runs outside the lock and after _StoreSettings is set, so if resolving PanoramaModel
			// leads back to this Get, that nested call returns the cached object at the first
			// check instead of constructing again. Only the caller that built the instance reaches
			// this line; callers returning at either check skip it.
			_depInstance.PanoramaModel = Kernel_PanoramaModel.Get(depth+1);
			return _StoreSettings;
		}

		public static void Clear()
		{
			_StoreSettings = null;
		}

		public static void Rebind(Nokia.Media.MusicClient.Models.Environment.IStoreSettings value)
		{
			_StoreSettings = value;
		}
	}

	/// <summary>
	/// One ApplicationSettingsModel, passed to the NowPlayingModel constructor and assigned to
	/// UpdateManager.ApplicationSettings.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_ApplicationSettings
	{
		private static Nokia.Utilities.Phone.Application.IApplicationSettings _ApplicationSettings;
		public static Nokia.Utilities.Phone.Application.IApplicationSettings Get(int depth = 0)
		{
			if (_ApplicationSettings != null) return _ApplicationSettings;
			lock (typeof(Nokia.Utilities.Phone.Application.IApplicationSettings))
			{
				if (_ApplicationSettings != null) return _ApplicationSettings;
				var _depInstance = new Nokia.Utilities.Phone.Application.ApplicationSettingsModel();
				_ApplicationSettings = _depInstance;
			}
			return _ApplicationSettings;
		}

		public static void Clear()
		{
			_ApplicationSettings = null;
		}

		public static void Rebind(Nokia.Utilities.Phone.Application.IApplicationSettings value)
		{
			_ApplicationSettings = value;
		}
	}

	/// <summary>
	/// One VersionModel, used both as a MusicApiFactory constructor argument and as
	/// UpdateManager.VersionModel.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_VersionModel
	{
		private static Nokia.Media.AudioAgent.Core.Models.Version.IVersionModel _VersionModel;
		public static Nokia.Media.AudioAgent.Core.Models.Version.IVersionModel Get(int depth = 0)
		{
			if (_VersionModel != null) return _VersionModel;
			lock (typeof(Nokia.Media.AudioAgent.Core.Models.Version.IVersionModel))
			{
				if (_VersionModel != null) return _VersionModel;
				var _depInstance = new Nokia.Media.AudioAgent.Core.Models.Version.VersionModel();
				_VersionModel = _depInstance;
			}
			return _VersionModel;
		}

		public static void Clear()
		{
			_VersionModel = null;
		}

		public static void Rebind(Nokia.Media.AudioAgent.Core.Models.Version.IVersionModel value)
		{
			_VersionModel = value;
		}
	}

	/// <summary>
	/// Unlike the other holders, Get neither checks the field nor locks. Each call constructs a new
	/// CZMedia, stores it in _ZMedia and returns it, so two calls give two different objects.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_ZMedia
	{
		private static ZMedia.IZMedia _ZMedia;
		public static ZMedia.IZMedia Get(int depth = 0)
		{
			var _depInstance = new ZMedia.CZMedia();
			_ZMedia = _depInstance;
			return _ZMedia;
		}

		public static void Clear()
		{
			_ZMedia = null;
		}

		/// <summary>
		/// Get never reads _ZMedia, so a value set here or by Clear does not change what the next
		/// Get returns.
		/// </summary>
		public static void Rebind(ZMedia.IZMedia value)
		{
			_ZMedia = value;
		}
	}

	/// <summary>
	/// Constructed with no arguments. Its six dependencies are set as properties by the building
	/// caller after the instance is stored.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_DeviceEntitlements
	{
		private static Nokia.Media.MusicClient.Models.Device.IDeviceEntitlements _DeviceEntitlements;
		/// <summary>
		/// depth counts the Get calls above this one, because each nested resolution passes
		/// depth+1. For example, Kernel_DeviceEntitlements.Get() runs at 0 and calls
		/// Kernel_StoreSettings.Get(1), which calls Kernel_Serialiser.Get(2) for its constructor.
		/// </summary>
		public static Nokia.Media.MusicClient.Models.Device.IDeviceEntitlements Get(int depth = 0)
		{
			if (_DeviceEntitlements != null) return _DeviceEntitlements;
			Nokia.Media.MusicClient.Models.Device.DeviceEntitlements _depInstance;
			lock (typeof(Nokia.Media.MusicClient.Models.Device.IDeviceEntitlements))
			{
				if (_DeviceEntitlements != null) return _DeviceEntitlements;
				_depInstance = new Nokia.Media.MusicClient.Models.Device.DeviceEntitlements();
				_DeviceEntitlements = _depInstance;
			}
			// These assignments run in order outside the lock, and _DeviceEntitlements is already
			// set by then. A nested resolution that returns to this holder therefore gets the
			// object with only the earlier properties filled, instead of recursing into
			// construction. Kernel_StoreSettings.Get here may itself resolve PanoramaModel.
			_depInstance.ApiFactory = Kernel_MusicClientFactory.Get(depth+1);
			_depInstance.ApplicationCulture = Kernel_ApplicationCulture.Get(depth+1);
			_depInstance.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
			_depInstance.DeviceIdentifiers = Kernel_DeviceIdentifiers.Get(depth+1);
			_depInstance.Serialiser = Kernel_Serialiser.Get(depth+1);
			_depInstance.StoreSettings = Kernel_StoreSettings.Get(depth+1);
			return _DeviceEntitlements;
		}

		public static void Clear()
		{
			_DeviceEntitlements = null;
		}

		public static void Rebind(Nokia.Media.MusicClient.Models.Device.IDeviceEntitlements value)
		{
			_DeviceEntitlements = value;
		}
	}

	/// <summary>
	/// The IDeviceIdentifiers service is a DeviceIdentifiersModel from the audio agent namespace,
	/// built with the cached serialiser.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_DeviceIdentifiers
	{
		private static Nokia.Utilities.Phone.Device.IDeviceIdentifiers _DeviceIdentifiers;
		public static Nokia.Utilities.Phone.Device.IDeviceIdentifiers Get(int depth = 0)
		{
			if (_DeviceIdentifiers != null) return _DeviceIdentifiers;
			lock (typeof(Nokia.Utilities.Phone.Device.IDeviceIdentifiers))
			{
				if (_DeviceIdentifiers != null) return _DeviceIdentifiers;
				// Kernel_Serialiser.Get runs while this holder's lock is held, and it takes its
				// own lock on a different type.
				var _depInstance = new Nokia.Media.AudioAgent.Core.Models.Device.DeviceIdentifiersModel(
					Kernel_Serialiser.Get(depth+1));
				_DeviceIdentifiers = _depInstance;
			}
			return _DeviceIdentifiers;
		}

		public static void Clear()
		{
			_DeviceIdentifiers = null;
		}

		public static void Rebind(Nokia.Utilities.Phone.Device.IDeviceIdentifiers value)
		{
			_DeviceIdentifiers = value;
		}
	}

	/// <summary>
	/// Cached, locked holder for a parameterless DeviceInfo.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_DeviceInfo
	{
		private static Nokia.Utilities.Phone.Device.IDeviceInfo _DeviceInfo;
		public static Nokia.Utilities.Phone.Device.IDeviceInfo Get(int depth = 0)
		{
			if (_DeviceInfo != null) return _DeviceInfo;
			lock (typeof(Nokia.Utilities.Phone.Device.IDeviceInfo))
			{
				if (_DeviceInfo != null) return _DeviceInfo;
				var _depInstance = new Nokia.Utilities.Phone.Device.DeviceInfo();
				_DeviceInfo = _depInstance;
			}
			return _DeviceInfo;
		}

		public static void Clear()
		{
			_DeviceInfo = null;
		}

		public static void Rebind(Nokia.Utilities.Phone.Device.IDeviceInfo value)
		{
			_DeviceInfo = value;
		}
	}

	/// <summary>
	/// Holds the concrete NowPlayingModel so that Kernel_NowPlayingModel and Kernel_PlayPosition
	/// can hand out one object under two interfaces.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Concrete_NowPlayingModel
	{
		private static Nokia.Media.MusicClient.Models.Media.NowPlayingModel _NowPlayingModel;
		public static Nokia.Media.MusicClient.Models.Media.NowPlayingModel Get(int depth = 0)
		{
			// The first Get constructs a NowPlayingModel and later calls return it, so
			// Kernel_NowPlayingModel and Kernel_PlayPosition share the same
			// instance. There is also no lock here.
			if (_NowPlayingModel != null) return _NowPlayingModel;
			// The eight constructor arguments are resolved left to right, each through its own
			// holder, before _NowPlayingModel is set. The dispatcher is attached as a property
			// only after the field is set.
			var _depInstance = new Nokia.Media.MusicClient.Models.Media.NowPlayingModel(
				Kernel_ApplicationSettings.Get(depth+1),
				Kernel_PlayerModel.Get(depth+1),
				Kernel_MusicClientAnalytics.Get(depth+1),
				Kernel_SignInManager.Get(depth+1),
				Kernel_Toaster.Get(depth+1),
				Kernel_ThumbsEnabledModel.Get(depth+1),
				Kernel_MusicClientLogger.Get(depth+1),
				Kernel_PlayerEventsManager.Get(depth+1));
			_NowPlayingModel = _depInstance;
			_depInstance.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth+1);
			return _NowPlayingModel;
		}

		public static void Clear()
		{
			_NowPlayingModel = null;
		}

		/// <summary>
		/// Affects only holders that have not cached a value yet; Kernel_NowPlayingModel and
		/// Kernel_PlayPosition keep any reference they already stored.
		/// </summary>
		public static void Rebind(Nokia.Media.MusicClient.Models.Media.NowPlayingModel value)
		{
			_NowPlayingModel = value;
		}
	}

	/// <summary>
	/// Hands out the Concrete_NowPlayingModel instance as INowPlayingModel and stores its own copy
	/// of the reference.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_NowPlayingModel
	{
		private static Nokia.Media.MusicClient.Models.Media.INowPlayingModel _NowPlayingModel;
		public static Nokia.Media.MusicClient.Models.Media.INowPlayingModel Get(int depth = 0)
		{
			// After the first call this returns its own field. A later Clear or Rebind on
			// Concrete_NowPlayingModel does not change the result until this holder is also
			// cleared.
			if (_NowPlayingModel != null) return _NowPlayingModel;
			var _depInstance = Concrete_NowPlayingModel.Get(depth+1);
			_NowPlayingModel = _depInstance;
			return _depInstance;
		}

		public static void Clear()
		{
			_NowPlayingModel = null;
		}

		public static void Rebind(Nokia.Media.MusicClient.Models.Media.INowPlayingModel value)
		{
			_NowPlayingModel = value;
		}
	}

	[CoverageExcludeAttribute]
	public static class Kernel_PlayPosition
	{
		private static Nokia.Music.Features.Lyrics.IPlayPosition _PlayPosition;
		public static Nokia.Music.Features.Lyrics.IPlayPosition Get(int depth = 0)
		{
			if (_PlayPosition != null) return _PlayPosition;
			// This object is the one held by Kernel_NowPlayingModel, because
			// Concrete_NowPlayingModel.Get returns its cached instance.
			var _depInstance = Concrete_NowPlayingModel.Get(depth+1);
			_PlayPosition = _depInstance;
			return _depInstance;
		}

		public static void Clear()
		{
			// Clearing only this holder makes the next Get fetch from Concrete_NowPlayingModel
			// again, which returns the shared instance unless that holder was also cleared.
			_PlayPosition = null;
		}

		public static void Rebind(Nokia.Music.Features.Lyrics.IPlayPosition value)
		{
			_PlayPosition = value;
		}
	}

	/// <summary>
	/// One FeatureInjection, assigned to UpdateManager.FeatureInjection.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_FeatureInjection
	{
		private static Nokia.Media.MusicClient.Models.CommonFeatures.IFeatureInjection _FeatureInjection;
		public static Nokia.Media.MusicClient.Models.CommonFeatures.IFeatureInjection Get(int depth = 0)
		{
			if (_FeatureInjection != null) return _FeatureInjection;
			lock (typeof(Nokia.Media.MusicClient.Models.CommonFeatures.IFeatureInjection))
			{
				if (_FeatureInjection != null) return _FeatureInjection;
				var _depInstance = new Nokia.Media.MusicClient.Models.CommonFeatures.FeatureInjection();
				_FeatureInjection = _depInstance;
			}
			return _FeatureInjection;
		}

		public static void Clear()
		{
			_FeatureInjection = null;
		}

		public static void Rebind(Nokia.Media.MusicClient.Models.CommonFeatures.IFeatureInjection value)
		{
			_FeatureInjection = value;
		}
	}

	/// <summary>
	/// The IMusicClientFactory is a MusicApiFactory built from the logger, culture, entertainment
	/// service API settings, account settings and version model, in that order. Other holders see
	/// it as DeviceEntitlements.ApiFactory.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_MusicClientFactory
	{
		private static Nokia.Music.Private.IMusicClientFactory _MusicClientFactory;
		public static Nokia.Music.Private.IMusicClientFactory Get(int depth = 0)
		{
			if (_MusicClientFactory != null) return _MusicClientFactory;
			Nokia.Media.MusicClient.Models.CommonFeatures.MusicApiFactory _depInstance;
			lock (typeof(Nokia.Music.Private.IMusicClientFactory))
			{
				if (_MusicClientFactory != null) return _MusicClientFactory;
				_depInstance = new Nokia.Media.MusicClient.Models.CommonFeatures.MusicApiFactory(
					Kernel_MusicClientLogger.Get(depth+1),
					Kernel_ApplicationCulture.Get(depth+1),
					Kernel_EntertainmentServiceApiSettings.Get(depth+1),
					Kernel_NokiaAccountSettings.Get(depth+1),
					Kernel_VersionModel.Get(depth+1));
				_MusicClientFactory = _depInstance;
			}
			// The auth header provider is resolved only after _MusicClientFactory is stored, so if
			// it needs the factory again it receives the cached one.
			_depInstance.AuthHeaderDataProvider = Kernel_AuthHeaderDataProvider.Get(depth+1);
			_depInstance.MusicClientLogger = Kernel_MusicClientLogger.Get(depth+1);
			return _MusicClientFactory;
		}

		public static void Clear()
		{
			_MusicClientFactory = null;
		}

		public static void Rebind(Nokia.Music.Private.IMusicClientFactory value)
		{
			_MusicClientFactory = value;
		}
	}

	/// <summary>
	/// Takes no constructor arguments. The building caller sets all five dependencies as properties
	/// after the instance is stored.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_UpdateManager
	{
		private static Nokia.Media.MusicClient.Models.Version.IUpdateManager _UpdateManager;
		public static Nokia.Media.MusicClient.Models.Version.IUpdateManager Get(int depth = 0)
		{
			if (_UpdateManager != null) return _UpdateManager;
			Nokia.Media.MusicClient.Models.Version.UpdateManager _depInstance;
			lock (typeof(Nokia.Media.MusicClient.Models.Version.IUpdateManager))
			{
				if (_UpdateManager != null) return _UpdateManager;
				_depInstance = new Nokia.Media.MusicClient.Models.Version.UpdateManager();
				_UpdateManager = _depInstance;
			}
			_depInstance.ApplicationSettings = Kernel_ApplicationSettings.Get(depth+1);
			_depInstance.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
			_depInstance.FeatureInjection = Kernel_FeatureInjection.Get(depth+1);
			_depInstance.VersionModel = Kernel_VersionModel.Get(depth+1);
			_depInstance.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth+1);
			return _UpdateManager;
		}

		public static void Clear()
		{
			_UpdateManager = null;
		}

		public static void Rebind(Nokia.Media.MusicClient.Models.Version.IUpdateManager value)
		{
			_UpdateManager = value;
		}
	}

	/// <summary>
	/// The audio agent's IPlaylistProviderFactory is served by ForegroundPlaylistProviderFactory
	/// from the radio models.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_PlaylistProviderFactory
	{
		private static Nokia.Media.AudioAgent.IPlaylistProviderFactory _PlaylistProviderFactory;
		public static Nokia.Media.AudioAgent.IPlaylistProviderFactory Get(int depth = 0)
		{
			if (_PlaylistProviderFactory != null) return _PlaylistProviderFactory;
			lock (typeof(Nokia.Media.AudioAgent.IPlaylistProviderFactory))
			{
				if (_PlaylistProviderFactory != null) return _PlaylistProviderFactory;
				var _depInstance = new Nokia.Media.MusicClient.Models.Radio.ForegroundPlaylistProviderFactory();
				_PlaylistProviderFactory = _depInstance;
			}
			return _PlaylistProviderFactory;
		}

		public static void Clear()
		{
			_PlaylistProviderFactory = null;
		}

		public static void Rebind(Nokia.Media.AudioAgent.IPlaylistProviderFactory value)
		{
			_PlaylistProviderFactory = value;
		}
	}

	/// <summary>
	/// Builds the one ApplicationCulture that Kernel_ChangeApplicationCulture and
	/// Kernel_ApplicationCulture hand out under their two interfaces. StoreSettingsModel receives
	/// it through the first, and MusicApiFactory and DeviceEntitlements through the second.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Concrete_ApplicationCulture
	{
		private static Nokia.Utilities.Culture.ApplicationCulture _ApplicationCulture;
		public static Nokia.Utilities.Culture.ApplicationCulture Get(int depth = 0)
		{
			if (_ApplicationCulture != null) return _ApplicationCulture;
			lock (typeof(Nokia.Utilities.Culture.ApplicationCulture))
			{
				if (_ApplicationCulture != null) return _ApplicationCulture;
				var _depInstance = new Nokia.Utilities.Culture.ApplicationCulture();
				_ApplicationCulture = _depInstance;
			}
			return _ApplicationCulture;
		}

		/// <summary>
		/// Clearing here can split the two interfaces. For example, if Kernel_ApplicationCulture
		/// already cached object A and Kernel_ChangeApplicationCulture is resolved for the first
		/// time after this Clear, it gets a new object B.
		/// </summary>
		public static void Clear()
		{
			_ApplicationCulture = null;
		}

		public static void Rebind(Nokia.Utilities.Culture.ApplicationCulture value)
		{
			_ApplicationCulture = value;
		}
	}

	[CoverageExcludeAttribute]
	public static class Kernel_ChangeApplicationCulture
	{
		private static Nokia.Utilities.Culture.IChangeApplicationCulture _ChangeApplicationCulture;
		public static Nokia.Utilities.Culture.IChangeApplicationCulture Get(int depth = 0)
		{
			if (_ChangeApplicationCulture != null) return _ChangeApplicationCulture;
			// This holder has no lock, but the concrete holder builds under its own lock. Two
			// simultaneous first calls therefore both store the same concrete instance.
			var _depInstance = Concrete_ApplicationCulture.Get(depth+1);
			_ChangeApplicationCulture = _depInstance;
			return _depInstance;
		}

		public static void Clear()
		{
			_ChangeApplicationCulture = null;
		}

		public static void Rebind(Nokia.Utilities.Culture.IChangeApplicationCulture value)
		{
			_ChangeApplicationCulture = value;
		}
	}

	[CoverageExcludeAttribute]
	public static class Kernel_ApplicationCulture
	{
		private static Nokia.Utilities.Culture.IApplicationCulture _ApplicationCulture;
		public static Nokia.Utilities.Culture.IApplicationCulture Get(int depth = 0)
		{
			if (_ApplicationCulture != null) return _ApplicationCulture;
			var _depInstance = Concrete_ApplicationCulture.Get(depth+1);
			_ApplicationCulture = _depInstance;
			return _depInstance;
		}

		public static void Clear()
		{
			_ApplicationCulture = null;
		}

		public static void Rebind(Nokia.Utilities.Culture.IApplicationCulture value)
		{
			_ApplicationCulture = value;
		}
	}

	/// <summary>
	/// StoreSettingsModel, DeviceEntitlements and DeviceIdentifiersModel all request the serialiser
	/// here, so all three receive this one instance while it stays cached.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_Serialiser
	{
		private static Nokia.Utilities.Serialisation.ISerialiser _Serialiser;
		public static Nokia.Utilities.Serialisation.ISerialiser Get(int depth = 0)
		{
			if (_Serialiser != null) return _Serialiser;
			lock (typeof(Nokia.Utilities.Serialisation.ISerialiser))
			{
				if (_Serialiser != null) return _Serialiser;
				var _depInstance = new Nokia.Utilities.Serialisation.Serialiser();
				_Serialiser = _depInstance;
			}
			return _Serialiser;
		}

		public static void Clear()
		{
			_Serialiser = null;
		}

		public static void Rebind(Nokia.Utilities.Serialisation.ISerialiser value)
		{
			_Serialiser = value;
		}
	}

	/// <summary>
	/// Cached, locked holder for a parameterless PhoneTasks.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_PhoneTasks
	{
		private static Nokia.Utilities.Phone.Tasks.IPhoneTasks _PhoneTasks;
		public static Nokia.Utilities.Phone.Tasks.IPhoneTasks Get(int depth = 0)
		{
			if (_PhoneTasks != null) return _PhoneTasks;
			lock (typeof(Nokia.Utilities.Phone.Tasks.IPhoneTasks))
			{
				if (_PhoneTasks != null) return _PhoneTasks;
				var _depInstance = new Nokia.Utilities.Phone.Tasks.PhoneTasks();
				_PhoneTasks = _depInstance;
			}
			return _PhoneTasks;
		}

		public static void Clear()
		{
			_PhoneTasks = null;
		}

		public static void Rebind(Nokia.Utilities.Phone.Tasks.IPhoneTasks value)
		{
			_PhoneTasks = value;
		}
	}

	/// <summary>
	/// Cached, locked holder for a parameterless LiveTileManager.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_LiveTileManager
	{
		private static Nokia.Utilities.Phone.LiveTiles.ILiveTileManager _LiveTileManager;
		public static Nokia.Utilities.Phone.LiveTiles.ILiveTileManager Get(int depth = 0)
		{
			if (_LiveTileManager != null) return _LiveTileManager;
			lock (typeof(Nokia.Utilities.Phone.LiveTiles.ILiveTileManager))
			{
				if (_LiveTileManager != null) return _LiveTileManager;
				var _depInstance = new Nokia.Utilities.Phone.LiveTiles.LiveTileManager();
				_LiveTileManager = _depInstance;
			}
			return _LiveTileManager;
		}

		public static void Clear()
		{
			_LiveTileManager = null;
		}

		public static void Rebind(Nokia.Utilities.Phone.LiveTiles.ILiveTileManager value)
		{
			_LiveTileManager = value;
		}
	}

	/// <summary>
	/// Cached, locked holder for a parameterless UserIdleDetection.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_UserIdleDetection
	{
		private static Nokia.Utilities.Phone.Shell.IUserIdleDetection _UserIdleDetection;
		public static Nokia.Utilities.Phone.Shell.IUserIdleDetection Get(int depth = 0)
		{
			if (_UserIdleDetection != null) return _UserIdleDetection;
			lock (typeof(Nokia.Utilities.Phone.Shell.IUserIdleDetection))
			{
				if (_UserIdleDetection != null) return _UserIdleDetection;
				var _depInstance = new Nokia.Utilities.Phone.Shell.UserIdleDetection();
				_UserIdleDetection = _depInstance;
			}
			return _UserIdleDetection;
		}

		public static void Clear()
		{
			_UserIdleDetection = null;
		}

		public static void Rebind(Nokia.Utilities.Phone.Shell.IUserIdleDetection value)
		{
			_UserIdleDetection = value;
		}
	}

	/// <summary>
	/// One NavigationModel built from the navigation host and the dispatcher service, shared by
	/// Kernel_NavigationModel and Kernel_NativeNavigation.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Concrete_NavigationModel
	{
		private static Nokia.Utilities.Phone.Navigation.NavigationModel _NavigationModel;
		public static Nokia.Utilities.Phone.Navigation.NavigationModel Get(int depth = 0)
		{
			if (_NavigationModel != null) return _NavigationModel;
			lock (typeof(Nokia.Utilities.Phone.Navigation.NavigationModel))
			{
				if (_NavigationModel != null) return _NavigationModel;
				// Both arguments are resolved while this holder's lock is held, before
				// _NavigationModel is set.
				var _depInstance = new Nokia.Utilities.Phone.Navigation.NavigationModel(
					Kernel_NavigationHost.Get(depth+1),
					Kernel_ApplicationDispatcherService.Get(depth+1));
				_NavigationModel = _depInstance;
			}
			return _NavigationModel;
		}

		public static void Clear()
		{
			_NavigationModel = null;
		}

		public static void Rebind(Nokia.Utilities.Phone.Navigation.NavigationModel value)
		{
			_NavigationModel = value;
		}
	}

	[CoverageExcludeAttribute]
	public static class Kernel_NavigationModel
	{
		private static Nokia.Utilities.Phone.Navigation.INavigationModel _NavigationModel;
		public static Nokia.Utilities.Phone.Navigation.INavigationModel Get(int depth = 0)
		{
			// After the first call this returns its own stored reference, independent of later
			// Clear or Rebind calls on Concrete_NavigationModel.
			if (_NavigationModel != null) return _NavigationModel;
			var _depInstance = Concrete_NavigationModel.Get(depth+1);
			_NavigationModel = _depInstance;
			return _depInstance;
		}

		public static void Clear()
		{
			_NavigationModel = null;
		}

		public static void Rebind(Nokia.Utilities.Phone.Navigation.INavigationModel value)
		{
			_NavigationModel = value;
		}
	}

	/// <summary>
	/// Hands out the same NavigationModel as INativeNavigation, so native navigation and the
	/// navigation model interface act on one object while both holders stay cached.
	/// </summary>
	[CoverageExcludeAttribute]
	public static class Kernel_NativeNavigation
	{
		private static Nokia.Utilities.Phone.Navigation.INativeNavigation _NativeNavigation;
		public static Nokia.Utilities.Phone.Navigation.INativeNavigation Get(int depth = 0)
		{
			if (_NativeNavigation != null) return _NativeNavigation;
			var _depInstance = Concrete_NavigationModel.Get(depth+1);
			_NativeNavigation = _depInstance;
			return _depInstance;
		}

		public static void Clear()
		{
			_NativeNavigation = null;
		}

		public static void Rebind(Nokia.Utilities.Phone.Navigation.INativeNavigation value)
		{
			_NativeNavigation = value;
		}
	}
}
