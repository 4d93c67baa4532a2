/*
 * Main activity that holds a navigation drawer and a fragment container. Picking a drawer entry
 * records its index, shows a loading fragment in the container and closes the drawer; the entry's
 * command runs once the drawer has finished closing. The selected index is saved in the bundle
 * across recreation and drives the toolbar title, the checked list row and back handling. Back
 * first closes the drawer, then returns to the first entry, and only after that leaves.
 * Sub-navigation requests show a view model in the same container and select its matching entry.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Converters;
using System.Linq.Expressions;
using GarvaTo.ViewModels;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features;
using Cirrious.CrossCore;
using GarvaTo.Droid.Extensions;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using System.Linq;
using Android.Support.V7.App;
using System.ComponentModel;
using Cirrious.MvvmCross.Binding.Droid.Views;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Droid.UIControls;
using System.Collections.Generic;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Features.Helpers;

namespace GarvaTo.Droid.Views
{
  [Activity(LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait)]
  public class MainContainerView : ViewBase, IFragmentHost, AdapterView.IOnItemClickListener
  {
    /// <summary>
    /// Bundle key under which OnSaveInstanceState stores the selected index for OnCreate to
    /// restore.
    /// </summary>
    private const string NavItemId = "NAV_ITEM_ID";

    /// <summary>
    /// These accessors call FindViewById on every read and cache nothing, so they return null until
    /// SetContentView has run.
    /// </summary>
    public DrawerLayout DrawerLayout
    { get { return FindViewById<DrawerLayout>(Resource.Id.NavigationDrawer); } }

    public View FocusTarget
    { get { return FindViewById(Resource.Id.FocusChange); } }
    public ImageButton SettingsButton
    { get { return FindViewById<ImageButton>(Resource.Id.NavigationDrawerSettingsButton); } }
    public TextView UserNameDrawer
    { get { return FindViewById<TextView>(Resource.Id.NavigationDrawerUserNameText); } }
    public MvxListView NavigationList
    { get { return FindViewById<MvxListView>(Resource.Id.NavigationList); } }
    public LinearLayout SignedInHeader
    { get { return FindViewById<LinearLayout>(Resource.Id.NavigationDrawerHeaderSignedIn); } }
    public LinearLayout SignedOutHeader
    { get { return FindViewById<LinearLayout>(Resource.Id.NavigationDrawerHeaderSignedOut); } }
    public EnhancedTextView HelpLink
    { get { return FindViewById<EnhancedTextView>(Resource.Id.NavigationDrawerHelpLink); } }
    public EnhancedTextView FeedbackLink
    { get { return FindViewById<EnhancedTextView>(Resource.Id.NavigationDrawerFeedbackLink); } }
    public ImageView AccountProviderIcon
    { get { return FindViewById<ImageView>(Resource.Id.NavigationDrawerLoginProviderIconImage); } }
    public CircularCacheImageView AccountProfileImage
    { get { return FindViewById<CircularCacheImageView>(Resource.Id.NavigationDrawerProfileImage); } }
    public LinearLayout DebugFooter
    { get { return FindViewById<LinearLayout>(Resource.Id.NavigationDrawerDebugFooter); } }
    public TextView DebugSendLogsButton
    { get { return FindViewById<TextView>(Resource.Id.debug_send_logs_button); } }

    private MainContainerViewModel MainContainerViewModel
    {
      get { return ViewModel as MainContainerViewModel; }
    }

    private ActionBarDrawerToggle _drawerToggle;
    private int _currentItem;

    /// <summary>
    /// Container into which sub-navigation places its view models.
    /// </summary>
    public int ContainerResId
    {
      get { return Resource.Id.MainContainer; }
    }

    protected override void OnInflateMenu(Android.Views.IMenu menu)
    {
      // Inflates the main container menu but keeps its search item hidden.
      MenuInflater.Inflate(Resource.Menu.main_container, menu);
      menu.FindItem(Resource.Id.menu_search).SetVisible(false);
    }

    protected override int ToolbarResourceId
    {
      get { return Resource.Id.ToolbarMain; }
    }

    private bool NavigationDrawerIsVisible
    {
      // True only while the drawer on the left edge is open.
      get { return DrawerLayout.IsDrawerOpen((int)GravityFlags.Left); }
    }

    protected override void OnCreate(Bundle bundle)
    {
      // Blank out the activity animation because the main container view
      // "pops down" from the splash screen otherwise.
      OverridePendingTransition(0, 0);

      base.OnCreate(bundle);

      SetContentView(Resource.Layout.MainContainerView);

      // The toggle ties the drawer to the toolbar's button and is registered as the drawer
      // listener, so opening and closing update its indicator.
      if (_drawerToggle == null)
      {
        _drawerToggle = new ActionBarDrawerToggle(this, DrawerLayout, FindViewById<Android.Support.V7.Widget.Toolbar>(ToolbarResourceId), 0, 0);
        _drawerToggle.DrawerIndicatorEnabled = true;
      }

      DrawerLayout.SetDrawerListener(_drawerToggle);
      CloseNavigationDrawer();

      // Syncing after the drawer is closed makes the indicator match the closed state.
      _drawerToggle.SyncState();

      SupportActionBar.SetDisplayHomeAsUpEnabled(true);
      SupportActionBar.SetHomeButtonEnabled(true);

      // A fresh start selects index 0; a recreated activity selects the saved index.
      SetCurrentItem(bundle != null ? bundle.GetInt(NavItemId) : 0);

      // An intent carrying a sub-navigation (a link or a notification to one of the main pages) opens that page on
      // resume (OnIntent, which consumes the extra); the selected item's screen would otherwise arrive after it and cover it.
      if (MainContainerViewModel != null && string.IsNullOrEmpty(Intent.GetStringExtra(BackgroundAudio.Extensions.IntentExtensions.SubNavigationKey)))
      {
        this.MainContainerViewModel.NavigationItems[_currentItem].Command.Execute();
      }
    }

    protected override void OnDestroy()
    {
      // Detaching the listener drops the drawer's reference to the toggle, which was built with
      // this activity.
      DrawerLayout.SetDrawerListener(null);
      base.OnDestroy();
    }

    private async void OnDebugSendLogsClick(object sender, EventArgs e)
    {
      // The button stays disabled while logs are sent, so repeated taps do not start another send.
      DebugSendLogsButton.Enabled = false;

      await GarvaTo.ViewModels.Diagnostic.SendLogs();

      DebugSendLogsButton.Enabled = true;
    }

    public void OnItemClick(AdapterView parent, View view, int position, long id)
    {
      // Tapping the already selected entry skips the loading fragment, but its command still runs
      // again once the drawer closes.
      if (_currentItem != position)
      {
        SetCurrentItem(position);
        ShowLoadingFragment();
      }

      // The handler is attached per click and removes itself, so navigation waits until the drawer
      // has finished closing.
      DrawerLayout.DrawerClosed += OnDrawerClosed;
      CloseNavigationDrawer();
    }

    private void SetCurrentItem(int index)
    {
      NavigationList.RequestFocusFromTouch();
      NavigationList.SetItemChecked(index, true);

      // The view model is told first, and _currentItem changes afterwards, so SetupActionBarTitle
      // below reads the new index.
      MainContainerViewModel.SetItemSelected(index);

      // work-around to stop list flasing highlighted selection when drawer opened.
      // Items below are highlighted only for a moment before drawer is drawn...
      FocusTarget.RequestFocusFromTouch();

      _currentItem = index;

      SetupActionBarTitle();      
    }

    private void CloseNavigationDrawer()
    {
      DrawerLayout.CloseDrawers();
    }

    private void OnDrawerClosed(object sender, DrawerLayout.DrawerClosedEventArgs e)
    {
      DrawerLayout.DrawerClosed -= OnDrawerClosed;

      _drawerToggle.SyncState();

      // The entry is read at the index stored by OnItemClick. Its optional analytics sub page is
      // registered before the control, and then the command navigates.
      var navItem = this.MainContainerViewModel.NavigationItems[_currentItem];
      if (navItem.AnalyticsSubPage != null)
      {
        Mvx.Resolve<INavigationAnalyticsCollector>().RegisterSubPage(navItem.AnalyticsSubPage.Value);
      }

      Mvx.Resolve<INavigationAnalyticsCollector>().RegisterControl(navItem.AnalyticsControl);
      navItem.Command.Execute();
    }

    private void ShowLoadingFragment()
    {
      var transaction = SupportFragmentManager.BeginTransaction();
      // The loading fragment fills the container until the entry's command shows its screen.
      // CommitAllowingStateLoss lets this commit run even after the state has been saved.
      transaction.Replace(Resource.Id.MainContainer, new LoadingFragment());
      transaction.CommitAllowingStateLoss();
    }

    protected override void OnSaveInstanceState(Bundle outState)
    {
      base.OnSaveInstanceState(outState);
      outState.PutInt(NavItemId, _currentItem);
    }

    protected override void OnSubNavigation(Type viewModelType, IDictionary<string, string> requestParameterValues)
    {
      NavigationService.ShowViewModel(viewModelType, this.ContainerResId, requestParameterValues);

      // When no entry has this view model type, no index is found and the current selection is
      // left unchanged.
      var navItemIndex = this.MainContainerViewModel.NavigationItems.IndexOf(MainContainerViewModel.NavigationItems.FirstOrDefault(nav => nav.ViewModelType == viewModelType));
      if (navItemIndex >= 0)
      {
        SetCurrentItem(navItemIndex);
      }

      // Closes the drawer if navigation arrived while it was open, so the newly shown page is
      // visible.
      if (this.NavigationDrawerIsVisible)
      {
        this.CloseNavigationDrawer();
      }
    }

    public override void OnBackPressed()
    {
      if (NavigationDrawerIsVisible)
      {
        CloseNavigationDrawer();
        return;
      }

      // From any other entry, back returns to the first one: index 0 is selected, the loading
      // fragment is shown and its command runs at once, without waiting for a drawer close.
      if (_currentItem != 0)
      {
        SetCurrentItem(0);
        ShowLoadingFragment();
        this.MainContainerViewModel.NavigationItems[_currentItem].Command.Execute();
        return;
      }

      // Back reaches the default behaviour only on the first entry with the drawer shut.
      base.OnBackPressed();
    }

    protected override void OnResume()
    {
      base.OnResume();

      Logger.Info(this, "Register app started with IAppStartAnalyticsCollector");
      // Subscribed here and removed in OnPause, so sign-in changes are handled only while the
      // activity is in the foreground.
      MainContainerViewModel.PropertyChanged += OnViewModelPropertyChanged;

      DebugSendLogsButton.Click += OnDebugSendLogsClick;
    }

    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "IsSignedIn")
      {
        // A sign-in change rebuilds the options menu.
        SupportInvalidateOptionsMenu();
      }
    }

    private void OnHeaderLogoClick(object sender, EventArgs e)
    {
      // Records the drawer's about page and its link with the navigation analytics collector.
      Mvx.Resolve<INavigationAnalyticsCollector>().RegisterSubPage(NavigationSubPage.DrawerAboutPage);
      Mvx.Resolve<INavigationAnalyticsCollector>().RegisterControl(NavigationControl.AboutLink);
    }

    private void SetupActionBarTitle()
    {
      var imageView = FindViewById<ImageView>(Resource.Id.ToolbarLogo);

      // With 5 entries and _currentItem 2 whose ViewTitle is set, the title text is shown and the
      // logo is hidden. With _currentItem 5, or a null entry or title, the title is hidden and the
      // logo is shown instead.
      if (MainContainerViewModel.NavigationItems.Count > _currentItem && MainContainerViewModel.NavigationItems[_currentItem] != null && MainContainerViewModel.NavigationItems[_currentItem].ViewTitle != null)
      {
        SupportActionBar.SetDisplayShowTitleEnabled(true);
        SupportActionBar.SetDisplayUseLogoEnabled(false);
        SupportActionBar.Title = MainContainerViewModel.NavigationItems[_currentItem].ViewTitle;

        if (imageView != null)
        {
          imageView.Visibility = ViewStates.Gone;
        }
        return;
      }

      SupportActionBar.SetDisplayShowTitleEnabled(false);

      if (imageView != null)
      {
        imageView.Visibility = ViewStates.Visible;
      }
    }

    protected override void OnPause()
    {
      base.OnPause();

      // Unhooking here pairs with OnResume, so the handlers are not added twice on the next
      // resume.
      MainContainerViewModel.PropertyChanged -= OnViewModelPropertyChanged;

      DebugSendLogsButton.Click -= OnDebugSendLogsClick;
    }

    /// <summary>
    /// Bind the controls to the ViewModel properties.
    /// </summary>
    protected override void OnCreateBindings()
    {
      base.OnCreateBindings();

      // Rows use the NavigationView layout, and clicks reach OnItemClick on this activity rather
      // than going through a binding.
      NavigationList.ItemTemplateId = Resource.Layout.NavigationView;
      NavigationList.OnItemClickListener = this;

      var bindingSet = this.CreateBindingSet<MainContainerView, MainContainerViewModel>();

      bindingSet.Bind(SettingsButton).For("Click").To(vm => vm.SettingsNavigateCommand);

      bindingSet.Bind(NavigationList).To(vm => vm.NavigationItems);

      bindingSet.Bind(UserNameDrawer).To(vm => vm.UserName);

      // Drawer header - signed in
      bindingSet.Bind(SignedInHeader).For(x => x.Visibility).To(vm => vm.IsSignedIn).WithConversion(new BooleanToVisibilityConverter());
      // The inverted converter on the same IsSignedIn value pairs this header's visibility with
      // the signed-in header above.
      bindingSet.Bind(SignedOutHeader).For(x => x.Visibility).To(vm => vm.IsSignedIn).WithConversion(new InvertedBooleanToVisibilityConverter());

      bindingSet.Bind(SignedOutHeader).For("Click").To(vm => vm.SignInCommand);

      bindingSet.Bind(HelpLink).For("Click").To(vm => vm.HelpNavigateCommand);
      bindingSet.Bind(FeedbackLink).For("Click").To(vm => vm.NpsNavigateCommand);
      bindingSet.Bind(SignedInHeader).For("Click").To(vm => vm.MyAccountNavigateCommand);

      bindingSet.Bind(AccountProviderIcon).For("Drawable").To(vm => vm.LoginProvider).WithConversion(new GarvaTo.Droid.Converters.NavigationDrawerLoginProviderConverter());
      // The provider icon takes its visibility from ProfileImage through the inverted null
      // converter, the opposite of the profile image below.
      bindingSet.Bind(AccountProviderIcon).For(x => x.Visibility).To(vm => vm.ProfileImage).WithConversion(new InvertedNullToVisibilityConverter());

      bindingSet.Bind(AccountProfileImage).For("ImageUrl").To(vm => vm.ProfileImage);
      bindingSet.Bind(AccountProfileImage).For(x => x.Visibility).To(vm => vm.ProfileImage).WithConversion(new NullToVisibilityConverter());

      // WithFallback sets Gone when the EnhancedLogging path cannot be evaluated, so the debug
      // footer stays hidden in that case.
      bindingSet.Bind(DebugFooter).For(x => x.Visibility).To(vm => vm.EnhancedLogging.IsEnhancedLoggingEnabled).WithConversion(new BooleanToVisibilityConverter()).WithFallback(ViewStates.Gone);

      // Apply must come after every Bind, because the set only takes effect when applied.
      bindingSet.Apply();
    }
  }
}
