/*
 * Creates MixesRecyclerViewHolder instances for a MvvmCross recycler adapter, each with its own
 * binding context and with the adapter's click, long-click and first-item commands copied onto it.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore.Droid;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;

namespace GarvaTo.Droid.UIControls.RecyclerView.MvxRecyclerView
{
    public class MixesRecyclerAdapter : MvxCustomRecyclerAdapter
    {
        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, _BindingContext.LayoutInflater);
            var holder = new MixesRecyclerViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext);
            // The commands are assigned at creation, so each holder keeps the values the adapter
            // had then.
            holder.Click = ItemClick;
            holder.LongClick = ItemLongClick;
            holder.FirstCommand = FirstItemCommand;
            return holder;
        }
    }
}
