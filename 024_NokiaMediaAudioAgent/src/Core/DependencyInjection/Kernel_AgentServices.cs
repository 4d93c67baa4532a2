/*
 * Hands out the audio agent's services through one static class per service, each with Get, Clear
 * and Rebind over a single static field. Get takes one of two shapes. Some Get methods build a new
 * instance on every call and store it. Others build the instance once and return the cached one,
 * using a null check, a lock on the service interface's Type, and a second null check. Get
 * resolves dependencies by calling other kernel classes' Get with depth + 1, so one top-level
 * request, such as for the playback controller, fans out into a tree of nested Gets.
 */
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Device;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Media.AudioAgent.Core.DependencyInjection;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_VcdnSettings
    {
        static Nokia.Media.MusicClient.Models.Environment.Xml.IVcdnSettings _VcdnSettings;
        
        /// <summary>
        /// Builds a new VcdnSettings on every call and overwrites the field, so a value given to
        /// Rebind, or the null left by Clear, is replaced on the next Get, and no two callers share
        /// an instance.
        /// </summary>
        public static Nokia.Media.MusicClient.Models.Environment.Xml.IVcdnSettings Get(int depth = 0)
        {
            var value = new Nokia.Media.MusicClient.Models.Environment.Xml.VcdnSettings();
            _VcdnSettings = value;
            return _VcdnSettings;
        }
        


        public static void Clear()
        {
            _VcdnSettings = null;
        }

        public static void Rebind(Nokia.Media.MusicClient.Models.Environment.Xml.IVcdnSettings value)
        {
            _VcdnSettings = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_NokiaAccountSettings
    {
        static Nokia.Media.MusicClient.Models.Environment.Xml.INokiaAccountSettings _NokiaAccountSettings;
        
        /// <summary>
        /// Builds one NokiaAccountSettings lazily and returns that same instance until Clear or
        /// Rebind changes the field.
        /// </summary>
        public static Nokia.Media.MusicClient.Models.Environment.Xml.INokiaAccountSettings Get(int depth = 0)
        {
            // Once an instance exists, including one set by Rebind, this fast path returns it
            // without taking the lock.
            if(_NokiaAccountSettings != null)
            {
                return _NokiaAccountSettings;
            }
            // Locks on the interface's Type object, which is different for each service kind here,
            // so Gets for different services don't wait on each other.
            lock(typeof(Nokia.Media.MusicClient.Models.Environment.Xml.INokiaAccountSettings))
            {
                // Checked again inside the lock because another thread may have built the instance
                // while this one waited, and that instance is kept instead of making a second.
                if(_NokiaAccountSettings != null)
                {
                    return _NokiaAccountSettings;
                }
                var value = new Nokia.Media.MusicClient.Models.Environment.Xml.NokiaAccountSettings();
                _NokiaAccountSettings = value;
            }
            return _NokiaAccountSettings;
        }
        


        public static void Clear()
        {
            // Only nulls the field: objects already handed out keep their references, and the next
            // Get builds a fresh instance.
            _NokiaAccountSettings = null;
        }

        public static void Rebind(Nokia.Media.MusicClient.Models.Environment.Xml.INokiaAccountSettings value)
        {
            // Replaces the cached instance, for example with a substitute for tests; every later
            // Get returns a non-null value set here until the field changes again.
            _NokiaAccountSettings = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_EntertainmentServiceApiSettings
    {
        static Nokia.Media.MusicClient.Models.Environment.Xml.IEntertainmentServiceApiSettings _EntertainmentServiceApiSettings;
        
        public static Nokia.Media.MusicClient.Models.Environment.Xml.IEntertainmentServiceApiSettings Get(int depth = 0)
        {
            if(_EntertainmentServiceApiSettings != null)
            {
                return _EntertainmentServiceApiSettings;
            }
            lock(typeof(Nokia.Media.MusicClient.Models.Environment.Xml.IEntertainmentServiceApiSettings))
            {
                if(_EntertainmentServiceApiSettings != null)
                {
                    return _EntertainmentServiceApiSettings;
                }
                var value = new Nokia.Media.MusicClient.Models.Environment.Xml.EntertainmentServiceApiSettings();
                _EntertainmentServiceApiSettings = value;
            }
            return _EntertainmentServiceApiSettings;
        }

        public static void Clear()
        {
            _EntertainmentServiceApiSettings = null;
        }

        public static void Rebind(Nokia.Media.MusicClient.Models.Environment.Xml.IEntertainmentServiceApiSettings value)
        {
            _EntertainmentServiceApiSettings = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_BackgroundEventsFactory
    {
        static IBackgroundEventsFactory _BackgroundEventsFactory;
        
        /// <summary>
        /// Builds a new factory on every call, each with whatever Kernel_Serialiser.Get returns at
        /// that moment.
        /// </summary>
        public static IBackgroundEventsFactory Get(int depth = 0)
        {
            var value = new BackgroundEventsFactory(Kernel_Serialiser.Get(depth + 1));
            _BackgroundEventsFactory = value;
            return _BackgroundEventsFactory;
        }
        


        public static void Clear()
        {
            _BackgroundEventsFactory = null;
        }

        public static void Rebind(IBackgroundEventsFactory value)
        {
            _BackgroundEventsFactory = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_BackgroundPlaybackController
    {
        static IBackgroundPlaybackController _BackgroundPlaybackController;
        
        /// <summary>
        /// Builds a new controller on every call and fills its eleven dependencies by property
        /// injection, each through that service's own Get.
        /// </summary>
        public static IBackgroundPlaybackController Get(int depth = 0)
        {
            var value = new BackgroundPlaybackController();
            // The field holds the controller before its properties are set, so until this Get
            // returns, the stored instance is only partly filled.
            _BackgroundPlaybackController = value;
            value.BackgroundAuthProvider = Kernel_BackgroundAuthorisationProvider.Get(depth + 1);
            // This creates one new events factory, and the events manager assigned below builds
            // another through its own Get, so the controller and its events manager don't share a
            // factory.
            value.BackgroundEventsFactory = Kernel_BackgroundEventsFactory.Get(depth + 1);
            value.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            value.Events = Kernel_PlayerEventsManager.Get(depth + 1);
            value.ImageCachePipeline = Kernel_ImageCachePipeline.Get(depth + 1);
            value.NowPlayingTileModel = Kernel_NowPlayingTileModel.Get(depth + 1);
            value.PlaylistFactory = Kernel_PlaylistProviderFactory.Get(depth + 1);
            value.RepositoryProvider = Kernel_RadioDataRepositoryProvider.Get(depth + 1);
            value.RestoreModel = Kernel_RestoreModel.Get(depth + 1);
            value.Serialiser = Kernel_Serialiser.Get(depth + 1);
            value.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            return _BackgroundPlaybackController;
        }
        


        public static void Clear()
        {
            _BackgroundPlaybackController = null;
        }

        public static void Rebind(IBackgroundPlaybackController value)
        {
            _BackgroundPlaybackController = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_MusicClientLogger
    {
        static Nokia.Media.AudioAgent.Core.Models.Logging.IMusicClientLogger _MusicClientLogger;
        
        /// <summary>
        /// Built once, so the same logger goes to the store settings, restore models, local
        /// playlist manager and playback controllers obtained through this kernel while it stays
        /// cached.
        /// </summary>
        public static Nokia.Media.AudioAgent.Core.Models.Logging.IMusicClientLogger Get(int depth = 0)
        {
            if(_MusicClientLogger != null)
            {
                return _MusicClientLogger;
            }
            lock(typeof(Nokia.Media.AudioAgent.Core.Models.Logging.IMusicClientLogger))
            {
                if(_MusicClientLogger != null)
                {
                    return _MusicClientLogger;
                }
                // Construction runs inside the lock, so the four nested Gets execute while the
                // lock is held.
                var value = new Nokia.Media.AudioAgent.Core.Models.Logging.MusicClientLogger(Kernel_VersionModel.Get(depth + 1), Kernel_Serialiser.Get(depth + 1), Kernel_DeviceIdentifiers.Get(depth + 1), Kernel_ClientSharedSettingsProvider.Get(depth + 1));
                _MusicClientLogger = value;
            }
            return _MusicClientLogger;
        }
        


        public static void Clear()
        {
            _MusicClientLogger = null;
        }

        public static void Rebind(Nokia.Media.AudioAgent.Core.Models.Logging.IMusicClientLogger value)
        {
            _MusicClientLogger = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_VersionModel
    {
        static Nokia.Media.AudioAgent.Core.Models.Version.IVersionModel _VersionModel;
        
        /// <summary>
        /// Returns a new VersionModel on each call; the cached logger keeps the one made for it at
        /// its creation.
        /// </summary>
        public static Nokia.Media.AudioAgent.Core.Models.Version.IVersionModel Get(int depth = 0)
        {
            var value = new Nokia.Media.AudioAgent.Core.Models.Version.VersionModel();
            _VersionModel = value;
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

    [CoverageExcludeAttribute]
    public static class Kernel_DeviceIdentifiers
    {
        static Nokia.Utilities.Phone.Device.IDeviceIdentifiers _DeviceIdentifiers;
        
        /// <summary>
        /// Returns a new instance on each call, wrapping the serialiser returned at that moment.
        /// </summary>
        public static Nokia.Utilities.Phone.Device.IDeviceIdentifiers Get(int depth = 0)
        {
            var value = new Nokia.Media.AudioAgent.Core.Models.Device.DeviceIdentifiersModel(Kernel_Serialiser.Get(depth + 1));
            _DeviceIdentifiers = value;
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

    [CoverageExcludeAttribute]
    public static class Kernel_OfflineCore
    {
        static Nokia.Media.AudioAgent.Core.Models.Radio.IOfflineCore _OfflineCore;
        
        /// <summary>
        /// OfflineCore is also new on every call, so nothing held in one instance carries over to
        /// the next Get.
        /// </summary>
        public static Nokia.Media.AudioAgent.Core.Models.Radio.IOfflineCore Get(int depth = 0)
        {
            var value = new Nokia.Media.AudioAgent.Core.Models.Radio.OfflineCore(Kernel_Serialiser.Get(depth + 1));
            _OfflineCore = value;
            return _OfflineCore;
        }
        


        public static void Clear()
        {
            _OfflineCore = null;
        }

        public static void Rebind(Nokia.Media.AudioAgent.Core.Models.Radio.IOfflineCore value)
        {
            _OfflineCore = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_RestoreModel
    {
        static Nokia.Media.AudioAgent.Core.Models.IRestoreModel _RestoreModel;
        
        public static Nokia.Media.AudioAgent.Core.Models.IRestoreModel Get(int depth = 0)
        {
            var value = new Nokia.Media.AudioAgent.Core.Models.RestoreModel(Kernel_Serialiser.Get(depth + 1));
            _RestoreModel = value;
            // The restore model is new on every Get, but the logger it receives is the cached one,
            // so every restore model shares a logger.
            value.MusicClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            return _RestoreModel;
        }
        


        public static void Clear()
        {
            _RestoreModel = null;
        }

        public static void Rebind(Nokia.Media.AudioAgent.Core.Models.IRestoreModel value)
        {
            _RestoreModel = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_PlayerEventsManager
    {
        static Nokia.Media.AudioAgent.Core.Player.IPlayerEventsManager _PlayerEventsManager;
        
        public static Nokia.Media.AudioAgent.Core.Player.IPlayerEventsManager Get(int depth = 0)
        {
            // Each events manager gets its own new events factory.
            var value = new Nokia.Media.AudioAgent.Core.Player.PlayerEventsManager(Kernel_BackgroundEventsFactory.Get(depth + 1));
            _PlayerEventsManager = value;
            return _PlayerEventsManager;
        }
        


        public static void Clear()
        {
            _PlayerEventsManager = null;
        }

        public static void Rebind(Nokia.Media.AudioAgent.Core.Player.IPlayerEventsManager value)
        {
            _PlayerEventsManager = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_LocalPlaylistManager
    {
        static ILocalPlaylistManager _LocalPlaylistManager;
        
        /// <summary>
        /// The instance is published only after ClientLogger, Media and Serialiser are set. Setting
        /// them outside the lock also avoids holding it during nested Get calls.
        /// </summary>
        public static ILocalPlaylistManager Get(int depth = 0)
        {
            if(_LocalPlaylistManager != null)
            {
                return _LocalPlaylistManager;
            }
            LocalPlaylistManager value = new LocalPlaylistManager();
            // These run on every call that finds no cached instance; callers that find it
            // already cached return early without reassigning.
            value.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            value.Media = Kernel_ZMedia.Get(depth + 1);
            value.Serialiser = Kernel_Serialiser.Get(depth + 1);
            lock(typeof(ILocalPlaylistManager))
            {
                if(_LocalPlaylistManager != null)
                {
                    return _LocalPlaylistManager;
                }
                // If two threads both pass the first check, both build a manager, but only the
                // first to reach here stores it; the other thread drops its own and returns the
                // stored one.
                _LocalPlaylistManager = value;
            }
            return _LocalPlaylistManager;
        }
        


        public static void Clear()
        {
            _LocalPlaylistManager = null;
        }

        public static void Rebind(ILocalPlaylistManager value)
        {
            _LocalPlaylistManager = value;
        }
    }

    [CoverageExcludeAttribute]
    public static class Kernel_StoreSettings
    {
        static Nokia.Media.MusicClient.Models.Environment.IStoreSettings _StoreSettings;
        
        public static Nokia.Media.MusicClient.Models.Environment.IStoreSettings Get(int depth = 0)
        {
            if(_StoreSettings != null)
            {
                return _StoreSettings;
            }
            lock(typeof(Nokia.Media.MusicClient.Models.Environment.IStoreSettings))
            {
                if(_StoreSettings != null)
                {
                    return _StoreSettings;
                }
                // Built inside the lock, so the culture, logger and serialiser Gets run while this
                // lock is held.
                var value = new BackgroundStoreSettings(Kernel_ChangeApplicationCulture.Get(depth + 1), Kernel_MusicClientLogger.Get(depth + 1), Kernel_Serialiser.Get(depth + 1));
                _StoreSettings = value;
            }
            return _StoreSettings;
        }
        
        /// <summary>
        /// Clearing the store settings does not clear the logger or serialiser they were built
        /// with; a rebuilt instance uses whatever those kernels return at that time.
        /// </summary>
        public static void Clear()
        {
            _StoreSettings = null;
        }

        public static void Rebind(Nokia.Media.MusicClient.Models.Environment.IStoreSettings value)
        {
            _StoreSettings = value;
        }
    }
}
