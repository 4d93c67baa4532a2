/*
 * Base activity for the app's screens. It wires up the toolbar, view-model lifecycle hooks,
 * sub-navigation from intents, fragment swapping, context-menu analytics and native sign-in
 * results. SetContentView(View) runs PostSetContentViewAction, which builds the toolbar and then
 * calls the subclass's OnCreateBindings hook. OnResume and OnNewIntent both lead into OnIntent,
 * which acts only while _resumed is true, so a request that arrives while paused is handled on the
 * next resume. Services are resolved through Mvx on first use, and all of them except
 * EnhancedLogging are cached in fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Droid.Extensions;
using GarvaTo.Droid.Helpers;
using GarvaTo.Features;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.Diagnostics;
using GarvaTo.Features.Errors;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.Navigation;
using GarvaTo.ViewModels.Settings;
using Newtonsoft.Json;
using Android.Support.V7.Widget;
using ActionBar = Android.Support.V7.App.ActionBar;
using ActivityManager = Android.App.ActivityManager;
using Result = Android.App.Result;
using SupportToolbar = Android.Support.V7.Widget.Toolbar;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Base class for views.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Base class for all views for main app activity.")]
    public abstract class ViewBase : MvxActionBarActivity
    {
        /// <summary>
        /// Subclasses return false to skip the view model's CheckAppInitialisation call in
        /// OnViewModelSet.
        /// </summary>
        protected virtual bool CheckAppInitialisation
        {
            get { return true; }
        }

        /// <summary>
        /// Set in OnCreate by a direct cast; the resume, pause, search and context-menu handlers
        /// use it, so it must already hold a BaseViewModel when they run.
        /// </summary>
        private BaseViewModel _viewModel;
        private IDispatcher _dispatcher;
        private AndroidAuthenticationBroker _droidAuthenticationBroker;

        private IHeroTransitionModel _transitionModel;

        private IServiceConnectionBinder _serviceBinder;
        private IExtendedAndroidViewDispatcher _navigationService;

        /// <summary>
        /// True between OnResume and OnPause; OnIntent returns at once while it is false.
        /// </summary>
        private bool _resumed;
        /// <summary>
        /// Reset when a context menu opens and set when one of its items is chosen;
        /// OnContextMenuClosed reads it to tell a dismissal from a choice.
        /// </summary>
        private bool _itemSelected;

        protected BaseViewModel BaseViewModel { get { return ViewModel as BaseViewModel; } }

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

        internal AndroidAuthenticationBroker DroidAuthenticationBroker
        {
            // The as-cast gives null when the registered broker is not an
            // AndroidAuthenticationBroker. A null is not cached, so every later access resolves
            // again, and OnActivityResult returns early.
            get { return _droidAuthenticationBroker ?? (_droidAuthenticationBroker = Mvx.Resolve<IAuthenticationBroker>() as AndroidAuthenticationBroker); }
        }

        protected virtual int ToolbarResourceId { get { return Resource.Id.toolbar; } }

        public IEnhancedLogging EnhancedLogging
        {
            // Resolved on every access rather than cached.
            get { return Mvx.Resolve<IEnhancedLogging>(); }
        }

        protected IExtendedAndroidViewDispatcher NavigationService
        {
            get { return _navigationService ?? (_navigationService = Mvx.Resolve<IExtendedAndroidViewDispatcher>()); }
        }

        private IServiceConnectionBinder ServiceBinder
        {
            get { return _serviceBinder ?? (_serviceBinder = Mvx.Resolve<IServiceConnectionBinder>()); }
        }

        protected IHeroTransitionModel TransitonModel
        {
            get { return _transitionModel ?? (_transitionModel = Mvx.Resolve<IHeroTransitionModel>()); }
        }

        protected virtual void OnInflateMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.actionbar_menu, menu);
        }

        protected override void OnViewModelSet()
        {
            // ensure the view model has done enough initialisation for these views to work
            base.OnViewModelSet();

            // This runs after base.OnViewModelSet, so the view model is attached before it is
            // asked to check initialisation.
            if (CheckAppInitialisation)
            {
                BaseViewModel.CheckAppInitialisation();
            }
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Replacing Intent means the reads in OnIntent, including the later one from OnResume,
            // see the newest intent and not the launch one.
            Intent = intent;

            OnIntent();
        }

        protected void OnIntent()
        {
            // While paused, the intent is left in place; OnResume calls this again after setting
            // _resumed, and the request is handled then.
            if (!_resumed)
            {
                return;
            }

            string subNavigationInfo = Intent.GetSubNavigationInfo();
            IDictionary<string, string> viewModelRequestParameters = GetViewModelRequestParameters();

            if (!string.IsNullOrEmpty(subNavigationInfo))
            {
                // The intended-navigation extra is used only when the launch data gives no
                // parameters. For example, an intent with sub-navigation info, no MvxLaunchData
                // and intended navigation set produces a one-entry dictionary under the key
                // intendednavigation.
                if (viewModelRequestParameters == null)
                {
                    string intendedNavigation = Intent.GetIntendedNavigation();
                    if (!string.IsNullOrEmpty(intendedNavigation))
                    {
                        viewModelRequestParameters = new Dictionary<string, string>
                        {
                            {"intendednavigation", intendedNavigation}
                        };
                    }
                }

                // Type.GetType returns null when the name cannot be resolved, so an override
                // receives a null type in that case.
                OnSubNavigation(System.Type.GetType(subNavigationInfo), viewModelRequestParameters);
            }
        }

        private IDictionary<string, string> GetViewModelRequestParameters()
        {
            // Reads the serialized MvvmCross request stored under MvxLaunchData; a missing intent,
            // extras bundle or entry each gives null.
            var serializedViewModelRequest = Intent?.Extras?.GetString("MvxLaunchData");
            if (serializedViewModelRequest == null)
            {
                return null;
            }

            // Deserialized with the navigation serializer registered in Mvx; a request that
            // deserializes to null yields null parameters.
            var viewModelRequest = Mvx.Resolve<IMvxNavigationSerializer>()
                .Serializer.DeserializeObject<MvxViewModelRequest>(serializedViewModelRequest);

            return viewModelRequest?.ParameterValues;
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to act on the view model type named by
        /// the intent.
        /// </summary>
        protected virtual void OnSubNavigation(System.Type viewModelType, IDictionary<string, string> requestParameterValues)
        {
        }

        /// <summary>
        /// Called when the menu is ready for creation.
        /// </summary>
        /// <param name="menu">The menu being created.</param>
        /// <returns>True if the menu was created, false if not.</returns>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            OnInflateMenu(menu);

            // The report-bugs item is visible only while enhanced logging is on. OnResume
            // invalidates the options menu, so this visibility is checked again on each resume.
            var reportBugs = menu.FindItem(Resource.Id.action_report_bugs);
            if (reportBugs != null)
            {
                bool isEnhancedLoggingEnabled = EnhancedLogging.IsEnhancedLoggingEnabled;
                reportBugs.SetVisible(isEnhancedLoggingEnabled);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Called when a selection is made within the action bar.
        /// </summary>
        /// <param name="item">The item being selected.</param>
        /// <returns>True if an item was selected, false if not.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Must catch all exceptions from resource name")]
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null)
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:

                        // Up navigation targets the ParentActivity declared in the subclass's
                        // Activity attribute.
                        Intent upIntent = NavUtils.GetParentActivityIntent(this);
                        // When the parent is not in the current task, a new back stack is built
                        // from the parent chain and started.
                        if (NavUtils.ShouldUpRecreateTask(this, upIntent))
                        {
                            TaskStackBuilder.Create(this).AddNextIntentWithParentStack(upIntent).StartActivities();
                        }
                        else
                        {
                            Bundle bundle = null;

                            // Reading TransitonModel resolves and caches the model, which is why
                            // the next line can use the _transitionModel field directly.
                            if (TransitonModel.HeroTransitionInfoIsAvailable)
                            {
                                var heroTransitions = _transitionModel.GetHeroTransitionInfo();
                                // The scene-transition bundle carries the hero shared elements
                                // into the parent's start animation.
                                bundle = ActivityOptionsCompat.MakeSceneTransitionAnimation(this, heroTransitions).ToBundle();
                            }

                            // ClearTop together with SingleTop brings the existing parent instance
                            // forward and closes the activities above it, instead of starting a
                            // new copy.
                            upIntent.AddFlags(ActivityFlags.ClearTop);
                            upIntent.AddFlags(ActivityFlags.SingleTop);
                            StartActivity(upIntent, bundle);
                        }
                        return true;

                    case Resource.Id.action_report_bugs:
                        // The log upload runs on the thread pool and is not awaited, so the menu
                        // handler returns at once.
                        System.Threading.Tasks.Task.Run(() => Diagnostic.SendLogs()).ConfigureAwait(false);
                        break;

                    case Resource.Id.action_search:
                        // After this case and the report-bugs case, control falls through to the
                        // base handler rather than returning true.
                        _viewModel.SearchBrowseNavigateCommand.Execute();
                        break;
                }
            }

            return base.OnOptionsItemSelected(item);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Can occur within Xamain.Android.Support.V7.Widget.Toolbar")]
        protected override void OnCreate(Bundle bundle)
        {
            // On Lollipop and later, transitions are set up before base.OnCreate runs.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                OnCreateTransitions();
            }

            base.OnCreate(bundle);
            // This is a direct cast: a view model that is not a BaseViewModel throws here, while a
            // null one stays null.
            _viewModel = (BaseViewModel) ViewModel;

            var viewModel = ViewModel as BaseViewModel;
            // The view model's title is used only when it supplies a non-empty one.
            if (viewModel != null && !string.IsNullOrEmpty(viewModel.ViewTitle))
            {
                Title = viewModel.ViewTitle;
            }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // Sets the recents-screen label, icon and colour. The bitmap is recycled once the
                // description is applied and disposed at the end of the block.
                using (var icon = Android.Graphics.BitmapFactory.DecodeResource(Resources, Resource.Drawable.ic_taskswitchlogo))
                {
                    var description = new ActivityManager.TaskDescription("GarvaTo", icon, Resources.GetColor(Resource.Color.task_switcher_background));
                    SetTaskDescription(description);
                    icon.Recycle();
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The service is bound on start and unbound on stop, so the connection is held only
            // while the activity is visible.
            ServiceBinder.Bind(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            ServiceBinder.Unbind(this);
        }

        public override void SetContentView(View view)
        {
            base.SetContentView(view);
            // The toolbar and bindings are set up only after the content view exists, because both
            // look up views by id.
            PostSetContentViewAction();
        }

        /// <summary>
        /// Method called when initialisation of the view is ready.
        /// </summary>
        public virtual void PostSetContentViewAction()
        {
            OnCreateToolbar();
            OnCreateBindings();
        }

        protected virtual void OnCreateBindings()
        {
        }

        protected virtual void OnCreateTransitions()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Can occur within Xamain.Android.Support.V7.Widget.Toolbar")]
        protected virtual void OnCreateToolbar()
        {
            // Layouts without a view at ToolbarResourceId skip action-bar setup; the managed
            // toolbar wrapper is disposed once setup is done.
            using (var toolbar = FindViewById<SupportToolbar>(ToolbarResourceId))
            {
                if (toolbar != null)
                {
                    SetSupportActionBar(toolbar);
                    SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                    SupportActionBar.SetHomeButtonEnabled(true);
                    // Shifts the toolbar's margin by the status bar height so it sits clear of a
                    // translucent status bar.
                    toolbar.AdjustMarginForTranslucence(Window, ControlsHelper.GetStatusBarHeight(ApplicationContext));
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            _resumed = true;

            // Handles the launch intent, or any intent that arrived while the activity was paused.
            OnIntent();

            // Message boxes are shown against whichever activity resumed last.
            Mvx.Resolve<IMessageBoxDisplayer>().Context = this;

            // The resume hook's task is passed to the dispatcher instead of being awaited, so
            // OnResume does not wait for it.
            Dispatcher.ToBackground(_viewModel.ResumeHookAsync());
            InvalidateOptionsMenu();
        }

        protected override void OnPause()
        {
            // Cleared before base.OnPause, so intents arriving from now on wait for the next
            // resume.
            _resumed = false;

            base.OnPause();
            _viewModel.PauseHook();

            // Any open dialog is closed, because it belongs to this paused activity's context.
            Mvx.Resolve<IMessageBoxDisplayer>().CloseDialog();
        }

        protected void ShowFragment<TFragment>(System.Type viewModelType, int frameLayout, int? entryAnimation = null, int? exitAnimation = null) where TFragment : FragmentBase, new()
        {
            FragmentManager fragmentManager = SupportFragmentManager;
            // Reuses a fragment whose request names the same view model type; otherwise a new
            // TFragment is created.
            Fragment fragment = fragmentManager.Fragments?.FirstOrDefault(item => item is FragmentBase && ((FragmentBase) item).Request?.ViewModelType == viewModelType);

            if (fragment == null)
            {
                fragment = new TFragment();
            }

            // The fragment's request is then reset to the default request for the type, even when
            // the fragment is reused.
            FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();

            ((FragmentBase) fragment).Request = Cirrious.MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(viewModelType);

            // Custom animations apply only when both ids are given; a single id is ignored.
            if (entryAnimation.HasValue && exitAnimation.HasValue)
            {
                transaction.SetCustomAnimations(entryAnimation.Value, exitAnimation.Value);
            }

            // A fragment that is already added is just shown; otherwise it replaces whatever
            // occupies the frame layout.
            if (fragment.IsAdded)
            {
                transaction.Show(fragment);
            }
            else
            {
                transaction.Replace(frameLayout, fragment);
            }

            // CommitAllowingStateLoss lets the transaction run after the activity state has been
            // saved, but the change may be lost if that state is restored.
            transaction.CommitAllowingStateLoss();
        }

        protected Fragment CreateFragment<TFragment>(IMvxViewModel viewModel) where TFragment : FragmentBase, new()
        {
            // Matches on the data context's type rather than on the request. The given view model
            // is always set as the data context, replacing the old one on a reused fragment.
            Fragment fragment = SupportFragmentManager.Fragments?.FirstOrDefault(item => item is FragmentBase && ((FragmentBase)item).DataContext?.GetType() == viewModel.GetType()) ?? new TFragment();
            ((FragmentBase) fragment).DataContext = viewModel;

            return fragment;
        }

        /// <summary>
        /// Shows an already built fragment, using the same show-or-replace rule as the other
        /// overloads.
        /// </summary>
        protected void ShowFragment(Fragment fragment, int frameLayout, int entryAnimation, int exitAnimation)
        {
            FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.SetCustomAnimations(entryAnimation, exitAnimation);
            if (fragment.IsAdded)
            {
                transaction.Show(fragment);
            }
            else
            {
                transaction.Replace(frameLayout, fragment);
            }

            transaction.CommitAllowingStateLoss();
        }

        protected void ShowFragment<TFragment>(IMvxViewModel viewModel, int frameLayout, int entryAnimation, int exitAnimation) where TFragment : FragmentBase, new()
        {
            Fragment fragment = CreateFragment<TFragment>(viewModel);

            FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.SetCustomAnimations(entryAnimation, exitAnimation);
            if (fragment.IsAdded)
            {
                transaction.Show(fragment);
            }
            else
            {
                transaction.Replace(frameLayout, fragment);
            }

            transaction.CommitAllowingStateLoss();
        }

        protected void HideFragment(System.Type viewModelType, int exitAnimation = Resource.Animation.fade_out)
        {
            // Finds the fragment by its DataContext's exact type; if none is found or it is not
            // added, nothing happens.
            Fragment fragment = SupportFragmentManager.Fragments?.FirstOrDefault(item => item is FragmentBase && ((FragmentBase)item).DataContext?.GetType() == viewModelType);

            if (fragment != null && fragment.IsAdded)
            {
                FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                // The same animation id is used for both the enter and the exit animation.
                transaction.SetCustomAnimations(exitAnimation, exitAnimation);
                transaction.Remove(fragment);

                transaction.CommitAllowingStateLoss();
            }
        }

        /// <summary>
        /// Creates the context menu for the view.
        /// </summary>
        /// <param name="menu">The menu to create.</param>
        /// <param name="v">The view the menu was launched from.</param>
        /// <param name="menuInfo">The information for the menu being created.</param>
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            _itemSelected = false;

            // Only subclasses that name a sub-page log it; the default None logs nothing.
            if (ContextMenuSubPageName != NavigationSubPage.None)
	        {
                _viewModel.NavigationAnalyticsCollector.RegisterSubPage(ContextMenuSubPageName);
	        }

            base.OnCreateContextMenu(menu, v, menuInfo);
        }

        /// <summary>
        /// Called when an item was selected from a context menu.
        /// </summary>
        /// <param name="item">The item that was selected.</param>
        /// <returns>True if the selection was made, false if not.</returns>
        public override bool OnContextItemSelected(IMenuItem item)
        {
            _itemSelected = true;
            NavigationControl control;
            // The chosen item's resource entry name is parsed as a NavigationControl, ignoring
            // case. Names that fail the parse, or that parse to None, are not logged.
            if (Enum.TryParse(Resources.GetResourceEntryName(item.ItemId), true, out control) && control != NavigationControl.None)
            {
                _viewModel.NavigationAnalyticsCollector.RegisterControl(control);
            }

            return base.OnContextItemSelected(item);
        }

        /// <summary>
        /// Called when a context menu is closed.
        /// </summary>
        /// <param name="menu">The menu that was closed.</param>
        public override void OnContextMenuClosed(IMenu menu)
        {
            // No item chosen means the menu was dismissed, which is logged as an end point.
            if (!_itemSelected)
            {
                _viewModel.NavigationAnalyticsCollector.RegisterEndPoint();
            }

            base.OnContextMenuClosed(menu);
        }

        /// <summary>
        /// Called when activity result is received.
        /// </summary>
        /// <param name="requestCode">The request code of the receieved response.</param>
        /// <param name="resultCode">The  result of the response.</param>
        /// <param name="data">The data received by the response.</param>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (DroidAuthenticationBroker == null)
            {
                return;
            }

            AndroidAuthenticator authenticator = DroidAuthenticationBroker.GetAuthenticator();
            if (authenticator == null)
            {
                return;
            }

            // Results are passed on only while the authenticator uses native Facebook or Google
            // sign-in; all other results stop here.
            if (!authenticator.IsUsingFacebookNativeSignIn && !authenticator.IsUsingNativeGoogleSignIn)
            {
                return;
            }

            authenticator.ProcessActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Defaults to None; subclasses override it to give their context menus an analytics
        /// sub-page.
        /// </summary>
        public virtual NavigationSubPage ContextMenuSubPageName
        {
            get { return NavigationSubPage.None; }
        }
    }
}
