// Part of the MvvmCross RecyclerView support that the app carries as source (the rest of this folder); missing from
// the repo, written from its users: a RecyclerView whose items come from a bindable IMvxRecyclerAdapter.
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Cirrious.MvvmCross.Binding.Attributes;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
    [Register("cirrious.mvvmcross.droid.support.recyclerview.MvxRecyclerView")]
    public class MvxRecyclerView : Android.Support.V7.Widget.RecyclerView
    {
        protected MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs)
            : this(context, attrs, 0, new MvxRecyclerAdapter(MvxAndroidBindingContextHelpers2.Current(context)))
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter)
            : base(context, attrs, defStyle)
        {
            if (adapter == null) return;
            SetLayoutManager(new LinearLayoutManager(context));
            adapter.ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            Adapter = adapter;
        }

        public IMvxRecyclerAdapter Adapter
        {
            get { return GetAdapter() as IMvxRecyclerAdapter; }
            set
            {
                var existing = Adapter;
                if (ReferenceEquals(existing, value)) return;
                if (existing != null && value != null)
                {
                    value.ItemsSource = existing.ItemsSource;
                    value.ItemTemplateId = existing.ItemTemplateId;
                    value.FooterItemTemplateId = existing.FooterItemTemplateId;
                    value.ShowFooter = existing.ShowFooter;
                    value.ItemClick = existing.ItemClick;
                    value.ItemLongClick = existing.ItemLongClick;
                }
                SetAdapter((Android.Support.V7.Widget.RecyclerView.Adapter)value);
            }
        }

        [MvxSetToNullAfterBinding]
        public virtual IEnumerable ItemsSource
        {
            get { return Adapter.ItemsSource; }
            set { Adapter.ItemsSource = value; }
        }

        public int ItemTemplateId
        {
            get { return Adapter.ItemTemplateId; }
            set { Adapter.ItemTemplateId = value; }
        }

        public int FooterItemTemplateId
        {
            get { return Adapter.FooterItemTemplateId; }
            set { Adapter.FooterItemTemplateId = value; }
        }

        /// <summary>Shown (true) or gone.</summary>
        public bool Visible
        {
            get { return Visibility == Android.Views.ViewStates.Visible; }
            set { Visibility = value ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone; }
        }

        public bool ShowFooter
        {
            get { return Adapter.ShowFooter; }
            set { Adapter.ShowFooter = value; }
        }

        public ICommand ItemClick
        {
            get { return Adapter.ItemClick; }
            set { Adapter.ItemClick = value; }
        }

        public ICommand ItemLongClick
        {
            get { return Adapter.ItemLongClick; }
            set { Adapter.ItemLongClick = value; }
        }
    }
}
