// Stand-in for the support library's FragmentManager: transactions (posted on commit, as Android does), the added
// fragments, their views in the host's containers, the back stack, and life-cycle states following the host.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<Fragment> _active = new List<Fragment>();
        private readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>();
        private readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();
        private readonly List<IOnBackStackChangedListener> _backStackListeners = new List<IOnBackStackChangedListener>();
        private bool _executing;

        internal FragmentManager(FragmentActivity activity)
        {
            HostActivity = activity;
        }

        internal FragmentManager(Fragment parent)
        {
            ParentFragment = parent;
        }

        internal FragmentActivity HostActivity
        {
            get { return ParentFragment != null ? ParentFragment.Activity : _hostActivity; }
            private set { _hostActivity = value; }
        }

        private FragmentActivity _hostActivity;

        internal Fragment ParentFragment { get; private set; }

        /// <summary>The state fragments here may reach: the activity's, or the parent fragment's.</summary>
        internal int HostState
        {
            get
            {
                if (ParentFragment != null) return ParentFragment.State;
                return HostActivity?.FragmentHostState ?? Fragment.Initializing;
            }
        }

        public IList<Fragment> Fragments
        {
            get { return _active.Count == 0 ? null : _active.ToList(); }
        }

        internal IReadOnlyList<Fragment> Added
        {
            get { return _added.ToList(); }
        }

        public int BackStackEntryCount
        {
            get { return _backStack.Count; }
        }

        public bool IsDestroyed { get; private set; }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        internal void Enqueue(FragmentTransaction transaction)
        {
            _pending.Add(transaction);
            StandIn.Android.UiQueue.Post(() => ExecutePendingTransactions(), TimeSpan.Zero, this);
        }

        public bool ExecutePendingTransactions()
        {
            if (_executing) return false;
            bool any = false;
            _executing = true;
            try
            {
                while (_pending.Count > 0)
                {
                    var transaction = _pending[0];
                    _pending.RemoveAt(0);
                    transaction.Run(false);
                    if (transaction.AddToBackStackFlag)
                    {
                        _backStack.Add(transaction);
                        RaiseBackStackChanged();
                    }
                    any = true;
                }
            }
            finally
            {
                _executing = false;
            }
            return any;
        }

        internal void ExecuteNow(FragmentTransaction transaction)
        {
            transaction.Run(false);
        }

        public Fragment FindFragmentById(int id)
        {
            for (int i = _added.Count - 1; i >= 0; i--)
            {
                if (_added[i].ContainerId == id) return _added[i];
            }
            return null;
        }

        public Fragment FindFragmentByTag(string tag)
        {
            if (tag == null) return null;
            for (int i = _active.Count - 1; i >= 0; i--)
            {
                if (_active[i].Tag == tag) return _active[i];
            }
            return null;
        }

        public void PopBackStack()
        {
            StandIn.Android.UiQueue.Post(() => PopBackStackImmediate(), TimeSpan.Zero, this);
        }

        public void PopBackStack(string name, int flags)
        {
            StandIn.Android.UiQueue.Post(() => PopBackStackImmediate(name, flags), TimeSpan.Zero, this);
        }

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            foreach (var fragment in _added.ToList())
            {
                var child = fragment.ChildManagerIfAny;
                if (child != null && fragment.IsVisible && child.PopBackStackImmediate()) return true;
            }
            if (_backStack.Count == 0) return false;
            var last = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            last.Run(true);
            RaiseBackStackChanged();
            return true;
        }

        public bool PopBackStackImmediate(string name, int flags)
        {
            ExecutePendingTransactions();
            bool popped = false;
            while (_backStack.Count > 0)
            {
                var last = _backStack[_backStack.Count - 1];
                bool match = name == null || last.Name == name;
                if (match && (flags & PopBackStackInclusive) == 0 && name != null) break;
                _backStack.RemoveAt(_backStack.Count - 1);
                last.Run(true);
                popped = true;
                if (match) break;
            }
            if (popped) RaiseBackStackChanged();
            return popped;
        }

        public const int PopBackStackInclusive = 1;

        public event EventHandler BackStackChanged;

        public void AddOnBackStackChangedListener(IOnBackStackChangedListener listener)
        {
            _backStackListeners.Add(listener);
        }

        public void RemoveOnBackStackChangedListener(IOnBackStackChangedListener listener)
        {
            _backStackListeners.Remove(listener);
        }

        private void RaiseBackStackChanged()
        {
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            foreach (var listener in _backStackListeners.ToArray()) listener.OnBackStackChanged();
        }

        // ------------------------------------------------------------ operations (called by transactions)

        internal void AddFragment(Fragment fragment, int containerId, string tag)
        {
            if (fragment.AddedFlag && _added.Contains(fragment)) throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
            if (tag != null) fragment.Tag = tag;
            if (containerId != 0) fragment.ContainerId = containerId;
            fragment.Manager = this;
            fragment.AddedFlag = true;
            fragment.RemovingFlag = false;
            fragment.DetachedFlag = false;
            if (!_active.Contains(fragment)) _active.Add(fragment);
            _added.Add(fragment);
            MoveToState(fragment, HostState);
        }

        internal void RemoveFragment(Fragment fragment)
        {
            if (!_added.Contains(fragment)) return;
            fragment.RemovingFlag = true;
            _added.Remove(fragment);
            MoveToState(fragment, Fragment.Initializing);
            fragment.AddedFlag = false;
            _active.Remove(fragment);
        }

        internal void ShowFragment(Fragment fragment, bool show)
        {
            if (fragment.HiddenFlag == !show) return;
            fragment.HiddenFlag = !show;
            if (fragment.View != null) fragment.View.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            fragment.OnHiddenChanged(!show);
        }

        internal void DetachFragment(Fragment fragment)
        {
            if (fragment.DetachedFlag) return;
            fragment.DetachedFlag = true;
            _added.Remove(fragment);
            MoveToState(fragment, Fragment.Created);
        }

        internal void AttachFragment(Fragment fragment)
        {
            if (!fragment.DetachedFlag) return;
            fragment.DetachedFlag = false;
            if (!_added.Contains(fragment)) _added.Add(fragment);
            MoveToState(fragment, HostState);
        }

        internal IEnumerable<Fragment> FragmentsInContainer(int containerId)
        {
            return _added.Where(f => f.ContainerId == containerId).ToList();
        }

        /// <summary>The host moved to another state: every added fragment follows.</summary>
        internal void DispatchState()
        {
            ExecutePendingTransactions();
            int target = HostState;
            foreach (var fragment in _active.ToList())
            {
                MoveToState(fragment, fragment.DetachedFlag ? Math.Min(target, Fragment.Created) : target);
            }
            if (target == Fragment.Initializing) IsDestroyed = true;
        }

        private ViewGroup FindContainer(Fragment fragment)
        {
            if (fragment.ContainerId == 0) return null;
            View container = ParentFragment != null ? ParentFragment.View?.FindViewById(fragment.ContainerId) : HostActivity?.FindViewById(fragment.ContainerId);
            if (container == null)
            {
                var name = StandIn.Android.AndroidHost.Resources?.NameOfId(fragment.ContainerId) ?? "0x" + fragment.ContainerId.ToString("x");
                throw new Java.Lang.IllegalArgumentException("No view found for id " + name + " for fragment " + fragment);
            }
            return container as ViewGroup;
        }

        internal void MoveToState(Fragment f, int newState)
        {
            if (f.AddedFlag && !f.DetachedFlag && newState > HostState) newState = HostState;
            if (!f.AddedFlag || f.RemovingFlag) newState = Math.Min(newState, f.RemovingFlag ? Fragment.Initializing : newState);
            while (f.State < newState)
            {
                switch (f.State)
                {
                    case Fragment.Initializing:
                        f.State = Fragment.Created;
                        f.OnAttach((Android.App.Activity)HostActivity);
                        f.OnAttach((Android.Content.Context)HostActivity);
                        f.OnCreate(null);
                        break;
                    case Fragment.Created:
                        f.State = Fragment.ActivityCreated;
                        CreateView(f);
                        f.OnActivityCreated(null);
                        f.OnViewStateRestored(null);
                        break;
                    case Fragment.ActivityCreated:
                        f.State = Fragment.Started;
                        f.OnStart();
                        break;
                    case Fragment.Started:
                        f.State = Fragment.Resumed;
                        f.OnResume();
                        break;
                }
                f.ChildManagerIfAny?.DispatchState();
                f.OnStateReached();
            }
            while (f.State > newState)
            {
                switch (f.State)
                {
                    case Fragment.Resumed:
                        f.State = Fragment.Started;
                        f.OnPause();
                        break;
                    case Fragment.Started:
                        f.State = Fragment.ActivityCreated;
                        f.OnStop();
                        break;
                    case Fragment.ActivityCreated:
                        f.State = Fragment.Created;
                        f.ChildManagerIfAny?.DispatchState();
                        f.OnDestroyView();
                        DestroyView(f);
                        break;
                    case Fragment.Created:
                        f.State = Fragment.Initializing;
                        f.ChildManagerIfAny?.DispatchState();
                        f.OnDestroy();
                        f.OnDetach();
                        break;
                }
                f.ChildManagerIfAny?.DispatchState();
                f.OnStateReached();
            }
        }

        private void CreateView(Fragment f)
        {
            var container = FindContainer(f);
            var inflater = HostActivity.LayoutInflater;
            var view = f.OnCreateView(inflater, container, null);
            f.View = view;
            if (view == null) return;
            if (container != null)
            {
                if (view.Parent is ViewGroup oldParent) oldParent.RemoveView(view);
                container.AddView(view);
            }
            if (f.HiddenFlag) view.Visibility = ViewStates.Gone;
            f.OnViewCreated(view, null);
        }

        private static void DestroyView(Fragment f)
        {
            var view = f.View;
            if (view?.Parent is ViewGroup parent) parent.RemoveView(view);
            f.View = null;
        }

        // ------------------------------------------------------------ menus

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (var fragment in _added.ToList())
            {
                if (fragment.HiddenFlag || fragment.State < Fragment.ActivityCreated) continue;
                if (fragment.HasOptionsMenu && fragment.MenuVisibility)
                {
                    fragment.OnCreateOptionsMenu(menu, inflater);
                    fragment.OnPrepareOptionsMenu(menu);
                }
                fragment.ChildManagerIfAny?.DispatchCreateOptionsMenu(menu, inflater);
            }
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            foreach (var fragment in _added.ToList())
            {
                if (fragment.HiddenFlag) continue;
                if (fragment.HasOptionsMenu && fragment.MenuVisibility && fragment.OnOptionsItemSelected(item)) return true;
                if (fragment.ChildManagerIfAny != null && fragment.ChildManagerIfAny.DispatchOptionsItemSelected(item)) return true;
            }
            return false;
        }

        internal bool DispatchContextItemSelected(IMenuItem item)
        {
            foreach (var fragment in _added.ToList())
            {
                if (fragment.HiddenFlag) continue;
                if (fragment.UserVisibleHint && fragment.OnContextItemSelected(item)) return true;
                if (fragment.ChildManagerIfAny != null && fragment.ChildManagerIfAny.DispatchContextItemSelected(item)) return true;
            }
            return false;
        }

        internal void DispatchActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
        {
            foreach (var fragment in _added.ToList())
            {
                fragment.OnActivityResult(requestCode, resultCode, data);
                fragment.ChildManagerIfAny?.DispatchActivityResult(requestCode, resultCode, data);
            }
        }

        public interface IOnBackStackChangedListener : Android.Runtime.IJavaObject
        {
            void OnBackStackChanged();
        }
    }
}
