// Stand-in for the support library's FragmentActivity: hosts support fragments, which follow its life cycle.
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn.Android;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager _supportFragmentManager;

        public FragmentActivity()
        {
        }

        protected FragmentActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public FragmentManager SupportFragmentManager
        {
            get { return _supportFragmentManager ?? (_supportFragmentManager = new FragmentManager(this)); }
        }

        /// <summary>The state the activity lets its fragments reach.</summary>
        internal int FragmentHostState
        {
            get
            {
                switch (State)
                {
                    case ActivityState.Created: return Fragment.ActivityCreated;
                    case ActivityState.Started: return Fragment.Started;
                    case ActivityState.Resumed: return Fragment.Resumed;
                    case ActivityState.Paused: return Fragment.Started;
                    case ActivityState.Stopped: return Fragment.ActivityCreated;
                    case ActivityState.Destroyed: return Fragment.Initializing;
                    default: return Fragment.Initializing;
                }
            }
        }

        internal override void OnDispatchState()
        {
            _supportFragmentManager?.DispatchState();
        }

        internal override bool DispatchFragmentsBack()
        {
            return _supportFragmentManager != null && _supportFragmentManager.PopBackStackImmediate();
        }

        internal override bool DispatchFragmentsOptionsItem(IMenuItem item)
        {
            return _supportFragmentManager != null && _supportFragmentManager.DispatchOptionsItemSelected(item);
        }

        internal override void DispatchFragmentsCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            _supportFragmentManager?.DispatchCreateOptionsMenu(menu, inflater);
        }

        internal override bool DispatchFragmentsContextItem(IMenuItem item)
        {
            return _supportFragmentManager != null && _supportFragmentManager.DispatchContextItemSelected(item);
        }

        public virtual void SupportInvalidateOptionsMenu()
        {
            InvalidateOptionsMenu();
        }

        public virtual void OnAttachFragment(Fragment fragment)
        {
        }

        public void SupportStartPostponedEnterTransition()
        {
        }

        public void SupportPostponeEnterTransition()
        {
        }
    }
}
