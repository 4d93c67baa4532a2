/*
 * Abstract base activity for the MvvmCross views. OnCreate caches the view model as a
 * BaseViewModel and sets the title and, on Lollipop and later, the task description.
 * SetContentView then runs the toolbar setup and the binding hook, in that order. OnResume may
 * redirect to the startup screen, then subscribes to view-model changes, awaits the resume hook
 * and invalidates the menu. Android then rebuilds the menu through OnCreateOptionsMenu, which
 * wires the header text to play position; InvalidateOptionsMenu first detaches the previous
 * handlers. The context-menu overrides share the _itemSelected flag to record analytics for a sub
 * page, a chosen control or an end point.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Nokia.Music.Client.Droid.Extensions;
using Nokia.Music.Client.Droid.Helpers;
using Nokia.Music.Features;
using Nokia.Music.Features.Diagnostics;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Startup;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.ViewModels;
using Object = Java.Lang.Object;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using Nokia.Music.Client.Droid.Analytics;

namespace Nokia.Music.Client.Droid.Views
{
    public abstract class ViewBase : MvxActionBarActivity
    {
        /// <summary>
        /// The ViewModel, cast once in OnCreate. Menus, resume, pause, the context menus and the
        /// header click all dereference it, so they rely on OnCreate having run first.
        /// </summary>
        private BaseViewModel _viewModel;
        private Toolbar _toolbar;
        /// <summary>
        /// Stays null until a menu containing the header item has been created. Once it is set,
        /// InvalidateOptionsMenu detaches the handlers attached in OnCreateOptionsMenu.
        /// </summary>
        private TextView _headerText;
        private IDispatcher _dispatcher;

        /// <summary>
        /// Resolved on first use and cached. EnhancedLogging below resolves again on every access.
        /// </summary>
        internal IDispatcher Dispatcher
        {
            get
            {
                if (_dispatcher == null)
                {
                    _dispatcher = Mvx.Resolve<IDispatcher>();
                }

                return _dispatcher;
            }
        }

        public IEnhancedLogging EnhancedLogging
        {
            get
            {
                return Mvx.Resolve<IEnhancedLogging>();
            }
        }

        /// <summary>
        /// Subclasses override this to inflate a different menu. Everything else in
        /// OnCreateOptionsMenu still runs after it.
        /// </summary>
        protected virtual void OnInflateMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.main, menu);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            OnInflateMenu(menu);
            var headerMenuItem = menu.FindItem(Resource.Id.mainContainer_header_menu_item);
            if (headerMenuItem != null)
            {
                var view = MenuItemCompat.GetActionView(headerMenuItem);
                // The Roboto-Thin typeface is loaded from assets every time the menu is created.
                var typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Thin.ttf");
                _headerText = view.FindViewById<TextView>(Resource.Id.mainContainer_header_text);
                _headerText.SetTypeface(typeface, TypefaceStyle.Normal);    
                
                // The false argument is isEndPoint, which the links in AboutView pass as true.
                _headerText.RegisterNavigationControl(NavigationControl.TopHeaderTimeElapsed, false);
                
                // Text goes through the "Duration" converter from PlayerDetails.PlayPosition, and
                // Visibility follows PlayerDetails.IsLoaded through "BooleanToVisibility".
                var bindingTarget = new MvxInlineBindingTarget<MainContainerViewModel>(this);

                _headerText.Click += OnHeaderClick;
                _headerText.LongClick += OnHeaderLongClick;

                _headerText.Bind(bindingTarget, textView => textView.Text, viewModel => viewModel.PlayerDetails.PlayPosition, "Duration");
                _headerText.Bind(bindingTarget, textView => textView.Visibility, viewModel => viewModel.PlayerDetails.IsLoaded, "BooleanToVisibility");
                
                // The text is also updated directly through ApplyPlayerPostion.
                // InvalidateOptionsMenu removes this subscription before the menu is rebuilt, so
                // repeated rebuilds do not add duplicate handlers.
                _viewModel.PlayerDetails.PlayPositionChanged += ApplyPlayerPostion;
                // FlashTimer is static, so any code can set it. The next ViewBase activity that
                // creates a header menu flashes the timer once and clears the flag.
                if (FlashTimer)
                {
                   AnimateTextColour(headerMenuItem);
                   FlashTimer = false; 
                }
            }
            
            // The logging icon is shown only while enhanced logging is on. Tapping it sends the
            // logs in OnOptionsItemSelected.
            var item = menu.FindItem(Resource.Id.mainContainer_logging_active_icon);
            if (item != null)
            {
                var isLoggingEnabled = EnhancedLogging.IsEnhancedLoggingEnabled;
                item.SetVisible(isLoggingEnabled);
            }

          return base.OnCreateOptionsMenu(menu);
        }

        private void ApplyPlayerPostion(object sender, PlayerDetailsPostionEventArgs e)
        {
            // The text update is queued through the dispatcher, and the null check runs inside the
            // queued action when it executes.
            Dispatcher.ToUiLazy(() =>
            {
                if (_headerText != null)
                {
                    _headerText.Text = ManualDurationConverter.Convert(e.PlayPostion);
                }
            });
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // A null item maps to 0, and every branch below also tests item != null.
            var itemId = item != null ? item.ItemId : 0;

            // Check to see if the user is requesting a NavigateBack from the toolbar
            // In this case, we will mandate our own specific default navigation 
            // behavior instead of unwinding the stack, because it often does not work as expected for us
            if (item != null && itemId == Android.Resource.Id.Home)
            {
                var upIntent = NavUtils.GetParentActivityIntent(this);
                var activityManager = (ActivityManager)GetSystemService(ActivityService);
                // Only the first entry is read. It is treated as the current task, and
                // NumActivities == 1 means this activity is alone in it.
                var tasks = activityManager.GetRunningTasks(10);

                // When no parent activity is declared, upIntent is null and nothing is started,
                // but Home is still reported as handled.
                if (upIntent != null)
                {
                    if (tasks[0].NumActivities == 1)
                    {
                        // App has been opened via an external intent 
                        // and has no back stack, so create a default one                                   
                        var taskBuilder = Android.App.TaskStackBuilder.Create(this);
                        // This rebuilds the declared parent chain as a fresh back stack and starts
                        // it.
                        taskBuilder.AddNextIntentWithParentStack(upIntent);
                        taskBuilder.StartActivities();
                    }
                    else
                    {
                        NavUtils.NavigateUpTo(this, upIntent);
                    }
                }
                
                // Returning true keeps the base class from also handling Home.
                return true;
            }
            
            if (item != null && itemId == Resource.Id.mainContainer_logging_active_icon)
            {
                // Logs are sent fire-and-forget on the thread pool, and the item still falls
                // through to the base handler.
                Task.Run(() => Diagnostic.SendLogs()).ConfigureAwait(false);
            }
            else if (item != null && itemId == Resource.Id.mainContainer_settings_menu_item)
            {
                _viewModel.SettingsNavigateCommand.Execute();
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void InvalidateOptionsMenu()
        {
            // Handlers exist only once the header has been wired. Only Click and the play-position
            // subscription are removed here.
            if (_headerText != null)
            {
                _headerText.Click -= OnHeaderClick;
                _viewModel.PlayerDetails.PlayPositionChanged -= ApplyPlayerPostion;
            }

            base.InvalidateOptionsMenu();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _viewModel = (BaseViewModel)ViewModel;
            // The authentication broker is pointed at this activity on every create.
            ClientSpecific.AndroidAuthenticationBroker.SetContext(this);            

            if (ViewModel is BaseViewModel && !string.IsNullOrEmpty(((BaseViewModel)ViewModel).ViewTitle))
            {
                Title = ((BaseViewModel)ViewModel).ViewTitle;
            }

            // SetTaskDescription available only in Lollipop (API 21+). In previous versions, it will cause Exceptions due to "missing method"     
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // The bitmap is passed to the task description, then recycled, and the using block
                // disposes its wrapper.
                using (var bitMap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon))
                {
                    var description = new ActivityManager.TaskDescription(
                        "GarvaTo Beta",
                        bitMap,
                        Resources.GetColor(Resource.Color.action_bar_text_color));

                    this.SetTaskDescription(description);
                    bitMap.Recycle();
                }
            }
        }

        public override void SetContentView(View view)
        {
            // The toolbar is set up before the bindings, so subclass bindings run with the support
            // action bar already in place.
            base.SetContentView(view);

            OnCreateToolbar();
            OnCreateBindings();
        }

        /// <summary>
        /// Empty hook for subclasses; it runs after every SetContentView(View).
        /// </summary>
        protected virtual void OnCreateBindings()
        {
        }

        protected virtual void OnCreateToolbar()
        {
            // In the new design Toolbar is an integral part of the app UI and it should always be rendered on top (API level 22+).
            // This means that the app will no longer be able to set a flag in manifest requesting action bar overlay.
            _toolbar = FindViewById<Toolbar>(Resource.Id.main_toolbar);
            if (_toolbar != null)
            {
                SetSupportActionBar(_toolbar);
                // The view model's ViewTitle wins when non-empty; otherwise the activity Title is
                // used, which OnCreate may already have set.
                SupportActionBar.Title = !string.IsNullOrEmpty(_viewModel.ViewTitle) ? _viewModel.ViewTitle : Title;

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
                // The toolbar margin is shifted by the status-bar height to allow for a
                // translucent window.
                _toolbar.AdjustMarginForTranslucence(Window, ControlsHelper.GetStatusBarHeight(ApplicationContext));
            }
        }

        protected override async void OnResume()
        {
            var appInitialisation = Mvx.Resolve<IAppInitialisation>();
            // In this async void method, everything up to the await runs inside the lifecycle
            // call, while the menu invalidation runs only after ResumeHookAsync completes.
            base.OnResume();
            
            // Bypass App startup check for SignInRequired and AppStartup views
            if (ViewModel.GetType() != typeof(SignInRequiredViewModel) && ViewModel.GetType() != typeof(AppStartupViewModel) && !appInitialisation.IsAppInitialised)
            {
                var viewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();           
                
                // The deeplink action re-shows this view model's type with empty bundles, so
                // parameters of the current request are not carried across.
                appInitialisation.RegisterDeeplinkNavigation(() => viewDispatcher.ShowViewModel(new MvxViewModelRequest(_viewModel.GetType(), new MvxBundle(), new MvxBundle(), MvxRequestedBy.Bookmark)));

                viewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
                // Any view other than sign-in or startup is sent to AppStartupViewModel while the
                // app is uninitialised.
                viewDispatcher.ShowViewModel(new MvxViewModelRequest<AppStartupViewModel>(new MvxBundle(), new MvxBundle(), MvxRequestedBy.Bookmark));
            }
            
            // This subscription is paired with the removal in OnPause.
            _viewModel.PropertyChanged += OnPropertyChanged;

            var errorDisplayer = Mvx.Resolve<IErrorDisplayer>();
            // Error dialogs are attached to whichever activity resumed last, and OnPause closes
            // any open dialog.
            errorDisplayer.Context = this;

            await _viewModel.ResumeHookAsync();

            // The menu is rebuilt only after the resume hook finishes, which re-wires the header
            // to the current player state.
            InvalidateOptionsMenu();            
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ViewTitle is handled; other property names are ignored.
            switch (e.PropertyName)
            {
                case "ViewTitle":
                    // The support action bar title is updated only when a toolbar was found; the
                    // activity Title is always updated.
                    if (SupportActionBar != null && _toolbar != null)
                    {
                        SupportActionBar.Title = _viewModel.ViewTitle;
                    }

                    Title = _viewModel.ViewTitle;
                    break;
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // The pause hook runs before the PropertyChanged handler is removed.
            _viewModel.PauseHook();
            _viewModel.PropertyChanged -= OnPropertyChanged;
            
            var errorDisplayer = Mvx.Resolve<IErrorDisplayer>();            
            errorDisplayer.CloseDialog();
        }

        /// <summary>
        /// Replace a frame instantly
        /// </summary>        
        protected void ShowFragmentWithoutAnimation<TFragment>(IMvxViewModel viewModel, int frameLayout) where TFragment : MvxFragment, new()
        {
            var fragment = new TFragment();
            // Whatever fragment occupies frameLayout is replaced immediately, with no custom
            // animations.
            var transaction = SupportFragmentManager.BeginTransaction();
            fragment.ViewModel = viewModel;
            transaction.Replace(frameLayout, fragment);
            transaction.Commit();
        }

        /// <summary>
        /// Show a frame with transition
        /// </summary>        
        protected void ShowFragmentWithAnimation<TFragment>(IMvxViewModel viewModel, int frameLayout, int entryAnimation, int exitAnimation) where TFragment : MvxFragment, new()
        {
            var fragment = new TFragment();
            var transaction = SupportFragmentManager.BeginTransaction();
            fragment.ViewModel = viewModel;

            transaction.SetCustomAnimations(entryAnimation, exitAnimation);

            Android.Support.V4.App.Fragment existingFragment = SupportFragmentManager.FindFragmentById(frameLayout);
            // If the frame already holds a fragment, that fragment is shown and the new fragment
            // and its viewModel go unused.
            if (existingFragment == null)
            {
                transaction.Replace(frameLayout, fragment);
            }
            else
            {
                transaction.Show(existingFragment);
            }
            transaction.Commit();
        }


        /// <summary>
        /// Hide a frame
        /// </summary>        
        protected void HideFragment(Android.Support.V4.App.Fragment fragment, int exitAnimation = Resource.Animation.slide_out_left)
        {
            if (fragment == null)
            {
                return;
            }

            var transaction = SupportFragmentManager.BeginTransaction();

            // The same animation is used for both the enter and exit slots of the removal.
            transaction.SetCustomAnimations(exitAnimation, exitAnimation);
            transaction.Remove(fragment);

            transaction.Commit();
        }

        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            // The flag is reset each time a context menu opens, so OnContextMenuClosed reflects
            // only this menu.
            _itemSelected = false;

            // Subclasses override ContextMenuSubPageName; the default NoData skips registration.
            if (ContextMenuSubPageName != NavigationSubPage.NoData)
            {
                _viewModel.NavigationAnalyticsCollector.RegisterSubPage(ContextMenuSubPageName);
            }
            
            base.OnCreateContextMenu(menu, v, menuInfo);
        }

        public static bool FlashTimer { get; set; }

        private bool _itemSelected;
        public override bool OnContextItemSelected(IMenuItem item)
        { // context menu was used
                _itemSelected = true;
                // The item's resource entry name is parsed case-insensitively as a
                // NavigationControl. A name matching no member, or matching NoData, records
                // nothing.
                var resourceName = Resources.GetResourceEntryName(item.ItemId);
                NavigationControl control;
                var isNavigationControl = Enum.TryParse(resourceName, true, out control);
                if (isNavigationControl && control != NavigationControl.NoData)
                {                    
                    _viewModel.NavigationAnalyticsCollector.RegisterControl(control);
                }
            
            return base.OnContextItemSelected(item);
        }
        
        public override void OnContextMenuClosed(IMenu menu)
        {
            // An end point is recorded only when the menu closed with no item chosen.
            if (!_itemSelected) // context menu was closed without selecting an item
            {                
                _viewModel.NavigationAnalyticsCollector.RegisterEndPoint();
            }
           
            base.OnContextMenuClosed(menu);
        }

        public virtual NavigationSubPage ContextMenuSubPageName
        {
            get
            {
                return NavigationSubPage.NoData;
            }
        }
        
        /// <summary>
        /// The header colour flashes over 50 ms, then PlayerView opens with a scale-up from the
        /// header and playback starts.
        /// </summary>
        protected virtual void OnHeaderClick(object sender, EventArgs e)
        {
            var fromColor = Resources.GetColor(Resource.Color.timer_header_tap_color_from).ToArgb();
            var toColor = Resources.GetColor(Resource.Color.timer_header_tap_color_to).ToArgb();

            var animator = ObjectAnimator.OfObject(_headerText, "TextColor", new ArgbEvaluator(),new Object[] {fromColor, toColor});
            animator.SetInterpolator(new LinearInterpolator());
            animator.SetDuration(50);
            var options = ActivityOptions.MakeScaleUpAnimation(_headerText, 0, 0, 0, 0);
            var playerView = new Intent(this, typeof(PlayerView));
            StartActivity(playerView, options.ToBundle());
            animator.Start();

            _viewModel.PlayerModel.Play();
        }

        /// <summary>
        /// The header flashes from→to in 50 ms. The second animator waits 1000 ms, then fades back
        /// over 2000 ms, so the colour returns at about 3000 ms.
        /// </summary>
        private void OnHeaderLongClick(object sender, EventArgs e)
        {
            var fromColor = Resources.GetColor(Resource.Color.timer_header_tap_color_from).ToArgb();
            var toColor = Resources.GetColor(Resource.Color.timer_header_tap_color_to).ToArgb();
            var animator = ObjectAnimator.OfObject(_headerText, "TextColor", new ArgbEvaluator(), new Object[] { fromColor, toColor });
            animator.SetInterpolator(new LinearInterpolator());
            animator.SetDuration(50);
            
            var longAnimator = ObjectAnimator.OfObject(_headerText, "TextColor", new ArgbEvaluator(), new Object[] { toColor, fromColor });
            longAnimator.SetInterpolator(new LinearInterpolator());
            longAnimator.SetDuration(2000);
            longAnimator.StartDelay = 1000;
            
            animator.Start();
            longAnimator.Start();
        }

        /// <summary>
        /// This is the same pattern with a 600 ms first phase: from→to over 0–600 ms, hold until
        /// 1000 ms, then back by 3000 ms. A null item does nothing.
        /// </summary>
        private void AnimateTextColour(IMenuItem playerHeaderMenuItem)
        {
            if (playerHeaderMenuItem != null)
            {
                var fromColor = Resources.GetColor(Resource.Color.timer_header_tap_color_from).ToArgb();
                var toColor = Resources.GetColor(Resource.Color.timer_header_tap_color_to).ToArgb();
                var animator = ObjectAnimator.OfObject(_headerText, "TextColor", new ArgbEvaluator(), new Object[] { fromColor, toColor });
                animator.SetInterpolator(new LinearInterpolator());
                animator.SetDuration(600);
            
                var longAnimator = ObjectAnimator.OfObject(_headerText, "TextColor", new ArgbEvaluator(), new Object[] { toColor, fromColor });
                longAnimator.SetInterpolator(new LinearInterpolator());
                longAnimator.SetDuration(2000);
                longAnimator.StartDelay = 1000;
        
                animator.Start();
                longAnimator.Start();  
            } 
        }
    }
}
