/*
 * Holder for library rows that adds nothing to MvxCustomRecyclerViewHolder; LibraryRecyclerAdapter
 * creates it and sets its click, long-click and item commands after construction.
 */
using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.UIControls.RecyclerView.MvxRecyclerView
{
    public class LibraryRecyclerViewHolder : MvxCustomRecyclerViewHolder
    {
        public LibraryRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
