// Stand-in for the support library's android.support.v4.app.Fragment: life cycle driven by its FragmentManager, which
// follows the host activity (or parent fragment).
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object, StandIn.Android.IContextMenuCreator
    {
        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int ActivityCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;

        private FragmentManager _childFragmentManager;

        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        internal int State { get; set; }

        internal int ContainerId { get; set; }

        internal bool AddedFlag { get; set; }

        internal bool RemovingFlag { get; set; }

        internal bool HiddenFlag { get; set; }

        internal bool DetachedFlag { get; set; }

        internal FragmentManager Manager { get; set; }

        public static Fragment Instantiate(Context context, string fname)
        {
            return Instantiate(context, fname, null);
        }

        public static Fragment Instantiate(Context context, string fname, Bundle args)
        {
            var type = StandIn.Android.Manifest.FindTypeByJavaName(fname) ?? StandIn.Android.LayoutReader.FindType(fname);
            if (type == null) throw new InstantiationException("Unable to instantiate fragment " + fname + ": make sure class name exists");
            var fragment = (Fragment)Activator.CreateInstance(type);
            if (args != null) fragment.Arguments = args;
            return fragment;
        }

        public FragmentActivity Activity
        {
            get { return Manager?.HostActivity; }
        }

        public Context Context
        {
            get { return Activity; }
        }

        public Resources Resources
        {
            get
            {
                if (Activity == null) throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to Activity");
                return Activity.Resources;
            }
        }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public int Id
        {
            get { return ContainerId; }
        }

        public FragmentManager FragmentManager
        {
            get { return Manager; }
        }

        public FragmentManager ChildFragmentManager
        {
            get { return _childFragmentManager ?? (_childFragmentManager = new FragmentManager(this)); }
        }

        internal FragmentManager ChildManagerIfAny
        {
            get { return _childFragmentManager; }
        }

        public Fragment ParentFragment
        {
            get { return Manager?.ParentFragment; }
        }

        public View View { get; internal set; }

        public bool IsAdded
        {
            get { return Activity != null && AddedFlag; }
        }

        public bool IsDetached
        {
            get { return DetachedFlag; }
        }

        public bool IsRemoving
        {
            get { return RemovingFlag; }
        }

        public bool IsHidden
        {
            get { return HiddenFlag; }
        }

        public bool IsResumed
        {
            get { return State >= Resumed; }
        }

        public bool IsVisible
        {
            get { return IsAdded && !IsHidden && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible; }
        }

        public bool IsInLayout { get; internal set; }

        public bool HasOptionsMenu { get; private set; }

        public bool MenuVisibility { get; private set; } = true;

        public virtual bool UserVisibleHint { get; set; } = true;

        public bool RetainInstance { get; set; }

        public void SetHasOptionsMenu(bool hasMenu)
        {
            HasOptionsMenu = hasMenu;
            Activity?.InvalidateOptionsMenu();
        }

        public void SetMenuVisibility(bool menuVisible)
        {
            MenuVisibility = menuVisible;
        }

        public LayoutInflater LayoutInflater
        {
            get { return Activity.LayoutInflater; }
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            return Resources.GetString(resId, formatArgs);
        }

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Activity.StartActivityForResult(intent, requestCode);
        }

        public void RegisterForContextMenu(View view)
        {
            Activity.RegisterForContextMenu(view);
            view.ContextMenuFragment = this;
        }

        public void UnregisterForContextMenu(View view)
        {
            Activity.UnregisterForContextMenu(view);
        }

        // ------------------------------------------------------------ callbacks

        public virtual void OnAttach(Android.App.Activity activity) { }

        public virtual void OnAttach(Context context) { }

        public virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }

        public virtual void OnActivityCreated(Bundle savedInstanceState) { }

        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }

        public virtual void OnStart() { }

        public virtual void OnResume() { }

        public virtual void OnPause() { }

        public virtual void OnStop() { }

        public virtual void OnDestroyView() { }

        public virtual void OnDestroy() { }

        public virtual void OnDetach() { }

        public virtual void OnSaveInstanceState(Bundle outState) { }

        public virtual void OnHiddenChanged(bool hidden) { }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }

        public virtual void OnOptionsMenuClosed(IMenu menu) { }

        public virtual void OnPrepareOptionsMenu(IMenu menu) { }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }

        public virtual bool OnContextItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnLowMemory() { }

        /// <summary>Called by the manager after each state step (DialogFragment shows or drops its dialog).</summary>
        internal virtual void OnStateReached()
        {
        }

        public override string ToString()
        {
            return GetType().Name + "{" + (Tag ?? "") + "}";
        }

        public class InstantiationException : Java.Lang.RuntimeException
        {
            public InstantiationException(string message)
                : base(message)
            {
            }
        }
    }
}
