/*
 * Plays a looping background video behind a pager of text pages and the sign-in, sign-up, continue
 * and send-logs buttons. The pager holds 300 tabs that cycle through three string resources. User
 * swipes are swallowed, and instead a System.Timers timer advances a shared counter and shows page
 * counter modulo 3 on each tick. If the media player reports an error, the video is hidden, a flag
 * is set, and each tick also swaps in a background image matching the page. The timer is recreated
 * and started on resume and stopped on pause, and bindings drive the buttons from IsSigningIn and
 * SignInExperience.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Converters;
using GarvaTo.Droid.Adapters;
using GarvaTo.Droid.UIControls;
using GarvaTo.Droid.Views.Fragments;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.FTU;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Portrait only, with the tour theme and MainContainerView as the parent for up navigation.
    /// </summary>
    [Activity(
        Theme = "@style/Theme.GarvaTo.FtuTour",
        ParentActivity = typeof(MainContainerView),
        ScreenOrientation = ScreenOrientation.Portrait)] // ReSharper disable once InconsistentNaming
    public class SignInRequiredView :
        ViewBase, ViewPager.IOnPageChangeListener, View.IOnTouchListener, MediaPlayer.IOnPreparedListener, MediaPlayer.IOnErrorListener
        // ReSharper disable once InconsistentNaming
    {
        /// <summary>
        /// Null whenever the bound ViewModel is some other type.
        /// </summary>
        private SignInRequiredViewModel SignInRequiredViewModel
        {
            get
            {
                return ViewModel as SignInRequiredViewModel;
            }
        }

        private ViewPager _viewPager;
        private VideoView _videoView;
        private View _videoContainer;
        private ProgressBar _progress;
        private TextView _signInButton;
        private TextView _signUpButton;
        private TextView _continueButton;
        private TextView _sendLogsButton;
        private LinearLayout _signInTransitionLayer;
        private LinearLayout _signInWrapperLayer;

        /// <summary>
        /// Replaced by a new instance in each StartNewTimer call; the Elapsed handler is attached
        /// in OnResume, not when the timer is created.
        /// </summary>
        private Timer _countDown;
        private IList<TabInfo> _tabs;
        /// <summary>
        /// Set in the media player's error callback and read on each timer tick to switch to the
        /// still-image fallback.
        /// </summary>
        private bool _videoFailed;
        /// <summary>
        /// Only ever incremented, and the page shown is its value modulo 3: ticks that take it to
        /// 1, 2, 3 and 4 show pages 1, 2, 0 and 1. It is not reset on resume, so the cycle
        /// continues from where it stopped.
        /// </summary>
        private int _counter = 0;

        /// <summary>
        /// Overridden to return false, the same as on the startup screen.
        /// </summary>
        protected override bool CheckAppInitialisation
        {
            get
            {
                return false;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            OverridePendingTransition(0, 0);
            base.OnCreate(bundle);

            // Inflate layout
            SetContentView(Resource.Layout.SignInRequiredView);

            _tabs = GetTabs();
            // The pager gets the 300 tabs from GetTabs through ViewPageAdapter and the support
            // fragment manager.
            ViewPager.Adapter = new ViewPageAdapter(this, SupportFragmentManager, _tabs);
            // This activity's OnTouch consumes every touch, so the user cannot swipe the pager and
            // only the timer moves it.
            ViewPager.SetOnTouchListener(this);
            // Keeps three pages on each side of the current one alive, which covers every page the
            // timer selects.
            ViewPager.OffscreenPageLimit = 3;

            // Builds an android.resource URI from the package name and the raw resource id, so the
            // video is read from the app package.
            var path = "android.resource://" + ApplicationContext.PackageName + "/" + Resource.Raw.ftuVideo;
            VideoView.SetVideoURI(Android.Net.Uri.Parse(path));
            VideoView.SetOnPreparedListener(this);
            VideoView.SetOnErrorListener(this);
            // Starts with the same drawable that the failure fallback uses for page 0.
            VideoContainer.Background = ContextCompat.GetDrawable(this, Resource.Drawable.videoBackground);

            // Creates the first timer and resets the pager to page 0; nothing is subscribed to
            // Elapsed until OnResume.
            StartNewTimer();
        }

        protected override void OnDestroy()
        {
            // Detaches the three listeners set in OnCreate, so the pager and video view no longer
            // point back at this activity.
            ViewPager.SetOnTouchListener(null);
            VideoView.SetOnPreparedListener(null);
            VideoView.SetOnErrorListener(null);

            base.OnDestroy();
        }

        public void OnPrepared(MediaPlayer mp)
        {
            // Starts whichever timer _countDown holds at that moment; looping makes the video
            // repeat until OnPause stops playback.
            _countDown.Start();
            mp.Looping = true;
        }

        public bool OnError(MediaPlayer mp, MediaError what, int extra)
        {
            // Logs the media error code and extra value, then hides the video through the
            // dispatcher on the UI thread.
            Logger.Warning(this, "Video cannot be played - error info {0}:{1}", what, extra);
            Dispatcher.ToUi(() => VideoView.Visibility = ViewStates.Invisible);

            // approved use of a flag as video resources are an experience requirement and should be clearly visible at all times
            _videoFailed = true;

            // Returning true marks the error as handled, so the media player does not go on to
            // call a completion listener.
            return true;
        }

        // when the countdown elapses, the pager moves on to the next page
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            // approved use of a timer as the video resources need to change every few seconds
            Dispatcher.ToUi(
                () =>
                {
                    // Runs through the dispatcher because System.Timers raises Elapsed on a
                    // thread-pool thread. The prefix increment means the first tick shows page 1,
                    // not page 0.
                    ViewPager.SetCurrentItem(++_counter % 3, true);

                    // approved use of a flag to avoid potential race conditions if the video is slow in loading
                    if (_videoFailed)
                    {
                        // Picks the still image for the page just shown; selecting the same item
                        // again leaves the pager where it already is.
                        switch (_counter % 3)
                        {
                            case 0:
                                VideoContainer.Background = ContextCompat.GetDrawable(this, Resource.Drawable.videoBackground);
                                ViewPager.SetCurrentItem(0, true);
                                break;
                            case 1:
                                VideoContainer.Background = ContextCompat.GetDrawable(this, Resource.Drawable.videofallbackTwo);
                                ViewPager.SetCurrentItem(1, true);
                                break;
                            case 2:
                                VideoContainer.Background = ContextCompat.GetDrawable(this, Resource.Drawable.videofallbackThree);
                                ViewPager.SetCurrentItem(2, true);
                                break;
                            default:
                                break;
                        }
                    }
                });
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Returning true consumes every touch on the pager, which is what turns off swiping.
            return true;
        }

        /// <summary>
        /// Required by ViewPager.IOnPageChangeListener; nothing here reacts to page changes.
        /// </summary>
        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageSelected(int position)
        {
        }

        protected override void OnResume()
        {
            OverridePendingTransition(0, 0);
            base.OnResume();
            // Restarts the video; StartNewTimer then replaces the timer and returns the pager to
            // page 0 before the handler is attached and the timer started.
            _videoView.Start();
            StartNewTimer();
            _countDown.Elapsed += OnTimedEvent;
            _countDown.Start();
        }

        protected override void OnPause()
        {
            // Pausing, stopping playback, detaching the handler and stopping the timer undo what
            // OnResume set up; the next OnResume builds a fresh timer in any case.
            base.OnPause();
            _videoView.Pause();
            _videoView.StopPlayback();
            _countDown.Elapsed -= OnTimedEvent;
            _countDown.Stop();
        }

        private void OnSkipButtonClicked(object sender, EventArgs e)
        {
            // Skipping behaves the same as the Back key.
            OnBackPressed();
        }

        protected IList<TabInfo> GetTabs()
        {
            var tabs = new List<TabInfo>();

            var playMeContents = new List<string>() 
            { 
                Resources.GetString(Resource.String.CommonPlayMeFirstLogLine), 
                Resources.GetString(Resource.String.CommonPlayMeSecondLogLine),
                Resources.GetString(Resource.String.CommonPlayMeThirdLogLine)
            };

            // 100 passes of three tabs give 300 entries with content 0, 1, 2 repeating, so index 4
            // carries the second string; each tab gets its own view model request with one
            // "content" parameter.
            for (var i = 0; i < 100; ++i)
            {
                var playMeOneViewModelRequest = Cirrious.MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(typeof(PlayMeFragmentViewModel));
                playMeOneViewModelRequest.ParameterValues = new Dictionary<string, string> { { "content", playMeContents[0] } };

                // Titles are empty, and each tab is tagged with the SignInExperience page and no
                // sub-page.
                tabs.Add(
                    new TabInfo
                    {
                        ViewType = typeof(PlayMeFragment),
                        Title = string.Empty,
                        ViewModelRequest = playMeOneViewModelRequest,
                        NavigationPage = NavigationPage.SignInExperience,
                        NavigationSubPage = NavigationSubPage.None
                    });

                var playMeTwoViewModelRequest = Cirrious.MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(typeof(PlayMeFragmentViewModel));
                playMeTwoViewModelRequest.ParameterValues = new Dictionary<string, string> { { "content", playMeContents[1] } };

                tabs.Add(
                    new TabInfo
                    {
                        ViewType = typeof(PlayMeFragment),
                        Title = string.Empty,
                        ViewModelRequest = playMeTwoViewModelRequest,
                        NavigationPage = NavigationPage.SignInExperience,
                        NavigationSubPage = NavigationSubPage.None
                    });

                var playMeThreeViewModelRequest = Cirrious.MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(typeof(PlayMeFragmentViewModel));
                playMeThreeViewModelRequest.ParameterValues = new Dictionary<string, string> { { "content", playMeContents[2] } };

                tabs.Add(
                    new TabInfo
                    {
                        ViewType = typeof(PlayMeFragment),
                        Title = string.Empty,
                        ViewModelRequest = playMeThreeViewModelRequest,
                        NavigationPage = NavigationPage.SignInExperience,
                        NavigationSubPage = NavigationSubPage.None
                    });
            }

            return tabs;
        }

        private void StartNewTimer()
        {
            _countDown = new Timer();
            // Interval is in milliseconds, so a tick comes about every 4.3 seconds; the timer is
            // not started here.
            _countDown.Interval = 4337.666;
            // Resets the pager to the first page whenever a timer is created.
            ViewPager.SetCurrentItem(0, true);
        }

        // Resources.
        public ViewPager ViewPager
        {
            get
            {
                // Each view is found once and cached in its field; the getters below follow the
                // same pattern.
                return _viewPager ?? (_viewPager = FindViewById<ViewPager>(Resource.Id.ftuViewPager));
            }
        }

        public VideoView VideoView
        {
            get
            {
                return _videoView ?? (_videoView = FindViewById<VideoView>(Resource.Id.videoBackgroundVideoView));
            }
        }

        public View VideoContainer
        {
            get
            {
                return _videoContainer ?? (_videoContainer = FindViewById<View>(Resource.Id.signInViewLayoutVideoWrapper));
            }
        }

        public ProgressBar Progress
        {
            get
            {
                return _progress ?? (_progress = FindViewById<ProgressBar>(Resource.Id.progressBar));
            }
        }

        public TextView SignInButton
        {
            get
            {
                return _signInButton ?? (_signInButton = FindViewById<TextView>(Resource.Id.signInButton));
            }
        }

        public TextView SignUpButton
        {
            get
            {
                return _signUpButton ?? (_signUpButton = FindViewById<TextView>(Resource.Id.signUpButton));
            }
        }

        public TextView ContinueButton
        {
            get
            {
                return _continueButton ?? (_continueButton = FindViewById<TextView>(Resource.Id.continueButton));
            }
        }

        public TextView SendLogsButton
        {
            get
            {
                return _sendLogsButton ?? (_sendLogsButton = FindViewById<TextView>(Resource.Id.signInViewSendLogsButton));
            }
        }

        public LinearLayout SignInTransitionLayer
        {
            get
            {
                return _signInTransitionLayer ?? (_signInTransitionLayer = FindViewById<LinearLayout>(Resource.Id.signInTransitionLayout));
            }
        }

        public LinearLayout SignInWrapperLayer
        {
            get
            {
                return _signInWrapperLayer ?? (_signInWrapperLayer = FindViewById<LinearLayout>(Resource.Id.signInWrapperLayout));
            }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var bindingSet = this.CreateBindingSet<SignInRequiredView, SignInRequiredViewModel>();

            // While IsSigningIn is true, the wrapper layer and pager are hidden, the transition
            // layer and progress bar are shown, and the three buttons become unclickable and pass
            // through the half-opacity converter; false reverses each of these.
            bindingSet.Bind(SignInWrapperLayer).For(x => x.Visibility).To(vm => vm.IsSigningIn)
                      .WithConversion(new InvertedBooleanToVisibilityConverter());
            
            bindingSet.Bind(SignInTransitionLayer).For(x => x.Visibility).To(vm => vm.IsSigningIn)
                      .WithConversion(new BooleanToVisibilityConverter());

            bindingSet.Bind(SignInButton).For("Click").To(vm => vm.SignInCommand);
            bindingSet.Bind(SignUpButton).For("Click").To(vm => vm.SignUpCommand);
            bindingSet.Bind(ContinueButton).For("Click").To(vm => vm.ContinueNavigateCommand);
            
            bindingSet.Bind(ViewPager).For(x => x.Visibility).To(vm => vm.IsSigningIn)
                      .WithConversion(new InvertedBooleanToVisibilityConverter());
            
            bindingSet.Bind(Progress).For(x => x.Visibility).To(vm => vm.IsSigningIn)
                      .WithConversion(new BooleanToVisibilityConverter());
            
            bindingSet.Bind(SignInButton).For(x => x.Clickable).To(vm => vm.IsSigningIn)
                      .WithConversion(new BooleanInverterConverter());

            bindingSet.Bind(SignUpButton).For(x => x.Clickable).To(vm => vm.IsSigningIn)
                      .WithConversion(new BooleanInverterConverter());
            
            bindingSet.Bind(ContinueButton).For(x => x.Clickable).To(vm => vm.IsSigningIn)
                      .WithConversion(new BooleanInverterConverter());

            bindingSet.Bind(SignInButton).For(x => x.Alpha).To(vm => vm.IsSigningIn)
                      .WithConversion(new BooleanToHalfOpacityConverter());

            bindingSet.Bind(SignUpButton).For(x => x.Alpha).To(vm => vm.IsSigningIn)
                      .WithConversion(new BooleanToHalfOpacityConverter());

            bindingSet.Bind(ContinueButton).For(x => x.Alpha).To(vm => vm.IsSigningIn)
                      .WithConversion(new BooleanToHalfOpacityConverter());
            
            // SignInExperience chooses the button set: true shows sign-in and sign-up and hides
            // continue, and false does the reverse.
            bindingSet.Bind(SignInButton).For(x => x.Visibility).To(vm => vm.SignInExperience)
                      .WithConversion(new BooleanToVisibilityConverter());

            bindingSet.Bind(SignUpButton).For(x => x.Visibility).To(vm => vm.SignInExperience)
                      .WithConversion(new BooleanToVisibilityConverter());

            bindingSet.Bind(ContinueButton).For(x => x.Visibility).To(vm => vm.SignInExperience)
                      .WithConversion(new InvertedBooleanToVisibilityConverter());

            // The send-logs button shows only when enhanced logging is enabled, and falls back to
            // Gone if the nested path cannot be read.
            bindingSet.Bind(SendLogsButton).For(x => x.Visibility).To(vm => vm.EnhancedLogging.IsEnhancedLoggingEnabled)
                      .WithConversion(new BooleanToVisibilityConverter()).WithFallback(ViewStates.Gone);

            bindingSet.Bind(SendLogsButton).For(x => x.Enabled).To(vm => vm.IsSendDebugLogsEnabled);
            bindingSet.Bind(SendLogsButton).For("Click").To(vm => vm.SendDebugLogsCommand);

            // None of the bindings above take effect until Apply runs.
            bindingSet.Apply();
        }
    }
}
