// Stand-in for the support library's FragmentTransaction (a back-stack record: its operations run forwards on commit
// and backwards when popped).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentTransaction : Java.Lang.Object
    {
        private enum Op
        {
            Add,
            Replace,
            Remove,
            Show,
            Hide,
            Attach,
            Detach,
        }

        private sealed class Entry
        {
            public Op Op;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
            public List<Fragment> Removed = new List<Fragment>();
        }

        private readonly FragmentManager _manager;
        private readonly List<Entry> _entries = new List<Entry>();
        private bool _committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        internal bool AddToBackStackFlag { get; private set; }

        internal string Name { get; private set; }

        public bool IsEmpty
        {
            get { return _entries.Count == 0; }
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            _entries.Add(new Entry { Op = Op.Add, Fragment = fragment, Tag = tag });
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            return Add(containerViewId, fragment, null);
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            _entries.Add(new Entry { Op = Op.Add, Fragment = fragment, ContainerId = containerViewId, Tag = tag });
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            return Replace(containerViewId, fragment, null);
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            if (containerViewId == 0) throw new Java.Lang.IllegalArgumentException("Must use non-zero containerViewId");
            _entries.Add(new Entry { Op = Op.Replace, Fragment = fragment, ContainerId = containerViewId, Tag = tag });
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _entries.Add(new Entry { Op = Op.Remove, Fragment = fragment });
            return this;
        }

        public FragmentTransaction Show(Fragment fragment)
        {
            _entries.Add(new Entry { Op = Op.Show, Fragment = fragment });
            return this;
        }

        public FragmentTransaction Hide(Fragment fragment)
        {
            _entries.Add(new Entry { Op = Op.Hide, Fragment = fragment });
            return this;
        }

        public FragmentTransaction Attach(Fragment fragment)
        {
            _entries.Add(new Entry { Op = Op.Attach, Fragment = fragment });
            return this;
        }

        public FragmentTransaction Detach(Fragment fragment)
        {
            _entries.Add(new Entry { Op = Op.Detach, Fragment = fragment });
            return this;
        }

        public FragmentTransaction SetCustomAnimations(int enter, int exit)
        {
            return this;
        }

        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit)
        {
            return this;
        }

        public FragmentTransaction SetTransition(int transit)
        {
            return this;
        }

        public FragmentTransaction AddSharedElement(Android.Views.View sharedElement, string name)
        {
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            AddToBackStackFlag = true;
            Name = name;
            return this;
        }

        public FragmentTransaction DisallowAddToBackStack()
        {
            return this;
        }

        public int Commit()
        {
            if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
            _manager.Enqueue(this);
            return AddToBackStackFlag ? _manager.BackStackEntryCount : -1;
        }

        public int CommitAllowingStateLoss()
        {
            return Commit();
        }

        public void CommitNow()
        {
            if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
            _manager.ExecuteNow(this);
        }

        public void CommitNowAllowingStateLoss()
        {
            CommitNow();
        }

        internal void Run(bool reverse)
        {
            var entries = reverse ? _entries.AsEnumerable().Reverse() : _entries;
            foreach (var entry in entries.ToList())
            {
                switch (entry.Op)
                {
                    case Op.Add:
                        if (reverse) _manager.RemoveFragment(entry.Fragment);
                        else _manager.AddFragment(entry.Fragment, entry.ContainerId, entry.Tag);
                        break;
                    case Op.Replace:
                        if (reverse)
                        {
                            _manager.RemoveFragment(entry.Fragment);
                            foreach (var old in entry.Removed) _manager.AddFragment(old, old.ContainerId, old.Tag);
                        }
                        else
                        {
                            entry.Removed.Clear();
                            foreach (var old in _manager.FragmentsInContainer(entry.ContainerId))
                            {
                                if (old == entry.Fragment) continue;
                                entry.Removed.Add(old);
                                _manager.RemoveFragment(old);
                            }
                            if (!_manager.Added.Contains(entry.Fragment)) _manager.AddFragment(entry.Fragment, entry.ContainerId, entry.Tag);
                        }
                        break;
                    case Op.Remove:
                        if (reverse) _manager.AddFragment(entry.Fragment, entry.Fragment.ContainerId, entry.Fragment.Tag);
                        else _manager.RemoveFragment(entry.Fragment);
                        break;
                    case Op.Show:
                        _manager.ShowFragment(entry.Fragment, !reverse);
                        break;
                    case Op.Hide:
                        _manager.ShowFragment(entry.Fragment, reverse);
                        break;
                    case Op.Attach:
                        if (reverse) _manager.DetachFragment(entry.Fragment);
                        else _manager.AttachFragment(entry.Fragment);
                        break;
                    case Op.Detach:
                        if (reverse) _manager.AttachFragment(entry.Fragment);
                        else _manager.DetachFragment(entry.Fragment);
                        break;
                }
            }
        }
    }
}
