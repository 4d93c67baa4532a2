/*
 * Android activities for the app's entry splash screen, an open-source license screen, and the
 * playlist screens for choosing or naming a playlist to add tracks to and for viewing and
 * reordering one playlist. The splash activity records the data URI it was started with and any
 * notification event in its extras, then on first navigate hands that link, as a string, to the
 * MvvmCross app start. The playlist views send user actions to their view models, which they get
 * by casting ViewModel, and wire buttons and fields through binding sets applied in
 * OnCreateBindings. Controls are looked up with FindViewById on first access and cached. A getter
 * returns null until SetContentView has loaded the layout, and it retries on every call while the
 * cached value is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Droid.Extensions;
using GarvaTo.Droid.Helpers;
using GarvaTo.Features;
using GarvaTo.Features.Analytics;
using Android.Content.PM;
using Android.Net;

namespace GarvaTo.Droid.Views
{

    #region Activity

    // Launcher activity with NoHistory, so it leaves the back stack once another screen opens. The
    // intent filters make it the target of the launcher and of view intents for the app's custom
    // scheme and for several web hosts over both http and https, so such links arrive here as the
    // deep link.
    [Activity(
        Name = "garvato.droid.views.SplashScreenView",
        Theme = "@style/Theme.GarvaTo.Splash", 
        MainLauncher = true,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, 
        NoHistory = true)]
    [IntentFilter(new[] { Intent.ActionMain }, Categories = new[] { Intent.CategoryLauncher, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "garvato", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "http", DataHost = "tunes.example", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "tunes.example", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "http", DataHost = "www.tunes.example", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "www.tunes.example", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "http", DataHost = "click.email.tunes.example", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "click.email.tunes.example", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    public class SplashScreenView : GarvaTo.Droid.Views.MvxSplashScreenActivity
    {
        // Data URI of the activity's Intent. It is null when the app is opened without a link, for
        // example from the launcher, and it is read when the first navigation is triggered.
        Android.Net.Uri _deepLink;
        GarvaTo.Features.Analytics.IAnalyticsEngine _analyticsEngine;

        // Resolved from the Mvx container on first use and cached, so the container is queried
        // only when a notification event is actually processed.
        GarvaTo.Features.Analytics.IAnalyticsEngine AnalyticsEngine
        {
            get
            {
                if (this._analyticsEngine == null)
                {
                    this._analyticsEngine = Cirrious.CrossCore.Mvx.Resolve<GarvaTo.Features.Analytics.IAnalyticsEngine>();
                }
                return this._analyticsEngine;
            }
        }

        public SplashScreenView() 
            : base (GarvaTo.Droid.Resource.Layout.SplashScreenView)
        {
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            // Called before base.OnCreate. It sets StaticFadeOutFade as the enter animation, and 0
            // means no exit animation.
            this.OverridePendingTransition(Resource.Animation.StaticFadeOutFade, 0);

            base.OnCreate(bundle);
            // Captured here so that TriggerFirstNavigate, which reads only this field, can pass
            // the link to app start.
            this._deepLink = this.Intent.Data;

            // Extras are null for a plain launcher start; the method checks for that before
            // reading any keys.
            this.ProcessNotificationsUserHistoryEvent(this.Intent.Extras);
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Both animation arguments are zero, so leaving the splash screen runs no transition.
            this.OverridePendingTransition(0, 0);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // Re-reads the link and the notification extras from the activity's Intent property,
            // refreshing the field that TriggerFirstNavigate uses.
            this._deepLink = this.Intent.Data;

            this.ProcessNotificationsUserHistoryEvent(this.Intent.Extras);
        }

        // Runs the first navigation. The message box displayer gets its context before app start
        // runs, so dialogs raised while starting can use it.
        protected override void TriggerFirstNavigate()
        {
            // An empty string, not null, is passed when there is no deep link, so app start always
            // receives a non-null argument. The splash screen is in front while a link is followed, so
            // the link's dialogs (a link to a mix that doesn't exist) show on it.
            Mvx.Resolve<GarvaTo.Features.Errors.IMessageBoxDisplayer>().Context = this;
            Mvx.Resolve<IMvxAppStart>().Start(this._deepLink != null ? this._deepLink.ToString() : string.Empty);
        }

        // Acts only when the extras contain the "GCMAction" key. It builds a user event from the
        // action, target, job and run values and passes it to the analytics engine. If anything in
        // the try block throws, including resolving the engine, the event is stored in shared
        // preferences instead.
        private void ProcessNotificationsUserHistoryEvent(Bundle extras)
        {
            if (extras != null && extras.ContainsKey("GCMAction"))
            {
                // The Bundle.GetInt calls return 0 for a missing key, and the casts do no range
                // check. A missing "GCMTarget" therefore becomes the target enum's zero value.
                Nokia.Music.Types.UserEventAction action = (Nokia.Music.Types.UserEventAction)extras.GetInt("GCMAction");
                Nokia.Music.Types.UserEventTarget target = (Nokia.Music.Types.UserEventTarget)extras.GetInt("GCMTarget");
                // GetString returns null for a missing key; the log calls print such values as
                // "null".
                string jobRef = extras.GetString("GCMJobRef");
                string runRef = extras.GetString("GCMRunRef");
                try
                {
                    this.AnalyticsEngine.Process(new Nokia.Music.Types.UserEvent() { Action = action, Target = target, JobRef = jobRef, RunRef = runRef, DateTime = DateTime.UtcNow });
                    // The {4:r} format writes the time in RFC 1123 form. DateTime.UtcNow is read
                    // again here, separately from the value stored in the event.
                    GarvaTo.Features.Utilities.Logging.Logger.Debug(this, "GCMNotifications - Sending user history event; " + "Action: {0}, Target: {1}, JobRef: {2}, RunRef: {3}, DateTime: {4:r}",
                        action.ToString(), target.ToString(), jobRef ?? "null", runRef ?? "null", DateTime.UtcNow);
                }
                catch 
                {
                    GarvaTo.Features.Utilities.Logging.Logger.Debug(this, "GCMNotifications - Couldn't send user history event, saving it into Preferences; " + "Action: {0}, Target: {1}, JobRef: {2}, RunRef: {3}, DateTime: {4:r}",
                        action.ToString(), target.ToString(), jobRef ?? "null", runRef ?? "null", DateTime.UtcNow);

                    // Settings are built over the application context's shared preferences. Only
                    // the notification event list is used here, so the other two dependencies are
                    // passed as null.
                    ApplicationSettings settings = new ApplicationSettings(new SharedPreferencesProvider(this.ApplicationContext), null, null);
                    // Read, append and assign back through the setter. The new event joins the
                    // events saved earlier rather than replacing them.
                    IList<INotificationUserHistory> currentEvents = settings.NotificationsUserHistoryEvents;
                    currentEvents.Add(new NotificationUserHistory(action, target, null, jobRef, runRef, DateTime.UtcNow));
                    settings.NotificationsUserHistoryEvents = currentEvents;
                }
            }
        }
    }

    #endregion
}

namespace GarvaTo.Droid.Views
{
    #region Activity

    /// <summary>
    /// License screen. ParentActivity points up navigation at AboutView.
    /// </summary>
    [Activity(
        Label = "Open Source Software Licenses", 
        ParentActivity = typeof(AboutView), 
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class OpenSourceView : ViewBase
    {
        protected override void OnCreate (Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(GarvaTo.Droid.Resource.Layout.OpenSourceView);
            
            // Both text views show the same license address, which ToHtmlUnderline turns into
            // underlined formatted text.
            var apacheLicensePage = (Android.Widget.TextView)this.FindViewById(Resource.Id.OpenSource_ApacheLicensePage);
            apacheLicensePage.TextFormatted = "http://www.apache.org/licenses/LICENSE-2.0".ToHtmlUnderline();
            var apacheLicensePageAgain = (Android.Widget.TextView)this.FindViewById(Resource.Id.OpenSource_ApacheLicensePageAgain);
            apacheLicensePageAgain.TextFormatted = "http://www.apache.org/licenses/LICENSE-2.0".ToHtmlUnderline();
        }
    }

    #endregion
}

namespace GarvaTo.Droid.Views
{
    #region Playlists

    #region Activity

    /// <summary>
    /// With NoHistory, the chooser leaves the back stack when the tracks are saved or a
    /// new-playlist screen opens.
    /// </summary>
    [Activity(
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, 
        NoHistory = true)]
    public class AddTracksChoosePlaylistView : ViewBase, Android.Widget.AdapterView.IOnItemClickListener
    {
        /// <summary>
        /// The "as" cast yields null when ViewModel is a different type.
        /// </summary>
        GarvaTo.ViewModels.Playlists.AddTracksChoosePlaylistViewModel AddTracksChoosePlaylistViewModel
        {
            get
            {
                return this.ViewModel as GarvaTo.ViewModels.Playlists.AddTracksChoosePlaylistViewModel;
            }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(GarvaTo.Droid.Resource.Layout.AddTracksChoosePlaylistView);
            // This must come after SetContentView, because the lazy Playlists getter finds no list
            // before the layout is set.
            this.Playlists.OnItemClickListener = this;
        }

        /// <summary>
        /// When the layout has no toolbar, no support action bar is set and the title is not
        /// applied.
        /// </summary>
        protected override void OnCreateToolbar()
        {
            this.ViewToolbar = this.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.Views_Base_ToolBar);
            if (this.ViewToolbar != null)
            {
                this.SetSupportActionBar(this.ViewToolbar);

                this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                this.SupportActionBar.SetHomeButtonEnabled(true);
                this.SupportActionBar.Title = GarvaTo.Strings.Translation.C_PremiumPlaylistAddToSelectHeading;
            }
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            int itemId = item.ItemId;
            // The Home (up arrow) item is handled as a back press, so it returns to the previous
            // screen rather than to a declared parent.
            if (itemId == Android.Resource.Id.Home)
                {
                    OnBackPressed();
                    return true;
                }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The click is registered with navigation analytics before the save. The row position is
        /// used directly as an index into PlaylistsList, so the list's rows must be in the same
        /// order as that collection.
        /// </summary>
        public void OnItemClick(Android.Widget.AdapterView parent, Android.Views.View view, int position, long id)
        {
            Cirrious.CrossCore.Mvx.Resolve<GarvaTo.Features.Analytics.Collectors.INavigationAnalyticsCollector>().RegisterControl(GarvaTo.Features.UserHistory.Schema.NavigationControl.Add_to_playlist_another_playlist);
            GarvaTo.Features.Library.Types.IPlaylist chosenPlaylist = this.AddTracksChoosePlaylistViewModel.PlaylistsList[position];

            this.AddTracksChoosePlaylistViewModel.SaveTracksToPlaylist(chosenPlaylist.DatabaseId);
        }

        #region "Bindings"

        Cirrious.MvvmCross.Binding.Droid.Views.MvxListView _playlists;
        GarvaTo.Droid.UIControls.EnhancedButton _newPlaylistButton;

        /// <summary>
        /// Cached after the first successful lookup; the lookup retries while the field is null.
        /// </summary>
        public Cirrious.MvvmCross.Binding.Droid.Views.MvxListView Playlists
        {
            get
            {
                if (_playlists == null)
                    _playlists = FindViewById<Cirrious.MvvmCross.Binding.Droid.Views.MvxListView>(Resource.Id.AddTracksChoosePlaylistView_AvailablePlaylists);
                return _playlists;
            }
        }

        public GarvaTo.Droid.UIControls.EnhancedButton NewPlaylistButton
        {
            get
            {
                if (_newPlaylistButton == null)
                    _newPlaylistButton = FindViewById<GarvaTo.Droid.UIControls.EnhancedButton>(Resource.Id.AddTracksChoosePlaylistView_NewPlaylist);
                return _newPlaylistButton;
            }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<AddTracksChoosePlaylistView, GarvaTo.ViewModels.Playlists.AddTracksChoosePlaylistViewModel>();
            // A click on the new-playlist button runs the view model's AddTracksToNewPlaylist
            // command.
            set.Bind(this.NewPlaylistButton).For("Click").To(vm => vm.AddTracksToNewPlaylist);
            set.Apply();
        }

        #endregion

        #region Public Properties/UI Elements

        /// <summary>
        /// Assigned in OnCreateToolbar; it stays null if the layout has no toolbar.
        /// </summary>
        public Android.Support.V7.Widget.Toolbar ViewToolbar { get; private set; }

        #endregion
    }
    #endregion
    #endregion
}

namespace GarvaTo.Droid.Views
{
    #region Playlists

    #region Activity

    /// <summary>
    /// StateVisible opens the soft keyboard when the screen appears, ready for typing the name.
    /// NoHistory drops the screen from the back stack once it is left.
    /// </summary>
    [Activity(
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        NoHistory = true, 
        WindowSoftInputMode = Android.Views.SoftInput.StateVisible)]
    public class AddTracksNewPlaylistView : ViewBase, Android.Views.View.IOnKeyListener
    {
        Android.Support.V7.Widget.Toolbar _viewToolbar;
        internal Android.Support.V7.Widget.Toolbar ViewToolbar
        {
            get
            {
                if (this._viewToolbar == null)
                    this._viewToolbar = this.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.Views_Base_ToolBar);
                return this._viewToolbar;
            }
        }

        Android.Widget.EditText _playlistName;
        internal Android.Widget.EditText PlaylistName
        {
            get
            {
                if (this._playlistName == null)
                    this._playlistName = this.FindViewById<Android.Widget.EditText>(Resource.Id.CreateNewPlaylist_playlistName);
                return this._playlistName;
            }
        }

        /// <summary>
        /// The Save menu item. It is null until OnCreateOptionsMenu runs, and after that OnKey and
        /// OnSavePermissionChanged use it to enable or check saving.
        /// </summary>
        internal Android.Views.IMenuItem SaveButton { get; set; }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(GarvaTo.Droid.Resource.Layout.AddTracksNewPlaylistView);
            // Lets Enter on the keyboard save the name, handled in OnKey.
            this.PlaylistName.SetOnKeyListener(this);
            // Puts the cursor after any text already in the field. For example, a 9-character name
            // gets selection index 9.
            if (!string.IsNullOrEmpty(this.PlaylistName.Text))
            {
                this.PlaylistName.SetSelection(this.PlaylistName.Text.Length);
            }

            // Each edit is passed to the view model for validation. The view model can then raise
            // OnSavePermissionChanged, which toggles the Save item.
            this.PlaylistName.TextChanged += (sender, e) => this.AddTracksNewPlaylistViewModel.ValidEnteredPlaylistName(e.Text.ToString());

            this.AddTracksNewPlaylistViewModel.OnSavePermissionChanged += OnSavePermissionChanged;
        }

        protected override void OnCreateToolbar()
        {
            if (this.ViewToolbar != null)
            {
                this.SetSupportActionBar(this.ViewToolbar);

                this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                this.SupportActionBar.SetHomeButtonEnabled(true);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Title shows rename wording in edit mode and naming wording when creating a playlist.
            this.SupportActionBar.Title = this.AddTracksNewPlaylistViewModel.IsInEditMode
                ? GarvaTo.Strings.Translation.C_PremiumRenamePlaylistTitle
                : GarvaTo.Strings.Translation.C_PremiumNamePlaylistTitle;
        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);
            this.MenuInflater.Inflate(Resource.Menu.AddTracksNewPlaylist, menu);
            this.SaveButton = menu.FindItem(Resource.Id.AddTracksNewPlaylist_Save);
            // The initial enabled state comes from whether the view model's Name is empty. Later
            // changes arrive through OnSavePermissionChanged.
            this.SaveButton.SetEnabled(!string.IsNullOrEmpty(this.AddTracksNewPlaylistViewModel.Name));
            return true;
        }

        public bool OnKey(Android.Views.View v, Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {
            // Reacts only on key-up of Enter and only while Save is enabled. It returns true to
            // consume the key; every other key returns false and keeps its normal handling.
            if (keyCode == Android.Views.Keycode.Enter && e.Action == Android.Views.KeyEventActions.Up && this.SaveButton.IsEnabled)
            {
                this.SavePlaylistName();
                return true;
            }
            return false;
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            int itemId = item.ItemId;
            // Up navigation takes the same route as the hardware back button, through
            // NavigateBack.
            if (itemId == Android.Resource.Id.Home)
            {
                this.NavigateBack();
                return true;
            }
            
            if (itemId == Resource.Id.AddTracksNewPlaylist_Save)
            {
                this.SavePlaylistName();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// SavePlaylist returns the playlist id. When creating, the pending tracks are then saved
        /// into that new playlist. When renaming, the screen only closes.
        /// </summary>
        private void SavePlaylistName()
        {
            string playlistID = this.AddTracksNewPlaylistViewModel.SavePlaylist();
            if (!this.AddTracksNewPlaylistViewModel.IsInEditMode)
            {
                this.AddTracksNewPlaylistViewModel.SaveTracksToPlaylist(playlistID);
            }
            else
            {
                this.AddTracksNewPlaylistViewModel.CloseView();
            } 
        }

        public override void OnBackPressed()
        {
            this.NavigateBack();
        }

        /// <summary>
        /// Returns to the choose-playlist screen only when creating (not editing) and the
        /// Playlister already holds at least one playlist; in every other case the view closes. For
        /// example, a user with no playlists who cancels a new name closes straight back. The casts
        /// reach Playlister through the AddTracksBaseViewModel type.
        /// </summary>
        private void NavigateBack()
        {
            if (this.AddTracksNewPlaylistViewModel.Playlister != null &&
                ((GarvaTo.ViewModels.Search.AddTracksBaseViewModel)this.AddTracksNewPlaylistViewModel).Playlister.Playlists != null &&
                ((GarvaTo.ViewModels.Search.AddTracksBaseViewModel)this.AddTracksNewPlaylistViewModel).Playlister.Playlists.Any() &&
                !this.AddTracksNewPlaylistViewModel.IsInEditMode)
            {
                this.AddTracksNewPlaylistViewModel.NavigateToAddTracksChoosePlaylist();
            }
            else
            {
                this.AddTracksNewPlaylistViewModel.CloseView();
            }
        }

        /// <summary>
        /// Handler for the view model's event; it mirrors the name validation result onto the Save
        /// item.
        /// </summary>
        private void OnSavePermissionChanged(bool enable)
        {
            this.SaveButton.SetEnabled(enable);
        }

        GarvaTo.ViewModels.Search.AddTracksNewPlaylistViewModel AddTracksNewPlaylistViewModel
        {
            get
            {
                return this.ViewModel as GarvaTo.ViewModels.Search.AddTracksNewPlaylistViewModel;
            }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<AddTracksNewPlaylistView, GarvaTo.ViewModels.Search.AddTracksNewPlaylistViewModel>();
            // Binds the EditText's Error property to ErrorText, so validation messages appear on
            // the field.
            set.Bind(this.PlaylistName).For(view => view.Error).To(vm => vm.ErrorText);
            set.Apply();
        }
    }
    #endregion
    #endregion
}

namespace GarvaTo.Droid.Views
{
    #region Playlists

    #region Activity

    /// <summary>
    /// Uses a transparent-window theme. Together with the margin adjustments below, this lets
    /// content sit under the system bars.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, 
               Theme = "@style/Theme.GarvaTo.TransparentWindow")]
    public class PlaylistDetailsView : ViewBase
    {
        protected GarvaTo.ViewModels.Playlists.PlaylistDetailsViewModel PlaylistDetailsViewModel
        {
            get
            {
                return this.ViewModel as GarvaTo.ViewModels.Playlists.PlaylistDetailsViewModel;
            }
        }

        bool _showFooter;
        /// <summary>
        /// Bound to the view model's ShownMiniPlayer. Each assignment resizes the list footer to 72
        /// dp when shown and 0 when hidden, keeping list rows clear of the mini player.
        /// </summary>
        public bool ShowFooter
        {
            get
            {
                return _showFooter;
            }
            set
            {
                _showFooter = value;
                SetListFooterHeight(_showFooter ? 72 : 0);
            }
        }

        /// <summary>
        /// Converts dp to pixels using screen density; for example, 72 dp at density 2.0 gives 144
        /// px. The int cast drops any fraction. The method does nothing when the footer view is not
        /// found.
        /// </summary>
        private void SetListFooterHeight(int heightInDP)
        {
            if (this.ListFooterView != null)
            {
                this.ListFooterView.LayoutParameters.Height = (int)(heightInDP * this.Resources.DisplayMetrics.Density);
            }
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(GarvaTo.Droid.Resource.Layout.PlaylistDetailsView);

            // Sets the image height to half the screen width; for example, 1080 px wide gives 540
            // px.
            this.PlaylistImage.LayoutParameters.Height = this.Resources.DisplayMetrics.WidthPixels / 2;
            // Adds the navigation bar height as bottom margin on the footer under the translucent
            // window. The bottom spacer is optional, and when it is missing the early return skips
            // only its adjustment.
            this.ListFooterView.AdjustMarginForTranslucence(this.Window, 0, ControlsHelper.GetNavigationBarHeight(this.ApplicationContext));
            var bottomSpace = this.FindViewById<Android.Views.View>(Resource.Id.MainActivity_BottomTranslucentSpace);
            if (bottomSpace == null) { return; }
            bottomSpace.AdjustMarginForTranslucence(this.Window, 0, ControlsHelper.GetNavigationBarHeight(this.ApplicationContext));
        }

        /// <summary>
        /// Overridden as empty so the base class inflates no menu for this screen.
        /// </summary>
        protected override void OnInflateMenu(Android.Views.IMenu menu)
        {
            //Does not need a menu.
        }

        protected override void OnCreateToolbar()
        {
            if (this.ViewToolbar != null)
            {
                this.SetSupportActionBar(this.ViewToolbar);

                this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                this.SupportActionBar.SetHomeButtonEnabled(true);
                this.SupportActionBar.Title = this.Resources.GetString(GarvaTo.Droid.Resource.String.Generic_MyMix);
                // Pushes the toolbar down by the status bar height, since the window extends under
                // the status bar.
                this.ViewToolbar.AdjustMarginForTranslucence(this.Window, ControlsHelper.GetStatusBarHeight(this.ApplicationContext), 0);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Runs on every OnStart, so the playlist reloads whenever the screen becomes visible
            // again, for example after a rename.
            this.PlaylistDetailsViewModel.LoadPlaylist();
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // The up arrow acts as back; null items fall through to the base handler.
            if (item != null && item.ItemId == Android.Resource.Id.Home)
                {
                    OnBackPressed();
                    return true;
                }
            return base.OnOptionsItemSelected(item);
        }

        #region Playlist Track Related Stuff

        /// <summary>
        /// Forwards visibility and reorder requests, positions unchanged, to the view model.
        /// </summary>
        public void SetSongVisibility(int position, bool isVisible)
        {
            this.PlaylistDetailsViewModel.SetSongVisibility(position, isVisible);
        }

        public void SwapSongsPosition(int positionA, int positionB)
        {
            this.PlaylistDetailsViewModel.SwapSongsPosition(positionA, positionB);
        }

        #endregion

        #region Bindings
         
        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<PlaylistDetailsView, GarvaTo.ViewModels.Playlists.PlaylistDetailsViewModel>();

            // The view binds its own ShowFooter property, so changes to the mini player state
            // resize the footer through its setter.
            set.Bind(this).For(x => x.ShowFooter).To(vm => vm.ShownMiniPlayer);
            set.Bind(this.RenamePlaylistButton).For("Click").To(vm => vm.RenamePlaylistCommand);
            set.Bind(this.AddTracksButton).For("Click").To(vm => vm.AddTracksToPlaylistCommand);
            
            set.Apply();

            // Assigned once, directly, after the bindings are applied. The list keeps the command
            // object that existed at that moment; it is not a binding.
            DragableList.CommitChangeCommand = this.PlaylistDetailsViewModel.CommitChangesCommand;
        }

        #endregion

        #region Public Properties/UI Elements

        /// <summary>
        /// Each UI element below is looked up lazily and cached; a getter returns null until
        /// SetContentView in OnCreate has loaded the layout.
        /// </summary>
        Android.Support.V7.Widget.Toolbar _viewToolbar;
        internal Android.Support.V7.Widget.Toolbar ViewToolbar
        {
            get
            {
                if (this._viewToolbar == null)
                    this._viewToolbar = this.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.Views_Base_ToolBar);
                return this._viewToolbar;
            }
        }

        Android.Views.View _playlistImage;
        internal Android.Views.View PlaylistImage
        {
            get
            {
                if (this._playlistImage == null)
                    this._playlistImage = this.FindViewById<Android.Views.View>(Resource.Id.PlaylistDetailsView_Image_View);
                return this._playlistImage;
            }
        }

        GarvaTo.Droid.Playlists.TrackReorderingListView _dragableList;
        internal GarvaTo.Droid.Playlists.TrackReorderingListView DragableList
        {
            get
            {
                if (this._dragableList == null)
                    this._dragableList = this.FindViewById<GarvaTo.Droid.Playlists.TrackReorderingListView>(Resource.Id.AddTracksChoosePlaylistView_AvailablePlaylists);
                return this._dragableList;
            }
        }

        Android.Views.View _listFooterView;
        internal Android.Views.View ListFooterView
        {
            get
            {
                if (this._listFooterView == null)
                    this._listFooterView = this.FindViewById<Android.Views.View>(Resource.Id.PlaylistDetailsView_List_Footer);
                return this._listFooterView;
            }
        }

        GarvaTo.Droid.UIControls.EnhancedButton _addTracksButton;
        internal GarvaTo.Droid.UIControls.EnhancedButton AddTracksButton
        {
            get
            {
                if (this._addTracksButton == null)
                    this._addTracksButton = this.FindViewById<GarvaTo.Droid.UIControls.EnhancedButton>(Resource.Id.PlaylistDetailsView_AddTracks);
                return this._addTracksButton;
            }
        }

        GarvaTo.Droid.UIControls.EnhancedButton _renamePlaylistButton;
        internal GarvaTo.Droid.UIControls.EnhancedButton RenamePlaylistButton
        {
            get
            {
                if (this._renamePlaylistButton == null)
                    this._renamePlaylistButton = this.FindViewById<GarvaTo.Droid.UIControls.EnhancedButton>(Resource.Id.PlaylistDetailsView_RenamePlaylist);
                return this._renamePlaylistButton;
            }
        }

        #endregion
    }

    #endregion
    #endregion
}
