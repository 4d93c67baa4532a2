using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.UIControls.RecyclerView.MvxRecyclerView
{
    /// <summary>
    /// Holder for mix rows. A tap on the inner buttons layout runs FirstCommand, as in
    /// HomeRecyclerViewHolder.
    /// </summary>
    public class MixesRecyclerViewHolder : MvxCustomRecyclerViewHolder
    {
        /// <summary>
        /// A VH for the recycler view
        /// </summary>
        /// <param name="itemView">the recyclerview itemview</param>
        /// <param name="context">binding context</param>
        public MixesRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) 
            : base(itemView, context)
        {
            // bind the outer wrapping view to the first command
            // the help 'Create a mix' button doesn't always get attached
            // if you tap on the row, so go a level deeper.
            View mixRow = itemView.FindViewById(Resource.Id.mixesItemButtonsLayout);
            // Rows whose layout lacks mixesItemButtonsLayout rely only on the base click bindings.
            if (mixRow != null)
            {
                mixRow.Click += (sender, e) =>
                {
                    ExecuteCommandOnItem(FirstCommand);
                };
            }
        }
    }
}
