using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views.Animations;
using Cirrious.CrossCore.Droid.Views;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using GarvaTo.Droid.CustomAnimation;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using GarvaTo.Droid.Views;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Navigation;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.Home;
using GarvaTo.ViewModels.Library;
using GarvaTo.ViewModels.Player;
using GarvaTo.ViewModels.Playlists;
using GarvaTo.ViewModels.Radio;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Presenter that adds fragment hosting, a mini player slot, redirection of some view models
    /// into a container activity, and scene transitions.
    /// </summary>
    public class CustomPresenter : MvxAndroidViewPresenter, IExtendedAndroidViewPresenter
    {
        private class NavigationMapping
        {
            public Type DestinationViewModelType { get; set; }

            public Type DestinationContainerViewModelType { get; set; }

            public Type RequestedViewModelType { get; set; }
        }

        private const string SubNavigationKey = "subnavigation";
        private const string IntendedNavigationKey = "intendednavigation";

        private readonly IMvxViewsContainer _viewsContainer;
        private readonly IHeroTransitionModel _transitionModel;

        private AppCompatActivity SupportActivity
        {
            get
            {
                return (AppCompatActivity)Activity;
            }
        }

        /// <summary>
        /// Each requested view model is shown inside DestinationViewModelType; the container type,
        /// when set, is the fragment to switch to, otherwise the requested type itself is.
        /// </summary>
        private readonly List<NavigationMapping> _fragmentMappings = new List<NavigationMapping>
        {
            new NavigationMapping 
            {
                RequestedViewModelType = typeof(LibraryContainerViewModel), 
                DestinationViewModelType = typeof(MainContainerViewModel)
            },
            new NavigationMapping 
            {
                RequestedViewModelType = typeof(CreateAMixHomeViewModel), 
                DestinationViewModelType = typeof(MainContainerViewModel)
            },
            new NavigationMapping 
            {
                RequestedViewModelType = typeof(HomescreenViewModel), 
                DestinationViewModelType = typeof(MainContainerViewModel)
            },
            new NavigationMapping 
            {
                RequestedViewModelType = typeof(LibraryViewModel), 
                DestinationContainerViewModelType = typeof(LibraryContainerViewModel), 
                DestinationViewModelType = typeof(MainContainerViewModel)
            },
            new NavigationMapping 
            {
                RequestedViewModelType = typeof(OfflineRadioViewModel), 
                DestinationContainerViewModelType = typeof(LibraryContainerViewModel), 
                DestinationViewModelType = typeof(MainContainerViewModel)
            },
            new NavigationMapping 
            {
                RequestedViewModelType = typeof(GenresViewModel), 
                DestinationViewModelType = typeof(MainContainerViewModel)
            },
            new NavigationMapping 
            {
                RequestedViewModelType = typeof(ThemesViewModel), 
                DestinationViewModelType = typeof(MainContainerViewModel)
            },
            new NavigationMapping 
            {
                RequestedViewModelType = typeof(PlaylistsHomeViewModel), 
                DestinationViewModelType = typeof(MainContainerViewModel)
            },
            // "Play me" (PlayMeView) is a fragment of the main page too.
            new NavigationMapping 
            {
                RequestedViewModelType = typeof(PlayMeViewModel), 
                DestinationViewModelType = typeof(MainContainerViewModel)
            }
        };

        public CustomPresenter(IMvxViewsContainer viewsContainer, IHeroTransitionModel transitionModel)
        {
            _viewsContainer = viewsContainer;
            _transitionModel = transitionModel;
        }

        public override void Show(MvxViewModelRequest request)
        {
            if (request.ParameterValues != null)
            {
                // The key a page sends when it finds playback going (BaseViewModel.ShowMiniPlayerIfNeeded) only
                // re-shows the mini player without any animation and shows nothing else for this request.
                if (request.ParameterValues.ContainsKey(NavigationParameterKey.ShowMiniPlayerIfAvailable.ToString()))
                {
                    Show(MvxViewModelRequest.GetDefaultRequest(typeof(MiniPlayerViewModel)), Resource.Id.miniplayer_placeholder);
                    return;
                }

                if (request.ParameterValues.ContainsKey(NavigationParameterKey.ShowMiniPlayerWithAnimationIfAvailable.ToString()))
                {
                    Show(
                        MvxViewModelRequest.GetDefaultRequest(typeof(MiniPlayerViewModel)),
                        Resource.Id.miniplayer_placeholder,
                        Resource.Animation.slide_up_miniplayer,
                        Resource.Animation.slide_down_miniplayer);
                    return;
                }
            }

            // Check to see if the view model has a mapping from a fragment to another view model.  If it does
            // then open that view model instead and switch to the requested fragment
            var navigationMapping = _fragmentMappings.FirstOrDefault(item => item.RequestedViewModelType == request.ViewModelType);
            // Only the first matching mapping is used, so each requested type should appear once.
            if (navigationMapping != null)
            {
                if (IsNavigationNeeded(
                    navigationMapping.DestinationViewModelType, 
                    navigationMapping.DestinationContainerViewModelType ?? navigationMapping.RequestedViewModelType))
                {
                    // ParameterValues may be null on a default request and must exist before the
                    // navigation keys are added.
                    if (request.ParameterValues == null)
                    {
                        request.ParameterValues = new Dictionary<string, string>();
                    }

                    // If a specified container view model type has been set then use it for the container
                    // otherwise use the requested fragment view model type
                    request.ParameterValues.Add(
                        SubNavigationKey, 
                        (navigationMapping.DestinationContainerViewModelType ?? navigationMapping.RequestedViewModelType).AssemblyQualifiedName);
                    request.ParameterValues.Add(
                        IntendedNavigationKey, 
                        request.ViewModelType.AssemblyQualifiedName);

                    // From here on the base presenter starts the destination activity, carrying
                    // the requested fragment through the extra keys.
                    request.ViewModelType = navigationMapping.DestinationViewModelType;
                }
                else
                {
                    var destinationViewType = _viewsContainer.GetViewType(navigationMapping.RequestedViewModelType);
                    // The destination activity is already on top, so the requested fragment is
                    // placed straight into its container without starting an activity.
                    ShowFragment(destinationViewType, ((IFragmentHost)Activity).ContainerResId, request);
                    return;
                }
            }

            base.Show(request);
        }

        /// <summary>
        /// The mini player is a fragment rather than an activity, so it is closed by removing that
        /// fragment instead of finishing an activity.
        /// </summary>
        public override void Close(IMvxViewModel viewModel)
        {
            if (viewModel is MiniPlayerViewModel)
            {
                RemoveFragment(typeof(MiniPlayerView), Resource.Animation.slide_down_miniplayer);
                return;
            }

            base.Close(viewModel);
        }

        #region Fragment Control

        // Manual Removal Code gratefully taken from
        // http://stackoverflow.com/questions/6133196/android-animate-createsupportfragment-removal
        private void RemoveFragment(Type destinationViewType, int? exitAnimation = null)
        {
            var supportManager = SupportActivity.SupportFragmentManager;
            // The fragment list can be null before any fragment was added, and may contain null
            // entries.
            var fragmentToRemove = supportManager.Fragments != null ? supportManager.Fragments.FirstOrDefault(item => item != null && item.GetType() == destinationViewType) : null;

            // If we can't find the fragment (we must have already removed it) or it is being removed - then do nothing
            // It is possible for consecutive open/close calls to be made, so it is possible for the same fragment to be removed
            // twice.
            if (fragmentToRemove != null && fragmentToRemove.IsAdded)
            {
                var transaction = supportManager.BeginTransaction();

                if (exitAnimation != null)
                {
                    var animation = AnimationUtils.LoadAnimation(fragmentToRemove.Context, exitAnimation.Value);
                    // The removal is committed only once the exit animation ends; removing it at
                    // once would cut the animation off.
                    animation.AnimationEnd += delegate
                    {
                        transaction.Remove(fragmentToRemove);
                        transaction.CommitAllowingStateLoss();
                    };

                    fragmentToRemove.View.StartAnimation(animation);
                }
                else
                {
                    transaction.Remove(fragmentToRemove);
                    transaction.CommitAllowingStateLoss();
                }
            }
        }

        /// <summary>
        /// Shows a view model's fragment in the given container; both animations must be set for
        /// either to be applied.
        /// </summary>
        public void Show(MvxViewModelRequest request, int containerResId, int? entryAnimation = null, int? exitAnimation = null)
        {
            Type destinationViewType = _viewsContainer.GetViewType(request.ViewModelType);
            try
            {
                ShowFragment(destinationViewType, containerResId, request, entryAnimation, exitAnimation);
            }
            catch (Java.Lang.IllegalArgumentException ex)
            {
                Logger.Error(this, new string('=', 80));
                // Thrown when containerResId is not part of the current activity layout; it is
                // logged and the fragment is not shown.
                Logger.Error(this, "IllegalArgumentException thrown - does the specified container exist in the activity? {0}", ex.ToString());
                Logger.Error(this, new string('=', 80));
            }
        }

        public void Hide(MvxViewModelRequest request)
        {
            Type destinationViewType = _viewsContainer.GetViewType(request.ViewModelType);
            HideFragment(destinationViewType);
        }

        private void ShowFragment(Type destinationViewType, int containerResId, MvxViewModelRequest request, int? entryAnimation = null, int? exitAnimation = null)
        {
            var supportManager = SupportActivity.SupportFragmentManager;
            var fragment = supportManager.Fragments != null ? supportManager.Fragments.FirstOrDefault(item => item != null && item.GetType() == destinationViewType) : null;

            if (fragment == null)
            {
                // Reuses an existing fragment of this type so it is not added twice; otherwise the
                // view type needs a public parameterless constructor.
                fragment = Activator.CreateInstance(destinationViewType) as Android.Support.V4.App.Fragment;
            }

            ((FragmentBase)fragment).Request = request;
            var transaction = supportManager.BeginTransaction();

            if (entryAnimation != null && exitAnimation != null)
            {
                transaction.SetCustomAnimations(entryAnimation.Value, exitAnimation.Value);
            }

            // Reshow is called automatically for any fragments already in the back stack, so we don't need to
            // add it manually or show them again.
            if (fragment.IsAdded)
            {
                transaction.Show(fragment);
            }
            else
            {
                transaction.Replace(containerResId, fragment);
            }

            // All Fragment operations are allowed to take place after the Activity's state is saved
            // as long as they are the same as the last call to onSaveInstanceState(Bundle)
            // http://developer.android.com/reference/android/support/v4/app/FragmentManager.html#saveFragmentInstanceState(android.support.v4.app.Fragment)
            transaction.CommitAllowingStateLoss();
        }

        private void HideFragment(Type destinationViewType)
        {
            var supportManager = SupportActivity.SupportFragmentManager;

            var fragmentToRemove = supportManager.Fragments != null 
                ? supportManager.Fragments.FirstOrDefault(item => item != null && item.GetType() == destinationViewType) 
                : null;

            // If we can't find the fragment (we must have already hidden it) - then do nothing
            if (fragmentToRemove != null && fragmentToRemove.IsAdded)
            {
                supportManager.BeginTransaction().Hide(fragmentToRemove).CommitAllowingStateLoss();
            }
        }
        #endregion

        /// <summary>
        /// Adds stack-clearing flags for sign-in and moves the sub-navigation target from the
        /// request parameters into an intent extra.
        /// </summary>
        protected override Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = base.CreateIntentForRequest(request);

            // When the sign in view model is loaded onto an empty clean stack we want it to clear the stack and then add it to the stack
            if (request.ViewModelType == typeof(SignInRequiredViewModel))
            {
                // Signing in starts a new task that replaces every activity already on the stack.
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ClearTask);
            }

            var activity = Activity;

            if (activity is SignInRequiredView)
            {
                // Leaving the sign-in screen clears its task so back does not return to it.
                intent.AddFlags(ActivityFlags.ClearTask);
            }

            // For subnavigation, put the subnavigation parameter into an intent extra
            if (request.ParameterValues != null && request.ParameterValues.ContainsKey(SubNavigationKey))
            {
                var subNavigation = request.ParameterValues[SubNavigationKey];
                // Removed from the parameters so the value only travels as the intent extra and
                // not twice.
                request.ParameterValues.Remove(SubNavigationKey);
                intent.PutSubNavigationInfo(subNavigation);
            }

            return intent;
        }

        protected override void Show(Intent intent)
        {            
            var topActivity = Activity;

            if (topActivity == null)
            {
                Logger.Error(this, "Cannot Resolve current top activity");
                return;
            }

            Bundle options = null;

            // When shared elements were recorded, they are passed as a scene transition into the
            // next activity.
            if (_transitionModel.HeroTransitionInfoIsAvailable)
            {
                var sharedElements = _transitionModel.GetHeroTransitionInfo();
                options = ActivityOptionsCompat.MakeSceneTransitionAnimation(topActivity, sharedElements).ToBundle();
            }

            var animatedExit = topActivity as ActivityAnimatedExit;

            if (animatedExit != null)
            {
                // The next activity is started only after the current activity has finished its
                // exit animation.
                animatedExit.RunExitAnimation(() => StartActivity(topActivity, intent, options));
                return;
            }

            StartActivity(topActivity, intent, options);
        }

        /// <summary>
        /// Returns true when a new activity must be started, and false when the top activity
        /// already hosts the target and its container fragment is visible.
        /// </summary>
        private bool IsNavigationNeeded(Type viewModelType, Type containerViewModelType)
        {
            var mvxActionBarActivity = Activity as MvxActionBarActivity;

            if (mvxActionBarActivity != null)
            {
                // If the splash screen is showing then we will always need to navigate
                if (mvxActionBarActivity.GetType() == typeof(SplashScreenView))
                {
                    return true;
                }

                if (mvxActionBarActivity.DataContext.GetType() == viewModelType)
                {
                    // Check to see if the container is the top fragment in the activity - if it is then no subnavigation required
                    // This is a change that was made to allow the ytouch back function to navigate back to pages correctly following
                    // the creation of the create a mix root page
                    if (containerViewModelType != null && SupportActivity.SupportFragmentManager.Fragments != null)
                    {
                        var topFragment = SupportActivity.SupportFragmentManager
                            .Fragments
                            .FirstOrDefault(item => item is MvxFragment
                                                    && ((MvxFragment)item).DataContext != null
                                                    && ((MvxFragment)item).DataContext.GetType() == containerViewModelType);

                        // Navigation is still needed when the container fragment is missing or
                        // hidden.
                        return topFragment == null || !topFragment.IsVisible;
                    }

                    return false;
                }
            }

            return true;
        }

        private static void StartActivity(Android.App.Activity activity, Intent intent, Bundle options)
        {
            if (options != null)
            {
                activity.StartActivity(intent, options);
            }
            else
            {
                activity.StartActivity(intent);
            }
        }
    }
}
