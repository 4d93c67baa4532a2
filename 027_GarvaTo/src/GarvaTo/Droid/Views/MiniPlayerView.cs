/*
 * Drives the compact player strip by copying the view model's PlayerDetails into labels, images, a
 * progress bar and three wave views, and by animating song changes. OnResume subscribes to the
 * details' Changed, PlayPositionChanged and PropertyChanged events and to the song-area click, and
 * OnPause removes the same handlers, so these updates arrive only while the fragment is resumed. A
 * new song id slides the song area down and out of view. This class is its animator listener, so
 * OnAnimationEnd swaps the text and slides the area back in from the left. Tapping the song area
 * sets a flag that makes the next OnStart and OnResume play a slide-up entrance.
 */
using System;
using System.ComponentModel;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Java.Lang;
using GarvaTo.Converters;
using GarvaTo.Droid.UIControls;
using GarvaTo.ViewModels.Player;
using GarvaTo.Features;
using GarvaTo.Features.Player;
using Enum = System.Enum;
using GarvaTo.ViewModels;
using Android.Views.Animations;
using GarvaTo.Droid.CustomAnimation;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Register gives the Java-side class name under which Android sees this type.
    /// </summary>
    [Register("garvato.droid.views.MiniPlayer")]
    public class MiniPlayerView : FragmentBase, Android.Animation.Animator.IAnimatorListener
    {
        /// <summary>
        /// Duration in milliseconds for each leg of a song change: the slide out and the slide
        /// back.
        /// </summary>
        private const long NextSongAnimationDuration = 500L;
        /// <summary>
        /// Tension for the entrance overshoot interpolators, above the interpolator's default of 2,
        /// so the slide-up bounces further past its target.
        /// </summary>
        private const float EnterAnimationOvershootTension = 2.4f;
        /// <summary>
        /// Entrance durations in milliseconds: the song area settles in 300 ms and the controls in
        /// 450 ms, so the controls land after the song area.
        /// </summary>
        private const int EnterImageAnimationDuration = 300;
        private const int EnterTextAnimationDuration = 450;

        /// <summary>
        /// Song id of the last change that started an animation. PlayerDetailsOnChanged compares
        /// against it so that repeated Changed events for the same song do nothing.
        /// </summary>
        private string _lastAnimatedSongId = string.Empty;
        /// <summary>
        /// Guards the check-and-set of _lastAnimatedSongId.
        /// </summary>
        private object _animationLock = new object();
        /// <summary>
        /// Details that the labels and images are drawn from: the live view-model object after
        /// OnStart, and a Clone() result after each song change.
        /// </summary>
        private IPlayerDetails _newPlayerDetails;
        /// <summary>
        /// True from a song-area tap until the next OnResume. It tells OnStart to offset the views
        /// and OnResume to animate them in.
        /// </summary>
        private bool displayPlayerEnterAnimation;

        public MiniPlayerView() : base(Resource.Layout.miniPlayer) { }
        
        #region Lifecycle

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Every newly created view starts without the entrance; only a tap made after this
            // point re-arms it.
            displayPlayerEnterAnimation = false;
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();

            // The offsets are applied here, before OnResume starts the animators, so the views
            // begin from their hidden positions.
            if (displayPlayerEnterAnimation)
            {
                PrepareMiniPlayerForSlideUpAnimation();
            }
            
            // Seeds the shown details and the last-animated id before drawing, so a later Changed
            // event for the same song does not animate.
            InitializeStoredPlayerInfo();
            UpdateVisibleSongDetails();
        }

        public override void OnResume()
        {
            base.OnResume();

            // The waves run only while the fragment is resumed; OnPause pauses them.
            StartWaveAnimation();

            // Each handler added here is removed in OnPause. Adding without removing would stack
            // duplicate handlers across resume cycles.
            MiniPlayerViewModel.PlayerDetails.Changed += PlayerDetailsOnChanged;
            MiniPlayerViewModel.PlayerDetails.PlayPositionChanged += ApplyPlayerPositionToProgressbar;
            MiniPlayerViewModel.PlayerDetails.PropertyChanged += PlayerDetailsPropertyChanged;
            SubSongLayout.Click += SongLayoutOnClick;
            // Draws the current position at once rather than waiting for the next
            // PlayPositionChanged. The cast drops fractions, so 75.8 s gives 75.
            UpdateProgressBar((int)MiniPlayerViewModel.PlayerDetails.PlayPosition.TotalSeconds);

            // Plays the entrance that OnStart prepared, then clears the flag so later resumes show
            // the strip in place.
            if (displayPlayerEnterAnimation)
            {
                DisplayMiniPlayerEnterAnimation();
                displayPlayerEnterAnimation = false;
            }
        }

        public override void OnPause()
        {
            // Removes exactly the handlers that OnResume added, before the base pause runs.
            SubSongLayout.Click -= SongLayoutOnClick;
            MiniPlayerViewModel.PlayerDetails.Changed -= PlayerDetailsOnChanged;
            MiniPlayerViewModel.PlayerDetails.PlayPositionChanged -= ApplyPlayerPositionToProgressbar;
            MiniPlayerViewModel.PlayerDetails.PropertyChanged -= PlayerDetailsPropertyChanged;

            StopWaveAnimation();

            base.OnPause();
        }

        #endregion Lifecycle

        #region Progress Bar

        private void PlayerDetailsPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // ToLower makes the match case-insensitive, so "Duration" passes; all other property
            // names are ignored.
            if (propertyChangedEventArgs.PropertyName.ToLower() == "duration")
            {
                // Passes the duration in whole seconds as the value, and UpdateProgressBar
                // re-reads Max from the same duration.
                UpdateProgressBar((int)MiniPlayerViewModel.PlayerDetails.Duration.TotalSeconds);
            }
        }

        private void ApplyPlayerPositionToProgressbar(object sender, PlayerDetailsPositionEventArgs e)
        {
            // Skips the update when the progress bar lookup gives null.
            if (ProgressBar != null)
            {
                UpdateProgressBar((int)e.PlayPosition.TotalSeconds);
            }
        }

        private void UpdateProgressBar(int totalSecondsPlayed)
        {
            // Progress and Max are both in whole seconds: at 90 s into a 210-second song the bar
            // shows 90 of 210. The two assignments are posted to the dispatcher separately, and
            // Max is read from PlayerDetails when its delegate runs.
            Dispatcher.ToUiLazy(() => ProgressBar.Progress = totalSecondsPlayed);
            Dispatcher.ToUiLazy(() => ProgressBar.Max = (int)MiniPlayerViewModel.PlayerDetails.Duration.TotalSeconds);
        }

        #endregion Progress Bar
        #region Animations

        #region MiniPlayer

        private void PrepareMiniPlayerForSlideUpAnimation()
        {
            // Places both views where DisplayMiniPlayerEnterAnimation starts them: the song area
            // shifted down by its own height, and the controls at a y equal to their height.
            SubSongLayout.TranslationY = SubSongLayout.Height;
            PlaybackControls.SetY(PlaybackControls.Height);
        }

        private void InitializeStoredPlayerInfo()
        {
            // Keeps a reference to the live details rather than a clone, so
            // UpdateVisibleSongDetails reads their current values.
            _newPlayerDetails = MiniPlayerViewModel.PlayerDetails;
            // Marks the current song as already animated.
            _lastAnimatedSongId = MiniPlayerViewModel.PlayerDetails.SongId;
        }

        private void StartWaveAnimation()
        {
            Wave1.Resume();
            Wave2.Resume();
            Wave3.Resume();
        }

        private void StopWaveAnimation()
        {
            Wave1.Pause();
            Wave2.Pause();
            Wave3.Pause();
        }

        private void DisplayMiniPlayerEnterAnimation()
        {
            // Both views animate translationY from their own height to 0. The song area takes 300
            // ms and the controls 450 ms, and the set starts them together.
            var songAnimation = GetViewOvershootAnimation(SubSongLayout, SubSongLayout.Height, 0, EnterImageAnimationDuration);
            var playerControlsAnimation = GetViewOvershootAnimation(PlaybackControls, PlaybackControls.Height, 0, EnterTextAnimationDuration);

            var controlsAnimationSet = new AnimatorSet();
            controlsAnimationSet.PlayTogether(songAnimation, playerControlsAnimation);
            // Drops the hardware layers once both animators have finished.
            controlsAnimationSet.AnimationEnd += (sender, e) =>
                {
                    SubSongLayout.SetLayerType(LayerType.None, null);
                    PlaybackControls.SetLayerType(LayerType.None, null);
                };

            // The hardware layers are set before Start, so the moving views are drawn from cached
            // layers for the whole animation.
            SubSongLayout.SetLayerType(LayerType.Hardware, null);
            PlaybackControls.SetLayerType(LayerType.Hardware, null);

            controlsAnimationSet.Start();
        }

        private ValueAnimator GetViewOvershootAnimation(View view, float yFrom, float yTo, long duration)
        {
            // Targets the view's translationY property by name, so yFrom and yTo are offsets from
            // the laid-out position.
            var viewOutAnimator = ObjectAnimator.OfFloat(view, "translationY", yFrom, yTo);
            viewOutAnimator.SetDuration(duration);
            viewOutAnimator.SetInterpolator(new OvershootInterpolator(EnterAnimationOvershootTension));

            return viewOutAnimator;
        }
        #region Next song

        private void PlayerDetailsOnChanged(IPlayerDetails playerDetails)
        {
            // The lock makes the check and the update one step, so two events carrying the same
            // new id cannot both pass.
            lock (_animationLock)
            {
                // Example: with "a" stored, an event for "b" animates and stores "b". A second "b"
                // returns at once. An empty id returns and leaves "a" stored.
                var shouldRunAnimation = !string.IsNullOrEmpty(playerDetails.SongId) &&
                                         _lastAnimatedSongId != playerDetails.SongId;

                if (!shouldRunAnimation)
                {
                    return;
                }

                _lastAnimatedSongId = playerDetails.SongId;
            }

            // Stores the Clone() result as the details to draw after the slide-out, instead of the
            // live object kept by InitializeStoredPlayerInfo.
            _newPlayerDetails = playerDetails.Clone();
            SlideSongDetailsOut();
            // A skip-counter animation is built from the skip-forward button, the remaining-skips
            // text, the new details and the dispatcher, and starts alongside the slide.
            var skipCounterAnimation = new SkipCounterAnimation(SkipforwardButton, SkipsRemaining, _newPlayerDetails, Dispatcher);
            skipCounterAnimation.Start();
        }

        private void SlideSongDetailsOut()
        {
            // Moves the song area down by its height plus 100 pixels over 500 ms, with an
            // anticipate interpolator; a height of 120 moves it 220. The listener is this
            // fragment, so OnAnimationEnd continues the sequence.
            Dispatcher.ToUi(() => SubSongLayout.Animate().TranslationYBy(SubSongLayout.Height + 100)
                                               .SetInterpolator(
                                                   new AnticipateInterpolator())
                                               .SetDuration(NextSongAnimationDuration)
                                               .SetListener(this).Start());
        }

        /// <summary>
        /// These empty callbacks complete IAnimatorListener; only OnAnimationEnd does work.
        /// </summary>
        public void OnAnimationCancel(Animator animation)
        {
        }

        public void OnAnimationEnd(Animator animation)
        {
            // Clears the listener first. The view's animator keeps its listener, and
            // SlideSongDetailsBack reuses that animator, so without this the slide back would end
            // in OnAnimationEnd again and loop.
            SubSongLayout.Animate().SetListener(null);
            // Text and images are swapped while the area is out of view below.
            UpdateVisibleSongDetails();
            SlideSongDetailsBack();

        }

        private void SlideSongDetailsBack()
        {
            // The area is hidden while it jumps from below to the left, and Y is restored to 0. It
            // starts at minus the strip width, so a strip 1080 wide starts at -1080.
            SubSongLayout.Visibility = ViewStates.Gone;
            SubSongLayout.TranslationX = SongLayout.Width * -1;
            SubSongLayout.TranslationY = 0;
            SubSongLayout.Visibility = ViewStates.Visible;

            // Slides in to its laid-out position with overshoot over 500 ms; no listener is set,
            // so the sequence ends here.
            SubSongLayout.Animate()
                         .TranslationX(0)
                         .SetInterpolator(new OvershootInterpolator())
                         .SetDuration(NextSongAnimationDuration)
                         .Start();
        }

        private void UpdateVisibleSongDetails()
        {
            // Does nothing until InitializeStoredPlayerInfo or a song change has set the details.
            if (_newPlayerDetails != null)
            {
                SongName.Text = _newPlayerDetails.SongName;
                ArtistName.Text = _newPlayerDetails.ArtistName;
                // The advert label also shows SongName.
                AdvertName.Text = _newPlayerDetails.SongName;

                // Without artwork, the previous image URL stays in place.
                if (_newPlayerDetails.Artwork != null)
                {
                    SongImage.ImageUrl = _newPlayerDetails.Artwork.ToString();
                }

                // Advert decides which pair is shown: null shows the song image and details, and
                // any other value shows the advert image and details.
                if (_newPlayerDetails.Advert == null)
                {
                    SongImage.Visibility = ViewStates.Visible;
                    AdvertImage.Visibility = ViewStates.Gone;

                    SongDetail.Visibility = ViewStates.Visible;
                    AdvertDetail.Visibility = ViewStates.Gone;
                }
                else
                {
                    SongImage.Visibility = ViewStates.Gone;
                    AdvertImage.Visibility = ViewStates.Visible;

                    SongDetail.Visibility = ViewStates.Gone;
                    AdvertDetail.Visibility = ViewStates.Visible;
                }
            }
        }

        public void OnAnimationRepeat(Animator animation)
        {
        }

        public void OnAnimationStart(Animator animation)
        {
        }
        #endregion
        #endregion
        #region Navigation

        private void SongLayoutOnClick(object sender, EventArgs eventArgs)
        {
            // Set before navigating, so that returning to this fragment plays the slide-up
            // entrance.
            displayPlayerEnterAnimation = true;
            // The transition item is registered before the navigate command runs.
            RegisterMiniPlayerViewsForHeroTransition();
            NavigateToPlayer();
        }

        private void RegisterMiniPlayerViewsForHeroTransition()
        {
            var minimizeTransitionItem = GetHeroTransitionTupple(Resource.Id.playerMinimize, Resource.String.SmallPlayer_Minimize_Transition);

            TransitonModel.SetHeroTransitionInfo(minimizeTransitionItem);
        }

        private Tuple<View, string> GetHeroTransitionTupple(int viewId, int transitionNameId)
        {
            // Looks up the view through the Activity, so the id can belong to any view in the
            // activity's hierarchy. The method returns that view paired with the transition name
            // from resources.
            var view = Activity.FindViewById(viewId);
            var transitionName = Activity.Resources.GetString(transitionNameId);
            return Tuple.Create(view, transitionName);
        }

        private void NavigateToPlayer()
        {
            MiniPlayerViewModel.PlayerNavigateCommand.Execute();
        }
        #endregion Navigation
        #endregion
        #region ViewModel

        protected MiniPlayerViewModel MiniPlayerViewModel
        {
            // Null when ViewModel is not a MiniPlayerViewModel.
            get { return ViewModel as MiniPlayerViewModel; }
        }

        #endregion ViewModel

        #region Bindings

        protected override void OnCreateBindings()
        {
            var bindingSet = this.CreateBindingSet<MiniPlayerView, MiniPlayerViewModel>();

            // Pause and Play visibility both follow PlayerState with the parameter "Playing", one
            // through a plain converter and one through an inverted one.
            bindingSet.Bind(PauseButton).For(v => v.Visibility).To(vm => vm.PlayerDetails.PlayerState).WithConversion(new EnumToVisibilityConverter(), "Playing");
            bindingSet.Bind(PauseButton).For("Click").To(vm => vm.PauseCommand);

            bindingSet.Bind(PlayButton).For(v => v.Visibility).To(vm => vm.PlayerDetails.PlayerState).WithConversion(new InvertedEnumToVisibilityConverter(), "Playing");
            bindingSet.Bind(PlayButton).For("Click").To(vm => vm.PlayCommand);
            // Play's opacity uses the parameter "Stopped|Closed", and skip-forward's opacity
            // follows IsSkipforwardRestricted.
            bindingSet.Bind(PlayButton).For(v => v.Alpha).To(vm => vm.PlayerDetails.PlayerState).WithConversion(new EnumToHalfOpacityConverter(), "Stopped|Closed");

            bindingSet.Bind(SkipforwardButton).For(v => v.Alpha).To(vm => vm.PlayerDetails.IsSkipforwardRestricted).WithConversion(new BooleanToHalfOpacityConverter());
            bindingSet.Bind(SkipforwardButton).For("Click").To(vm => vm.SkipForwardCommand);
            // Each wave takes its own level as amplitude, while all three share Bpm as speed.
            bindingSet.Bind(Wave1).For(v => v.Amplitude).To(vm => vm.PlayerDetails.Level1);
            bindingSet.Bind(Wave2).For(v => v.Amplitude).To(vm => vm.PlayerDetails.Level2);
            bindingSet.Bind(Wave3).For(v => v.Amplitude).To(vm => vm.PlayerDetails.Level3);
            bindingSet.Bind(Wave1).For(v => v.Speed).To(vm => vm.PlayerDetails.Bpm);
            bindingSet.Bind(Wave2).For(v => v.Speed).To(vm => vm.PlayerDetails.Bpm);
            bindingSet.Bind(Wave3).For(v => v.Speed).To(vm => vm.PlayerDetails.Bpm);

            bindingSet.Apply();
        }

        #endregion Bindings

        #region UIControls

        /// <summary>
        /// Each control getter looks up its view on first use and caches it in the matching field
        /// below. It reads View, so it works only once the fragment's view exists.
        /// </summary>
        internal CacheImageView SongImage
        {
            get { return _songImage ?? (_songImage = View.FindViewById<CacheImageView>(Resource.Id.song_image)); }
        }

        internal ImageView AdvertImage
        {
            get { return _advertImage ?? (_advertImage = View.FindViewById<ImageView>(Resource.Id.advert_image)); }
        }

        public EnhancedTextView SongName
        {
            get { return _songName ?? (_songName = View.FindViewById<EnhancedTextView>(Resource.Id.song_name)); }
        }

        public EnhancedTextView ArtistName
        {
            get { return _artistName ?? (_artistName = View.FindViewById<EnhancedTextView>(Resource.Id.artist_name)); }
        }

        public EnhancedTextView AdvertName
        {
            get { return _advertName ?? (_advertName = View.FindViewById<EnhancedTextView>(Resource.Id.advert_name)); }
        }

        public RelativeLayout SongLayout
        {
            get { return _songlayout ?? (_songlayout = View.FindViewById<RelativeLayout>(Resource.Id.miniplayer)); }
        }

        public ImageButton PauseButton
        {
            get { return _pauseButton ?? (_pauseButton = View.FindViewById<ImageButton>(Resource.Id.playerPause)); }
        }

        public ImageButton PlayButton
        {
            get { return _playButton ?? (_playButton = View.FindViewById<ImageButton>(Resource.Id.playerPlay)); }
        }

        public ImageButton SkipforwardButton
        {
            get { return _skipforwardButton ?? (_skipforwardButton = View.FindViewById<ImageButton>(Resource.Id.playerSkipforward)); }
        }

        public ImageButton SkipbackwardButton
        {
            get { return _skipbackwardButton ?? (_skipbackwardButton = View.FindViewById<ImageButton>(Resource.Id.playerSkipback)); }
        }

        public WavyLineView Wave1
        {
            get { return _wave1 ?? (_wave1 = View.FindViewById<WavyLineView>(Resource.Id.miniPlayerWave1)); }
        }

        public WavyLineView Wave2
        {
            get { return _wave2 ?? (_wave2 = View.FindViewById<WavyLineView>(Resource.Id.miniPlayerWave2)); }
        }

        public WavyLineView Wave3
        {
            get { return _wave3 ?? (_wave3 = View.FindViewById<WavyLineView>(Resource.Id.miniPlayerWave3)); }
        }

        public ProgressBar ProgressBar
        {
            get { return _progressBar ?? (_progressBar = View.FindViewById<ProgressBar>(Resource.Id.miniPlayerProgress)); }
        }

        public LinearLayout SubSongLayout
        {
            get { return _subSongLayout ?? (_subSongLayout = View.FindViewById<LinearLayout>(Resource.Id.miniplayer_subarea)); }
        }

        public LinearLayout SongDetail
        {
            get { return _songDetail ?? (_songDetail = View.FindViewById<LinearLayout>(Resource.Id.miniplayer_song_detail)); }
        }

        public LinearLayout AdvertDetail
        {
            get { return _advertDetail ?? (_advertDetail = View.FindViewById<LinearLayout>(Resource.Id.miniplayer_advert_detail)); }
        }

        public LinearLayout PlaybackControls
        {
            get { return _playbackControls ?? (_playbackControls = View.FindViewById<LinearLayout>(Resource.Id.player_controls)); }
        }

        public TextView SkipsRemaining
        {
            get { return _skipsRemaining ?? (_skipsRemaining = View.FindViewById<TextView>(Resource.Id.player_skips_left)); }
        }

        public RelativeLayout SkipForwardLayout
        {
            get { return _skipForwardLayout ?? (_skipForwardLayout = View.FindViewById<RelativeLayout>(Resource.Id.player_skip_layout)); }
        }

        /// <summary>
        /// Backing caches for the lazy getters above; each stays null until its first access.
        /// </summary>
        private CacheImageView _songImage;
        private ImageView _advertImage;
        private WavyLineView _wave1;
        private WavyLineView _wave2;
        private WavyLineView _wave3;
        private LinearLayout _subSongLayout;
        private LinearLayout _songDetail;
        private LinearLayout _advertDetail;
        private EnhancedTextView _songName;
        private EnhancedTextView _artistName;
        private EnhancedTextView _advertName;
        private RelativeLayout _songlayout;
        private ImageButton _playButton;
        private ImageButton _pauseButton;
        private ImageButton _skipforwardButton;
        private ImageButton _skipbackwardButton;
        private LinearLayout _playbackControls;
        private TextView _skipsRemaining;
        private ProgressBar _progressBar;
        private RelativeLayout _skipForwardLayout;
        #endregion UIControls
    }
}
