using Android.Views;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Android.Views.Animations;

namespace GarvaTo.Droid.UIControls.RecyclerView.MvxRecyclerView
{
    public class HomeRecyclerViewHolder : MvxCustomRecyclerViewHolder
    {
        /// <summary>
        /// A VH for the recycler view
        /// </summary>
        /// <param name="itemView">the recyclerview itemview</param>
        /// <param name="context">binding context</param>
        public HomeRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) 
            : base(itemView, context)
        {
            // bind the outer wrapping view to the first command
            // the help 'Create a mix' button doesn't always get attached
            // if you tap on the row, so go a level deeper.
            View mixRow = itemView.FindViewById(Resource.Id.mixesItemButtonsLayout);
            // Layouts without this view get no extra click handler.
            if (mixRow != null)
            {
                mixRow.Click += (sender, e) =>
                {
                    ExecuteCommandOnItem(FirstCommand);
                };
            }
        }

        public void StartAnimations()
        {
            // Slides the loading strip left by the configured dimension every 500 ms. Linear
            // interpolation and restart keep it looping forever. It runs until StopAnimations,
            // which the adapter calls on detach.
            var bar = ItemView.FindViewById(Resource.Id.loadingTextStrip);
            if (bar != null)
            {
                var animationDistance = ItemView.Context.Resources.GetDimensionPixelSize(Resource.Dimension.home_item_placeholder_animation_amount);
                var leftAnimation = new Android.Views.Animations.TranslateAnimation(0f, -animationDistance, 0f, 0f)
                {
                    Duration = 500,
                    RepeatMode = RepeatMode.Restart,
                    RepeatCount = Animation.Infinite,
                    Interpolator = new LinearInterpolator()
                };

                bar.StartAnimation(leftAnimation);
            }
        }

        public void StopAnimations()
        {
            var bar = ItemView.FindViewById(Resource.Id.loadingTextStrip);
            if (bar != null)
            {
                // Clearing is harmless when no animation is running.
                bar.ClearAnimation();        
            }
            
        }
    }
}
