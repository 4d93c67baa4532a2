// Part of the MvvmCross RecyclerView support that the app carries as source (the rest of this folder); missing from
// the repo, written from its users: the items of ItemsSource (plus an optional footer) bound into holders inflated
// from the item template (the template id is the view type).
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.Runtime;
using Android.Views;
using Cirrious.MvvmCross.Binding.Attributes;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using ViewHolder = Android.Support.V7.Widget.RecyclerView.ViewHolder;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
    public class MvxRecyclerAdapter : Android.Support.V7.Widget.RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        protected readonly IMvxAndroidBindingContext _BindingContext;
        private IEnumerable _itemsSource;
        private bool _showFooter;

        public MvxRecyclerAdapter()
            : this(MvxAndroidBindingContextHelpers2.Current(Android.App.Application.Context))
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            _BindingContext = bindingContext;
        }

        /// <summary>A view's binding context (an Android one, as every Android view's is).</summary>
        public MvxRecyclerAdapter(Cirrious.MvvmCross.Binding.BindingContext.IMvxBindingContext bindingContext)
            : this((IMvxAndroidBindingContext)bindingContext)
        {
        }

        public IMvxAndroidBindingContext BindingContext
        {
            get { return _BindingContext; }
        }

        public int ItemTemplateId { get; set; }

        public int FooterItemTemplateId { get; set; }

        public bool Visibility { get; set; } = true;

        public ICommand ItemClick { get; set; }

        public ICommand ItemLongClick { get; set; }

        public bool ShowFooter
        {
            get { return _showFooter; }
            set
            {
                if (_showFooter == value) return;
                _showFooter = value;
                NotifyDataSetChanged();
            }
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                if (ReferenceEquals(_itemsSource, value)) return;
                if (_itemsSource is INotifyCollectionChanged oldCollection) oldCollection.CollectionChanged -= OnItemsSourceCollectionChanged;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newCollection) newCollection.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            StandIn.Android.AndroidHost.RunOnUiThread(NotifyDataSetChanged);
        }

        private int SourceCount
        {
            get { return _itemsSource == null ? 0 : _itemsSource.Cast<object>().Count(); }
        }

        private bool HasFooter
        {
            get { return _showFooter && FooterItemTemplateId != 0; }
        }

        /// <summary>True for the footer's position (after the last item, while a footer is shown).</summary>
        protected bool IsFooterItem(int position)
        {
            return HasFooter && position == SourceCount;
        }

        public override int ItemCount
        {
            get { return SourceCount + (HasFooter ? 1 : 0); }
        }

        public virtual object GetItem(int position)
        {
            if (_itemsSource == null || position >= SourceCount) return null;
            return _itemsSource.Cast<object>().ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            return HasFooter && position == SourceCount ? FooterItemTemplateId : ItemTemplateId;
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, _BindingContext.LayoutInflater);
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
            {
                Click = ItemClick,
                LongClick = ItemLongClick,
            };
        }

        public virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            return bindingContext.BindingInflate(viewType, parent, false);
        }

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            ((IMvxRecyclerViewHolder)holder).DataContext = GetItem(position);
        }

        public override void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
            base.OnViewAttachedToWindow(holder);
            (holder as IMvxRecyclerViewHolder)?.OnAttachedToWindow();
        }

        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            (holder as IMvxRecyclerViewHolder)?.OnDetachedFromWindow();
            base.OnViewDetachedFromWindow(holder);
        }
    }
}
