// Stand-in for the support library's ViewPager: keeps the current page and its neighbours (OffscreenPageLimit)
// instantiated; `pick NAME N` swipes to page N; `show` lists only the current page.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;

        private PagerAdapter _adapter;
        private int _currentItem;
        private readonly Dictionary<int, Java.Lang.Object> _items = new Dictionary<int, Java.Lang.Object>();
        private readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        private IOnPageChangeListener _listener;
        private readonly Observer _observer;
        private bool _populatePosted;

        public ViewPager(Context context) : base(context) { _observer = new Observer(this); }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new Observer(this); }

        public PagerAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                if (_adapter != null)
                {
                    _adapter.UnregisterDataSetObserver(_observer);
                    _adapter.StartUpdate(this);
                    foreach (var item in _items) _adapter.DestroyItem(this, item.Key, item.Value);
                    _adapter.FinishUpdate(this);
                    _items.Clear();
                }
                var old = _adapter;
                _adapter = value;
                _currentItem = 0;
                if (value != null)
                {
                    value.RegisterDataSetObserver(_observer);
                    SchedulePopulate();
                }
                AdapterChange?.Invoke(this, new AdapterChangeEventArgs(this, old, value));
            }
        }

        public int CurrentItem
        {
            get { return _currentItem; }
            set { SetCurrentItem(value, true); }
        }

        public int OffscreenPageLimit { get; set; } = 1;

        public int PageMargin { get; set; }

        public void SetCurrentItem(int item)
        {
            SetCurrentItem(item, true);
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count == 0) return;
            item = Math.Max(0, Math.Min(item, _adapter.Count - 1));
            bool changed = item != _currentItem;
            _currentItem = item;
            // Before its first layout (the populate is still posted) the pager only notes the page, as Android's does.
            if (!_populatePosted) Populate();
            if (changed) DispatchPageSelected(item);
        }

        private void DispatchPageSelected(int position)
        {
            PageSelected?.Invoke(this, new PageSelectedEventArgs(position));
            _listener?.OnPageSelected(position);
            foreach (var listener in _listeners.ToArray()) listener.OnPageSelected(position);
            PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateIdle));
            _listener?.OnPageScrollStateChanged(ScrollStateIdle);
            foreach (var listener in _listeners.ToArray()) listener.OnPageScrollStateChanged(ScrollStateIdle);
        }

        private void SchedulePopulate()
        {
            if (_populatePosted) return;
            _populatePosted = true;
            StandIn.Android.UiQueue.Post(() =>
            {
                _populatePosted = false;
                Populate();
            }, TimeSpan.Zero, this);
        }

        /// <summary>Instantiates the current page and its neighbours, destroys the rest.</summary>
        internal void Populate()
        {
            if (_adapter == null) return;
            int count = _adapter.Count;
            if (_currentItem >= count) _currentItem = Math.Max(0, count - 1);
            int first = Math.Max(0, _currentItem - OffscreenPageLimit);
            int last = Math.Min(count - 1, _currentItem + OffscreenPageLimit);
            _adapter.StartUpdate(this);
            foreach (var position in _items.Keys.ToList())
            {
                if (position < first || position > last || position >= count)
                {
                    _adapter.DestroyItem(this, position, _items[position]);
                    _items.Remove(position);
                }
            }
            for (int position = first; position <= last; position++)
            {
                if (!_items.ContainsKey(position)) _items[position] = _adapter.InstantiateItem(this, position);
            }
            if (_items.TryGetValue(_currentItem, out var current)) _adapter.SetPrimaryItem(this, _currentItem, current);
            _adapter.FinishUpdate(this);
        }

        /// <summary>The child view that shows the current page (what the user sees).</summary>
        public Android.Views.View CurrentPageView
        {
            get
            {
                if (_adapter == null || !_items.TryGetValue(_currentItem, out var current)) return null;
                return Children.FirstOrDefault(child => _adapter.IsViewFromObject(child, current));
            }
        }

        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer)
        {
        }

        public void SetOnPageChangeListener(IOnPageChangeListener listener)
        {
            _listener = listener;
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener)
        {
            _listeners.Add(listener);
        }

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener)
        {
            _listeners.Remove(listener);
        }

        public void ClearOnPageChangeListeners()
        {
            _listeners.Clear();
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public event EventHandler<PageScrolledEventArgs> PageScrolled;

        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

        public event EventHandler<AdapterChangeEventArgs> AdapterChange;

        private sealed class Observer : DataSetObserver
        {
            private readonly ViewPager _pager;

            public Observer(ViewPager pager)
            {
                _pager = pager;
            }

            public override void OnChanged()
            {
                _pager.SchedulePopulate();
            }
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);

            void OnPageScrollStateChanged(int state);
        }

        public interface IPageTransformer : IJavaObject
        {
            void TransformPage(Android.Views.View page, float position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }

        public class PageScrolledEventArgs : EventArgs
        {
            public int Position { get; set; }

            public float PositionOffset { get; set; }

            public int PositionOffsetPixels { get; set; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state)
            {
                State = state;
            }

            public int State { get; private set; }
        }

        public class AdapterChangeEventArgs : EventArgs
        {
            public AdapterChangeEventArgs(ViewPager viewPager, PagerAdapter oldAdapter, PagerAdapter newAdapter)
            {
                ViewPager = viewPager;
                OldAdapter = oldAdapter;
                NewAdapter = newAdapter;
            }

            public ViewPager ViewPager { get; private set; }

            public PagerAdapter OldAdapter { get; private set; }

            public PagerAdapter NewAdapter { get; private set; }
        }

        public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }

            public virtual void OnPageSelected(int position) { }

            public virtual void OnPageScrollStateChanged(int state) { }
        }
    }
}
