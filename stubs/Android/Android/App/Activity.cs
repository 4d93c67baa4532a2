// Stand-in for android.app.Activity: its life cycle is driven by the stand-in host (StandIn.Android.AndroidHost); the
// content view is a real view tree (layouts inflated from the app's layout files); options and context menus are
// created through the usual callbacks when the user opens them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using StandIn.Android;

namespace Android.App
{
    public class Activity : ContextThemeWrapper
    {
        private Window _window;
        private FragmentManager _fragmentManager;
        private MenuInflater _menuInflater;
        private StandIn.Android.Menu _optionsMenu;
        private bool _optionsMenuValid;
        private readonly List<View> _contextMenuViews = new List<View>();

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        // ------------------------------------------------------------ set up by the host

        internal void Attach(Application application, Intent intent, Activity caller, int requestCode, ActivityAttribute attribute)
        {
            Application = application;
            AttachBase(application);
            Intent = intent;
            ResultTo = caller;
            RequestCode = requestCode;
            NoHistory = attribute != null && attribute.NoHistory || (intent.Flags & ActivityFlags.NoHistory) != 0;
            Label = StandIn.Android.LayoutAttributes.ResolveText(attribute?.Label);
            ParentActivityType = attribute?.ParentActivity;
            ComponentName = new ComponentName(PackageName, Manifest.JavaNameOf(GetType()));
        }

        public ActivityState State { get; private set; }

        internal bool NoHistory { get; private set; }

        internal string Label { get; private set; }

        internal Type ParentActivityType { get; private set; }

        internal Activity ResultTo { get; private set; }

        internal int RequestCode { get; private set; }

        internal Result ResultCodeValue { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        internal void PerformCreate(Bundle state)
        {
            State = ActivityState.Created;
            OnCreate(state);
            OnDispatchState();
        }

        internal void PerformPostCreate(Bundle state)
        {
            OnPostCreate(state);
        }

        internal void PerformStart()
        {
            State = ActivityState.Started;
            OnStart();
            OnDispatchState();
        }

        internal void PerformRestart()
        {
            OnRestart();
        }

        internal void PerformResume()
        {
            State = ActivityState.Resumed;
            OnResume();
            OnDispatchState();
            OnPostResume();
            Window.DecorView.DispatchAttached(true);
        }

        internal void PerformPause()
        {
            State = ActivityState.Paused;
            OnDispatchState();
            OnPause();
        }

        internal void PerformStop()
        {
            State = ActivityState.Stopped;
            OnDispatchState();
            OnStop();
        }

        internal void PerformDestroy()
        {
            State = ActivityState.Destroyed;
            IsDestroyed = true;
            OnDispatchState();
            OnDestroy();
            Window.DecorView.DispatchAttached(false);
            foreach (var dialog in AndroidHost.Current.OpenDialogs.Where(d => d.OwnerActivity == this).ToList()) dialog.Dismiss();
        }

        internal void PerformNewIntent(Intent intent)
        {
            OnNewIntent(intent);
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        internal void PerformSaveInstanceState(Bundle state)
        {
            OnSaveInstanceState(state);
        }

        /// <summary>Life-cycle hook for support-library subclasses (their fragment managers follow the activity).</summary>
        internal virtual void OnDispatchState()
        {
        }

        /// <summary>Hooks for the support library's fragment host (FragmentActivity).</summary>
        internal virtual bool DispatchFragmentsBack()
        {
            return false;
        }

        internal virtual bool DispatchFragmentsOptionsItem(IMenuItem item)
        {
            return false;
        }

        internal virtual void DispatchFragmentsCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        internal virtual bool DispatchFragmentsContextItem(IMenuItem item)
        {
            return false;
        }

        // ------------------------------------------------------------ life cycle callbacks

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        protected virtual void OnUserLeaveHint() { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory(TrimMemory level) { }

        public virtual void OnBackPressed()
        {
            if (DispatchFragmentsBack()) return;
            Finish();
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                OnBackPressed();
                return true;
            }
            return false;
        }

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            return OnKeyDown(e.KeyCode, e);
        }

        public virtual bool OnSearchRequested()
        {
            return false;
        }

        // ------------------------------------------------------------ state

        public Application Application { get; private set; }

        public virtual Intent Intent { get; set; }

        public ComponentName ComponentName { get; private set; }

        public ComponentName CallingActivity
        {
            get { return ResultTo?.ComponentName; }
        }

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        public bool IsChangingConfigurations
        {
            get { return false; }
        }

        public virtual Java.Lang.ICharSequence TitleFormatted { get; set; }

        public string Title
        {
            get { return TitleFormatted?.ToString() ?? Label; }
            set { TitleFormatted = value == null ? null : new Java.Lang.String(value); }
        }

        public Window Window
        {
            get { return _window ?? (_window = new Window(this)); }
        }

        public IWindowManager WindowManager
        {
            get { return (IWindowManager)GetSystemService(WindowService); }
        }

        public LayoutInflater LayoutInflater
        {
            get { return Window.LayoutInflater; }
        }

        public virtual MenuInflater MenuInflater
        {
            get { return _menuInflater ?? (_menuInflater = new MenuInflater(this)); }
        }

        public FragmentManager FragmentManager
        {
            get { return _fragmentManager ?? (_fragmentManager = new FragmentManager()); }
        }

        public virtual ActionBar ActionBar
        {
            get { return null; }
        }

        public View CurrentFocus
        {
            get { return Window.DecorView.FindFocus(); }
        }

        public ScreenOrientation RequestedOrientation { get; set; }

        public bool HasWindowFocus
        {
            get { return State == ActivityState.Resumed; }
        }

        // ------------------------------------------------------------ content

        public virtual void SetContentView(int layoutResID)
        {
            Window.SetContentView(layoutResID);
            OnContentChanged();
        }

        public virtual void SetContentView(View view)
        {
            Window.SetContentView(view);
            OnContentChanged();
        }

        public virtual void SetContentView(View view, ViewGroup.LayoutParams layoutParams)
        {
            Window.SetContentView(view);
            OnContentChanged();
        }

        public virtual void OnContentChanged()
        {
        }

        public View FindViewById(int id)
        {
            return Window.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Window.FindViewById(id) as T;
        }

        public void RunOnUiThread(Action action)
        {
            AndroidHost.RunOnUiThread(action);
        }

        public void RunOnUiThread(Java.Lang.IRunnable runnable)
        {
            AndroidHost.RunOnUiThread(runnable.Run);
        }

        // ------------------------------------------------------------ navigation

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            AndroidHost.Current.StartActivity(this, intent, null, requestCode);
        }

        public void StartActivityForResult(Type activityType, int requestCode)
        {
            StartActivityForResult(new Intent(this, activityType), requestCode);
        }

        public void StartActivityForResult(Intent intent, int requestCode, Bundle options)
        {
            AndroidHost.Current.StartActivity(this, intent, options, requestCode);
        }

        public void SetResult(Result resultCode)
        {
            ResultCodeValue = resultCode;
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCodeValue = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            if (State != ActivityState.Initialized && State != ActivityState.Created) AndroidHost.Current.FinishActivity(this);
        }

        public void FinishAffinity()
        {
            foreach (var activity in AndroidHost.Current.Activities) activity.Finish();
        }

        public void FinishAfterTransition()
        {
            Finish();
        }

        public void SupportFinishAfterTransition()
        {
            Finish();
        }

        public bool MoveTaskToBack(bool nonRoot)
        {
            AndroidHost.Current.Background();
            return true;
        }

        public void Recreate()
        {
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public Intent ParentActivityIntent
        {
            get { return ParentActivityType == null ? null : new Intent(this, ParentActivityType); }
        }

        /// <summary>The up button: to the declared parent activity, else this one finishes.</summary>
        public virtual bool OnNavigateUp()
        {
            var up = ParentActivityIntent;
            if (up == null)
            {
                Finish();
                return true;
            }
            up.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            StartActivity(up);
            Finish();
            return true;
        }

        public bool NavigateUpTo(Intent upIntent)
        {
            Finish();
            return true;
        }

        public void SetTaskDescription(ActivityManager.TaskDescription taskDescription)
        {
        }

        public void SetProgressBarIndeterminateVisibility(bool visible)
        {
        }

        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            return true;
        }

        // ------------------------------------------------------------ options menu

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnOptionsMenuClosed(IMenu menu)
        {
        }

        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            if (OnOptionsItemSelected(item)) return true;
            return DispatchFragmentsOptionsItem(item);
        }

        public virtual void InvalidateOptionsMenu()
        {
            _optionsMenuValid = false;
        }

        public void OpenOptionsMenu()
        {
            GetOptionsMenu();
        }

        public void CloseOptionsMenu()
        {
            if (_optionsMenu != null) OnOptionsMenuClosed(_optionsMenu);
        }

        /// <summary>The options menu as the action bar shows it (created through OnCreateOptionsMenu when first needed).</summary>
        public StandIn.Android.Menu GetOptionsMenu()
        {
            if (!_optionsMenuValid || _optionsMenu == null)
            {
                var menu = new StandIn.Android.Menu(this);
                bool show = OnCreateOptionsMenu(menu);
                DispatchFragmentsCreateOptionsMenu(menu, MenuInflater);
                if (show) show = OnPrepareOptionsMenu(menu);
                _optionsMenu = show ? menu : new StandIn.Android.Menu(this);
                _optionsMenuValid = true;
            }
            return _optionsMenu;
        }

        // ------------------------------------------------------------ context menus

        public void RegisterForContextMenu(View view)
        {
            if (!_contextMenuViews.Contains(view)) _contextMenuViews.Add(view);
            view.ContextMenuOwner = this;
        }

        public void UnregisterForContextMenu(View view)
        {
            _contextMenuViews.Remove(view);
            view.ContextMenuOwner = null;
        }

        public void OpenContextMenu(View view)
        {
            var menu = new StandIn.Android.ContextMenu(this, view);
            if (view.ContextMenuFragment is IContextMenuCreator creator) creator.OnCreateContextMenu(menu, view, view.ContextMenuInfoForOpen);
            else OnCreateContextMenu(menu, view, view.ContextMenuInfoForOpen);
            if (menu.Size() > 0) menu.Open();
        }

        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
        }

        public virtual bool OnContextItemSelected(IMenuItem item)
        {
            return DispatchFragmentsContextItem(item);
        }

        public virtual void OnContextMenuClosed(IMenu menu)
        {
        }

        public virtual bool OnContextItemSelectedFromMenu(IMenuItem item)
        {
            return OnContextItemSelected(item);
        }

        // ------------------------------------------------------------ dialogs

        public void ShowDialog(int id)
        {
            var dialog = OnCreateDialog(id);
            dialog?.Show();
        }

        protected virtual Dialog OnCreateDialog(int id)
        {
            return null;
        }
    }
}
