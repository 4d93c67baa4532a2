/*
 * Resolves the music client's services through one static holder class per service type, and most
 * holders cache a single instance in a static field that their Get builds on first use. Get checks
 * the field, then locks on the service's Type object and checks again. Still under the lock it
 * constructs the object, pulling constructor dependencies from other holders' Get, and stores it;
 * only after the lock is released does it assign property dependencies, again from other holders.
 * Clear drops the cached instance so the next Get starts over, and Rebind stores a supplied
 * instance for later Get calls to return. Kernel_PlayHistoryModel and Kernel_AcquiredItem hand out
 * the one object cached by Concrete_PlayHistoryModel, and Kernel_HttpWebRequest builds a new
 * object on every call.
 */
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.Core.MediaHistory;
using Nokia.Media.Core;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts;
using Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.Models.PlayHistory;
using Nokia.Media.MusicClient.Models.Search;
using Nokia.Media.MusicClient.Models.Share;
using Nokia.Utilities.Network;
using Nokia.Utilities.Phone.BackgroundTransfer;
using Nokia.Utilities.UI;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    #region Kernel_MediaNavigation
    /// <summary>
    /// Binds IMediaNavigation to MediaNavigationModel, which takes the serialiser through its
    /// constructor and the navigation model through a property set after the instance is published.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_MediaNavigation
    {
        #region property
        /// <summary>
        /// Null until the first Get or after Clear; once non-null, Get returns it without taking
        /// the lock.
        /// </summary>
        private static Nokia.Media.MusicClient.Models.Navigation.IMediaNavigation _MediaNavigation;

        public static Nokia.Media.MusicClient.Models.Navigation.IMediaNavigation Get(int depth = 0)
        {
            // Lock-free fast path: after the first build, every call returns here without touching
            // the lock.
            if (null != _MediaNavigation)
                return _MediaNavigation;

            Nokia.Media.MusicClient.Models.Navigation.MediaNavigationModel retval;
            // Locks on the interface's Type object, so any other code that locks on the same Type
            // waits on this too. Monitor locks are reentrant, so a nested Get on the same thread
            // is not blocked by it.
            lock(typeof(Nokia.Media.MusicClient.Models.Navigation.IMediaNavigation))
            {
                // Two threads can both pass the first check while the field is null. The one that
                // waits for the lock finds the field set here and returns the first thread's
                // object instead of building a second one.
                if (null != _MediaNavigation)
                    return _MediaNavigation;

                // Constructor arguments are resolved while the lock is held and before the field
                // is set. A constructor dependency whose Get led back to this holder would
                // re-enter on the same thread, find the field still null and build again, so
                // cycles have to go through properties.
                retval = new Nokia.Media.MusicClient.Models.Navigation.MediaNavigationModel(Kernel_Serialiser.Get(depth+1));
                // Stored before the properties below are assigned, so a Get that re-enters during
                // those assignments returns this same object at the fast path instead of
                // recursing.
                _MediaNavigation = retval;
            }
            // Runs outside the lock. If building the navigation model reaches
            // Kernel_MediaNavigation.Get, it receives the object already stored above.
            retval.Navigation = Kernel_NavigationModel.Get(depth+1);
            // Returns the field rather than retval, so a Clear or Rebind made while the property
            // was being assigned shows up in the result; after a Clear that result is null.
            return _MediaNavigation;
        }

        /// <summary>
        /// The next Get builds a new object. Objects already handed out, and other holders' cached
        /// objects that hold references to the old one, keep using it.
        /// </summary>
        public static void Clear()
        {
            _MediaNavigation = null;
        }
        /// <summary>
        /// Takes no lock and does no null check. Passing null acts like Clear, and any other value
        /// is returned as is by later Get calls, with no properties injected into it.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.Models.Navigation.IMediaNavigation value)
        {
            _MediaNavigation = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_SearchNavigation
    /// <summary>
    /// SearchNavigationModel has a parameterless constructor, so all its dependencies arrive
    /// through properties after it has been published.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_SearchNavigation
    {
        #region property
        private static Nokia.Media.MusicClient.Models.Navigation.ISearchNavigation _SearchNavigation;

        public static Nokia.Media.MusicClient.Models.Navigation.ISearchNavigation Get(int depth = 0)
        {
            if (null != _SearchNavigation)
                return _SearchNavigation;

            Nokia.Media.MusicClient.Models.Navigation.SearchNavigationModel retval;
            lock(typeof(Nokia.Media.MusicClient.Models.Navigation.ISearchNavigation))
            {
                if (null != _SearchNavigation)
                    return _SearchNavigation;

                retval = new Nokia.Media.MusicClient.Models.Navigation.SearchNavigationModel();
                _SearchNavigation = retval;
            }
            // Navigation is resolved before SearchContext. Whichever of these holders has not
            // built its object yet builds it now, in this order.
            retval.Navigation = Kernel_NavigationModel.Get(depth+1);
            retval.SearchContext = Kernel_SearchResultsViewModel.Get(depth+1);
            return _SearchNavigation;
        }

        public static void Clear()
        {
            _SearchNavigation = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Navigation.ISearchNavigation value)
        {
            _SearchNavigation = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_GigFinderSearchNavigation
    /// <summary>
    /// Binds IGigFinderSearchNavigation to GigFinderSearchNavigationModel, with four property
    /// dependencies and none in the constructor.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_GigFinderSearchNavigation
    {
        #region property
        private static Nokia.Media.MusicClient.Models.Navigation.IGigFinderSearchNavigation _GigFinderSearchNavigation;

        public static Nokia.Media.MusicClient.Models.Navigation.IGigFinderSearchNavigation Get(int depth = 0)
        {
            if (null != _GigFinderSearchNavigation)
                return _GigFinderSearchNavigation;

            Nokia.Media.MusicClient.Models.Navigation.GigFinderSearchNavigationModel retval;
            lock(typeof(Nokia.Media.MusicClient.Models.Navigation.IGigFinderSearchNavigation))
            {
                if (null != _GigFinderSearchNavigation)
                    return _GigFinderSearchNavigation;

                retval = new Nokia.Media.MusicClient.Models.Navigation.GigFinderSearchNavigationModel();
                _GigFinderSearchNavigation = retval;
            }
            // Each of these four Get calls builds its object on demand if it is not cached yet.
            // The order of these lines therefore decides the order in which uncached dependencies
            // are created: gig drilldown, navigation, search view model, serialiser.
            retval.GigContext = Kernel_GigFinderEventDrilldownViewModel.Get(depth+1);
            retval.Navigation = Kernel_NavigationModel.Get(depth+1);
            retval.SearchContext = Kernel_GigFinderSearchViewModel.Get(depth+1);
            retval.Serialiser = Kernel_Serialiser.Get(depth+1);
            // Property assignments can re-enter this holder without recursion, because the field
            // was set inside the lock above.
            return _GigFinderSearchNavigation;
        }

        public static void Clear()
        {
            _GigFinderSearchNavigation = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Navigation.IGigFinderSearchNavigation value)
        {
            _GigFinderSearchNavigation = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_StoreArtistNavigationModel
    /// <summary>
    /// The IStoreArtistNavigationModel interface is bound to the StoreArtistNavigation class rather
    /// than to a class with a matching name.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_StoreArtistNavigationModel
    {
        #region property
        private static Nokia.Media.MusicClient.Models.Navigation.IStoreArtistNavigationModel _StoreArtistNavigationModel;

        public static Nokia.Media.MusicClient.Models.Navigation.IStoreArtistNavigationModel Get(int depth = 0)
        {
            if (null != _StoreArtistNavigationModel)
                return _StoreArtistNavigationModel;

            Nokia.Media.MusicClient.Models.Navigation.StoreArtistNavigation retval;
            lock(typeof(Nokia.Media.MusicClient.Models.Navigation.IStoreArtistNavigationModel))
            {
                if (null != _StoreArtistNavigationModel)
                    return _StoreArtistNavigationModel;

                retval = new Nokia.Media.MusicClient.Models.Navigation.StoreArtistNavigation();
                _StoreArtistNavigationModel = retval;
            }
            // The biography and image gallery view models are built, if needed, before the
            // navigation model, following the order of these lines.
            retval.BiographyModel = Kernel_ArtistBiographyViewModel.Get(depth+1);
            retval.ImageGalleryModel = Kernel_ArtistImageGalleryViewModel.Get(depth+1);
            retval.Navigation = Kernel_NavigationModel.Get(depth+1);
            return _StoreArtistNavigationModel;
        }

        public static void Clear()
        {
            _StoreArtistNavigationModel = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Navigation.IStoreArtistNavigationModel value)
        {
            _StoreArtistNavigationModel = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_SharableNavigation
    /// <summary>
    /// Binds ISharableNavigation to SharableNavigation, whose only dependency is the navigation
    /// model, assigned after publication.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_SharableNavigation
    {
        #region property
        private static Nokia.Media.MusicClient.Models.Share.ISharableNavigation _SharableNavigation;

        public static Nokia.Media.MusicClient.Models.Share.ISharableNavigation Get(int depth = 0)
        {
            if (null != _SharableNavigation)
                return _SharableNavigation;

            Nokia.Media.MusicClient.Models.Share.SharableNavigation retval;
            lock(typeof(Nokia.Media.MusicClient.Models.Share.ISharableNavigation))
            {
                if (null != _SharableNavigation)
                    return _SharableNavigation;

                retval = new Nokia.Media.MusicClient.Models.Share.SharableNavigation();
                _SharableNavigation = retval;
            }
            retval.Navigation = Kernel_NavigationModel.Get(depth+1);
            return _SharableNavigation;
        }

        public static void Clear()
        {
            _SharableNavigation = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Share.ISharableNavigation value)
        {
            _SharableNavigation = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_AnalyticsCollector
    /// <summary>
    /// AnalyticsCollector takes all four dependencies through its constructor and has no property
    /// step. All four are therefore resolved under this lock, before the instance exists in the
    /// field.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_AnalyticsCollector
    {
        #region property
        private static Nokia.Service.Analytics.IAnalyticsCollector _AnalyticsCollector;

        public static Nokia.Service.Analytics.IAnalyticsCollector Get(int depth = 0)
        {
            if (null != _AnalyticsCollector)
                return _AnalyticsCollector;

            Nokia.Service.Analytics.AnalyticsCollector retval;
            lock(typeof(Nokia.Service.Analytics.IAnalyticsCollector))
            {
                if (null != _AnalyticsCollector)
                    return _AnalyticsCollector;

                // C# evaluates the arguments left to right, so uncached settings, engine provider,
                // navigation model and application state are built in that order. None of them may
                // lead back to this holder's Get while this line runs.
                retval = new Nokia.Service.Analytics.AnalyticsCollector(Kernel_ApplicationSettings.Get(depth+1), Kernel_AnalyticsEngineProvider.Get(depth+1), Kernel_NavigationModel.Get(depth+1), Kernel_ApplicationState.Get(depth+1));
                _AnalyticsCollector = retval;
            }
            return _AnalyticsCollector;
        }

        public static void Clear()
        {
            _AnalyticsCollector = null;
        }
        public static void Rebind(Nokia.Service.Analytics.IAnalyticsCollector value)
        {
            _AnalyticsCollector = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_MusicClientAnalytics
    /// <summary>
    /// MusicClientAnalytics receives the analytics collector in its constructor. A first Get here
    /// therefore holds this holder's lock while Kernel_AnalyticsCollector takes its own lock, in
    /// that nesting order.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_MusicClientAnalytics
    {
        #region property
        private static Nokia.Media.MusicClient.Models.Analytics.IMusicClientAnalytics _MusicClientAnalytics;

        public static Nokia.Media.MusicClient.Models.Analytics.IMusicClientAnalytics Get(int depth = 0)
        {
            if (null != _MusicClientAnalytics)
                return _MusicClientAnalytics;

            Nokia.Media.MusicClient.Models.Analytics.MusicClientAnalytics retval;
            lock(typeof(Nokia.Media.MusicClient.Models.Analytics.IMusicClientAnalytics))
            {
                if (null != _MusicClientAnalytics)
                    return _MusicClientAnalytics;

                // The radio data repository is resolved before the collector. Both must exist
                // before the analytics object can be stored.
                retval = new Nokia.Media.MusicClient.Models.Analytics.MusicClientAnalytics(Kernel_RadioDataRepository.Get(depth+1), Kernel_AnalyticsCollector.Get(depth+1));
                _MusicClientAnalytics = retval;
            }
            // Six dependencies are injected after publication. Code reading them on this object
            // from another thread in the meantime can find them still unset.
            retval.MusicClientLogger = Kernel_MusicClientLogger.Get(depth+1);
            retval.DeviceIdentifiers = Kernel_DeviceIdentifiers.Get(depth+1);
            retval.DeviceInfo = Kernel_DeviceInfo.Get(depth+1);
            retval.FeatureInjection = Kernel_FeatureInjection.Get(depth+1);
            retval.VersionModel = Kernel_VersionModel.Get(depth+1);
            // This is the same holder that Kernel_DeviceNetworkInformation exposes, so analytics
            // shares whatever instance that holder has cached or been rebound to.
            retval.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth+1);
            return _MusicClientAnalytics;
        }

        public static void Clear()
        {
            _MusicClientAnalytics = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Analytics.IMusicClientAnalytics value)
        {
            _MusicClientAnalytics = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_HttpWebRequest
    /// <summary>
    /// Unlike the other holders, this one never returns its field from Get: every call creates and
    /// returns a new HttpWebRequest.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_HttpWebRequest
    {
        #region property
        private static Nokia.Utilities.Network.IHttpWebRequest _HttpWebRequest;

        public static Nokia.Utilities.Network.IHttpWebRequest Get(int depth = 0)
        {
            // No null check and no lock. Two calls yield two distinct objects, and the field keeps
            // only the last one created.
            var instance = new Nokia.Utilities.Network.HttpWebRequest();
            _HttpWebRequest = instance;
            return _HttpWebRequest;
        }

        public static void Clear()
        {
            _HttpWebRequest = null;
        }
        /// <summary>
        /// A value stored here is replaced by the next Get, and Get never returns it.
        /// </summary>
        public static void Rebind(Nokia.Utilities.Network.IHttpWebRequest value)
        {
            _HttpWebRequest = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_HttpWebRequestFactory
    /// <summary>
    /// Caches one HttpWebRequestFactory, so all callers share a single factory while
    /// Kernel_HttpWebRequest hands out fresh requests.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_HttpWebRequestFactory
    {
        #region property
        private static Nokia.Utilities.Network.IHttpWebRequestFactory _HttpWebRequestFactory;

        public static Nokia.Utilities.Network.IHttpWebRequestFactory Get(int depth = 0)
        {
            if (null != _HttpWebRequestFactory)
                return _HttpWebRequestFactory;

            // The unqualified type name resolves through the using directive for
            // Nokia.Utilities.Network.
            HttpWebRequestFactory retval;
            lock(typeof(Nokia.Utilities.Network.IHttpWebRequestFactory))
            {
                if (null != _HttpWebRequestFactory)
                    return _HttpWebRequestFactory;

                retval = new HttpWebRequestFactory();
                _HttpWebRequestFactory = retval;
            }
            return _HttpWebRequestFactory;
        }

        public static void Clear()
        {
            _HttpWebRequestFactory = null;
        }
        public static void Rebind(Nokia.Utilities.Network.IHttpWebRequestFactory value)
        {
            _HttpWebRequestFactory = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_BackgroundTransferService
    /// <summary>
    /// Holds a single BackgroundTransferService with no dependencies, built on first use under the
    /// interface's lock.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_BackgroundTransferService
    {
        #region property
        private static Nokia.Utilities.Phone.BackgroundTransfer.IBackgroundTransferService _BackgroundTransferService;

        public static Nokia.Utilities.Phone.BackgroundTransfer.IBackgroundTransferService Get(int depth = 0)
        {
            if (null != _BackgroundTransferService)
                return _BackgroundTransferService;

            Nokia.Utilities.Phone.BackgroundTransfer.BackgroundTransferService retval;
            lock(typeof(Nokia.Utilities.Phone.BackgroundTransfer.IBackgroundTransferService))
            {
                if (null != _BackgroundTransferService)
                    return _BackgroundTransferService;

                retval = new Nokia.Utilities.Phone.BackgroundTransfer.BackgroundTransferService();
                _BackgroundTransferService = retval;
            }
            return _BackgroundTransferService;
        }

        public static void Clear()
        {
            _BackgroundTransferService = null;
        }
        public static void Rebind(Nokia.Utilities.Phone.BackgroundTransfer.IBackgroundTransferService value)
        {
            _BackgroundTransferService = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_BackgroundTransferFactory
    /// <summary>
    /// The field is typed as the interface, so Rebind accepts any implementation. Get itself always
    /// builds BackgroundTransferFactoryv2.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_BackgroundTransferFactory
    {
        #region property
        private static Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts.IBackgroundTransferFactory _BackgroundTransferFactory;

        public static Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts.IBackgroundTransferFactory Get(int depth = 0)
        {
            if (null != _BackgroundTransferFactory)
                return _BackgroundTransferFactory;

            Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts.BackgroundTransferFactoryv2 retval;
            lock(typeof(Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts.IBackgroundTransferFactory))
            {
                if (null != _BackgroundTransferFactory)
                    return _BackgroundTransferFactory;

                retval = new Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts.BackgroundTransferFactoryv2();
                _BackgroundTransferFactory = retval;
            }
            // The transfer service is resolved before the serialiser. BackgroundTransferFactoryv2
            // is published before either property is set.
            retval.BackgroundTransferService = Kernel_BackgroundTransferService.Get(depth+1);
            retval.Serialiser = Kernel_Serialiser.Get(depth+1);
            return _BackgroundTransferFactory;
        }

        public static void Clear()
        {
            _BackgroundTransferFactory = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts.IBackgroundTransferFactory value)
        {
            _BackgroundTransferFactory = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_DeviceNetworkInformation
    /// <summary>
    /// A dependency-free holder. Kernel_MusicClientAnalytics injects its cached instance, so Rebind
    /// here before analytics is built changes what analytics receives.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_DeviceNetworkInformation
    {
        #region property
        private static Nokia.Utilities.Network.IDeviceNetworkInformation _DeviceNetworkInformation;

        public static Nokia.Utilities.Network.IDeviceNetworkInformation Get(int depth = 0)
        {
            if (null != _DeviceNetworkInformation)
                return _DeviceNetworkInformation;

            Nokia.Utilities.Network.DeviceNetworkInformation retval;
            lock(typeof(Nokia.Utilities.Network.IDeviceNetworkInformation))
            {
                if (null != _DeviceNetworkInformation)
                    return _DeviceNetworkInformation;

                retval = new Nokia.Utilities.Network.DeviceNetworkInformation();
                _DeviceNetworkInformation = retval;
            }
            return _DeviceNetworkInformation;
        }

        public static void Clear()
        {
            _DeviceNetworkInformation = null;
        }
        public static void Rebind(Nokia.Utilities.Network.IDeviceNetworkInformation value)
        {
            _DeviceNetworkInformation = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_RecentSearchFactory
    /// <summary>
    /// RecentSearchFactory gets the logger and the serialiser as properties after publication, in
    /// that order.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_RecentSearchFactory
    {
        #region property
        private static Nokia.Media.MusicClient.Models.Search.IRecentSearchFactory _RecentSearchFactory;

        public static Nokia.Media.MusicClient.Models.Search.IRecentSearchFactory Get(int depth = 0)
        {
            if (null != _RecentSearchFactory)
                return _RecentSearchFactory;

            Nokia.Media.MusicClient.Models.Search.RecentSearchFactory retval;
            lock(typeof(Nokia.Media.MusicClient.Models.Search.IRecentSearchFactory))
            {
                if (null != _RecentSearchFactory)
                    return _RecentSearchFactory;

                retval = new Nokia.Media.MusicClient.Models.Search.RecentSearchFactory();
                _RecentSearchFactory = retval;
            }
            retval.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
            retval.Serialiser = Kernel_Serialiser.Get(depth+1);
            return _RecentSearchFactory;
        }

        public static void Clear()
        {
            _RecentSearchFactory = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Search.IRecentSearchFactory value)
        {
            _RecentSearchFactory = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_ArtistSearchSuggestions
    /// <summary>
    /// ArtistSearchSuggestions receives the dispatcher service and the music client factory as
    /// properties. Kernel_StoreSearchSuggestions wires the same two holders.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_ArtistSearchSuggestions
    {
        #region property
        private static Nokia.Media.MusicClient.Models.Search.IArtistSearchSuggestions _ArtistSearchSuggestions;

        public static Nokia.Media.MusicClient.Models.Search.IArtistSearchSuggestions Get(int depth = 0)
        {
            if (null != _ArtistSearchSuggestions)
                return _ArtistSearchSuggestions;

            Nokia.Media.MusicClient.Models.Search.ArtistSearchSuggestions retval;
            lock(typeof(Nokia.Media.MusicClient.Models.Search.IArtistSearchSuggestions))
            {
                if (null != _ArtistSearchSuggestions)
                    return _ArtistSearchSuggestions;

                retval = new Nokia.Media.MusicClient.Models.Search.ArtistSearchSuggestions();
                _ArtistSearchSuggestions = retval;
            }
            // The dispatcher is resolved first, so on a cold start it is built before the music
            // client factory.
            retval.Dispatcher = Kernel_ApplicationDispatcherService.Get(depth+1);
            retval.MusicClientFactory = Kernel_MusicClientFactory.Get(depth+1);
            return _ArtistSearchSuggestions;
        }

        public static void Clear()
        {
            _ArtistSearchSuggestions = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Search.IArtistSearchSuggestions value)
        {
            _ArtistSearchSuggestions = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_StoreSearchSuggestions
    /// <summary>
    /// StoreSearchSuggestions has the same wiring as ArtistSearchSuggestions but is cached in its
    /// own field, so the two holders are cleared or rebound independently.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_StoreSearchSuggestions
    {
        #region property
        private static Nokia.Media.MusicClient.Models.Search.IStoreSearchSuggestions _StoreSearchSuggestions;

        public static Nokia.Media.MusicClient.Models.Search.IStoreSearchSuggestions Get(int depth = 0)
        {
            if (null != _StoreSearchSuggestions)
                return _StoreSearchSuggestions;

            Nokia.Media.MusicClient.Models.Search.StoreSearchSuggestions retval;
            lock(typeof(Nokia.Media.MusicClient.Models.Search.IStoreSearchSuggestions))
            {
                if (null != _StoreSearchSuggestions)
                    return _StoreSearchSuggestions;

                retval = new Nokia.Media.MusicClient.Models.Search.StoreSearchSuggestions();
                _StoreSearchSuggestions = retval;
            }
            retval.Dispatcher = Kernel_ApplicationDispatcherService.Get(depth+1);
            retval.MusicClientFactory = Kernel_MusicClientFactory.Get(depth+1);
            return _StoreSearchSuggestions;
        }

        public static void Clear()
        {
            _StoreSearchSuggestions = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Search.IStoreSearchSuggestions value)
        {
            _StoreSearchSuggestions = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_MediaLibrary
    /// <summary>
    /// MediaLibrary needs the media item factory and Kernel_ZMedia's object at construction, and
    /// its logger afterwards as a property.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_MediaLibrary
    {
        #region property
        private static Nokia.Media.MusicClient.Models.Library.IMediaLibrary _MediaLibrary;

        public static Nokia.Media.MusicClient.Models.Library.IMediaLibrary Get(int depth = 0)
        {
            if (null != _MediaLibrary)
                return _MediaLibrary;

            Nokia.Media.MusicClient.Models.Library.MediaLibrary retval;
            lock(typeof(Nokia.Media.MusicClient.Models.Library.IMediaLibrary))
            {
                if (null != _MediaLibrary)
                    return _MediaLibrary;

                // Both constructor arguments are built, if needed, while this lock is held, in
                // argument order.
                retval = new Nokia.Media.MusicClient.Models.Library.MediaLibrary(Kernel_MediaItemFactory.Get(depth+1), Kernel_ZMedia.Get(depth+1));
                _MediaLibrary = retval;
            }
            retval.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
            return _MediaLibrary;
        }

        public static void Clear()
        {
            _MediaLibrary = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.Library.IMediaLibrary value)
        {
            _MediaLibrary = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_MediaHistory
    /// <summary>
    /// A dependency-free MediaHistory. Concrete_PlayHistoryModel passes it to the play history
    /// constructor.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_MediaHistory
    {
        #region property
        private static Nokia.Media.Core.MediaHistory.IMediaHistory _MediaHistory;

        public static Nokia.Media.Core.MediaHistory.IMediaHistory Get(int depth = 0)
        {
            if (null != _MediaHistory)
                return _MediaHistory;

            Nokia.Media.Core.MediaHistory.MediaHistory retval;
            lock(typeof(Nokia.Media.Core.MediaHistory.IMediaHistory))
            {
                if (null != _MediaHistory)
                    return _MediaHistory;

                retval = new Nokia.Media.Core.MediaHistory.MediaHistory();
                _MediaHistory = retval;
            }
            return _MediaHistory;
        }

        public static void Clear()
        {
            _MediaHistory = null;
        }
        public static void Rebind(Nokia.Media.Core.MediaHistory.IMediaHistory value)
        {
            _MediaHistory = value;
        }
        #endregion
    }
    #endregion
    #region Concrete_PlayHistoryModel
    /// <summary>
    /// Caches PlayHistoryModel under its concrete type and locks on that class's Type.
    /// Kernel_PlayHistoryModel and Kernel_AcquiredItem both delegate here, so the two interfaces
    /// resolve to one shared object.
    /// </summary>
    [CoverageExclude]
    public static class Concrete_PlayHistoryModel
    {
        #region property
        private static Nokia.Media.MusicClient.Models.PlayHistory.PlayHistoryModel _PlayHistoryModel;

        public static Nokia.Media.MusicClient.Models.PlayHistory.PlayHistoryModel Get(int depth = 0)
        {
            if (null != _PlayHistoryModel)
                return _PlayHistoryModel;

            Nokia.Media.MusicClient.Models.PlayHistory.PlayHistoryModel retval;
            lock(typeof(Nokia.Media.MusicClient.Models.PlayHistory.PlayHistoryModel))
            {
                if (null != _PlayHistoryModel)
                    return _PlayHistoryModel;

                // Media history, last played and history are resolved under this lock, in argument
                // order, before the object is stored.
                retval = new Nokia.Media.MusicClient.Models.PlayHistory.PlayHistoryModel(Kernel_MediaHistory.Get(depth+1), Kernel_LastPlayed.Get(depth+1), Kernel_History.Get(depth+1));
                _PlayHistoryModel = retval;
            }
            // The six properties are assigned after publication. A Get on either interface holder
            // during this step receives the object before they are set.
            retval.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
            retval.CommonData = Kernel_CommonDataContext.Get(depth+1);
            retval.Dispatcher = Kernel_ApplicationDispatcherService.Get(depth+1);
            retval.ImageCachePipeline = Kernel_ImageCachePipeline.Get(depth+1);
            retval.RadioDataRepository = Kernel_RadioDataRepository.Get(depth+1);
            retval.Serialiser = Kernel_Serialiser.Get(depth+1);
            return _PlayHistoryModel;
        }

        public static void Clear()
        {
            _PlayHistoryModel = null;
        }
        public static void Rebind(Nokia.Media.MusicClient.Models.PlayHistory.PlayHistoryModel value)
        {
            _PlayHistoryModel = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_PlayHistoryModel
    /// <summary>
    /// Has no lock of its own: the first call takes the concrete model from
    /// Concrete_PlayHistoryModel, which does the locking, and caches that reference as the
    /// interface.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_PlayHistoryModel
    {
        #region property
        private static Nokia.Media.MusicClient.Models.PlayHistory.IPlayHistoryModel _PlayHistoryModel;

        public static Nokia.Media.MusicClient.Models.PlayHistory.IPlayHistoryModel Get(int depth = 0)
        {
            if (null != _PlayHistoryModel)
                return _PlayHistoryModel;

            // Two threads can both reach this point. Both receive the same object from
            // Concrete_PlayHistoryModel's cache, so writing the field twice stores the same
            // reference.
            var retval = Concrete_PlayHistoryModel.Get(depth+1);
            _PlayHistoryModel = retval;
            return retval;
        }

        /// <summary>
        /// Resets only this holder's reference. The next Get asks Concrete_PlayHistoryModel again
        /// and gets the same cached object unless Concrete_PlayHistoryModel.Clear was also called.
        /// </summary>
        public static void Clear()
        {
            _PlayHistoryModel = null;
        }
        /// <summary>
        /// Rebinding here affects only IPlayHistoryModel consumers; Kernel_AcquiredItem keeps
        /// returning the concrete object. For example, after Rebind(x), Kernel_PlayHistoryModel.Get
        /// returns x while Kernel_AcquiredItem.Get still returns the PlayHistoryModel.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.Models.PlayHistory.IPlayHistoryModel value)
        {
            _PlayHistoryModel = value;
        }
        #endregion
    }
    #endregion
    #region Kernel_AcquiredItem
    /// <summary>
    /// Exposes the concrete play history model through IAcquiredItem, so acquired-item consumers
    /// and play-history consumers share one object.
    /// </summary>
    [CoverageExclude]
    public static class Kernel_AcquiredItem
    {
        #region property
        private static Nokia.Media.MusicClient.Models.PlayHistory.IAcquiredItem _AcquiredItem;

        public static Nokia.Media.MusicClient.Models.PlayHistory.IAcquiredItem Get(int depth = 0)
        {
            if (null != _AcquiredItem)
                return _AcquiredItem;

            // If Concrete_PlayHistoryModel was cleared after Kernel_PlayHistoryModel cached its
            // reference, this call builds a new model. The two interface holders then hold
            // different objects.
            var retval = Concrete_PlayHistoryModel.Get(depth+1);
            _AcquiredItem = retval;
            return retval;
        }

        public static void Clear()
        {
            _AcquiredItem = null;
        }
        /// <summary>
        /// Overrides only IAcquiredItem resolution. A null value makes the next Get fetch the
        /// concrete model again.
        /// </summary>
        public static void Rebind(Nokia.Media.MusicClient.Models.PlayHistory.IAcquiredItem value)
        {
            _AcquiredItem = value;
        }
        #endregion
    }
    #endregion
}
