// Stand-in for the support library's FragmentPagerAdapter (pages are fragments added to the pager's container).
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _manager;
        private FragmentTransaction _current;
        private Fragment _primary;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position)
        {
            return position;
        }

        public override void StartUpdate(ViewGroup container)
        {
            if (container.Id == -1) throw new Java.Lang.IllegalStateException("ViewPager with adapter " + this + " requires a view id");
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (_current == null) _current = _manager.BeginTransaction();
            string name = "android:switcher:" + container.Id + ":" + GetItemId(position);
            var fragment = _manager.FindFragmentByTag(name);
            if (fragment != null)
            {
                _current.Attach(fragment);
            }
            else
            {
                fragment = GetItem(position);
                _current.Add(container.Id, fragment, name);
            }
            if (fragment != _primary)
            {
                fragment.SetMenuVisibility(false);
                fragment.UserVisibleHint = false;
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (_current == null) _current = _manager.BeginTransaction();
            _current.Detach((Fragment)@object);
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
    }
}
