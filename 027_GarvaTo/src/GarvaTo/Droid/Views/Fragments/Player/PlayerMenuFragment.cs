/*
 * Arranges the player menu's two action subgroups based on how many actions the view model reports
 * as visible. Under four actions, the subgroups sit side by side with widths weighted by the
 * actions each can show. From four up, they stack at full width with side margins, extra spacing
 * and a taller background. The fragment listens for OnActionCountChanged only between OnStart and
 * OnStop, and it reapplies the arrangement on the UI thread at start and after each change.
 */
using Android.OS;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.Player;
using System;
using Android.Views;

namespace GarvaTo.Droid.Views.Fragments.Player
{
    /// <summary>
    /// The base constructor receives the PlayerMenu layout resource to inflate.
    /// </summary>
    public class PlayerMenuFragment : FragmentBase
    {
        private LinearLayout _actionsContainer;
        private LinearLayout _actionsOrientation;
        private View _actionsBackground;
        private LinearLayout _actionsSubgroup1;
        private LinearLayout _actionsSubgroup2;

        public PlayerMenuFragment()
            : base(Resource.Layout.PlayerMenu)
        {
            
        }

        public override void OnStart()
        {
            base.OnStart();
            // Subscribing and then applying once right away makes the layout match the current
            // count as soon as the fragment starts.
            PlayerMenuViewModel.OnActionCountChanged += RefreshActionsOrganization;
            RefreshActionsOrganization();
        }

        public override void OnStop()
        {
            // Unsubscribing here pairs with OnStart, so each started period holds one subscription
            // and a stopped fragment receives no updates.
            PlayerMenuViewModel.OnActionCountChanged -= RefreshActionsOrganization;
            base.OnStop();
        }

        private void RefreshActionsOrganization()
        {
            try
            {
                // The event may be raised off the UI thread, so the layout change is posted to it.
                // This catch covers scheduling failures such as a null Activity, and
                // SetActionsOrganization has its own catch for layout errors.
                Activity.RunOnUiThread(() =>
                {
                    SetActionsOrganization(ActionsContainer, ActionsOrientation,
                        ActionsSubgroup1, ActionsSubgroup2, ActionsBackground);
                });
            }
            catch (Exception ex)
            {
                Logger.Error(this, "PlayerMenuFragment - OnActionCountChanged - {0}\n{1}", ex.Message, ex.StackTrace);
            }
        }

        private void SetActionsOrganization(LinearLayout actionsContainer, LinearLayout actionsOrientation, 
            LinearLayout actionsSubgroup1, LinearLayout actionsSubgroup2, View actionsBackground)
        {
            try
            {
                Orientation orientation;
                var margin = 0;
                int actionsHeight;
                var layoutParamsActionsSubgroup1 = (LinearLayout.LayoutParams)actionsSubgroup1.LayoutParameters;
                var layoutParamsActionsSubgroup2 = (LinearLayout.LayoutParams)actionsSubgroup2.LayoutParameters;

                var paddingExtraTop = 0;

                // Horizontal weights count the actions per group. Subgroup1 gets 1 plus 1 if
                // playlist adding is allowed; subgroup2 gets 1 for each of collection, share mix
                // and purchase link. With playlist, collection and share enabled, both weights are
                // 2 and the groups split the width equally.
                if (PlayerMenuViewModel.VisibleActionCount < 4)
                {
                    orientation = Orientation.Horizontal;
                    // 190 dp becomes pixels through the density; at density 2.0 that is 380 px.
                    actionsHeight = (int)(190 * Resources.DisplayMetrics.Density);

                    var groupWeightAndSetWidth = 1;

                    if (PlayerMenuViewModel.CanAddToPlaylist)
                        groupWeightAndSetWidth += 1;
                    
                    layoutParamsActionsSubgroup1.Weight = groupWeightAndSetWidth;
                    // A width of 0 lets the weight alone decide how the horizontal space is
                    // divided.
                    layoutParamsActionsSubgroup1.Width = 0;

                    groupWeightAndSetWidth = 0;

                    if (PlayerMenuViewModel.CanAddToCollection)
                        groupWeightAndSetWidth += 1;
                    if (PlayerMenuViewModel.ShowShareMix)
                        groupWeightAndSetWidth += 1;
                    if (PlayerMenuViewModel.ShouldShowAlcPurchaseLink)
                        groupWeightAndSetWidth += 1;

                    layoutParamsActionsSubgroup2.Weight = groupWeightAndSetWidth;
                    layoutParamsActionsSubgroup2.Width = 0;
                }
                else
                {
                    // The stacked layout uses 370 dp of height and 30 dp side margins. Zero
                    // weights with MatchParent make each subgroup fill the row.
                    orientation = Orientation.Vertical;
                    actionsHeight = (int)(370 * Resources.DisplayMetrics.Density);

                    margin = (int)(30 * Resources.DisplayMetrics.Density);

                    layoutParamsActionsSubgroup1.Weight = 0;
                    layoutParamsActionsSubgroup1.Width = ViewGroup.LayoutParams.MatchParent;

                    layoutParamsActionsSubgroup2.Weight = 0;
                    layoutParamsActionsSubgroup2.Width = ViewGroup.LayoutParams.MatchParent;

                    // This top padding separates the stacked second group from the first; in
                    // horizontal mode it resets to 0.
                    paddingExtraTop = (int)(30 * Resources.DisplayMetrics.Density);
                }

                actionsOrientation.Orientation = orientation;

                // The cast requires the container's parent to be a RelativeLayout; reassigning the
                // params applies the new margins.
                var relativeParams = (RelativeLayout.LayoutParams)actionsContainer.LayoutParameters;
                relativeParams.LeftMargin = margin;
                relativeParams.RightMargin = margin;
                actionsContainer.LayoutParameters = relativeParams;

                actionsSubgroup1.LayoutParameters = layoutParamsActionsSubgroup1;
                actionsSubgroup2.LayoutParameters = layoutParamsActionsSubgroup2;

                // only add top padding
                actionsSubgroup2.SetPadding(actionsSubgroup2.PaddingLeft, paddingExtraTop, actionsSubgroup2.PaddingRight, actionsSubgroup2.PaddingBottom);

                // The background height is changed in place on its existing params and only takes
                // effect after the RequestLayout calls below.
                actionsBackground.LayoutParameters.Height = actionsHeight;
                
                actionsBackground.Invalidate();
                actionsSubgroup1.Invalidate();
                actionsSubgroup2.Invalidate();
                actionsOrientation.Invalidate();
                actionsContainer.Invalidate();

                // Requesting layout on every affected view makes the new orientation, weights,
                // margins and height apply in the next layout pass.
                actionsBackground.RequestLayout();
                actionsSubgroup1.RequestLayout();
                actionsSubgroup2.RequestLayout();
                actionsOrientation.RequestLayout();
                actionsContainer.RequestLayout();
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed cast or a missing view, is logged here and can
                // leave the layout partly updated.
                Logger.Error(this, "PlayerMenuFragment - DoLayoutChange - {0}\n{1}", ex.Message, ex.StackTrace);
            }
        }

        public PlayerMenuViewModel PlayerMenuViewModel
        {
            // Returns null when the ViewModel is of another type.
            get { return ViewModel as PlayerMenuViewModel; }
        }

        public LinearLayout ActionsContainer
        {
            get
            {
                // The view is found once in the inflated View and cached; a null result is not
                // cached.
                return _actionsContainer ?? (_actionsContainer = View.FindViewById<LinearLayout>(Resource.Id.ActionsContainer));
            }
        }

        public LinearLayout ActionsOrientation
        {
            get
            {
                return _actionsOrientation ?? (_actionsOrientation = View.FindViewById<LinearLayout>(Resource.Id.ActionsOrientation));
            }
        }

        public View ActionsBackground
        {
            get
            {
                return _actionsBackground ?? (_actionsBackground = View.FindViewById<View>(Resource.Id.ActionsBackground));
            }
        }

        public LinearLayout ActionsSubgroup1
        {
            get
            {
                return _actionsSubgroup1 ?? (_actionsSubgroup1 = View.FindViewById<LinearLayout>(Resource.Id.ActionsSubgroup1));
            }
        }

        public LinearLayout ActionsSubgroup2
        {
            get
            {
                return _actionsSubgroup2 ?? (_actionsSubgroup2 = View.FindViewById<LinearLayout>(Resource.Id.ActionsSubgroup2));
            }
        }
    }
}
