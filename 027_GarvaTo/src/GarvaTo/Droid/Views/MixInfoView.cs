/*
 * A mix detail activity showing a slide-up panel over a blurred and a clear background image. It
 * opens with no window transition and is kept out of history. Each resume animates the panel to
 * its resting place. Back, the home button, or a tap on the transparent area animates it down, and
 * the animation-end callback finishes the activity. While the panel slides, the images are resized
 * between two heights and the clear one fades. The toolbar is hidden or shown by offset, and panel
 * state changes are reported to the view model's analytics collector.
 */
using Android.Animation;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Converters;
using GarvaTo.Droid.Extensions;
using GarvaTo.Droid.UIControls;
using GarvaTo.ViewModels.Radio;

namespace GarvaTo.Droid.Views
{
	[Activity(Label = "Mix", Theme = "@style/Theme.GarvaTo.TransparentBackgroundAndToolbar", NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class MixInfoView : ViewBase, Animator.IAnimatorListener
	{
	    /// <summary>
	    /// Both heights are set in OnCreate and are the endpoints of the image height interpolation
	    /// in OnSlideChanged.
	    /// </summary>
	    int _maxHeight;
		int _initialHeight;

		protected MixInfoViewModel MixInfoViewModel
		{
			// A direct cast, so a DataContext of another type throws InvalidCastException instead
			// of giving null.
			get { return (MixInfoViewModel)DataContext; }
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            // Zero animation ids suppress the window transition, so only the panel animation is
            // seen.
            OverridePendingTransition(0, 0);
            SetContentView(Resource.Layout.MixInfoView);

            // Only the blurred image gets the background transformation, with radius 8. The clear
            // image keeps its plain look.
            BlurredImage.Transformation = new UIControls.ImageViewControl.BackgroundTransformation(this) { BlurRadius = 8 };
		    _initialHeight = BlurredImage.LayoutParameters.Height;
		    _maxHeight = ScreenHelper.GetArtistSeedsHeight(this);

            // These handlers are removed in OnDestroy, so the layout stops calling into the
            // activity once it is gone.
            SlidingLayout.SlideChanged += OnSlideChanged;
            SlidingLayout.StateChanged += OnStateChanged;

		    ContentLayout.Click += OnClickContentLayout;
		}

	    private void OnClickContentLayout(object sender, System.EventArgs e)
	    {
            // Taps on the transparent area dismiss the panel only when it is not fully expanded.
            // While it is expanded, taps there do nothing.
            if (SlidingLayout.State != SlidingUpPanelLayout.SlideState.Expanded)
                ShowHidePanel(false);
	    }

	    protected override void OnCreateToolbar()
	    {
	        base.OnCreateToolbar();
	        // The toolbar starts hidden. OnSlideChanged shows it again once the slide offset falls
	        // to 0.2 or below.
	        SupportActionBar.Hide();
	    }

		protected override void OnDestroy()
		{
			SlidingLayout.SlideChanged -= OnSlideChanged;
			SlidingLayout.StateChanged -= OnStateChanged;
            ContentLayout.Click -= OnClickContentLayout;
			base.OnDestroy();
		}

		public void OnAnimationCancel (Animator animation)
		{
		}
		/// <summary>
		/// Runs when the dismiss animation in ShowHidePanel, which registers this listener,
		/// completes. Passing zero ids again suppresses the exit transition.
		/// </summary>
		public void OnAnimationEnd (Animator animation)
		{
			Finish();
			OverridePendingTransition(0, 0);
		}
		public void OnAnimationRepeat (Animator animation)
		{
		}
		public void OnAnimationStart (Animator animation)
		{
		}

        protected override void OnResume()
        {
            base.OnResume();
            // Every resume, the first included, animates the panel to TranslationY 0.
            ShowHidePanel();
        }

		private void OnSlideChanged (object sender, SlidingPanelEventArgs e)
		{
            // Above offset 0.2 the toolbar is hidden, otherwise it is shown. The IsShowing checks
            // stop repeated Hide or Show calls on every slide event.
            if (e.Offset > 0.2)
            {
                if (SupportActionBar.IsShowing)
                {
                    SupportActionBar.Hide();
                }
            }
            else
            {
                if (SupportActionBar.IsShowing == false)
                {
                    SupportActionBar.Show();
                }
            }

            // Linear interpolation: offset 1 gives _initialHeight and offset 0 gives _maxHeight.
            // For example, initial 400, max 1000 and offset 0.5 give 400 + 0.5 × 600 = 700, with
            // the cast truncating any fraction.
            int height = _initialHeight + (int)((1 - e.Offset) * (_maxHeight - _initialHeight));
		    // Both images get new layout parameters with the blurred image's current width and the
		    // same computed height.
		    BlurredImage.LayoutParameters = new RelativeLayout.LayoutParams(BlurredImage.Width, height);
		    ClearImage.LayoutParameters = new RelativeLayout.LayoutParams(BlurredImage.Width, height);
			// Alpha reaches 0 at offset 0.8 (1 − 0.8 × 1.25) and is clamped there above it. At
			// offset 0.4 it is 0.5.
			ClearImage.Alpha = System.Math.Max(0f, 1 - e.Offset * 1.25f);
		}
        private void OnStateChanged(object sender, SlidingPanelEventArgs e)
        {
            // Expanded registers the mix-open page and returns. Collapsed registers a preview
            // subpage under the parent page name. Other states report nothing.
            if (e.State == SlidingUpPanelLayout.SlideState.Expanded)
            {
                MixInfoViewModel.NavigationAnalyticsCollector.RegisterPage(Features.UserHistory.Schema.NavigationPage.MixOpen);
                return;
            }

            if (e.State == SlidingUpPanelLayout.SlideState.Collapsed)
            {
                MixInfoViewModel.NavigationAnalyticsCollector.RegisterSubpageNavigation(
                    MixInfoViewModel.ParentNavigationPageName,
                    Features.UserHistory.Schema.NavigationSubPage.MixPreview);
            }
        }

		public override void OnBackPressed()
		{
            // Back dismisses the panel instead of calling the base, so the activity closes only
            // when the animation ends.
            ShowHidePanel(false);
		}

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null)
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        ShowHidePanel(false);
                        break;
                }
            }
            
            // The base is still called after the Home case is handled, and its result is returned.
            return base.OnOptionsItemSelected(item);
		}

        private void ShowHidePanel(bool show = true)
        {
            // The clear image is hidden before either animation. OnSlideChanged sets its alpha
            // again as the panel moves.
            ClearImage.Alpha = 0;

            if (show)
            {
                SlidingPanel.Animate()
                .TranslationY(0)
                .SetDuration(300)
                .SetInterpolator(new DecelerateInterpolator());
                return;
            }

            // An expanded panel slides down a full screen height, and any other state moves down
            // by PanelHeight. The listener then finishes the activity.
            SlidingPanel.Animate()
                .TranslationY((SlidingLayout.State == SlidingUpPanelLayout.SlideState.Expanded) ? this.GetScreenHeight() : SlidingLayout.PanelHeight)
                .SetDuration(300)
                .SetInterpolator(new DecelerateInterpolator())
                .SetListener(this);
        }

		protected override void OnCreateBindings()
		{
			base.OnCreateBindings();

			var set = this.CreateBindingSet<MixInfoView, MixInfoViewModel>();
                // The buttons are bound by their Click event name, so a tap runs the command.
                set.Bind(PlayMixButton).For("Click").To(vm => vm.PlayMixCommand);

				set.Bind(TakeMixOfflineButton).For("Click").To(vm => vm.OfflineMixCommand);

                // The blurred background uses the 200 thumbnail, and the clear image uses the 320
                // one.
                set.Bind(BlurredImage).For(x => x.ImageUrl).To(vm => vm.Mix.Thumb200Uri);

                set.Bind(ClearImage).For(x => x.ImageUrl).To(vm => vm.Mix.Thumb320Uri);

				set.Bind(MixName).To(vm => vm.Mix.Name);

                set.Bind(FeaturedArtists).To(vm => vm.FeaturedArtists);

                set.Bind(MixDescription).To(vm => vm.Mix.Description);

                // The description is hidden when the mix description is null or empty.
                set.Bind(MixDescription).For(x => x.Visibility).To(vm => vm.Mix.Description)
                    .WithConversion(new NullOrEmptyToVisibilityConverter(), null);

				set.Apply();
		}

		public Button TakeMixOfflineButton
		{
			get { return _takeMixOfflineButton ?? (_takeMixOfflineButton = FindViewById<Button>(Resource.Id.TakeMixOfflineButton)); }
		}
		Button _takeMixOfflineButton;

        public FloatingActionButton PlayMixButton
        {
            get { return _playMixButton ?? (_playMixButton = FindViewById<FloatingActionButton>(Resource.Id.playMixButton)); }
        }
        FloatingActionButton _playMixButton;

		public TextView MixName
		{
			get { return _mixName ?? (_mixName = FindViewById<TextView>(Resource.Id.mix_name)); }
		}
		TextView _mixName;

        public TextView FeaturedArtists
        {
            get { return _featuredArtists ?? (_featuredArtists = FindViewById<TextView>(Resource.Id.featuredArtists)); }
        }
        TextView _featuredArtists;

        public TextView MixDescription
        {
            get { return _mixDescription ?? (_mixDescription = FindViewById<TextView>(Resource.Id.mix_description)); }
        }
	    TextView _mixDescription;

		/// <summary>
		/// A lazy lookup like the others. OnCreate reads these views right after SetContentView,
		/// which must come first for them to be found.
		/// </summary>
		internal CacheImageView BlurredImage
		{
			get { return _blurredImage ?? (_blurredImage = FindViewById<CacheImageView>(Resource.Id.mix_background_image_blurred)); }
		}
		CacheImageView _blurredImage;

        internal CacheImageView ClearImage
        {
            get { return _clearImage ?? (_clearImage = FindViewById<CacheImageView>(Resource.Id.mix_background_image_clear)); }
        }
        CacheImageView _clearImage;

        internal SlidingUpPanelLayout SlidingLayout
        {
            get { return _slidingLayout ?? (_slidingLayout = FindViewById<SlidingUpPanelLayout>(Resource.Id.slideLayout)); }
        }
        SlidingUpPanelLayout _slidingLayout;

        internal RelativeLayout SlidingPanel
        {
            get { return _slidingPanel ?? (_slidingPanel = FindViewById<RelativeLayout>(Resource.Id.SlideViewContent)); }
        }
        RelativeLayout _slidingPanel;

        internal Button ContentLayout
        {
            get { return _contentLayout ?? (_contentLayout = FindViewById<Button>(Resource.Id.transparentLayout)); }
        }
        Button _contentLayout;
	}
}
