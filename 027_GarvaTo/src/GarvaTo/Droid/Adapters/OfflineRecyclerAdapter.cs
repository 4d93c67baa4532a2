/*
 * Supplies a RecyclerView adapter for offline mixes that picks a row layout per item and builds
 * view holders wired to refresh and remove commands. GetItemViewType returns a layout resource id
 * as the view type, and OnCreateViewHolder passes that same id to InflateViewForHolder, so the two
 * methods must keep agreeing on it.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Commands;
using GarvaTo.Features.Types.Radio;

namespace GarvaTo.Droid.Adapters
{
    public class OfflineRecyclerAdapter : MvxRecyclerAdapter
    {
        private readonly IMusicCommand<OfflineMix> _removeCommand;
        private readonly IAsyncMusicCommand<OfflineMix> _refreshCommand;

        public OfflineRecyclerAdapter(IMvxAndroidBindingContext bindingContext, IAsyncMusicCommand<OfflineMix> refreshCommand, IMusicCommand<OfflineMix> removeCommand)
            : base(bindingContext)
        {
            _removeCommand = removeCommand;
            _refreshCommand = refreshCommand;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets its own binding context sharing the adapter's inflater, with no
            // data context yet; binding supplies the item later.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, _BindingContext.LayoutInflater, null);
            var inflatedLayout = InflateViewForHolder(parent, viewType, bindingContext);

            return new OfflineRecyclerViewHolder(inflatedLayout, bindingContext, _refreshCommand, _removeCommand) { Click = ItemClick };
        }

        public override int GetItemViewType(int position)
        {
            if (IsFooterItem(position))
            {
                return base.GetItemViewType(position);
            }
            // Items that are not OfflineMix fall through to the plain layout.
            var offlineMix = GetItem(position) as OfflineMix;
            if (offlineMix != null && offlineMix.IsPlayMeMix)
            {
                // Layout with add song button
                return Resource.Layout.ListItemOfflineMixWithAddSong;
            }
            return Resource.Layout.ListItemOfflineMix;
        }
    }
}
