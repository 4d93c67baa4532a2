/*
 * Keeps one static slot per service and exposes it through Get, Clear and Rebind, so callers
 * resolve their dependencies without constructing them. Three lifetimes appear. Most holders build
 * their object once under a double-checked lock and cache it. Kernel_ApplicationState and
 * Kernel_ApplicationDispatcherService cache without a lock. Kernel_BackgroundHistoryEvents,
 * Kernel_SimpleDownload, Kernel_MediaCache, Kernel_BackgroundEventsFactory and Kernel_RestoreModel
 * build a new instance on every Get. Each Get passes depth plus one to the Get of every holder it
 * resolves from. Clear empties a slot, and Rebind puts a given object into it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Caches a single History built from seven resolved services. Clear makes the next Get build a
    /// fresh one, rebuilding all seven dependencies as well.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_History {
        private static Nokia.Media.AudioAgent.Core.Models.History.IHistory _History;
        /// <summary>
        /// The first unlocked check lets later calls return without taking the lock. The second
        /// check inside the lock stops two threads that both saw null from each building and
        /// storing a History. The lock is taken on the interface's Type object, so any other code
        /// that locks on that same Type shares it.
        /// </summary>
        public static Nokia.Media.AudioAgent.Core.Models.History.IHistory Get(int depth = 0) {
                if (_History != null) {
                    return _History;
                }
                
                lock (typeof(Nokia.Media.AudioAgent.Core.Models.History.IHistory)) {
                    if (_History != null) {
                        return _History;
                    }
                    
                    // Kernel_BackgroundHistoryEvents.Get builds a new BackgroundHistory on every
                    // call, so the one passed here belongs to this History alone and is not shared
                    // with any other caller of that Get.
                    _History = ((Nokia.Media.AudioAgent.Core.Models.History.IHistory)(new Nokia.Media.MusicClient.Models.History.History(Kernel_RadioDataRepositoryProvider.Get(depth + 1), Kernel_BackgroundHistoryEvents.Get(depth + 1), Kernel_FeatureInjection.Get(depth + 1), Kernel_Serialiser.Get(depth + 1), Kernel_PrivacySettings.Get(depth + 1), Kernel_MusicClientLogger.Get(depth + 1), Kernel_MusicAndVideoModel.Get(depth + 1))));
                }
                
                return _History;
        }
        /// <summary>
        /// Clear only empties this slot. Objects that already received the old History keep their
        /// reference to it.
        /// </summary>
        public static void Clear() {
            _History = null;
        }
        /// <summary>
        /// Later Get calls return the given value without building anything. Passing null has the
        /// same effect as Clear.
        /// </summary>
        public static void Rebind(Nokia.Media.AudioAgent.Core.Models.History.IHistory value) {
            _History = value;
        }
    }
    /// <summary>
    /// Get never reads its field. Every call constructs a new BackgroundHistory and overwrites the
    /// slot, so an object given to Rebind is replaced at the next Get and is never returned by it.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_BackgroundHistoryEvents {
        private static Nokia.Media.AudioAgent.Core.Models.History.IBackgroundHistoryEvents _BackgroundHistoryEvents;
        public static Nokia.Media.AudioAgent.Core.Models.History.IBackgroundHistoryEvents Get(int depth = 0) {
            _BackgroundHistoryEvents = ((Nokia.Media.AudioAgent.Core.Models.History.IBackgroundHistoryEvents)(new Nokia.Media.AudioAgent.Core.Models.History.BackgroundHistory(Kernel_RadioDataRepositoryProvider.Get(depth + 1), Kernel_Serialiser.Get(depth + 1), Kernel_MusicClientLogger.Get(depth + 1), Kernel_MusicAndVideoModel.Get(depth + 1))));
            return _BackgroundHistoryEvents;
        }
        public static void Clear() {
            _BackgroundHistoryEvents = null;
        }
        public static void Rebind(Nokia.Media.AudioAgent.Core.Models.History.IBackgroundHistoryEvents value) {
            _BackgroundHistoryEvents = value;
        }
    }
    /// <summary>
    /// Builds a new SimpleDownload on every Get. Like Kernel_BackgroundHistoryEvents, any object
    /// given to Rebind is overwritten by the next Get.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_SimpleDownload {
        private static Nokia.Media.AudioAgent.Core.Models.Caching.ISimpleDownload _SimpleDownload;
        public static Nokia.Media.AudioAgent.Core.Models.Caching.ISimpleDownload Get(int depth = 0) {
            var simpleDownload = new Nokia.Media.AudioAgent.Core.Models.Caching.SimpleDownload();
            _SimpleDownload = simpleDownload;
            // Serialiser is assigned as a property rather than passed to the constructor. The
            // object is returned only after that assignment, so callers never receive it without
            // one.
            simpleDownload.Serialiser = Kernel_Serialiser.Get(depth + 1);
            return _SimpleDownload;
        }
        public static void Clear() {
            _SimpleDownload = null;
        }
        public static void Rebind(Nokia.Media.AudioAgent.Core.Models.Caching.ISimpleDownload value) {
            _SimpleDownload = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_MediaCache {
        private static Nokia.Media.AudioAgent.Core.Models.Caching.IMediaCache _MediaCache;
        /// <summary>
        /// Each call creates a new MediaCache and, through Kernel_SimpleDownload, a new
        /// SimpleDownload for it, so no two MediaCache instances returned here share a downloader.
        /// </summary>
        public static Nokia.Media.AudioAgent.Core.Models.Caching.IMediaCache Get(int depth = 0) {
            _MediaCache = ((Nokia.Media.AudioAgent.Core.Models.Caching.IMediaCache)(new Nokia.Media.AudioAgent.Core.Models.Caching.MediaCache(Kernel_Serialiser.Get(depth + 1), Kernel_SimpleDownload.Get(depth + 1), Kernel_DeviceNetworkInformation.Get(depth + 1))));
            return _MediaCache;
        }
        public static void Clear() {
            _MediaCache = null;
        }
        public static void Rebind(Nokia.Media.AudioAgent.Core.Models.Caching.IMediaCache value) {
            _MediaCache = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_BackgroundEventsFactory {
        private static Nokia.Media.AudioAgent.Core.IBackgroundEventsFactory _BackgroundEventsFactory;
        /// <summary>
        /// Every call returns a new BackgroundEventsFactory. Kernel_PlayerEventsManager calls this
        /// only while creating its cached manager, so that manager keeps the one built at that
        /// moment.
        /// </summary>
        public static Nokia.Media.AudioAgent.Core.IBackgroundEventsFactory Get(int depth = 0) {
            _BackgroundEventsFactory = ((Nokia.Media.AudioAgent.Core.IBackgroundEventsFactory)(new Nokia.Media.AudioAgent.Core.BackgroundEventsFactory(Kernel_Serialiser.Get(depth + 1))));
            return _BackgroundEventsFactory;
        }
        public static void Clear() {
            _BackgroundEventsFactory = null;
        }
        public static void Rebind(Nokia.Media.AudioAgent.Core.IBackgroundEventsFactory value) {
            _BackgroundEventsFactory = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_PlayerEventsManager {
        private static Nokia.Media.AudioAgent.Core.Player.IPlayerEventsManager _PlayerEventsManager;
        /// <summary>
        /// Uses the same double-checked lock as Kernel_History. The manager and its events factory
        /// are built only on the first call, or the first call after Clear.
        /// </summary>
        public static Nokia.Media.AudioAgent.Core.Player.IPlayerEventsManager Get(int depth = 0) {
                if (_PlayerEventsManager != null) {
                    return _PlayerEventsManager;
                }
                
                lock (typeof(Nokia.Media.AudioAgent.Core.Player.IPlayerEventsManager)) {
                    if (_PlayerEventsManager != null) {
                        return _PlayerEventsManager;
                    }
                    
                    _PlayerEventsManager = ((Nokia.Media.AudioAgent.Core.Player.IPlayerEventsManager)(new Nokia.Media.AudioAgent.Core.Player.PlayerEventsManager(Kernel_BackgroundEventsFactory.Get(depth + 1))));
                }
                
                return _PlayerEventsManager;
        }
        public static void Clear() {
            _PlayerEventsManager = null;
        }
        public static void Rebind(Nokia.Media.AudioAgent.Core.Player.IPlayerEventsManager value) {
            _PlayerEventsManager = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_NmuUserOperationFactory {
        private static Nokia.Media.MusicClient.Models.Account.INmuUserOperationFactory _NmuUserOperationFactory;
        /// <summary>
        /// Unlike the other locked holders, this one writes the slot inside the lock but fills
        /// ShouldShowStoreModel and StoreSettings only after leaving it.
        /// </summary>
        public static Nokia.Media.MusicClient.Models.Account.INmuUserOperationFactory Get(int depth = 0) {
                Nokia.Media.MusicClient.Models.Account.NmuUserOperationFactory factory;
                if (_NmuUserOperationFactory != null) {
                    return _NmuUserOperationFactory;
                }
                
                lock (typeof(Nokia.Media.MusicClient.Models.Account.INmuUserOperationFactory)) {
                    if (_NmuUserOperationFactory != null) {
                        return _NmuUserOperationFactory;
                    }
                    
                    factory = new Nokia.Media.MusicClient.Models.Account.NmuUserOperationFactory();
                    // The factory is stored before its properties are resolved. As a result, a Get
                    // reached again while those properties are being resolved returns this
                    // instance instead of building a second one.
                    _NmuUserOperationFactory = factory;
                }
                
                // Only the thread that created the factory reaches these lines. Callers that find
                // the slot already filled return near the top without assigning the properties
                // again.
                factory.ShouldShowStoreModel = Kernel_ShouldShowStoreModel.Get(depth + 1);
                factory.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
                return _NmuUserOperationFactory;
        }
        public static void Clear() {
            _NmuUserOperationFactory = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Account.INmuUserOperationFactory value) {
            _NmuUserOperationFactory = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_RestoreModel {
        private static Nokia.Media.AudioAgent.Core.Models.IRestoreModel _RestoreModel;
        /// <summary>
        /// Builds a new RestoreModel on every call. The serialiser goes through the constructor,
        /// while MusicClientLogger is set as a property before the object is returned.
        /// </summary>
        public static Nokia.Media.AudioAgent.Core.Models.IRestoreModel Get(int depth = 0) {
            var restoreModel = new Nokia.Media.AudioAgent.Core.Models.RestoreModel(Kernel_Serialiser.Get(depth + 1));
            _RestoreModel = restoreModel;
            restoreModel.MusicClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            return _RestoreModel;
        }
        public static void Clear() {
            _RestoreModel = null;
        }
        public static void Rebind(Nokia.Media.AudioAgent.Core.Models.IRestoreModel value) {
            _RestoreModel = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_TileFactory {
        private static Nokia.TileRendering.ITileFactory _TileFactory;
        /// <summary>
        /// Caches one TileFactory built with the resolved serialiser, using the same double-checked
        /// lock as the other cached holders.
        /// </summary>
        public static Nokia.TileRendering.ITileFactory Get(int depth = 0) {
                if (_TileFactory != null) {
                    return _TileFactory;
                }
                
                lock (typeof(Nokia.TileRendering.ITileFactory)) {
                    if (_TileFactory != null) {
                        return _TileFactory;
                    }
                    
                    _TileFactory = ((Nokia.TileRendering.ITileFactory)(new Nokia.TileRendering.TileFactory(Kernel_Serialiser.Get(depth + 1))));
                }
                
                return _TileFactory;
        }
        public static void Clear() {
            _TileFactory = null;
        }
        public static void Rebind(Nokia.TileRendering.ITileFactory value) {
            _TileFactory = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_NoaInterface {
        private static Nokia.Noa.Sdk.Interface.INoaInterface _NoaInterface;
        /// <summary>
        /// NoaInterface is constructed with no dependencies, so depth is accepted here but never
        /// passed on.
        /// </summary>
        public static Nokia.Noa.Sdk.Interface.INoaInterface Get(int depth = 0) {
                if (_NoaInterface != null) {
                    return _NoaInterface;
                }
                
                lock (typeof(Nokia.Noa.Sdk.Interface.INoaInterface)) {
                    if (_NoaInterface != null) {
                        return _NoaInterface;
                    }
                    
                    _NoaInterface = ((Nokia.Noa.Sdk.Interface.INoaInterface)(new Nokia.Noa.Sdk.Interface.NoaInterface()));
                }
                
                return _NoaInterface;
        }
        public static void Clear() {
            _NoaInterface = null;
        }
        public static void Rebind(Nokia.Noa.Sdk.Interface.INoaInterface value) {
            _NoaInterface = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_NavigationHost {
        private static Nokia.Utilities.Phone.Navigation.INavigationHost _NavigationHost;
        /// <summary>
        /// The host comes from NavigationHostProvider.Create rather than a constructor call. It is
        /// cached after the first call that returns without throwing.
        /// </summary>
        public static Nokia.Utilities.Phone.Navigation.INavigationHost Get(int depth = 0) {
                if (_NavigationHost != null) {
                    return _NavigationHost;
                }
                
                lock (typeof(Nokia.Utilities.Phone.Navigation.INavigationHost)) {
                    if (_NavigationHost != null) {
                        return _NavigationHost;
                    }
                    
                    _NavigationHost = new NavigationHostProvider().Create();
                }
                
                return _NavigationHost;
        }
        public static void Clear() {
            _NavigationHost = null;
        }
        public static void Rebind(Nokia.Utilities.Phone.Navigation.INavigationHost value) {
            _NavigationHost = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Concrete_ApplicationDispatcherService {
        private static Nokia.Utilities.Phone.Application.ApplicationDispatcherService _ApplicationDispatcherService;
        /// <summary>
        /// Holds the concrete object found by ApplicationDispatcherProvider, which throws when none
        /// is registered. The slot then stays null, and the next Get tries the lookup again. Each
        /// successful lookup also reassigns that service's ExceptionLog.
        /// </summary>
        public static Nokia.Utilities.Phone.Application.ApplicationDispatcherService Get(int depth = 0) {
                if (_ApplicationDispatcherService != null) {
                    return _ApplicationDispatcherService;
                }
                
                lock (typeof(Nokia.Utilities.Phone.Application.ApplicationDispatcherService)) {
                    if (_ApplicationDispatcherService != null) {
                        return _ApplicationDispatcherService;
                    }
                    
                    _ApplicationDispatcherService = new Nokia.Media.MusicClient.DependencyInjection.ApplicationDispatcherProvider().Create();
                }
                
                return _ApplicationDispatcherService;
        }
        public static void Clear() {
            _ApplicationDispatcherService = null;
        }
        public static void Rebind(Nokia.Utilities.Phone.Application.ApplicationDispatcherService value) {
            _ApplicationDispatcherService = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_ApplicationState {
        private static Nokia.Utilities.Phone.Application.IApplicationState _ApplicationState;
        /// <summary>
        /// Caches the concrete dispatcher service, viewed as IApplicationState, without taking a
        /// lock; the concrete holder it reads from is itself locked. Clear or Rebind here does not
        /// touch the concrete slot.
        /// </summary>
        public static Nokia.Utilities.Phone.Application.IApplicationState Get(int depth = 0) {
                if (_ApplicationState != null) {
                    return _ApplicationState;
                }
                
                // If the concrete slot is later cleared or rebound, this slot still keeps the
                // object it cached first until its own Clear or Rebind.
                _ApplicationState = ((Nokia.Utilities.Phone.Application.IApplicationState)(Concrete_ApplicationDispatcherService.Get(depth + 1)));
                
                return _ApplicationState;
        }
        public static void Clear() {
            _ApplicationState = null;
        }
        public static void Rebind(Nokia.Utilities.Phone.Application.IApplicationState value) {
            _ApplicationState = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_ApplicationDispatcherService {
        private static Nokia.Utilities.Phone.Application.IApplicationDispatcherService _ApplicationDispatcherService;
        /// <summary>
        /// Resolves the same concrete object as Kernel_ApplicationState, so both interfaces refer
        /// to one instance unless either slot is rebound.
        /// </summary>
        public static Nokia.Utilities.Phone.Application.IApplicationDispatcherService Get(int depth = 0) {
                if (_ApplicationDispatcherService != null) {
                    return _ApplicationDispatcherService;
                }
                
                _ApplicationDispatcherService = ((Nokia.Utilities.Phone.Application.IApplicationDispatcherService)(Concrete_ApplicationDispatcherService.Get(depth + 1)));
                
                return _ApplicationDispatcherService;
        }
        public static void Clear() {
            _ApplicationDispatcherService = null;
        }
        public static void Rebind(Nokia.Utilities.Phone.Application.IApplicationDispatcherService value) {
            _ApplicationDispatcherService = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_Dispatcher {
        private static Nokia.Music.Features.Platform.IDispatcher _Dispatcher;
        /// <summary>
        /// The DispatcherAdapter wraps whatever Kernel_ApplicationDispatcherService returns at
        /// creation time. Rebinding that holder afterwards does not change the adapter already
        /// cached here.
        /// </summary>
        public static Nokia.Music.Features.Platform.IDispatcher Get(int depth = 0) {
                if (_Dispatcher != null) {
                    return _Dispatcher;
                }
                
                lock (typeof(Nokia.Music.Features.Platform.IDispatcher)) {
                    if (_Dispatcher != null) {
                        return _Dispatcher;
                    }
                    
                    _Dispatcher = ((Nokia.Music.Features.Platform.IDispatcher)(new Nokia.Media.MusicClient.Models.CommonFeatures.DispatcherAdapter(Kernel_ApplicationDispatcherService.Get(depth + 1))));
                }
                
                return _Dispatcher;
        }
        public static void Clear() {
            _Dispatcher = null;
        }
        public static void Rebind(Nokia.Music.Features.Platform.IDispatcher value) {
            _Dispatcher = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_OperatingSystemEnvironment {
        private static Nokia.Utilities.IOperatingSystemEnvironment _OperatingSystemEnvironment;
        /// <summary>
        /// Caches one OperatingSystemEnvironment that takes no dependencies, under the same
        /// double-checked lock.
        /// </summary>
        public static Nokia.Utilities.IOperatingSystemEnvironment Get(int depth = 0) {
                if (_OperatingSystemEnvironment != null) {
                    return _OperatingSystemEnvironment;
                }
                
                lock (typeof(Nokia.Utilities.IOperatingSystemEnvironment)) {
                    if (_OperatingSystemEnvironment != null) {
                        return _OperatingSystemEnvironment;
                    }
                    
                    _OperatingSystemEnvironment = ((Nokia.Utilities.IOperatingSystemEnvironment)(new Nokia.Utilities.OperatingSystemEnvironment()));
                }
                
                return _OperatingSystemEnvironment;
        }
        public static void Clear() {
            _OperatingSystemEnvironment = null;
        }
        public static void Rebind(Nokia.Utilities.IOperatingSystemEnvironment value) {
            _OperatingSystemEnvironment = value;
        }
    }
    [CoverageExcludeAttribute]
    public static class Kernel_ApplicationScopeProgressIndicator {
        private static Nokia.Media.MusicClient.Models.ApplicationProgress.IApplicationScopeProgressIndicator _ApplicationScopeProgressIndicator;
        /// <summary>
        /// Caches one ApplicationScopeProgressIndicator, so every caller shares the same indicator
        /// object until Clear or Rebind.
        /// </summary>
        public static Nokia.Media.MusicClient.Models.ApplicationProgress.IApplicationScopeProgressIndicator Get(int depth = 0) {
                if (_ApplicationScopeProgressIndicator != null) {
                    return _ApplicationScopeProgressIndicator;
                }
                
                lock (typeof(Nokia.Media.MusicClient.Models.ApplicationProgress.IApplicationScopeProgressIndicator)) {
                    if (_ApplicationScopeProgressIndicator != null) {
                        return _ApplicationScopeProgressIndicator;
                    }
                    
                    _ApplicationScopeProgressIndicator = ((Nokia.Media.MusicClient.Models.ApplicationProgress.IApplicationScopeProgressIndicator)(new Nokia.Media.MusicClient.Models.ApplicationProgress.ApplicationScopeProgressIndicator()));
                }
                
                return _ApplicationScopeProgressIndicator;
        }
        public static void Clear() {
            _ApplicationScopeProgressIndicator = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.ApplicationProgress.IApplicationScopeProgressIndicator value) {
            _ApplicationScopeProgressIndicator = value;
        }
    }
}
