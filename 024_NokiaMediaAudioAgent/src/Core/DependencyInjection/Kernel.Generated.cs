/*
 * Lazily built, process-wide singletons for the services a background audio process uses, plus
 * settings classes that decrypt their values on first read. Each static holder caches one instance
 * and has Get, Clear and Rebind. Get returns the cached instance or builds one, building its
 * constructor arguments by calling other holders' Get with depth plus one, so one call can build a
 * whole chain of services. Rebind stores a given instance, Clear empties the holder so the next
 * Get rebuilds, and KernelCleardown clears every holder in one call. Most holders guard
 * construction with a double-checked lock, but the user location permission holder caches without
 * one, and the simple download and media cache holders build a new object on every call.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Nokia.Media.AudioAgent.Core.Data.Common;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.AudioAgent.Core.Models.CommonFeatures;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Media.AudioAgent.Core.Models.UserHistory;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Device;
using Nokia.Utilities.Phone.LiveTiles;
using Nokia.Utilities.Phone.Location;
using ZMedia;
namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    #region Kernel code

    /// <summary>
    /// Caches whatever the concrete geo provider holder returns as the user location permission, so
    /// this interface and that provider resolve to the same object while both are cached.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_UserLocationPermission
    {
        /// <summary>
        /// Null until the first Get or a Rebind, and null again after Clear.
        /// </summary>
        private static IUserLocationPermission _UserLocationPermission;

        /// <summary>
        /// There is no lock here. Two threads that both see null will each call the concrete
        /// provider's Get, and the last assignment wins.
        /// </summary>
        public static IUserLocationPermission Get(int depth = 0)
        {
            if (_UserLocationPermission != null) return _UserLocationPermission;

            // The assignment expression both caches and returns the provider's result. If that
            // result is null, the next call asks the provider again.
            return _UserLocationPermission = Concrete_GeoProvider.Get(depth + 1);
        }

        /// <summary>
        /// Only drops this cached reference. The concrete geo provider holder keeps its own copy
        /// until it is cleared as well.
        /// </summary>
        public static void Clear()
        {
            _UserLocationPermission = null;
        }
        /// <summary>
        /// Passing null has the same effect as Clear: the next Get goes back to the concrete geo
        /// provider.
        /// </summary>
        public static void Rebind(IUserLocationPermission value)
        {
            _UserLocationPermission = value;
        }
    }

    /// <summary>
    /// Holds the geo provider settings singleton, built with no dependencies.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_GeoProviderSettings
    {
        private static IGeoProviderSettings _GeoProviderSettings;
        /// <summary>
        /// The depth argument is accepted for the same signature as the other holders, but no
        /// dependency is requested here.
        /// </summary>
        public static IGeoProviderSettings Get(int depth = 0)
        {
            // Fast path without the lock once the instance exists.
            if (_GeoProviderSettings != null) return _GeoProviderSettings;  
            
            // typeof yields one shared Type object per type, so every caller resolving this
            // interface locks the same object.
            lock (typeof(IGeoProviderSettings))
            {
                // Second check: a thread that waited on the lock while another built the instance
                // returns that instance instead of building a second one.
                if (_GeoProviderSettings != null) return _GeoProviderSettings;
                
                _GeoProviderSettings = new BackgroundGeoProviderSettings();
            }

            return _GeoProviderSettings;
        }

        public static void Clear()
        {
            _GeoProviderSettings = null;
        }
        public static void Rebind(IGeoProviderSettings value)
        {
            _GeoProviderSettings = value;
        }
    }
    /// <summary>
    /// Holds the music API client factory, which needs five constructor dependencies and four more
    /// that are assigned as properties after construction.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_MusicClientFactory
    {
        private static IMusicClientFactory _MusicClientFactory;
        public static IMusicClientFactory Get(int depth = 0)
        {
            if (_MusicClientFactory != null) return _MusicClientFactory;  
            
            lock (typeof(IMusicClientFactory))
            {
                // When another thread built the factory while this one waited, that thread has
                // already set the properties, and this return skips the property block below.
                if (_MusicClientFactory != null) return _MusicClientFactory;
                
                // Each dependency is built in argument order, with depth one greater than this
                // call's, while this holder's lock is held.
                _MusicClientFactory = new BackgroundMusicApiFactory(musicClientLogger: Kernel_MusicClientLogger.Get(depth + 1), applicationCulture: Kernel_ApplicationCulture.Get(depth + 1), entertainmentServiceApiSettings: Kernel_EntertainmentServiceApiSettings.Get(depth + 1), nokiaAccountSettings: Kernel_NokiaAccountSettings.Get(depth + 1), version: Kernel_VersionModel.Get(depth + 1));
            }

            ((BackgroundMusicApiFactory)_MusicClientFactory)
                .ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            ((BackgroundMusicApiFactory)_MusicClientFactory)
                .Serialiser = Kernel_Serialiser.Get(depth + 1);
            ((BackgroundMusicApiFactory)_MusicClientFactory)
                .AuthHeaderDataProvider = Kernel_AuthHeaderDataProvider.Get(depth + 1);
            ((BackgroundMusicApiFactory)_MusicClientFactory)
                .MusicClientLogger = Kernel_MusicClientLogger.Get(depth + 1);

            // Only the call that constructed the factory gets here. It set the logger, serialiser
            // and auth header provider outside the lock, asking the logger holder for the same
            // logger twice more.
            return _MusicClientFactory;
        }

        public static void Clear()
        {
            _MusicClientFactory = null;
        }
        /// <summary>
        /// A value stored here is returned by the fast path on the next Get, so the property
        /// assignments and casts are not applied to it.
        /// </summary>
        public static void Rebind(IMusicClientFactory value)
        {
            _MusicClientFactory = value;
        }
    }
    /// <summary>
    /// Holds the device information singleton, built with no dependencies.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_DeviceInfo
    {
        private static IDeviceInfo _DeviceInfo;
        public static IDeviceInfo Get(int depth = 0)
        {
            if (_DeviceInfo != null) return _DeviceInfo;  
            
            lock (typeof(IDeviceInfo))
            {
                if (_DeviceInfo != null) return _DeviceInfo;
                
                // Constructed inside the lock, so at most one instance exists until Clear or
                // Rebind replaces it.
                _DeviceInfo = new DeviceInfo();
            }

            return _DeviceInfo;
        }

        public static void Clear()
        {
            _DeviceInfo = null;
        }
        public static void Rebind(IDeviceInfo value)
        {
            _DeviceInfo = value;
        }
    }

    /// <summary>
    /// Holds the client shared settings provider, which is built around the shared serialiser.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_ClientSharedSettingsProvider
    {
        private static IClientSharedSettingsProvider _ClientSharedSettingsProvider;
        public static IClientSharedSettingsProvider Get(int depth = 0)
        {
            if (_ClientSharedSettingsProvider != null) return _ClientSharedSettingsProvider;  
            
            lock (typeof(IClientSharedSettingsProvider))
            {
                if (_ClientSharedSettingsProvider != null) return _ClientSharedSettingsProvider;
                
                // The serialiser comes from its own holder, so this provider and the others built
                // here share one serialiser while it stays cached.
                _ClientSharedSettingsProvider = new ClientSharedSettingsProvider(serialiser: Kernel_Serialiser.Get(depth + 1));
            }

            return _ClientSharedSettingsProvider;
        }

        public static void Clear()
        {
            _ClientSharedSettingsProvider = null;
        }
        public static void Rebind(IClientSharedSettingsProvider value)
        {
            _ClientSharedSettingsProvider = value;
        }
    }

    /// <summary>
    /// Holds the common data context, built from the shared serialiser and the radio data
    /// repository.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_CommonDataContext
    {
        private static ICommonDataContext _CommonDataContext;
        public static ICommonDataContext Get(int depth = 0)
        {
            if (_CommonDataContext != null) return _CommonDataContext;  
            
            lock (typeof(ICommonDataContext))
            {
                if (_CommonDataContext != null) return _CommonDataContext;
                
                // The serialiser and repository are resolved while this lock is held, so their
                // holders take their own locks inside this one.
                _CommonDataContext = new CommonDataContext(serialiser: Kernel_Serialiser.Get(depth + 1), radioDataRepository: Kernel_RadioDataRepository.Get(depth + 1));
            }

            return _CommonDataContext;
        }

        public static void Clear()
        {
            _CommonDataContext = null;
        }
        public static void Rebind(ICommonDataContext value)
        {
            _CommonDataContext = value;
        }
    }
    /// <summary>
    /// Holds the dispatcher singleton for the background process, built with no dependencies.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_Dispatcher
    {
        private static IDispatcher _Dispatcher;
        public static IDispatcher Get(int depth = 0)
        {
            if (_Dispatcher != null) return _Dispatcher;  
            
            lock (typeof(IDispatcher))
            {
                if (_Dispatcher != null) return _Dispatcher;

                // Built only when the field is still null inside the lock, which gives one
                // dispatcher per cache lifetime.
                _Dispatcher = new BackgroundDispatcher();
            }

            return _Dispatcher;
        }

        public static void Clear()
        {
            _Dispatcher = null;
        }
        public static void Rebind(IDispatcher value)
        {
            _Dispatcher = value;
        }
    }
    /// <summary>
    /// Holds the live tile manager singleton, built with no dependencies.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_LiveTileManager
    {
        private static ILiveTileManager _LiveTileManager;
        public static ILiveTileManager Get(int depth = 0)
        {
            if (_LiveTileManager != null) return _LiveTileManager;  
            
            lock (typeof(ILiveTileManager))
            {
                if (_LiveTileManager != null) return _LiveTileManager;
                
                // Constructed under the lock, like the other parameterless singletons in this
                // file.
                _LiveTileManager = new BackgroundLiveTileManager();
            }

            return _LiveTileManager;
        }

        public static void Clear()
        {
            _LiveTileManager = null;
        }
        public static void Rebind(ILiveTileManager value)
        {
            _LiveTileManager = value;
        }
    }
    /// <summary>
    /// Holds the user event factory, the holder with the most dependencies in this file: eight
    /// services drawn from other holders.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_UserEventFactory
    {
        private static IUserEventFactory _UserEventFactory;
        public static IUserEventFactory Get(int depth = 0)
        {
            if (_UserEventFactory != null) return _UserEventFactory;

            lock (typeof(IUserEventFactory))
            {
                if (_UserEventFactory != null) return _UserEventFactory;

                // Resolving the user location permission also goes through the concrete geo
                // provider, as the geo provider argument does. Every dependency here is cached by
                // its holder, so the factory shares them with the other services built here.
                _UserEventFactory = new UserEventFactory(geoProvider: Kernel_GeoProvider.Get(depth + 1), userLocationPermission: Kernel_UserLocationPermission.Get(depth + 1), clientSharedSettingsProvider: Kernel_ClientSharedSettingsProvider.Get(depth + 1), storeSettings: Kernel_StoreSettings.Get(depth + 1), deviceInfo: Kernel_DeviceInfo.Get(depth + 1), deviceIdentifiers: Kernel_DeviceIdentifiers.Get(depth + 1), versionModel: Kernel_VersionModel.Get(depth + 1), deviceNetworkInformation: Kernel_DeviceNetworkInformation.Get(depth + 1));
            }

            return _UserEventFactory;
        }

        public static void Clear()
        {
            _UserEventFactory = null;
        }
        public static void Rebind(IUserEventFactory value)
        {
            _UserEventFactory = value;
        }
    }
    /// <summary>
    /// Holds the history singleton, built from the repository provider, serialiser, logger and
    /// music and video model.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_History
    {
        private static IHistory _History;
        public static IHistory Get(int depth = 0)
        {
            if (_History != null) return _History;  
            
            lock (typeof(IHistory))
            {
                if (_History != null) return _History;
                
                // Any exception thrown while a dependency is built leaves the field null, so a
                // later Get tries the whole chain again.
                _History = new BackgroundHistory(dataRepositoryProvider: Kernel_RadioDataRepositoryProvider.Get(depth + 1), serialiser: Kernel_Serialiser.Get(depth + 1), logger: Kernel_MusicClientLogger.Get(depth + 1), musicAndVideo: Kernel_MusicAndVideoModel.Get(depth + 1));
            }

            return _History;
        }

        public static void Clear()
        {
            _History = null;
        }
        public static void Rebind(IHistory value)
        {
            _History = value;
        }
    }
    /// <summary>
    /// Holds the simple download service. Unlike most holders here it does not reuse an instance.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_SimpleDownload
    {
        private static ISimpleDownload _SimpleDownload;
        public static ISimpleDownload Get(int depth = 0)
        {
            // A new object is built on every call, with its serialiser set by an object
            // initializer from the shared serialiser holder. The field only records the latest
            // result.
            return _SimpleDownload = new SimpleDownload{Serialiser = Kernel_Serialiser.Get(depth + 1)};
        }

        public static void Clear()
        {
            _SimpleDownload = null;
        }
        public static void Rebind(ISimpleDownload value)
        {
            _SimpleDownload = value;
        }
    }
    /// <summary>
    /// Holds the media cache. Like the simple download holder, it builds a new object on each Get.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_MediaCache
    {
        private static IMediaCache _MediaCache;
        public static IMediaCache Get(int depth = 0)
        {
            // Each call also builds a fresh simple download through that holder, so two media
            // caches never share one. The serialiser and network information come from cached
            // holders and are shared.
            return _MediaCache = new MediaCache(serialiser: Kernel_Serialiser.Get(depth + 1), simpleDownload: Kernel_SimpleDownload.Get(depth + 1), networkInformation: Kernel_DeviceNetworkInformation.Get(depth + 1));
        }

        public static void Clear()
        {
            _MediaCache = null;
        }
        public static void Rebind(IMediaCache value)
        {
            _MediaCache = value;
        }
    }

    #endregion

    #region Cleardown code
    /// <summary>
    /// Resets the whole dependency graph, so the next Get on any holder builds a new instance.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class KernelCleardown
    {
        /// <summary>
        /// Clear only drops cached references and disposes nothing. An object still held elsewhere
        /// keeps the dependencies it was built with, even after their holders are cleared.
        /// </summary>
        public static void Clear()
        {
            Kernel_VcdnSettings.Clear();
            Kernel_NokiaAccountSettings.Clear();
            Kernel_EntertainmentServiceApiSettings.Clear();
            Kernel_BackgroundEventsFactory.Clear();
            Kernel_BackgroundPlaybackController.Clear();
            Kernel_MusicClientLogger.Clear();
            Kernel_VersionModel.Clear();
            Kernel_DeviceIdentifiers.Clear();
            Kernel_OfflineCore.Clear();
            Kernel_RestoreModel.Clear();
            Kernel_PlayerEventsManager.Clear();
            Kernel_LocalPlaylistManager.Clear();
            Kernel_StoreSettings.Clear();
            Kernel_ZMedia.Clear();
            Kernel_ApplicationSettings.Clear();
            Kernel_PlaylistProviderFactory.Clear();
            // Both the concrete culture holder and the interface holder are cleared, so neither
            // can hand back a stale culture object afterward.
            Concrete_ApplicationCulture.Clear();
            Kernel_ChangeApplicationCulture.Clear();
            Kernel_ApplicationCulture.Clear();
            Kernel_Serialiser.Clear();
            Kernel_HttpWebRequest.Clear();
            Kernel_HttpWebRequestFactory.Clear();
            Kernel_TileFactory.Clear();
            Kernel_DeviceNetworkInformation.Clear();
            Kernel_MediaHistory.Clear();
            Concrete_BackgroundAuthorisationProvider.Clear();
            Kernel_BackgroundAuthorisationProvider.Clear();
            Kernel_AuthHeaderDataProvider.Clear();
            Kernel_HighQualityModel.Clear();
            Kernel_MusicAndVideoModel.Clear();
            Kernel_RadioDataRepository.Clear();
            Kernel_RadioDataRepositoryProvider.Clear();
            Kernel_ImageCachePipeline.Clear();
            Kernel_RadioDataContextFactory.Clear();
            Kernel_NowPlayingTileModel.Clear();
            Kernel_RadioPlaylistProvider.Clear();
            Kernel_NoTrackPlaylistProvider.Clear();
            Kernel_PreviewStationProvider.Clear();
            Kernel_GarvaToStationProvider.Clear();
            Kernel_LocalPlaylistProvider.Clear();
            Kernel_RadioRules.Clear();
            // The concrete geo provider is cleared together with the holders that cache its
            // result, so none of the three keeps the old provider.
            Concrete_GeoProvider.Clear();
            Kernel_GeoProvider.Clear();
            Kernel_UserLocationPermission.Clear();
            Kernel_GeoProviderSettings.Clear();
            Kernel_MusicClientFactory.Clear();
            Kernel_DeviceInfo.Clear();
            Kernel_ClientSharedSettingsProvider.Clear();
            Kernel_CommonDataContext.Clear();
            Kernel_Dispatcher.Clear();
            Kernel_LiveTileManager.Clear();
            Kernel_UserEventFactory.Clear();
            Kernel_History.Clear();
            Kernel_SimpleDownload.Clear();
            // After this the media cache holder has nothing cached, but it never reads its field,
            // so its Get is unchanged.
            Kernel_MediaCache.Clear();
            
            
        }
    }
    #endregion
}

/// <summary>
/// Attribute to support dependency injection
/// </summary>
public class InjectAttribute : System.Attribute
{
}

namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    /// <summary>
    /// Exposes service API settings whose values are stored as encrypted literals and decrypted by
    /// the base class's Decrypt.
    /// </summary>
    public sealed class EntertainmentServiceApiSettings : EncryptedSettingsBase, IEntertainmentServiceApiSettings
    {
        /// <summary>
        /// Each backing field caches one decrypted value after its first read.
        /// </summary>
        private string _accessToken;
        private string _entertainmentDomainPublic;
        private string _entertainmentDomainSecurePublic;


        public string AccessToken
        {
            // On first read the encrypted literal is decrypted, stored in the field and returned.
            // Later reads return the field. A null or empty result is not treated as cached, so
            // Decrypt runs again on the next read.
            get { return string.IsNullOrEmpty(_accessToken) ? _accessToken = Decrypt("a45F3k55Op9gQ9O7Ldi5OZbQxQw1ty0e3iHz3A1x8Ak=") : _accessToken; }
        }

        public string EntertainmentDomainPublic
        {
            // Same lazy decrypt-and-cache pattern as the access token, applied to a different
            // literal.
            get { return string.IsNullOrEmpty(_entertainmentDomainPublic) ? _entertainmentDomainPublic = Decrypt("UgiudoDtngS0pI2AjuQT2ARfcp7nFNrYgM0QFb7REo4=") : _entertainmentDomainPublic; }
        }

        public string EntertainmentDomainSecurePublic
        {
            get { return string.IsNullOrEmpty(_entertainmentDomainSecurePublic) ? _entertainmentDomainSecurePublic = Decrypt("WkqxBQFNgBmEkPMBn2lksbm3OFLXAQ11w928pX93Hyw=") : _entertainmentDomainSecurePublic; }
        }
    }
}

namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    /// <summary>
    /// Score survey settings, each value decrypted from an encrypted literal on first read and
    /// cached in its field.
    /// </summary>
    public sealed class NetPromoterScoreSettings : EncryptedSettingsBase, Nokia.Media.AudioAgent.Core.Models.INetPromoterScoreSettings
    {
        private string _id;
        private string _baseUrl;
        private string _sourceId;


        public string Id
        {
            // The IsNullOrEmpty test doubles as the "not yet decrypted" marker, so an empty
            // decrypted value is never kept.
            get { return string.IsNullOrEmpty(_id) ? _id = Decrypt("lukE6/m6vhAUFKeeCeuA4w==") : _id; }
        }

        public string BaseUrl
        {
            get { return string.IsNullOrEmpty(_baseUrl) ? _baseUrl = Decrypt("VYNONVl6Sy7nsPa0DzOWo7G7m6HGyKfnI+LmOAtF7XI=") : _baseUrl; }
        }

        public string SourceId
        {
            get { return string.IsNullOrEmpty(_sourceId) ? _sourceId = Decrypt("s6SvlGCLPpq2esoTIRSFNg==") : _sourceId; }
        }
    }
}

namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    /// <summary>
    /// Account settings with six values, each decrypted lazily and cached independently, so reading
    /// one does not decrypt the others.
    /// </summary>
    public sealed class NokiaAccountSettings : EncryptedSettingsBase, INokiaAccountSettings
    {
        private string _environment;
        private string _consumerKey;
        private string _consumerSecret;
        private string _realm;
        private string _supportUrl;
        private string _noaServiceId;


        public string Environment
        {
            // Decrypt is called with the literal on the first read that finds the field null or
            // empty. That result is stored and returned.
            get { return string.IsNullOrEmpty(_environment) ? _environment = Decrypt("zySEW8fzzrf6i3scqtP9ckkU2cziPGAAVHm+Pm+uqI4=") : _environment; }
        }

        public string ConsumerKey
        {
            get { return string.IsNullOrEmpty(_consumerKey) ? _consumerKey = Decrypt("fZ/UHVvgEPxD+oV+c9MKbSSywZtJREhaqhOcUTvwqsM=") : _consumerKey; }
        }

        public string ConsumerSecret
        {
            get { return string.IsNullOrEmpty(_consumerSecret) ? _consumerSecret = Decrypt("w8QBnDjn173W8KmpiwakAj03Xmv+gtXKUOpzmeA0Lpf=") : _consumerSecret; }
        }

        public string Realm
        {
            get { return string.IsNullOrEmpty(_realm) ? _realm = Decrypt("dXzpZWS4ISQ1uUX2hsB2GQ==") : _realm; }
        }

        public string SupportUrl
        {
            get { return string.IsNullOrEmpty(_supportUrl) ? _supportUrl = Decrypt("cWuxTX7xm2zQWwm5zyV26fkxrC/RKwFu42alKGHg1k8=") : _supportUrl; }
        }

        public string NoaServiceId
        {
            get { return string.IsNullOrEmpty(_noaServiceId) ? _noaServiceId = Decrypt("NdTDjGwTFkU4aHKDj0ZWIg==") : _noaServiceId; }
        }
    }
}

namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    /// <summary>
    /// Analytics collector settings with one lazily decrypted key.
    /// </summary>
    public sealed class NokiaAnalyticsCollectorSettings : EncryptedSettingsBase, INokiaAnalyticsCollectorSettings
    {
        private string _key;


        public string Key
        {
            // Decrypted once and cached unless the result is null or empty.
            get { return string.IsNullOrEmpty(_key) ? _key = Decrypt("HMFJpaWRX8/7/Vv2pYOZ5po/Wfj30MYxq0dQCNAZUTE=") : _key; }
        }
    }
}

namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    /// <summary>
    /// Card settings with a service id and a consumer key and secret, each decrypted on first
    /// access.
    /// </summary>
    public sealed class NokiaOpeAddCardSettings : EncryptedSettingsBase, INokiaOpeAddCardSettings
    {
        private string _serviceId;
        private string _consumerKey;
        private string _consumerSecret;


        public string ServiceId
        {
            // This property uses the same encrypted literal as the service id in the settings
            // class below.
            get { return string.IsNullOrEmpty(_serviceId) ? _serviceId = Decrypt("r4VmF9+B+Lxj26SHpAuUyqAaSLxY6yTHCvXBjwNsKz4=") : _serviceId; }
        }

        public string ConsumerKey
        {
            get { return string.IsNullOrEmpty(_consumerKey) ? _consumerKey = Decrypt("xWxS9KJEgAsfPRpJftH44Uiterv4X6n3hIHGXJgcyFs=") : _consumerKey; }
        }

        public string ConsumerSecret
        {
            get { return string.IsNullOrEmpty(_consumerSecret) ? _consumerSecret = Decrypt("8BskVEE/kRhI1t2axbjpkTQ2hIPv+PNFeup3bFg/LJ0=") : _consumerSecret; }
        }
    }
}

namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    /// <summary>
    /// Settings with an environment and a service id, decrypted lazily like the other settings
    /// classes.
    /// </summary>
    public sealed class NokiaOpeSettings : EncryptedSettingsBase, INokiaOpeSettings
    {
        private string _environment;
        private string _serviceId;


        public string Environment
        {
            get { return string.IsNullOrEmpty(_environment) ? _environment = Decrypt("Djt2D9bjupSruGTVoOiF9/S/pvpqnTPQVOc5F29GtKM=") : _environment; }
        }

        public string ServiceId
        {
            // The cached field belongs to this instance, so each settings object decrypts its own
            // copy on first read.
            get { return string.IsNullOrEmpty(_serviceId) ? _serviceId = Decrypt("r4VmF9+B+Lxj26SHpAuUyqAaSLxY6yTHCvXBjwNsKz4=") : _serviceId; }
        }
    }
}

namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    /// <summary>
    /// Holds the content delivery base address, decrypted from its literal on first read.
    /// </summary>
    public sealed class VcdnSettings : EncryptedSettingsBase, IVcdnSettings
    {
        private string _baseUrl;


        public string BaseUrl
        {
            // Caches the decrypted base address in the field, so later reads skip Decrypt unless
            // the stored value is null or empty.
            get { return string.IsNullOrEmpty(_baseUrl) ? _baseUrl = Decrypt("Und6+qrs35IxxHLIRTwKgplEh6oM+HYu3mbYZ5rkkqY=") : _baseUrl; }
        }
    }
}
