// Stand-in for the support library's FragmentStatePagerAdapter (pages removed when destroyed).
using System.Collections.Generic;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _manager;
        private readonly List<Fragment> _fragments = new List<Fragment>();
        private FragmentTransaction _current;
        private Fragment _primary;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            _manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (_fragments.Count > position && _fragments[position] != null) return _fragments[position];
            if (_current == null) _current = _manager.BeginTransaction();
            var fragment = GetItem(position);
            while (_fragments.Count <= position) _fragments.Add(null);
            fragment.SetMenuVisibility(false);
            fragment.UserVisibleHint = false;
            _fragments[position] = fragment;
            _current.Add(container.Id, fragment);
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (_current == null) _current = _manager.BeginTransaction();
            if (position < _fragments.Count) _fragments[position] = null;
            _current.Remove((Fragment)@object);
        }

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var fragment = @object as Fragment;
            if (fragment == _primary) return;
            if (_primary != null)
            {
                _primary.SetMenuVisibility(false);
                _primary.UserVisibleHint = false;
            }
            if (fragment != null)
            {
                fragment.SetMenuVisibility(true);
                fragment.UserVisibleHint = true;
            }
            _primary = fragment;
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (_current == null) return;
            _current.CommitNowAllowingStateLoss();
            _current = null;
        }

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object)
        {
            return ((Fragment)@object).View == view;
        }

        public override IParcelable SaveState()
        {
            return null;
        }

        public override void RestoreState(IParcelable state, Java.Lang.ClassLoader loader)
        {
        }
    }
}
