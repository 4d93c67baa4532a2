/*
 * Builds an artist mix on Android: up to three artist seed images, the mix name and a featuring
 * line are bound to CreateAMixViewModel, and the screen switches between a search overlay and the
 * mix view. OnStart picks the first ViewState from the seed count and subscribes to
 * PropertyChanged. Each later ViewState change runs OnStateChanged, which on Lollipop and later
 * plays a circular reveal over the search layer and on older versions only expands or collapses
 * the search menu item. Selecting a search suggestion adds an artist seed, and back removes a seed
 * or closes the screen. View lookups are cached in fields on first access.
 */
using System;
using Android.OS;
using Android.App;
using Android.Support.Design.Widget;
using Android.Widget;
using Android.Views;
using Android.Animation;
using Android.Content;
using Android.Views.Animations;
using Cirrious.MvvmCross.Binding.BindingContext;
using Nokia.Music.Client.Droid.UIControls;
using Nokia.Music.ViewModels.Radio;
using Nokia.Music.Client.Droid.Extensions;
using Nokia.Music.Client.Droid.Analytics;
using Nokia.Music.Features.Types.Radio;
using Nokia.Music.Features.UserHistory.Schema;


namespace Nokia.Music.Client.Droid.Views
{
    /// <summary>
    /// SingleTop means a search intent sent while this activity is on top reuses the running
    /// instance. The searchable metadata and the ActionSearch filter make this activity the target
    /// of its own search configuration.
    /// </summary>
    [Activity(
        Label = "@string/C_ArtistMixViewTitle",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
        WindowSoftInputMode = SoftInput.AdjustPan,
        ParentActivity = typeof(MainContainerView),
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MetaData("android.app.searchable", Resource = "@xml/searchable_create_a_mix")]
    [IntentFilter(new[] { Intent.ActionSearch })]
    public class CreateAMixView : SearchBase, Animator.IAnimatorListener
    {
        // Backing fields for the lazily resolved view properties at the end of the class; each
        // stays null until its property is first read.
        private LinearLayout _bottomLayer;
        private LinearLayout _searchLayer;
        private Button _addArtistButton;
        private Button _deleteArtistButton;
        private FloatingActionButton _playMixButton;
        private CacheImageView _artistImage1;
        private TextView _mixName;
        private TextView _completeMixName;
        private TextView _featuringArtists;
        private CacheImageView _artistImage2;
        private CacheImageView _artistImage3; 
        private View _artistSeeds;
        private View _buttonsLayer;
        private View _visibilityLayoutForPlayButton;
        private View _artistSeedsGradientLayout;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout must be set before any view property is read, or FindViewById has nothing
            // to search and the properties return null.
            SetContentView(Resource.Layout.CreateAMixView);

            PlayMixButton.RegisterNavigationControl(NavigationControl.ArtistMixGoButton);
            
            // The seed area and its gradient get the same height from ScreenHelper, so the two
            // stay the same size.
            ArtistSeeds.LayoutParameters.Height = ScreenHelper.GetArtistSeedsHeight(WindowManager);
            ArtistSeedsGradientLayout.LayoutParameters.Height = ScreenHelper.GetArtistSeedsHeight(WindowManager);
        }

        protected override void OnStart()
        { 
            base.OnStart();
            // With no seeds the screen opens in Search, otherwise in MixView. The state is set
            // before the handler is attached, so this assignment does not run OnStateChanged;
            // OnCreateOptionsMenu calls it once the menu exists.
            if (CreateAMixViewModel.ArtistSeedsModel.Artists.Count == 0)
            {
                CreateAMixViewModel.ViewState = CreateRadioViewState.Search;
            }
            else
            {
                CreateAMixViewModel.ViewState = CreateRadioViewState.MixView;
            }
            // Subscribing here and unsubscribing in OnStop keeps exactly one handler attached
            // across stop and start cycles.
            CreateAMixViewModel.PropertyChanged += ViewModelChanged;
        }

        protected override void OnStop()
        {
            CreateAMixViewModel.PropertyChanged -= ViewModelChanged;
            base.OnStop();
        }

        private void ViewModelChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {            
            // Only ViewState changes drive the UI here; the bindings handle the other properties.
            if ("ViewState".Equals(e.PropertyName))
            {
                OnStateChanged();                
            }
        }

        private void OnStateChanged()
        {
            // create animation when OS is 5.0
            // legacy for preservation of other lower versions
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Lollipop)
            {
                EnterExitSeachMode();
            }
            else
            {
                // Below Lollipop there is no reveal: the menu item is expanded and shown only in
                // Search, and the search layer's visibility comes from the binding set in
                // OnCreateBindings.
                if (CreateAMixViewModel.ViewState == CreateRadioViewState.Search)
                {
                    SearchMenuItem.ExpandActionView();
                }
                else
                {
                    SearchMenuItem.CollapseActionView();
                }
                SearchMenuItem.SetVisible(CreateAMixViewModel.ViewState == CreateRadioViewState.Search);
            }
         } 

        // Handles only ActionView intents, which come from picking a suggestion; other actions are
        // ignored here.
        protected override void HandleSearchSelection(Intent intent)
        {
            if (Intent.ActionView.Equals(intent.Action))
            {
                NavigationAnalytics.RegisterControl(NavigationControl.ArtistSearchListItem);

                var intentData = intent.Data;
                var uriString = intentData.ToString();

                // The artist name is the text after the first '/' in the whole URI string, so
                // "x/Abba" gives "Abba". With no '/', IndexOf returns -1, the start becomes 0 and
                // the whole string is used.
                var rightFromSlash = uriString.Substring(uriString.IndexOf('/') + 1);

                // The Id comes from the first path segment and the Name from the raw string, so
                // the two parts of the URI are read in different ways.
                var artist = new Music.Types.Artist
                {
                    Id = intentData.SafePathSegments()[0],
                    Name = rightFromSlash
                };

                ((CreateAMixViewModel)ViewModel).AddArtistSeed(artist);

                // Without the following statement, search box will only close the second time
                // after you selected the suggested item.
                CollapseMenu();
            }
        }

        // The menu is inflated before the base call, and OnStateChanged then runs so the new
        // search item matches the current ViewState as soon as it exists.
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.SearchMenu, menu);
            var result = base.OnCreateOptionsMenu(menu);
            OnStateChanged();
            return result;
        }

        // create animation when OS is 5.0
        // legacy for preservation of other lower versions
        private void EnterExitSeachMode()
        {
            // get the center for the clipping circle... that is, the center of the button, relative to the root layout.
            // note that CreateCircularReveal uses pixel coordinates for this.
            var cx = ButtonsLayer.Left + (AddArtistButton.Left + AddArtistButton.Right) / 2;
            // The vertical centre adds both layer offsets to half the button's Bottom. For
            // example, BottomLayer.Top 1000, ButtonsLayer.Top 20 and a Bottom of 80 give cy =
            // 1060.
            var cy = BottomLayer.Top + ButtonsLayer.Top + AddArtistButton.Bottom / 2;
            
            // get the final radius for the clipping circle... that is, the distance to the furthest corner of the layout.
            // note that CreateCircularReveal uses pixel coordinates for this.
            var finalRadius = (float)Math.Max(SearchLayer.Width, SearchLayer.Height) * 2;

            // Twice the larger side always reaches past every corner, because the diagonal is
            // under 1.42 times that side. For a 1080 by 1920 layer the radius is 3840.
            Animator anim;
            if (CreateAMixViewModel.ViewState == CreateRadioViewState.Search)
            {
                // The layer must be visible before the reveal starts, or the growing circle shows
                // nothing. The search view itself is expanded in OnAnimationEnd, after the reveal.
                SearchLayer.Visibility = ViewStates.Visible;
                // The Radius is (0, R) means from small to big, showing the search page Layout,
                anim = ViewAnimationUtils.CreateCircularReveal(SearchLayer, cx, cy, 0, finalRadius);
                anim.AddListener(this);
                anim.SetInterpolator(new AccelerateInterpolator(2.0f));
            }
            else
            {
                // expand from seachview to artist view, first disvisible the actionbar
                // in case of when press back when the layout return to  serach view
                // show it again.
                SearchMenuItem.CollapseActionView();
                // Hides the search item in MixView; Search state shows it again through
                // OnAnimationEnd expanding the action view.
                SearchMenuItem.SetVisible(false);

                // The Radius is (R, 0), means from big To Small, collapse the search page Layout
                // to underlying view.
                anim = ViewAnimationUtils.CreateCircularReveal(SearchLayer, cx, cy, finalRadius, 0);
                anim.AddListener(this);
                anim.SetInterpolator(new DecelerateInterpolator(2.0f));
            }
            // Both directions use the same 450 ms duration.
            anim.SetDuration(450);
            anim.Start();
        }

        // A cancelled animation changes nothing, so the layer keeps whatever visibility it had.
        public void OnAnimationCancel(Animator animation){ }

        // Reads ViewState when the animation ends, not when it started, so a state change during
        // the animation decides what happens. After a collapse the layer is made invisible, so it
        // does not reappear at full size once the animator releases it.
        public void OnAnimationEnd(Animator animation)
        {
            if (CreateAMixViewModel.ViewState == CreateRadioViewState.Search)
            {
                SearchMenuItem.ExpandActionView();
            }
            else
            {
                SearchLayer.Visibility = ViewStates.Invisible;
            }
        }

        public void OnAnimationRepeat(Animator animation) { }

        public void OnAnimationStart(Animator animation) { }

        public override void OnBackPressed()
        {
            //Get the artists count before delete using the backbutton command.
            int artistsCountBeforBackCommand =  CreateAMixViewModel.ArtistSeedsModel.Artists.Count;
            // The count is read before the command runs, because the command can remove a seed.
            // With 2 seeds one is deleted and the screen stays open. With 0 the command still runs
            // and the activity then finishes.
            CreateAMixViewModel.DeleteArtistSeedUsingBackCommand.Execute();
            
            //When there were no artist seeds left to delete, call base implementation
            //to close the create a mix activity.
            if (artistsCountBeforBackCommand == 0)
            {
                this.Finish();
                base.OnBackPressed();
            }
        }

        // Casts with "as", so it returns null when the bound ViewModel is of another type.
        private CreateAMixViewModel CreateAMixViewModel
        {
            get { return ViewModel as CreateAMixViewModel; }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<CreateAMixView, CreateAMixViewModel>();

            set.Bind(PlayMixButton).For("Click").To(vm => vm.PlayArtistMixCommand);
            // The play button shows or hides by seed count through the converter.
            set.Bind(PlayMixButton).For(v => v.Visibility).To(vm => vm.ArtistSeedsModel.Artists.Count).WithConversion(new Converters.CountToVisibilityConverter());
            // This layout is visible only while ViewState equals MixView, the converter parameter.
            set.Bind(VisibilityLayoutForPlayButton).For(v => v.Visibility).To(vm => vm.ViewState).WithConversion(new Converters.EnumToVisibilityConverter(), CreateRadioViewState.MixView);

            set.Bind(AddArtistButton).For("Click").To(vm => vm.ShowSearchCommand);
            // Adding is enabled only while the seeds model reports CanAddArtist.
            set.Bind(AddArtistButton).For("Enabled").To(vm => vm.ArtistSeedsModel.CanAddArtist);

            set.Bind(DeleteArtistButton).For("Click").To(vm => vm.DeleteArtistSeedCommand);

            // The first seed uses the 320 thumbnail and the other two use the 200 one.
            set.Bind(ArtistImage1).For(x => x.ImageUrl).To(vm => vm.ArtistSeedsModel.ArtistSeed1.Thumb320Uri);
            set.Bind(ArtistImage2).For(x => x.ImageUrl).To(vm => vm.ArtistSeedsModel.ArtistSeed2.Thumb200Uri);
            set.Bind(ArtistImage3).For(x => x.ImageUrl).To(vm => vm.ArtistSeedsModel.ArtistSeed3.Thumb200Uri);

            set.Bind(MixName).To(vm => vm.ArtistSeedsModel.MixName);
            set.Bind(CompleteMixName).To(vm => vm.ArtistSeedsModel.MixName);
            set.Bind(FeaturingArtists).For(x => x.Visibility).To(vm => vm.ArtistSeedsModel.FeaturingArtists).WithConversion(new Converters.NullToVisibilityConverter());
            // The featuring text fades out while IsPeeking is true, because the converter inverts
            // the flag.
            set.Bind(FeaturingArtists).For("FadeVisibility").To(vm => vm.ArtistSeedsModel.IsPeeking).WithConversion(new Converters.BooleanInverterConverter());
            // The featuring names are formatted into the C_ArtistMixAlsoFeaturing string.
            set.Bind(FeaturingArtists).To(vm => vm.ArtistSeedsModel.FeaturingArtists).WithConversion(new Converters.StringFormatConverter(), "C_ArtistMixAlsoFeaturing");

            // set the search layer visible based on view state when OS is below 5.0
            // legacy for preservation of other lower versions
            if (global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.Lollipop)
            {
                // Only below Lollipop is the search layer's visibility bound. On newer versions
                // EnterExitSeachMode and OnAnimationEnd set it, and a binding would conflict with
                // the reveal.
                set.Bind(SearchLayer).For(v => v.Visibility).To(vm => vm.ViewState).WithConversion(new Converters.EnumToVisibilityConverter(), CreateRadioViewState.Search);
            }
            // None of the bindings above take effect until Apply runs.
            set.Apply();

        }

        // Each view property calls FindViewById on first read and caches the result in its field.
        // A null result is not cached, so the lookup runs again on the next read.
        public FloatingActionButton PlayMixButton
        {
            get { return _playMixButton ?? (_playMixButton = FindViewById<FloatingActionButton>(Resource.Id.playMixButton)); }
        }

        public Button AddArtistButton
        {
            get { return _addArtistButton ?? (_addArtistButton = FindViewById<Button>(Resource.Id.addArtistButton)); }
        }

        public Button DeleteArtistButton
        {
            get { return _deleteArtistButton ?? (_deleteArtistButton = FindViewById<Button>(Resource.Id.deleteArtistButton)); }
        }

        internal CacheImageView ArtistImage1
        {
            get { return _artistImage1 ?? (_artistImage1 = FindViewById<CacheImageView>(Resource.Id.artistImage1)); }
        }

        internal CacheImageView ArtistImage2
        {
            get { return _artistImage2 ?? (_artistImage2 = FindViewById<CacheImageView>(Resource.Id.artistImage2)); }
        }

        internal CacheImageView ArtistImage3
        {
            get { return _artistImage3 ?? (_artistImage3 = FindViewById<CacheImageView>(Resource.Id.artistImage3)); }
        }

        public LinearLayout BottomLayer
        {
            get { return _bottomLayer ?? (_bottomLayer = FindViewById<LinearLayout>(Resource.Id.bottomLayer)); }
        }

        public TextView MixName
        {
            get { return _mixName ?? (_mixName = FindViewById<TextView>(Resource.Id.mixName)); }
        }

        public TextView CompleteMixName
        {
            get { return _completeMixName ?? (_completeMixName = FindViewById<TextView>(Resource.Id.completeMixName)); }
        }

        public TextView FeaturingArtists
        {
            get { return _featuringArtists ?? (_featuringArtists = FindViewById<TextView>(Resource.Id.featuringArtists)); }
        }

        public LinearLayout SearchLayer
        {
            get { return _searchLayer ?? (_searchLayer = FindViewById<LinearLayout>(Resource.Id.searchLayer)); }
        }

        public View ArtistSeeds
        {
            get { return _artistSeeds ?? (_artistSeeds = FindViewById<View>(Resource.Id.artistSeeds)); }
        }

        public View ButtonsLayer
        {
            get { return _buttonsLayer ?? (_buttonsLayer = FindViewById<View>(Resource.Id.buttonsLayer)); }
        }

        public View VisibilityLayoutForPlayButton
        {
            get { return _visibilityLayoutForPlayButton ?? (_visibilityLayoutForPlayButton = FindViewById<View>(Resource.Id.visibilityLayoutForPlayButton)); }
        }

        public View ArtistSeedsGradientLayout
        {
            get { return _artistSeedsGradientLayout ?? (_artistSeedsGradientLayout = FindViewById<View>(Resource.Id.artistSeedsGradientLayout)); }
        }

    }
}
