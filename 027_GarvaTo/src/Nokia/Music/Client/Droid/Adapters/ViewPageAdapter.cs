using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Java.Lang;
using Android.Support.Design.Widget;

using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;

using Nokia.Music.Client.Droid.Views;
using Nokia.Music.Client.Droid.Views.Fragments;
using String = Java.Lang.String;
using Nokia.Music.ViewModels;
using Nokia.Music.Client.Droid.ClientSpecific;

namespace Nokia.Music.Client.Droid.Adapters
{
    /// <summary>
    /// Creates one fragment per tab, in tab order. The positions in Tabs and in the fragment
    /// manager are expected to line up.
    /// </summary>
    internal class ViewPageAdapter : FragmentStatePagerAdapter
    {
        private readonly Context _context;
        private readonly FragmentManager _fragmentManager;
        public ViewPageAdapter(Context context, FragmentManager fm, IList<TabInfo> tabs) : base(fm)
        {
            _fragmentManager = fm;
            _context = context;
            Tabs = tabs;
        }

        public override int Count
        {
            get { return Tabs.Count(); }
        }

        public IList<TabInfo> Tabs { get; private set; }

        /// <summary>
        /// Only the fragment class is instantiated here. The view-model request is attached later,
        /// in InstantiateItem.
        /// </summary>
        public override Fragment GetItem(int position)
        {            
            var tab = Tabs.ElementAt(position);            
            return Fragment.Instantiate(_context, Class.FromType(tab.ViewType).Name);
        }

        /// <summary>
        /// Looks up by the fragment manager's order, which equals tab position only while the
        /// manager holds just these tabs' fragments. Returns null past the end.
        /// </summary>
        public TabViewBase GetTabView(int position)
        {
            if (_fragmentManager == null
                || _fragmentManager.Fragments == null
                || position >= _fragmentManager.Fragments.Count)
            {
                return null;
            }

            return _fragmentManager.Fragments[position] as TabViewBase;
        }

        public override ICharSequence GetPageTitleFormatted( int position)
        {
            return new String(Tabs.ElementAt(position).Title);
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var tab = Tabs.ElementAt(position);
            var view = (Cirrious.MvvmCross.Droid.Fragging.Fragments.MvxFragment)base.InstantiateItem(container, position);

            // The view model is loaded only when the fragment has none yet, so a reused fragment
            // keeps its existing view model.
            if (view.ViewModel == null && tab.ViewModelRequest != null)
            {
                view.ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(tab.ViewModelRequest, null);
            }

            return view;
        }
    }
}
