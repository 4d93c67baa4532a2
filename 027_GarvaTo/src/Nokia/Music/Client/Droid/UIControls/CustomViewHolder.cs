using System;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Nokia.Music.Client.Droid.UIControls
{
    /// <summary>
    /// One holder type for all row layouts; lookups for views a layout lacks return null.
    /// </summary>
    internal class CustomViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
    {
        private readonly TextView _groupName;
        private readonly CacheImageView _imageView;
        private readonly TextView _mixName;
        private readonly TextView _seeAll;

        /// <summary>
        /// Required by Xamarin so the runtime can recreate the managed wrapper for an existing Java
        /// object; fields stay null on this path.
        /// </summary>
        public CustomViewHolder(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public CustomViewHolder(View view)
            : base(view)
        {
            _groupName = view.FindViewById<TextView>(Resource.Id.group_name);
            _seeAll = view.FindViewById<TextView>(Resource.Id.see_all);
            _imageView = view.FindViewById<CacheImageView>(Resource.Id.image);
            _mixName = view.FindViewById<TextView>(Resource.Id.mix_name);
        }

        public TextView GroupName
        {
            get
            {
                return _groupName;
            }
        }

        public CacheImageView ImageView
        {
            get
            {
                return _imageView;
            }
        }

        public TextView MixName
        {
            get
            {
                return _mixName;
            }
        }

        public TextView SeeAll
        {
            get
            {
                return _seeAll;
            }
        }
    }
}
