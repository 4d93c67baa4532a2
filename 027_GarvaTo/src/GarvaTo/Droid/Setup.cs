/*
 * Configures the MvvmCross framework for the Android app. The constructor starts the Insights
 * client, and the framework then calls the overrides to create the App, map view models to views,
 * build the view dispatcher and register custom binding targets. Near the end of initialization,
 * InitializeLastChance pairs a view with a service, starts the background playback service and
 * begins push-notification device registration. Several steps resolve services from the Mvx
 * container.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using Cirrious.MvvmCross.Binding.Bindings.Target.Construction;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using GarvaTo.Droid.BackgroundAudio.Services;
using GarvaTo.Droid.Bindings;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Droid.UIControls;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Notifications;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.Advertising;
using GarvaTo.ViewModels.FTU;
using GarvaTo.ViewModels.Library;
using GarvaTo.ViewModels.Player;
using GarvaTo.ViewModels.Playlists;
using GarvaTo.ViewModels.Radio;

namespace GarvaTo.Droid
{
    public class Setup : MvxAndroidSetup
    {
        /// <summary>
        /// Kept from the constructor because SetupBackgroundAudioProcess needs a Context to build
        /// the explicit intent and start the service.
        /// </summary>
        private readonly Context _applicationContext;

        /// <summary>
        /// Lets layout XML write uicontrols.SomeView instead of the full GarvaTo.Droid.UIControls
        /// namespace; the base dictionary is extended, not replaced.
        /// </summary>
        protected override IDictionary<string, string> ViewNamespaceAbbreviations
        {
            get
            {
                // Extends the framework's dictionary instead of replacing it, so the default
                // abbreviations still resolve; the indexer overwrites the entry rather than
                // throwing if the key already exists.
                var abbreviations = base.ViewNamespaceAbbreviations;
                abbreviations["uicontrols"] = "GarvaTo.Droid.UIControls";
                return abbreviations;
            }
        }

        protected override IList<System.Reflection.Assembly> AndroidViewAssemblies
        {
            get
            {
                var viewAssemblies = base.AndroidViewAssemblies;
                // Adds the assembly that holds FloatingActionButton, so layouts can inflate
                // design-library views by type name alongside the default assemblies.
                viewAssemblies.Add(typeof(FloatingActionButton).Assembly);
                return viewAssemblies;
            }
        }

        public Setup(Context applicationContext)
            : base(applicationContext)
        {
            _applicationContext = applicationContext;
            InitializeXamarinInsights();
        }

        private void InitializeXamarinInsights()
        {
            // Guard to support the scenario that the app has been destroyed previously and is being recreated
            // In this case the main activity has been deleted but Xamarin's Initialize method still references
            // it and will cause a crash
            if (!Xamarin.Insights.IsInitialized)
            {
                Xamarin.Insights.Initialize(XamarinInsights.ApiKey, ApplicationContext);
            }
        }

        protected override void InitializeLastChance()
        {
            // The three steps below resolve services from the Mvx container or start an Android
            // service, so they run here, after the base setup, rather than in the constructor.
            base.InitializeLastChance();

            InitializeServiceBindings();
            SetupBackgroundAudioProcess();
            SetupPushNotifictions();
        }

        private void SetupPushNotifictions()
        {
            // Runs last in InitializeLastChance, after the start of the playback service has been
            // requested.
            var deviceRegistration = Mvx.Resolve<IDeviceNotificationRegistrar>();
            deviceRegistration.StartDeviceRegistration();
        }

        protected override IMvxViewDispatcher CreateViewDispatcher()
        {
            // The presenter gets the views container, which InitializeViewLookup fills, and the
            // hero transition model, both resolved from the container.
            var customPresenter = new CustomPresenter(Mvx.Resolve<IMvxViewsContainer>(), Mvx.Resolve<IHeroTransitionModel>());
            var androidViewDispatcher = new AndroidViewDispatcher(customPresenter);
            // Registered as a singleton under the extended interface, so other code resolves the
            // same dispatcher instance the framework uses rather than a new one.
            Mvx.RegisterSingleton<IExtendedAndroidViewDispatcher>(androidViewDispatcher);
            return androidViewDispatcher;
        }

        protected override void InitializeViewLookup()
        {
            base.InitializeViewLookup();

            // The base lookup is built first; the pairs below are then added to the same container
            // that the custom presenter receives.
            var viewContainer = Mvx.Resolve<IMvxViewsContainer>();

            viewContainer.Add(typeof(MiniPlayerViewModel), typeof(Views.MiniPlayerView));

            viewContainer.Add(typeof(LibraryContainerViewModel), typeof(Views.Fragments.MainContainer.LibraryContainerView));

            viewContainer.Add(typeof(CreateAMixHomeViewModel), typeof(Views.CreateAMixHomeView));
            viewContainer.Add(typeof(PlaylistsHomeViewModel), typeof(Views.Fragments.MainContainer.PlaylistsHomeView));

            viewContainer.Add(typeof(AdBannerViewModel), typeof(Views.AdBannerFragment));

            viewContainer.Add(typeof(PlayerMenuViewModel), typeof(Views.Fragments.Player.PlayerMenuFragment));

            // Links the view model to the fragment whose bindings expect PlayMeFragmentViewModel.
            viewContainer.Add(typeof(PlayMeFragmentViewModel), typeof(PlayMeFragment));
        }

        private static void InitializeServiceBindings()
        {
            var binder = Mvx.Resolve<IServiceConnectionBinder>();

            // Pairs PlayerView with PreferencesService in the binder; this runs from
            // InitializeLastChance.
            binder.Register<Views.PlayerView, PreferencesService>();
        }

        protected override IMvxApplication CreateApp()
        {
            // The default logger is created before the first Logger call on the next line.
            Logger.CreateDefaultLogger(null);
            Logger.Critical(this, "==================== Application starting ====================");
            return new AndroidApp();
        }

        protected override IMvxTrace CreateDebugTrace()
        {
            return new MvxTraceLogger();
        }

        protected override System.Reflection.Assembly[] GetViewModelAssemblies()
        {
            // Only the assembly containing App is scanned, so view models in any other assembly
            // are not found by convention.
            return new[] { typeof(App).Assembly };
        }

        private void SetupBackgroundAudioProcess()
        {
            // An explicit intent: SetClass targets AndroidPlaybackService directly and the intent
            // carries the startup action; StartService starts the service, or delivers the intent
            // to it if it is already running.
            var eligibleIntent = new Intent();
            eligibleIntent.SetAction("com.garvato.droid.startup");
            eligibleIntent.SetClass(_applicationContext, typeof(AndroidPlaybackService));
            _applicationContext.StartService(eligibleIntent);
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Each factory pairs a view type with a target name usable in bindings; one name can
            // be registered for several types, as ThumbnailSet and Text are below, with each pair
            // registered separately.
            registry.RegisterFactory(new MvxCustomBindingFactory<View>(
                 "FadeVisibility",
                    view => { return new FadeVisibilityBinding(view); }
            ));

            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>(
                 "Drawable",
                    imageview => { return new DrawableBinding(imageview); }
            ));

            registry.RegisterFactory(
                new MvxCustomBindingFactory<CacheImageView>("ThumbnailSet",
                    imageview => { return new ThumbnailSetBinding(imageview); })
            );

            registry.RegisterFactory(
                new MvxCustomBindingFactory<FocusableCacheImageView>("ThumbnailSet",
                    imageview => { return new ThumbnailSetBinding(imageview); })
            );

            registry.RegisterFactory(
                new MvxCustomBindingFactory<CacheImageView>("SmallThumbnailSet",
                    imageview => { return new SmallThumbnailSetBinding(imageview); })
            );

            //ActionButtonImageBinding
            registry.RegisterFactory(
                new MvxCustomBindingFactory<ActionButton>("Image",
                    view => { return new ActionButtonImageBinding(view); })
            );

            //ActionButtonIspendingBinding
            registry.RegisterFactory(
                new MvxCustomBindingFactory<ActionButton>("IsPending",
                    view => { return new ActionButtonIsPendingBinding(view); })
            );

            //ActionButtonProgressBinding
            registry.RegisterFactory(
                new MvxCustomBindingFactory<ActionButton>("Progress",
                    view => { return new ActionButtonProgressBinding(view); })
            );

            //ActionButtonTextBinding
            registry.RegisterFactory(
                new MvxCustomBindingFactory<ActionButton>("Text",
                    view => { return new ActionButtonTextBinding(view); })
            );

            //RichTextViewTextBinding
            registry.RegisterFactory(
                new MvxCustomBindingFactory<RichTextView>("Text",
                    view => { return new RichTextViewTextBinding(view); })
            );

            //ArtistSeedImageLayoutWidthBinding
            registry.RegisterFactory(
                new MvxCustomBindingFactory<CacheImageView>("ArtistSeedImageLayoutWidthBinding",
                    view => { return new ArtistSeedImageLayoutWidthBinding(view); })
            );

            //Endless Scroll Totals Binding
            registry.RegisterFactory(
               new MvxCustomBindingFactory<EndlessRecyclerOnScrollListener>("Text",
                  listener => { return new EndlessScrollTotalResultsBinding(listener); })
            );

            // Registered for View, so this target and BottomMargin below apply to any view type.
            registry.RegisterFactory(
             new MvxCustomBindingFactory<View>("LikeAnimationBinding",
             view => { return new LikeAnimationBinding(view); })
            );

            registry.RegisterFactory(
             new MvxCustomBindingFactory<View>("BottomMargin",
             view => { return new ViewBottomMarginBinding(view); })
            );

            // The framework's own factories are registered after the custom ones above.
            base.FillTargetFactories(registry);
        }
    }
}
